// Stand-in for the Unity engine's player loop (not Unity's API): the host's part, the example and the
// tests, gives the build list, launches, runs frames, sets the touches and delivers collisions and
// triggers. Frames follow Unity's order: Start, FixedUpdate and physics, Update, coroutines, end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MoreMountains.NiceVibrations;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        //scene names by build index, each with the code that creates its objects
        public static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Action> loads = new List<Action>();
        internal static Scene building;
        internal static readonly Scene kept = new Scene("DontDestroyOnLoad", -1);
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const float FrameTime = 1f / 60;
        static int frame;
        static float fixedTime;

        //fresh engine state: every object destroyed, an empty untitled scene, no build list
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            destroys.Clear();
            loads.Clear();
            routines.Clear();
            BuildList.Clear();
            SceneManager.Reset();
            Input.touches.Clear();
            frame = 0;
            fixedTime = Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            AudioListener.pause = false;
            MMVibrationManager.given.Clear();
            Advertisement.Reset();
            NativeShare.last = null;
        }

        //the engine starts: scene 0 of the build list is loaded
        public static void Launch()
        {
            SceneManager.LoadScene(0);
            Flush();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Step();
        }

        public static void Run(float seconds) { Frame((int)Math.Round(seconds / FrameTime)); }

        //touches from the next frame on; Began and Moved turn Stationary after a frame, Ended ones go
        public static void SetTouches(TouchPhase phase, params Vector2[] positions)
        {
            Input.touches.Clear();
            foreach (var p in positions) Input.touches.Add(new Touch { position = p, phase = phase });
        }

        //what the physics engine would send both objects: OnCollisionEnter2D, OnTriggerExit2D, ...
        public static void Contact(string message, GameObject a, GameObject b, Vector2 relativeVelocity = default(Vector2))
        {
            // The contact point is the midpoint of the two objects' positions, not a point on
            // their colliders as in Unity.
            var point = ((Vector2)a.transform.position + (Vector2)b.transform.position) * 0.5f;
            bool collision = message.StartsWith("OnCollision");
            a.SendMessage(message, collision ? new Collision2D(b, relativeVelocity, point) : (object)b.GetComponent<Collider2D>());
            b.SendMessage(message, collision ? new Collision2D(a, relativeVelocity * -1, point) : (object)a.GetComponent<Collider2D>());
        }

        static void Step()
        {
            frame++;
            // Every frame lasts 1/60 s before time scaling, unlike Unity, where a frame's length
            // follows the real time it takes.
            float dt = Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += dt;
            foreach (var b in Behaviours())
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                foreach (var c in Components()) c.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Call("Update");
            Resume(c => !(c.wait is WaitForEndOfFrame) && c.frame < frame
                && (!(c.wait is WaitForSeconds w) || Time.time + 1e-5f >= c.since + w.seconds));
            Resume(c => c.wait is WaitForEndOfFrame);
            Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < Input.touches.Count; i++)
                Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Stationary };
            Flush();
        }

        static void Call(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        //end of frame: destroys, then scene loads (with the destroys asked for while loading)
        static void Flush()
        {
            DestroyPending();
            while (loads.Count > 0)
            {
                var load = loads[0];
                loads.RemoveAt(0);
                load();
                DestroyPending();
            }
        }

        static void DestroyPending()
        {
            while (destroys.Count > 0)
            {
                var o = destroys[0];
                destroys.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                // Only OnDestroy is sent here; Unity first sends OnDisable to an enabled behaviour
                // on an active object that is destroyed.
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                routines.RemoveAll(r => ReferenceEquals(r.owner, c));
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        //creates a scene of the build list: Awake and OnEnable run once all its objects exist
        internal static void Build(Scene scene)
        {
            building = scene;
            try { BuildList[scene.buildIndex].build(); }
            finally { building = null; }
            foreach (var go in objects.Where(g => g.scene == scene).ToList())
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                    if (go.activeInHierarchy && !b.awoken) b.Activate();
        }

        internal static void Keep(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Any object's subtree is moved to the kept scene here, while Unity applies
            // DontDestroyOnLoad only to root objects and warns for others.
            foreach (var g in go.Tree()) g.scene = kept;
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g && g.activeInHierarchy).ToList(); }

        //the components of the active objects
        internal static List<Component> Components() { return Live().SelectMany(g => g.components).ToList(); }

        static List<Behaviour> Behaviours() { return Components().OfType<Behaviour>().ToList(); }

        //calls a message on a MonoBehaviour, private or public, with or without its argument
        internal static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour) || !c) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
            if (m == null) return;
            // A message method that returns IEnumerator is only invoked, so its body never runs;
            // Unity runs a Start that returns IEnumerator as a coroutine.
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Behaviour owner, Func<Coroutine, bool> which)
        {
            routines.RemoveAll(c => ReferenceEquals(c.owner, owner) && which(c));
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in routines.ToList())
                if (routines.Contains(c) && due(c)) Advance(c);
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); }
            if (!more) routines.Remove(c);
            c.wait = more ? c.routine.Current : null;
            c.since = Time.time;
            c.frame = frame;
        }
    }
}
