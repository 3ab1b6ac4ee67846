// Stand-in for the Unity engine (not Unity): objects, game objects, components and behaviours, with
// only the members the game's scripts call. Engine.cs runs them the way Unity documents it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        //false for null and for destroyed objects
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        //takes effect at the end of the frame
        public static void Destroy(Object obj) { Engine.destroys.Add(obj); }

        public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject> gives an empty array
            // here, while Unity returns the active game objects.
            return Engine.Components().OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Scene scene { get; internal set; }
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        //joins the scene being created, or the active one
        public GameObject(string name)
        {
            this.name = name;
            scene = Engine.building ?? SceneManager.GetActiveScene();
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        //finds active objects only
        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        //on an active object outside a scene load Awake and OnEnable run at once
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && Engine.building != scene && activeInHierarchy)
                b.Activate();
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.building == scene) return;
            foreach (var g in Tree().ToList())
                if (g.activeInHierarchy != before.Contains(g))
                    foreach (var b in g.components.OfType<Behaviour>().ToList())
                        if (value) b.Activate(); else b.Deactivate();
        }

        //calls the method on every behaviour of the object, with or without the argument
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToList())
                Engine.Send(c, methodName, value);
        }

        //this object and its children, depth first
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        //one fixed step of physics, for bodies
        internal virtual void Simulate(float dt) { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (on) Engine.Send(this, "OnEnable");
        }

        internal void Deactivate()
        {
            Engine.StopCoroutines(this, c => true);
            if (on && awoken) Engine.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        //runs to the first yield at once
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }

        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position is a plain world position: moving a parent does not move its children, unlike
        /// Unity, and localScale affects nothing.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        /// <summary>
        /// Adds the angles to each axis as plain numbers, without the rotation composition Unity's
        /// Rotate applies.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        //what it waits for, since when (scaled time) and from which frame
        internal object wait;
        internal float since;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
