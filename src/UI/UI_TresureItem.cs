using System;
using UnityEngine;
using UnityEngine.UI;
using static Assets.script.Database;

namespace Assets.script.UI
{
	/// <summary>
	/// One reward item: on Start it picks weapon or buff at random and raises the level of one
	/// entry.
	/// </summary>
	public class UI_TresureItem : MonoBehaviour
	{
		public UI_TresureItem.clsTipsInfo GetTipsInfo
		{
			get
			{
				return this.insItemTips;
			}
		}

		private bool isEquipExist(int[] tblEquip, int ItemId)
		{
			bool result = false;
			foreach (int num in tblEquip)
			{
				if (num == ItemId)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// 99 marks an empty equip slot; returns -1 when every slot is filled.
		/// </summary>
		private int GetEmptyIndex(int[] tblEquip)
		{
			int result = -1;
			for (int i = 0; i < tblEquip.Length; i++)
			{
				if (tblEquip[i] == 99)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// 装備欄が全て埋まり、どれもレベル上限か
		/// </summary>
		private bool isEquipAllMax(int[] tblEquip, int[] tblLv, DatabaseItem[] tblItem)
		{
			foreach (int num in tblEquip)
			{
				if (num == Common.NO_EQUIP_ID || tblLv[num] < tblItem[num].LvLimit)
				{
					return false;
				}
			}
			return true;
		}

		private void Awake()
		{
		}

		private void WeponItemGet()
		{
			int emptyIndex = this.GetEmptyIndex(Common.equipWepon);
			int num = -1;
			if (emptyIndex != -1)
			{
				// Loops until it finds an item below its level cap; never ends if every item is
				// capped.
				do
				{
					num = UnityEngine.Random.Range(0, Database.WeponDatabase.Length);
				}
				while (ItemLv.tblWeponLv[num] >= Database.WeponDatabase[num].LvLimit);
				ItemLv.tblWeponLv[num]++;
				// An item already equipped only levels up and keeps its slot.
				if (!this.isEquipExist(Common.equipWepon, num))
				{
					Common.equipWepon[emptyIndex] = num;
				}
				this.imgItem.sprite = Database.WeponDatabase[num].IconSprite;
				// CommentLv is zero-based, so level 1 reads entry 0.
				this.insItemTips.ItemTips = Database.WeponDatabase[num].CommentLv[ItemLv.tblWeponLv[num] - 1];
				this.insItemTips.ItemLv = ItemLv.tblWeponLv[num].ToString();
				this.insItemTips.ItemName = Database.WeponDatabase[num].ItemName;
			}
			else
			{
				// With all slots full only equipped items can be upgraded; Start has made sure one
				// of them is below its cap.
				do
				{
					int num3 = UnityEngine.Random.Range(0, Common.equipWepon.Length);
					num = Common.equipWepon[num3];
				}
				while (ItemLv.tblWeponLv[num] >= Database.WeponDatabase[num].LvLimit);
				ItemLv.tblWeponLv[num]++;
				this.imgItem.sprite = Database.WeponDatabase[num].IconSprite;
				this.insItemTips.ItemTips = Database.WeponDatabase[num].CommentLv[ItemLv.tblWeponLv[num] - 1];
				this.insItemTips.ItemLv = ItemLv.tblWeponLv[num].ToString();
				this.insItemTips.ItemName = Database.WeponDatabase[num].ItemName;
			}
			// Level 1 means this pickup added the item for the first time.
			if (ItemLv.tblWeponLv[num] == 1)
			{
				this.txtLv.text = "New";
				return;
			}
			if (ItemLv.tblWeponLv[num] < Database.WeponDatabase[num].LvLimit)
			{
				this.txtLv.text = "Lv" + (ItemLv.tblWeponLv[num] - 1).ToString() + "→Lv" + ItemLv.tblWeponLv[num].ToString();
				return;
			}
			// Reached when the new level equals LvLimit.
			this.txtLv.text = "Lv" + (ItemLv.tblWeponLv[num] - 1).ToString() + "→Max";
		}

		private void BuffItemGet()
		{
			int emptyIndex = this.GetEmptyIndex(Common.equipBuff);
			int num = -1;
			if (emptyIndex != -1)
			{
				do
				{
					num = UnityEngine.Random.Range(0, Database.BuffDatabase.Length);
				}
				while (ItemLv.tblBuffLv[num] >= Database.BuffDatabase[num].LvLimit);
				ItemLv.tblBuffLv[num]++;
				if (!this.isEquipExist(Common.equipBuff, num))
				{
					Common.equipBuff[emptyIndex] = num;
				}
				this.imgItem.sprite = Database.BuffDatabase[num].IconSprite;
				this.insItemTips.ItemTips = Database.BuffDatabase[num].CommentLv[ItemLv.tblBuffLv[num] - 1];
				this.insItemTips.ItemLv = ItemLv.tblBuffLv[num].ToString();
				this.insItemTips.ItemName = Database.BuffDatabase[num].ItemName;
			}
			else
			{
				do
				{
					int num3 = UnityEngine.Random.Range(0, Common.equipBuff.Length);
					num = Common.equipBuff[num3];
				}
				while (ItemLv.tblBuffLv[num] >= Database.BuffDatabase[num].LvLimit);
				ItemLv.tblBuffLv[num]++;
				this.imgItem.sprite = Database.BuffDatabase[num].IconSprite;
				this.insItemTips.ItemTips = Database.BuffDatabase[num].CommentLv[ItemLv.tblBuffLv[num] - 1];
				this.insItemTips.ItemLv = ItemLv.tblBuffLv[num].ToString();
				this.insItemTips.ItemName = Database.BuffDatabase[num].ItemName;
			}
			if (ItemLv.tblBuffLv[num] == 1)
			{
				this.txtLv.text = "New";
				return;
			}
			if (ItemLv.tblBuffLv[num] < Database.BuffDatabase[num].LvLimit)
			{
				this.txtLv.text = "Lv" + (ItemLv.tblBuffLv[num] - 1).ToString() + "→Lv" + ItemLv.tblBuffLv[num].ToString();
				return;
			}
			this.txtLv.text = "Lv" + (ItemLv.tblBuffLv[num] - 1).ToString() + "→Max";
		}

		private void Start()
		{
			// Float Random.Range is cast to int, giving 0 or 1, plus 2 only in the rare case the
			// max itself is returned, which neither branch handles.
			ITEM_ATTRI item_ATTRI = (ITEM_ATTRI)UnityEngine.Random.Range(0f, 2f);
			// 上げられる物が無い側は、もう片方から選ぶ（両方無ければ何も上げない）
			bool isWeponMax = this.isEquipAllMax(Common.equipWepon, ItemLv.tblWeponLv, Database.WeponDatabase);
			bool isBuffMax = this.isEquipAllMax(Common.equipBuff, ItemLv.tblBuffLv, Database.BuffDatabase);
			if (isWeponMax && isBuffMax)
			{
				return;
			}
			if (isWeponMax || isBuffMax)
			{
				item_ATTRI = isWeponMax ? ITEM_ATTRI.BUFF : ITEM_ATTRI.WEPON;
			}
			if (item_ATTRI == ITEM_ATTRI.WEPON)
			{
				this.WeponItemGet();
				return;
			}
			if (item_ATTRI != ITEM_ATTRI.BUFF)
			{
				return;
			}
			this.BuffItemGet();
		}

		private void Update()
		{
		}

		[SerializeField]
		[Tooltip("LVテキスト")]
		private Text txtLv;

		private UI_TresureItem.clsTipsInfo insItemTips = new UI_TresureItem.clsTipsInfo();

		[SerializeField]
		[Tooltip("アイテムアイコン表示")]
		private Image imgItem;

		[Serializable]
		public class clsTipsInfo
		{
			public string ItemLv
			{
				get
				{
					return this.strItemLv;
				}
				set
				{
					this.strItemLv = value;
				}
			}

			public string ItemName
			{
				get
				{
					return this.strItemName;
				}
				set
				{
					this.strItemName = value;
				}
			}

			public string ItemTips
			{
				get
				{
					return this.strItemTips;
				}
				set
				{
					this.strItemTips = value;
				}
			}

			private string strItemLv = "";

			private string strItemName = "";

			private string strItemTips = "";
		}
	}
}
