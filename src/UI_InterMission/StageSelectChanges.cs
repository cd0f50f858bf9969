/*
 * Inspector-serializable wrapper around one array of UI_StageSelectSceneChange entries, sized to
 * STAGE_SELECT.MAX, so UI_StageSelect can keep one such array per stage type.
 */
using UnityEngine;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// ステージ選択変更先シーン
    /// </summary>

    [System.Serializable]
    public class StageSelectChanges
    {
        /// <summary>
        /// Indexed by the child index of the highlighted item on a page, so entry order must match
        /// the page's child order.
        /// </summary>
        [SerializeField,Tooltip("ステージクラス")]
        private UI_StageSelectSceneChange[] tblInsStageSelectChange = new UI_StageSelectSceneChange[(int)UI_StageSelect.STAGE_SELECT.MAX];
        public UI_StageSelectSceneChange[] StageSelectChange
        {
            get { return tblInsStageSelectChange; }
            set { tblInsStageSelectChange = value; }
        }
    }
}
