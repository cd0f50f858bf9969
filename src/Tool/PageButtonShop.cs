/*
 * Shop-editor version of the page button: each click saves through SaveDbShop, then moves
 * LoadDbShop's Index one step. The index is clamped, so BACK on record 0 stays at 0 and NEXT stops
 * at GetDbMax-1, and the change makes LoadDbShop redraw on its next Update.
 */
using System;
using UnityEngine;

namespace Assets.script.Tool
{
	public class PageButtonShop : InputBase
	{
		protected override void CursolClickProc()
		{
			base.CursolClickProc();
			this.insSaveDbInfo.SaveStart();
			int index = this.insLoadDbInfo.Index;
			if (this.enmButonPtn == PageButtonShop.BUTTON_PTN.NEXT)
			{
				index++;
				if (index >= this.insLoadDbInfo.GetDbMax)
				{
					index = this.insLoadDbInfo.GetDbMax - 1;
				}
			}
			else if (this.enmButonPtn == PageButtonShop.BUTTON_PTN.BACK)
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
		private PageButtonShop.BUTTON_PTN enmButonPtn;

		[SerializeField]
		[Tooltip("ロードDb")]
		private LoadDbShop insLoadDbInfo;

		[SerializeField]
		[Tooltip("セーブDb")]
		private SaveDbShop insSaveDbInfo;

		private enum BUTTON_PTN
		{
			NEXT,
			BACK
		}
	}
}
