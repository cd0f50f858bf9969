/*
 * Shows the objects in lstZankiObj only while Common.g_GameState is GO and hides them otherwise,
 * starting hidden from Awake. Update acts only when the state differs from the last one seen, and
 * oldGameState starts at MAX so the first Update applies the current state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.script.UI
{
	public class UI_ZankiVisible : MonoBehaviour
	{
		private void Awake()
		{
			foreach (GameObject objZanki in this.lstZankiObj)
			{
				objZanki.SetActive(false);
			}
		}

		private void Update()
		{
			if (this.oldGameState != Common.g_GameState)
			{
				if (Common.g_GameState == Common.GAME_STATE.GO)
				{
					foreach (GameObject objZanki in this.lstZankiObj)
					{
						objZanki.SetActive(true);
					}
				}
				else
				{
					foreach (GameObject objZanki in this.lstZankiObj)
					{
						objZanki.SetActive(false);
					}
				}
				this.oldGameState = Common.g_GameState;
			}
		}

		[SerializeField]
		[Tooltip("残機表示UI")]
		private List<GameObject> lstZankiObj = new List<GameObject>();

		private Common.GAME_STATE oldGameState = Common.GAME_STATE.MAX;
	}
}
