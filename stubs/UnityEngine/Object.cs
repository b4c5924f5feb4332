// Stands in for the Unity engine: UnityEngine.Object (name, Destroy, Instantiate, DontDestroyOnLoad, Unity's null rules).
namespace UnityEngine
{
    public class Object
    {
        static int s_NextId = 1;

        internal string m_Name;
        internal bool m_Destroyed;
        int m_InstanceId = s_NextId++;

        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { Component c = this as Component; if ((object)c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        static bool IsAlive(Object o) { return (object)o != null && !o.m_Destroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null && (object)b == null) return true;
            if ((object)b == null) return !IsAlive(a);
            if ((object)a == null) return !IsAlive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceId; }

        // Deferred to the end of the frame (UnityHost.Step), then OnDisable/OnDestroy, children too.
        public static void Destroy(Object obj) { UnityHost.DestroyLater(obj); }

        /// <summary>
        /// A component or child object marks the root of its hierarchy here, so the whole tree
        /// survives loading; Unity instead logs a warning and does nothing when the target is not a
        /// root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if ((object)go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static Object Instantiate(Object original) { return UnityHost.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)UnityHost.Clone(original); }
    }
}
