// Stand-in for the engine's built-in components and assets (UnityEngine Collider, BoxCollider,
// Rigidbody, Camera, Canvas, renderers, Material, Texture, Sprite, TextAsset, AudioClip,
// AudioSource, Animator, AnimationClip, StateMachineBehaviour, LineRenderer, PlayerPrefs):
// the members the game calls, doing their work on this machine. Sound is printed, not played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual (Vector3 min, Vector3 max) WorldBounds() { var p = transform.position; return (p, p); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) WorldBounds()
        {
            var c = transform.TransformPoint(center);
            var s = transform.lossyScale;
            var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            return (c - half, c + half);
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        /// <summary>How fast the velocity dies away, per second.</summary>
        public float drag = 3f;
        public Vector3 velocity;

        /// <summary>A force over one physics step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    /// <summary>Trigger overlaps of box bounds and rigidbody motion, stepped by EngineLoop.</summary>
    internal static class Physics
    {
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        internal static void Step(float dt)
        {
            var live = EngineLoop.Live.Where(g => g.activeInHierarchy).ToList();
            foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.velocity.magnitude < 1e-4f) continue;
                body.transform.position += body.velocity * dt;
                body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
            }
            var colliders = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<(int, int)>();
            var bounds = colliders.Select(c => c.WorldBounds()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    var (amin, amax) = bounds[i];
                    var (bmin, bmax) = bounds[j];
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (contacts.Contains(key)) continue;
                    EngineLoop.SendTrigger(a, b);
                    EngineLoop.SendTrigger(b, a);
                }
            contacts = now;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 9f / 16f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        float Half => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(v.z) < 1e-4f ? 1e-4f : v.z;
            return new Vector3((v.x / (z * Half * aspect) * 0.5f + 0.5f) * pixelWidth, (v.y / (z * Half) * 0.5f + 0.5f) * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float x = (s.x / pixelWidth - 0.5f) * 2f * s.z * Half * aspect, y = (s.y / pixelHeight - 0.5f) * 2f * s.z * Half;
            return transform.position + transform.rotation * new Vector3(x, y, s.z);
        }

        /// <summary>Projection times the world-to-camera matrix, as a plain perspective.</summary>
        public Matrix4x4 cullingMatrix
        {
            get
            {
                float n = 0.3f, f = 1000f;
                var proj = new Matrix4x4 { m = new float[16] };
                proj[0, 0] = 1 / (Half * aspect); proj[1, 1] = 1 / Half;
                proj[2, 2] = -(f + n) / (f - n); proj[2, 3] = -2 * f * n / (f - n); proj[3, 2] = -1;
                var view = Matrix4x4.Identity();
                var inv = Quaternion.Inverse(transform.rotation);
                Vector3 ax = inv * Vector3.right, ay = inv * Vector3.up, az = inv * Vector3.forward, t = inv * -transform.position;
                float[] row0 = { ax.x, ay.x, az.x, t.x }, row1 = { ax.y, ay.y, az.y, t.y }, row2 = { -ax.z, -ay.z, -az.z, -t.z };
                for (int i = 0; i < 4; i++) { view[0, i] = row0[i]; view[1, i] = row1[i]; view[2, i] = row2[i]; }
                return proj * view;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100f;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>The renderer's own material, made on first access.</summary>
        public Material material { get => own ??= new Material { name = name + " (Instance)" }; set => own = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public class AudioClip : Object { }

    /// <summary>The speaker: prints what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { Console.WriteLine($"[sound] play {clip?.name}{(loop ? " (loop)" : "")}"); }
        public void Pause() { Console.WriteLine($"[sound] pause {clip?.name}"); }
        public void PlayOneShot(AudioClip c) => Console.WriteLine($"[sound] {c?.name}");
    }

    public class AnimationClip : Object
    {
        public bool isLooping;
        public float length;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Keeps the parameters and the state it was given.</summary>
    public class Animator : Behaviour
    {
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public string State { get; private set; }
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public void Play(string state)
        {
            var info = new AnimatorStateInfo { state = State };
            foreach (var b in behaviours) b.OnStateExit(this, info, 0);
            State = state;
            info.state = state;
            foreach (var b in behaviours) b.OnStateEnter(this, info, 0);
        }
        public void SetInteger(string n, int v) => Parameters[n] = v;
        public void SetFloat(string n, float v) => Parameters[n] = v;
        public void SetBool(string n, bool v) => Parameters[n] = v;
        public void SetTrigger(string n) => Parameters[n] = true;
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().ToArray();
    }

    /// <summary>Values kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    store = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
                }
                return store;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
        }

        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            Data.Int.Remove(key); Data.Float.Remove(key); Data.String.Remove(key);
            d[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(Data.Int, key, value);
        public static void SetFloat(string key, float value) => Set(Data.Float, key, value);
        public static void SetString(string key, string value) => Set(Data.String, key, value);
        public static int GetInt(string key, int defaultValue = 0) => Data.Int.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.Float.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.String.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.Int.ContainsKey(key) || Data.Float.ContainsKey(key) || Data.String.ContainsKey(key);
    }
}
