/*
 * Shows one shop database record in editor input fields, in the same way as LoadDbInfo. Start
 * loads the shop database through SaveLoadDatabase, stores it in Database.ShopDatabase and keeps a
 * reference and its length. Update redraws all fields whenever Index differs from the last drawn
 * index, which starts at -1 so record 0 appears on the first Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.script.Shop;

namespace Assets.script.Tool
{
	public class LoadDbShop : MonoBehaviour
	{
		/// <summary>
		/// Clears names and tips and sets every price and point box to 0, so slots past the
		/// record's Tips length read as zero rather than keeping the previous record's values.
		/// </summary>
		private void AllClear()
		{
			this.insFieldName.text = "";
			this.insFieldIcon.text = "";
			for (int i = 0; i < this.insLvComment.Length; i++)
			{
				this.insLvComment[i].text = "";
				this.insLvPrice[i].text = "0";
				this.insLvPoint[i].text = "0";
			}
			this.insLvLimit.text = ShopCommon.SHOP_LV.ToString();
		}

		private void Start()
		{
			Database.ShopDatabase = SaveLoadDatabase.LoadDatabaseShop(Database.ShopDatabase);
			this.tblWrk = Database.ShopDatabase;
			this.intMaxWrk = Database.ShopDatabase.Length;
		}

		private void Update()
		{
			if (this.oldIndex != this.intIndex)
			{
				this.AllClear();
				this.insID.text = this.intIndex.ToString();
				this.insFieldIcon.text = this.tblWrk[this.intIndex].IconName;
				this.insFieldName.text = this.tblWrk[this.intIndex].ItemName;
				// Tips length bounds the loop, and Price and Point are read with the same index,
				// so each must be at least as long as Tips.
				for (int i = 0; i < this.tblWrk[this.intIndex].Tips.Length; i++)
				{
					this.insLvComment[i].text = this.tblWrk[this.intIndex].Tips[i];
					this.insLvPrice[i].text = this.tblWrk[this.intIndex].Price[i].ToString();
					this.insLvPoint[i].text = this.tblWrk[this.intIndex].Point[i].ToString();
				}
				this.insLvLimit.text = this.tblWrk[this.intIndex].LvLimit.ToString();
				this.oldIndex = this.intIndex;
			}
		}

		public int Index
		{
			get
			{
				return this.intIndex;
			}
			set
			{
				this.intIndex = value;
			}
		}

		public int GetDbMax
		{
			get
			{
				return this.intMaxWrk;
			}
		}

		private const int START_ID = 0;

		private int intIndex;

		[SerializeField]
		[Tooltip("ID")]
		private InputField insID;

		[SerializeField]
		[Tooltip("アイテム名")]
		private InputField insFieldName;

		[SerializeField]
		[Tooltip("アイテムアイコン名")]
		private InputField insFieldIcon;

		[SerializeField]
		[Tooltip("レベル上限")]
		private InputField insLvLimit;

		[SerializeField]
		[Tooltip("LVコメント")]
		private InputField[] insLvComment = new InputField[ShopCommon.SHOP_LV];

		[SerializeField]
		[Tooltip("価格")]
		private InputField[] insLvPrice = new InputField[ShopCommon.SHOP_LV];

		[SerializeField]
		[Tooltip("加算値")]
		private InputField[] insLvPoint = new InputField[ShopCommon.SHOP_LV];

		private int oldIndex = -1;

		private DatabaseShopItem[] tblWrk;

		private int intMaxWrk;
	}
}
