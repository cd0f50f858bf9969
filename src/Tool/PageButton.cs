/*
 * Page-turn button for the weapon and buff editor: each click first saves the current fields
 * through SaveDbInfo, then steps LoadDbInfo's Index forward or back, clamped to 0..GetDbMax-1. For
 * example, NEXT on the last of 10 records stays at 9.
 */
using System;
using UnityEngine;

namespace Assets.script.Tool
{
	public class PageButton : InputBase
	{
		protected override void CursolClickProc()
		{
			base.CursolClickProc();
			this.insSaveDbInfo.SaveStart();
			int index = this.insLoadDbInfo.Index;
			if (this.enmButonPtn == PageButton.BUTTON_PTN.NEXT)
			{
				index++;
				if (index >= this.insLoadDbInfo.GetDbMax)
				{
					index = this.insLoadDbInfo.GetDbMax - 1;
				}
			}
			else if (this.enmButonPtn == PageButton.BUTTON_PTN.BACK)
			{
				index--;
				if (index < 0)
				{
					index = 0;
				}
			}
			this.insLoadDbInfo.Index = index;
		}

		[SerializeField]
		[Tooltip("ボタンパタン")]
		private PageButton.BUTTON_PTN enmButonPtn;

		[SerializeField]
		[Tooltip("ロードDb")]
		private LoadDbInfo insLoadDbInfo;

		[SerializeField]
		[Tooltip("セーブDb")]
		private SaveDbInfo insSaveDbInfo;

		private enum BUTTON_PTN
		{
			NEXT,
			BACK
		}
	}
}
