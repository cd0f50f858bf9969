// Unity（ホスト）の代役: Input。入力装置として、ホストがキー・ボタン・軸・マウスを Set* で設定する。
// GetKeyDown / GetButtonDown などは状態が変わったフレームだけ true。GetAxis は平滑化せず設定値をそのまま返す。
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F3 = 284,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
    }

    public static class Input
    {
        static readonly HashSet<string> setNow = new HashSet<string>(), setOld = new HashSet<string>();
        static readonly Dictionary<string, float> dicAxes = new Dictionary<string, float>();

        // ---- ホスト側（装置） ----
        public static void SetKey(KeyCode key, bool down) => Set("key:" + key, down);
        public static void SetButton(string buttonName, bool down) => Set("button:" + buttonName, down);
        public static void SetMouseButton(int button, bool down) => Set("mouse:" + button, down);
        public static void SetAxis(string axisName, float value) => dicAxes[axisName] = value;
        public static Vector3 mousePosition { get; set; }

        static void Set(string id, bool down)
        {
            if (down) setNow.Add(id); else setNow.Remove(id);
        }

        internal static void EndFrame()
        {
            setOld.Clear();
            setOld.UnionWith(setNow);
        }

        internal static void Reset()
        {
            setNow.Clear();
            setOld.Clear();
            dicAxes.Clear();
            mousePosition = Vector3.zero;
        }

        static bool Held(string id) => setNow.Contains(id);
        static bool Down(string id) => setNow.Contains(id) && !setOld.Contains(id);
        static bool Up(string id) => !setNow.Contains(id) && setOld.Contains(id);

        // ---- ゲーム側 ----
        public static bool GetKeyDown(KeyCode key) => Down("key:" + key);
        public static bool GetKeyUp(KeyCode key) => Up("key:" + key);
        /// <summary>
        /// A button name that was never set gives false here; Unity throws for a button not set up
        /// in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => Held("button:" + buttonName);
        public static bool GetButtonDown(string buttonName) => Down("button:" + buttonName);
        public static bool GetMouseButton(int button) => Held("mouse:" + button);
        public static bool GetMouseButtonDown(int button) => Down("mouse:" + button);
        public static bool GetMouseButtonUp(int button) => Up("mouse:" + button);
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws an ArgumentException for an
        /// axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => dicAxes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool anyKeyDown => setNow.Any(id => !setOld.Contains(id));
    }
}
