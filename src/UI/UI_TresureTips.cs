/*
 * Message window for one chest: OutItemWindow writes the name line and the description into its
 * two Text fields, as UI_TresureGetProc does for each opened chest.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
	public class UI_TresureTips : MonoBehaviour
	{
		public void OutItemWindow(string strItemName, string strItemHint)
		{
			this.txtItemName.text = strItemName;
			this.txtItemHint.text = strItemHint;
		}

		[SerializeField]
		[Tooltip("アイテム名欄")]
		private Text txtItemName;

		[SerializeField]
		[Tooltip("アイテム説明")]
		private Text txtItemHint;
	}
}
