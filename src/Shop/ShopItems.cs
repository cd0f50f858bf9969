/*
 * Fills one shop entry. SetItemInfo reads the entry's database row and current level to set its
 * icon, price text and star row. The pointer handlers forward hover and click to the ShopDataSet
 * on the object named ShopParent. ShopDataSet creates these entries, calls SetItemInfo on each and
 * sets MyIndex, which is the index the hover handler reports back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.Shop
{
	/// <summary>
	/// ショップ表示物の動きを制御する
	/// </summary>
	public class ShopItems : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("ショップアイテム属性")]
		private ShopCommon.SHOP_BUFF shopAttry = ShopCommon.SHOP_BUFF.MAX;                 //ショップ属性

		[SerializeField]
		[Tooltip("星置き場")]
		private Image[] imgStarts = new Image[5];                                //星の画像群

		[SerializeField]
		[Tooltip("購入済みの星のスプライト")]
		private Sprite sprPurchaseStar = default;								//購入済みの星のスプライト

		[SerializeField]
		[Tooltip("未購入の星のスプライト")]
		private Sprite sprNotPurchaseStar = default;							//未購入の星のスプライト

		[SerializeField]
		[Tooltip("確認用マイインデックス")]
		private int intMyIndex = default;										//確認用マイインデックス

		private ShopDataSet insShopDataSet = default;							//ショップ制御本体

		private Text txtPrice = default;										//価格
		private Image imgOut = default;											//本体の画像
		private int intPrice = default;											//商品価格

		private const int ITEM_IMAGE = 0;										//本体画像配置
		private const int ITEM_TEXT = 1;										//テキスト配置

		private void Awake()
		{
			imgOut = transform.GetChild(ITEM_IMAGE).GetComponent<Image>();
			txtPrice = transform.GetChild(ITEM_TEXT).GetComponent<Text>();
		}

		/// <summary>
		/// ショップの商品の情報を読み込む
		/// </summary>
		/// <param name="enmShopBuffId">参照するデータテーブルを選択する</param>
		public void SetItemInfo(ShopCommon.SHOP_BUFF enmShopBuffId)
		{
			// The enum value picks a row whose intId then selects the row actually shown, so the
			// two match only when each row's intId equals its position.
			int intTmpIndex = Database.ShopDatabase[(int)enmShopBuffId].intId;

			imgOut.sprite = Database.ShopDatabase[intTmpIndex].IconSprite;

			// The price of the next purchase is intPrice[level]. At or above LvLimit it becomes -1
			// and shows as Sold Out. A price of 1500 is formatted by N0 with group separators, as
			// 1,500 in a culture that uses commas.
			if(ShopCommon.ShopDetail[intTmpIndex] < Database.ShopDatabase[intTmpIndex].LvLimit)
			{
				intPrice = Database.ShopDatabase[intTmpIndex].intPrice[ShopCommon.ShopDetail[intTmpIndex]];
			}
			else
			{
				intPrice = -1;
			}

			if(intPrice != -1)
			{
				txtPrice.text = intPrice.ToString("N0");
			}
			else
			{
				txtPrice.text = "Sold Out";
			}
			StarSet(ShopCommon.ShopDetail[intTmpIndex], Database.ShopDatabase[intTmpIndex].LvLimit);
		}

		/// <summary>
		/// 星画像をセットする
		/// </summary>
		/// <param name="intLv">現在レベル</param>
		/// <param name="intLimit">レベルリミット</param>
		private void StarSet(int intLv, int intLimit)
		{
			// All SHOP_LV stars are hidden and reset first, then the first intLimit are shown and
			// the first intLv are filled. For example, LvLimit 3 at level 1 shows three stars with
			// one filled.
			int i = 0;
			Debug.Log("intLimit>" + intLimit);
			//全てを大元に戻す
			for (i = 0; i < ShopCommon.SHOP_LV; i++)
			{
				imgStarts[i].enabled = false;
				imgStarts[i].sprite = sprNotPurchaseStar;
			}
			//制限レベル分移動させる
			for (i = 0; i < intLimit; i++)
			{
				imgStarts[i].enabled = true;
			}
			//レベルの分のみ購入手続き済みにする
			for (i = 0; i < intLv; i++)
			{
				imgStarts[i].sprite = sprPurchaseStar;
			}
		}

		void Start()
		{
			insShopDataSet = GameObject.Find("ShopParent").transform.GetComponent<ShopDataSet>();
		}

		// Update is called once per frame
		void Update()
		{

		}
		public void OnCursolIn()
		{
			insShopDataSet.SetSelectIndex = intMyIndex;
		}

		public void OnCursolClick()
		{
			// Opens the buy/sell window only when the left mouse button is held at the time of the
			// call.
			if (Input.GetMouseButton(0))
			{
				insShopDataSet.BuySaleProc();
			}
		}

		public int MyIndex { get => intMyIndex; set => intMyIndex = value; }
	}
}
