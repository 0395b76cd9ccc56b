// Stand-in for the Unity engine (not Unity's code): box colliders, CharacterController, Rigidbody, raycasts.
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public bool Intersects(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
        /// <summary>A point on the surface counts as inside.</summary>
        public bool Contains(Vector3 p)
        {
            const float e = 1e-4f;
            return p.x >= min.x - e && p.x <= max.x + e && p.y >= min.y - e && p.y <= max.y + e && p.z >= min.z - e && p.z <= max.z + e;
        }
    }

    /// <summary>Every collider is an axis-aligned box (center, size) in its object's space, scaled but not rotated.</summary>
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
                Vector3 h = Vector3.Scale(s, size) / 2;
                h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
                return new Bounds { min = c - h, max = c + h };
            }
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Adds the whole motion with no collision test, whereas Unity's CharacterController.Move
        /// stops at colliders in the way and slides along them.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            // Passes -1, so every layer is tested, whereas Unity's overload without a mask uses
            // the default raycast layers, which leave out the Ignore Raycast layer.
            return Raycast(origin, direction, out hit, maxDistance, -1);
        }

        /// <summary>The nearest box hit on the masked layers; a box that holds the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Collider c in go.components.OfType<Collider>())
                {
                    if (!c.enabled) continue;
                    Bounds b = c.bounds;
                    if (b.Contains(origin)) continue;
                    float near = 0, far = maxDistance;
                    if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
                        || !Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far) || near >= hit.distance) continue;
                    hit = new RaycastHit { distance = near, point = origin + d * near, collider = c };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > near) near = t1;
            if (t2 < far) far = t2;
            return near <= far;
        }
    }
}
