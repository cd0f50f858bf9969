/*
 * Warning banner that waits 180 via Common.WaitTime, then fires the WarningEnd trigger. It skips
 * two frames before reading the animator state, waits for that state to play through once and then
 * destroys its own object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.script.Tool;
using UnityEngine;

namespace Assets.script.UI
{
	public class UI_Warning : MonoBehaviour
	{
		private void OnEnable()
		{
			this.anim = GetComponent<Animator>();
			StartCoroutine(this.WarningEffect());
		}

		private IEnumerator WarningEffect()
		{
			yield return Common.WaitTime(180);
			this.anim.SetTrigger("WarningEnd");
			yield return null;
			yield return null;
			while (this.anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				yield return null;
			}
			Destroy(gameObject);
			yield break;
		}

		private Animator anim;
	}
}
