// Stands in for the Unity engine: UnityEngine.Transform (hierarchy, local/world position and scale; no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        // World = parent world + parent lossyScale * local.
        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p) { return Divide(p - position, lossyScale); }

        // a / b per axis; 0 where b is 0.
        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        // Setting it keeps the world position and scale.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 pos = position, scale = lossyScale;
                if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if ((object)value != null) value.m_Children.Add(this);
                position = pos;
                m_LocalScale = (object)value == null ? scale : Divide(scale, value.lossyScale);
                // Only Awake, OnEnable and OnDisable can follow a new parent here; Unity also
                // sends OnTransformParentChanged and OnTransformChildrenChanged, which are never
                // sent.
                UnityHost.Sync(m_GameObject);
            }
        }

        public Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }

        public int childCount { get { return m_Children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_Children[index]; }

        // A child by name, or a path of names joined by '/'.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.m_GameObject.m_Name == part) { next = c; break; }
                }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }
    }
}
