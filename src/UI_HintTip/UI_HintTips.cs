/*
 * Writes the given string into the Text set in the inspector, replacing the hint shown before;
 * nothing is appended or queued.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_HintTip
{
    /// <summary>
    /// 操作説明（ヒント）の一行を出す
    /// </summary>
    public class UI_HintTips : MonoBehaviour
    {
        [SerializeField, Tooltip("ヒント出力先")]
        private Text txtHint = default;

        /// <summary>
        /// ヒントの文を差し替える
        /// </summary>
        /// <param name="strHint">操作説明</param>
        public void HintTipsChange(string strHint)
        {
            txtHint.text = strHint;
        }
    }
}
