/*
 * Moves this object around the target on a horizontal circle of radius distance each frame,
 * keeping its own current height and turning to face the target; nothing happens while target is
 * unset.
 */
using UnityEngine;

namespace NorraTo
{
    public class CameraOrbit : MonoBehaviour
    {
        public Transform target;
        public float distance = 10.0f;
        public float orbitSpeed = 10.0f;
        public Vector3 orbitAxis = Vector3.up;

        private float currentAngle;


        void Update()
        {
            if (target)
            {
                // The angle is fed straight to Mathf.Cos and Mathf.Sin, which take radians, so
                // orbitSpeed is in radians per second; for example, 10 makes about 1.6 turns a
                // second.
                currentAngle += orbitSpeed * Time.deltaTime;
                var offsetX = (Mathf.Cos(currentAngle)) * distance;
                var offsetZ = (Mathf.Sin(currentAngle)) * distance;
                var pos = new Vector3(offsetX, 0, offsetZ) + target.position;
                // The circle is built at y = 0 and then given the camera's own height, so only X
                // and Z follow the target.
                pos.y = transform.position.y;
                transform.position = pos;
                transform.LookAt(target);
            }
        }
    }
}
