// Stands in for the Unity engine: Time, Debug, Application, Screen, SystemInfo, QualitySettings.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)UnityHost.s_Time; } }
        public static float deltaTime { get { return UnityHost.FrameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogWarningFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogErrorFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
    }

    public static class Application
    {
        // The machine's language, from its UI culture (LANG=ko_KR.UTF-8: "Korean (South Korea)"); English if no value has its name.
        public static SystemLanguage systemLanguage = Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.English;
        public static int targetFrameRate = -1;

        public static void Quit() { UnityHost.QuitRequested = true; }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        /// <summary>
        /// Fixed at 1920x1080, and SetResolution changes nothing; in Unity these report the real
        /// screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }

        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize = 4096;
        public static Rendering.GraphicsDeviceType graphicsDeviceType = Rendering.GraphicsDeviceType.OpenGLES3;

        /// <summary>
        /// Always true; Unity asks the graphics device whether the format is supported.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    public static class QualitySettings
    {
        static int s_Level = 0;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
    }
}
