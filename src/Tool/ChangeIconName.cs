/*
 * Previews the icon named in the input field: OnTextChanged loads that sprite from Resources under
 * RESOURCE_ICON_SPRITE and shows it, or clears the image when the load returns null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.Tool
{
	public class ChangeIconName : MonoBehaviour
	{
		public void OnTextChanged()
		{
			Sprite sprite = Resources.Load<Sprite>(RESOURCE_ICON_SPRITE + this.insIconName.text);
			if (sprite != null)
			{
				this.imgIcon.sprite = sprite;
				return;
			}
			this.imgIcon.sprite = null;
		}

		private const string RESOURCE_ICON_SPRITE = "sprite\\Icon\\";

		[SerializeField]
		[Tooltip("アイコン名")]
		private InputField insIconName;

		[SerializeField]
		[Tooltip("Iconグラ設置箇所")]
		private Image imgIcon;
	}
}
