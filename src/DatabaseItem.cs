/*
 * Serializable record for one weapon or buff entry: id, name, icon name and up to nine per-level
 * description strings. DefaultSet produces a blank entry with non-null strings. The Sprite field
 * is private and unmarked, so Unity serialization skips it and it has to be set through
 * IconSprite.
 */
using System;
using UnityEngine;

namespace Assets.script
{
    [Serializable]
    public class DatabaseItem
    {
        /// <summary>
        /// Has the same value (9) as Database.COMMENT_LV but is a separate constant, so changing
        /// one does not change the other.
        /// </summary>
        const int COMMENT_MAX = 9;
        public int intId = 0;                                      //識別データ
        public string strItemName = "";                            //名前
        public string strIconName = "";                            //イメージ名
        Sprite sprIcon;                                            //イメージ
        public string[] strCommentLv = new string[COMMENT_MAX];    //説明文
        /// <summary>
        /// Starts equal to the number of comment slots.
        /// </summary>
        public int intLvLimit = COMMENT_MAX;                       //レベルの限界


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
        public string[] CommentLv
        {
            get { return strCommentLv; }
            set { strCommentLv = value; }
        }
        public int LvLimit
        {
            get { return intLvLimit; }
            set { intLvLimit = value; }
        }

        //-----------------------------------------------------
        //デフォルトでセット
        //-----------------------------------------------------
        public static DatabaseItem DefaultSet()
        {
            // The field initializer has already allocated strCommentLv with nine null slots when
            // this runs, and the loop below fills them.
            DatabaseItem DefaultSet = new DatabaseItem
            {
                intId = 0,
                strItemName = "",
                strIconName = "",
                sprIcon = null,
                intLvLimit = COMMENT_MAX
            };
            for (int idx = 0; idx < COMMENT_MAX; idx++)
            {
                // Replaces every null slot with "", so callers can read any of the nine entries as
                // text.
                DefaultSet.strCommentLv[idx] = "";
            }//for end

            return DefaultSet;
        }

    }
}
