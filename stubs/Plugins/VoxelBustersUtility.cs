// Stand-in for VoxelBusters Native Plugins' Utility (RateMyApp settings and the rate prompt, which is
// only logged), the string extension of namespace VoxelBusters.Utility, and the Demo namespace.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class RateMyAppSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string RateItButtonText { get; set; }
        public string RemindMeLaterButtonText { get; set; }
        public string DontAskButtonText { get; set; }
    }

    public class RateMyApp
    {
        public RateMyAppSettings Settings { get; } = new RateMyAppSettings();
    }

    public class Utility
    {
        public RateMyApp RateMyApp { get; } = new RateMyApp();

        public void RunRateApp()
        {
            Debug.Log("RateMyApp: " + RateMyApp.Settings.Title + " - " + RateMyApp.Settings.Message);
        }
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    internal class DemoPlaceholder
    {
    }
}

namespace VoxelBusters.Utility
{
    public static class StringExtensions
    {
        public static string GetPrintableString(this string _string)
        {
            return _string == null ? "null" : _string;
        }
    }
}
