// Stands in for the Unity engine: enums (Unity's names and values) and the IMGUI types GUILayoutx uses (plain).
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum KeyCode { Escape = 27 }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public enum RenderTextureFormat { ARGBHalf = 2 }

    public enum FontStyle { Normal = 0 }

    public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Layout = 8, Used = 12 }

    public class GUIContent
    {
        public GUIContent(string text) { }
    }

    public class GUIStyle
    {
        /// <summary>
        /// The name is ignored and a blank style comes back; Unity looks the name up in the current
        /// GUISkin.
        /// </summary>
        public static implicit operator GUIStyle(string str) { return new GUIStyle(); }

        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
        public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>
        /// Always false, so no button is ever clicked here; Unity returns true on the frame the
        /// button is clicked.
        /// </summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetRect(GUIContent content, GUIStyle style) { return new Rect(); }
    }

    public class Event
    {
        static Event s_Current = new Event();

        public static Event current { get { return s_Current; } }

        public Vector2 mousePosition;
        public EventType type = EventType.Layout;
        public int clickCount;

        public void Use() { type = EventType.Used; }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { OpenGLES3 = 11, Vulkan = 21 }
}
