// Stand-in for the Unity engine, written from the game's calls: the host's side, which the example
// drives. It registers and loads scenes, runs frames (Start, FixedUpdate with a plain physics step,
// Update, coroutines, Invoke, end-of-frame destroys), clones objects and delivers pointer events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal interface ICopy
    {
        object Copy();
    }

    public static class Host
    {
        internal class Pending
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float time;
            public Pending(MonoBehaviour owner, string method, float time) { this.owner = owner; this.method = method; this.time = time; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float readyAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static bool endOfFrame;

        /// <summary>The scene that the last single load brought in.</summary>
        public static string Scene { get; private set; }
        public static int FrameCount { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Empties the world and the host's state; the registered scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            behaviours.Clear(); started.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); loads.Clear();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            AudioSource.Played.Clear();
            Time.timeScale = 1;
            Scene = null;
        }

        /// <summary>Takes a GameObject out of the world, as a prefab or asset that is not in any scene.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            objects.Remove(prefab);
            behaviours.RemoveAll(b => b.gameObject == prefab);
            foreach (Transform child in prefab.transform.children) Asset(child.gameObject);
            return prefab;
        }

        internal static void LoadScene(string name, LoadSceneMode mode)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            // The new scene is built at once, inside the calling code, whereas Unity's LoadScene
            // finishes the load on the next frame.
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in objects.ToList()) Kill(g);
                Scene = name;
            }
            build();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            var load = new AsyncOperation { scene = name };
            loads.Add(load);
            return load;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds / Time.fixedDeltaTime));

        /// <summary>Runs frames until the condition holds, at most maxFrames; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 2000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame()
        {
            FrameCount++;
            Time.time += Time.deltaTime;
            StartPending();
            // FixedUpdate runs exactly once per frame here, before one physics step and Update.
            // Unity may run it zero or several times per frame on its own fixed timestep.
            foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
            foreach (Rigidbody body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                body.Step(Time.fixedDeltaTime * Time.timeScale);
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            foreach (Routine r in routines.ToList()) if (!(r.wait is WaitForEndOfFrame) && Ready(r)) Resume(r);
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (p.owner != null) Call(p.owner, p.method);
            }
            foreach (AsyncOperation load in loads.ToList())
            {
                // Progress here counts fixed frames, going 0.3, 0.6 and 0.9, and the scene loads
                // on the fourth frame after the call. In Unity, progress follows the real loading
                // work.
                if (load.progress < 0.9f) { load.progress = Math.Min(0.9f, load.progress + 0.3f); continue; }
                loads.Remove(load);
                LoadScene(load.scene, LoadSceneMode.Single);
                load.progress = 1f;
                load.isDone = true;
            }
            endOfFrame = true;
            foreach (Routine r in routines.ToList()) if (r.wait is WaitForEndOfFrame && FrameCount >= r.frame) Resume(r);
            endOfFrame = false;
            foreach (Object o in destroys.ToList()) Kill(o);
            destroys.Clear();
            routines.RemoveAll(r => r.owner == null);
            behaviours.RemoveAll(b => b == null);
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live() => behaviours.Where(b => b != null && started.Contains(b) && b.isActiveAndEnabled).ToList();

        /// <summary>Start once on each active, enabled behaviour, in the order the behaviours were created.</summary>
        static void StartPending()
        {
            MonoBehaviour next;
            while ((next = behaviours.FirstOrDefault(b => b != null && !started.Contains(b) && b.isActiveAndEnabled)) != null)
            {
                started.Add(next);
                Call(next, "Start");
            }
        }

        internal static void Call(MonoBehaviour target, string methodName, object value = null)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds w: return Time.time >= r.readyAt;
                case AsyncOperation load: return load.isDone;
                default: return FrameCount >= r.frame;
            }
        }

        static void Resume(Routine r)
        {
            // Only a destroyed owner ends a coroutine here, while Unity also stops coroutines when
            // the owner's GameObject is deactivated.
            if (r.owner == null || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            // The frame it may go on in: the next one, or for WaitForEndOfFrame the end of this one
            // unless that end is already under way.
            r.frame = r.wait is WaitForEndOfFrame && !endOfFrame ? FrameCount : FrameCount + 1;
            if (r.wait is WaitForSeconds w) r.readyAt = Time.time + w.seconds;
        }

        static void Kill(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                g.transform.parentTransform?.children.Remove(g.transform);
                g.transform.parentTransform = null;
                objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>
        /// A copy of the object with its children and the fields of all their components, named
        /// "name(Clone)"; references inside the copied tree point at the copies.
        /// </summary>
        internal static Object Clone(Object original)
        {
            // Only a GameObject or a Component can be copied here; any other Object, such as a
            // Material, fails this cast, while Unity's Instantiate copies it.
            GameObject root = original is Component component ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(root, null, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = root.transform.position;
            copy.transform.rotation = root.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Copies every instance field, private and non-serialized ones included, while Unity's
            // Instantiate copies serialized fields only.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is ICopy copyable) value = copyable.Copy();
                    f.SetValue(to, value);
                }
        }

        public static void PointerDown(GameObject target, Vector2 position, int pointerId = 0)
        {
            // Events go only to handlers on the target itself, with no raycast and no passing up
            // to parents. Unity's EventSystem raycasts and hands each event to the nearest parent
            // with a handler.
            foreach (IPointerDownHandler h in target.components.OfType<IPointerDownHandler>().ToList())
                h.OnPointerDown(new PointerEventData { position = position, pointerId = pointerId });
        }

        public static void Drag(GameObject target, Vector2 position, int pointerId = 0)
        {
            foreach (IDragHandler h in target.components.OfType<IDragHandler>().ToList())
                h.OnDrag(new PointerEventData { position = position, pointerId = pointerId });
        }

        public static void PointerUp(GameObject target, Vector2 position, int pointerId = 0)
        {
            foreach (IPointerUpHandler h in target.components.OfType<IPointerUpHandler>().ToList())
                h.OnPointerUp(new PointerEventData { position = position, pointerId = pointerId });
        }
    }
}
