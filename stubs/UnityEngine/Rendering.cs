// Stand-in for the Unity engine's visual side (Camera, renderers, art assets, legacy Animation): state only, nothing is drawn.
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

        /// <summary>The first enabled camera on an active scene object.</summary>
        public static Camera main => Engine.Collect<Camera>().Find(c => c.enabled);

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
    }

    /// <summary>Draw order and material of something visible.</summary>
    public class Renderer : Component
    {
        public Material material { get; set; }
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
        public Shader shader { get; set; }
    }

    public sealed class Shader : Object
    {
        /// <summary>A shader placeholder carrying that name.</summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);

        /// <summary>A sprite over that part of the texture, named after it.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture != null ? texture.name : "" };
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Legacy animation: plays its clip for length seconds (its own, else the clip's; from enable on) and calls each
    /// event's method by name on its own GameObject when the play time reaches the event's time.</summary>
    public sealed class Animation : Behaviour
    {
        float length;
        string events;
        [NonSerialized] float time;
        [NonSerialized] int nextEvent;

        public AnimationClip clip { get; set; }
        [field: NonSerialized] public bool isPlaying { get; private set; }

        public bool Play()
        {
            time = 0f;
            nextEvent = 0;
            return isPlaying = clip != null;
        }

        internal override void EngineEnabled() { Play(); }

        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            var evs = new List<KeyValuePair<float, string>>();
            if (!string.IsNullOrEmpty(events)) foreach (string e in events.Split(',')) evs.Add(new KeyValuePair<float, string>(float.Parse(e.Split(':')[0], CultureInfo.InvariantCulture), e.Split(':')[1].Trim()));
            evs.Sort((a, b) => a.Key.CompareTo(b.Key));
            while (isPlaying && !destroyed && nextEvent < evs.Count && evs[nextEvent].Key <= time + 1e-5f) gameObject.SendMessage(evs[nextEvent++].Value);
            if (time >= (length > 0f ? length : clip.length)) isPlaying = false;
        }
    }
}
