// Stand-in for the Unity engine (not Unity's code): built-in components that hold state, plain
// colliders and rigidbodies, raycasts against collider bounds, and a perspective camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public enum HumanBodyBones
    {
        LeftHand = 17,
        RightHand = 18
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Vector3 center => (min + max) * 0.5f;

        public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y
            && min.z <= o.max.z && max.z >= o.min.z;

        internal void Encapsulate(Vector3 p)
        {
            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, h = LocalSize * 0.5f;
                var b = new Bounds { min = transform.TransformPoint(c), max = transform.TransformPoint(c) };
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                    b.Encapsulate(transform.TransformPoint(c + corner));
                }
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// The capsule always stands along local y here; a Unity CapsuleCollider has a direction
        /// setting, y by default, that can lay it along x or z.
        /// </summary>
        internal override Vector3 LocalSize => new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;

        /// <summary>
        /// Keeps the last force; no dynamics are simulated.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The mode argument is ignored and nothing moves, whereas Unity applies the force in
            // the next physics step, scaled by mass for Force and Impulse.
            lastForce = force;
        }

        public Vector3 lastForce;
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static void Step() => World.PhysicsStep();

        /// <summary>
        /// Hits the nearest enabled collider whose bounds the ray crosses within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in World.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                // With tMin starting at 0, a ray whose origin lies inside a collider's bounds hits
                // it at distance 0; Unity's raycast does not report a collider that contains the
                // origin.
                float tMin = 0f, tMax = maxDistance;
                bool hit = Slab(origin.x, d.x, b.min.x, b.max.x, ref tMin, ref tMax)
                    && Slab(origin.y, d.y, b.min.y, b.max.y, ref tMin, ref tMax)
                    && Slab(origin.z, d.z, b.min.z, b.max.z, ref tMin, ref tMax);
                if (hit && tMin < best)
                {
                    best = tMin;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return best < float.MaxValue;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only these built-in names are known, so a layer named in the project's settings gives -1
        /// here, as an unknown name does in Unity.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// A screen point (pixels, z = distance from the camera) on the perspective frustum, or on
        /// the orthographic box of half height orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfH = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2f * p.x / Screen.width - 1f) * halfH * aspect, (2f * p.y / Screen.height - 1f) * halfH, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Shader
    {
        public string name;

        /// <summary>
        /// Never gives null: any name yields a new shader, whereas Unity returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string property, float value) => floats[property] = value;

        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material sharedMaterialField;
        Material instance;

        public Material sharedMaterial { get => sharedMaterialField; set { sharedMaterialField = value; instance = null; } }

        /// <summary>
        /// Each renderer gets its own copy the first time its material is read.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = sharedMaterialField == null ? new Material() : new Material(sharedMaterialField);
                    sharedMaterialField = instance;
                }
                return instance;
            }
            set
            {
                sharedMaterialField = value;
                instance = null;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetPositions(Vector3[] points)
        {
            positions = (Vector3[])points.Clone();
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        bool paused;

        public bool isPlaying => playing && !paused;
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem ps) { system = ps; }

            public MinMaxCurve startSpeed
            {
                get => new MinMaxCurve(system.startSpeed);
                set => system.startSpeed = value.constant;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float value) { constant = value; }
            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve(value);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Compares with the exact string last passed to Play; Unity's IsName also accepts the
        /// layer-qualified name, e.g. "Base Layer.Run", which never matches here.
        /// </summary>
        public bool IsName(string name) => state == name;
    }

    public struct AnimatorTransitionInfo
    {
        /// <summary>
        /// No transition is ever in progress in this stub, so this is always 0; Unity gives the
        /// running transition's hash while one plays.
        /// </summary>
        public int nameHash => 0;
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => new AnimatorTransitionInfo();

        /// <summary>
        /// The descendant named like the bone, e.g. "RightHand".
        /// </summary>
        public Transform GetBoneTransform(HumanBodyBones bone) => FindDeep(transform, bone.ToString());

        /// <summary>
        /// Bones are found by object name, depth first, instead of through the humanoid avatar as
        /// in Unity, so a rig whose bones have other names gives null here.
        /// </summary>
        static Transform FindDeep(Transform t, string n)
        {
            foreach (var child in t.children)
            {
                var found = child.name == n ? child : FindDeep(child, n);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
