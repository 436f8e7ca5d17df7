// A stand-in for the Unity engine, for running the scripts in src/ off the engine: only what the
// scripts and the start call, in Unity's names, and the frame loop that Unity would run (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float sqrMagnitude => x * x + y * y;

        public void Normalize()
        {
            float m = MathF.Sqrt(sqrMagnitude);
            if (m > 0)
            {
                x /= m;
                y /= m;
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        // Turns a towards b about the origin by the fraction t of the angle between them, and
        // interpolates the length.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float angle = MathF.Acos(Math.Clamp(Dot(a.normalized, b.normalized), -1f, 1f));
            if (angle < 1e-4f || MathF.PI - angle < 1e-4f)
            {
                return Lerp(a, b, t);
            }
            Vector3 direction = (a.normalized * MathF.Sin((1 - t) * angle) + b.normalized * MathF.Sin(t * angle)) / MathF.Sin(angle);
            return direction * (a.magnitude + (b.magnitude - a.magnitude) * t);
        }

        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
        {
            float n = planeNormal.sqrMagnitude;
            return n < 1e-10f ? vector : vector - planeNormal * (Dot(vector, planeNormal) / n);
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: roll about z, then pitch about x, then yaw about y, in degrees.
        public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float half = degrees * MathF.PI / 360f;
            Vector3 v = axis * MathF.Sin(half);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float x = Degrees(MathF.Asin(Math.Clamp(-f.y, -1f, 1f)));
                // Looking straight up or down, yaw and roll turn about the same axis: all of it is yaw.
                return MathF.Abs(f.y) > 0.9999f
                    ? new Vector3(x, Degrees(MathF.Atan2(-r.z, r.x)), 0)
                    : new Vector3(x, Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
        }

        static float Degrees(float radians) => (radians * 180f / MathF.PI + 360f) % 360f;

        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.sqrMagnitude < 1e-10f)
            {
                return identity;
            }
            Vector3 f = forward.normalized;
            return Euler(MathF.Asin(-f.y) * 180f / MathF.PI, MathF.Atan2(f.x, f.z) * 180f / MathF.PI, 0);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Here deltaTime is always the fixed 0.02 s and each frame runs FixedUpdate once, whereas
        /// in Unity deltaTime is the measured frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        LeftShift = 304
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => Engine.buttons.Contains(buttonName);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored here, whereas Unity adds the named component when the
        /// script is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            // Only this object's flag changes: its children stay active and no OnEnable or
            // OnDisable is sent, whereas in Unity hiding a parent hides its children too.
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here; Unity calls them as the component is added, and
            // here the first call a script gets is Start in the next frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting parent here keeps localPosition as it is, whereas Unity's parent setter keeps
        /// the world position and recomputes the local one.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(call => call.behaviour == this && call.method == methodName);
        }

        /// <summary>
        /// Whatever the routine yields is ignored and it resumes each frame, whereas Unity waits on
        /// yield instructions such as WaitForSeconds; it also returns nothing instead of a
        /// Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;

        public static Camera main => Engine.objects.Where(o => o.activeSelf && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Component
    {
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>
    /// These bodies feel no gravity and are only held at y = 0, whereas a Unity Rigidbody uses
    /// gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    // The scripts' colliders are spheres: two touch when their centres are closer than their radii.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class ControllerColliderHit
    {
    }

    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public class CharacterController : Component
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        // Moves by motion and stands the body on the ground at y = 0.
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position, end = start + motion;
            isGrounded = end.y <= 0;
            if (isGrounded)
            {
                end.y = 0;
            }
            transform.position = end;
            velocity = (end - start) / Time.deltaTime;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public enum QueryTriggerInteraction
    {
        Ignore = 1
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The ground at y = 0 is the only thing a cast can hit.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            bool hit = direction.y < 0 && origin.y - radius + direction.y * maxDistance <= 0;
            hitInfo = new RaycastHit { normal = hit ? Vector3.up : Vector3.zero };
            return hit;
        }
    }

    // What the engine does around the scripts: the scene's objects, the host's input and the frame
    // loop. It is no part of Unity's API: the start and the tests drive it.
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due, repeat;
        }

        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Empties the scene and the input, as a new scene starts.
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            axes.Clear();
            buttons.Clear();
            keys.Clear();
            quit = false;
        }

        // Runs frames for the given game time, or until the application quits.
        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - 1e-4f; Time.time < end && !quit;)
            {
                Frame();
            }
        }

        static void Frame()
        {
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                body.velocity *= Math.Max(0, 1 - body.drag * Time.fixedDeltaTime);
                Vector3 p = body.transform.position + body.velocity * Time.fixedDeltaTime;
                if (p.y < 0)
                {
                    p.y = 0;
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
                body.transform.position = p;
            }
            Contacts();
            behaviours.Where(b => b.gameObject.activeSelf).ToList().ForEach(b => Send(b, "Update"));
            Time.time += Time.fixedDeltaTime;
            foreach (Invocation call in invokes.ToList())
            {
                for (; call.due <= Time.time + 1e-4f && invokes.Contains(call); call.due += call.repeat)
                {
                    Send(call.behaviour, call.method);
                    if (call.repeat <= 0)
                    {
                        invokes.Remove(call);
                    }
                }
            }
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            buttons.Clear();
        }

        static void Contacts()
        {
            List<Collider> colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.gameObject.activeSelf || !b.gameObject.activeSelf || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Events go to any two overlapping colliders, with or without a Rigidbody, and
                    // only on entry: no stay or exit messages are sent, unlike Unity.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void SendAll(GameObject target, string message, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, argument));
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, arguments);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public Color color;
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        // Loading a scene ends the current one: its objects, timers and the input are cleared.
        public static void LoadScene(string sceneName)
        {
            // The clear happens at once and no objects are built, whereas Unity loads the scene's
            // contents from its file at the end of the frame.
            Engine.Clear();
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.AI
{
    // The scripts name this namespace and use nothing in it.
    internal class NavMeshAgent
    {
    }
}
