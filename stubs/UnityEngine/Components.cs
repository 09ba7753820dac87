// Stand-in for the Unity engine: renderers, 2D bodies and colliders, sound, camera and input. Nothing
// is drawn and nothing moves by itself; these keep, and where useful log, what they are asked.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Vector2 size;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        // Each renderer keeps its own material, as Renderer.material hands out an instance.
        internal override void Cloned()
        {
            material = new Material { color = material.color };
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        /// <summary>
        /// Only the size is given, from the sprite and this object's own localScale; Unity's bounds
        /// are world-space and also carry a center, parent scales and rotation.
        /// </summary>
        public Bounds bounds => new Bounds { size = new Vector3(sprite.size.x * transform.localScale.x, sprite.size.y * transform.localScale.y, 0) };
    }

    public class LineRenderer : Renderer
    {
        public float widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] points)
        {
            positions = (Vector3[])points.Clone();
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log("particles play at " + transform.position);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
    }

    // What a collision hands the scripts: the other object.
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(gameObject.name + " plays clip " + clip?.name);
        }

        public void Play()
        {
            // Stays true until Stop in this stub; Unity's turns false when the clip ends.
            isPlaying = true;
            Debug.Log(gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log(gameObject.name + " stops");
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Fixed at 480 by 800 in this stub; Unity reads the actual screen size.
        /// </summary>
        public int pixelWidth = 480, pixelHeight = 800;

        public static Camera main =>
            Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        // Orthographic: the screen's height spans twice orthographicSize in world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
        }
    }

    // Touches arrive as the mouse, as Unity passes them on a phone.
    public static class Input
    {
        internal static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// The button number is ignored here, so every button reads the one touch; Unity tracks
        /// each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => up;

        // The host's part: the finger is at the screen point, pressed or lifted, for the next frame.
        public static void Touch(Vector3 position, bool pressed)
        {
            mousePosition = position;
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }
    }
}
