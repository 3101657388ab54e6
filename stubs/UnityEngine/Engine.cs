// Stand-in for the Unity engine, written from the game's calls: physics, rendering and sound parts that
// hold their values and record what was played (nothing is drawn or heard), input, time, random,
// resources, PlayerPrefs, JsonUtility, yield instructions and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float mass = 1f;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>A force over one physics step.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);

        /// <summary>
        /// Unlike Unity, where a body with gravity falls and hits colliders, this step applies no
        /// gravity and no collisions. A body moves only by its velocity, changed by AddForce, an
        /// enabled ConstantForce and drag; for example, drag 2 at dt 0.02 keeps 96% of the velocity
        /// each step.
        /// </summary>
        internal void Step(float dt)
        {
            ConstantForce push = GetComponent<ConstantForce>();
            if (push != null && push.enabled) AddForce(push.force);
            transform.position += velocity * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Collider : Component
    {
        /// <summary>The Rigidbody on this object or on the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class Collision { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Material : Object, ICopy
    {
        public Color color = Color.white;
        public object Copy() => new Material { name = name, color = color };
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// This is a plain shared field, whereas Unity's material getter gives this renderer its
        /// own copy of the material on first access.
        /// </summary>
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>The host's record of every clip played, in order, for the example to print.</summary>
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Played.Add(clip?.name);
        }

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played.Add(clip?.name + " at " + position);
    }

    /// <summary>Keys, buttons and axes, set by the host.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
        public static bool GetButtonDown(string name) => pressed.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;

        /// <summary>The host holds a key or button down, or lets it go; a new press counts as pressed this frame.</summary>
        public static void SetKey(string name, bool down)
        {
            if (down && held.Add(name)) pressed.Add(name);
            if (!down) held.Remove(name);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame() => pressed.Clear();
        internal static void Clear() { held.Clear(); pressed.Clear(); axes.Clear(); }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        /// <summary>
        /// Fixed per frame here at fixedDeltaTime times timeScale, while Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>Leaves out max.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        // The engine's log goes to standard error, beside what the game shows.
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    }

    /// <summary>A store of assets by path, filled by the host.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> store = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            if (asset is GameObject prefab) Host.Asset(prefab);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            store[path] = asset;
        }

        public static Object Load(string path) => store.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object[] LoadAll(string folder) =>
            store.Where(e => e.Key.StartsWith(folder + "/")).OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => e.Value).ToArray();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and emptied by Host.Reset, whereas Unity writes PlayerPrefs to
        /// storage that outlives the process.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Public fields only, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json here also writes and reads public properties, which Unity's JsonUtility
        /// ignores.
        /// </summary>
        static JsonSerializerOptions Options(bool pretty) => new JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            return JsonSerializer.Deserialize<T>(json, Options(false));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.LoadScene(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadSceneAsync(sceneName);
    }
}
