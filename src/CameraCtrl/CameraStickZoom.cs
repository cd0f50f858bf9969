/*
 * Each frame, changes the field of view of the Camera on this object by the right stick's vertical
 * value times 10 degrees per second, then clamps it between 14 and 37 degrees.
 */
using UnityEngine;
using Assets.script.Input_Control;
namespace Assets.script.CameraCtrl
{
    //--------------------------------
    //ズーム管理用
    //--------------------------------
    public class CameraStickZoom : MonoBehaviour
    {
        private const float MIN_VIEW = 14f;
        private const float MAX_VIEW = 37f;
        private const float ZOOM_SPEED = 10f;
        private Camera insCamera;

        void Start()
        {
            insCamera = GetComponent <Camera>();
        }

        void Update()
        {
            float inStikeVertical = PadKeyInput.RightStickVertical();
            float fView= insCamera.fieldOfView;
            // For example, a stick value of 1.0 over a 1/60 s frame adds about 0.17 degrees, so
            // 36.9 becomes 37.07 and is clamped to 37.
            fView += inStikeVertical* ZOOM_SPEED* Time.deltaTime;
            if (fView < MIN_VIEW)
            {
                fView = MIN_VIEW;
            }
            if (fView > MAX_VIEW)
            {
                fView = MAX_VIEW;
            }
            insCamera.fieldOfView = fView;

        }
    }
}
