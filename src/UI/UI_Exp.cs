/*
 * Fills a slider with the share of experience gained toward the next level; for example, 30 of 120
 * gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_Exp : MonoBehaviour
    {
		private Slider mySlider = default;

		void Start()
        {
			mySlider = transform.GetComponent<Slider>();
        }

        // Update is called once per frame
        void Update()
        {
			mySlider.value = (float)Common.Exp / (float)Common.NextExp;
        }
    }
}
