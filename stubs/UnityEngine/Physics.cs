// Stand-in for the Unity engine (headless): Physics ray/sphere casts against BoxColliders, Camera projection, RectTransformUtility.
using System;
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return Intersect(ray, 0f, maxDistance, ref hitInfo);
        }

        internal virtual bool Intersect(Ray ray, float radius, float maxDistance, ref RaycastHit hit)
        {
            // The base collider never reports a hit, so only BoxCollider can be struck by casts in
            // this stub. In Unity, other colliders such as sphere, capsule and mesh colliders are
            // hit according to their own shapes.
            return false;
        }
    }

    /// <summary>An oriented box (center, size) in the object's local space, hit through its transform; a ray starting inside misses it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Ray ray, float radius, float maxDistance, ref RaycastHit hit)
        {
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 s = t.lossyScale;
            var pad = new Vector3(Pad(radius, s.x), Pad(radius, s.y), Pad(radius, s.z));
            Vector3 min = center - size * 0.5f - pad, max = center + size * 0.5f + pad;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            if (!Slab(o.x, d.x, min.x, max.x, ref tMin, ref tMax) || !Slab(o.y, d.y, min.y, max.y, ref tMin, ref tMax)
                || !Slab(o.z, d.z, min.z, max.z, ref tMin, ref tMax) || tMin < 0f || tMin > maxDistance)
            {
                return false;
            }
            hit = new RaycastHit { collider = this, distance = tMin, point = ray.GetPoint(tMin) };
            return true;
        }

        private static float Pad(float radius, float scale)
        {
            return scale == 0f ? 0f : radius / Math.Abs(scale);
        }

        private static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }

    public static class Physics
    {
        private const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>Nearest hit of a ray (or a sphere, approximated by widening each box) against active enabled colliders whose layer is in the mask.</summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in World.Colliders())
            {
                var hit = default(RaycastHit);
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Intersect(ray, radius, maxDistance, ref hit)
                    && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }

    /// <summary>Perspective or orthographic projection through the camera's transform, over Screen.width x Screen.height pixels (times rect).</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        private Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        private float aspect => pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f;

        private float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
            float h = HalfHeightAt(v.z);
            Rect px = pixelRect;
            if (h == 0f)
            {
                return new Vector3(px.x, px.y, v.z);
            }
            return new Vector3(px.x + (v.x / (h * aspect) + 1f) * 0.5f * px.width, px.y + (v.y / h + 1f) * 0.5f * px.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect px = pixelRect;
            float h = HalfHeightAt(position.z);
            float nx = (position.x - px.x) / px.width * 2f - 1f, ny = (position.y - px.y) / px.height * 2f - 1f;
            var local = new Vector3(nx * h * aspect, ny * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
            {
                return new Ray(near, transform.forward);
            }
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }

    /// <summary>UI is screen-space overlay here: a RectTransform's world x/y are screen pixels, whatever camera is passed.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            // This always succeeds and ignores the rect's plane and the camera. Unity returns
            // false when the ray through the screen point does not meet the rectangle's plane.
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            return rect.rect.Contains(local);
        }
    }
}
