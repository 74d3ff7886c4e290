// Stands in for the Unity engine: Input holds what the player program feeds (mouse, one touch, keys); nothing otherwise.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;

        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public sealed class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_LastKeys = new HashSet<KeyCode>();
        static Vector3 s_MousePosition;
        static bool s_HasTouch;
        static Touch s_Touch;

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        /// <summary>
        /// At most one here, where Unity counts every finger on the screen.
        /// </summary>
        public static int touchCount { get { return s_HasTouch ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (!s_HasTouch || index != 0) throw new System.ArgumentException("Index out of bounds.");
            return s_Touch;
        }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_LastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_LastKeys.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        // Stand-in only: the player program feeds input between frames.
        public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }

        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) s_Keys.Add(key);
            else s_Keys.Remove(key);
        }

        // Stand-in only: one finger. Began, Moved or Stationary keep it down; Ended or Canceled lift it after that frame.
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            s_Touch.m_Position = position;
            s_Touch.m_Phase = phase;
            s_HasTouch = true;
            s_MousePosition = position;
        }

        internal static void EndFrame()
        {
            s_LastKeys.Clear();
            s_LastKeys.UnionWith(s_Keys);
            if (!s_HasTouch) return;
            if (s_Touch.m_Phase == TouchPhase.Ended || s_Touch.m_Phase == TouchPhase.Canceled) s_HasTouch = false;
            else s_Touch.m_Phase = TouchPhase.Stationary;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Menu = 319,
    }
}
