using UnityEngine;
using Assets.script.Shop;

namespace Assets.script
{
  /// <summary>
  /// パッシブバフの効果計算
  /// </summary>
  public class PasiveBuffAdd : MonoBehaviour
  {
    /// <summary>
    /// 前回反映した復活レベル
    /// </summary>
    private static int oldRezarecLv;

    /// <summary>
    /// レベル番号
    /// </summary>
    private enum LV_NO
    {
      ZERO = 0,
      ONE = 1,
      TWO = 2,
      THREE = 3,
      FOUR = 4,
      FIVE = 5,
      SIX = 6,
      SEVEN = 7,
      EIGHT = 8,
      NINE = 9,
    }

    /// <summary>
    /// 攻撃力アップ
    /// </summary>
    public static int BuffAttackUp(int intAtt)
    {
      // Each buff level adds 1 attack, plus the flat shop bonus.
      return intAtt + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.POWER_ADD] + ShopCommon.ShopBuff_Attack;
    }//BuffAttackUp

    /// <summary>
    /// 防御力アップ
    /// </summary>
    public static int BuffDefUp(int intDef)
    {
      return intDef + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DEFENCE_ADD] + ShopCommon.ShopBuff_Deffence;
    }//BuffDefUp

    /// <summary>
    /// 経験値アップ
    /// </summary>
    public static int BuffExpUp(int intExp)
    {
      // The level × 0.2 is floored before it is added to 1, so the bonus only steps up every 5
      // levels. For example, level 4 gives ×1, level 5 gives ×2. The shop rate then adds a
      // fraction of that result.
      float fExp = intExp * (1 + Mathf.FloorToInt(ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.EXP_UP] * 0.2f));
      return Mathf.FloorToInt(fExp + fExp * ShopCommon.ShopBuff_Exp);
    }//BuffExpUp

    /// <summary>
    /// 自動回復
    /// </summary>
    public static void BuffRegene()
    {
    }//BuffRegene

    /// <summary>
    /// 復活回数追加
    /// </summary>
    public static void AddReviveCount()
    {
      // Adds one revive each time the level differs from the last level applied. A jump of several
      // levels still adds only one.
      if(oldRezarecLv != ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.REZARECTION])
      {
        Common.intRezarecCount++;
        oldRezarecLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.REZARECTION];
      }
    }//AddReviveCount

    /// <summary>
    /// 運アップ
    /// </summary>
    public static int BuffLuckUp(int intLuck)
    {
      // Each level adds 5 luck, plus the flat shop bonus.
      return intLuck + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.LUCK_UP] * 5 + ShopCommon.ShopBuff_Luck;
    }//BuffLuckUp

    /// <summary>
    /// 待機時間補正（ショップ補正あり）
    /// </summary>
    public static int BuffCoolDownDec(int intDelay)
    {
      float fRate = 0f;
      // Levels 1 to 8 add 20% per level, for example level 3 with delay 100 gives 160. Level 9,
      // the top level, adds 200%. Level 0 and levels above 9 add nothing.
      switch((LV_NO)ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN])
      {
        case LV_NO.ONE:
        case LV_NO.TWO:
        case LV_NO.THREE:
        case LV_NO.FOUR:
        case LV_NO.FIVE:
        case LV_NO.SIX:
        case LV_NO.SEVEN:
        case LV_NO.EIGHT:
          fRate = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN] * 0.2f;
          break;
        case LV_NO.NINE:
          fRate = 2f;
          break;
      }
      int intResult = intDelay + Mathf.FloorToInt(intDelay * fRate);
      // The shop rate then removes a rounded share; for example, 160 with rate 0.25 gives 120.
      return intResult - Mathf.RoundToInt(intResult * ShopCommon.ShopBuff_Delay);
    }//BuffCoolDownDec

    /// <summary>
    /// 待機時間補正（ショップ補正なし）
    /// </summary>
    public static int BuffCoolDownDecFix(int intDelay)
    {
      float fRate = 0f;
      switch((LV_NO)ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN])
      {
        case LV_NO.ONE:
        case LV_NO.TWO:
        case LV_NO.THREE:
        case LV_NO.FOUR:
        case LV_NO.FIVE:
        case LV_NO.SIX:
        case LV_NO.SEVEN:
        case LV_NO.EIGHT:
          fRate = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN] * 0.2f;
          break;
        case LV_NO.NINE:
          fRate = 2f;
          break;
      }
      // Same level table as BuffCoolDownDec, without the shop reduction.
      return intDelay + Mathf.FloorToInt(intDelay * fRate);
    }//BuffCoolDownDecFix

    /// <summary>
    /// 魔法陣
    /// </summary>
    public static void BuffMagicCircle()
    {
    }//BuffMagicCircle

    /// <summary>
    /// 無敵
    /// </summary>
    public static void BuffImotal()
    {
    }//BuffImotal

    /// <summary>
    /// 移動速度アップ
    /// </summary>
    public static float BuffPlayerSpeedUp(float fMoveSpeed)
    {
      float fRate = 0f;
      // Level 0 gives ×1, levels 1 to 8 give 1 + 0.1 per level (level 5 is ×1.5), and level 9
      // gives ×2. Any other level leaves the rate at 0, so the speed becomes 0.
      switch((LV_NO)ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.PLAYER_SPEED_UP])
      {
        case LV_NO.ZERO:
          fRate = 1f;
          break;
        case LV_NO.ONE:
        case LV_NO.TWO:
        case LV_NO.THREE:
        case LV_NO.FOUR:
        case LV_NO.FIVE:
        case LV_NO.SIX:
        case LV_NO.SEVEN:
        case LV_NO.EIGHT:
          fRate = 1f + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.PLAYER_SPEED_UP] * 0.1f;
          break;
        case LV_NO.NINE:
          fRate = 2f;
          break;
      }
      return fMoveSpeed * fRate;
    }//BuffPlayerSpeedUp

    /// <summary>
    /// 弾速アップ
    /// </summary>
    public static float BuffShotSpeedUp(float fShotSpeed)
    {
      float fAdd = 0f;
      switch((LV_NO)ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOT_SPEED_UP])
      {
        case LV_NO.ONE:   fAdd = 0.02f; break;
        case LV_NO.TWO:   fAdd = 0.04f; break;
        case LV_NO.THREE: fAdd = 0.08f; break;
        case LV_NO.FOUR:  fAdd = 0.1f;  break;
        case LV_NO.FIVE:  fAdd = 0.12f; break;
        case LV_NO.SIX:   fAdd = 0.14f; break;
        case LV_NO.SEVEN: fAdd = 0.16f; break;
        case LV_NO.EIGHT: fAdd = 0.18f; break;
        case LV_NO.NINE:  fAdd = 0.2f;  break;
      }
      // The level amount is added to the speed before the shop multiplier; a shop multiplier of 0
      // gives a speed of 0.
      return (fShotSpeed + fAdd) * ShopCommon.ShopBuff_ShotSpeed;
    }//BuffShotSpeedUp

    /// <summary>
    /// 最大体力アップ
    /// </summary>
    public static void BuffLifeUp()
    {
    }//BuffLifeUp

    /// <summary>
    /// アイテム取得範囲アップ
    /// </summary>
    public static float BuffItemGetFildUp(float fMagnet)
    {
      // The shop multiplier and each buff level as 10% multiply. For example, shop 20 (×1.2)
      // and level 3 give ×1.2 × 1.3 = ×1.56.
      return fMagnet * ShopCommon.ShopBuff_Magnet * (1f + ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.MAGNET_ADD] * 0.1f);
    }//BuffItemGetFildUp

    /// <summary>
    /// 回復アイテム配達
    /// </summary>
    public static void BuffDelivari()
    {
    }//BuffDelivari
  }//PasiveBuffAdd
}//Assets.script
