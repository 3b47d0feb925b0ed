// Stand-in for the engine's built-in components and assets that the scripts in src/ use: 2D physics (only
// velocity, forces and overlap tests: no gravity or collision solving), Animator parameters, an orthographic
// Camera, sprites and audio. Nothing is drawn or heard. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Host.Step;
    }

    /// <summary>An axis-aligned box of the given size around its transform.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
            rigidbody = other.GetComponent<Rigidbody2D>();
        }

        public GameObject gameObject { get; }

        public Rigidbody2D rigidbody { get; }
    }

    public static class Physics2D
    {
        /// <summary>The first active collider on a layer in layerMask within radius of point, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var collider in Host.Live<Collider2D>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                Bounds box = collider.bounds;
                float dx = Math.Max(Math.Abs(point.x - box.center.x) - box.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - box.center.y) - box.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius)
                    return collider;
            }
            return null;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "Enemy" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    /// <summary>Keeps the parameters it is given; a trigger once set reads true. No states play.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
    }

    /// <summary>An orthographic camera over the whole screen.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float Height => 2 * orthographicSize;
        float Width => Height * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Width + 0.5f, (p.y - c.y) / Height + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * Width, c.y + (p.y - 0.5f) * Height, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }

    public class Sprite : Object
    {
    }

    /// <summary>Its sprite is drawn as a unit square scaled by the transform.</summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        /// <summary>Every clip played with PlayClipAtPoint since the host started.</summary>
        public static readonly List<AudioClip> OneShots = new List<AudioClip>();

        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => OneShots.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
