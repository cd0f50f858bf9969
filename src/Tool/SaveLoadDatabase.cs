/*
 * Saves and loads the item and shop databases with Easy Save (ES3), each array stored under a
 * fixed key in a file below a Database folder in the current directory. Loading falls back to an
 * array of DefaultSet entries sized like the one passed in. It then reattaches icon sprites from
 * Resources by each entry's IconName.
 */
using System.IO;
using UnityEngine;

namespace Assets.script.Tool
{
/// <summary>
/// データベースのセーブ・ロードを管理
/// </summary>
    public class SaveLoadDatabase : MonoBehaviour
    {                        
                            //リソースから参照する時の接頭辞
        const string RESOURCE_ICON_SPRITE = "sprite\\Icon\\";

        #region メソッド
        /// <summary>
        /// Joined as current directory, then this, then the file name, giving for weapons a path
        /// ending in \Database\Wepon.ini.
        /// </summary>
        const string SAVE_FILE_PATH = "\\Database";       //ファイル保存パス

        /// <summary>
        /// その機種でのファイルパスを取得
        /// </summary>
        /// <returns>その機種のファイルパス</returns>
        static string GetMyDirectory { get { return Directory.GetCurrentDirectory(); } }

        /// <summary>
        /// アイテム情報をファイルに保存する
        /// </summary>
        public static void SaveDatabaseInfo(Database.ITEM_ATTRI enmDbptn, DatabaseItem[] tblItemClass)
        {
            //セーブするファイルパス
            string strFilePath = GetMyDirectory + SAVE_FILE_PATH + GetFilePath(enmDbptn);
            //開いているデータをSaveファイルに保存
            ES3.Save<DatabaseItem[]>(((enmDbptn == Database.ITEM_ATTRI.WEPON) ? "Wepon" : "Buff") + "_ItemInfo", tblItemClass, strFilePath);
        }
        /// <summary>
        /// ショップデータをファイルに保存する
        /// </summary>
        public static void SaveDatabaseShop(DatabaseShopItem[] tblItemClass)
        {
            //セーブするファイルパス
            string strFilePath = GetMyDirectory + SAVE_FILE_PATH + GetFilePathShop();
            //開いているデータをSaveファイルに保存
            ES3.Save<DatabaseShopItem[]>("Shop", tblItemClass, strFilePath);
        }

        /// <summary>
        /// 開いているデータベースに指定ファイルを読み込んで切り替え
        /// </summary>
        /// <param name="enmDbptn">ロードするファイルアトリビュート</param>
        /// <param name="tblItemClass">開いているデータベース</param>
        /// <returns>アイテム切り替え版</returns>
        public static DatabaseItem[] LoadDatabaseInfo(Database.ITEM_ATTRI enmDbptn, DatabaseItem[] tblItemClass)
        {
            //ロードするファイルパス
            string strFilePath = GetMyDirectory + SAVE_FILE_PATH + GetFilePath(enmDbptn);

            //更新するべき配列(初期化)
            DatabaseItem[] tblSaveData = new DatabaseItem[tblItemClass.Length];
            // Only the length of the passed array is used; its contents are replaced by what ES3
            // returns.
            for (int intFor1 = 0; intFor1 < tblItemClass.Length; intFor1++)
            {
                tblSaveData[intFor1] = DatabaseItem.DefaultSet();
            }
            // ES3 returns tblSaveData when the key is not found, so a first run yields DefaultSet
            // entries. The key is Wepon_ItemInfo for WEPON and Buff_ItemInfo otherwise, matching
            // SaveDatabaseInfo.
            tblItemClass = ES3.Load<DatabaseItem[]>(((enmDbptn == Database.ITEM_ATTRI.WEPON) ? "Wepon" : "Buff") + "_ItemInfo",
                                                    strFilePath,
                                                    tblSaveData);

            //指定品をRESOURCEから書き換える
            for (int intFor1 = 0; intFor1 < tblItemClass.Length; intFor1++)
            {
                // Entries with no IconName keep whatever IconSprite they already have.
                if (tblItemClass[intFor1].IconName == "") { continue; }

                //代入
                Sprite sprIcon = Resources.Load<Sprite>(RESOURCE_ICON_SPRITE + tblItemClass[intFor1].IconName);
                // A name with no matching sprite under sprite\Icon\ also leaves IconSprite as
                // loaded.
                if (sprIcon != null)
                {
                    tblItemClass[intFor1].IconSprite = sprIcon;
                }
            }

            // The length follows the saved data, which may differ from the array passed in.
            return tblItemClass;
        }

        /// <summary>
        /// 購入品品ファイルよりデータベースに読み込んで切り替え
        /// </summary>
        /// <param name="tblItemClass">開いているデータベース</param>
        /// <returns>ショップ品切り替え版</returns>
        public static DatabaseShopItem[] LoadDatabaseShop(DatabaseShopItem[] tblItemClass)
        {
            //ロードするファイルパス
            string strFilePath = GetMyDirectory + SAVE_FILE_PATH + GetFilePathShop();
            // Logs the full shop path on each load.
            Debug.Log("path>" + strFilePath);

            //更新するべき配列(初期化)
            DatabaseShopItem[] tblSaveData = new DatabaseShopItem[tblItemClass.Length];
            // As with items, defaults are sized from the passed array, and its contents are not
            // used.
            for (int intFor1 = 0; intFor1 < tblItemClass.Length; intFor1++)
            {
                tblSaveData[intFor1] = DatabaseShopItem.DefaultSet();
            }

            //Saveファイルからデータをロード
            tblItemClass = ES3.Load<DatabaseShopItem[]>("Shop", strFilePath, tblSaveData);

            //指定品をRESOURCEから書き換える
            for (int intFor1 = 0; intFor1 < tblItemClass.Length; intFor1++)
            {
                // Same icon rule as for items: a blank name or a missing sprite leaves IconSprite
                // as loaded.
                if (tblItemClass[intFor1].IconName == "") { continue; }

                //代入
                Sprite sprIcon = Resources.Load<Sprite>(RESOURCE_ICON_SPRITE + tblItemClass[intFor1].IconName);
                if (sprIcon != null)
                {
                    tblItemClass[intFor1].IconSprite = sprIcon;
                }
            }

            return tblItemClass;
        }

        /// <summary>
        /// ロードパスの分岐
        /// </summary>
        /// <param name="enmDbptn">アトリビュート</param>
        static string GetFilePath(Database.ITEM_ATTRI enmDbptn)
        {
            // Any attribute other than WEPON or BUFF gets an empty name, so the path stops at the
            // Database folder.
            string strReturn = "";
            switch (enmDbptn)
            {
                case Database.ITEM_ATTRI.WEPON:
                    strReturn = "\\Wepon.ini";
                    break;
                case Database.ITEM_ATTRI.BUFF:
                    strReturn = "\\Buff.ini";
                    break;
            }

            return strReturn;
        }
        /// <summary>
        /// ショップデータロードパスの分岐
        /// </summary>
        static string GetFilePathShop()
        {
            // One fixed file for shop data, read and written under the key Shop.
            return "\\Shop.ini";
        }
        #endregion
    }
}
