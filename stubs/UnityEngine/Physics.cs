// Stand-in for Unity's 2D physics: layers, box colliders, rays against them (nearest first)
// and a rigid body that keeps its body type and, when dynamic, flies under gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            // An unknown name is added as a new layer here; Unity returns -1 for it.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        Vector2 Center => (Vector2)transform.position + offset;

        internal bool Contains(Vector2 p) => Math.Abs(p.x - Center.x) <= size.x / 2 && Math.Abs(p.y - Center.y) <= size.y / 2;

        // Slab test: the distance along the ray where it enters the box, 0 when it starts inside.
        internal bool Cast(Vector2 origin, Vector2 dir, float max, out float enter)
        {
            enter = 0f;
            float exit = max;
            return Slab(origin.x, dir.x, Center.x, size.x / 2, ref enter, ref exit)
                && Slab(origin.y, dir.y, Center.y, size.y / 2, ref enter, ref exit);
        }

        static bool Slab(float o, float d, float c, float half, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-9f) return Math.Abs(o - c) <= half;
            float a = (c - half - o) / d, b = (c + half - o) / d;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var g in Engine.SceneObjects.Where(g => (layerMask & 1 << g.layer) != 0))
                foreach (var c in g.components.OfType<BoxCollider2D>())
                    if (c.enabled && c.Cast(origin, dir, distance, out float t))
                        hits.Add(new RaycastHit2D { point = origin + dir * t, distance = t, collider = c });
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        Vector2 velocity;

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
        {
            // The force becomes velocity as if the mass were 1, with no spin from the position;
            // Unity divides by mass and adds torque for an off-center point.
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force;
        }

        internal void Step(float dt)
        {
            if (bodyType != RigidbodyType2D.Dynamic) { velocity = Vector2.zero; return; }
            velocity.y -= 9.81f * dt;
            transform.Translate(velocity * dt);
        }
    }
}
