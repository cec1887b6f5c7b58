// Stand-in for the Unity engine's visual side (Camera, renderers, assets, legacy Animation): state only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Orthographic camera; the screen maps at 100 pixels per world unit with the screen centre at the camera.</summary>
    public sealed class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;

        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;

        /// <summary>The first enabled camera on an active scene object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Collect<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) * PixelsPerUnit + Screen.width / 2f, (position.y - c.y) * PixelsPerUnit + Screen.height / 2f, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)), Vector3.forward); }
    }

    /// <summary>Draw order and material of something visible.</summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
        Material() { }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class Shader : Object
    {
        Shader() { }

        /// <summary>A shader placeholder carrying that name.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        protected Texture() { }

        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() { }
    }

    public sealed class Sprite : Object
    {
        Sprite() { rect = new Rect(0f, 0f, 100f, 100f); pivot = new Vector2(50f, 50f); }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        /// <summary>A sprite over that part of the texture, named after it; pivot is relative (0..1) as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture != null ? texture.name : "" };
        }
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Legacy animation: plays its clip for its length (on enable when playAutomatically) and calls each
    /// event's method by name on its GameObject when the play time reaches the event's time.</summary>
    public sealed class Animation : Behaviour
    {
        [SerializeField] AnimationClip clipField;
        [SerializeField] float length;
        [SerializeField] string events;
        [SerializeField] bool loop;
        [NonSerialized] float time;
        [NonSerialized] int nextEvent;
        [NonSerialized] bool playing;

        public AnimationClip clip { get { return clipField; } set { clipField = value; } }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return playing; } }

        float Length { get { return length > 0f || clipField == null ? length : clipField.length; } }

        public bool IsPlaying(string name) { return playing && clipField != null && clipField.name == name; }

        public bool Play()
        {
            if (clipField == null) return false;
            playing = true;
            time = 0f;
            nextEvent = 0;
            return true;
        }

        public bool Play(string animation) { return clipField != null && clipField.name == animation && Play(); }

        public void Stop() { playing = false; }

        internal override void EngineEnabled() { if (playAutomatically) Play(); }

        List<KeyValuePair<float, string>> Events()
        {
            var list = new List<KeyValuePair<float, string>>();
            if (string.IsNullOrEmpty(events)) return list;
            foreach (string e in events.Split(','))
            {
                string[] p = e.Split(':');
                list.Add(new KeyValuePair<float, string>(float.Parse(p[0], CultureInfo.InvariantCulture), p[1].Trim()));
            }
            list.Sort((a, b) => a.Key.CompareTo(b.Key));
            return list;
        }

        internal void Advance(float dt)
        {
            if (!playing) return;
            time += dt;
            List<KeyValuePair<float, string>> evs = Events();
            while (playing && !destroyed && nextEvent < evs.Count && evs[nextEvent].Key <= time + 1e-5f) gameObject.SendMessage(evs[nextEvent++].Value);
            if (time < Length) return;
            if (loop) { time = 0f; nextEvent = 0; }
            else playing = false;
        }
    }
}
