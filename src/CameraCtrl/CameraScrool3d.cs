/*
 * Scrolls this object forward along z at Common.SCROOL_SPEED_3D units per second while the game
 * state is GO and the player is not DEFAUTED. Once z passes CameraMoveLimit it stops for good.
 * Start also caps the whole application at 60 frames per second.
 */
using UnityEngine;
namespace Assets.script.CameraCtrl
{
    //カメラのよこ動き
    public class CameraScrool3d : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("カメラを止める座標")]
        private float CameraMoveLimit =1000.0f;
        private bool isCameraStop = false;
        //-------------------------------
        void Start()
        {
            Application.targetFrameRate = 60;
        }

        void Update()
        {
            MoveCamera();
            StopLimit();
        }

        void MoveCamera()
        {
            if (!isCameraStop)
            {
                if (Common.g_GameState == Common.GAME_STATE.GO && Common.gPlayerState != Common.OBJ_STATE.DEFAUTED)
                {
                    Vector3 newvec3 = transform.position;
                    // Scaled by Time.deltaTime, so the speed per second does not depend on frame
                    // rate.
                    newvec3.z += Common.SCROOL_SPEED_3D * Time.deltaTime;

                        transform.position = newvec3;
                }
            }
        }

        //カメラを止める
        void StopLimit()
        {
            if (!isCameraStop)
            {
                // Checked after the move in the same frame, so the object can end up past the
                // limit by up to one frame's step. isCameraStop is never cleared once set.
                if (transform.position.z > CameraMoveLimit)
                {
                    isCameraStop = true;
                }
            }

        }

    }

}
