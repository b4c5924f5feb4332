// Stands in for the Unity engine: reads a view (prefab) file of Resources/ into a GameObject tree that is not live
// (no Awake/Update, not in UnityHost.Roots(); Object.Instantiate makes a live copy).
//
// Format: one JSON object per GameObject:
//   {"name":"LoginWindow", "active":true, "pos":[x,y,z], "scale":[x,y,z],
//    "comp":[ {"type":"UIPanel","depth":1}, {"type":"CLoginWindowN","m_LabelVersion":"@Login/Version","enabled":true} ],
//    "children":[ {"name":"Login","active":false, "comp":[...], "children":[...]} ] }
// - "name" defaults to the file name for the root; "active" defaults to true; pos, scale are optional.
// - "type": the simple class name of a Component, searched in all loaded assemblies. Every other key sets that
//   component's field (any access, up the class chain) or, failing that, a settable property, before any Awake.
//   "enabled" sets Behaviour.enabled.
// - Values: a number/bool/string converts to the member type (int, uint, float, ushort, byte, string, enum by
//   name or number); "@path" = the GameObject at that path below the view root ("@" = the root; names joined
//   by '/'); a Component-typed member gets GetComponent(member type) of it, a Transform member its transform;
//   "@path:TypeName" picks that component type; "res:Some/Path" = Resources.Load("Some/Path") (for a
//   Component-typed member, that component of the loaded prefab); [numbers] for Vector2/Vector3/Color;
//   [ ... ] for arrays and List<T>; {...} for a plain class or struct (its fields filled the same way).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Read(string file, string defaultName)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(doc.RootElement, defaultName, null, fields);
                foreach (KeyValuePair<Component, JsonElement> pair in fields)
                {
                    foreach (JsonProperty p in pair.Value.EnumerateObject())
                    {
                        if (p.Name != "type") SetMember(pair.Key, p.Name, p.Value, root);
                    }
                }
                return root;
            }
        }

        static GameObject Build(JsonElement e, string defaultName, GameObject parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            JsonElement v;
            GameObject go = GameObject.CreateAsset(e.TryGetProperty("name", out v) ? v.GetString() : defaultName);
            if (e.TryGetProperty("active", out v)) go.m_ActiveSelf = v.GetBoolean();
            if (e.TryGetProperty("pos", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
            if ((object)parent != null)
            {
                go.m_Transform.m_Parent = parent.m_Transform;
                parent.m_Transform.m_Children.Add(go.m_Transform);
            }
            if (e.TryGetProperty("comp", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type t = FindType(typeName);
                    if (t == null)
                    {
                        Debug.LogWarning("Prefab " + defaultName + ": unknown component type " + typeName);
                        continue;
                    }
                    Component comp = go.AddComponent(t);
                    fields.Add(new KeyValuePair<Component, JsonElement>(comp, c));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray()) Build(c, "GameObject", go, fields);
            }
            return go;
        }

        static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
                    {
                        s_Types[name] = t;
                        return t;
                    }
                }
            }
            return null;
        }

        static void SetMember(object target, string name, JsonElement value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
            }
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            Debug.LogWarning("Prefab " + root.name + ": no member " + name + " on " + target.GetType().Name);
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive)
            {
                object n = v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble();
                return System.Convert.ChangeType(n, t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
            {
                List<float> a = new List<float>();
                foreach (JsonElement x in v.EnumerateArray()) a.Add(x.GetSingle());
                while (a.Count < 3) a.Add(0f);
                if (t == typeof(Vector2)) return new Vector2(a[0], a[1]);
                if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
                return new Color(a[0], a[1], a[2], a.Count > 3 ? a[3] : 1f);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray()) a.SetValue(Convert(x, t.GetElementType(), root), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], root));
                return list;
            }
            object o = Activator.CreateInstance(t, true);
            foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
            return o;
        }

        // "@path[:TypeName]" inside the view, or "res:Path" in Resources.
        static Object Reference(string s, Type t, GameObject root)
        {
            if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
            if (!s.StartsWith("@"))
            {
                Debug.LogWarning("Prefab " + root.name + ": bad reference " + s);
                return null;
            }
            string path = s.Substring(1), typeName = null;
            int colon = path.IndexOf(':');
            if (colon >= 0)
            {
                typeName = path.Substring(colon + 1);
                path = path.Substring(0, colon);
            }
            Transform tr = path.Length == 0 ? root.transform : root.transform.Find(path);
            if ((object)tr == null)
            {
                Debug.LogWarning("Prefab " + root.name + ": no object at " + s);
                return null;
            }
            if (typeName != null)
            {
                Type ct = FindType(typeName);
                return ct == null ? null : tr.gameObject.GetComponent(ct);
            }
            if (typeof(Component).IsAssignableFrom(t)) return tr.gameObject.GetComponent(t);
            return tr.gameObject;
        }
    }
}
