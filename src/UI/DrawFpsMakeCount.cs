/*
 * Shows an FPS readout that the F3 key toggles, and refreshes it every frame while it is visible.
 * Update flips isDrawFlg when F3 is released. It then compares isDrawFlg with isOldDrawFlg, so the
 * Text components are enabled or disabled only on the frame the flag changes. While the flag is
 * on, it rewrites the FPS string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class DrawFpsMakeCount : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("FPSテキスト")]
        Text txtFps;

        [SerializeField]
        [Tooltip("作成数テキスト")]
        Text txtMakeCnt;

        [SerializeField]
        [Tooltip("アクティヴ数テキスト")]
        Text txtActiveCnt;

        [SerializeField]
        [Tooltip("弾作成数テキスト")]
        Text txtBuretMakeCnt;

        [SerializeField]
        [Tooltip("弾アクティヴ数テキスト")]
        Text txtBuretActiveCnt;

        [SerializeField]
        [Tooltip("敵撃破カウント")]
        Text txtEnemyDestoryCnt;

        [SerializeField]
        [Tooltip("アイテム出現数カウント")]
        Text txtItemMakeCnt;

        /// <summary>
        /// 表示可否
        /// </summary>
        bool isDrawFlg;

        /// <summary>
        /// 表示可否
        /// </summary>
        bool isOldDrawFlg = true;

        /// <summary>
        /// isOldDrawFlg starts true and isDrawFlg starts false, so the first Update always sees a
        /// change and disables all seven texts.
        /// </summary>
        void Update()
        {
            //F3キーで表示非表示切替
            if (Input.GetKeyUp(KeyCode.F3))
            {
                isDrawFlg = !isDrawFlg;
            }

            //FPS表示が更新されたら
            if (isOldDrawFlg != isDrawFlg)
            {
                // Hiding turns off all seven texts. The showing branch turns back on only txtFps,
                // so the other six remain disabled.
                if (isDrawFlg == false)
                {
                    txtFps.enabled = false;
                    txtMakeCnt.enabled = false;
                    txtActiveCnt.enabled = false;
                    txtBuretMakeCnt.enabled = false;
                    txtBuretActiveCnt.enabled = false;
                    txtEnemyDestoryCnt.enabled = false;
                    txtItemMakeCnt.enabled = false;
                }
                else
                {
                    txtFps.enabled = true;
                }
                // Recording the applied state keeps the enable writes to the single frame where
                // the flag flips.
                isOldDrawFlg = isDrawFlg;
            }

            //表示中MAX
            if (isDrawFlg)
            {
                txtFps.text = "FPS:" + Common.DrawFps();
            }
        }

    }
}
