/*
 * Runs the shop scene. Start builds one ShopItems entry per offered buff. Update then switches
 * between two modes: browsing, where the cursor follows the selected entry and confirm opens the
 * buy/sell window, and the window itself, where BuySale waits for a BUY, SALE or CANCEL choice.
 * Three coroutine handles act as mode flags: corShopEnd blocks all input once the exit starts,
 * corBuySale marks the window as open, and cor only drives the cursor animation. intSelectIndex is
 * shared by every step and can also be set from outside through SetSelectIndex.
 */
using Assets.script.Tool;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.script.Shop
{
	public class ShopDataSet : MonoBehaviour
	{
        #region 変数
        /// <summary>
        /// These values double as child indices of trnBuySale for the buttons and the window-cursor
        /// targets, so their order must match the window's children.
        /// </summary>
        public enum BUY_SALE_CANCEL_INDEX
		{
			BUY,
			SALE,
			CANCEL
		}//購入手続きインデックス

		#region スクロールビュー
		[Header("-----ScroolView-----")]
		[SerializeField]
		[Tooltip("ショップアイテムプレファブ")]
		private GameObject objShopPre = default;									//ショップアイテムプレファブ

		[SerializeField]
		[Tooltip("操作スクロールビューのコンテンツ")]
		private RectTransform insScrViewContents = default;						//スクロールビューでの操作対象になる領域
		#endregion

		private const int SHOP_NAME_OUT_INDEX = 0;								//現在選択中のアイテム名出力
		private const int SHOP_INFO_OUT_INDEX = 1;								//現在選択中のアイテム説明出力(色変わり付き)
		private const int COL_CHANGE_INDEX = 5;									//UI表示中の物が買えるかどうか
		/// <summary>
		/// Used as the fraction of the remaining gap covered per Lerp step, not as a duration: with
		/// 0.25, a gap of 100 shrinks to 75, then 56.25.
		/// </summary>
		private const float CURSOL_SPEED_TIME = 0.25f;							//カーソル位置移動にかかる時間(フレーム)
		private int intSelectIndex = 0;                                         //現在のカーソル位置
		[Header("----商品選択----")]
		[SerializeField]
		[Tooltip("カーソル")]
		private Image imgCursol = default;										//商品選択中のカーソル

		[SerializeField]
		[Tooltip("ショップデータアウト")]
		private Transform trnShopInfo = default;

		private Coroutine cor = default;										//カーソルの動きを制御するコルーチン
		private Coroutine corBuySale = default;									//購入か判定するコルーチン

		private Coroutine corShopEnd = default;                                 //ショップ終了コルーチン

		/// <summary>
		/// It is only changed by window input or SetBuySaleIndex, so the window reopens with its
		/// cursor where it was last left.
		/// </summary>
		private int intBuySaleIndex = (int)BUY_SALE_CANCEL_INDEX.CANCEL;                                        //購入手続きカーソル位置
		private int intMakeIndex = 1;                                           //生成する商品数
		[Header("----購入・返品----")]
		[SerializeField]
		[Tooltip("購入・返品ウィンドウのカーソル")]
		private Image imgBuySaleCursol = default;										//購入手続きカーソル位置

		[SerializeField]
		[Tooltip("購入・返品ウィンドウ")]
		private Transform trnBuySale = default;

		private const float DISABLE_COLOR = 0.125f;								//購入手続きの文字が暗くなっている場合の暗さ

		private int intOldWrkSelectIndex = 0;									//前インデックスとの判定
		private int intOldBuySaleIndex = 0;										//購入対象のインデックス

		[Header("----他----")]
		[SerializeField]
		[Tooltip("ヒント出力エリア")]
		private UI_HintTip.UI_HintTips insHint = default;

		[SerializeField]
		[Tooltip("着替え機能立ち絵")]
		private UI.UI_Stand_ClothChange insStand = default;  //立ち絵の状態

		private AudioClip adcConfirm = default;                                 //決定音
		private AudioClip adcSelect = default;                                  //選択音
		private AudioClip adcCancel = default;                                  //キャンセル音

		[SerializeField]
		[Tooltip("ショップBGMループ")]
		private AudioClip adcBgmLoop = default;									//BGMループ部分

		private AudioClip adcShop = default;									//ショップ音
		private Audio.AudioMake insAudioMake = default;														//BGMループスタート

		[SerializeField]
		[Tooltip("操作不可パネル")]
		private Image imgNoCtrl = default;

		/// <summary>
		/// Set when a transaction returns true, either from confirm input inside the window or from
		/// TyukeiTransaction. BuySale closes the window on it and then clears it.
		/// </summary>
		private bool isEnd = false;
		#endregion
		void Start()
		{
			// Database rows and buff levels must be loaded before the items are built below,
			// because SetItemInfo reads both ShopDatabase and ShopDetail.
			Database.ShopDatabase = SaveLoadDatabase.LoadDatabaseShop(Database.ShopDatabase);
			ShopCommon.LoadShopBuffDatabase();
			SaveLoadDatabase.LoadDatabaseShop(Database.ShopDatabase);

			trnBuySale.gameObject.SetActive(false);									//購入・返品ウィンドウをOFFに
			trnShopInfo.gameObject.SetActive(true);                                 //商品情報ウィンドウをOnに

			// The item count grows with progress: 15 at first, 18 from ProgressStage 2, and 20
			// once ProgressSamonStage is also at least 1.
			intMakeIndex = 15;
			if (Common.ProgressStage >= 2)
			{
				if (Common.ProgressSamonStage >= 1)
				{
					intMakeIndex = 20;
				}
				else
				{
					intMakeIndex = 18;
				}
			}

			for (int i = 0; i < intMakeIndex; i++)
			{
				GameObject insMake = Instantiate(objShopPre, insScrViewContents, false);
				insMake.transform.localScale = Vector3.one;
				insMake.transform.localPosition = Vector3.zero;
				
				// The loop index serves as the SHOP_BUFF value and as MyIndex, so child i of the
				// content matches selection index i, which CursolLerpMove and ItemSingleRedraw
				// rely on.
				insMake.transform.GetComponent<ShopItems>().SetItemInfo((ShopCommon.SHOP_BUFF)i);		//商品セット
				insMake.transform.GetComponent<ShopItems>().MyIndex = i;
			}
			insAudioMake = Camera.main.GetComponent<Audio.AudioMake>();
			insAudioMake.PlayBgm(adcBgmLoop);
			adcConfirm = Common.ConfirmSeLoad();
			adcSelect = Common.SelectSeLoad();
			adcCancel = Common.CancelSeLoad();
			adcShop = Common.ShopSeLoad();

			imgNoCtrl.gameObject.SetActive(false);
		}

		private void Update()
		{
			// Once EndProc has started, only SelectSe runs. While the buy/sell coroutine exists,
			// only the window cursor moves.
			if (corShopEnd == null)
			{
				if (corBuySale == null)
				{
					CursolLerp();

					ShopItemSelect();													//商品セット

					// Cancel or a right click starts the exit. corShopEnd is not cleared anywhere
					// in this class, so the exit runs only once.
					if (Input_Control.PadKeyInput.CancelButtonPush() || Input.GetMouseButtonDown(1))
					{//Enterボタンが押された時
						corShopEnd = StartCoroutine(EndProc());									//ショップ終了
					}
				}
				else
				{
					BuySaleCursol();                                                                //購入手続きカーソルを動かす
				}

			}
			// Runs every frame, even during the exit, so a hover that changes intSelectIndex
			// through SetSelectIndex still plays the select sound.
			SelectSe();
		}


		/// <summary>
		/// カーソルを移動させた際にSDを鳴らす処理
		/// </summary>
		private void SelectSe()
		{
			if (intOldWrkSelectIndex != intSelectIndex)
			{
				insAudioMake.PlaySe(adcSelect);
				intOldWrkSelectIndex = intSelectIndex;
			}
		}

		/// <summary>
		/// カーソルの動き
		/// </summary>
		private void ShopItemSelect()
		{

			if (Input_Control.PadKeyInput.ConfirmButtonPush())
			{//決定ボタンが押された時
				BuySaleProc();
			}
		}//カーソルの動き(購入物を選択する)

		/// <summary>
		/// カーソルを滑らかに移動させる処理
		/// </summary>
		private void CursolLerp()
		{
			int intSelWrk = intSelectIndex;

			intSelWrk += (int)Input_Control.PadKeyInput.TrigerInputHorizontal();

			// Horizontal input steps by one item and vertical input by five. The vertical value is
			// negated, so a positive reading moves to a lower index: from 7 it goes to 2.
			intSelWrk += -((int)Input_Control.PadKeyInput.TrigerInputVirtical() * 5);
			// Out-of-range moves are dropped, not clamped. With 15 items, a step of +5 takes index
			// 3 to 8, but from 12 it would give 17, so the cursor stays on 12.
			if (intSelWrk < 0)
			{//選択位置が0以下の場合
				intSelWrk = intSelectIndex;
			}

			if (intSelWrk >= intMakeIndex)
			{//選択位置が指定数以上になった場合
				intSelWrk = intSelectIndex;
			}
			intSelectIndex = intSelWrk;
			// The cursor coroutine is restarted every frame, even without input. CursolLerpMove
			// refreshes the info texts and eases from wherever the cursor currently is.
			if (cor != null)
			{
				StopCoroutine(cor);
				cor = null;
			}
			cor = StartCoroutine(CursolLerpMove(intSelectIndex));

			Text txtWrk = trnBuySale.GetChild(3).GetComponent<Text>();
			txtWrk.text = Database.ShopDatabase[intSelectIndex].ItemName;
			if (intSelectIndex != 0)
			{//リセットアイコンじゃない場合
				if (ShopCommon.ShopDetail[intSelectIndex] < Database.ShopDatabase[intSelectIndex].LvLimit)
				{
					// The next level reads MAX when one more purchase reaches LvLimit. With
					// LvLimit 5, level 4 shows "Lv 4 → MAX" and level 2 shows "Lv 2 → 3".
					string strNextLevel = ShopCommon.ShopDetail[intSelectIndex] >= Database.ShopDatabase[intSelectIndex].LvLimit - 1 ? "MAX" : (ShopCommon.ShopDetail[intSelectIndex] + 1).ToString();
					txtWrk.text += " Lv " + ShopCommon.ShopDetail[intSelectIndex].ToString() + " → " + strNextLevel;
				}
				else
				{
					txtWrk.text += " Lv MAX";
				}
			}
		}

		/// <summary>
		/// 購入手続き選択肢のカーソルを動かす
		/// </summary>
		private int BuySaleCursol()
		{
			//横方向入力を取る
			int intBuySaleIndexWrk = intBuySaleIndex;
			// The position is clamped to 0..2 rather than wrapped, so pushing right on CANCEL
			// stays on CANCEL. BuySale passes the returned position on as the chosen action.
			intBuySaleIndexWrk += (int)Input_Control.PadKeyInput.TrigerInputHorizontal();
			if (intBuySaleIndexWrk >= (int)BUY_SALE_CANCEL_INDEX.CANCEL)
			{
				intBuySaleIndexWrk = (int)BUY_SALE_CANCEL_INDEX.CANCEL;
			}
			else if (intBuySaleIndexWrk < 0)
			{
				intBuySaleIndexWrk = 0;
			}

			intBuySaleIndex = intBuySaleIndexWrk;
			if (intOldBuySaleIndex != intBuySaleIndex)
			{
				insAudioMake.PlaySe(adcSelect);
				intOldBuySaleIndex = intBuySaleIndex;
			}

			Vector3 vec3TargetPos = trnBuySale.GetChild(intBuySaleIndexWrk).position;		//子番号を元にターゲットの位置を取る
			Vector3 vec3NowPos = imgBuySaleCursol.transform.position;

			// Eases a quarter of the remaining gap each frame and snaps once within 0.01 on x and
			// y; without the snap, Lerp would only keep approaching the target.
			vec3NowPos = Vector3.Lerp(vec3NowPos, vec3TargetPos, CURSOL_SPEED_TIME);
			imgBuySaleCursol.transform.position = vec3NowPos;
			if (vec3NowPos.x < vec3TargetPos.x + 0.01f && vec3NowPos.x > vec3TargetPos.x - 0.01f
				&& vec3NowPos.y < vec3TargetPos.y + 0.01f && vec3NowPos.y > vec3TargetPos.y - 0.01f)
			{
				imgBuySaleCursol.transform.position = vec3TargetPos;
			}
			//carsolmove
			return intBuySaleIndexWrk;
		}

		/// <summary>
		/// ショップアイテム購入・売却
		/// </summary>
		/// <returns></returns>
		private bool ShopItemTransaction(int intNowSelectIndex)
		{
			// Acts only on a frame where confirm is pressed. The int is cast straight to the enum,
			// so 0, 1 and 2 map to buy, sell and cancel.
			bool isChek = false;
			if (Input_Control.PadKeyInput.ConfirmButtonPush())
			{
				isChek = TransactionCall((BUY_SALE_CANCEL_INDEX)intNowSelectIndex);
			}
			return isChek;
		}//ショップアイテム購入・売却

		/// <summary>
		/// Public entry for the same transaction. Storing the result in isEnd lets a running
		/// BuySale loop see it and close the window on its next pass.
		/// </summary>
		public void TyukeiTransaction(BUY_SALE_CANCEL_INDEX enm)
		{
			isEnd = TransactionCall(enm);
		}

		/// <summary>
		/// Returns true when the window should close: after a successful buy or sell, or always for
		/// cancel. A refused buy or sell returns false and plays no sound, so the window stays
		/// open.
		/// </summary>
		public bool TransactionCall(BUY_SALE_CANCEL_INDEX enm)
		{
			bool isChek = false;
			switch (enm)
			{
				case BUY_SALE_CANCEL_INDEX.BUY:
					// The price is indexed by the current level, so buying from level 0 costs
					// Price[0]. The && short-circuits, so Price is not read when isBuyLvMax is
					// true.
					if (!ShopCommon.isBuyLvMax(intSelectIndex) && ShopCommon.isMoneyChk(Database.ShopDatabase[intSelectIndex].Price[ShopCommon.ShopDetail[intSelectIndex]]))
					{
						ShopCommon.BuyTransaction(intSelectIndex);
						insAudioMake.PlaySe(adcShop);
						ItemSingleRedraw();
						isChek = true;
					}
					break;
				case BUY_SALE_CANCEL_INDEX.SALE:
					if (ShopCommon.isItemLvChk(intSelectIndex))
					{
						ShopCommon.SellTransaction(intSelectIndex);
						ItemSingleRedraw();
						insAudioMake.PlaySe(adcConfirm);
						isChek = true;
					}
					break;
				case (BUY_SALE_CANCEL_INDEX.CANCEL):
					isChek = true;
					insAudioMake.PlaySe(adcCancel);
					break;
				default:
					break;
			}
			return isChek;
		}
		/// <summary>
		/// ショップアイテムを一つ更新する
		/// </summary>
		private void ItemSingleRedraw()
		{
			insScrViewContents.GetChild(intSelectIndex).GetComponent<ShopItems>().SetItemInfo((ShopCommon.SHOP_BUFF)intSelectIndex);//画像更新
			GameDataSaveLoad.ShopBuffSave();
		}

		/// <summary>
		///	購入売却手続き
		/// </summary>
		/// <returns></returns>
		private IEnumerator BuySale()
		{
			yield return ButtonVisibleSet();
			insAudioMake.PlaySe(adcConfirm);
			while (true)
			{
				if (!isEnd)
				{
					isEnd = ShopItemTransaction(BuySaleCursol());
				}

				if (isEnd)
				{
					break;
				}

				if (Input_Control.PadKeyInput.CancelButtonPush())
				{
					break;
				}
				yield return null;
			}
			// Waits three frames before closing the window. Update keeps calling BuySaleCursol
			// until corBuySale is cleared at the end, so browsing input resumes only after that.
			yield return null;
			yield return null;
			yield return null;
			trnBuySale.gameObject.SetActive(false);
			trnShopInfo.gameObject.SetActive(true);
			imgNoCtrl.gameObject.SetActive(false);
			insHint.HintTipsChange("↑↓←→……選択 A……手続きへ B……ショップ終了");
			isEnd = false;
			corBuySale = null;
		}//購入手続きと判断

		private IEnumerator ButtonVisibleSet()
		{
			Transform trnTarget = trnBuySale.GetChild((int)BUY_SALE_CANCEL_INDEX.BUY);
			// The BUY and SALE buttons are dimmed with the same checks TransactionCall uses, so a
			// dark button never goes through.
			if (!ShopCommon.isBuyLvMax(intSelectIndex) && ShopCommon.isMoneyChk(Database.ShopDatabase[intSelectIndex].Price[ShopCommon.ShopDetail[intSelectIndex]]))
			{
				Text txt = trnTarget.GetChild(0).GetComponent<Text>();
				Image img = trnTarget.GetComponent<Image>();
				img.color = txt.color = Color.white;
			}
			else
			{
				Text txt = trnTarget.GetChild(0).GetComponent<Text>();
				Image img = trnTarget.GetComponent<Image>();
				Color col = new Color(DISABLE_COLOR, DISABLE_COLOR, DISABLE_COLOR, 1);
				img.color = txt.color = col;
			}

			trnTarget = trnBuySale.GetChild((int)BUY_SALE_CANCEL_INDEX.SALE);
			if (ShopCommon.isItemLvChk(intSelectIndex))
			{
				Text txt = trnTarget.GetChild(0).GetComponent<Text>();
				Image img = trnTarget.GetComponent<Image>();
				img.color = txt.color = Color.white;
			}
			else
			{
				Text txt = trnTarget.GetChild(0).GetComponent<Text>();
				Image img = trnTarget.GetComponent<Image>();
				Color col = new Color(DISABLE_COLOR, DISABLE_COLOR, DISABLE_COLOR, 1);
				img.color = txt.color = col;
			}
			yield return null;
			trnBuySale.gameObject.SetActive(true);
			trnShopInfo.gameObject.SetActive(false);
			insHint.HintTipsChange("←→……選択 A……決定 B……商品選択へ戻る");
		}

		/// <summary>
		/// Shows the no-control panel before checking corBuySale, so a second call while the window
		/// is open only shows it again. BuySale hides the panel when it finishes.
		/// </summary>
		public void BuySaleProc()
		{
			imgNoCtrl.gameObject.SetActive(true);
			if (corBuySale == null)
			{
				corBuySale = StartCoroutine(BuySale());
			}
		}

		/// <summary>
		/// カーソル位置を設定
		/// </summary>
		public int SetBuySaleIndex { set => intBuySaleIndex = value; }
		/// <summary>
		/// カーソル位置の制御
		/// </summary>
		/// <param name="intWrkSelectIndex">カーソルの移動先</param>
		/// <returns></returns>
		private IEnumerator CursolLerpMove(int intWrkSelectIndex)
		{
			// The target position and scale are read once at the start, so the cursor moves to
			// where the entry stood when the coroutine began.
			Vector3 vec3TargetPosWrk = insScrViewContents.GetChild(intWrkSelectIndex).position;
			Vector3 vec3TargetSizeWrk = insScrViewContents.GetChild(intWrkSelectIndex).localScale;

			int intDetail = ShopCommon.ShopDetail[intWrkSelectIndex];
			trnShopInfo.GetChild(SHOP_NAME_OUT_INDEX).GetComponent<Text>().text = Database.ShopDatabase[intWrkSelectIndex].ItemName;

			// At or above LvLimit, the tip stays on Tips[LvLimit - 1]; below it, Tips[level] is
			// shown, so level 2 shows Tips[2].
			if (intDetail < Database.ShopDatabase[intWrkSelectIndex].LvLimit)
			{
				trnShopInfo.GetChild(SHOP_INFO_OUT_INDEX).GetComponent<Text>().text = Database.ShopDatabase[intWrkSelectIndex].Tips[intDetail];
			}
			else
			{
				trnShopInfo.GetChild(SHOP_INFO_OUT_INDEX).GetComponent<Text>().text = Database.ShopDatabase[intWrkSelectIndex].Tips[Database.ShopDatabase[intWrkSelectIndex].LvLimit - 1];
			}

			while (true)
			{
				Vector3 vec3NowPos = imgCursol.transform.position;
				Vector3 vec3NowSize = imgCursol.transform.localScale;
				vec3NowPos = Vector3.Lerp(vec3NowPos, vec3TargetPosWrk, CURSOL_SPEED_TIME);
				vec3NowSize = Vector3.Lerp(vec3NowSize, vec3TargetSizeWrk, CURSOL_SPEED_TIME);
				imgCursol.transform.position = vec3NowPos;
				imgCursol.transform.localScale = vec3NowSize;
				if (vec3NowPos.x < vec3TargetPosWrk.x + 0.01f && vec3NowPos.x > vec3TargetPosWrk.x - 0.01f
					&& vec3NowPos.y < vec3TargetPosWrk.y + 0.01f && vec3NowPos.y > vec3TargetPosWrk.y - 0.01f)
				{
					imgCursol.transform.position = vec3TargetPosWrk;
					imgCursol.transform.localScale = vec3TargetSizeWrk;
					break;
				}
				yield return null;
			}
			cor = null;
		}

		public int SetSelectIndex { set => intSelectIndex = value; }

		/// <summary>
		///ショップ終了時の処理 
		/// </summary>
		/// <returns></returns>
		private IEnumerator EndProc()
		{
			insAudioMake.PlaySe(adcCancel);
			StartCoroutine(insStand.OutWordNya());
			Instantiate(Resources.Load<GameObject>("UI\\UI_FadeOut"), transform.parent);
			GameDataSaveLoad.GameDataSave();
			yield return Common.WaitTime(60);
			SceneManager.LoadScene("Title_1");				//タイトルレベル1へ戻る
		}
	}
}
