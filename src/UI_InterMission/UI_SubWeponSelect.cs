/*
 * Runs the pre-sortie submenu from pad and keyboard input. Each UpdateProc yields while the stage
 * select is enabled or the equip window is open. Otherwise it handles the open amulet or summon
 * list when insNowSelect is non-null, or moves the cursor and dispatches confirm or cancel to the
 * per-entry actions; IndexChange then slides the cursor to the entry's rect. Other code drives the
 * same flow through the public actions and setters, and the equipped amulet and summon are read
 * from Common on enable and written back on confirm.
 */
using UnityEngine;
using Assets.script.Input_Control;
using Assets.script.UI_ButtonControl;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// 出撃前のサブ選択（戻る・初期武器・アミュレット・召喚・出撃）
    /// UI_StageSelect が自分を止めている間だけ、パッド・キーの操作を受け付ける
    /// </summary>
    public class UI_SubWeponSelect : UI.UI_CursolMoveBase
    {
        public enum SELECT_INDEX
        {
            /// <summary>
            /// The order must match lstTargetRect.
            /// </summary>
            RETURN,
            WEPON_SELECT,
            AMURET_SELECT,
            SAMON_SELECT,
            START,
            MAX
        }

        [Header("---個別項目---")]
        [SerializeField, Tooltip("ステージセレクト")]
        private UI_StageSelect insUI_StageSelect;

        [SerializeField, Tooltip("初期武器選択ウィンドウ")]
        private GameObject objEquipWindow;

        [SerializeField, Tooltip("アミュレット選択")]
        private UI_AmuretSamoParent insAmuletSelect;

        [SerializeField, Tooltip("召喚選択")]
        private UI_AmuretSamoParent insSamonSelect;

        private SELECT_INDEX enmSelectIndex = SELECT_INDEX.RETURN;
        /// <summary>
        /// MAX matches no cursor position, so the first IndexChange after enabling always plays the
        /// select sound and moves the cursor.
        /// </summary>
        private SELECT_INDEX enmOldSelectIndex = SELECT_INDEX.MAX;

        //選択中のアミュレット・召喚（選んでいない時は null）
        private UI_AmuretSamoParent insNowSelect;
        //選ぶ前の番号（キャンセルで戻す）
        private int intBeforeSelectId;

        /// <summary>
        /// Set from outside and read by SubItemInput; SubItemStart and SubItemEnd clear both, so a
        /// value left from an earlier choice cannot confirm or cancel a new one.
        /// </summary>
        private bool isOutConfirm;
        private bool isOutCancel;

        private Audio.AudioMake insAudioMake;
        private AudioClip adcConfirmSe;
        private AudioClip adcSelectSe;
        private AudioClip adcCancelSe;
        private AudioClip adcBuzzerSe;

        public string KeepSceneName_Suviver { get; set; }
        public string KeepSceneName_Shooting { get; set; }

        /// <summary>マウスが離れた時、選択中のアミュレット・召喚を確定する</summary>
        public bool SetOutConfirm { set { isOutConfirm = value; } }

        /// <summary>選択中のアミュレット・召喚を取り消す</summary>
        public bool SetOutCancel { set { isOutCancel = value; } }

        /// <summary>
        /// Only stores the index; IndexChange applies it on the next update that is not skipped.
        /// </summary>
        public SELECT_INDEX SetSelectIndex { set { enmSelectIndex = value; } }

        protected override void AwakeProc()
        {
            base.AwakeProc();
            // Requires the main camera to carry AudioMake; otherwise insAudioMake stays null and
            // every PlaySe call throws.
            insAudioMake = Camera.main.GetComponent<Audio.AudioMake>();
            adcConfirmSe = Common.ConfirmSeLoad();
            adcSelectSe = Common.SelectSeLoad();
            adcCancelSe = Common.CancelSeLoad();
            adcBuzzerSe = Common.BuzzerSeLoad();
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            // Reset on every enable, so coming back from the stage select always starts on RETURN.
            enmSelectIndex = SELECT_INDEX.RETURN;
            enmOldSelectIndex = SELECT_INDEX.MAX;
            //装備中のものを表示
            insAmuletSelect.SetSelectId = (int)Common.EquipAmuret;
            insSamonSelect.SetSelectId = (int)Common.EquipSamon;
            // Closes any list left open when this was last disabled and stops every arrow
            // animation.
            SubItemEnd();
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();

            // Control stays with the stage select until it disables itself, and with the equip
            // window while that is open.
            if (insUI_StageSelect.enabled || objEquipWindow.activeSelf)
            {
                // Returning here also skips IndexChange, so an index set meanwhile is applied once
                // control comes back.
                return;
            }

            if (insNowSelect != null)
            {
                SubItemInput();
            }
            else
            {
                CursolInput();
                ButtonInput();
            }
            IndexChange();
        }

        private void CursolInput()
        {
            // Negated, so a positive vertical value lowers the index by one and a negative value
            // raises it.
            float InputXvalue = -(PadKeyInput.TrigerInputVirtical());

            // Only a full ±1 counts; 0 and any partial value leave the index unchanged.
            if ((InputXvalue == 1.0f) || (InputXvalue == -1.0f))
            {
                // Clamped between RETURN and START without wrapping.
                int intNext = Mathf.Clamp((int)enmSelectIndex + (int)InputXvalue, 0, (int)SELECT_INDEX.MAX - 1);
                // Example: at START (4), a +1 gives Clamp(5, 0, 4) = 4 and the cursor stays on
                // START; at RETURN, a -1 stays at 0.
                enmSelectIndex = (SELECT_INDEX)intNext;
            }
        }

        private void ButtonInput()
        {
            if (PadKeyInput.ConfirmButtonPush())
            {
                switch (enmSelectIndex)
                {
                    case SELECT_INDEX.RETURN: ReturnAction(); break;
                    case SELECT_INDEX.WEPON_SELECT: WeponAction(); break;
                    case SELECT_INDEX.AMURET_SELECT: AmuletAction(); break;
                    case SELECT_INDEX.SAMON_SELECT: SamonAction(); break;
                    case SELECT_INDEX.START: StartAction(); break;
                }
            }
            else if (PadKeyInput.CancelButtonPush())
            {
                ReturnAction();
            }
        }

        private void IndexChange()
        {
            if (enmOldSelectIndex != enmSelectIndex)
            {
                insAudioMake.PlaySe(adcSelectSe);
                // The previous move is stopped first, so two CursolMove coroutines never drive the
                // cursor at once.
                if (cor != null)
                {
                    StopCoroutine(cor);
                    cor = null;
                }
                cor = StartCoroutine(CursolMove(lstTargetRect[(int)enmSelectIndex]));
                enmOldSelectIndex = enmSelectIndex;
            }
        }

        /// <summary>
        /// アミュレット・召喚の選択中: 左右で送り、決定（マウスが離れた時も）で装備、キャンセルで元に戻す
        /// </summary>
        private void SubItemInput()
        {
            float fHorizontal = PadKeyInput.TrigerInputHorizontal();
            if (fHorizontal != 0.0f)
            {
                insNowSelect.ItemScrool((int)fHorizontal);
            }

            // Cancel is tested before confirm, so if both arrive in the same frame the choice is
            // undone.
            if (PadKeyInput.CancelButtonPush() || isOutCancel)
            {
                insAudioMake.PlaySe(adcCancelSe);
                // Restores the id saved by SubItemStart, undoing any scrolling done in the list.
                insNowSelect.SetSelectId = intBeforeSelectId;
                SubItemEnd();
            }
            else if (PadKeyInput.ConfirmButtonPush() || isOutConfirm)
            {
                insAudioMake.PlaySe(adcConfirmSe);
                // Picks the target by reference: anything other than the amulet list is saved as
                // the summon.
                if (insNowSelect == insAmuletSelect)
                {
                    Common.EquipAmuret = (Common.SELECT_AMURET)insNowSelect.GetSelectId;
                }
                else
                {
                    Common.EquipSamon = (Common.SELECT_SAMON)insNowSelect.GetSelectId;
                }
                SubItemEnd();
            }
        }

        /// <summary>
        /// アミュレット・召喚の選択を始める。ボタンの子の矢印が動くようになる
        /// </summary>
        /// <param name="insTarget">選ぶ一覧</param>
        /// <param name="intLimit">選べる最後の番号</param>
        private void SubItemStart(UI_AmuretSamoParent insTarget, int intLimit)
        {
            insAudioMake.PlaySe(adcConfirmSe);
            insTarget.SetLimit = intLimit;
            intBeforeSelectId = insTarget.GetSelectId;
            insNowSelect = insTarget;
            isOutConfirm = isOutCancel = false;
            // ArrowEnable matches arrows against the rect at enmSelectIndex, so callers set the
            // index to this list's entry first, as AmuletAction and SamonAction do.
            ArrowEnable(true);
        }

        private void SubItemEnd()
        {
            insNowSelect = null;
            isOutConfirm = isOutCancel = false;
            ArrowEnable(false);
        }

        private void ArrowEnable(bool isEnable)
        {
            // Passing true includes inactive children, so arrows under hidden entries are switched
            // off too.
            foreach (UI_Button_AmyuSamon_Select insArrow in GetComponentsInChildren<UI_Button_AmyuSamon_Select>(true))
            {
                // Only the arrows under the entry being chosen move.
                insArrow.GetComponent<Animator>().enabled = isEnable && insArrow.transform.parent == lstTargetRect[(int)enmSelectIndex];
            }
        }

        /// <summary>
        /// ステージ選択へ戻る。UI_StageSelect の OnEnable が位置を戻し、こちらを止める
        /// </summary>
        public void ReturnAction()
        {
            insAudioMake.PlaySe(adcCancelSe);
            // From the next frame, UpdateProc returns early for as long as the stage select stays
            // enabled.
            insUI_StageSelect.enabled = true;
        }

        /// <summary>
        /// 初期武器の選択ウィンドウを開く
        /// </summary>
        public void WeponAction()
        {
            insAudioMake.PlaySe(adcConfirmSe);
            objEquipWindow.SetActive(true);
        }

        /// <summary>
        /// アミュレットを選ぶ（3 つ）
        /// </summary>
        public void AmuletAction()
        {
            enmSelectIndex = SELECT_INDEX.AMURET_SELECT;
            SubItemStart(insAmuletSelect, (int)Common.SELECT_AMURET.MAX - 1);
        }

        /// <summary>
        /// 召喚を選ぶ（召喚ステージで解放した数まで）
        /// </summary>
        public void SamonAction()
        {
            // With no summon stage cleared, the buzzer sounds and no list opens.
            if (Common.ProgressSamonStage == 0)
            {
                insAudioMake.PlaySe(adcBuzzerSe);
                return;
            }
            enmSelectIndex = SELECT_INDEX.SAMON_SELECT;
            // Example: ProgressSamonStage 2 gives limit 1, so ids 0 and 1 are selectable; progress
            // above MAX is capped, giving MAX - 1.
            SubItemStart(insSamonSelect, Mathf.Min(Common.ProgressSamonStage, (int)Common.SELECT_SAMON.MAX) - 1);
        }

        /// <summary>
        /// 選んだサバイバーステージを始める
        /// </summary>
        public void StartAction()
        {
            // Starts whichever stage the stage select currently holds, as a NORMAL stage.
            insUI_StageSelect.StageChangeStart(UI_StageSelect.STAGE_TYPE.NORMAL, insUI_StageSelect.SelectStage);
        }
    }
}
