// Stands in for the Unity engine: UnityEngine.Input, whose state the host sets between frames
// (SetKeyDown, SetMouse); no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static List<KeyCode> s_PendingKeys = new List<KeyCode>();
        static List<KeyCode> s_KeysDown = new List<KeyCode>();
        static Vector3 s_MousePosition = Vector3.zero;
        static bool s_Pressed = false;
        static bool s_WasPressed = false;
        static bool s_Down = false;
        static bool s_Up = false;

        // GetKeyDown(key) is true during the next frame only.
        public static void SetKeyDown(KeyCode key) { s_PendingKeys.Add(key); }

        // Mouse button 0 down/up are seen on the first frame after the pressed state changed.
        public static void SetMouse(Vector3 screenPos, bool pressed)
        {
            s_MousePosition = screenPos;
            s_Pressed = pressed;
        }

        internal static void BeginFrame()
        {
            s_KeysDown = s_PendingKeys;
            s_PendingKeys = new List<KeyCode>();
            s_Down = s_Pressed && !s_WasPressed;
            s_Up = !s_Pressed && s_WasPressed;
            s_WasPressed = s_Pressed;
        }

        internal static void EndFrame()
        {
            s_KeysDown.Clear();
            s_Down = false;
            s_Up = false;
        }

        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

    }
}
