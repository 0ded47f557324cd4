// Stand-in for the Unity engine's 2D trigger contacts (UnityEngine.Collider2D, BoxCollider2D,
// CircleCollider2D). No physics engine: each frame, colliders that have begun to overlap send
// OnTriggerEnter2D to the scripts on both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal Vector2 Center { get { Vector3 p = transform.position; return new Vector2(p.x + offset.x, p.y + offset.y); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        /// <summary>
        /// The box stays axis-aligned here: the transform's rotation is ignored, unlike Unity,
        /// where a rotated box collider turns with its object.
        /// </summary>
        internal Vector2 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }
    }

    internal static class Physics2DContacts
    {
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        /// <summary>
        /// Any two overlapping colliders on different objects raise the message, unlike Unity,
        /// which also needs isTrigger on one of them and a Rigidbody2D, and sends OnTriggerStay2D
        /// and OnTriggerExit2D as well.
        /// </summary>
        internal static void Step()
        {
            var colliders = Engine.SceneObjects().OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(a, b)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    Send(a, b);
                    Send(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled) Engine.Call(b, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(ca.Center, cb.Center) <= ca.WorldRadius + cb.WorldRadius;
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 ea = ba.HalfExtents, eb = bb.HalfExtents;
                return Math.Abs(ba.Center.x - bb.Center.x) <= ea.x + eb.x && Math.Abs(ba.Center.y - bb.Center.y) <= ea.y + eb.y;
            }
            var box = (a as BoxCollider2D) ?? (BoxCollider2D)b;
            var circle = (a as CircleCollider2D) ?? (CircleCollider2D)b;
            Vector2 e = box.HalfExtents, c = circle.Center, bc = box.Center;
            var nearest = new Vector2(Mathf.Clamp(c.x, bc.x - e.x, bc.x + e.x), Mathf.Clamp(c.y, bc.y - e.y, bc.y + e.y));
            return Vector2.Distance(nearest, c) <= circle.WorldRadius;
        }
    }
}
