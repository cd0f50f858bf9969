/*
 * Moves the goblin summon along its forward axis every frame at fMoveSpeed units per second.
 * SetGobline sets only the yaw to fRot, keeps pitch and roll, drops it to y 0 and mirrors the
 * sprite when isFlip is true.
 */
using UnityEngine;

namespace Assets.script.Samon
{
	/// <summary>
	/// ハンマーを持ったゴブリンを横移動で落下する挙動
	/// </summary>
	public class SamonGobline : SamonBase
	{
		[SerializeField]
		[Tooltip("移動速度")]
		private float fMoveSpeed = 10;											//移動速度

		protected override void UpdateProc()
		{
			base.UpdateProc();
			transform.position += transform.forward * fMoveSpeed * Time.deltaTime;
		}

		/// <summary>
		/// ゴブリン初期生成動作
		/// </summary>
		/// <param name="vec3Pos">生成位置</param>
		/// <param name="isFlip">ゴブリンを反転させる基準</param>
		/// <param name="fRot">回転位置</param>
		public void SetGobline(Vector3 vec3Pos, bool isFlip, float fRot = 0)
		{
			Vector3 vec3Rot = transform.rotation.eulerAngles;
			vec3Rot.y = fRot;
			transform.rotation = Quaternion.Euler(vec3Rot);
			transform.position = new Vector3(vec3Pos.x, 0f, vec3Pos.z);
			sprRend.flipX = isFlip;
		}
	}
}
