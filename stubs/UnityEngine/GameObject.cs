// Stands in for the Unity engine: UnityEngine.GameObject (components, active state, SendMessage, Find).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Live;           // false for prefabs read by Resources: no lifecycle, not in UnityHost.Roots()
        internal bool m_DontDestroy;

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            Init(name);
            UnityHost.MakeLive(this);
        }

        GameObject(bool live) { }

        // A GameObject outside the live scene (prefab parts, clones being built).
        internal static GameObject CreateAsset(string name)
        {
            GameObject go = new GameObject(false);
            go.Init(name);
            return go;
        }

        void Init(string name)
        {
            m_Name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { Transform p = m_Transform.m_Parent; return m_ActiveSelf && ((object)p == null || p.m_GameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            UnityHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            UnityHost.SyncComponent(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        // Self, then children depth-first; active objects only.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.m_GameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(list);
        }

        // Self, then the parents.
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method (any access, 0 or 1 parameter) on every script of this object; a zero-parameter
        // method receives the message even when a value is passed.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Inactive objects still get the message here; Unity does not send messages to
            // inactive objects.
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                MethodInfo m = UnityHost.FindMessage(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                UnityHost.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // A live active object by name, or by path from a root ("A/B/C").
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject go in UnityHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.m_Name == name) return go;
                }
                else if ((object)go.m_Transform.m_Parent == null && go.m_Name == name.Substring(0, slash))
                {
                    Transform t = go.m_Transform.Find(name.Substring(slash + 1));
                    if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
            }
            return null;
        }
    }
}
