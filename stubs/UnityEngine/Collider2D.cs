// Stand-in for UnityEngine.Collider2D, CircleCollider2D and BoxCollider2D: shapes for trigger overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine.Step sends OnTriggerEnter2D/OnTriggerExit2D when two enabled colliders on objects active
    /// in hierarchy start or stop overlapping. No Rigidbody2D is needed; isTrigger is kept but not required.
    /// A bare Collider2D is a point; boxes are axis-aligned.
    /// </summary>
    public class Collider2D : Behaviour
    {
        internal static readonly List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        private Vector2 center;
        private Vector2 extents;

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 Center
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                return new Vector2(c.x, c.y);
            }
        }

        /// <summary>Half width and half height of the world box; for a circle x is the radius.</summary>
        internal virtual Vector2 Extents { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return true; } }

        /// <summary>The frame's trigger phase: exits of pairs no longer touching, then enters of new pairs.</summary>
        internal static void RunTriggers()
        {
            List<Collider2D> live = Engine.colliders.FindAll(c => !c.isDestroyed && c.isEnabled && c.owner.activeInHierarchy);
            foreach (Collider2D c in live)
            {
                c.center = c.Center;
                c.extents = c.Extents;
            }
            // Sweep along x: only colliders whose x ranges meet are tested.
            live.Sort((p, q) => (p.center.x - p.extents.x).CompareTo(q.center.x - q.extents.x));
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D a = live[i];
                for (int j = i + 1; j < live.Count && live[j].center.x - live[j].extents.x <= a.center.x + a.extents.x; j++)
                {
                    Collider2D b = live[j];
                    if (!ReferenceEquals(a.owner, b.owner) && a.Overlaps(b))
                    {
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(touching);
            HashSet<(Collider2D, Collider2D)> after = new HashSet<(Collider2D, Collider2D)>(now);
            List<(Collider2D, Collider2D)> ended = touching.FindAll(pair => !after.Contains(pair));
            touching.Clear();
            touching.AddRange(now);
            foreach ((Collider2D a, Collider2D b) in ended)
            {
                Notify("OnTriggerExit2D", a, b);
                Notify("OnTriggerExit2D", b, a);
            }
            foreach ((Collider2D a, Collider2D b) in now.FindAll(pair => !before.Contains(pair)))
            {
                Notify("OnTriggerEnter2D", a, b);
                Notify("OnTriggerEnter2D", b, a);
            }
        }

        /// <summary>To every script on the collider's object, disabled ones included (as in Unity).</summary>
        private static void Notify(string message, Collider2D self, Collider2D other)
        {
            foreach (Component c in self.owner.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.isDestroyed && !self.owner.isDestroyed)
                {
                    Engine.Send(mb, message, other);
                }
            }
        }

        /// <summary>Uses the centre and extents RunTriggers took this frame.</summary>
        private bool Overlaps(Collider2D other)
        {
            Vector2 a = center, b = other.center;
            Vector2 ea = extents, eb = other.extents;
            if (IsCircle && other.IsCircle)
            {
                float r = ea.x + eb.x;
                return (a - b).sqrMagnitude <= r * r;
            }
            if (!IsCircle && !other.IsCircle)
            {
                return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y;
            }
            Vector2 circle = IsCircle ? a : b, box = IsCircle ? b : a;
            Vector2 half = IsCircle ? eb : ea;
            float radius = IsCircle ? ea.x : eb.x;
            Vector2 nearest = new Vector2(
                Math.Clamp(circle.x, box.x - half.x, box.x + half.x),
                Math.Clamp(circle.y, box.y - half.y, box.y + half.y));
            return (circle - nearest).sqrMagnitude <= radius * radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }

        internal override bool IsCircle { get { return false; } }
    }
}
