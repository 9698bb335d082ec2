// Stand-in for Unity's built-in components. Physics, rendering, sound and particles are not simulated:
// each keeps only its state (velocity, sprite, color, line points, clip played, parameters) for the game to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float angularVelocity;
        public float gravityScale = 1;
        public Vector2 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>
        /// Mass is taken as 1 here, whereas Unity divides a Force or Impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Rigidbody : Component { public Vector3 velocity; }

    public class Collider2D : Behaviour { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { public Vector2 size, offset; }

    public class HingeJoint2D : Behaviour { }

    public class PointEffector2D : Behaviour { public int colliderMask; }

    public static class Physics2D { public static Vector2 gravity = new Vector2(0, -9.81f); }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>No 3D physics scene is simulated, so a ray hits nothing.</summary>
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
    }

    public struct LayerMask
    {
        public int value;
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        public static implicit operator int(LayerMask m) { return m.value; }
        /// <summary>The project's layer names get fixed numbers from 8 on, in the order they are first asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that is not among the project's layers. Here any new
            // name gets the next number instead: with only Default stored, Count is 1, so the
            // first new name gets 8 and the next gets 9. From the 25th new name on, every name
            // shares 31. A null name is stored as the empty string.
            if (!layers.TryGetValue(layerName ?? "", out int n)) layers[layerName ?? ""] = n = Math.Min(31, 7 + layers.Count);
            return n;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
    }

    public class Material : Object { public Vector2 mainTextureOffset; }

    public class MeshRenderer : Renderer
    {
        [NonSerialized] Material instance;
        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] public readonly List<string> triggers = new List<string>();
        public void SetInteger(string name, int value) { ints[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        [NonSerialized] public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public class AnimationCurve
    {
        public readonly List<Vector2> keys = new List<Vector2>();
        public int AddKey(float time, float value) { keys.Add(new Vector2(time, value)); return keys.Count - 1; }
    }

    public class ParticleSystem : Component
    {
        public float forceX;
        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }

        public struct ForceOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ForceOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public float xMultiplier { get { return system.forceX; } set { system.forceX = value; } }
        }
    }

    /// <summary>Maps screen pixels to world units linearly around the camera: orthographicSize units above and below the centre.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Every camera is handled as an unrotated orthographic one here, whereas Unity
            // projects a perspective camera through its field of view. For example,
            // orthographicSize 5 on a 1000-pixel-high screen gives 0.01 units per pixel.
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            Engine.FillSerialized(o);
            return o;
        }
    }

    public static class Resources
    {
        /// <summary>No asset is shipped, so every load gives null, as Unity does for a missing asset.</summary>
        public static T Load<T>(string path) where T : Object { return null; }
    }
}
