/*
 * Copies the editor fields into the weapon or buff record at the index typed in the ID field, then
 * saves the whole array through SaveLoadDatabase. It runs on its own click and also when a page
 * button calls SaveStart before moving Index.
 */
using UnityEngine;
using UnityEngine.UI;
using static Assets.script.Database;

namespace Assets.script.Tool
{
	public class SaveDbInfo : InputBase
	{
		protected override void CursolClickProc()
		{
			base.CursolClickProc();
			this.SaveStart();
		}

		public void SaveStart()
		{
			// The ID must be a valid index into the chosen array; non-numeric text makes int.Parse
			// throw before any record is touched.
			int intId = int.Parse(this.insID.text);
			// The limit is read before any field is written, so a non-numeric limit changes nothing.
			int intLvLimit = int.Parse(this.insLvLimit.text);
			if (this.enmAttri == ITEM_ATTRI.WEPON)
			{
				// Id is set from the ID field, keeping each record's Id equal to its array index.
				Database.WeponDatabase[intId].Id = intId;
				Database.WeponDatabase[intId].ItemName = this.insFieldName.text;
				Database.WeponDatabase[intId].IconName = this.insFieldIcon.text;
				// All COMMENT_LV comment fields are copied, so each record's CommentLv must hold
				// at least that many entries.
				for (int i = 0; i < COMMENT_LV; i++)
				{
					Database.WeponDatabase[intId].CommentLv[i] = this.insLvComment[i].text;
				}
				Database.WeponDatabase[intId].LvLimit = intLvLimit;
				SaveLoadDatabase.SaveDatabaseInfo(this.enmAttri, Database.WeponDatabase);
				return;
			}
			if (this.enmAttri == ITEM_ATTRI.BUFF)
			{
				Database.BuffDatabase[intId].Id = intId;
				Database.BuffDatabase[intId].ItemName = this.insFieldName.text;
				Database.BuffDatabase[intId].IconName = this.insFieldIcon.text;
				for (int j = 0; j < COMMENT_LV; j++)
				{
					Database.BuffDatabase[intId].CommentLv[j] = this.insLvComment[j].text;
				}
				Database.BuffDatabase[intId].LvLimit = intLvLimit;
				SaveLoadDatabase.SaveDatabaseInfo(this.enmAttri, Database.BuffDatabase);
			}
		}

		[SerializeField]
		[Tooltip("分類")]
		private ITEM_ATTRI enmAttri;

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
		private InputField[] insLvComment = new InputField[COMMENT_LV];
	}
}
