/*
 * Drives the treasure-chest popup. Awake caches the main camera's AudioMake, the Animator and the
 * first child as the chest parent, and sets the game state to TREGER_GET. OnEnable hides the three
 * message windows and starts InWait, which places the first chest and blocks input until the intro
 * animation ends. Update then starts TresureInput on the first confirm press. TresureInput rolls
 * coins and a possible triple chest, opens the chests and shows their tips; on a second confirm it
 * adds the coins, sets the state to GO and destroys the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.script.Audio;
using Assets.script.Input_Control;
using Assets.script.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
	public class UI_TresureGetProc : MonoBehaviour
	{
		private IEnumerator TresureInput()
		{
			bool blIsAddTresure = false;
			// The int overload excludes the top value, giving 60..160. For example, 100 coins with
			// ShopBuff_Coin 1.5 floors to 150, and the triple roll makes it 450.
			int iCoins = UnityEngine.Random.Range(60, 161);
			iCoins = Mathf.FloorToInt(iCoins * ShopCommon.ShopBuff_Coin);
			this.objOpenWindow.SetActive(false);
			int intRare = PasiveBuffAdd.BuffLuckUp(this.intRarePersent);
			// Roll of 0..100 inclusive; with intRare = 2 the triple-chest branch hits on 0, 1 or 2,
			// about 3 in 101.
			if (UnityEngine.Random.Range(0, 101) <= intRare)
			{
				// Indices 1 and 2 rely on InWait having added chest 0 first, which holds because
				// Update waits for isInputWait to clear.
				this.lstTresureBox.Add(Instantiate(this.preTresureBox, this.tranTresureWindow));
				this.lstTresureBox[1].transform.localPosition = new Vector3(61.3f, -69.8f, 0f);
				this.lstTresureBox.Add(Instantiate(this.preTresureBox, this.tranTresureWindow));
				this.lstTresureBox[2].transform.localPosition = new Vector3(-40f, -48f, 0f);
				blIsAddTresure = true;
				iCoins *= 3;
			}
			Debug.Log("落下");
			if (blIsAddTresure)
			{
				this.lstTresureBox[0].transform.SetSiblingIndex(3);
				yield return Common.WaitTimeStateNonStop(80);
				this.insAudioMake.PlaySe(this.adcGetFanfalL2);
			}
			else
			{
				this.insAudioMake.PlaySe(this.adcGetFanfalL1);
			}
			yield return null;
			// All chests open in the same frame, each with its own open sound.
			foreach (GameObject objTresureBox in this.lstTresureBox)
			{
				this.insAudioMake.PlaySe(this.adcTresureOpenSe);
				objTresureBox.transform.GetComponent<UI_TresureBox>().OpenTresure();
			}
			this.objKamifubuku.SetActive(true);
			this.objCoinsTresure.SetActive(true);
			this.objCoinsTresure.transform.GetChild(0).GetComponent<Text>().text = "+" + iCoins.ToString();
			yield return Common.WaitTimeStateNonStop(150);
			this.objOpenWindow.SetActive(true);
			this.objOpenWindow.transform.GetChild(0).GetComponent<Text>().text = "OK";
			UI_TresureTips insTips;
			UI_TresureBox insTresureBox;
			if (blIsAddTresure)
			{
				// objTregereMsg needs three entries here, one per chest, paired by index.
				for (int i = 0; i < 3; i++)
				{
					insTips = this.objTregereMsg[i].GetComponent<UI_TresureTips>();
					insTresureBox = this.lstTresureBox[i].GetComponent<UI_TresureBox>();
					insTips.OutItemWindow(insTresureBox.GetItemTips.ItemName + " LV " + insTresureBox.GetItemTips.ItemLv, insTresureBox.GetItemTips.ItemTips);
					this.objTregereMsg[i].SetActive(true);
				}
			}
			else
			{
				insTips = this.objTregereMsg[0].GetComponent<UI_TresureTips>();
				insTresureBox = this.lstTresureBox[0].GetComponent<UI_TresureBox>();
				insTips.OutItemWindow(insTresureBox.GetItemTips.ItemName + " LV " + insTresureBox.GetItemTips.ItemLv, insTresureBox.GetItemTips.ItemTips);
				this.objTregereMsg[0].SetActive(true);
			}
			// Coins and game state change only after this confirm; until then the result on screen
			// adds nothing.
			while (!PadKeyInput.ConfirmButtonPush())
			{
				yield return null;
			}
			Common.Coins += iCoins;
			Common.g_GameState = Common.GAME_STATE.GO;
			Destroy(gameObject);
			yield break;
		}

		private IEnumerator InWait()
		{
			yield return null;
			this.lstTresureBox.Add(Instantiate(this.preTresureBox, this.tranTresureWindow));
			this.lstTresureBox[0].transform.localPosition = new Vector3(0f, -86f, 0f);
			// Keeps Update from reacting to confirm until the current state of layer 0 has played
			// through once.
			while (this.insAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				yield return null;
			}
			Debug.Log("終わり確認");
			this.isInputWait = false;
			yield break;
		}

		/// <summary>
		/// Base triple-chest chance read by TresureInput before PasiveBuffAdd.BuffLuckUp adjusts
		/// it; defaults to 2.
		/// </summary>
		public int SetPersent
		{
			set
			{
				this.intRarePersent = value;
			}
		}

		public int SetCoins
		{
			set
			{
				this.intCoins = value;
			}
		}

		private void Awake()
		{
			this.insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
			this.insAnimator = GetComponent<Animator>();
			this.tranTresureWindow = transform.GetChild(0);
			// Any state other than GO hides UI_ZankiVisible's objects until TresureInput sets GO.
			Common.g_GameState = Common.GAME_STATE.TREGER_GET;
		}

		private void OnEnable()
		{
			this.objTregereMsg[0].SetActive(false);
			this.objTregereMsg[1].SetActive(false);
			this.objTregereMsg[2].SetActive(false);
			this.isInputWait = true;
			StartCoroutine(this.InWait());
		}

		private void Start()
		{
		}

		private void Update()
		{
			if (!this.isInputWait)
			{
				if (!this.isPush)
				{
					if (PadKeyInput.ConfirmButtonPush())
					{
						StartCoroutine(this.TresureInput());
						this.isPush = true;
					}
				}
			}
		}

		private const int TRESURE_WINDOW_INDEX = 0;

		[SerializeField]
		[Tooltip("Openウィンドウ親")]
		private GameObject objOpenWindow;

		[SerializeField]
		[Tooltip("宝メッセージ３つ")]
		private GameObject[] objTregereMsg = new GameObject[3];

		[SerializeField]
		[Tooltip("コインオブジェクト")]
		private GameObject objCoinsTresure;

		[SerializeField]
		[Tooltip("紙吹雪")]
		private GameObject objKamifubuku;

		[SerializeField]
		[Tooltip("宝箱プレファブ")]
		private GameObject preTresureBox;

		[SerializeField]
		[Tooltip("箱明け音")]
		private AudioClip adcTresureOpenSe;

		[SerializeField]
		[Tooltip("入手宝箱1つ")]
		private AudioClip adcGetFanfalL1;

		[SerializeField]
		[Tooltip("入手宝箱3つ")]
		private AudioClip adcGetFanfalL2;

		private int intCoins = 100;

		private Animator insAnimator;

		private bool isInputWait = true;

		private int intRarePersent = 2;

		private Transform tranTresureWindow;

		private List<GameObject> lstTresureBox = new List<GameObject>();

		/// <summary>
		/// Set once TresureInput starts, so later confirm presses never start a second run.
		/// </summary>
		private bool isPush;

		private AudioMake insAudioMake;

		private enum TRESURE_NO
		{
			ONE,
			TWO,
			THREE,
			MAX
		}
	}
}
