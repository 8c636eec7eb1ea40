// Stand-in for the Unity player loop, which can't run here: it loads a scene built in code, sends
// the scripts' messages by name, runs coroutines, the sphere-collider physics step and deferred
// destruction, and advances game time by one 0.02 s fixed step a frame. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading;

        public static int frameCount { get; private set; }
        public static bool quit { get; private set; }
        /// <summary>Exceptions the scripts threw; like Unity, the engine logs them and plays on.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Replaces the scene: what build creates gets Awake and OnEnable once it is all wired, as a loaded scene does.</summary>
        public static void LoadScene(Action build)
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            // Old objects are only flagged destroyed and their scripts get no OnDestroy, whereas
            // Unity sends OnDestroy to the scripts of a scene it unloads; DontDestroyOnLoad does
            // not spare any of them either.
            objects.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear(); Errors.Clear();
            frameCount = 0; Time.time = 0; quit = false;
            Input.Reset(); PlayerPrefs.Reload(); Advertisement.Reset();
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (var g in objects.ToList()) if (g.transform.parent == null && g.inScene && g.activeInHierarchy) Activate(g);
        }

        /// <summary>An object that lives outside the scene, as a prefab asset does, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { inScene = false };

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !quit; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time = frameCount * Time.fixedDeltaTime;
            StartPending();
            Broadcast("FixedUpdate");
            PhysicsStep();
            Resume(r => r.wait is WaitForFixedUpdate);
            StartPending();
            Broadcast("Update");
            Resume(r => r.wait is WaitForSeconds ? Time.time >= r.resumeAt - 1e-4f
                : r.wait is AsyncOperation op ? r.yieldFrame < frameCount && op.isDone : !(r.wait is YieldInstruction) && r.yieldFrame < frameCount);
            // No LateUpdate is broadcast, unlike Unity, which sends it after Update every frame.
            Resume(r => r.wait is WaitForEndOfFrame);
            foreach (var pair in doomed.Where(p => p.Value <= Time.time + 1e-4f).ToList())
            {
                doomed.Remove(pair.Key);
                DestroyNow(pair.Key);
            }
            Input.EndFrame();
        }

        public static void Quit()
        {
            if (quit) return;
            foreach (var m in Behaviours().Where(m => m.awoken)) Send(m, "OnApplicationQuit");
            quit = true;
        }

        /// <summary>Host: the components of type T on the scene's active objects.</summary>
        public static IEnumerable<T> Components<T>() => Live().SelectMany(g => g.components.OfType<T>());

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() => Components<MonoBehaviour>().ToList();

        static bool Running(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        static void StartPending()
        {
            foreach (var m in Behaviours().Where(m => m.awoken && !m.started))
                if (Running(m)) { m.started = true; Send(m, "Start"); }
        }

        static void Broadcast(string message)
        {
            foreach (var m in Behaviours().Where(m => m.started)) if (Running(m)) Send(m, message);
        }

        internal static void Activate(GameObject g)
        {
            if (loading || !g.inScene) return;
            foreach (var c in g.components.ToList()) Awaken(c);
            foreach (var child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (loading || !(c is MonoBehaviour m)) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name, argCount), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
            return messages[(type, name, argCount)] = found;
        }

        internal static void Send(MonoBehaviour m, string message, params object[] args)
        {
            var method = FindMessage(m.GetType(), message, args.Length);
            if (method == null) return;
            try { method.Invoke(m, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, m.GetType().Name + "." + message); }
        }

        static void Report(Exception e, string where)
        {
            string line = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
            Errors.Add(line);
            Console.WriteLine(line);
        }

        // ----------------------- coroutines ------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine(owner, routine);
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (routines.Contains(r) && ready(r)) Advance(r);
            }
        }

        static void Advance(Coroutine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, r.owner.GetType().Name + " coroutine"); break; }
                if (!more) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = top.Current;
                r.yieldFrame = frameCount;
                if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
            routines.Remove(r);
        }

        // ----------------------- objects ------------------------

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform))) map[c] = copy.AddComponent(c.GetType(), false);
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Copies what Unity serialises: public fields and those marked SerializeField.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var inCopy)) return inCopy;
            if (!(value is Array array) || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            float at = Time.time + delay;
            doomed[obj] = doomed.TryGetValue(obj, out var earlier) ? Math.Min(earlier, at) : at;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components)
                {
                    // OnDisable is never sent, here or anywhere in the stub, whereas Unity sends
                    // it before OnDestroy and whenever a script or its object is disabled.
                    if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                    c.destroyed = true;
                }
                objects.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform)) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // ----------------------- physics ------------------------

        static IEnumerable<SphereCollider> Colliders() => Components<SphereCollider>().Where(c => c.enabled).ToList();

        // Sweeps along z, so colliders far apart on it (bolts that flew on) are not paired.
        static void PhysicsStep()
        {
            // Pairs collide even when neither object has a Rigidbody, unlike Unity, which sends
            // collision and trigger messages only when at least one of the two has one.
            var all = Colliders().Select(c => (c, at: c.transform.position)).OrderBy(e => e.at.z - e.c.radius).ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length && all[j].at.z - all[j].c.radius <= all[i].at.z + all[i].c.radius; j++)
                {
                    var (a, b) = all[i].c.GetHashCode() < all[j].c.GetHashCode() ? (all[i].c, all[j].c) : (all[j].c, all[i].c);
                    if (Vector3.Distance(all[i].at, all[j].at) > a.radius + b.radius || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) { SendAll(a.gameObject, "OnTriggerEnter", b); SendAll(b.gameObject, "OnTriggerEnter", a); }
                    else { SendAll(a.gameObject, "OnCollisionEnter", new Collision(b)); SendAll(b.gameObject, "OnCollisionEnter", new Collision(a)); }
                }
            // Only the Enter messages are sent; Unity also sends the Stay and Exit messages, such
            // as OnTriggerExit, which this stub never does.
            contacts = touching;
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Send(m, message, arg);
        }

        internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            foreach (var c in Colliders())
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), off2 = toCentre.sqrMagnitude - along * along, r2 = c.radius * c.radius;
                if (toCentre.sqrMagnitude < r2 || along < 0 || off2 > r2) continue;
                float distance = along - (float)Math.Sqrt(r2 - off2);
                if (distance <= maxDistance && (hit.collider == null || distance < hit.distance))
                    hit = new RaycastHit { collider = c, distance = distance };
            }
            return hit.collider != null;
        }
    }
}
