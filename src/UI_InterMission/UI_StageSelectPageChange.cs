/*
 * Controls the up and down page arrows of the stage-select screen; UI_StageSelect calls
 * UpArrowVisible and DownArrowVisible as the page changes. Awake takes the first two children as
 * the arrow Images and hides the whole object until stage-2 progress is passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_InterMission
{
    public class UI_StageSelectPageChange : MonoBehaviour
    {
        private Image imgUpArrow;

        private Image imgDownArrow;

        private enum ARROW
        {
            UP,
            DOWN,
            MAX
        }

        private void Awake()
        {
            // Child order matters: index 0 must be the up arrow and index 1 the down arrow.
            imgUpArrow = transform.GetChild(0).GetComponent<Image>();
            imgDownArrow = transform.GetChild(1).GetComponent<Image>();

            //ステージ2クリアでサブ武器購入が可能となる
            if (Common.ProgressStage <= (int)UI_StageSelect.STAGE_SELECT.STAGE_2)
            {
                // UI_StageSelect.DelaySet reactivates this object once progress allows it.
                transform.gameObject.SetActive(false);
            }
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        /// <summary>
        /// 上矢印表示/非表示
        /// </summary>
        public void UpArrowVisible(bool isShowFlg)
        {
            // If the object starts inactive, Awake has not run yet and the Image stays null, so
            // this guard turns the call into a no-op.
            if(imgUpArrow != null)
            {
                if (isShowFlg != true)
                {
                    // Hidden means both a clear colour and a disabled Image, and shown restores
                    // white and enabled.
                    imgUpArrow.color = Color.clear;
                    imgUpArrow.enabled = false;
                }
                else
                {
                    imgUpArrow.color = Color.white;
                    imgUpArrow.enabled = true;
                }
            }
        }

        /// <summary>
        /// 下矢印表示/非表示
        /// </summary>
        public void DownArrowVisible(bool isShowFlg)
        {
            if (imgDownArrow != null)
            {
                if (isShowFlg != true)
                {
                    imgDownArrow.color = Color.clear;
                    imgDownArrow.enabled = false;
                }
                else
                {
                    imgDownArrow.color = Color.white;
                    imgDownArrow.enabled = true;
                }
            }
        }
    }
}
