/*
 * Drives a dragon summon through a timed rise, a breath effect and one ground hit at the player's
 * position, then deactivates it. SetDragon resets the colour and position and restarts
 * StartAction, stopping any earlier run. The dragon's own collider stays off except for a short
 * window near the end, and OnDisable turns it off again if the object is disabled during that
 * window.
 */
using System.Collections;
using UnityEngine;

namespace Assets.script.Samon
{
	/// <summary>
	/// ドラゴン召喚獣
	/// </summary>
	public class SamonDragon : SamonBase
	{
		private const float OBJ_INIT_YPOS = 0.0f;
		private Collider insMyCollider = default;									//ドラゴンコリジョン
		private Coroutine corMove = default;
		[SerializeField]
		[Tooltip("表示ブレス")]
		private GameObject objBress = default;
		private Transform tranPlayerPos;
		protected override void AwakeProc()
		{
			base.AwakeProc();
			insMyCollider = transform.GetComponent<Collider>();
			insMyCollider.enabled = false;

			//プレイヤー取得
			tranPlayerPos = GameObject.Find("Player").transform;
		}
		public void SetDragon(Vector3 vec3Pos)
		{
			sprRend.color = Color.white;
			transform.position = new Vector3(vec3Pos.x, OBJ_INIT_YPOS, vec3Pos.z);
			
			if (corMove != null)
			{
				StopCoroutine(corMove);
				corMove = null;
			}
			corMove = StartCoroutine(StartAction());
		}

		void OnDisable()
		{
			insMyCollider.enabled = false;
		}
		/// <summary>
		/// 動ドラゴン出現から退場までのコルーチン
		/// </summary>
		/// <returns></returns>
		private IEnumerator StartAction()
		{
			yield return Common.WaitTime(60);
			float fMax = 70f;
			while (true)
			{
				Vector3 vec3NowPos = transform.position;
				// Rises 1 unit per frame toward y 70, so from y 0 this takes 70 frames; the loop
				// ends once y is within 0.01 of 70.
				vec3NowPos.y = Mathf.MoveTowards(vec3NowPos.y, fMax, 1.0f);
				transform.position = vec3NowPos;
				if (vec3NowPos.y > fMax - 0.01f)
				{
					break;
				}
				yield return null;
			}
			yield return Common.WaitTime(20);
			//ブレスを吐く
			objBress.SetActive(true);

			yield return Common.WaitTime(40);
			sprRend.color = Color.clear;
			// The now invisible dragon is moved onto the player's x and z, so the collider that is
			// enabled next hits there for the WaitTime(10) window.
			transform.position = new Vector3(tranPlayerPos.position.x, OBJ_INIT_YPOS, tranPlayerPos.position.z);
			insMyCollider.enabled = true;
			yield return Common.WaitTime(10);
			insMyCollider.enabled = false;

			corMove = null;
			transform.gameObject.SetActive(false);
		}

	}
}
