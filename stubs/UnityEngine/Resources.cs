// Stands in for the Unity engine: UnityEngine.Resources over the folder UnityHost.ResourcesFolder.
// <path>.prefab -> GameObject (a prefab: not live), .bytes/.txt -> TextAsset, .wav/.ogg -> AudioClip,
// .png -> Texture2D (Sprite when asked for a Sprite); missing -> null. Assets are cached per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static string[] s_Extensions = { ".prefab", ".bytes", ".txt", ".wav", ".ogg", ".png" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // A Component type gives that component of the prefab's root.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = LoadAsset(path, systemTypeInstance == typeof(Sprite));
            if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return ((GameObject)asset).GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        static Object LoadAsset(string path, bool sprite)
        {
            string key = sprite ? path + "#sprite" : path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset)) return asset;
            if (UnityHost.ResourcesFolder == null) return null;

            string name = Path.GetFileName(path);
            string file = Path.Combine(UnityHost.ResourcesFolder, path);
            foreach (string ext in s_Extensions)
            {
                if (!File.Exists(file + ext)) continue;
                switch (ext)
                {
                    case ".prefab": asset = PrefabReader.Read(file + ext, name); break;
                    case ".bytes":
                    case ".txt": asset = new TextAsset(File.ReadAllBytes(file + ext)); break;
                    case ".wav":
                    case ".ogg": asset = new AudioClip(); break;
                    default: asset = sprite ? new Sprite() : (Object)new Texture2D(0, 0); break;
                }
                if (ext != ".prefab") asset.name = name;
                s_Cache[key] = asset;
                return asset;
            }
            return null;
        }
    }
}
