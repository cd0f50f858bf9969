/*
 * Keeps an item sprite facing the camera without ever removing it. Each Update, it tests whether
 * its position is in the main camera's view and switches its SpriteRenderer and the parent's
 * Collider to match. The hooks and DelObj are overridden empty, so the inherited 3-second
 * deactivation does not happen.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //アイテムのビルボード　画面外では表示と当たり判定を切る
    public class SpriteItemCameraFoward : SpriteCameraFoword
    {
        private SpriteRenderer insSprRend;
        private Collider insCollider;
        //-----------------------------------
        private void Awake()
        {
            insSprRend = GetComponent<SpriteRenderer>();
            // The collider comes from the parent. Without one, the first CullingObj call throws.
            insCollider = transform.parent.GetComponent<Collider>();
        }
        //-----------------------------------
        //画面内か判定して表示と当たり判定を切り替える
        private void CullingObj()
        {
            Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
            // Viewport x and y run from 0 to 1 across the screen, and z must be positive, meaning
            // in front of the camera. For example, (0.5, 1.2, 10) is above the top edge and counts
            // as out of view.
            bool isInView = viewPos.x >= 0f && viewPos.x <= 1f && viewPos.y >= 0f && viewPos.y <= 1f && viewPos.z > 0f;
            if (isInView)
            {
                insSprRend.enabled = true;
                insCollider.enabled = true;
            }
            else
            {
                insSprRend.enabled = false;
                insCollider.enabled = false;
            }
        }
        //-----------------------------------
        protected override void UpdateProc()
        {
            base.UpdateProc();
            CullingObj();
        }
        //見えなくなっても消さない
        protected override void OnBecameInvisibleProc()
        {
        }
        protected override void OnBecameVisibleProc()
        {
        }
        protected override void DelObj()
        {
        }
    }
}
