// Stand-in for the Unity player loop: not Unity. Keeps the live objects, sends the messages Unity
// sends (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, triggers), runs
// Invoke timers, coroutines and animator events, and loads scenes. The public members here are
// stand-in only: the host program calls them to do what the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        sealed class Timer
        {
            public Component owner;
            public string tag;
            public double due;
            public bool scaled;
            public Action action;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static double fixedTime;
        static GameObject dragged;

        /// <summary>Every live object, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o).ToArray(); } }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Destroys every object, persistent ones too, and sets time, input and the scene back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in objects.SelectMany(o => o.components)) c.destroyed = true;
            objects.Clear(); timers.Clear(); coroutines.Clear(); toDestroy.Clear();
            Time.Reset();
            fixedTime = 0;
            dragged = null;
            Input.Reset();
            Physics2D.Reset();
            SceneManager.Reset();
        }

        /// <summary>Runs one frame of the given length, in Unity's order.</summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            Input.NextFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            // No cap on the catch-up: a 1 second frame runs 50 FixedUpdate and physics steps at
            // 0.02, where Unity stops advancing at Time.maximumDeltaTime and runs fewer.
            while (fixedTime + Time.fixedDeltaTime <= Time.timeDouble + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate", true);
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Drag();
            Send("Update", true);
            RunTimers();
            RunCoroutines();
            Send("LateUpdate", true);
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void ApplicationPause(bool paused) { Send("OnApplicationPause", false, paused); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();
        }

        static void Send(string message, bool startedOnly, object arg = null)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b && b.isActiveAndEnabled && (b.started || !startedOnly)) Call(b, message, arg);
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, private or public; an exception is logged as Unity does.</summary>
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        internal static void Activated(IEnumerable<GameObject> gos)
        {
            if (building) return;
            foreach (GameObject go in gos.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.activeInHierarchy) break;
                    Woken(c);
                }
        }

        static void Woken(Component c)
        {
            if (!c) return;
            Behaviour b = c as Behaviour;
            if (b == null) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b && b.enabledValue && b.gameObject.activeInHierarchy) EnabledChanged(b, true);
        }

        internal static void Deactivated(IEnumerable<GameObject> gos)
        {
            if (building) return;
            foreach (GameObject go in gos)
            {
                coroutines.RemoveAll(r => r.owner.gameObject == go);
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                    if (b.enabledValue && b.awoken) EnabledChanged(b, false);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (building || !b.awoken) return;
            if (b is Animator a) a.Switched(on);
            Call(b, on ? "OnEnable" : "OnDisable", null);
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (building || go.activeInHierarchy == wasActive) return;
            if (wasActive) Deactivated(Subtree(go).ToArray());
            else Activated(Subtree(go).Where(g => g.activeInHierarchy));
        }

        /// <summary>A component added at run time wakes at once, as in Unity.</summary>
        internal static void Added(Component c)
        {
            if (!building && c.gameObject.activeInHierarchy) Woken(c);
        }

        /// <summary>After a scene's builder: Awake and OnEnable, object by object in creation order.</summary>
        internal static void Built(int firstIndex)
        {
            building = false;
            Activated(objects.Skip(firstIndex).Where(o => o && o.activeInHierarchy));
        }

        internal static int Count { get { return objects.Count; } }

        internal static void DestroyLater(Object obj, float t)
        {
            if (t <= 0) toDestroy.Add(obj);
            else AddTimer(null, null, t, true, () => DestroyNow(obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                GameObject[] all = Subtree(go).ToArray();
                Deactivated(all.Where(g => g.activeInHierarchy).ToArray());
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabledValue && b.gameObject.activeInHierarchy) EnabledChanged(b, false);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
            timers.RemoveAll(x => x.owner != null && !x.owner);
            coroutines.RemoveAll(x => !x.owner);
        }

        /// <summary>Loads a scene now: every object not kept is destroyed, then the builder runs.</summary>
        internal static void Load(Action build)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parentValue == null && !o.persistent).ToArray()) DestroyNow(go);
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { Built(first); }
        }

        internal static void AddTimer(Component owner, string tag, float seconds, bool scaled, Action action)
        {
            timers.Add(new Timer { owner = owner, tag = tag, scaled = scaled, action = action, due = (scaled ? Time.timeDouble : Time.realtimeDouble) + seconds });
        }

        internal static void CancelTimers(Component owner, string tag)
        {
            timers.RemoveAll(x => x.owner == (object)owner && (tag == null || x.tag == tag));
        }

        internal static bool HasTimer(Component owner, string tag)
        {
            return timers.Any(x => x.owner == (object)owner && x.tag == tag);
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.OrderBy(x => x.due).ToArray())
            {
                if (!timers.Contains(t) || t.due > (t.scaled ? Time.timeDouble : Time.realtimeDouble) + 1e-6) continue;
                timers.Remove(t);
                if (t.owner == null || t.owner) t.action();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waiting = c.routine.Current;
            c.readyFrame = Time.frameCount + 1;
            if (c.waiting is WaitForSeconds w) c.due = Time.timeDouble + w.seconds;
            else if (c.waiting is WaitForSecondsRealtime r) c.due = Time.realtimeDouble + r.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || !c.owner) continue;
                // A yielded IEnumerator falls to the last case and is taken as a one-frame wait,
                // never stepped; Unity runs it as a nested coroutine and waits for it to finish.
                bool ready = c.waiting is WaitForSeconds ? Time.timeDouble + 1e-6 >= c.due
                    : c.waiting is WaitForSecondsRealtime ? Time.realtimeDouble + 1e-6 >= c.due
                    : c.waiting is Coroutine inner ? inner.done
                    : Time.frameCount >= c.readyFrame;
                if (ready) Step(c);
            }
        }

        /// <summary>
        /// Sends only OnMouseDrag, to the object whose collider was under the pointer at the press;
        /// Unity also sends OnMouseDown, OnMouseUp, OnMouseUpAsButton, OnMouseEnter, OnMouseOver
        /// and OnMouseExit.
        /// </summary>
        static void Drag()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Camera cam = Camera.main;
                dragged = null;
                if (cam)
                {
                    // The first collider found in creation order is taken, on every layer; Unity
                    // casts a ray from the camera, takes the nearest hit and skips the Ignore
                    // Raycast layer.
                    Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
                    if (hit) dragged = hit.gameObject;
                }
            }
            if (!Input.GetMouseButton(0)) dragged = null;
            if (dragged && dragged.activeInHierarchy)
                foreach (MonoBehaviour b in dragged.components.OfType<MonoBehaviour>().ToArray())
                    if (b.isActiveAndEnabled) Call(b, "OnMouseDrag", null);
        }

        /// <summary>Instantiate: the whole hierarchy with its components' serialized fields; references inside point at the clones.</summary>
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (parent == null || position == null) copy.transform.localPosition = source.transform.localPosition;
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            building = wasBuilding;
            if (!building) Activated(Subtree(copy).Where(g => g.activeInHierarchy));
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = copy.Add(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>
        /// Only generic lists get a new list; arrays and instances of serializable classes stay
        /// shared with the original, where Unity gives the clone its own copies. Any other public
        /// reference field, such as a dictionary, is shared too, though Unity does not serialize it
        /// and leaves the clone with its initializer value.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
