// Stand-in for the Unity engine: the player loop (frames, MonoBehaviour messages, coroutines, Invoke, end-of-frame destroys)
// and EnginePlayer, the API through which the host and the tests drive it (frames, clicks, keys, printing the screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EnginePlayer
    {
        /// <summary>
        /// Every frame here advances time by the same 20 ms, whereas Unity's frame time follows the
        /// real frame rate.
        /// </summary>
        public const int FrameMilliseconds = 20;

        public static bool Quitting { get; internal set; }

        public static void Frame()
        {
            Input.BeginFrame();
            Time.Advance(FrameMilliseconds / 1000.0);
            Engine.RunFrame();
            Input.EndFrame();
        }

        public static void Wait(int ms)
        {
            for (int i = 0, n = (ms + FrameMilliseconds - 1) / FrameMilliseconds; i < n && !Quitting; i++) Frame();
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            GameObject current = null;
            foreach (var segment in path.Split('/'))
            {
                string name = segment;
                int k = 0, open = segment.LastIndexOf('[');
                if (open > 0 && segment.EndsWith("]") && int.TryParse(segment.Substring(open + 1, segment.Length - open - 2), out k))
                    name = segment.Substring(0, open);
                var candidates = current == null ? Roots().SelectMany(r => Walk(r, true)) : Walk(current, false);
                current = candidates.Where(g => g.name == name).Skip(k).FirstOrDefault();
                if (current == null) return null;
            }
            return current;
        }

        public static string Click(string path)
        {
            var go = Find(path);
            if (go == null) return "not found: " + path;
            var button = go.GetComponent<Button>();
            if (button == null) return "not a button";
            if (!button.Usable) return "not interactable";
            Engine.Guard(() => button.onClick.Invoke());
            return null;
        }

        public static string Toggle(string path, bool on)
        {
            var go = Find(path);
            if (go == null) return "not found: " + path;
            var toggle = go.GetComponent<UI.Toggle>();
            if (toggle == null) return "not a toggle";
            if (!toggle.Usable) return "not interactable";
            Engine.Guard(() => toggle.isOn = on);
            return null;
        }

        public static string Slide(string path, float value)
        {
            var go = Find(path);
            if (go == null) return "not found: " + path;
            var slider = go.GetComponent<Slider>();
            if (slider == null) return "not a slider";
            if (!slider.Usable) return "not interactable";
            Engine.Guard(() => slider.value = value);
            return null;
        }

        public static void Key(string keyName)
        {
            if (Enum.TryParse(keyName, true, out KeyCode key)) Input.Press(key);
            else Console.Error.WriteLine("unknown key: " + keyName);
        }

        public static string Show(string path = null)
        {
            var sb = new StringBuilder();
            if (path == null) foreach (var root in Roots()) Write(sb, root, 0);
            else
            {
                var go = Find(path);
                if (go == null) return "not found: " + path + "\n";
                Write(sb, go, 0);
            }
            return sb.ToString();
        }

        static bool Visible(GameObject g) => !g.destroyed && g.active && g.hideFlags == HideFlags.None;

        static IEnumerable<GameObject> Roots() => Engine.objects.Where(g => Visible(g) && g.transform.parentTransform == null).ToList();

        // Depth-first over the active, visible objects below go (and go itself when self).
        static IEnumerable<GameObject> Walk(GameObject go, bool self)
        {
            if (self) yield return go;
            foreach (var child in go.transform.children.ToArray())
                if (Visible(child.gameObject))
                    foreach (var g in Walk(child.gameObject, true)) yield return g;
        }

        static void Write(StringBuilder sb, GameObject go, int depth)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (var c in go.components)
            {
                var state = c.ShowState();
                if (state != null) sb.Append(' ').Append(state);
            }
            sb.Append('\n');
            foreach (var child in go.transform.children)
                if (Visible(child.gameObject)) Write(sb, child.gameObject, depth + 1);
        }
    }

    // The scene and the player loop behind EnginePlayer.
    internal static class Engine
    {
        /// <summary>
        /// Only these seven messages are ever sent here; others Unity sends, such as FixedUpdate,
        /// OnGUI or OnApplicationPause, are never called.
        /// </summary>
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double at, rate;
            public bool dead;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();          // scene objects, creation order
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        const double Epsilon = 1e-6;

        internal static string Num(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }

        // A parameterless method of that name at any access level, on the most derived type that declares one.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methodCache[(type, name)] = m;
        }

        internal static Messages MessagesOf(Type type)
        {
            if (messageCache.TryGetValue(type, out var m)) return m;
            return messageCache[type] = new Messages
            {
                Awake = FindMethod(type, "Awake"), OnEnable = FindMethod(type, "OnEnable"), OnDisable = FindMethod(type, "OnDisable"),
                Start = FindMethod(type, "Start"), Update = FindMethod(type, "Update"), LateUpdate = FindMethod(type, "LateUpdate"),
                OnDestroy = FindMethod(type, "OnDestroy")
            };
        }

        /// <summary>
        /// An exception thrown by a message goes to standard error rather than Unity's console, and
        /// the loop goes on with the next behaviour as in Unity.
        /// </summary>
        static object Call(MonoBehaviour b, MethodInfo m)
        {
            if (m == null) return null;
            try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Console.Error.WriteLine(e); return null; }
        }

        internal static void Register(GameObject go)
        {
            go.asset = false;
            objects.Add(go);
            foreach (var c in go.components) if (c is MonoBehaviour b) behaviours.Add(b);
        }

        internal static Component Create(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour b && !go.asset) behaviours.Add(b);
            return c;
        }

        // Brings the behaviours of go and its subtree in line with their active/enabled state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject go)
        {
            if (go.asset || go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b) RefreshBehaviour(b);
            foreach (var child in go.transform.children.ToArray()) if (child.gameObject.active) Refresh(child.gameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            if (b.destroyed || b.go.asset) return;
            bool active = b.go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, b.messages.Awake);
                active = b.go.activeInHierarchy;
            }
            bool on = active && !b.destroyed && b.enabled;
            if (on && !b.onEnabled) { b.onEnabled = true; Call(b, b.messages.OnEnable); }
            else if (!on && b.onEnabled) { b.onEnabled = false; Call(b, b.messages.OnDisable); }
            if (!active) foreach (var c in b.routines.ToArray()) Finish(c);
        }

        /// <summary>
        /// The frame has no physics or rendering steps, unlike Unity's player loop; only Start,
        /// Update, invokes, coroutines, LateUpdate and end-of-frame destroys run, in that order.
        /// </summary>
        internal static void RunFrame()
        {
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.onEnabled && !b.destroyed)
                {
                    b.started = true;
                    if (Call(b, b.messages.Start) is IEnumerator routine) b.StartCoroutine(routine);
                }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.onEnabled && !b.destroyed && b.messages.Update != null) Call(b, b.messages.Update);
            RunInvokes();
            RunCoroutines();
            foreach (var b in behaviours.ToArray())
                if (b.started && b.onEnabled && !b.destroyed && b.messages.LateUpdate != null) Call(b, b.messages.LateUpdate);
            RunDestroys();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            owner.routines.Add(c);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
                c.wait = c.routine.Current;
                if (c.wait is WaitForSeconds w) c.until = Time.timeAsDouble + w.seconds;
                else if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                Finish(c);
            }
        }

        /// <summary>
        /// Any other yielded value resumes on the next frame; in Unity, WaitForEndOfFrame and
        /// WaitForFixedUpdate resume at other points of the frame.
        /// </summary>
        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.timeAsDouble + Epsilon >= c.until;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void Finish(Coroutine c)
        {
            c.done = true;
            c.owner.routines.Remove(c);
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) Finish(c);
                else if (c.frame != Time.frameCount && Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Invoke and InvokeRepeating, on scaled time
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.timeAsDouble + Math.Max(0f, time), rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (var e in invokes) if (e.owner == owner && (method == null || e.method == method)) e.dead = true;
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.Where(e => !e.dead && e.at <= Time.timeAsDouble + Epsilon).OrderBy(e => e.at).ToList())
            {
                if (e.dead) continue;
                if (e.owner.destroyed) { e.dead = true; continue; }
                if (e.rate > 0) e.at += e.rate;
                else e.dead = true;
                var m = FindMethod(e.owner.GetType(), e.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, m);
            }
            invokes.RemoveAll(e => e.dead || e.owner.destroyed);
        }

        // Destroy: at the end of the frame
        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.destroyed) destroys.Add(obj);
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 10 && destroys.Count > 0; round++)
            {
                var due = destroys.ToList();
                destroys.Clear();
                foreach (var d in due) DestroyNow(d);
            }
        }

        static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyTree(go); break;
                case Transform _: Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); break;
                case Component c:
                    if (c is MonoBehaviour b) { Disable(b); if (b.awoken) Call(b, b.messages.OnDestroy); }
                    c.go.components.Remove(c);
                    Kill(c);
                    break;
                default: obj.destroyed = true; break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) Disable(b);
            foreach (var g in all) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, b.messages.OnDestroy);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) Kill(c);
            }
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, all);
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Call(b, b.messages.OnDisable);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) foreach (var r in b.routines.ToArray()) Finish(r);
        }
    }
}
