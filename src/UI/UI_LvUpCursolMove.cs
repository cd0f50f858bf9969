/*
 * Drives pad selection on the level-up panel. The cursor has two modes: a vertical list over the
 * item slots 0 to GetBlankSpace-1, and a side row of two entries at table indices 4 and 5. Each
 * Update moves the cursor parent onto the chosen entry and calls SelectButton on it when confirm
 * is pressed. It also plays the select sound whenever either index changed since the last frame.
 */
using Assets.script.Input_Control;
using UnityEngine;

namespace Assets.script.UI
{
    public class UI_LvUpCursolMove : MonoBehaviour
    {
		[SerializeField][Tooltip("カーソルテーブル")]
		private RectTransform[] TranTblCursol = new RectTransform[6];

		[SerializeField][Tooltip("カーソル親")]
        private RectTransform tranCursolParent = default;

		private UI_LvUp insUiLvUp = default;

		private int intCursolCountV = default;
		private int intCursolCountH = default;

		private bool isSideInput = false;

		private Assets.script.Audio.AudioMake insAudioMake = default;
		private AudioClip adcInSe = default;
		private AudioClip adcConfirmSe = default;
		private AudioClip adcCancelSe = default;
		private AudioClip adcSelectSe = default;
		private int intOldCursolCountH;
		private int intOldCursolCountV;

		private void Awake()
		{
			insAudioMake = Camera.main.transform.GetComponent<Audio.AudioMake>();
			adcInSe = Common.MenuInSeLoad();
			adcConfirmSe = Common.ConfirmSeLoad();
			adcCancelSe = Common.CancelSeLoad();
			adcSelectSe = Common.SelectSeLoad();
		}

		private void OnEnable()
		{
			insAudioMake.PlaySe(adcInSe);
			insUiLvUp = this.GetComponent<UI_LvUp>();

			// Each opening starts at the first list item. UI_LvUp is fetched here, so
			// GetBlankSpace is available from the first Update.
			intCursolCountV = 0;
		}

		// Start is called before the first frame update
		void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
			KeyInput();
			SelectSePlayChk();
		}

		/// <summary>
		/// プレイヤーからのキー入力
		/// </summary>
		private void KeyInput()
		{
			//横行入力へ
			if (isSideInput == false)
			{
				//空いてる場所まで移動することが可能
				if (intCursolCountV < insUiLvUp.GetBlankSpace)
				{
					//入力を受け付ける
					intCursolCountV += (int)-PadKeyInput.TrigerInputVirtical();

					//0～空いてる場所でループさせる
					if (intCursolCountV > insUiLvUp.GetBlankSpace - 1)//アレイ外になっていたら
					{
						// Moving past the last visible item jumps to index 4, the first side
						// entry. With 3 slots, stepping down from 2 gives 3 and then 4, and on the
						// next frame, since 4 is at least GetBlankSpace, side mode starts.
						intCursolCountV = 4;
					}
					else if (intCursolCountV <= 0)
					{
						intCursolCountV = 0;
					}
				}
				else
				{
					// Also reached at once when GetBlankSpace is 0, so an empty panel starts in
					// side mode.
					isSideInput = true;
				}

				//移動先のトランスフォームを更新する
				tranCursolParent.position = TranTblCursol[intCursolCountV].position;
				tranCursolParent.sizeDelta = TranTblCursol[intCursolCountV].sizeDelta;

				//デカくするにあたって座標を調整するしかないので許せ
				tranCursolParent.GetChild(0).localPosition = new Vector3(-450.4f, 0, 0);

				if(PadKeyInput.ConfirmButtonPush() == true)
				{ 
					insAudioMake.PlaySe(adcConfirmSe);

					//クリックさせる
					TranTblCursol[intCursolCountV].GetComponent<UI_LvUpItemBase>().SelectButton();
				}
			}
			else//初期値判別へ
			{
				//左入力で最大武器数位置にカーソルがある場合
				if((int)-PadKeyInput.TrigerInputVirtical() == -1 && intCursolCountH == 0)
                {
					//最初に戻す
					intCursolCountV = insUiLvUp.GetBlankSpace - 1;

					// The input that moves the list cursor toward index 0, given on the first side
					// entry, returns to list mode at the last visible item.
					isSideInput = false;
                }
				else
				{
					//入力を受け付ける
					intCursolCountH += (int)PadKeyInput.TrigerInputHorizontal();

					//-1 or 0判定で切り分け　
					//処理が通るので4-1と0
					if (intCursolCountH <= 0)
					{
						// Clamps the side index to 0 or 1, matching the side entries at table
						// indices 4 and 5.
						intCursolCountH = 0;
					}
					else if (intCursolCountH >= 1)
					{
						intCursolCountH = 1;
					}
				}

				//移動先のトランスフォームを更新する
				tranCursolParent.position = TranTblCursol[4 + intCursolCountH].position;
				tranCursolParent.sizeDelta = TranTblCursol[4 + intCursolCountH].sizeDelta;

				tranCursolParent.GetChild(0).localPosition = new Vector3(-112.6f, 0, 0);

				if (PadKeyInput.ConfirmButtonPush() == true)
				{
					insAudioMake.PlaySe(adcConfirmSe);
					TranTblCursol[4 + intCursolCountH].GetComponent<UI_LvUpItemBase>().SelectButton();
				}
			}
		}

		/// <summary>
		/// 十字キー入力でSE再生するために差異が発生しているかチェックする
		/// </summary>
		private void SelectSePlayChk()
		{
			//横或いは縦に差異がある場合
			if (intOldCursolCountH != intCursolCountH ||
				intOldCursolCountV != intCursolCountV)
			{
				insAudioMake.PlaySe(adcSelectSe);
				intOldCursolCountH = intCursolCountH;
				intOldCursolCountV = intCursolCountV;
			}
		}
	}
}
