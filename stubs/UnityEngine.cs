/*
 * Stand-in for the Unity engine: objects, components, messages, coroutines and the frame loop.
 * It is not the engine; it does what the game's scripts rely on, and Engine.Frame runs one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>Copies the whole hierarchy; fields that point inside it point at the copy's counterparts.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(original, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // All instance fields, private and public, are copied here, where Unity's
                        // Instantiate carries over only serialized fields.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            f.SetValue(pair.Value, Remap(f.GetValue(from), map));
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy)
            {
                copy.Notify(true);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Events.UnityEvent e)
            {
                return e.Copy();
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; a Component passed here is ignored, unlike Unity, which
            // removes that component.
            if (obj is GameObject go)
            {
                Engine.destroyed.Add(go);
            }
        }

        /// <summary>
        /// Empty here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public bool activeSelf { get; private set; } = true;

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            Attach(new RectTransform());
            Engine.roots.Add(transform);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Notify(value);
            }
        }

        internal void Notify(bool active)
        {
            foreach (Component c in components.ToList())
            {
                if (active)
                {
                    Engine.Enable(c);
                }
                else
                {
                    Engine.Disable(c);
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Notify(active);
                }
            }
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Attach(Activator.CreateInstance<T>());
            if (c is TextMesh)
            {
                AddComponent<MeshRenderer>();
            }
            if (activeInHierarchy)
            {
                Engine.Enable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>This object first, then its children depth first, skipping inactive ones.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            foreach (Component c in original.components)
            {
                map[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            RectTransform from = (RectTransform)original.transform, to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localEulerAngles = from.localEulerAngles;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.sizeDelta = from.sizeDelta;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        internal bool started;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // Returns the local position and ignores parents, where Unity's position is in world
            // space.
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(value.x, value.y, (value.z % 360 + 360) % 360); }
        }

        public Vector3 eulerAngles
        {
            // The same as the local angles here; Unity's eulerAngles give the world rotation.
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Keeps the local position, whereas Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            (parent == null ? Engine.roots : parent.children).Remove(this);
            parent = p;
            (parent == null ? Engine.roots : parent.children).Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = parent == null ? Engine.roots : parent.children;
            siblings.Remove(this);
            siblings.Insert(index, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0, 0);
        public Vector2 anchorMax = new Vector2(1, 1);
        public Vector2 sizeDelta;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        object wait;
        int frame;
        float until;

        internal bool Ready(bool endOfFrame)
        {
            if (done || endOfFrame != wait is WaitForEndOfFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= until;
            }
            return wait is Coroutine c ? c.done : Engine.frameCount > frame;
        }

        internal void Step()
        {
            try
            {
                done |= !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                done = true;
            }
            if (done)
            {
                return;
            }
            wait = routine.Current is IEnumerator nested ? owner.StartCoroutine(nested) : routine.Current;
            frame = Engine.frameCount;
            until = Time.time + (wait is WaitForSeconds w ? w.seconds : 0);
        }
    }

    /// <summary>
    /// The stand-in's frame loop: each Frame moves Time.time on by Step, runs pending Starts,
    /// Updates, coroutines, the end of the frame and the destroys.
    /// </summary>
    public static class Engine
    {
        public const float Step = 1f / 16;
        internal static int frameCount;
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Action> later = new List<Action>();

        public static IEnumerable<GameObject> Roots
        {
            get { return roots.Select(t => t.gameObject); }
        }

        /// <summary>Forgets every object and the time, as a new start of the program does.</summary>
        public static void Reset()
        {
            frameCount = 0;
            Time.time = 0;
            roots.Clear();
            components.Clear();
            coroutines.Clear();
            destroyed.Clear();
            later.Clear();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time = frameCount * Step;
            foreach (Action a in later.ToList())
            {
                later.Remove(a);
                a();
            }
            foreach (Component c in Live().Where(c => !c.started).ToList())
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (Component c in Live().Where(c => c.started).ToList())
            {
                Send(c, "Update");
            }
            foreach (Coroutine c in coroutines.ToList().Where(c => c.Ready(false)))
            {
                c.Step();
            }
            foreach (Coroutine c in coroutines.ToList().Where(c => c.Ready(true)))
            {
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject go in destroyed.ToList())
            {
                go.SetActive(false);
                go.destroyed = true;
                go.transform.SetParent(null);
                roots.Remove(go.transform);
                Forget(go.transform);
            }
            destroyed.Clear();
        }

        // A destroyed object's components and its children's leave the registry with it.
        static void Forget(Transform t)
        {
            components.RemoveAll(c => c.gameObject == t.gameObject);
            t.children.ForEach(Forget);
        }

        static IEnumerable<Component> Live()
        {
            return components.Where(c => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled));
        }

        internal static void Enable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            Send(c, "OnEnable");
        }

        internal static void Disable(Component c)
        {
            Send(c, "OnDisable");
            Stop(c);
        }

        internal static void Stop(Component owner)
        {
            coroutines.ForEach(c => c.done |= c.owner == owner);
        }

        static void Send(Component c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard error here instead of Unity's console.
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
