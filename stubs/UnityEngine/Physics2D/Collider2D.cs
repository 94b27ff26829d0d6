// Stand-in for Unity's 2D colliders (Collider2D, CircleCollider2D, BoxCollider2D, PolygonCollider2D, CompositeCollider2D), engine not available here: shapes for Physics2D's geometric queries, no simulation.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>World-space outline of a box or polygon; null for shapes without one.</summary>
        internal virtual Vector2[] Outline() => null;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal Vector2 Centre => transform.TransformPoint(offset);
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        /// <summary>Sweeps this circle from its world centre. As in Unity, a hit's centroid is where the
        /// collider's transform would be at contact (the offset left out), so centroid + offset is the centre.</summary>
        public int Cast(Vector2 direction, RaycastHit2D[] results, float distance, bool ignoreSiblingColliders)
        {
            Vector2 start = Centre, body = transform.position;
            RaycastHit2D[] hits = Physics2D.Sweep(start, WorldRadius, direction, distance, this, ignoreSiblingColliders);
            int n = System.Math.Min(hits.Length, results.Length);
            for (int i = 0; i < n; i++)
            {
                results[i] = hits[i];
                results[i].centroid -= start - body;
            }
            return n;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2[] Outline()
        {
            Vector2 h = size / 2;
            return new Vector2[]
            {
                transform.TransformPoint(offset + new Vector2(-h.x, -h.y)), transform.TransformPoint(offset + new Vector2(h.x, -h.y)),
                transform.TransformPoint(offset + new Vector2(h.x, h.y)), transform.TransformPoint(offset + new Vector2(-h.x, h.y))
            };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public bool usedByComposite;
        [SerializeField] Vector2[] m_Path = new Vector2[0];

        /// <summary>The game only uses path 0, so one path is kept.</summary>
        public void SetPath(int index, Vector2[] points) { m_Path = (Vector2[])points.Clone(); }

        internal override Vector2[] Outline()
        {
            Vector2[] w = new Vector2[m_Path.Length];
            for (int i = 0; i < w.Length; i++) w[i] = transform.TransformPoint(m_Path[i] + offset);
            return w;
        }
    }

    /// <summary>Has no shape of its own: the polygons that feed it are tested directly.</summary>
    public class CompositeCollider2D : Collider2D
    {
        public enum GeometryType { Polygons }
        public enum GenerationType { Synchronous }
        public GeometryType geometryType;
        public GenerationType generationType;
    }
}
