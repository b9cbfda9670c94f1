// Stand-in for the Unity engine's Input: one touch (phase Began) and keys set by the host for one
// frame (EngineHost.Touch / PressKey); cleared at the end of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }

    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        public static int touchCount => s_Touches.Count;
        public static Touch GetTouch(int index) => s_Touches[index];
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
        /// <summary>
        /// In Unity, GetKeyDown is true only in the frame a key goes down, while GetKey stays true
        /// while it is held. Here both read the same one-frame set.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);

        internal static void SetTouch(Vector2 screen)
        {
            s_Touches.Clear();
            s_Touches.Add(new Touch { position = screen, phase = TouchPhase.Began });
            mousePosition = screen;
        }

        internal static void SetKey(KeyCode key) => s_Keys.Add(key);

        internal static void EndFrame() { s_Touches.Clear(); s_Keys.Clear(); }

        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }
}
