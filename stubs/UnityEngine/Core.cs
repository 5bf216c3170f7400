// A plain stand-in for the Unity engine: objects, components, messages, coroutines and the host's
// part (scene loading, frames, mouse input) that Unity's player does. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// Only a null reference converts to false here, and == is not overloaded; in Unity a
        /// destroyed object also tests false and equals null.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Copy(original, parent);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            // Every copied child also gets "(Clone)" added to its name, unlike Unity, which adds
            // it only to the root of the copy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.sizeDelta = original.transform.sizeDelta;
            foreach (Component c in original.components.Skip(1))
            {
                // MemberwiseClone copies fields shallowly, so references to objects inside the
                // original still point there, unlike Unity, which remaps references within the
                // copied hierarchy to the copy.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is Behaviour b) b.awoken = b.started = b.live = false;
                copy.components.Add(k);
            }
            copy.transform.Attach(parent);
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Only destroyed GameObjects are removed at the end of Frame; destroying a Component does
        /// nothing here, unlike Unity, which removes the component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            Engine.objects.Add(this);
        }

        public RectTransform transform => (RectTransform)components[0];
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object is inactive, unlike
            // Unity's default, which returns components only from active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                if (child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.Changed(this, was);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started, live;
        public bool isActiveAndEnabled => enabled && live && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine { owner = this, routine = routine });

        public Coroutine StartCoroutine(string methodName) =>
            Engine.Start(new Coroutine { owner = this, name = methodName, routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null) });

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(c => c.owner == this && c.name == methodName);

        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double until;
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        /// <summary>
        /// Adds parent offsets only, ignoring rotation and scale, unlike Unity, whose position
        /// applies the parent's full transform.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            Attach(newParent);
            position = world;
            Engine.Changed(gameObject, was);
        }

        public void Translate(Vector3 translation) => localPosition += translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        internal bool Holds(Vector2 p) => Math.Abs(p.x - position.x) <= sizeDelta.x / 2 && Math.Abs(p.y - position.y) <= sizeDelta.y / 2;
    }

    /// <summary>
    /// The host's part: loads a scene from the method that builds it, runs frames and takes mouse
    /// input, as Unity's player does.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static long frames;
        internal static double now => frames * (double)Time.deltaTime;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static List<(int button, bool down)> pointer = new List<(int, bool)>();
        static Button pressed;
        static bool loading;
        internal static string pendingScene;
        internal static string activeScene;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        /// <summary>Every object under the roots, parents first, in hierarchy order.</summary>
        public static IEnumerable<(GameObject obj, int depth)> Hierarchy(bool activeOnly)
        {
            var stack = new Stack<(GameObject, int)>(Roots.Reverse().Select(o => (o, 0)));
            while (stack.Count > 0)
            {
                var (o, depth) = stack.Pop();
                if (activeOnly && !o.activeInHierarchy) continue;
                yield return (o, depth);
                foreach (Transform child in o.transform.children.AsEnumerable().Reverse()) stack.Push((child.gameObject, depth + 1));
            }
        }

        public static void LoadScene(string name, Action build)
        {
            scenes[name] = build;
            objects.Clear();
            destroyed.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            pointer.Clear();
            pressed = null;
            pendingScene = null;
            EventSystem.current = null;
            activeScene = name;
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in Roots) if (root.activeSelf) Activate(root);
        }

        public static void MoveMouse(Vector2 position) => Input.mousePosition = position;

        public static void Press(int button) => pointer.Add((button, true));

        public static void Release(int button) => pointer.Add((button, false));

        /// <summary>Runs one frame of Time.deltaTime.</summary>
        public static void Frame()
        {
            if (pendingScene != null) LoadScene(pendingScene, scenes[pendingScene]);
            frames++;
            // FixedUpdate runs exactly once per frame here, while Unity runs it on a fixed
            // timestep, zero or more times a frame.
            Each("FixedUpdate");
            Physics();
            Pointer();
            Each("Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (!c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (routines.Contains(c) && now >= c.until - 0.000001 && !Step(c)) routines.Remove(c);
            }
            foreach (var i in invokes.Where(i => now >= i.at - 0.000001).ToList())
            {
                if (invokes.Remove(i) && !i.owner.gameObject.destroyed) Call(i.owner, Method(i.owner.GetType(), i.name));
            }
            foreach (GameObject g in destroyed.OfType<GameObject>().Where(g => !g.destroyed).ToList())
            {
                g.transform.Attach(null);
                Remove(g);
            }
            destroyed.Clear();
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Remove(child.gameObject);
        }

        internal static void Changed(GameObject go, bool was)
        {
            if (loading || was == go.activeInHierarchy) return;
            if (go.activeInHierarchy) Activate(go);
            else foreach (Behaviour b in Subtree(go).SelectMany(o => o.components.OfType<Behaviour>())) b.live = false;
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children) if (child.gameObject.activeSelf) list.AddRange(Subtree(child.gameObject));
            return list;
        }

        /// <summary>Awake the first time, then OnEnable, parents first, once all is marked active.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    if (!o.activeInHierarchy) break;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && !b.live && o.activeInHierarchy)
                    {
                        b.live = true;
                        Send(b, "OnEnable");
                    }
                }
            }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in objects.ToList().SelectMany(o => o.components.OfType<Behaviour>()).ToList())
            {
                if (!b.isActiveAndEnabled) continue;
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                Send(b, message);
            }
        }

        internal static MethodInfo Method(Type type, string name, params Type[] args)
        {
            if (methods.TryGetValue((type, name, args.Length), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return methods[(type, name, args.Length)] = found;
        }

        static void Send(Behaviour b, string message, Collider2D other = null)
        {
            if (other == null) Call(b, Method(b.GetType(), message));
            else Call(b, Method(b.GetType(), message, typeof(Collider2D)), other);
        }

        static object Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                return method?.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static Coroutine Start(Coroutine c)
        {
            if (Step(c)) routines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
            c.until = now + (c.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
            return true;
        }

        /// <summary>
        /// Bodies fall but colliders never block each other, and trigger enters need no
        /// Rigidbody2D, unlike Unity, which resolves solid contacts and sends trigger messages only
        /// when one side has a Rigidbody2D.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.simulated))
            {
                body.velocity += new Vector2(0, -9.81f) * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    Vector3 d = a.transform.position - b.transform.position;
                    Vector2 size = (a.transform.sizeDelta + b.transform.sizeDelta) / 2;
                    if (a != b && (a.isTrigger || b.isTrigger) && Math.Abs(d.x) < size.x && Math.Abs(d.y) < size.y) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(touching))
                foreach (Behaviour behaviour in a.gameObject.components.OfType<Behaviour>().ToList()) Send(behaviour, "OnTriggerEnter2D", b);
            touching = now;
        }

        static void Pointer()
        {
            Input.down = new bool[3];
            Input.up = new bool[3];
            foreach (var (button, down) in pointer)
            {
                (down ? Input.down : Input.up)[button] = true;
                var results = new List<RaycastResult>();
                EventSystem.Raycast(Input.mousePosition, results);
                GameObject top = results.Count > 0 ? results[0].gameObject : null;
                Button target = Nearest<Button>(top);
                if (down)
                {
                    var data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, button = (PointerEventData.InputButton)button };
                    Nearest<IPointerDownHandler>(top)?.OnPointerDown(data);
                    if (button == 0) pressed = target;
                }
                else if (button == 0 && target != null && target == pressed && target.interactable) target.onClick.Invoke();
            }
            pointer.Clear();
        }

        static T Nearest<T>(GameObject o) where T : class
        {
            for (Transform t = o?.transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return t.GetComponent<T>();
            return null;
        }
    }
}
