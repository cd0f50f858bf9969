/*
 * Static lookup tables for weapon, buff and shop entries, sized by the MAX members of their id
 * enums. Entries stay null until Common.LoadDatabase replaces the arrays with loaded ones.
 */
using UnityEngine;
using Assets.script.Shop;
namespace Assets.script
{
    public class Database : MonoBehaviour
    {
        public enum ITEM_ATTRI
        {
            WEPON,
            BUFF,
            MAX
        }
        public const int COMMENT_LV = 9;
        static DatabaseItem[] tblBuffDatabase = new DatabaseItem[(int)ItemLv.BUFF_ID.MAX];
        static DatabaseItem[] tblWeponDatabase = new DatabaseItem[(int)ItemLv.WEPON_ID.MAX];
        static DatabaseShopItem[] tblShopDatabase = new DatabaseShopItem[(int)ShopCommon.SHOP_BUFF.MAX];
        public static DatabaseItem[] BuffDatabase { get => tblBuffDatabase; set => tblBuffDatabase = value; }
        public static DatabaseItem[] WeponDatabase { get => tblWeponDatabase; set => tblWeponDatabase = value; }
        public static DatabaseShopItem[] ShopDatabase { get => tblShopDatabase; set => tblShopDatabase = value; }
    }
}
