/*
 * Shows a result panel that ignores input until the Animator on the same object has played its
 * current state through once (normalizedTime of 1 or more); with no Animator, input counts at
 * once. A confirm press then sets the flag read through GetInputEnd and deactivates the panel,
 * which also ends its Update calls.
 */
using Assets.script.Input_Control;
using UnityEngine;

namespace Assets.script.UI_GameOver_Result
{
    /// <summary>
    /// ステージクリア・ゲームオーバーの結果パネル。開き終わった後の決定入力で閉じる
    /// </summary>
    public class UI_StageClearResult : MonoBehaviour
    {
        //入力終了フラグ
        private bool isInputEnd = false;

        //開くアニメーション
        private Animator insAnimator;

        //入力終了状態取得
        public bool GetInputEnd => isInputEnd;

        private void Awake()
        {
            insAnimator = GetComponent<Animator>();
        }

        private void Update()
        {
            //開くアニメーションの間は入力を受けない
            if (insAnimator != null && insAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) { return; }

            if (PadKeyInput.ConfirmButtonPush())
            {
                isInputEnd = true;
                gameObject.SetActive(false);
            }
        }
    }
}
