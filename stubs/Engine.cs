// Stand-in for the Unity engine, not the engine itself: objects, components, the frame step,
// coroutines and 2D physics, only as far as the game's scripts and their host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with its components and their public or [SerializeField] fields;
        /// references to the original or its components point at the copy's own.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies only this object's own components, giving a copy with no parent and no
            // children. Unity instead clones the whole hierarchy under the original.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            List<Component> from = original.components, to = copy.components;
            foreach (var c in from.Skip(1))
                copy.Add((Component)Activator.CreateInstance(c.GetType()));
            for (int i = 1; i < from.Count; i++)
                for (var t = from[i].GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
                            continue;
                        object v = f.GetValue(from[i]);
                        if (ReferenceEquals(v, original))
                            v = copy;
                        else if (v is Component c && c.gameObject == original)
                            v = to[from.IndexOf(c)];
                        f.SetValue(to[i], v);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
                foreach (var b in to.OfType<MonoBehaviour>())
                    b.Wake();
            return copy;
        }

        /// <summary>
        /// Takes a GameObject out at the end of the frame, or t seconds on; the earliest time wins.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here, because any other Object fails this cast.
            // Unity's Destroy also accepts a component or an asset.
            var go = (GameObject)obj;
            go.destroyAt = Math.Min(go.destroyAt, Time.time + t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal float destroyAt = float.PositiveInfinity;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// A tag that no object carries gives null here, while Unity throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

        public static void print(object message) { Console.WriteLine(message); }

        internal void Wake()
        {
            if (awoken)
                return;
            awoken = true;
            Call("Awake");
        }

        internal void Call(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>
    /// A 2D transform: a position and an angle about z, both relative to the parent.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// Assigning this field keeps the local position and angle, so the world position moves
        /// with the new parent. Unity's parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        Vector3 local;
        float angle;

        float worldAngle => parent == null ? angle : parent.worldAngle + angle;

        public Vector3 position
        {
            get => parent == null ? local : parent.position + Turn(local, parent.worldAngle);
            set => local = parent == null ? value : Turn(value - parent.position, -parent.worldAngle);
        }

        public Quaternion rotation
        {
            get => Quaternion.AngleAxis(worldAngle, Vector3.forward);
            set => angle = value.angle - (parent == null ? 0f : parent.worldAngle);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0f, 0f, (worldAngle % 360f + 360f) % 360f);
            set => rotation = Quaternion.AngleAxis(value.z, Vector3.forward);
        }

        public void Translate(Vector3 translation) { position = position + Turn(translation, worldAngle); }

        public void Rotate(Vector3 eulers) { angle += eulers.z; }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0, cos = Math.Cos(r), sin = Math.Sin(r);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: scene builders, the frame step and a reset for a new run.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static IReadOnlyList<GameObject> sceneObjects => objects;

        /// <summary>A GameObject that is not in the scene: only its clones run.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        public static void Reset()
        {
            PlayerPrefs.ints.Clear();
            Time.time = 0f;
            Input.mouseButton = Input.mouseButtonUp = false;
            Input.mouseY = 0f;
            Input.touches.Clear();
            Load(null);
        }

        /// <summary>Removes every scene object and has the scene's builder make the new ones.</summary>
        public static void Load(int? scene)
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            pendingScene = null;
            if (scene is int n)
                scenes[n]();
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var live = Active<MonoBehaviour>();
            foreach (var b in live)
                b.Wake();
            Physics(dt);
            foreach (var b in live.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live.Where(b => b.gameObject.activeInHierarchy))
                b.Call("Update");
            foreach (var c in coroutines.ToList())
                if (c.at <= Time.time && coroutines.Remove(c))
                    Resume(c.owner, c.routine);

            var gone = objects.Where(Due).ToList();
            objects.RemoveAll(gone.Contains);
            coroutines.RemoveAll(c => gone.Contains(c.owner.gameObject));
            touching.RemoveWhere(p => gone.Contains(p.Item1.gameObject) || gone.Contains(p.Item2.gameObject));
            if (pendingScene != null)
                Load(pendingScene);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f)));
        }

        static bool Due(GameObject o) => o.destroyAt <= Time.time || (o.transform.parent != null && Due(o.transform.parent.gameObject));

        static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>
        /// Gravity and velocity move each Rigidbody2D; box colliders that first overlap, one of
        /// them with a Rigidbody2D, send OnCollisionEnter2D to every behaviour on both objects.
        /// </summary>
        static void Physics(float dt)
        {
            // Bodies are only moved, never pushed apart or turned, and box overlap ignores
            // rotation. Unity's 2D physics resolves contacts and turns colliders with their
            // objects.
            foreach (var body in Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * dt;
                body.transform.position = body.transform.position + (Vector3)body.velocity * dt;
            }
            var boxes = Active<BoxCollider2D>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    bool hit = Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null);
                    if (!hit)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        Collide(a.gameObject, b.gameObject);
                        Collide(b.gameObject, a.gameObject);
                    }
                }
        }

        static void Collide(GameObject to, GameObject other)
        {
            var collision = new Collision2D { gameObject = other };
            foreach (var b in to.components.OfType<MonoBehaviour>().ToList())
                b.Call("OnCollisionEnter2D", collision);
        }
    }
}
