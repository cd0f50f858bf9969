/*
 * Works out each frame whether the player is using a gamepad or the keyboard, then shows the
 * matching object set and hides the other. Update runs InputSetChange. It checks for a pad button
 * press first. In keyboard mode it then checks pad axis movement; in pad mode it checks any
 * keyboard input instead. The result goes into isPad, and the sets are swapped only when isPad
 * differs from isOldPad. Both flags start false, so the scene's initial active states stay as they
 * are until the mode first turns to pad.
 */
using UnityEngine;


namespace Assets.script.Input_Control
{
    public class KeyOrPadInput : MonoBehaviour
    {
        [SerializeField, Tooltip("キーボードセット")]
        private GameObject objKeySet;//キーボードセット
        [SerializeField,Tooltip("パッドセット")]
        private GameObject objPadSet;//パッドセット

        private bool isPad;//Trueならパッド Falseならキーボード
        /// <summary>
        /// Mode last applied to the object sets; it differs from isPad only between a detected
        /// change and the SetActive step.
        /// </summary>
        private bool isOldPad;//過去の値

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            InputSetChange();
        }

        /// <summary>簡易入力状態チェック</summary>
        void InputSetChange()
        {
            #region 判定
            // A pad button press wins outright. The early return skips the swap below, so the sets
            // change on a later frame with no pad button press, and only if keyboard input has not
            // flipped isPad back by then.
            if (PadInputButton())
            {
                isPad = true;
                return;
            }
            else
            {
                if (!isPad)
                {
                    if (PadInputButton())
                    {
                        isPad = true;
                    }
                    else if (PadInputStick())
                    {
                        isPad = true;
                    }
                }
                else
                {
                    if (KeyBordInput())
                    {
                        isPad = false;
                    }
                }
            }
            #endregion

            // Comparing with the last applied mode means SetActive runs only on a change, not
            // every frame.
            if (isOldPad != isPad)
            {
                if (isPad)
                {
                    objPadSet.SetActive(true);
                    objKeySet.SetActive(false);
                }
                else
                {
                    objPadSet.SetActive(false);
                    objKeySet.SetActive(true);
                }
                isOldPad = isPad;
            }
        }

        /// <summary>
        /// 十字入力判定
        /// </summary>
        /// <returns>方向キーが押されているか？</returns>
        bool V_H_Input()
        {
            bool bRet = false;

            bool bKeyFlag = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)
                || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow);

            // Gives true only when the Horizontal or Vertical axis passes 0.3 in size and none of
            // the eight WASD or arrow keys went down this frame; for example, a stick held at 0.5
            // gives true, but pressing D in the same frame gives false.
            bool bStickFlag = Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.3f ||
               Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.3f;

            if (bKeyFlag)
            {
                bRet = false;
            }

            if (bStickFlag && !bKeyFlag)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>キーボードの入力判定</summary>
        bool KeyBordInput()
        {
            bool bRet = false;

            if (Input.anyKeyDown)
            {
                bRet = true;
            }

            // The axis test keeps this true while a direction key is held, not only on the frame
            // it went down.
            if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.3f ||
                Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.3f)
            {
                bRet = true;
            }

            return bRet;

        }

        /// <summary>パッドのボタンを押した時の入力判定</summary>
        bool PadInputButton()
        {
            bool isRet = false;

            // Only joystick 1 buttons 0 to 9 count, and GetKeyDown counts a held button on its
            // first frame only.
            isRet = Input.GetKeyDown(KeyCode.Joystick1Button0) || //a
            Input.GetKeyDown(KeyCode.Joystick1Button1) ||//b
            Input.GetKeyDown(KeyCode.Joystick1Button2) ||//x
            Input.GetKeyDown(KeyCode.Joystick1Button3) ||//y
            Input.GetKeyDown(KeyCode.Joystick1Button4) ||//LB
            Input.GetKeyDown(KeyCode.Joystick1Button5) ||//RB
            Input.GetKeyDown(KeyCode.Joystick1Button6) ||//Back
            Input.GetKeyDown(KeyCode.Joystick1Button7) ||//Start
            Input.GetKeyDown(KeyCode.Joystick1Button8) ||//左スティック押し込み
            Input.GetKeyDown(KeyCode.Joystick1Button9);//右スティック押し込み

            Debug.Log("isRet>" + isRet);

            return isRet;
        }

        /// <summary>
        /// パッドの十字キー&スティック入力判定
        /// </summary>
        /// <returns>入力が行われたか？</returns>
        bool PadInputStick()
        {
            // Any one of the six pad axes past the 0.3 dead zone counts; for example, L_Vertical
            // at -0.4 has size 0.4 and gives true.
            return Mathf.Abs(Input.GetAxisRaw("PadHorizontal")) > 0.3f ||
                   Mathf.Abs(Input.GetAxisRaw("PadVertical")) > 0.3f ||
                   Mathf.Abs(Input.GetAxisRaw("R_Horizontal")) > 0.3f ||
                   Mathf.Abs(Input.GetAxisRaw("R_Vertical")) > 0.3f ||
                   Mathf.Abs(Input.GetAxisRaw("L_Horizontal")) > 0.3f ||
                   Mathf.Abs(Input.GetAxisRaw("L_Vertical")) > 0.3f;
        }
    }
}
