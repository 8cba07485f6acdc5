// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, over a
// plain in-memory scene and a player loop that the host drives frame by frame. No rendering,
// physics simulation or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // Unity's null rule: a destroyed object compares equal to null.
        public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator != (Object a, Object b) => !(a == b);

        public static Object FindObjectOfType (Type type) => PlayerLoop.Live<Component> ().FirstOrDefault (type.IsInstanceOfType);

        /// <summary>
        /// Destroys at once, children included, unlike Unity, which delays destruction to the end
        /// of the current frame.
        /// </summary>
        public static void Destroy (GameObject obj) => obj.Kill ();

        // Copies the object with its components and children; references inside the copy point at the copies.
        public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object> ();
            // Every field is cloned, not only the serialized ones. Behaviours in the copy get
            // Awake only in the next frame of PlayerLoop.Run, unlike Unity, which calls Awake on
            // an active copy during Instantiate.
            var copy = original.Copy (map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in map.Values.OfType<MonoBehaviour> ())
                for (var type = behaviour.GetType (); type != typeof (MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue (behaviour) is Object o && map.TryGetValue (o, out var mapped)) field.SetValue (behaviour, mapped);
            return copy;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component> ();
        public string tag = "Untagged";
        bool active = true;

        public GameObject (string name) {
            this.name = name;
            AddComponent<Transform> ();
            PlayerLoop.objects.Add (this);
        }

        public Transform transform => (Transform) components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity's SetActive.
        /// </summary>
        public void SetActive (bool value) => active = value;
        public bool CompareTag (string tag) => this.tag == tag;
        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

        public T AddComponent<T> () where T : Component, new () {
            // Awake waits for the next frame here, whereas Unity calls it inside AddComponent on
            // an active object.
            var component = new T { gameObject = this };
            components.Add (component);
            return component;
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag (string tag) => PlayerLoop.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();

        /// <summary>
        /// Inactive children are included, unlike Unity's GetComponentInChildren and
        /// GetComponentsInChildren, which skip them by default.
        /// </summary>
        internal IEnumerable<T> InChildren<T> () => components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.InChildren<T> ()));

        internal GameObject Copy (Dictionary<Object, Object> map) {
            var copy = new GameObject (name) { tag = tag, active = active };
            map[this] = copy;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip (1)) {
                var clone = (Component) component.MemberwiseClone ();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.Reset ();
                copy.components.Add (clone);
                map[component] = clone;
            }
            foreach (var child in transform.children) child.gameObject.Copy (map).transform.parent = copy.transform;
            return copy;
        }

        // Destroy: OnDisable and OnDestroy of started behaviours, the children with it.
        internal void Kill () {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray ()) child.gameObject.Kill ();
            foreach (var behaviour in components.OfType<MonoBehaviour> ().Where (b => b.awoken)) {
                behaviour.Call ("OnDisable");
                behaviour.Call ("OnDestroy");
            }
            foreach (var component in components) component.destroyed = true;
            destroyed = true;
            transform.parent = null;
            PlayerLoop.objects.Remove (this);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T> () => gameObject.GetComponent<T> ();
        public T GetComponentInChildren<T> () => gameObject.InChildren<T> ().FirstOrDefault ();
        public T[] GetComponentsInChildren<T> () => gameObject.InChildren<T> ().ToArray ();
        internal new object MemberwiseClone () => base.MemberwiseClone ();
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;
        List<IEnumerator> routines = new List<IEnumerator> ();

        internal void Reset () {
            awoken = started = false;
            routines = new List<IEnumerator> ();
        }

        internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);

        // Runs to the first yield at once; each later step waits one frame.
        public void StartCoroutine (IEnumerator routine) {
            if (routine.MoveNext ()) routines.Add (routine);
        }

        public void StopAllCoroutines () => routines.Clear ();

        internal void StepCoroutines () {
            foreach (var routine in routines.ToArray ())
                if (routines.Contains (routine) && !routine.MoveNext ()) routines.Remove (routine);
        }
    }

    // The host's side: the scene's objects, and one frame of Awakes, Starts, Updates, coroutines,
    // tweens, then a pending scene load.
    public static class PlayerLoop {
        public static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<IEnumerator> tweens = new List<IEnumerator> ();

        internal static IEnumerable<T> Live<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ());

        public static void Run (int frames) {
            for (int i = 0; i < frames; i++) {
                foreach (var b in Live<MonoBehaviour> ().Where (b => !b.awoken).ToArray ()) { b.awoken = true; b.Call ("Awake"); }
                foreach (var b in Live<MonoBehaviour> ().Where (b => b.awoken && !b.started).ToArray ()) { b.started = true; b.Call ("Start"); }
                foreach (var b in Live<MonoBehaviour> ().Where (b => b.started).ToArray ()) if (!b.destroyed) b.Call ("Update");
                foreach (var b in Live<MonoBehaviour> ().ToArray ()) b.StepCoroutines ();
                foreach (var tween in tweens.ToArray ()) if (!tween.MoveNext ()) tweens.Remove (tween);
                Input.EndFrame ();
                SceneManagement.SceneManager.LoadPending ();
            }
        }
    }

    // Positions are kept local to the parent; setting the parent keeps the world position.
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform> ();
        Transform _parent;
        Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3 (1, 1, 1);

        public Vector3 position {
            // The world position is the sum of the parents' offsets. Parent rotation and scale are
            // ignored, unlike Unity's Transform.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent {
            get => _parent;
            set {
                var world = position;
                _parent?.children.Remove (this);
                _parent = value;
                value?.children.Add (this);
                position = world;
            }
        }

        public int childCount => children.Count;
    }

    public record struct Vector2 (float x, float y) {
        public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
        public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
        public override string ToString () => $"({x:0.##}, {y:0.##})";
    }

    public record struct Vector3 (float x, float y, float z) {
        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
    }

    public struct Quaternion { }

    public record struct Color (float r, float g, float b, float a = 1) {
        public static Color white => new Color (1, 1, 1);
        public static Color red => new Color (1, 0, 0);
        public static Color yellow => new Color (1, 0.92f, 0.016f);
        public static Color gray => new Color (0.5f, 0.5f, 0.5f);
    }

    public class SpriteRenderer : Component {
        public Vector2 size = new Vector2 (1, 1);
        public Color color = Color.white;
    }

    // Overlap shapes: circles by radius, boxes as axis-aligned boxes of size grown by edgeRadius.
    public abstract class Collider2D : Component {
        internal abstract Vector2 halfSize { get; }
        internal abstract float radius2D { get; }

        internal bool Touches (Vector2 point, float radius) {
            Vector2 center = transform.position;
            float dx = Math.Max (Math.Abs (point.x - center.x) - halfSize.x, 0);
            float dy = Math.Max (Math.Abs (point.y - center.y) - halfSize.y, 0);
            float reach = radius + radius2D;
            return dx * dx + dy * dy <= reach * reach;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2 (1, 1);
        public float edgeRadius;
        internal override Vector2 halfSize => new Vector2 (size.x / 2 + edgeRadius, size.y / 2 + edgeRadius);
        internal override float radius2D => 0;
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        internal override Vector2 halfSize => default;
        internal override float radius2D => radius;
    }

    public class Rigidbody2D : Component {
        public float mass = 1;
    }

    public static class Physics2D {
        public static Collider2D[] OverlapCircleAll (Vector2 point, float radius) => PlayerLoop.Live<Collider2D> ().Where (c => c.Touches (point, radius)).ToArray ();
        public static Collider2D OverlapPoint (Vector2 point) => OverlapCircleAll (point, 0).FirstOrDefault ();
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
        public static int GetInt (string key, int defaultValue) => values.TryGetValue (key, out var v) ? (int) v : defaultValue;
        public static void SetInt (string key, int value) => values[key] = value;
        public static float GetFloat (string key, float defaultValue) => values.TryGetValue (key, out var v) ? (float) v : defaultValue;
        public static void SetFloat (string key, float value) => values[key] = value;
        public static void DeleteAll () => values.Clear ();
    }

    public class ScriptableObject : Object { }

    public static class Debug {
        public static void Log (object message) => Console.WriteLine (message);
    }

    public static class Mathf {
        public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
    }

    public static class Time {
        /// <summary>
        /// A fixed 0.02 seconds per frame, unlike Unity, where it is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    // The pointer that the host sets: button 0 and its screen position.
    public static class Input {
        public static Vector3 mousePosition;
        static bool held, down, up;

        public static void SetButton (bool pressed) {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }

        internal static void EndFrame () => down = up = false;
        public static bool GetMouseButtonDown (int button) => down;
        /// <summary>
        /// The button argument is ignored, so every button reads as button 0.
        /// </summary>
        public static bool GetMouseButton (int button) => held;
        public static bool GetMouseButtonUp (int button) => up;
    }

    // Maps screen to world 1:1.
    public class Camera : Component {
        /// <summary>
        /// Returns the first live Camera, unlike Unity, which looks for an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType (typeof (Camera)) as Camera;
        public Vector3 ScreenToWorldPoint (Vector3 position) => position;
    }

    public class AudioClip : Object { }

    // No sound device here: a played clip is logged by name.
    public class AudioSource : Component {
        public void PlayOneShot (AudioClip clip) => Debug.Log (clip.name);
    }

    public class ExecuteInEditMode : Attribute { }
    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute {
        /// <summary>
        /// The attribute does nothing here, whereas Unity adds the required component when the
        /// script is added.
        /// </summary>
        public RequireComponent (Type type) { }
    }
}
