// Stand-in for Unity's 2D physics (not a physics engine): only enabled CircleCollider2D of active objects
// take part in the queries; bodies move only by what the scripts and the host set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static IEnumerable<CircleCollider2D> Circles()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Circles().Where(c => Vector2.Distance(c.Centre, point) <= c.radius).ToArray();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            return Sweep(origin, radius, direction, distance, null, Vector2.zero);
        }

        /// <summary>Every collider the moving circle touches within distance, nearest first; the centroid
        /// is the moving circle's centre at contact less shift.</summary>
        internal static RaycastHit2D[] Sweep(Vector2 origin, float radius, Vector2 direction, float distance, GameObject skip, Vector2 shift)
        {
            Vector2 u = direction.normalized;
            List<KeyValuePair<float, RaycastHit2D>> hits = new List<KeyValuePair<float, RaycastHit2D>>();
            foreach (CircleCollider2D c in Circles())
            {
                if (c.gameObject == skip)
                {
                    continue;
                }
                Vector2 d = c.Centre - origin;
                float r = radius + c.radius;
                float t = 0;
                if (d.magnitude > r)
                {
                    float b = d.x * u.x + d.y * u.y;
                    float q = b * b - d.magnitude * d.magnitude + r * r;
                    t = q < 0 ? -1 : b - (float)System.Math.Sqrt(q);
                    if (t < 0 || t > distance)
                    {
                        continue;
                    }
                }
                Vector2 at = origin + u * t;
                hits.Add(new KeyValuePair<float, RaycastHit2D>(t, new RaycastHit2D { collider = c, centroid = at - shift, normal = (at - c.Centre).normalized }));
            }
            return hits.OrderBy(h => h.Key).Select(h => h.Value).ToArray();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 centroid;
        public Vector2 normal;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Centre { get { return transform.TransformPoint(offset); } }

        /// <summary>Sweeps this circle from its world centre, skipping colliders on its own object; the
        /// centroid is where the object (transform.position) stands at contact.</summary>
        public int Cast(Vector2 direction, RaycastHit2D[] results, float distance)
        {
            float radius = this is CircleCollider2D circle ? circle.radius : 0;
            RaycastHit2D[] hits = Physics2D.Sweep(Centre, radius, direction, distance, gameObject, Centre - (Vector2)transform.position);
            int n = System.Math.Min(hits.Length, results.Length);
            System.Array.Copy(hits, results, n);
            return n;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
        public bool usedByComposite;
        Vector2[] _path;

        /// <summary>Kept; not used in the queries.</summary>
        public void SetPath(int index, Vector2[] points)
        {
            _path = points;
        }
    }

    public class CompositeCollider2D : Collider2D
    {
        public enum GeometryType { Outlines, Polygons }
        public enum GenerationType { Synchronous, Manual }

        public GeometryType geometryType;
        public GenerationType generationType;
    }

    public class BoxCollider : Behaviour
    {
    }

    /// <summary>The other object of a contact; the host makes it.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public enum RigidbodyConstraints2D
    {
        None
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Material : Object
    {
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public bool isKinematic;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1;
        public PhysicsMaterial2D sharedMaterial;
        public Vector2 velocity;

        /// <summary>One physics step of 0.02 s of the force.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (0.02f / mass);
        }
    }
}
