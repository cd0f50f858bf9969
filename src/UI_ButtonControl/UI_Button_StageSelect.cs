/*
 * Acts as a stage button outside SUB_WEPON mode. On hover, it re-enables UI_StageSelect and stores
 * its stage as SelectStage for NORMAL or SelectStage3D for SHOTING. On click, NORMAL stages move
 * to sub-weapon selection and SHOTING stages start the stage change directly.
 */
using UnityEngine;
using Assets.script.UI_InterMission;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_StageSelect : UI_Button_Select_Base
    {
        [SerializeField]
        [Tooltip("ステージタイプ")]
        private UI_StageSelect.STAGE_TYPE enmType;

        [SerializeField]
        [Tooltip("ステージセレクト")]
        private UI_StageSelect.STAGE_SELECT enmStage = UI_StageSelect.STAGE_SELECT.MAX;

        UI_StageSelectSceneChange insUI_StageSelectSceneChange;

        protected override void CursolEnterProc2()
        {

            //ステージセレクトモードなのでホバー時に何もせず親の処理を継続
            base.CursolEnterProc2();

            // Setting enabled back to true reverses the enabled = false that UI_Button_Shop and
            // UI_Button_Equip apply on hover.
            if (insUI_StageSelect.SelectMode != UI_StageSelect.SELECT_MODE.SUB_WEPON)
            {
                insUI_StageSelect.enabled = true;

                //ステージのタイプで処理を分ける
                switch (enmType)
                {
                    case UI_StageSelect.STAGE_TYPE.NORMAL:

                        Debug.Log("サバイバー");
                        insUI_StageSelect.SelectStage = enmStage;
                        break;

                    case UI_StageSelect.STAGE_TYPE.SHOTING:

                        Debug.Log("シューティング");
                        // The cast maps by underlying integer value. The Inspector choice in
                        // STAGE_SELECT therefore picks the STAGE_SELECT3D entry at the same value.
                        insUI_StageSelect.SelectStage3D = (UI_StageSelect.STAGE_SELECT3D)enmStage;
                        break;
                }
            }

        }

        protected override void CursolClickProc2()
        {

            if (insUI_StageSelect.SelectMode != UI_StageSelect.SELECT_MODE.SUB_WEPON)
            {
                base.CursolClickProc2();

                switch (enmType)
                {
                    case UI_StageSelect.STAGE_TYPE.NORMAL:
                        insUI_StageSelect.ToSubWeponSelect();
                        break;

                    case UI_StageSelect.STAGE_TYPE.SHOTING:
                        insUI_StageSelect.StageChangeStart(enmType, enmStage);
                        break;
                    default:
                        break;
                }

            }
        }
    }
}
