/*
 * Makes a title-screen entry respond to the mouse for UI_Title_0. Hovering moves the selection and
 * the cursor to this entry. Clicking starts the game, opens the options scene additively or quits,
 * depending on the entry's mode. Both are ignored while the options scene is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.script.Audio;

namespace Assets.script.UI_Title_Logo
{
    public class UI_Title_0_MouseInput : UI_OptionBtnText
    {

        [SerializeField, Tooltip("選択カーソル")]
        private RectTransform rectSelectTran;

        [SerializeField, Tooltip("開始時アタッチ親")]
        private UI_Title_0 insUiTitle0;

        [SerializeField, Tooltip("タイトルモード")]
        private UI_Title_base.SELECT_MODE enmTitle = UI_Title_base.SELECT_MODE.NONE;

        private Coroutine cor;

        protected override void StartProc()
        {
            base.StartProc();
            // Fills the base-class sound fields with the shared confirm and select clips.
            adcConfirmSe = Common.ConfirmSeLoad();
            adcSelectSe = Common.SelectSeLoad();
        }

        protected override void CursolClickProc()
        {
            if (Option.UI_OptionParent.GetOptionOpen)
            {
                // Returning before the base call also skips the base click handling.
                return;
            }

            base.CursolClickProc();
            switch (enmTitle)
            {
                case UI_Title_base.SELECT_MODE.GAME_START:
                    insUiTitle0.GameStart();
                    break;
                case UI_Title_base.SELECT_MODE.SHOP:
                    // Shop and Gallery do nothing from this screen.
                    break;
                case UI_Title_base.SELECT_MODE.GALLERY:
                    break;
                case UI_Title_base.SELECT_MODE.OPTION:
                    string strNextScene = "Option";
                    cor = StartCoroutine(SceneChangeStart(strNextScene));
                    break;
                case UI_Title_base.SELECT_MODE.EXIT:
                    Application.Quit();
                    break;
                default:
                    break;
            }

        }

        private IEnumerator SceneChangeStart(string strNextScene)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(strNextScene, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            yield return null;
        }

        protected override void CursolEnterProc()
        {
            if (Option.UI_OptionParent.GetOptionOpen)
            {
                return;
            }

            base.CursolEnterProc();
            insUiTitle0.SelectIndexUpdate(enmTitle);
            Vector3 vec3Pos = rectSelectTran.position;
            // Only the height follows this entry; the cursor keeps its horizontal position.
            vec3Pos.y = transform.position.y;
            rectSelectTran.position = vec3Pos;
        }
    }
}
