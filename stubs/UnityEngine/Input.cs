// Stands in for Unity's UnityEngine.Input: keys and mouse buttons as the host sets them (see
// Player.PressKey / HoldKey / SetMouseButton / MousePosition).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Tap = new HashSet<KeyCode>(), s_Hold = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Now = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
        internal static Vector3 s_MousePosition;

        internal static void Clear() { s_Tap.Clear(); s_Hold.Clear(); s_Now.Clear(); s_Prev.Clear(); s_MousePosition = Vector3.zero; }
        internal static void BeginFrame()
        {
            s_Prev = s_Now;
            s_Now = new HashSet<KeyCode>(s_Hold);
            s_Now.UnionWith(s_Tap);
            s_Tap.Clear();
        }

        public static bool GetKey(KeyCode key) => s_Now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Now.Contains(key) && !s_Prev.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool anyKeyDown { get { foreach (var k in s_Now) if (!s_Prev.Contains(k)) return true; return false; } }
        public static Vector3 mousePosition => s_MousePosition;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only some of Unity's KeyCode members are declared, so a key that is not listed cannot be
        /// named here.
        /// </summary>
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
