/*
 * Scrolls a target Transform horizontally by mouse drag. OnDragStart records the pointer's world
 * position. Each OnDragChange moves the target by the x distance since the last call, scaled by
 * fSpeed and deltaTime, then makes the current point the new reference.
 */
using UnityEngine;

namespace Assets.script.UI_ButtonControl
{
    public class UI_ButtonCtrl_TouchScrool : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("スクロール倍速値")]
        float fSpeed = 100;

        [SerializeField]
        [Tooltip("スクロールターゲット")]
        Transform tranTochScrool;

        bool isDrag = true;

        Vector3 vec3StartPos;

        Vector3 vec3NowPos;

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnDragChange()
        {
            vec3NowPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float fVal = vec3StartPos.x - vec3NowPos.x;

            Vector3 vec3Now = tranTochScrool.position;

            // A pointer that moved 0.5 units left gives fVal 0.5; with fSpeed 100 and deltaTime
            // 0.02, the target shifts by -1.
            vec3Now.x += -fVal * (fSpeed * Time.deltaTime);

            tranTochScrool.position = vec3Now;

            vec3StartPos = vec3NowPos;

        }

        public void OnDragStart()
        {
            isDrag = true;

            vec3StartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }

        public void OnDragEnd()
        {
            isDrag = false;
        }
    }
}
