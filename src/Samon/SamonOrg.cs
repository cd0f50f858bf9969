/*
 * Runs a boss-ogre summon as one coroutine. After a wait it jumps ten times: each jump rises to y
 * 40, pauses, then drops to y 0 on a random spot around the player. It then rises to y 20 and
 * deactivates itself. SetOrg positions the ogre and restarts this sequence, stopping any run
 * already in progress. While airborne the sprite is sprJump, and after landing it goes back to the
 * first sprite recorded.
 */
using System.Collections;
using UnityEngine;

namespace Assets.script.Samon
{
	/// <summary>
	/// ボスオーガを制御（妥協のためこれは全部内包してる）　ごめんね
	/// </summary>
	public class SamonOrg : SamonBase
	{
		private int intJump = 0;						//ジャンプ待機時間
		private Sprite sprInit = default;			//大元のスプライト
		[SerializeField]
		[Tooltip("ジャンプスプライト")]
		private Sprite sprJump = default;				//ジャンプスプライト
		private Coroutine cor = default;				//動作制御コルーチン
		
		/// <summary>
		/// ボスオーガ設置動作
		/// </summary>
		/// <param name="vec3Pos">生成位置</param>
		public void SetOrg(Vector3 vec3Pos)
		{
			transform.position = vec3Pos;
			// The sprite is stored once, before any jump, so it can be put back after each jump.
			if (sprInit == null) sprInit = sprRend.sprite;
			if (cor != null)
			{
				StopCoroutine(cor);
				cor = null;
			}
			cor = StartCoroutine(StartWait());
		}
		/// <summary>
		/// 初動制御
		/// </summary>
		/// <returns></returns>
		private IEnumerator StartWait()
		{
			yield return Common.WaitTime(60);
			// Turns off the delayed removal in SamonCameraForword, so the ogre is not deleted
			// while it is off screen during its high jumps. insCameraForward is only set when the
			// first child carries that component.
			insCameraForward.DelOn = false;
			for (int i = 0; i < 10; i++)
			{
				yield return JumpAction();

				yield return Common.WaitTime(45);
			}

			//よいしょジャンプ
			float fTargetPosY = 20;

			sprRend.sprite = sprJump;               //ジャンプスプライト
			while (true)
			{
				Vector3 vec3NowPos = transform.position;
				vec3NowPos.y = Mathf.MoveTowards(vec3NowPos.y, fTargetPosY, 0.85f);
				transform.position = vec3NowPos;
				if (vec3NowPos.y >= fTargetPosY - 0.01f)
				{
					break;
				}
				yield return null;
			}

			sprRend.sprite = sprInit;
			cor = null;
			transform.gameObject.SetActive(false);
		}//初動制御

		/// <summary>
		/// 通常時の動き
		/// </summary>
		/// <returns></returns>
		private IEnumerator JumpAction()
		{
			Vector3 vec3;
			float fTargetPosY = 40;
			sprRend.sprite = sprJump;
			while (true)
			{
				vec3 = transform.position;
				vec3.y = Mathf.MoveTowards(vec3.y, fTargetPosY, 3f);
				transform.position = vec3;
				if (vec3.y >= fTargetPosY - 0.01f)
				{
					break;
				}
				yield return null;
			}

			yield return Common.WaitTime(40);

			//着地対象を取る		
			Vector3 vec3Temp = GameObject.Find("Player").transform.position;
			// Integer Random.Range excludes the maximum, so the landing offset from the player is
			// -18 to 17 on x and -13 to 14 on z.
			int intRandWrkX = UnityEngine.Random.Range(-18, 18);
			int intRandWrkZ = Random.Range(-13, 15);
			vec3.x = vec3Temp.x + intRandWrkX;
			vec3.z = vec3Temp.z + intRandWrkZ;
			vec3.y = transform.position.y;
			transform.position = vec3;

			while (true)
			{
				vec3 = transform.position;
				vec3.y = Mathf.MoveTowards(vec3.y, 0f, 3f);
				transform.position = vec3;
				if (vec3.y <= 0.01f)
				{
					break;
				}
				yield return null;
			}
			sprRend.sprite = sprInit;
		}//jump制御
	}
}
