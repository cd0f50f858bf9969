/*
 * Each LateUpdate, copies the main camera's forward direction onto this object so the sprite faces
 * the view, then calls the LateUpdateProc hook.
 */
using UnityEngine;

namespace Assets.script.CharacterSprite
{
    public class SpriteCameraFowordBase : MonoBehaviour
    {
        void LateUpdate()
        {
            //カメラの方を向かせる
            transform.forward = Camera.main.transform.forward;
            LateUpdateProc();

        }
        protected virtual void LateUpdateProc() { }


    }
}
