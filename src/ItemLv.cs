/*
 * Holds the current level of each weapon and buff in two static arrays that all scripts share.
 * Each array is indexed by its enum's values. Each enum's MAX member is the entry count that sizes
 * its array, not an item.
 */
using UnityEngine;

namespace Assets.script
{
  /// <summary>
  /// 武器・バフのレベル管理
  /// </summary>
  public class ItemLv : MonoBehaviour
  {
    /// <summary>
    /// 武器レベル
    /// </summary>
    public static int[] tblWeponLv = new int[(int)WEPON_ID.MAX];

    /// <summary>
    /// バフレベル
    /// </summary>
    public static int[] tblBuffLv = new int[(int)BUFF_ID.MAX];

    /// <summary>
    /// バフID
    /// </summary>
    public enum BUFF_ID
    {
      SHOOT_ADD = 0,
      POWER_ADD = 1,
      DEFENCE_ADD = 2,
      EXP_UP = 3,
      LIFE_RECOERY = 4,
      REZARECTION = 5,
      LUCK_UP = 6,
      DELAY_DOWN = 7,
      DAMEGE_FIELD = 8,
      IMOTAL_ITEM = 9,
      PLAYER_SPEED_UP = 10,
      SHOT_SPEED_UP = 11,
      PLAYER_LIFE_UP = 12,
      MAGNET_ADD = 13,
      RECOVERY_ITEM_DELIVERY = 14,
      /// <summary>
      /// MAX must equal the number of buff IDs (15, indices 0 to 14). A new ID goes before it, and
      /// MAX is raised to match.
      /// </summary>
      MAX = 15,
    }

    /// <summary>
    /// 武器ID
    /// </summary>
    public enum WEPON_ID
    {
      SICKLE = 0,
      BURET = 1,
      WIPS = 2,
      HOMING = 3,
      BOOMERAN = 4,
      OCTOR = 5,
      METEO = 6,
      LASER = 7,
      FIRE = 8,
      BOMBER = 9,
      REFLECT = 10,
      THANDER = 11,
      /// <summary>
      /// MAX sizes tblWeponLv at 12 entries, indices 0 to 11. Raise it when adding a weapon.
      /// </summary>
      MAX = 12,
    }
  }//ItemLv
}//Assets.script
