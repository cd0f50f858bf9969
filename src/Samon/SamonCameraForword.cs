/*
 * Schedules DelObj three seconds after the sprite leaves the camera view and cancels it when the
 * sprite returns, but only while the parent object is active and DelOn is true.
 */
using Assets.script.CharacterSprite;

namespace Assets.script.Samon
{
	/// <summary>
	/// 召喚獣のScriptでフィールド外に消えているオブジェクトをカメラ前方に出すための処理
	/// </summary>
	public class SamonCameraForword : SpriteCameraFoword
	{
		private bool isDelOn = true;
		public bool DelOn { get => isDelOn; set => isDelOn = value; }

		protected override void OnBecameInvisibleProc()
		{
			if (transform.parent.gameObject.activeSelf && isDelOn)
			{
				Invoke("DelObj", 3f);
			}
		}
		protected override void OnBecameVisibleProc()
		{
			if (transform.parent.gameObject.activeSelf && isDelOn)
			{
				CancelInvoke("DelObj");
			}
		}
	}
}
