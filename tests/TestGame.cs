// Test helper: boots the game in this process as the start program does, each time from fresh static state.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    /// <summary>Boots a fresh game on the given PlayerPrefs file (a new temp file when null) and Resources folder (the built one when null).</summary>
    public static GameHost Boot(string prefsFile = null, string resourcesFolder = null)
    {
        ResetStatics(typeof(Global).Assembly);
        ResetStatics(typeof(UnityHost).Assembly);
        Application.systemLanguage = SystemLanguage.English;
        var host = new GameHost(resourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources"), prefsFile ?? NewPrefsFile());
        host.Boot();
        return host;
    }

    /// <summary>Boots, then enters play through the login screen's start button.</summary>
    public static GameHost Play(string prefsFile = null)
    {
        var host = Boot(prefsFile);
        host.Command("click LoginWindow/Login/StartBtn");
        return host;
    }

    public static string NewPrefsFile()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    }

    static void ResetStatics(Assembly assembly)
    {
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var types = assembly.GetTypes();
        foreach (var type in types)
            if (!type.ContainsGenericParameters)
                foreach (var field in type.GetFields(flags))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, null);
        foreach (var type in types)
            if (!type.ContainsGenericParameters && type.TypeInitializer != null)
            {
                // Reflection's Invoke of a type initializer does nothing once it has run; a call in IL runs it again.
                var init = new System.Reflection.Emit.DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
                var il = init.GetILGenerator();
                il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                init.Invoke(null, null);
            }
    }
}
