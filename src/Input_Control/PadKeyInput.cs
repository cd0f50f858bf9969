/*
 * Wraps Unity's legacy Input axes and buttons in static helpers: raw pad reads, movement axes with
 * a dead zone, menu axes snapped to -1, 0 or 1, and trigger reads that report a direction only
 * when it changes. Several axes are tried in turn and the first non-zero one wins, with the
 * on-screen VirtualKeyInput values as the last menu fallback. The trigger helpers keep their
 * previous value in static fields, so a second call in the same frame returns 0.
 */
using UnityEngine;

namespace Assets.script.Input_Control
{
    public class PadKeyInput : MonoBehaviour
    {
        /// <summary>
        /// Dead zone for analog axes: a reading of 0.05 becomes 0, while -0.3 is returned
        /// unchanged.
        /// </summary>
        private const float NO_CTRL_LIMIT = 0.1f;
        private static float fOldTriggerInputV;
        private static float fOldTriggerInputH;
        /// <summary>
        /// 左スティック Vertical 値を取得する。
        /// </summary>
        public static float PadVertical()
        {
            return Input.GetAxisRaw("PadVertical");
        }

        /// <summary>
        /// 左スティック　Horizontal値を取得する。
        /// </summary>
        public static float PadHorizontal()
        {
            return Input.GetAxisRaw("PadHorizontal");
        }

        /// <summary>
        /// Aボタン(茶)が押されたかどうか。
        /// Returns true during the frame the user pressed down the virtual button identified by button name.
        /// </summary>
        public static bool ConfirmButtonPush()
        {
            return Input.GetButtonDown("Fire1");
        }

        /// <summary>
        /// Bボタン(青)が押されたかどうか。
        /// Returns true during the frame the user pressed down the virtual button identified by button name.
        /// </summary>
        public static bool CancelButtonPush()
        {
            return Input.GetButtonDown("Fire2");
        }

        /// <summary>
        /// 右スティック　Horizontal　値を取得する。
        /// </summary>
        public static float RightStickHorizontal()
        {
            float fKey = 0;
            fKey = Input.GetAxis("R_Horizontal");

            if (fKey != 0 && Mathf.Abs(fKey) < NO_CTRL_LIMIT)
            {
                fKey = 0;
            }
            return fKey;
        }

        /// <summary>
        /// 右スティック　Vertical　値を取得する。
        /// </summary>
        public static float RightStickVertical()
        {
            float fKey = 0;
            fKey = Input.GetAxis("R_Vertical");

            if (fKey != 0 && Mathf.Abs(fKey) < NO_CTRL_LIMIT)
            {
                fKey = 0;
            }
            return fKey;
        }

        /// <summary>
        /// Horizontal軸(左右)
        /// </summary>
        public static float MoveInputHorizontal()
        {
            float fKey = 0;
            // Tries Horizontal, then L_Horizontal, then PadHorizontal. The dead zone applies only
            // to the value finally chosen, so a tiny Horizontal reading of 0.02 hides the other
            // axes and is then returned as 0.
            fKey = Input.GetAxis("Horizontal");
            if (fKey == 0)
            {
                fKey = Input.GetAxis("L_Horizontal");
            }
            if (fKey == 0)
            {
                fKey = Input.GetAxis("PadHorizontal");
            }

            if (fKey != 0 && Mathf.Abs(fKey) < NO_CTRL_LIMIT)
            {
                fKey = 0;
            }
            return fKey;
        }

        /// <summary>
        /// Vartical　軸(上下)
        /// </summary>
        public static float MoveInputVertical()
        {
            float fKey = 0;
            // Every source is negated, so the result has the opposite sign to Unity's axis value.
            fKey = -Input.GetAxis("Vertical");
            if (fKey == 0)
            {
                fKey = -Input.GetAxis("L_Vertical");
            }
            if (fKey == 0)
            {
                fKey = -Input.GetAxis("PadVertical");
            }

            if (fKey != 0 && Mathf.Abs(fKey) < NO_CTRL_LIMIT)
            {
                fKey = 0;
            }
            return fKey;
        }

        public static float MenuInputHorizontal()
        {
            float fKey = Input.GetAxisRaw("Horizontal");
            if (fKey == 0)
            {
                fKey = Input.GetAxisRaw("L_Horizontal");
            }
            if (fKey == 0)
            {
                // 画面上の仮想キー（UI_ButtonPickUp_Virtualkey）
                fKey = VirtualKeyInput.VirtualHKey;
            }

            // Snaps to a unit step: 0.4 becomes 0, 0.6 becomes 1 and -0.8 becomes -1.
            if (Mathf.Abs(fKey) < 0.5f)
            {
                fKey = 0f;
            }
            else
            {
                fKey = Mathf.Sign(fKey);
            }

            return fKey;
        }

        public static float MenuInputVertical()
        {
            float fKey = Input.GetAxisRaw("Vertical");
            if (fKey == 0)
            {
                fKey = Input.GetAxisRaw("L_Vertical");
            }
            if (fKey == 0)
            {
                fKey = VirtualKeyInput.VirtualVKey;
            }
            if (Mathf.Abs(fKey) < 0.5f)
            {
                fKey = 0f;
            }
            else
            {
                fKey = Mathf.Sign(fKey);
            }
            return fKey;
        }

        public static float TrigerInputHorizontal()
        {
            float fKey = 0.0f;
            float fTrigger = MenuInputHorizontal();
            if (fTrigger == 0)
            {
                // The raw pad value is the last fallback and is not snapped, so it may be
                // fractional.
                fTrigger = PadHorizontal();
            }

            // Returns the value only when it differs from the last call's value: holding right
            // gives 1 on the first call and 0 afterwards, releasing gives 0, and pressing again
            // gives 1.
            if (fOldTriggerInputH != fTrigger)
            {
                fKey = fTrigger;
                fOldTriggerInputH = fTrigger;
            }

            return fKey;
        }

        public static float TrigerInputVirtical()
        {
            float key = 0.0f;
            // The sign is flipped relative to MenuInputVertical.
            float fTrigger = -MenuInputVertical();
            if (fTrigger == 0)
            {
                fTrigger = -PadVertical();
            }
            if (fOldTriggerInputV != fTrigger)
            {
                key = fTrigger;
                fOldTriggerInputV = fTrigger;
            }
            return key;
        }

        public static bool PausePush()
        {
            return Input.GetButtonDown("Pause");
        }

        /// <summary>
        /// 攻撃ボタンが押されてるか。
        /// </summary>
        public static bool FireInput()
        {
            // Unlike ConfirmButtonPush, which reads the same button only on the frame it is
            // pressed, this is true on every frame the button is held.
            return Input.GetButton("Fire1");
        }

        /// <summary>
        /// マウスホイール
        /// </summary>
        public static float MouseScrollWheel()
        {
            return Input.GetAxis("Mouse ScrollWheel");
        }
    }
}
