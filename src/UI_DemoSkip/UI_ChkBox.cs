/*
 * Keeps a reference to a check-mark object and hides it on request, so the toggle starts unchecked
 * whichever stage is chosen.
 */
using UnityEngine;

namespace Assets.script.UI_DemoSkip
{
    /// <summary>
    /// 遊び方ボタンのチェックボックス
    /// </summary>
    public class UI_ChkBox : MonoBehaviour
    {
        [SerializeField, Tooltip("チェックマーク")]
        private GameObject objChkMark = default;

        /// <summary>
        /// 選んだステージに合わせてチェックを初期状態（外す）に戻す
        /// </summary>
        /// <param name="strSceneName">選んだステージのシーン名</param>
        public void DefaultChkSet(string strSceneName)
        {
            objChkMark.SetActive(false);
        }
    }
}
