// Stand-in for Unity's built-in components (Camera, Renderer, Animator, Animation, ParticleSystem, AudioSource,
// TextMesh, colliders) and Physics: they keep the values set on them; no rendering, physics, audio or animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
        public bool isOrthoGraphic = true;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in StandIn.Player.objects)
                {
                    Camera c = g.tag == "MainCamera" && g.activeInHierarchy && !g.IsAsset ? g.GetComponent<Camera>() : null;
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // Orthographic projection along z, without rotation.
        float PixelWidth { get { return Screen.width * rect.width; } }
        float PixelHeight { get { return Screen.height * rect.height; } }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float h = 2 * orthographicSize, w = h * PixelWidth / PixelHeight;
            return new Vector3(d.x / w + 0.5f, d.y / h + 0.5f, d.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = 2 * orthographicSize, w = h * PixelWidth / PixelHeight;
            return transform.position + new Vector3((v.x - 0.5f) * w, (v.y - 0.5f) * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * PixelWidth, v.y * PixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / PixelWidth, s.y / PixelHeight, s.z)); }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), new Vector3(0, 0, 1)); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public Material sharedMaterial;
        public Material[] materials = new Material[0];
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return name == state || name.EndsWith("." + state); }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public AnimatorUpdateMode updateMode;
        string state = "";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
        /// <summary>
        /// This always returns false here, and Play switches state at once; in Unity a transition
        /// set up in the controller takes time and reports true while it runs.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // Unity returns null for a name with no clip on the Animation. This stub makes and
                // keeps a new state for any name, so the lookup never gives null.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
                return s;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        /// <summary>
        /// This is a fixed 5 seconds here, whatever the system is; Unity returns the duration set
        /// on the particle system.
        /// </summary>
        public float duration { get { return 5; } }
        public bool isStopped { get; private set; } = true;
        public void Play(bool withChildren = true) { isStopped = false; }
        public void Stop(bool withChildren = true) { isStopped = true; }
        /// <summary>
        /// This does nothing in this stub, since no particles exist to advance and isStopped is
        /// left as it was. Unity advances the system by the given time.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        // A blank clip has no length: one that does not loop has ended as soon as it starts.
        public bool isPlaying { get { return playing && loop && clip != null; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// The size here is the local size scaled by lossyScale, with rotation ignored. Unity's
        /// bounds are the world-axis box that encloses the rotated collider, so the two differ for
        /// a rotated object.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        // No physics: a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
    }
}
