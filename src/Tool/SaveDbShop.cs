/*
 * Copies the shop editor fields into the ShopDatabase record at the index typed in the ID field,
 * then saves the whole array through SaveLoadDatabase.SaveDatabaseShop. It runs on its own click
 * and when PageButtonShop calls SaveStart before changing page.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.script.Shop;

namespace Assets.script.Tool
{
	public class SaveDbShop : InputBase
	{
		protected override void CursolClickProc()
		{
			base.CursolClickProc();
			this.SaveStart();
		}

		public void SaveStart()
		{
			// Non-numeric ID text throws here, and an ID outside the array throws at the first
			// record access, in both cases before any field is changed.
			int intId = int.Parse(this.insID.text);
			// Every number is read before any field is written, so a bad number changes nothing.
			int[] tblPrice = new int[ShopCommon.SHOP_LV];
			int[] tblPoint = new int[ShopCommon.SHOP_LV];
			for (int i = 0; i < ShopCommon.SHOP_LV; i++)
			{
				tblPrice[i] = int.Parse(this.insLvPrice[i].text);
				tblPoint[i] = int.Parse(this.insLvPoint[i].text);
			}
			// Id is also rewritten from the ID field, keeping it equal to the record's array
			// index.
			Database.ShopDatabase[intId].LvLimit = int.Parse(this.insLvLimit.text);
			Database.ShopDatabase[intId].Id = intId;
			Database.ShopDatabase[intId].ItemName = this.insFieldName.text;
			Database.ShopDatabase[intId].IconName = this.insFieldIcon.text;
			// Five entries are always written, so Tips, Price and Point need length five.
			for (int i = 0; i < ShopCommon.SHOP_LV; i++)
			{
				Database.ShopDatabase[intId].Tips[i] = this.insLvComment[i].text;
				Database.ShopDatabase[intId].Price[i] = tblPrice[i];
				Database.ShopDatabase[intId].Point[i] = tblPoint[i];
			}
			// All records are passed together, so one call covers the whole shop array.
			SaveLoadDatabase.SaveDatabaseShop(Database.ShopDatabase);
		}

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
		[Tooltip("LV上限")]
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
	}
}
