// Stand-in for the Unity engine's 2D physics: box colliders, point/ray picking and trigger enter messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal virtual bool Contains(Vector2 world) => false;
        internal virtual Rect WorldBounds() => new Rect();
    }

    /// <summary>A box of size around offset in the object's local space (position, rotation and scale apply).</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override bool Contains(Vector2 world)
        {
            Vector3 p = transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z));
            return Math.Abs(p.x - offset.x) <= size.x / 2f + 1e-5f && Math.Abs(p.y - offset.y) <= size.y / 2f + 1e-5f;
        }

        internal override Rect WorldBounds()
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                Vector3 c = transform.TransformPoint(new Vector3(offset.x + (i % 2 - 0.5f) * size.x, offset.y + (i / 2 - 0.5f) * size.y, 0f));
                minX = Math.Min(minX, c.x); maxX = Math.Max(maxX, c.x);
                minY = Math.Min(minY, c.y); maxY = Math.Max(maxY, c.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The enabled collider on the layers of layerMask under origin: the game casts with a zero direction to pick
        /// what is under the pointer, so direction and distance are not looked at.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D hit = Engine.Collect<Collider2D>().Find(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(origin));
            return new RaycastHit2D { collider = hit };
        }

        /// <summary>Sends OnTriggerEnter2D(other) to both objects when two colliders (not one inside the other's object tree)
        /// start to overlap and one of them is a trigger.</summary>
        internal static void Simulate()
        {
            List<Collider2D> all = Engine.Collect<Collider2D>().FindAll(c => c.enabled);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    Rect ra = a.WorldBounds(), rb = b.WorldBounds();
                    const float e = 1e-4f;
                    if (ra.x < rb.x + rb.width - e && rb.x < ra.x + ra.width - e && ra.y < rb.y + rb.height - e && rb.y < ra.y + ra.height - e) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }
            foreach (var (a, b) in now)
            {
                if (touching.Contains((a, b))) continue;
                if (!a.destroyed && !b.destroyed) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                if (!a.destroyed && !b.destroyed) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
