/*
 * Shows a tentacle summon that lies flat, waits, spins up, keeps spinning while it fades out and
 * then deactivates. SetTentacle stops both coroutines from any earlier run and moves the tentacle
 * to the given x and z, keeping its own height. It then restarts AttackAnime, which hands the spin
 * over to RotOnly once full speed is reached.
 */
using System.Collections;
using UnityEngine;
namespace Assets.script.Samon
{
	/// <summary>
	/// 触手の表示制御
	/// </summary>
	public class SamonTentacle : SamonBase
	{
		private Coroutine corAttack = default;
		private Coroutine corRot = default;		//回転だけのコルーチン
		public void SetTentacle(Vector3 pos)
		{
			sprRend.color = Color.white;
			if(corAttack != null)
			{
				StopCoroutine(corAttack);
				corAttack = null;
			}
			if(corRot != null)
			{
				StopCoroutine(corRot);
				corRot = null;
			}
			Vector3 wrkPos;
			wrkPos.x = pos.x;
			wrkPos.z = pos.z;
			wrkPos.y = transform.position.y;
			transform.position = wrkPos;
			corAttack = StartCoroutine(AttackAnime());
		}

		private IEnumerator AttackAnime()
		{
			float fRotSpeed = 10.0f;
			float fRotMaxSpeed = 1000f;
			transform.rotation = Quaternion.Euler(90,0, 0);
			yield return Common.WaitTime(60);
			while(true)
			{
				Vector3 vec3Rot = transform.rotation.eulerAngles;
				// Speed climbs by 10 per frame from 10 to 1000 degrees per second, so the spin-up
				// lasts 99 frames.
				fRotSpeed = Mathf.MoveTowards(fRotSpeed, fRotMaxSpeed, 10);
				vec3Rot.z += fRotSpeed * Time.deltaTime;
				transform.rotation = Quaternion.Euler(vec3Rot);
				if(fRotSpeed >= fRotMaxSpeed - 0.1f)
				{
					fRotSpeed = fRotMaxSpeed;
					break;
				}
				yield return null;
			}
			corRot = StartCoroutine(RotOnly(fRotSpeed));
			yield return Common.WaitTime(300);
			while(true)
			{
				Color wrkColor = sprRend.color;
				// Alpha falls by 0.02 per frame and the loop stops at 0.1 or below, which takes
				// about 45 frames from full opacity.
				wrkColor.a = Mathf.MoveTowards(wrkColor.a, 0, 0.02f);
				sprRend.color = wrkColor;
				if(wrkColor.a <= 0.1f)
				{
					break;
				}
				yield return null;
			}
			transform.gameObject.SetActive(false);
			corAttack = null;
		}
		private IEnumerator RotOnly(float fRotSpeed)
		{
			while (true)
			{
				Vector3 vec3Rot = transform.rotation.eulerAngles;
				vec3Rot.z += fRotSpeed * Time.deltaTime;
				transform.rotation = Quaternion.Euler(vec3Rot);
				yield return null;
			}

		}
	}
}
