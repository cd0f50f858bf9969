/*
 * Opens and closes the pause window. While the game state is GO, a pause press starts a coroutine
 * that sets PAUSE, shows the window, stops time and waits until the window deactivates itself; it
 * then restores time and GO. A second pause press closes everything directly, unless options are
 * open or the window is in STOP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.UI_Pause
{

    public class UI_PauseMenu : MonoBehaviour
    {
        [SerializeField, Tooltip("ポーズウィンドウ")]
        private GameObject objPauseWindow;

        private Coroutine corPause;

        private IEnumerator PauseControlWait()
        {
            Common.g_GameState = Common.GAME_STATE.PAUSE;
            objPauseWindow.SetActive(true);
            // Time stops one frame after the window is shown.
            yield return null;

            // yield return null still steps every frame at timeScale 0, so the wait loop below
            // keeps running.
            Time.timeScale = 0;

            while (objPauseWindow.activeSelf) yield return null;

            objPauseWindow.SetActive(false);
            Time.timeScale = 1;
            Common.g_GameState = Common.GAME_STATE.GO;
           

            corPause = null;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (corPause == null)
            {
                if ((Common.g_GameState == Common.GAME_STATE.GO) && Input_Control.PadKeyInput.PausePush())
                {
                    corPause = StartCoroutine(PauseControlWait());
                }
            }
            else
            {
                // While options or a confirm box are open (the window is in STOP), the pause button
                // does not close the menu behind them.
                UI_PauseMenuWindow insPauseWindow = objPauseWindow.transform.GetComponent<UI_PauseMenuWindow>();
                if (!insPauseWindow.OptionOpenChk && insPauseWindow.PauseCtrl != UI_PauseMenuWindow.PAUSE_CTRL.STOP)
                {
                    if (Input_Control.PadKeyInput.PausePush())
                    {
                        // Stopping the coroutine skips its own restore steps, so they are repeated
                        // here.
                        StopCoroutine(corPause);
                        corPause = null;
                        objPauseWindow.SetActive(false);
                        Time.timeScale = 1f;
                        Common.g_GameState = Common.GAME_STATE.GO;
                    }
                }
            }
        }
    }
}
