/*
 * Shared base for title screens. It starts the BGM, then each frame reads vertical input into a
 * selection index, handles confirm and moves a cursor to the selected entry's height. Confirm
 * calls the virtual SceneSelect, which derived screens override. StartProc and UpdateProc are
 * hooks run at the end of Start and Update. Nothing in Update runs while the options scene is
 * open.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.script.Input_Control;
using Assets.script.Audio;

namespace Assets.script.UI_Title_Logo
{
	public class UI_Title_base : MonoBehaviour
	{
        protected AudioMake insAudioMake;

        [Header("----共通設定-----")]
        [SerializeField, Tooltip("音楽ループ部")]
        protected AudioClip adcBgm;

        [SerializeField, Tooltip("音楽イントロ部")]
        protected AudioClip adcBgmIntro;

        /// <summary>
        /// One rect per mode from GAME_START to EXIT, indexed by the selection, so at least five
        /// are needed.
        /// </summary>
        [SerializeField, Tooltip("カーソル動作")]
        private List<RectTransform> lstRect = new List<RectTransform>();

        [SerializeField, Tooltip("カーソル")]
        private RectTransform rctCursol;

        private int intSelectIndex;

        private int intOldSelectIndex;

        private SELECT_MODE enmSelectMode = SELECT_MODE.NONE;

        /// <summary>
        /// Set by derived classes once a scene change begins; it blocks further confirms.
        /// </summary>
        protected bool isSelect;

        private AudioClip adcConfirm;

        private AudioClip adcSelect;

        private AudioClip adcSeBuzzer;

		/// <summary>
		/// Values are the selection indexes. NONE lies past EXIT, which pad input never exceeds.
		/// </summary>
		public enum SELECT_MODE
		{
			GAME_START,

			SHOP,

			GALLERY,

			OPTION,

			EXIT,

			NONE
		}

		// Use this for initialization
		void Start ()
		{
			Application.targetFrameRate = 60;
            insAudioMake = Camera.main.GetComponent<AudioMake>();
            if (adcBgmIntro == null)
            {
                insAudioMake.PlayBgm(adcBgm);
            }
            else
            {
                // When there is an intro clip, passes both clips and 32.8f to PlayBgm.
                insAudioMake.PlayBgm(adcBgm, adcBgmIntro, 32.8f);
            }
            adcConfirm = Common.ConfirmSeLoad();
            adcSelect = Common.SelectSeLoad();
            adcSeBuzzer = Common.BuzzerSeLoad();
            // Runs last, after AudioMake and the shared clips are ready.
            StartProc();
        }

		// Update is called once per frame
		void Update ()
		{
			if (Option.UI_OptionParent.GetOptionOpen)
			{
				return;
			}
			TitleCursolInput();

			TitleConfirmInput();

			CursolPosSet();

			UpdateProc();

		}

        virtual public void SceneSelect(SELECT_MODE enmSelectMode)
        {
            return;
        }

        public void SelectIndexUpdate(SELECT_MODE SetSelectMode)
        {
            intOldSelectIndex = intSelectIndex = (int)SetSelectMode;
            return;
        }

        virtual protected void StartProc()
        {
            return;
        }

        virtual protected void UpdateProc()
        {
            return;
        }

        private void TitleCursolInput()
		{
			float InputXvalue = -(PadKeyInput.TrigerInputVirtical());

			if (InputXvalue != 0.0f)
			{
				// Negative input steps up. At 0 a step of -1 is clamped back to 0, and at EXIT (4)
				// a step of +1 stays at 4.
				intSelectIndex += (int)InputXvalue;
				if (intSelectIndex < 0)
				{
					intSelectIndex = 0;
				}
				else if (intSelectIndex > (int)SELECT_MODE.EXIT)
				{
					intSelectIndex = (int)SELECT_MODE.EXIT;
				}
			}
		}

		private void TitleConfirmInput()
		{
			if (!isSelect && PadKeyInput.ConfirmButtonPush())
			{
                // Entries without an EventTrigger get the buzzer sound, but SceneSelect is still
                // called.
                if (lstRect[intSelectIndex].GetComponent<UnityEngine.EventSystems.EventTrigger>() != null)
                {
                    insAudioMake.PlaySe(adcConfirm);
                }
                else
                {
                    insAudioMake.PlaySe(adcSeBuzzer);
                }
                SceneSelect((SELECT_MODE)intSelectIndex);
			}
		}

        private void CursolPosSet()
        {
            // Only changes from pad input reach here, since SelectIndexUpdate syncs both indexes
            // on mouse hover.
            if (intOldSelectIndex != intSelectIndex)
            {
                Vector3 vec3CursolPos = rctCursol.position;
                vec3CursolPos.y = lstRect[intSelectIndex].position.y;
                rctCursol.position = vec3CursolPos;
                insAudioMake.PlaySe(adcSelect);
                intOldSelectIndex = intSelectIndex;
            }
        }
         
    }
}
