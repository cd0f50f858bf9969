/*
 * Serializable record for one shop entry. The three parallel arrays Tips, Price and Point hold one
 * value per index, up to five, and LvLimit starts at that same five. DefaultSet returns an entry
 * with empty names, blank tips and zeroed numbers. The private Sprite is not serialized by Unity
 * and must be assigned through IconSprite.
 */
using System;
using UnityEngine;

namespace Assets.script
{
    [Serializable]
    public class DatabaseShopItem
    {
        /// <summary>
        /// Sets the length of all three arrays and the default LvLimit, so they always start out
        /// the same length.
        /// </summary>
        const int MAX_INDEX = 5;
        public int intId = 0;                                      //識別データ
        public string strItemName = "";                            //名前
        public string strIconName = "";                            //イメージ名
        Sprite sprIcon;                                            //イメージ
        public string[] strTips = new string[MAX_INDEX];                //説明文
        /// <summary>
        /// Index k of Price lines up with index k of Tips and Point. Keep the three arrays the same
        /// length when assigning new ones through the properties.
        /// </summary>
        public int[] intPrice = new int[MAX_INDEX];                     //値段
        public int[] intPoint = new int[MAX_INDEX];                     //追加数
        public int intLvLimit = MAX_INDEX;                              //レベルの限界


        //-----------------------------------------------------
        //プロパティ
        //-----------------------------------------------------
        public int Id
        {
            get { return intId; }
            set { intId = value; }
        }
        public string ItemName
        {
            get { return strItemName; }
            set { strItemName = value; }
        }
        public string IconName
        {
            get { return strIconName; }
            set { strIconName = value; }
        }
        public Sprite IconSprite
        {
            get { return sprIcon; }
            set { sprIcon = value; }
        }
        public string[] Tips
        {
            get { return strTips; }
            set { strTips = value; }
        }
        public int[] Price
        {
            get { return intPrice; }
            set { intPrice = value; }
        }
        public int[] Point
        {
            get { return intPoint; }
            set { intPoint = value; }
        }

        public int LvLimit
        {
            get { return intLvLimit; }
            set { intLvLimit = value; }
        }

        //-----------------------------------------------------
        //デフォルトでセット
        //-----------------------------------------------------
        public static DatabaseShopItem DefaultSet()
        {
            // Field initializers have already created the arrays, so the loop only overwrites
            // their contents.
            DatabaseShopItem DefaultSet = new DatabaseShopItem
            {
                intId = 0,
                strItemName = "",
                strIconName = "",
                sprIcon = null,

                intLvLimit = MAX_INDEX
            };
            for (int idx = 0; idx < MAX_INDEX; idx++)
            {
                // Strings become "" instead of null. The int arrays are already 0, and the
                // explicit writes keep them so.
                DefaultSet.strTips[idx] = "";
                DefaultSet.intPrice[idx] = 0;
                DefaultSet.intPoint[idx] = 0;
            }//for end
            return DefaultSet;
        }

    }
}
