/*
 * Shows one weapon or buff database record in editor input fields. Start loads the database chosen
 * by enmAttri through SaveLoadDatabase, stores the result back in Database and keeps a reference
 * and its length. Update redraws every field whenever Index differs from the index last drawn, so
 * setting Index is all a caller does to change page. Because oldIndex starts at -1 and Index at 0,
 * the first Update after Start shows record 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Assets.script.Database;

namespace Assets.script.Tool
{
	public class LoadDbInfo : MonoBehaviour
	{
		/// <summary>
		/// Empties the fields first, so comment boxes beyond the record's CommentLv length show
		/// nothing instead of the previous record's text.
		/// </summary>
		private void AllClear()
		{
			this.insFieldName.text = "";
			this.insFieldIcon.text = "";
			for (int i = 0; i < this.insLvComment.Length; i++)
			{
				this.insLvComment[i].text = "";
			}
			this.insLvLimit.text = COMMENT_LV.ToString();
		}

		private void Start()
		{
			if (this.enmAttri == ITEM_ATTRI.WEPON)
			{
				Database.WeponDatabase = SaveLoadDatabase.LoadDatabaseInfo(this.enmAttri, Database.WeponDatabase);
				// tblWrk shares the database array, so edits elsewhere show here.
				this.tblWrk = Database.WeponDatabase;
				this.intMaxWrk = Database.WeponDatabase.Length;
				return;
			}
			if (this.enmAttri == ITEM_ATTRI.BUFF)
			{
				Database.BuffDatabase = SaveLoadDatabase.LoadDatabaseInfo(this.enmAttri, Database.BuffDatabase);
				this.tblWrk = Database.BuffDatabase;
				this.intMaxWrk = Database.BuffDatabase.Length;
			}
		}

		private void Update()
		{
			if (this.oldIndex != this.intIndex)
			{
				this.AllClear();
				this.insID.text = this.intIndex.ToString();
				this.insFieldIcon.text = this.tblWrk[this.intIndex].IconName;
				this.insFieldName.text = this.tblWrk[this.intIndex].ItemName;
				// The record's CommentLv length drives the loop, so it must not exceed the number
				// of comment fields.
				for (int i = 0; i < this.tblWrk[this.intIndex].CommentLv.Length; i++)
				{
					this.insLvComment[i].text = this.tblWrk[this.intIndex].CommentLv[i];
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
		[Tooltip("レベル上限")]
		private InputField insLvLimit;

		[SerializeField]
		[Tooltip("LVコメント")]
		private InputField[] insLvComment = new InputField[COMMENT_LV];

		private int oldIndex = -1;

		private DatabaseItem[] tblWrk;

		private int intMaxWrk;
	}
}
