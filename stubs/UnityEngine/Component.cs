// Stands in for the Unity engine: UnityEngine.Component and Behaviour (forwarders to the GameObject, enabled).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_EngineEnabled = true;

        // enabled=false stops Update and sends OnDisable; coroutines go on.
        public bool enabled
        {
            get { return m_EngineEnabled; }
            set
            {
                if (m_EngineEnabled == value) return;
                m_EngineEnabled = value;
                UnityHost.SyncComponent(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_EngineEnabled && m_GameObject.activeInHierarchy; } }
    }
}
