// Stands in for the Unity engine: the copy behind Object.Instantiate (Unity's serialization rules, references
// into the copied tree remapped into the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabCopier
    {
        // New objects and components (not live yet) mirroring src; every pair goes into map.
        internal static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject copy = GameObject.CreateAsset(src.m_Name);
            copy.m_ActiveSelf = src.m_ActiveSelf;
            copy.tag = src.tag;
            copy.m_Transform.localPosition = src.m_Transform.localPosition;
            copy.m_Transform.localScale = src.m_Transform.localScale;
            map[src] = copy;
            map[src.m_Transform] = copy.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = copy;
                copy.m_Components.Add(n);
                if (c is Behaviour) ((Behaviour)n).m_EngineEnabled = ((Behaviour)c).m_EngineEnabled;
                map[c] = n;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return copy;
        }

        // Copies the serialized fields of every mapped component.
        internal static void CopyFields(Dictionary<object, object> map)
        {
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyObject(pair.Key, pair.Value, map);
            }
        }

        static void CopyObject(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        // Unity's serializable kinds: primitives, strings, enums, structs, engine objects, arrays and List<> of
        // those, [Serializable] plain classes.
        static bool IsSerializable(Type t)
        {
            // Any struct passes here, even one without [Serializable], which Unity would not
            // serialize; CopyValue then copies it whole.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null plain-class field stays null in the copy, whereas Unity's serializer fills
            // such a field with a new instance.
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object)
            {
                object mapped;
                return map.TryGetValue(v, out mapped) ? mapped : v;
            }
            if (t.IsValueType || t == typeof(string)) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)v) n.Add(CopyValue(o, map));
                return n;
            }
            object copy = Activator.CreateInstance(t, true);
            CopyObject(v, copy, map);
            return copy;
        }
    }
}
