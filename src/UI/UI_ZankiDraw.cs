/*
 * Mirrors Common.Zanki3D into this object's Text, rewriting it only when the value changes;
 * oldZanki starts at -1, so any non-negative count is drawn on the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
	public class UI_ZankiDraw : MonoBehaviour
	{
		private void Start()
		{
			this.txtZanki = GetComponent<Text>();
		}

		private void Update()
		{
			if (this.oldZanki != Common.Zanki3D)
			{
				this.txtZanki.text = Common.Zanki3D.ToString();
				this.oldZanki = Common.Zanki3D;
			}
		}

		private Text txtZanki;

		private int oldZanki = -1;
	}
}
