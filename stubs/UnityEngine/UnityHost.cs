// Stands in for the Unity engine: the player's frame loop, lifecycle and object registry, driven by the host
// (start/ and tests/) through Step, Run, Pause, Quit, RegisterScene, Roots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static string ResourcesFolder;
        public static string PrefsFile;
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested;

        static List<GameObject> s_Live = new List<GameObject>();
        static List<Object> s_DestroyQueue = new List<Object>();
        static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<Action> s_NextFrame = new List<Action>();
        static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static double s_Time = 0.0;
        internal static int s_FrameCount = 0;

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        // Live root objects (scene + DontDestroyOnLoad), not prefabs, not destroyed.
        public static List<GameObject> Roots() { return s_Live.FindAll(go => (object)go.m_Transform.m_Parent == null); }

        // One frame: scene loads asked for last frame, Start, Update, coroutines, LateUpdate, destroys.
        public static void Step()
        {
            s_FrameCount++;
            // Time moves by the fixed FrameTime every frame, where Unity's frame length follows
            // the real clock.
            s_Time += FrameTime;
            Input.BeginFrame();

            List<Action> work = s_NextFrame;
            s_NextFrame = new List<Action>();
            foreach (Action a in work) a();

            // Only Start, Update and LateUpdate are sent in a frame; Unity also sends FixedUpdate
            // and its rendering and GUI messages, which never arrive here.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.m_EngineStarted && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_EngineStarted = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_EngineStarted && !mb.m_Destroyed && mb.isActiveAndEnabled) Send(mb, "Update");
            }
            StepCoroutines();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_EngineStarted && !mb.m_Destroyed && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
            }

            while (s_DestroyQueue.Count > 0)
            {
                Object o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationPause", paused);
        }

        // OnApplicationQuit to every live behaviour; PlayerPrefs are written as Unity does on quit.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationQuit");
            // Nothing is destroyed here, so OnDisable and OnDestroy don't follow OnApplicationQuit
            // as they do when a Unity player quits.
            PlayerPrefs.Save();
        }

        internal static List<GameObject> LiveObjects() { return new List<GameObject>(s_Live); }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Live)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            s_NextFrame.Add(() =>
            {
                foreach (GameObject root in Roots())
                {
                    if (!root.m_DontDestroy) DestroyNow(root);
                }
                Action build;
                if (s_Scenes.TryGetValue(name, out build)) build();
                else Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered");
                // The operation completes even when no builder was found; Unity's LoadSceneAsync
                // instead returns null for a scene it can't load.
                op.isDone = true;
            });
        }

        // ---- lifecycle ----

        internal static void MakeLive(GameObject go)
        {
            go.m_Live = true;
            s_Live.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) MakeLive(child.m_GameObject);
        }

        // Brings every script of the subtree in line with its active/enabled state: Awake once when first
        // active, OnEnable/OnDisable on changes, coroutines stopped when inactive.
        internal static void Sync(GameObject go)
        {
            if (!go.m_Live || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray()) SyncComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Sync(child.m_GameObject);
        }

        internal static void SyncComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null || !mb.m_GameObject.m_Live || mb.m_Destroyed) return;
            if (!mb.m_EngineAwoken && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EngineAwoken = true;
                Send(mb, "Awake");
            }
            bool on = !mb.m_Destroyed && mb.m_EngineAwoken && mb.isActiveAndEnabled;
            if (on && !mb.m_EngineOnEnabled)
            {
                mb.m_EngineOnEnabled = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.m_EngineOnEnabled)
            {
                mb.m_EngineOnEnabled = false;
                Send(mb, "OnDisable");
            }
            if (!mb.m_GameObject.activeInHierarchy) StopCoroutines(mb, co => true);
        }

        internal static void DestroyLater(Object o)
        {
            if ((object)o != null && !s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is silently ignored here, where Unity logs an error that this
            // is not permitted.
            if ((object)o == null || o.m_Destroyed || o is Transform) return;
            GameObject go = o as GameObject;
            if ((object)go != null)
            {
                Disable(go);
                SendDestroy(go);
                Transform p = go.m_Transform.m_Parent;
                if ((object)p != null) p.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                MarkDestroyed(go);
                return;
            }
            Component c = o as Component;
            if ((object)c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    Disable(mb);
                    if (mb.m_EngineAwoken) Send(mb, "OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            o.m_Destroyed = true;
        }

        static void Disable(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null) Disable(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Disable(child.m_GameObject);
        }

        // OnDisable if enabled, and its coroutines stopped: a behaviour about to be destroyed.
        static void Disable(MonoBehaviour mb)
        {
            if (mb.m_EngineOnEnabled) { mb.m_EngineOnEnabled = false; Send(mb, "OnDisable"); }
            StopCoroutines(mb, co => true);
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && mb.m_EngineAwoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) SendDestroy(child.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Live.Remove(go);
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
        }

        // ---- messages ----

        // A method of that name (any access, up the class chain to MonoBehaviour) with 0 parameters, or 1 that takes value.
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            var key = (type, name, value == null ? null : value.GetType());
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && zero == null) zero = m;
                    else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            }
            found = value != null && one != null ? one : zero ?? one;
            s_Methods[key] = found;
            return found;
        }

        static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, args.Length == 0 ? null : args[0]);
            // The value the method returns is dropped, so a Start written as an IEnumerator never
            // runs its body here, while Unity starts it as a coroutine.
            if (m != null) Call(mb, m, m.GetParameters().Length == 0 ? null : args);
        }

        // Exceptions in scripts are logged and the frame goes on, as in Unity.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Name = name };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if ((object)co.m_Owner == owner && match(co)) co.m_Done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.m_Stack.Push((IEnumerator)y);
                    continue;
                }
                co.m_Wait = y;
                co.m_ResumeFrame = s_FrameCount + 1;
                if (y is WaitForSeconds) co.m_ResumeTime = s_Time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (s_FrameCount < co.m_ResumeFrame) return false;
            object w = co.m_Wait;
            if (w is WaitForSeconds) return s_Time >= co.m_ResumeTime - 1e-5;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            // Any other yielded value resumes in the next frame's coroutine step; Unity resumes
            // WaitForEndOfFrame later in the same frame, after rendering.
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner == null || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).m_GameObject;
            // Any other Object comes back as the same instance, where Unity's Instantiate returns
            // a copy of it.
            if ((object)src == null) return original;

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = PrefabCopier.CopyTree(src, map);
            copy.m_Name = src.m_Name + "(Clone)";
            copy.m_Transform.localPosition = src.m_Transform.position;
            PrefabCopier.CopyFields(map);
            MakeLive(copy);
            Sync(copy);
            return (Object)map[original];
        }
    }
}
