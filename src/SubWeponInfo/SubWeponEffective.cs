/*
 * Holds the stat tables for gems and summons as static arrays of SubWeponParamater.
 * SetJemEffective and SetSamonEffective rebuild their table with fixed names, effect points,
 * delays and tips. The UI classes read them back by selection index through GetJemEffective and
 * GetSamonEffective. A tip may contain the POINT_AREA placeholder, which TipsPointAreaConvert
 * replaces with a number when the text is shown.
 */
using Assets.script.UI_InterMission;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.SubWeponInfo
{

    /// <summary>
    /// サブ武器のそれぞれの性能
    /// </summary>
    public class SubWeponEffective : MonoBehaviour
    {

        #region イベント
        void Start()
        {
        }

        void Update()
        {
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ジェムの性能
        /// </summary>
        public static void SetJemEffective()
        {
            // One entry per amulet (Common.SELECT_AMURET); indexes 0 to 2 are filled below.
            for (int intFor1 = 0; intFor1 < (int)Common.SELECT_AMURET.MAX; intFor1++)
            {
                // New objects on every call, so earlier edits are discarded and unfilled entries
                // keep SubWeponParamater's defaults.
                tblJemEffective[intFor1] = new SubWeponParamater();
            }

            //キュアジェム
            tblJemEffective[0].SubName      = "キュアジェム";
            // Put in place of POINT_AREA when the tip is shown, so this tip reads 40 where the
            // placeholder was.
            tblJemEffective[0].EffPoint     = 40;        //回復量
            tblJemEffective[0].Delay        = 180;
            // Only this gem tip contains POINT_AREA; the other gem tips come back unchanged from
            // TipsPointAreaConvert.
            tblJemEffective[0].Tips         = "回復を司るジェム" + "\n" +
                                              "使用時、HPを  " + SubWeponParamater.POINT_AREA + " % 回復";
            //ファイヤージェム
            tblJemEffective[1].SubName      = "ファイヤージェム";
            tblJemEffective[1].EffPoint     = 30;
            tblJemEffective[1].Delay        = 20;
            tblJemEffective[1].Tips         = "炎を司るジェム" + "\n" +
                                              "使用時、前方に炎柱を出す";
            //アイスジェム
            tblJemEffective[2].SubName      = "アイスジェム";
            tblJemEffective[2].EffPoint     = 30;
            tblJemEffective[2].Delay        = 20;
            tblJemEffective[2].Tips         = "氷を司るジェム" + "\n" +
                                              "使用時、前方に氷柱を出す";
        }

        /// <summary>
        /// 召喚の性能
        /// </summary>
        public static void SetSamonEffective()
        {
            // One entry per summon (Common.SELECT_SAMON).
            for (int intFor1 = 0; intFor1 < (int)Common.SELECT_SAMON.MAX; intFor1++)
            {
                // Indexes 0 to 3 are written below, so SELECT_SAMON.MAX must be at least 4.
                tblSamonEffective[intFor1] = new SubWeponParamater();
            }

            //ゴブリン
            tblSamonEffective[0].SubName    = "ゴブリン";
            tblSamonEffective[0].EffPoint   = 10;
            tblSamonEffective[0].Delay      = 40;
            tblSamonEffective[0].Tips       = "前方にゴブリン３体を召喚" + "\n" +
                                              "ゴブリンが触れた経験値と金貨" + "\n" +
                                              "は、吸い寄せられる";
            //オーガ
            tblSamonEffective[1].SubName    = "オーガ";
            tblSamonEffective[1].EffPoint   = 50;
            tblSamonEffective[1].Delay      = 50;
            tblSamonEffective[1].Tips       = "オーガを召喚" + "\n" +
                                              "ランダムに画面内を暴れて" + "\n" +
                                              "ダメージを与える";
            //アイステンタクル
            tblSamonEffective[2].SubName    = "アイステンタクル";
            tblSamonEffective[2].EffPoint   = 20;
            tblSamonEffective[2].Delay      = 90;
            tblSamonEffective[2].Tips       = "アイステンタクルを召喚" + "\n" +
                                              "多段ヒットする";
            //カゴドラゴン
            tblSamonEffective[3].SubName    = "カゴドラゴン";
            // Summon tips carry no POINT_AREA placeholder and are shown as written.
            tblSamonEffective[3].EffPoint   = 300;
            tblSamonEffective[3].Delay      = 180;
            tblSamonEffective[3].Tips       = "カゴドラゴンを召喚" + "\n" +
                                              "画面内の敵すべてを倒す" + "\n" +
                                              "ボスへは大ダメージ";

        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Filled only by the Set methods; until one runs, each entry is null.
        /// </summary>
        private static SubWeponParamater[] tblJemEffective  = new SubWeponParamater[(int)Common.SELECT_AMURET.MAX];
        private static SubWeponParamater[] tblSamonEffective= new SubWeponParamater[(int)Common.SELECT_SAMON.MAX];

        /// <summary>
        /// Returns the live array, so changes made through it reach every reader.
        /// </summary>
        public static SubWeponParamater[] GetJemEffective   { get { return tblJemEffective; } }
        public static SubWeponParamater[] GetSamonEffective { get { return tblSamonEffective; } }
        #endregion
    }
    /// <summary>
    /// サブ武器の性能各
    /// </summary>
    public class SubWeponParamater
    {

        private string strSubWeponName  = "";
        private string strTips          = "";
        private int intEffectivPoint;
        /// <summary>
        /// Delay defaults to 300 and EffPoint to 0 for an entry the Set methods leave as created.
        /// </summary>
        private int intDelay            = 300;

        /// <summary>
        /// Token placed in tip text; TipsPointAreaConvert with 40 turns "&lt;Ep&gt;" into "40".
        /// </summary>
        public const string POINT_AREA  = "<Ep>";

        #region メソッド
        /// <summary>
        /// Tipsのエリアスポイントを変換する
        /// </summary>
        public string TipsPointAreaConvert(int intChange) { return strTips.Replace(POINT_AREA, intChange.ToString()); } 
        #endregion

        #region プロパティ
        public string SubName { get { return strSubWeponName; } set { strSubWeponName = value; } }
        public string Tips    { get { return strTips; }         set { strTips = value; } }
        public int EffPoint   { get { return intEffectivPoint; }set { intEffectivPoint = value; } }
        public int Delay     { get { return intDelay; }         set { intDelay = value; } }
        #endregion
    }
}
