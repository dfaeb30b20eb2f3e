// Stand-in for Unity's colliders, cameras and ray and point queries. Colliders are boxes of the
// given size around their object's world position; a camera maps screen to world one to one.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>Width and height of the box (in world units, the same as screen pixels).</summary>
        public Vector2 size = new Vector2(40, 40);

        /// <summary>
        /// The box ignores the transform's scale and rotation, unlike Unity's colliders, which
        /// follow them.
        /// </summary>
        internal bool Contains(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }

        /// <summary>Distance along the ray to the box, or -1 when the ray misses it.</summary>
        internal float RayDistance(Vector2 origin, Vector2 dir)
        {
            Vector3 c = transform.position;
            float tmin = 0, tmax = float.PositiveInfinity;
            float[] o = { origin.x, origin.y };
            float[] d = { dir.x, dir.y };
            float[] lo = { c.x - size.x / 2, c.y - size.y / 2 };
            float[] hi = { c.x + size.x / 2, c.y + size.y / 2 };
            for (int i = 0; i < 2; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : -1;
        }
    }

    public class Collider : Behaviour
    {
        public Vector2 size = new Vector2(40, 40);

        internal bool Contains(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        /// <summary>An enabled collider of an active object under the point, nearest the camera.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                // Only the first Collider2D of each object is tested here and in Raycast, while
                // Unity tests all of an object's colliders.
                var c = go.GetComponent<Collider2D>();
                if (c != null && c.enabled && c.Contains(point) && (best == null || go.transform.position.z <= best.transform.position.z))
                    best = c;
            }
            return best;
        }

        /// <summary>The first collider on the layers of the mask that the ray meets; at equal distance, the one nearest the camera.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float best = float.PositiveInfinity;
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                var c = go.GetComponent<Collider2D>();
                if (c == null || !c.enabled)
                    continue;
                float t = c.RayDistance(origin, direction);
                if (t < 0 || t > distance)
                    continue;
                if (t < best || (t == best && go.transform.position.z <= hit.collider.transform.position.z))
                {
                    best = t;
                    hit.collider = c;
                }
            }
            return hit;
        }
    }

    public static class Physics
    {
        /// <summary>The 3D collider nearest the camera under the ray's screen point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Only the ray origin's x and y count here: the direction and the depth are ignored.
            // Unity traces the ray through 3D space.
            hitInfo = new RaycastHit();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                var c = go.GetComponent<Collider>();
                if (c != null && c.enabled && c.Contains(ray.origin)
                    && (hitInfo.collider == null || go.transform.position.z <= hitInfo.collider.transform.position.z))
                    hitInfo.collider = c;
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    // The camera's enabled state is not checked, while Unity's Camera.main takes
                    // only an enabled camera.
                    var cam = go.GetComponent<Camera>();
                    if (cam != null)
                        return cam;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The camera's own position plays no part in the ray, unlike in Unity.
            return new Ray(new Vector3(position.x, position.y, -10000), new Vector3(0, 0, 1));
        }
    }
}
