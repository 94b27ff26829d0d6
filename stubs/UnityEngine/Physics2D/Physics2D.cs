// Stand-in for Unity's Physics2D queries and RaycastHit2D (engine not available here): point and swept-circle tests in world space, no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        /// <summary>The cast circle's centre at first contact.</summary>
        public Vector2 centroid;
        /// <summary>Unit, from the surface toward the circle's centre.</summary>
        public Vector2 normal;
        public float distance;
        /// <summary>
        /// Always gives the collider's own transform, whereas Unity's RaycastHit2D.transform gives
        /// the attached Rigidbody2D's transform when there is one.
        /// </summary>
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled) continue;
                CircleCollider2D circle = c as CircleCollider2D;
                Vector2[] outline = c.Outline();
                if (circle != null ? (point - circle.Centre).magnitude <= circle.WorldRadius : outline != null && outline.Length > 2 && Winding(outline, point) != 0)
                    found.Add(c);
            }
            return found.ToArray();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance) =>
            Sweep(origin, radius, direction, distance, null, false);

        /// <summary>Hits of a circle moved from origin along direction, nearest first. A cast that starts
        /// overlapping a collider hits it at distance 0.</summary>
        internal static RaycastHit2D[] Sweep(Vector2 origin, float radius, Vector2 direction, float distance, Collider2D self, bool ignoreSiblings)
        {
            Vector2 d = direction.normalized;
            Rigidbody2D body = self == null ? null : self.attachedRigidbody;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || c == self) continue;
                if (ignoreSiblings && (c.gameObject == self.gameObject || body != null && c.attachedRigidbody == body)) continue;
                if (Hit(c, origin, radius, d, distance, out RaycastHit2D h)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // A circle collider is its centre widened by its radius; a box or polygon is its outline.
        static bool Hit(Collider2D c, Vector2 o, float r, Vector2 d, float max, out RaycastHit2D hit)
        {
            hit = default(RaycastHit2D);
            CircleCollider2D circle = c as CircleCollider2D;
            Vector2[] v = circle != null ? new[] { circle.Centre } : c.Outline();
            if (v == null || v.Length == 0) return false;
            float R = circle != null ? circle.WorldRadius : 0, reach = r + R, t;
            bool inside = circle == null && v.Length > 2 && Winding(v, o) != 0;
            Vector2 q = Closest(v, o), n;
            if (inside || (o - q).magnitude <= reach)
            {
                t = 0;
                n = (inside ? q - o : o - q).normalized;
                if (n == Vector2.zero) n = -d;
            }
            else
            {
                t = float.PositiveInfinity;
                n = Vector2.zero;
                for (int i = 0; i < v.Length; i++)
                {
                    Vector2 a = v[i], e = v[(i + 1) % v.Length] - a;
                    float tc = RayCircle(o, d, a, reach);
                    if (tc < t)
                    {
                        t = tc;
                        n = (o + d * tc - a).normalized;
                    }
                    if (e.sqrMagnitude == 0) continue;
                    Vector2 en = new Vector2(-e.y, e.x).normalized;
                    float s0 = Vector2.Dot(o - a, en), dn = Vector2.Dot(d, en);
                    if (s0 < 0)
                    {
                        en = -en;
                        s0 = -s0;
                        dn = -dn;
                    }
                    if (dn >= 0) continue;
                    float te = (s0 - reach) / -dn, along = Vector2.Dot(o + d * te - a, e) / e.sqrMagnitude;
                    if (along >= 0 && along <= 1 && te < t)
                    {
                        t = te;
                        n = en;
                    }
                }
                if (t > max) return false;
            }
            hit = new RaycastHit2D { collider = c, centroid = o + d * t, normal = n, distance = t };
            return true;
        }

        // First t >= 0 at which o + d t is r from c (d a unit vector), or infinity.
        static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 f = o - c;
            float b = Vector2.Dot(f, d), disc = b * b - (f.sqrMagnitude - r * r);
            if (disc < 0) return float.PositiveInfinity;
            float t = -b - Mathf.Sqrt(disc);
            return t >= 0 ? t : float.PositiveInfinity;
        }

        static Vector2 Closest(Vector2[] v, Vector2 p)
        {
            Vector2 best = v[0];
            for (int i = 0; i < v.Length; i++)
            {
                Vector2 a = v[i], e = v[(i + 1) % v.Length] - a;
                float s = e.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0;
                Vector2 q = a + e * s;
                if ((q - p).sqrMagnitude < (best - p).sqrMagnitude) best = q;
            }
            return best;
        }

        // Non-zero winding number: the point is inside the outline.
        static int Winding(Vector2[] v, Vector2 p)
        {
            int w = 0;
            for (int i = 0; i < v.Length; i++)
            {
                Vector2 a = v[i], b = v[(i + 1) % v.Length];
                float cross = (b.x - a.x) * (p.y - a.y) - (p.x - a.x) * (b.y - a.y);
                if (a.y <= p.y) { if (b.y > p.y && cross > 0) w++; }
                else if (b.y <= p.y && cross < 0) w--;
            }
            return w;
        }
    }
}
