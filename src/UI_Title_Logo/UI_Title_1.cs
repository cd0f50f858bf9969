/*
 * Title screen built on UI_Title_base that maps each selected mode to a scene. On start it sets
 * the game state to GO and moves the pending Coins into the shop's money. Every selection except
 * Option fades out and loads its scene, and isSelect blocks further selections. Option loads
 * additively with no fade, so the title stays usable after it closes; Exit quits instead of
 * loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_Title_Logo
{
    public class UI_Title_1 : UI_Title_base
    {
        private Coroutine cor;

        private int intCntHOpen;

        private int intCbtMoneyAddCnt;

        protected override void StartProc()
        {
            base.StartProc();
            Common.g_GameState = Common.GAME_STATE.GO;
            Shop.ShopCommon.ShopMoney += Common.Coins;
            // Zeroed after the transfer so the same coins are not added again on a later title
            // visit.
            Common.Coins = 0; 
        }


        override protected void UpdateProc()
        {
            base.UpdateProc();
        }

        override public void SceneSelect(SELECT_MODE enmSelectMode)
        {
            // isSelect also stops a second mouse click once a scene change has started.
            if (Option.UI_OptionParent.GetOptionOpen || isSelect)
            {
                return;
            }

            string strNextScene = "";

            switch (enmSelectMode)
            {
                case UI_Title_base.SELECT_MODE.GAME_START:
                    strNextScene = "InterMission";
                    break;
                case UI_Title_base.SELECT_MODE.SHOP:
                    strNextScene = "Shop";
                    break;
                case UI_Title_base.SELECT_MODE.GALLERY:
                    strNextScene = "Gallery";
                    break;
                case UI_Title_base.SELECT_MODE.OPTION:
                    strNextScene = "Option";
                    break;
                case UI_Title_base.SELECT_MODE.EXIT:
                    // Marker name: the coroutine still fades out but skips loading a scene.
                    strNextScene = "Quit";
                    Application.Quit();
                    break;
            }
            cor = StartCoroutine(SceneChangeStart(strNextScene));
        }

        private IEnumerator SceneChangeStart(string strNextScene)
        {
            if (strNextScene != "Option")
            {
                isSelect = true;
                Common.UI_FadeOutMake();
                yield return Common.WaitTime(60);
                if (strNextScene != "Quit")
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene(strNextScene);
                }

            }
            else
            {
                // No isSelect here, so the title accepts input again once the options scene
                // closes.
                UnityEngine.SceneManagement.SceneManager.LoadScene(strNextScene, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            }
        }
    }
}
