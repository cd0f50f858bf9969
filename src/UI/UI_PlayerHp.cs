/*
 * Keeps a slider gauge at the player's on-screen position, filled in proportion to current HP, and
 * refreshes both every frame from the Creture fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_PlayerHp : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Xオフセット")]
        private float GAGE_XPOS_OFFSET = 0;
        [SerializeField]
        [Tooltip("Yオフセット")]
        private float GAGE_YPOS_OFFSET = 150;
        [SerializeField]
        [Tooltip("Playerオブジェクトクラス")]
        private Creture insCre = default;
        private Slider insSlider;

        private void PosSet()
        {
            // The gauge follows the Creture's first child rather than its root, converting that
            // child's world position into screen space.
            var wrk = Camera.main.WorldToScreenPoint(this.insCre.transform.GetChild(0).position);
            transform.position = wrk;
        }

        private void HpGageSet()
        {
            // Both sides are cast to float so the result is a fraction. For example, NowHp 30 of
            // MaxHp 120 gives 0.25, where integer division would give 0.
            this.insSlider.value = (float)insCre.NowHp / (float)insCre.MaxHp;
        }

        // Use this for initialization
        void Start()
        {
            this.insSlider = GetComponent<Slider>();
        }

        // Update is called once per frame
        void Update()
        {
            PosSet();
            HpGageSet();
        }
    }

}
