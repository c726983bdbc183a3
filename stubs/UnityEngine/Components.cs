// Stand-in for Unity's built-in components and assets: colliders, Rigidbody, NavMeshAgent, Camera,
// Light, renderers, Material/Texture, audio, Animator/Animation/StateMachineBehaviour, ParticleSystem
// and Canvas. They hold state; the host's frame (Host.cs) moves bodies, agents and triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // World shape, rotation ignored: a vertical segment (x, z, yLo..yHi) with a radius, or a box.
        internal struct Shape { public bool box; public Vector3 min, max; public float r; }
        internal abstract Shape WorldShape();
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal static Shape Segment(Vector3 c, float halfHeight, float r) =>
            new Shape { min = new Vector3(c.x, c.y - halfHeight, c.z), max = new Vector3(c.x, c.y + halfHeight, c.z), r = r };
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Shape WorldShape()
        {
            Vector3 s = Abs(transform.lossyScale);
            return Segment(transform.TransformPoint(center), 0, radius * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Shape WorldShape()
        {
            Vector3 c = transform.TransformPoint(center), half = Vector3.Scale(Abs(size), Abs(transform.lossyScale)) / 2;
            return new Shape { box = true, min = c - half, max = c + half };
        }
    }

    // Always upright (Y axis), as the stand-in ignores rotation.
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        internal override Shape WorldShape()
        {
            Vector3 s = Abs(transform.lossyScale);
            float r = radius * Math.Max(s.x, s.z);
            return Segment(transform.TransformPoint(center), Math.Max(0, height * s.y / 2 - r), r);
        }
    }

    // Handed to ICollisionHandler implementations; nothing produces collisions.
    public class Collision { }

    public class Rigidbody : Component
    {
        // Moves the transform by velocity * dt each physics step (no gravity, no forces).
        [NonSerialized] Vector3 v;
        public Vector3 velocity { get => v; set => v = value; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public Camera() { Host.cameras.Add(this); }

        // The first active, enabled camera tagged "MainCamera" in the scene.
        public static Camera main
        {
            get
            {
                Host.cameras.RemoveAll(c => c.destroyed);
                foreach (var c in Host.cameras) if (c.enabled && c.tag == "MainCamera" && c.gameObject.InScene) return c;
                return null;
            }
        }

        float TanHalfFov => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1;

        // Perspective projection: x, y in 0..1 across the view, z = distance along the camera's forward.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(p.z) < 1e-6f) return new Vector3(0.5f, 0.5f, p.z);
            float x = p.x / (p.z * TanHalfFov * Aspect), y = p.y / (p.z * TanHalfFov);
            return new Vector3((x + 1) / 2, (y + 1) / 2, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / Screen.width * 2 - 1, y = position.y / Screen.height * 2 - 1;
            Vector3 dir = new Vector3(x * TanHalfFov * Aspect, y * TanHalfFov, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object { }

    public class Texture : Object { }
    // Placeholder art: new Texture2D(1, 1) { name = "item3" }; no pixels are kept.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() { playing = clip != null; }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;

        // States added by Host.AddState; copied to clones, each clone tracking which are active.
        internal struct State { public string parameter; public int value; public StateMachineBehaviour behaviour; }
        internal List<State> states = new List<State>();
        [NonSerialized] internal HashSet<int> activeStates = new HashSet<int>();
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Legacy animation: IsPlaying(name) is true for the clip played last.
    public class Animation : Behaviour
    {
        [NonSerialized] string current;
        public bool Play(string animation) { current = animation; return true; }
        public bool IsPlaying(string name) => current != null && current == name;
    }

    // Nothing is simulated: only the settings the scripts read and write.
    public class ParticleSystem : Component
    {
        bool emissionEnabled = true;
        public float startSize { get; set; } = 1;
        public EmissionModule emission => new EmissionModule(this);

        // A view onto the system's emission settings; copies of it still act on the system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled
            {
                get => system != null && system.emissionEnabled;
                set { if (system != null) system.emissionEnabled = value; }
            }
        }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination on the XZ plane at `speed` units per second (Host's physics step).
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        [NonSerialized] Vector3 target;
        [NonSerialized] bool moving;

        // True while walking, false once arrived.
        public bool hasPath => moving;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            Vector3 pos = transform.position;
            moving = new Vector3(target.x - pos.x, 0, target.z - pos.z).magnitude > 1e-3f;
            return true;
        }

        // Turns to face the way it walks; keeps its height.
        internal void Step(float dt)
        {
            if (!moving) return;
            Vector3 pos = transform.position;
            Vector3 flat = new Vector3(target.x - pos.x, 0, target.z - pos.z);
            float left = flat.magnitude, step = speed * dt;
            if (left > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
            if (step >= left) { transform.position = new Vector3(target.x, pos.y, target.z); moving = false; }
            else transform.position = pos + flat / left * step;
        }
    }
}
