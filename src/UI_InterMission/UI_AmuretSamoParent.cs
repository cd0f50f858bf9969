/*
 * Base behaviour for a sideways-scrolling item menu. ItemScrool steps a selection index and clamps
 * it. Each frame, Update slides this object's local x toward a precomputed offset for that index.
 * It also passes the index to the EffectiveOut hook, which a subclass uses to fill the protected
 * name, tips and delay texts. Awake builds the offsets in SCROOLPOS steps and loads the select
 * sound. Start calls the StartProc hook.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// お守り・召喚アイテムメニュー親オブジェクト
    /// </summary>
    public class UI_AmuretSamoParent : MonoBehaviour
    {
        //--- 各メニューで使用する ---
        /// <summary>リスト</summary>
        private List<int> lstScroolPos = new List<int>();
        /// <summary>最大インデックス</summary>
        [SerializeField, Tooltip("登録最大インデックス")]
        private int intInitLimit;

        //--- 出力先 --- 以下継承クラスで参照する
        [Header("---出力先---"), SerializeField, Tooltip("名前")] protected Text txtSubName;
        [SerializeField, Tooltip("効果説明")] protected Text txtSubTips;
        [SerializeField, Tooltip("遅延時間")] protected Text txtSubDelay;

        /// <summary>現在・個別
        /// インデックス</summary>
        private int intSelectIndex;
        /// <summary>最大・個別
        /// インデックス</summary>
        private int intLimit;
        /// <summary>現在・共通
        /// インデックス</summary>
        private int intOldSelectIndex = -1;
        /// <summary>
        /// Index the select sound was last played for; it starts at 0, so no sound plays until the
        /// index first moves away from 0.
        /// </summary>
        private int intOldIndex;

        /// <summary>進行方向</summary>
        private const int PROGRESS = 1;
        /// <summary>スクロールポジション調整</summary>
        private const int SCROOLPOS = 100;

        /// <summary>最大・個別
        /// インデックス登録</summary>
        public int SetLimit
        {
            set
            {
                // This is the upper bound of Scrool's clamp, and it is inclusive: a limit of 3
                // lets the index reach 3, so lstScroolPos needs at least four entries
                // (intInitLimit of 3 or more).
                intLimit = value;
            }
        }
        /// <summary>最大・個別
        /// インデックス登録取得</summary>
        public int GetLimit
        {
            get
            {
                return intLimit;
            }
        }
        /// <summary>
        /// オブジェクトをスクロールさせる
        /// </summary>
        /// <param name="intCurPoint">カーソルの現在位置</param>
        public void ItemScrool(int intCurPoint)
        {
            Scrool(intCurPoint);
        }
        /// <summary>現在・個別
        /// インデックス取得</summary>
        public int GetSelectId
        {
            get
            {
                return intSelectIndex;
            }
        }
        /// <summary>現在・個別
        /// インデックス登録取得</summary>
        public int SetSelectId
        {
            set
            {
                // Stored as given, without the clamp Scrool applies, so the value must be a valid
                // index into lstScroolPos.
                intSelectIndex = value;
            }
        }

        private Audio.AudioMake insAudioMake;
        private AudioClip adcSelectSe;

        private void Awake()
        {
            lstScroolPos.Clear();

            //リスト作成
            for (int i = 0; i <= intInitLimit; i++)
            {
                // Offsets grow by SCROOLPOS per index: an intInitLimit of 3 gives 0, 100, 200,
                // 300, one entry for each index 0 through 3.
                lstScroolPos.Add(i * SCROOLPOS);
            }

            // カメラからSE取得
            insAudioMake = Camera.main.GetComponent<Audio.AudioMake>();
            //SE取得
            adcSelectSe = Common.MiniSelectSeLoad();

        }

        private void Start()
        {
            // Subclass setup runs here, after this object's Awake has filled the offset list and
            // loaded the sound.
            StartProc();
        }

        private void Update()
        {
            //リストスクロール
            if (intOldSelectIndex != intSelectIndex)
            {
                // intOldSelectIndex stays at -1 in this class, so this block runs every frame for
                // any non-negative index. MoveTowards moves at most 40 units per frame, e.g. from
                // x 0 to -200 in five frames.
                Vector3 vec = this.transform.localPosition;
                vec.x = Mathf.MoveTowards(vec.x, -lstScroolPos[intSelectIndex], 40.0f);
                this.transform.localPosition = vec;

                // The subclass refreshes its output texts for the current index here on every
                // frame.
                EffectiveOut(intSelectIndex);
            }

            if (intOldIndex != intSelectIndex)
            {
                insAudioMake.PlaySe(adcSelectSe);
                intOldIndex = intSelectIndex;
            }
        }

        /// <summary>
        /// カーソルの移動に合わせてオブジェクトをスクロールさせる
        /// </summary>
        /// <param name="intProgress">カーソルの移動量</param>
        private void Scrool(int intProgress)
        {
            // Adds the step and clamps into 0..intLimit: from 2 with a limit of 3, +1 gives 3, a
            // further +1 stays at 3, and -5 gives 0.
            int intChkPlace = intSelectIndex + intProgress;

            //0未満の場合
            if (intChkPlace < 0)
            {
                intChkPlace = 0;
            }
            //最大数以上の場合
            else if (intChkPlace >= intLimit)
            {
                intChkPlace = intLimit;
            }

            intSelectIndex = intChkPlace;
        }

        /// <summary>
        /// 継承したスクリプトのStart関数を呼び出す
        /// </summary>
        protected virtual void StartProc()
        { }

        /// <summary>
        /// 継承したスクリプトの選択中の処理を呼び出す
        /// </summary>
        protected virtual void EffectiveOut(int intSelectIndex)
        { }
    }
}
