/*
 * Shows a sibling slider's value as a whole percentage each frame, e.g. 0.35 as 35%. The slider
 * must be child 0 and the text child 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_Pause
{ 
    public class UI_OptionSliderOutText : MonoBehaviour
    {
        private const int SLIDER_INDEX = 0;
        private const int SLIDER_TEXT = 1;

        private Slider insMySlider;

        private Text txtOut;
        void Start()
        {
            insMySlider = transform.GetChild(SLIDER_INDEX).GetComponent<Slider>();
            txtOut = transform.GetChild(SLIDER_TEXT).GetComponent<Text>();


        }

        void Update()
        {
            txtOut.text = Mathf.RoundToInt((insMySlider.value) * (100.0f)).ToString() + "%";

        }
    }
}
