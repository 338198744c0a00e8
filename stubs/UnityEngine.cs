// Stand-in of the Unity engine (namespace UnityEngine), the host the game's scripts run in; it is not Unity.
// It holds only the members that the scripts, the game's own classes and the example's host part use:
// the host (the example, a test) builds the objects, sets Screen, Input and Time, and sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class GameObject {
        public string name;
        public readonly Transform transform;
        private readonly List<Component> components_ = new List<Component>();
        private bool active_ = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get { return active_; } }

        /// <summary>
        /// Unity calls OnEnable or OnDisable on the object's scripts when this changes; the stub
        /// only sets the flag.
        /// </summary>
        public void SetActive(bool value) {
            active_ = value;
        }

        public T GetComponent<T>() where T : class {
            return components_.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity runs a new script's Awake and OnEnable as it is added; this stub runs nothing, so
        /// the host sends those messages itself.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components_.Add(component);
            return component;
        }

        // Calls the method of that name, private ones too, on each of the object's scripts that has it.
        public void SendMessage(string method_name) {
            foreach (Component component in components_.ToList()) {
                // Unity looks only at scripts and logs an error when none has the method; here any
                // component, the Transform too, is searched and a miss is skipped.
                MethodInfo method = component.GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (method != null) {
                    method.Invoke(component, null);
                }
            }
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
    }

    // Positions are world positions; a child keeps its offset from its parent, so it moves with it.
    public class Transform : Component {
        private Transform parent_;
        private Vector3 local_position_;
        private readonly List<Transform> children_ = new List<Transform>();

        public Vector3 position {
            // Unity also applies the parents' rotation and scale; here a world position is only
            // the sum of the offsets.
            get { return parent_ == null ? local_position_ : parent_.position + local_position_; }
            set { local_position_ = parent_ == null ? value : value - parent_.position; }
        }

        public Transform parent {
            get { return parent_; }
            set {
                Vector3 world_position = position;
                if (parent_ != null) {
                    parent_.children_.Remove(this);
                }
                parent_ = value;
                if (parent_ != null) {
                    parent_.children_.Add(this);
                }
                position = world_position;
            }
        }

        public int childCount { get { return children_.Count; } }

        public Transform GetChild(int index) {
            return children_[index];
        }

        // Finds a child by name, or a descendant by a path such as "Button/IconSprite"; inactive ones too.
        public Transform Find(string path) {
            Transform found = this;
            foreach (string name in path.Split('/')) {
                found = found.children_.Find(child => child.gameObject.name == name);
                if (found == null) {
                    return null;
                }
            }
            return found;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer {
    }

    public class AudioClip {
        public string name;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public float volume = 1.0f;
        public float pitch = 1.0f;
        public bool loop;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }
    }

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public override string ToString() {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1.0f;
        }

        public override string ToString() {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    /// <summary>
    /// Unity also has the Stationary, Ended and Canceled phases.
    /// </summary>
    public enum TouchPhase { Began, Moved }

    public struct Touch {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input {
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
    }

    public static class Screen {
        public static int width;
        public static int height;
    }

    public static class Time {
        public static float time;
        public static float deltaTime;
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
