/*
 * Serves as a left or right arrow in a scrolling selector. While its Animator is enabled, a click
 * scrolls insUI_AmuretSamoParent by -1 or 1 according to enmPtn, and hover runs the pickup
 * scaling. Leaving sets SetOutConfirm on the parent UI_Button_SubWeponBtn's selector, and a right
 * click while hovered sets SetOutCancel.
 */
using UnityEngine;
using Assets.script.UI_InterMission;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_AmyuSamon_Select : UI_ButtonPickUp
    {
        enum MOVE_PTN
        {
            LEFT,
            RIGHT,
            NONE
        }

        [SerializeField]
        [Tooltip("左右の動き")]
        MOVE_PTN enmPtn = MOVE_PTN.NONE;

        [SerializeField]
        [Tooltip("スクロール処理のあるところ")]
        UI_AmuretSamoParent insUI_AmuretSamoParent;

        UI_Button_SubWeponBtn insParentBtn;

        Animator myAnim;

        bool isHover;

        //ボタンの操作
        //-------------------------------------

        protected override void CursolClickProc()
        {
            // Animator.enabled gates only the scaling and scrolling here. UI_ButtonBase has
            // already played the select or confirm sound before these hooks run.
            if (myAnim.enabled)
            {
                base.CursolClickProc();

                switch (enmPtn)
                {
                    case MOVE_PTN.LEFT:
                        insUI_AmuretSamoParent.ItemScrool(-1);
                        break;
                    case MOVE_PTN.RIGHT:
                        insUI_AmuretSamoParent.ItemScrool(1);
                        break;
                    case MOVE_PTN.NONE:
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void CursolEnterProc()
        {
            if (myAnim.enabled)
            {
                base.CursolEnterProc();
                isHover = true;
            }
        }

        protected override void CursolOutProc()
        {
            if (myAnim.enabled)
            {
                base.CursolOutProc();
            }
            // SetOutConfirm and isHover are updated even when the Animator is disabled, so leaving
            // always reports to the selector.
            insParentBtn.UiSubWeponSelect.SetOutConfirm = true;
            isHover = false;

        }

        protected override void AwakeProc()
        {
            base.AwakeProc();


        }

        protected override void StartProc()
        {
            base.StartProc();
            myAnim = GetComponent<Animator>();
            insParentBtn = transform.parent.GetComponent<UI_Button_SubWeponBtn>();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();

            //ホバーしていて、
            //右クリが押されていたら戻る
            if (isHover)
            {
                // GetMouseButtonDown(1) is true only on the frame the right button goes down, so
                // one press sets SetOutCancel once.
                if (Input.GetMouseButtonDown(1))
                {
                    insParentBtn.UiSubWeponSelect.SetOutCancel = true;
                }
            }
        }
    }
}
