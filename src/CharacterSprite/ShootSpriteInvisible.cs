/*
 * When this renderer is no longer seen by any camera, deactivates the parent object and lowers the
 * shared Common.BurretActiveCount by one.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    //弾が見えなくなったらオブジェクトを消す
    //ポップ数をへらす

    public class ShootSpriteInvisible : MonoBehaviour
    {
        private void OnBecameInvisible()
        {
            // Only an active parent is counted, so a parent already switched off elsewhere does
            // not lower the count a second time.
            if (transform.parent.gameObject.activeSelf)
            {
                Common.BurretActiveCount--;
                transform.parent.gameObject.SetActive(false);
            }
        }
        //-----------------------------------
        private void OnBecameVisible()
        {
           
        }
    }
}
