using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.Tool
{
	/// <summary>
	/// Writes the shown shop fields back into the record and saves the whole table.
	/// </summary>
	public class SaveDbShop : InputBase
	{
		protected override void CursolClickProc()
		{
			base.CursolClickProc();
			this.SaveStart();
		}

		public void SaveStart()
		{
			// The ID must parse and be within ShopDatabase.
			int num = int.Parse(this.insID.text);
			Database.ShopDatabase[num].LvLimit = int.Parse(this.insLvLimit.text);
			Database.ShopDatabase[num].Id = num;
			Database.ShopDatabase[num].ItemName = this.insFieldName.text;
			Database.ShopDatabase[num].IconName = this.insFieldIcon.text;
			// Five entries are always written, so Tips, Price and Point need length five; a bad
			// number throws partway and skips the save.
			for (int i = 0; i < 5; i++)
			{
				Database.ShopDatabase[num].Tips[i] = this.insLvComment[i].text;
				Database.ShopDatabase[num].Price[i] = int.Parse(this.insLvPrice[i].text);
				Database.ShopDatabase[num].Point[i] = int.Parse(this.insLvPoint[i].text);
			}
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
		private InputField[] insLvComment = new InputField[5];

		[SerializeField]
		[Tooltip("価格")]
		private InputField[] insLvPrice = new InputField[5];

		[SerializeField]
		[Tooltip("加算値")]
		private InputField[] insLvPoint = new InputField[5];
	}
}
