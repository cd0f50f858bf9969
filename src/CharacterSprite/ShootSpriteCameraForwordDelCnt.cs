/*
 * Replaces the inherited visibility hooks. DelObj is scheduled fDelTime seconds after the sprite
 * stops being visible, and is cancelled if the sprite is seen again first.
 */
using UnityEngine;
namespace Assets.script.CharacterSprite
{
    //弾のビルボード制御　みえなくなったら消す
    public class ShootSpriteCameraForwordDelCnt : ShootSpriteCameraFoword
    {
        [SerializeField]
        [Tooltip("消去秒")]
        private float fDelTime = 1f;
        //見えなくなって更に数秒後に消す
        protected override void OnBecameInvisibleProc()
        {
            // Invoke finds DelObj by name, so renaming that method silently stops the deletion.
            Invoke("DelObj", fDelTime);
        }

        protected override void OnBecameVisibleProc()
        {
            CancelInvoke("DelObj");
        }
    }
}
