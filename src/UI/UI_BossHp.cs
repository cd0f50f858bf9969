using UnityEngine;

namespace Assets.script.UI
{
    public class UI_BossHp : MonoBehaviour
    {
        UnityEngine.UI.Slider insSlider;

        [SerializeField]
        [Tooltip("対応ボス")]
        Creture creChar;

        // Start is called before the first frame update
        void Start()
        {
            insSlider = GetComponent<UnityEngine.UI.Slider>();
        }

        // Update is called once per frame
        void Update()
        {
            //sliderはパーセント性 現HP/最大HPで割合計算
            insSlider.value = (float)creChar.NowHp / (float)creChar.MaxHp;
        }
    }
}
