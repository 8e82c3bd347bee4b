// Stand-in for the Unity engine (UnityEngine): the host's entry points and the player loop (life cycle
// messages, SendMessage, Invoke, coroutines, deferred Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Read by Application.internetReachability.</summary>
        public static bool InternetReachable = true;
        /// <summary>Set by Application.LoadLevel.</summary>
        public static string LoadedLevel;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        class InvokeEntry { public MonoBehaviour target; public string method; public double due; public float rate; public bool cancelled; }
        class CoroutineEntry { public MonoBehaviour owner; public IEnumerator routine; public int frame; public bool stopped; }
        class DestroyEntry { public Object target; public double due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<CoroutineEntry> coroutines = new List<CoroutineEntry>();
        static readonly List<DestroyEntry> destroys = new List<DestroyEntry>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static int frameCount;

        // ---- host API ----

        /// <summary>Empties the scene and the assets and resets time, prefs, audio and the platform flags.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            frameCount = 0;
            Time.Reset();
            Resources.Clear();
            PlayerPrefs.Clear();
            AudioListener.volume = 1f;
            InternetReachable = true;
            LoadedLevel = null;
            QuitRequested = false;
        }

        /// <summary>An asset root: not in the scene, so no life cycle and not found by Find*.</summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in objects)
                    if (go.InScene) list.Add(go);
                return list;
            }
        }

        public static GameObject FindActive(string name)
        {
            foreach (GameObject go in objects)
                if (go.m_Name == name && go.InScene && go.activeInHierarchy) return go;
            return null;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / 0.05 - 1e-4);
            for (int i = 0; i < frames; i++) Frame(0.05f);
        }

        /// <summary>One frame: Start, Update, due invokes, coroutines, audio, then the destroys.</summary>
        public static void Frame(float seconds = 0.05f)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.Live)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && mb.onEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // Only Start and Update are sent by this loop. Unity also calls FixedUpdate,
            // LateUpdate and OnGUI, so those methods in scripts never run here.
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "Update");

            RunInvokes();
            RunCoroutines();
            foreach (GameObject go in objects.ToArray())
                if (go.InScene)
                    foreach (Component c in go.components)
                        if (c is AudioSource) ((AudioSource)c).Tick(seconds);
            RunDestroys();
        }

        // ---- life cycle ----

        internal static void LiveChanged(GameObject go, bool was)
        {
            bool now = go.Live;
            if (was && !now) Deactivate(go);
            else if (!was && now) Activate(go);
        }

        /// <summary>The object has just become live: Awake and OnEnable on it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.Live) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && !mb.destroyed) Wake(mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.m_GameObject.Live) Activate(t.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                StopCoroutines(mb);
                Disable(mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                Deactivate(t.m_GameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.m_GameObject.Live)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || (object)mb.m_GameObject == null || !mb.m_GameObject.Live) return;
            if (mb.enabled) Wake(mb);
            else Disable(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }

        // ---- messages ----

        /// <summary>A parameterless method of that name, any visibility, most-derived first (cached).</summary>
        static MethodInfo FindMessage(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (messages.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyMethod))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == 0) { found = m; break; }
            messages[key] = found;
            return found;
        }

        /// <summary>Calls a message sent by the engine; an exception is printed, as Unity logs it, and the frame goes on.</summary>
        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        static void LogException(Exception e) { Console.Out.WriteLine(e.ToString()); }

        /// <summary>SendMessage: every script of an active object, enabled or not; Upwards also the parents.
        /// Exceptions thrown by the receiver reach the sender.</summary>
        internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool upwards)
        {
            bool found = false;
            for (GameObject g = go; (object)g != null; g = upwards && (object)g.transform.m_Parent != null ? g.transform.m_Parent.m_GameObject : null)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.destroyed && Deliver(mb, name, value)) found = true;
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Console.Out.WriteLine("SendMessage " + name + " has no receiver!");
        }

        static bool Deliver(MonoBehaviour mb, string name, object value)
        {
            MethodInfo zero = null, one = null;
            for (Type t = mb.GetType(); t != null && zero == null && one == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyMethod))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) zero = m;
                    else if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            MethodInfo pick = value != null ? (one ?? zero) : (zero ?? one);
            if (pick == null) return false;
            object[] args = null;
            if (pick.GetParameters().Length == 1)
            {
                Type p = pick.GetParameters()[0].ParameterType;
                args = new object[] { value == null && p.IsValueType ? Activator.CreateInstance(p) : value };
            }
            try
            {
                pick.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (FindMessage(mb.GetType(), method) == null)
            {
                Console.Out.WriteLine("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (ReferenceEquals(e.target, mb) && (method == null || e.method == method)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }

        /// <summary>Due invokes in order of due time; a repeating one runs at most once a frame.</summary>
        static void RunInvokes()
        {
            List<InvokeEntry> due = invokes.FindAll(e => e.due <= Time.now + 1e-5);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.target.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.rate >= 0f) e.due += Math.Max(e.rate, 1e-4f);
                else e.cancelled = true;
                Call(e.target, e.method);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Console.Out.WriteLine("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            CoroutineEntry entry = new CoroutineEntry { owner = mb, routine = routine, frame = frameCount };
            coroutines.Add(entry);
            Step(entry);
            // Unlike Unity's handle, this Coroutine is tied to no entry. Yielding it does not wait
            // for the routine, and it cannot pick out this routine to stop it.
            return new Coroutine();
        }

        static void Step(CoroutineEntry entry)
        {
            bool more;
            try
            {
                more = entry.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || entry.stopped)
            {
                entry.stopped = true;
                coroutines.Remove(entry);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (CoroutineEntry e in coroutines)
                if (ReferenceEquals(e.owner, mb)) e.stopped = true;
            coroutines.RemoveAll(e => e.stopped);
        }

        /// <summary>Each coroutine started before this frame resumes once (whatever it yielded).</summary>
        static void RunCoroutines()
        {
            foreach (CoroutineEntry e in coroutines.ToArray())
            {
                // Unity resumes a coroutine according to what it yielded, such as WaitForSeconds,
                // WaitForEndOfFrame or another coroutine. Here the yielded value is ignored, so
                // yield return new WaitForSeconds(5) resumes on the next frame, one 0.05 second
                // step later.
                if (e.stopped || e.frame >= frameCount) continue;
                if (e.owner.destroyed || !e.owner.m_GameObject.Live)
                {
                    e.stopped = true;
                    coroutines.Remove(e);
                    continue;
                }
                Step(e);
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            destroys.Add(new DestroyEntry { target = obj, due = t > 0f ? Time.now + t : double.NegativeInfinity });
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<DestroyEntry> due = destroys.FindAll(d => d.due <= Time.now + 1e-5);
                if (due.Count == 0) return;
                foreach (DestroyEntry d in due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }

        /// <summary>OnDisable, then OnDestroy for scripts that were awake; the object then equals null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                if (go.Live) Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.m_Parent;
                if ((object)p != null) RemoveRef(p.children, go.transform);
                return;
            }
            Component c = obj as Component;
            if ((object)c == null)
            {
                obj.destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Console.Out.WriteLine("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                StopCoroutines(mb);
                Disable(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if ((object)c.m_GameObject != null) RemoveRef(c.m_GameObject.components, c);
            c.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.m_GameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            RemoveRef(objects, go);
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }
}
