// Stands in for the Unity engine: UnityEngine.MonoBehaviour (coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_EngineAwoken;
        internal bool m_EngineStarted;
        internal bool m_EngineOnEnabled;

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        // Looks up an IEnumerator method of that name (any access, 0 or 1 parameter).
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = UnityHost.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogWarning("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return UnityHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { UnityHost.StopCoroutines(this, co => co.m_Name == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal bool m_Done;
    }

    // Scaled game time; one instance may be yielded again and again.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
