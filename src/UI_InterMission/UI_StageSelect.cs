/*
 * Runs the stage-select screen. Each frame, Update reads pad input to switch between the normal
 * page and the shooting page, clamps the selection to the unlocked range, and handles confirm or
 * cancel; it then refreshes the cursor, sprite and tip text. Confirm on the normal page slides in
 * the sub-weapon panel and disables this component, and OnEnable slides it back. Confirm on the
 * shooting page fades out and loads the scene name that CursolPosSet stored on UI_SubWeponSelect.
 * The isLock flag and SELECT_MODE.STOP hold input while slides run, and the "old" fields reset to
 * MAX force a cursor refresh.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Assets.script.Gallery;
using Assets.script.Audio;
using Assets.script.UI_HintTip;
using Assets.script.UI_DemoSkip;
using Assets.script.Shop;
using Assets.script.Input_Control;
using System.Collections.Generic;

namespace Assets.script.UI_InterMission
{
    public class UI_StageSelect : MonoBehaviour
    {
        //かーそるの速度
        private const float CURSOL_MOVE_SPEED = 0.3f;
        [Header("----ステセレ基本設定----")]
        //ステージ選択用スプライトが反映されるオブジェクト
        [SerializeField,Tooltip("ステージセレクトスプライト反映先")]
        private Image imgStageSelect = default;

        //ステージ選択用スプライトリスト
        [SerializeField, Tooltip("ステージイメージスプライト")]
        private Sprite[] tblSpr = new Sprite[(int)STAGE_SELECT.MAX];

        //ステージ選択状態トランスフォーム
        [SerializeField,Tooltip("ステージセレクトのトランスフォーム")]
        private Transform tranStageSelect = default;

        //3Dシューティングのステージ選択状態トランスフォーム
        [SerializeField, Tooltip("3Dシューティング用ステージセレクトのトランスフォーム")]
        private Transform tran3dStageSelect = default;

        //シューティングステージ選択用スプライトリスト
        [SerializeField, Tooltip("シューティングステージイメージスプライト")]
        private Sprite[] tblShotSpr = new Sprite[(int)STAGE_SELECT.MAX];

        /// <summary>
        /// Tip text for the normal page, indexed by enmSelectStage.
        /// </summary>
        [SerializeField,Multiline,Tooltip("ステージ説明")]
        private string[] strSvTips = new string[(int)STAGE_SELECT.MAX];

        /// <summary>
        /// Tip text for the shooting page, indexed by enmSelect3DStage.
        /// </summary>
        [SerializeField, Multiline, Tooltip("シューティング説明")]
        private string[] strShTips = new string[(int)STAGE_SELECT.MAX];

        //ステージ説明文反映先
        [SerializeField, Tooltip("ステージ説明出力先")]
        private Text txtStageHintOut = default;

        //ステージ選択シーンクラス
        [SerializeField, Tooltip("ステセレ処理")]
        private StageSelectChanges[] tblInsStageSelectChanges = new StageSelectChanges[(int)STAGE_TYPE.MAX];

        //ページチェンジクラス
        [SerializeField, Tooltip("ページチェンジ表示スクリプト")]
        private UI_StageSelectPageChange insUI_StageSelectPageChange = default;

        //ステージ名反映先
        [SerializeField, Tooltip("ステージ名出力エリア")]
        private Text txtStageNameOut = default;

        [Header("----ヒントメッセージ設定----")]
        //ゲーム説明Tips
        [SerializeField, Tooltip("ヘルプ")]
        private UI_HintTips insHintTips = default;

        /// <summary>
        /// Shown as the hint on the normal page once Common.ProgressStage reaches STAGE_3.
        /// </summary>
        [SerializeField, Tooltip("解放時のノーマルステージ選択説明文")]
        private string strOpenHint_Upper = "";

        /// <summary>
        /// Shown as the hint on the shooting page once Common.ProgressStage reaches STAGE_3.
        /// </summary>
        [SerializeField, Tooltip("解放時のシューティングステージ説明文")]
        private string strOpenHint_Down = "";

        [Header("----サブ選択設定---")]
        //サブ武器選択用
        [SerializeField, Tooltip("アミュレット他選択ウィンドウ")]
        private Transform tranSubWeponSetting = default;

        //ステセレ枠（マスク部分）
        [SerializeField, Tooltip("ステセレ枠（マスク部分）")]
        private Transform tranStageSelectSpace = default;

        //ステセレ移動先座標
        [SerializeField, Tooltip("ステセレ移動先座標")]
        private float fStageSelectXpos = default;

        //アミュレット選択移動先座標
        [SerializeField, Tooltip("アミュレット他選択ウィンドウ移動先座標")]
        private float fSubSelectXpos = default;

        //セレクトカーソル
        [SerializeField, Tooltip("セレクトカーソルのイメージ")]
        private Image imgSelectCursol = default;

        //遊び方ボタンチェック
        [SerializeField] UI_ChkBox insChkBox = default;

        /// <summary>
        /// Captured in Awake; ResetSubWeponPos slides the stage-select frame back to it.
        /// </summary>
        private float fStageSelectOriginalPos = default;

        /// <summary>
        /// Captured in Awake; ResetSubWeponPos slides the sub-weapon window back to it.
        /// </summary>
        private float fSubWeponSelectOriginalPos = default;

        [Header("----音楽---")]
        //ループBGM
        [SerializeField,Tooltip("ループBgm")]
        private AudioClip adcBgmLoop = default;

        //イントロBGM
        [SerializeField, Tooltip("ループBgm")]
        private AudioClip adcBgmIntro = default;

        /// <summary>
        /// Static, so the chosen normal stage is shared by every instance and still holds after the
        /// scene is reloaded in the same run.
        /// </summary>
        public static STAGE_SELECT enmSelectStage = STAGE_SELECT.STAGE_1;

        [System.NonSerialized] public static STAGE_SELECT3D enmSelect3DStage = STAGE_SELECT3D.STAGE3D_1;

        /// <summary>
        /// While true, Update skips selection, confirm and cancel, but page slides and cursor
        /// tracking still run. CancelInput and SubWeponSelect set it, and ResetSubWeponPos clears
        /// it only when the panel had moved.
        /// </summary>
        private bool isLock = false;

        [System.NonSerialized] public STAGE_TYPE enmStagetype = STAGE_TYPE.NORMAL;
        public RectTransform GetStageSelectTran
        {
            get
            {
                // Relies on the child index of tranStageSelect matching the STAGE_SELECT value.
                return tranStageSelect.GetChild((int)enmSelectStage).GetComponent<RectTransform>();
            }
        }

        public RectTransform Get3DStageSelectTran
        {
            get
            {
                return tran3dStageSelect.GetChild((int)enmSelect3DStage).GetComponent<RectTransform>();
            }
        }

        /// <summary>
        /// Starts at MAX so the first comparison in IndexChangeCursolMove differs and places the
        /// cursor.
        /// </summary>
        private STAGE_SELECT enmOldSelectStage = STAGE_SELECT.MAX;

        private STAGE_SELECT3D enmOldSelect3DStage = STAGE_SELECT3D.MAX;

        /// <summary>
        /// Starts at MAX so the first Update makes PageChangeMove run ChangeStageMode, which
        /// positions the page and the cursor.
        /// </summary>
        private STAGE_TYPE enmOldStagetype = STAGE_TYPE.MAX;

        //AudioMakeスクリプト
        private AudioMake insAudioMake = default;

        //カーソルSE
        private AudioClip adcSelectSe = default;

        //決定音SE
        private AudioClip adcConfirmSe = default;

        //キャンセル音SE
        private AudioClip adcCancelSe = default;

        /// <summary>
        /// Holds the running ChangeStageMode, or null when no page slide is active.
        /// </summary>
        private Coroutine corChangeStageMode = default;

        private UI_SubWeponSelect insUi_SubWeponScene = default;

        /// <summary>
        /// Holds the running SubWeponSelect or ResetSubWeponPos; while it is set, ToSubWeponSelect
        /// starts nothing.
        /// </summary>
        private Coroutine corSubWeponSet = default;

        private SELECT_MODE enmSelectMode = default;

        //方向ステータス
        public enum LEFT_RIGHT_CURSOL
        {
            LEFT,
            RIGHT,
            MAX,
        }

        //ステージ種類
        public enum STAGE_TYPE
        {
            NORMAL,
            SHOTING,
            MAX,
        }

        //セレクトモード
        public enum SELECT_MODE
        {
            STAGE,
            SUB_WEPON,
            STOP,
        }

        //ステージナンバー
        public enum STAGE_SELECT
        {
            STAGE_1,
            STAGE_2,
            STAGE_3,
            STAGE_4,
            STAGE_5,
            MAX,
        }

        //ステージナンバー
        public enum STAGE_SELECT3D
        {
            STAGE3D_1,
            STAGE3D_2,
            STAGE3D_3,
            STAGE3D_4,
            MAX,
        }
        public STAGE_SELECT3D SelectStage3D
        {
            get { return enmSelect3DStage; }
            set { enmSelect3DStage = value; }
        }
        public STAGE_SELECT SelectStage
        {
            get { return enmSelectStage; }
            set { enmSelectStage = value; }
        }

        public SELECT_MODE SelectMode
        {
            get { return enmSelectMode; }
            set { enmSelectMode = value; }
        }

        /// <summary>
        /// Set once by StageChangeStart and never cleared, so only one scene change can start per
        /// instance.
        /// </summary>
        private Coroutine corShotting = default;

        /// <summary>
        /// ヒントのテキストを設定する
        /// </summary>
        private void ChangeHelp()
        {
            //最初の操作
            if (Common.ProgressStage >= (int)STAGE_SELECT.STAGE_3)
            {
                // Reached only from STAGE_3 progress on, which is also when SelectStgPtn stops
                // blocking the downward switch, so the page-specific hint replaces the basic one.
                if (enmStagetype == STAGE_TYPE.NORMAL)
                {
                    insHintTips.HintTipsChange(strOpenHint_Upper);
                }
                else if (enmStagetype == STAGE_TYPE.SHOTING)
                {
                    insHintTips.HintTipsChange(strOpenHint_Down);
                }
                if (corChangeStageMode != null)
                {
                    StopCoroutine(corChangeStageMode);
                    corChangeStageMode = null;
                }
            }
            else
            {
                // Below STAGE_3 progress only the normal page is reachable, so the fixed
                // left/right and confirm prompt is shown.
                insHintTips.HintTipsChange("←→……選択　A……決定");
            }
        }

        /// <summary>
        /// キャンセル入力
        /// </summary>
        private void CancelInput()
        {
            // Cancel works only in STAGE mode, so it is ignored during slides and while the
            // sub-weapon panel is open. Setting isLock stops Update from taking more input while
            // the fade runs.
            if (enmSelectMode == SELECT_MODE.STAGE &&
                PadKeyInput.CancelButtonPush() == true)
            {
                StartCoroutine(ReturnTitle());
                isLock = true;
            }
        }


        /// <summary>
        /// タイトルへ戻る
        /// </summary>
        private IEnumerator ReturnTitle()
        {
            insAudioMake.PlaySe(adcCancelSe);
            Common.UI_FadeOutMake();//フェードアウト
            // Waiting before LoadScene lets the fade-out play before the title scene replaces this
            // one.
            yield return Common.WaitTimeStateNonStop(60);
            SceneManager.LoadScene("Title_1");
        }

        /// <summary>
        /// 決定入力
        /// </summary>
        private void ConfirmInput()
        {
            // The selection mode is not checked here; the page type alone decides the path. Normal
            // goes to the sub-weapon slide, and shooting goes straight to the scene change.
            if (PadKeyInput.ConfirmButtonPush() == true)
            {
                //ステージ選択パターン
                if (enmStagetype == STAGE_TYPE.NORMAL)
                {
                    ToSubWeponSelect();
                }
                //シューティング選択パターン
                else if(enmStagetype == STAGE_TYPE.SHOTING)
                {
                    StageChangeStart(enmStagetype, enmSelectStage);
                }
            }
        }

        /// <summary>
        /// ステージタイプ変更をチェック
        /// </summary>
        private void PageChangeMove()
        {
            // Runs even while locked, and fires only on the frame enmStagetype differs from the
            // last recorded type, including the first frame, because enmOldStagetype starts at
            // MAX.
            if (enmOldStagetype != enmStagetype)
            {
                //最初の操作
                if (Common.ProgressStage >= (int)STAGE_SELECT.STAGE_3)
                {
                    if (enmStagetype == STAGE_TYPE.NORMAL)
                    {
                        insHintTips.HintTipsChange(strOpenHint_Upper);
                    }
                    else if (enmStagetype == STAGE_TYPE.SHOTING)
                    {
                        insHintTips.HintTipsChange(strOpenHint_Down);
                    }
                    // Stops a slide that is still running before the new one starts, so two
                    // coroutines never drive the same parent position.
                    if (corChangeStageMode != null)
                    {
                        StopCoroutine(corChangeStageMode);
                        corChangeStageMode = null;
                    }
                }
                corChangeStageMode = StartCoroutine(ChangeStageMode());
                // Recording the type here means the slide starts once per change, not every frame.
                enmOldStagetype = enmStagetype;
            }
        }

        
        /// <summary>
        /// カーソル位置処理
        /// </summary>
        /// <param name="TranObj">出力先トランスフォーム</param>
        /// <param name="intChildIndex">子オブジェクトID</param>
        /// <param name="strCaption">キャプション名</param>
        private void CursolPosSet(Transform TranObj, int intChildIndex, string strCaption)
        {
            // For example, index 2 with caption "ステージ " gives "ステージ 3 : " followed by the entry
            // name. The table is picked by enmStagetype, so callers must pass the Transform of the
            // current page.
            txtStageNameOut.text = strCaption + (intChildIndex + 1).ToString() + " : " + tblInsStageSelectChanges[(int)enmStagetype].StageSelectChange[intChildIndex].GetStageName;

            //ステージ情報
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                // The scene name of the highlighted normal stage is kept on UI_SubWeponSelect;
                // StageChange later loads the normal scene from the table and writes this property
                // again.
                insUi_SubWeponScene.KeepSceneName_Suviver = tblInsStageSelectChanges[(int)STAGE_TYPE.NORMAL].StageSelectChange[intChildIndex].GetNextStageName;
                insChkBox.DefaultChkSet(insUi_SubWeponScene.KeepSceneName_Suviver);
            }
            else if(enmStagetype == STAGE_TYPE.SHOTING)
            {
                // StageChange loads this stored name for the shooting page, so the scene that
                // loads is whichever entry was last highlighted.
                insUi_SubWeponScene.KeepSceneName_Shooting = tblInsStageSelectChanges[(int)STAGE_TYPE.SHOTING].StageSelectChange[intChildIndex].GetNextStageName;
            }

            // Copying position, size and scale of the highlighted child makes the cursor frame
            // overlay it exactly.
            imgSelectCursol.rectTransform.position = TranObj.GetChild(intChildIndex).GetComponent<RectTransform>().position;
            imgSelectCursol.rectTransform.sizeDelta = TranObj.GetChild(intChildIndex).GetComponent<RectTransform>().sizeDelta;
            imgSelectCursol.rectTransform.localScale = TranObj.GetChild(intChildIndex).GetComponent<RectTransform>().localScale;
        }

        /// <summary>
        /// インデックスが変わったらカーソルも移動する
        /// </summary>
        private void IndexChangeCursolMove()
        {
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                //ステージセレクト
                if (enmOldSelectStage != enmSelectStage)
                {
                    // The select sound plays only when the index differs from the last one seen,
                    // so holding still stays silent.
                    insAudioMake.PlaySe(adcSelectSe);
                    // Both "old" values are reset so that, after the next page switch, the other
                    // page's comparison also differs and its cursor is placed again.
                    enmOldSelectStage = STAGE_SELECT.MAX;
                    enmOldSelect3DStage = STAGE_SELECT3D.MAX;

                    CursolPosSet(tranStageSelect, (int)enmSelectStage, "ステージ ");
                    enmOldSelectStage = enmSelectStage;
                }
            }
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                //ステージセレクト
                if (enmOldSelect3DStage != enmSelect3DStage)
                {
                    // Same change check as the normal branch, applied to the shooting page's
                    // index.
                    insAudioMake.PlaySe(adcSelectSe);
                    enmOldSelectStage = STAGE_SELECT.MAX;
                    enmOldSelect3DStage = STAGE_SELECT3D.MAX;

                    CursolPosSet(tran3dStageSelect, (int)enmSelect3DStage, "召喚獣戦 ");
                    enmOldSelect3DStage = enmSelect3DStage;
                }
            }
        }

        /// <summary>
        /// セレクト範囲を制限する
        /// </summary>
        private void StgModeLimit()
        {
            // Only one page's horizontal selection is processed per frame, chosen by the current
            // page type.
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                NormalStageSelect();
            }
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                ShottingStageSelect();
            }
        }

        /// <summary>
        /// パターン選択処理
        /// </summary>
        private void SelectStgPtn()
        {
            //上下キー（入力値）
            float fIndex = Mathf.FloorToInt(PadKeyInput.TrigerInputVirtical());

            // Common.ProgressStage of STAGE_2 or below cancels the downward input, so the shooting
            // page cannot be reached yet.
            if(Common.ProgressStage <= (int)STAGE_SELECT.STAGE_2)
            {
                if (fIndex == -1.0f) { fIndex = 0.0f; }
            }

            if (fIndex != 0.0f)
            {
                int intIndex = (int)fIndex;

                // Down (-1) moves from normal to shooting and up (1) moves back; only the arrow
                // pointing to the other page stays visible. The new type is picked up by
                // PageChangeMove in the same Update.
                if (intIndex == -1.0f)
                {
                    if (enmStagetype == STAGE_TYPE.NORMAL)
                    {
                        enmStagetype = STAGE_TYPE.SHOTING;
                        insUI_StageSelectPageChange.DownArrowVisible(false);
                        insUI_StageSelectPageChange.UpArrowVisible(true);
                    }
                }
                else if (intIndex == 1.0f)
                {
                    if (enmStagetype == STAGE_TYPE.SHOTING)
                    {
                        enmStagetype = STAGE_TYPE.NORMAL;
                        insUI_StageSelectPageChange.DownArrowVisible(true);
                        insUI_StageSelectPageChange.UpArrowVisible(false);
                    }
                }
            }
        }

        /// <summary>
        /// ノーマルステージ選択
        /// </summary>
        private void NormalStageSelect()
        {
            //左右キー（入力値）
            float fIndex = PadKeyInput.TrigerInputHorizontal();
            // The float is truncated by the cast, so only an input of at least 1 in magnitude
            // moves the selection.
            if ((int)fIndex != 0)
            {
                int intIndex = (int)enmSelectStage;
                intIndex += (int)fIndex;
                // Clamps to 0..4 and then to Common.ProgressStage. For example, with progress 2
                // and stage 3 selected, pressing right gives 3, which is above 2, so it stays at
                // index 2.
                if (intIndex > (int)STAGE_SELECT.MAX - 1) { intIndex = (int)STAGE_SELECT.MAX - 1; }
                else if (intIndex < (int)STAGE_SELECT.STAGE_1) { intIndex = 0; }
                else if (intIndex > (int)Common.ProgressStage) { intIndex = (int)Common.ProgressStage; }
                enmSelectStage = (STAGE_SELECT)intIndex;
            }
        }

        /// <summary>
        /// シューティングステージ選択
        /// </summary>
        private void ShottingStageSelect()
        {
            //左右キー（入力値）
            float fIndex = Mathf.FloorToInt(PadKeyInput.TrigerInputHorizontal());
            if (fIndex != 0.0f)
            {
                int intIndex = (int)enmSelect3DStage;
                intIndex += (int)fIndex;
                // Clamps to 0..3 and then to Common.ProgressSamonStage. For example, with
                // ProgressSamonStage 1 at index 1, pressing right gives 2, which is pulled back to
                // 1.
                if (intIndex > (int)STAGE_SELECT3D.MAX - 1) { intIndex = (int)STAGE_SELECT3D.MAX - 1; }
                else if (intIndex < (int)STAGE_SELECT3D.STAGE3D_1) { intIndex = 0; }
                else if (intIndex >= (int)Common.ProgressSamonStage) { intIndex = (int)Common.ProgressSamonStage; }
                enmSelect3DStage = (STAGE_SELECT3D)intIndex;
            }
        }


        /// <summary>
        /// ステージ種類変更
        /// </summary>
        /// <returns></returns>
        private IEnumerator ChangeStageMode()
        {
            Vector3 tmpPos = new Vector3();
            float fTo = 0.0f;

            // STOP blocks cancel, and hiding the cursor avoids showing it at a stale spot while
            // the page moves.
            enmSelectMode = SELECT_MODE.STOP;

            insAudioMake.PlaySe(adcSelectSe);

            // The target Y of the shared parent is 0 for the normal page and 384 for the shooting
            // page.
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                fTo = 0.0f;
            }
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                fTo = 384.0f;
            }

            imgSelectCursol.gameObject.SetActive(false);

            while (true)
            {
                tmpPos = tranStageSelect.parent.localPosition;

                // Moves at most 50 units per frame without overshooting, so going from 0 to 384
                // takes 8 frames (7 × 50 = 350, then the last 34).
                tmpPos.y = Mathf.MoveTowards(tmpPos.y, fTo, 50.0f);

                tranStageSelect.parent.localPosition = tmpPos;

                // MoveTowards lands exactly on fTo, so this check ends the loop on the frame the
                // slide arrives.
                if (tmpPos.y < fTo + 0.1f && tmpPos.y > fTo - 0.1f)
                {
                    break;
                }
                yield return null;
            }
            // The cursor is placed after the slide because moving the parent changed the world
            // positions of the children it copies.
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                CursolPosSet(tranStageSelect, (int)enmSelectStage, "ステージ ");
            }
            else if(enmStagetype == STAGE_TYPE.SHOTING)
            {
                CursolPosSet(tran3dStageSelect, (int)enmSelect3DStage, "召喚獣戦 ");
            }

            imgSelectCursol.gameObject.SetActive(true);
            // Handing control back to STAGE mode and clearing the handle lets cancel and a later
            // page switch work again.
            enmSelectMode = SELECT_MODE.STAGE;
            corChangeStageMode = null;
        }

        /// <summary>
        /// サブ武器選択に推移
        /// </summary>
        /// <returns></returns>
        private IEnumerator SubWeponSelect()
        {
            imgSelectCursol.gameObject.SetActive(false);
            insUI_StageSelectPageChange.gameObject.SetActive(false);

            // isLock and STOP together stop selection, confirm and cancel while the panels slide.
            isLock = true;

            insUi_SubWeponScene.enabled = true;

            enmSelectMode = SELECT_MODE.STOP;

            while (true)
            {
                Vector3 tmpStageSelectpos = tranStageSelectSpace.localPosition;

                Vector3 tmpSubWeponSelectpos = tranSubWeponSetting.localPosition;

                //ステセレの移動（マスク部分しか見えていない）
                tmpStageSelectpos.x = Mathf.Lerp(tmpStageSelectpos.x, fStageSelectXpos,CURSOL_MOVE_SPEED);

                //アミュ他の移動
                tmpSubWeponSelectpos.x = Mathf.Lerp(tmpSubWeponSelectpos.x, fSubSelectXpos, CURSOL_MOVE_SPEED);

                tranStageSelectSpace.localPosition = tmpStageSelectpos;

                tranSubWeponSetting.localPosition = tmpSubWeponSelectpos;

                // Lerp never reaches the target exactly, so within 0.1 both panels are snapped to
                // their exact X values. This exact value is what ResetSubWeponPos later compares
                // against.
                if (tmpStageSelectpos.x < fStageSelectXpos + 0.1f &&
                    tmpStageSelectpos.x > fStageSelectXpos - 0.1f)
                {
                    tmpStageSelectpos.x = fStageSelectXpos;

                    tmpSubWeponSelectpos.x = fSubSelectXpos;

                    tranStageSelectSpace.localPosition = tmpStageSelectpos;

                    tranSubWeponSetting.localPosition = tmpSubWeponSelectpos;

                    break;
                }
                yield return null;

            }
            Debug.Log("SubWeponSelect終わり");
            yield return null;

            imgSelectCursol.gameObject.SetActive(true);
            enmSelectMode = SELECT_MODE.SUB_WEPON;
            // Disabling the component stops Update and runs OnDisable, which hides the page
            // arrows; the next enable runs OnEnable, which slides the panels back. The coroutine
            // itself keeps running, so the handle is still cleared.
            enabled = false;
            corSubWeponSet = null;
        }

        /// <summary>
        /// サブ武器選択から戻る
        /// </summary>
        /// <returns></returns>
        private IEnumerator ResetSubWeponPos()
        {
            imgSelectCursol.gameObject.SetActive(false);

            // The one-frame wait comes before the mode is set to STOP.
            yield return null;

            enmSelectMode = SELECT_MODE.STOP;

            // Exact comparison works because SubWeponSelect and this loop snap to exact values.
            // After Awake the frame is still at its origin, so the first enable skips the slide
            // and leaves isLock as it was.
            if (tranStageSelectSpace.localPosition.x != fStageSelectOriginalPos)
            {
                insUi_SubWeponScene.enabled = false;
                isLock = false;
                while (true)
                {
                    Vector3 tmpStageSelectpos = tranStageSelectSpace.localPosition;

                    Vector3 tmpSubWeponSelectpos = tranSubWeponSetting.localPosition;

                    //ステセレの移動（マスク部分しか見えていない）
                    tmpStageSelectpos.x = Mathf.Lerp(tmpStageSelectpos.x, fStageSelectOriginalPos, CURSOL_MOVE_SPEED);

                    //アミュ他の移動
                    tmpSubWeponSelectpos.x = Mathf.Lerp(tmpSubWeponSelectpos.x, fSubWeponSelectOriginalPos, CURSOL_MOVE_SPEED);

                    tranStageSelectSpace.localPosition = tmpStageSelectpos;

                    tranSubWeponSetting.localPosition = tmpSubWeponSelectpos;

                    // Only the cursor position follows the moving item each frame; the full
                    // placement with size, scale and text happens after the loop.
                    DainyuSelectPos();

                    if (tmpStageSelectpos.x < fStageSelectOriginalPos + 0.1f &&
                        tmpStageSelectpos.x > fStageSelectOriginalPos - 0.1f)
                    {
                        tmpStageSelectpos.x = fStageSelectOriginalPos;

                        tmpSubWeponSelectpos.x = fSubWeponSelectOriginalPos;

                        tranStageSelectSpace.localPosition = tmpStageSelectpos;

                        tranSubWeponSetting.localPosition = tmpSubWeponSelectpos;

                        break;
                    }
                    yield return null;

                }
                Debug.Log("位置戻し完了");
            }
            if(enmStagetype == STAGE_TYPE.NORMAL)
            {
                CursolPosSet(tranStageSelect, (int)enmSelectStage, "ステージ ");
            }
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                CursolPosSet(tran3dStageSelect, (int)enmSelect3DStage, "召喚獣戦 ");
            }

            enmSelectMode = SELECT_MODE.STAGE;
            imgSelectCursol.gameObject.SetActive(true);
            corSubWeponSet = null;
        }

        /// <summary>
        /// A position-only version of the cursor placement in CursolPosSet, cheap enough to call
        /// every frame while panels slide.
        /// </summary>
        private void DainyuSelectPos()
        {
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                imgSelectCursol.rectTransform.position = tranStageSelect.GetChild((int)enmSelectStage).GetComponent<RectTransform>().position;
            }
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                imgSelectCursol.rectTransform.position = tran3dStageSelect.GetChild((int)enmSelect3DStage).GetComponent<RectTransform>().position;
            }
        }
        private void Awake()
        {
            //データベース取得
            Common.LoadDatabase();

            // The UI_SubWeponSelect component must sit on the tranSubWeponSetting object.
            insUi_SubWeponScene = tranSubWeponSetting.GetComponent<UI_SubWeponSelect>();

            // Awake runs before the first OnEnable, so these origins exist before ResetSubWeponPos
            // compares against them.
            fStageSelectOriginalPos = tranStageSelectSpace.localPosition.x;

            fSubWeponSelectOriginalPos = tranSubWeponSetting.localPosition.x;


        }

        // Start is called before the first frame update
        void Start()
        {
            ShopCommon.CoinToShopMoney();//所持コインをセーブデータへ反映する

            //敵破壊数を初期化
            Common.EnemyDestoroyCount = 0;

            //現在の情報をセーブ
            GameDataSaveLoad.GameDataSave();

            //ゲーム速度は通常時1倍
            Time.timeScale = 1.0f;

            //60Fps指定
            Application.targetFrameRate = 60;

            //AudioMake取得
            insAudioMake = Camera.main.GetComponent<AudioMake>();

            //決定音SE読み込み
            adcConfirmSe = Common.ConfirmSeLoad();

            //キャンセル音SE読み込み
            adcCancelSe = Common.CancelSeLoad();

            //カーソル音SE読み込み
            adcSelectSe = Common.SelectSeLoad();

            //ゴーは遅らせる。
            Invoke("GoInvoke", 0.001f);

            //BGM
            insAudioMake.PlayBgm(adcBgmLoop, adcBgmIntro,32.8f);

            Common.intReroleCount = 1;
        }

        //ゴーインボーク
        private void GoInvoke()
        {
            // An open message box keeps its state, and only otherwise does the game switch to GO.
            if (Common.g_GameState != Common.GAME_STATE.MSG_BOX) { Common.g_GameState = Common.GAME_STATE.GO; }
        }

        void Update()
        {
            // While a message box is up, Update does nothing, including the cursor and tip
            // refresh.
            if(Common.g_GameState == Common.GAME_STATE.MSG_BOX) { return; }

            // Order matters: the page switch runs before confirm, so confirm acts on the page
            // chosen this frame. Horizontal movement runs last, after cancel.
            if (!isLock)
            {
                //選択処理
                SelectStgPtn();
                //決定キー処理
                ConfirmInput();
                //キャンセルキー処理
                CancelInput();
                //選択肢制限
                StgModeLimit();
            }

            //ステージモード移動
            PageChangeMove();

            // Runs after PageChangeMove so a new index is placed on the page that is current after
            // any switch.
            IndexChangeCursolMove();

            // The sprite and tip are refreshed every frame from the current page's selection, so
            // the arrays must cover every selectable index.
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                imgStageSelect.sprite = tblSpr[(int)enmSelectStage];
                txtStageHintOut.text = strSvTips[(int)enmSelectStage];
            }
            else if(enmStagetype == STAGE_TYPE.SHOTING)
            {
                imgStageSelect.sprite = tblShotSpr[(int)enmSelect3DStage];
                txtStageHintOut.text = strShTips[(int)enmSelect3DStage];
            }
        }

        private void OnDisable()
        {
            // Hides both arrows whenever this component is disabled, such as when SubWeponSelect
            // hands control to the sub-weapon window.
            insUI_StageSelectPageChange.DownArrowVisible(false);
            insUI_StageSelectPageChange.UpArrowVisible(false);
        }

        private void OnEnable()
        {
            // Forces IndexChangeCursolMove to place the cursor, and play the select sound, on the
            // next Update after enabling.
            enmOldSelectStage = STAGE_SELECT.MAX;
            enmOldSelect3DStage = STAGE_SELECT3D.MAX;
            //※ステージ2クリアでサブ武器選択可能な仕様
            if (Common.ProgressStage > (int)STAGE_SELECT.STAGE_2)
            {
                // The arrows are shown through DelaySet only after Common.ProgressStage passes
                // STAGE_2; otherwise the page-change object stays off.
                Invoke(nameof(DelaySet), 0.01f);
            }
            else
            {
                insUI_StageSelectPageChange.gameObject.SetActive(false);
                insUI_StageSelectPageChange.DownArrowVisible(false);
                insUI_StageSelectPageChange.UpArrowVisible(false);
            }
            // Storing the handle also blocks ToSubWeponSelect until the return slide finishes.
            corSubWeponSet = StartCoroutine(ResetSubWeponPos());

            //初回用
            Invoke(nameof(HelpSet), 0.01f);
        }

        //ヘルプ設定
        private void HelpSet() { ChangeHelp(); }

        //微遅延
        private void DelaySet() {
            // The object is reactivated here because SubWeponSelect and its own Awake can
            // deactivate it. Only the arrow pointing to the other page is then shown.
            insUI_StageSelectPageChange.gameObject.SetActive(true);

            //ノーマル時
            if (enmStagetype == STAGE_TYPE.NORMAL)
            {
                insUI_StageSelectPageChange.DownArrowVisible(true);
                insUI_StageSelectPageChange.UpArrowVisible(false);
            }
            //。シューティング時
            else if (enmStagetype == STAGE_TYPE.SHOTING)
            {
                insUI_StageSelectPageChange.DownArrowVisible(false);
                insUI_StageSelectPageChange.UpArrowVisible(true);
            }

            
        }

        /// <summary>
        /// ステージ変更コルーチン処理開始
        /// </summary>
        /// <param name="mode">ステージ種別</param>
        /// <param name="stage">ステージ選択</param>
        public bool StageChangeStart(STAGE_TYPE mode,STAGE_SELECT stage)
        {
            //シーン遷移のロックをかける
            bool fReturn = true;

            // Sets STOP even when a scene change is already running, and returns true in every
            // case.
            enmSelectMode = SELECT_MODE.STOP;

            // Guards against double starts, so the confirm sound also plays only once.
            if(corShotting == null)
            {
                corShotting = StartCoroutine(StageChange(mode,stage));
                insAudioMake.PlaySe(adcConfirmSe);
            }
            return fReturn;
        }


        /// <summary>
        /// ステージ変更コルーチン処理
        /// </summary>
        /// <param name="mode">ステージ種別</param>
        /// <param name="stage">ステージ選択</param>
        private IEnumerator StageChange(STAGE_TYPE mode, STAGE_SELECT stage)
        {
            Common.UI_FadeOutMake();//フェードアウト
            // The wait lets the fade-out play before the scene load.
            yield return Common.WaitTimeStateNonStop(40);
            Debug.Log("んあ？");
            if (mode == STAGE_TYPE.NORMAL)
            {
                // Records the loaded scene name in KeepSceneName_Suviver, and for the gallery, as well as loading it.
                SceneManager.LoadScene(UI_Gallery_Parent.gBeforeSceneName = insUi_SubWeponScene.KeepSceneName_Suviver = tblInsStageSelectChanges[((int)mode)].StageSelectChange[((int)stage)].GetNextStageName);
            }
            else if (mode == STAGE_TYPE.SHOTING)
            {
                // The stage argument is not used on this branch; the shooting scene comes from the
                // name CursolPosSet stored, and it is also recorded for the gallery.
                UI_Gallery_Parent.gBeforeSceneName = insUi_SubWeponScene.KeepSceneName_Shooting;
                SceneManager.LoadScene(insUi_SubWeponScene.KeepSceneName_Shooting);
            }
        }

        
        /// <summary>
        /// サブウェポンセレクトへ移行する処理
        /// </summary>
        public void ToSubWeponSelect()
        {
            // The shared handle means confirm is ignored while either the outward or the return
            // slide is running.
            if(corSubWeponSet == null)
            {
                insAudioMake.PlaySe(adcConfirmSe);
                corSubWeponSet = StartCoroutine(SubWeponSelect());
            }
        }
    }
}
