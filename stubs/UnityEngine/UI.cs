// Unity（ホスト）の代役: UnityEngine.UI（Text / Image / Slider / InputField）と EventSystems.EventTrigger。描画はしない。値を持つだけ。
// EventTrigger はシーンでマウスのイベントを公開メソッドへつなぐ部品。ホスト（テスト）がそのメソッドを直接呼ぶ。
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Slider : Behaviour
    {
        float fValue;

        /// <summary>値が変わると onValueChanged を呼ぶ</summary>
        public float value
        {
            get => fValue;
            set
            {
                if (fValue == value) return;
                fValue = value;
                onValueChanged?.Invoke(value);
            }
        }
        public RectTransform fillRect { get; set; }
        /// <summary>シーンでつなぐ値変更イベント（ホストがつなぐ）</summary>
        public event System.Action<float> onValueChanged;
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
