/*
 * Rolls the reward shown on one chest item. Start picks weapon or buff at random, switches to the
 * other kind when one kind has every equip slot filled at level cap, and gives nothing when both
 * kinds are in that state. The chosen Get method raises one item's level in ItemLv and places a
 * newly picked item in the first empty equip slot. It then fills the icon, the tips record
 * returned by GetTipsInfo and a level label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Assets.script.Database;

namespace Assets.script.UI
{
	public class UI_TresureItem : MonoBehaviour
	{
		public UI_TresureItem.clsTipsInfo GetTipsInfo
		{
			get
			{
				return this.insItemTips;
			}
		}

		/// <summary>
		/// Linear scan that stops at the first slot holding intItemId; returns false for an empty
		/// table.
		/// </summary>
		private bool isEquipExist(int[] tblEquip, int intItemId)
		{
			bool result = false;
			foreach (int intEquipId in tblEquip)
			{
				if (intEquipId == intItemId)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// NO_EQUIP_ID marks an empty equip slot; returns -1 when every slot is filled.
		/// </summary>
		private int GetEmptyIndex(int[] tblEquip)
		{
			int result = -1;
			for (int i = 0; i < tblEquip.Length; i++)
			{
				if (tblEquip[i] == Common.NO_EQUIP_ID)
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
			foreach (int intEquipId in tblEquip)
			{
				// NO_EQUIP_ID is tested first, so the || short-circuit keeps it from being used as
				// an index. An empty slot means a new item can still be equipped.
				if (intEquipId == Common.NO_EQUIP_ID || tblLv[intEquipId] < tblItem[intEquipId].LvLimit)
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
			int intId = -1;
			if (emptyIndex != -1)
			{
				// While a slot is empty, any database item below its cap may be picked, equipped
				// or not; the roll repeats until one qualifies.
				do
				{
					intId = UnityEngine.Random.Range(0, Database.WeponDatabase.Length);
				}
				while (ItemLv.tblWeponLv[intId] >= Database.WeponDatabase[intId].LvLimit);
				// Level 0 means not owned, so after this increment level 1 marks a newly gained
				// item.
				ItemLv.tblWeponLv[intId]++;
				// An item that is already equipped only levels up; an unequipped one takes the
				// empty slot.
				if (!this.isEquipExist(Common.equipWepon, intId))
				{
					Common.equipWepon[emptyIndex] = intId;
				}
				this.imgItem.sprite = Database.WeponDatabase[intId].IconSprite;
				// CommentLv is indexed by level minus one, so level 1 shows CommentLv[0].
				this.insItemTips.ItemTips = Database.WeponDatabase[intId].CommentLv[ItemLv.tblWeponLv[intId] - 1];
				this.insItemTips.ItemLv = ItemLv.tblWeponLv[intId].ToString();
				this.insItemTips.ItemName = Database.WeponDatabase[intId].ItemName;
			}
			else
			{
				// With all slots full only equipped items can be upgraded; Start has made sure one
				// of them is below its cap.
				do
				{
					int intSlot = UnityEngine.Random.Range(0, Common.equipWepon.Length);
					intId = Common.equipWepon[intSlot];
				}
				while (ItemLv.tblWeponLv[intId] >= Database.WeponDatabase[intId].LvLimit);
				ItemLv.tblWeponLv[intId]++;
				this.imgItem.sprite = Database.WeponDatabase[intId].IconSprite;
				this.insItemTips.ItemTips = Database.WeponDatabase[intId].CommentLv[ItemLv.tblWeponLv[intId] - 1];
				this.insItemTips.ItemLv = ItemLv.tblWeponLv[intId].ToString();
				this.insItemTips.ItemName = Database.WeponDatabase[intId].ItemName;
			}
			// With LvLimit 5, level 1 shows New, level 3 shows Lv2→Lv3 and level 5 shows Lv4→Max;
			// an item with LvLimit 1 shows New.
			if (ItemLv.tblWeponLv[intId] == 1)
			{
				this.txtLv.text = "New";
				return;
			}
			if (ItemLv.tblWeponLv[intId] < Database.WeponDatabase[intId].LvLimit)
			{
				this.txtLv.text = "Lv" + (ItemLv.tblWeponLv[intId] - 1).ToString() + "→Lv" + ItemLv.tblWeponLv[intId].ToString();
				return;
			}
			this.txtLv.text = "Lv" + (ItemLv.tblWeponLv[intId] - 1).ToString() + "→Max";
		}

		/// <summary>
		/// Same steps as WeponItemGet, applied to equipBuff, tblBuffLv and BuffDatabase, including
		/// the label rules.
		/// </summary>
		private void BuffItemGet()
		{
			int emptyIndex = this.GetEmptyIndex(Common.equipBuff);
			int intId = -1;
			if (emptyIndex != -1)
			{
				do
				{
					intId = UnityEngine.Random.Range(0, Database.BuffDatabase.Length);
				}
				while (ItemLv.tblBuffLv[intId] >= Database.BuffDatabase[intId].LvLimit);
				ItemLv.tblBuffLv[intId]++;
				if (!this.isEquipExist(Common.equipBuff, intId))
				{
					Common.equipBuff[emptyIndex] = intId;
				}
				this.imgItem.sprite = Database.BuffDatabase[intId].IconSprite;
				this.insItemTips.ItemTips = Database.BuffDatabase[intId].CommentLv[ItemLv.tblBuffLv[intId] - 1];
				this.insItemTips.ItemLv = ItemLv.tblBuffLv[intId].ToString();
				this.insItemTips.ItemName = Database.BuffDatabase[intId].ItemName;
			}
			else
			{
				do
				{
					int intSlot = UnityEngine.Random.Range(0, Common.equipBuff.Length);
					intId = Common.equipBuff[intSlot];
				}
				while (ItemLv.tblBuffLv[intId] >= Database.BuffDatabase[intId].LvLimit);
				ItemLv.tblBuffLv[intId]++;
				this.imgItem.sprite = Database.BuffDatabase[intId].IconSprite;
				this.insItemTips.ItemTips = Database.BuffDatabase[intId].CommentLv[ItemLv.tblBuffLv[intId] - 1];
				this.insItemTips.ItemLv = ItemLv.tblBuffLv[intId].ToString();
				this.insItemTips.ItemName = Database.BuffDatabase[intId].ItemName;
			}
			if (ItemLv.tblBuffLv[intId] == 1)
			{
				this.txtLv.text = "New";
				return;
			}
			if (ItemLv.tblBuffLv[intId] < Database.BuffDatabase[intId].LvLimit)
			{
				this.txtLv.text = "Lv" + (ItemLv.tblBuffLv[intId] - 1).ToString() + "→Lv" + ItemLv.tblBuffLv[intId].ToString();
				return;
			}
			this.txtLv.text = "Lv" + (ItemLv.tblBuffLv[intId] - 1).ToString() + "→Max";
		}

		private void Start()
		{
			// The cast truncates the float roll toward zero; a result matching neither WEPON nor
			// BUFF reaches the early return below and gives nothing.
			ITEM_ATTRI enmAttri = (ITEM_ATTRI)UnityEngine.Random.Range(0f, 2f);
			// 上げられる物が無い側は、もう片方から選ぶ（両方無ければ何も上げない）
			bool isWeponMax = this.isEquipAllMax(Common.equipWepon, ItemLv.tblWeponLv, Database.WeponDatabase);
			bool isBuffMax = this.isEquipAllMax(Common.equipBuff, ItemLv.tblBuffLv, Database.BuffDatabase);
			if (isWeponMax && isBuffMax)
			{
				return;
			}
			if (isWeponMax || isBuffMax)
			{
				enmAttri = isWeponMax ? ITEM_ATTRI.BUFF : ITEM_ATTRI.WEPON;
			}
			if (enmAttri == ITEM_ATTRI.WEPON)
			{
				this.WeponItemGet();
				return;
			}
			if (enmAttri != ITEM_ATTRI.BUFF)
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

		/// <summary>
		/// Filled by the Get methods; keeps empty strings when Start gives nothing.
		/// </summary>
		private UI_TresureItem.clsTipsInfo insItemTips = new UI_TresureItem.clsTipsInfo();

		[SerializeField]
		[Tooltip("アイテムアイコン表示")]
		private Image imgItem;

		/// <summary>
		/// Serializable holder for the rolled item's level, name and tip text, all kept as strings
		/// for display.
		/// </summary>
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
