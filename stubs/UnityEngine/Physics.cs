// Stand-in of the game engine's (Unity's) API for running the project's scripts here; it is not the engine.
// Rays against box colliders, and the camera's rays through screen points.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray, maxDistance, out hitInfo);
        internal virtual bool Cast(Ray ray, float maxDistance, out RaycastHit hit) { hit = default; return false; }
    }

    /// <summary>The unit cube scaled, turned and placed by the object's transform.</summary>
    public class BoxCollider : Collider
    {
        internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var t = transform;
            var inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity, side = 0;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float h = Math.Abs(t.localScale[i]) / 2;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h || o[i] > h) return false;
                    continue;
                }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i], n = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); n = 1; }
                if (t1 > near) { near = t1; axis = i; side = n; }
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            // A ray that starts inside the box does not hit it.
            if (axis < 0 || near < 0 || near > maxDistance) return false;
            var normal = Vector3.zero;
            normal[axis] = side;
            hit = new RaycastHit { point = ray.GetPoint(near), normal = t.rotation * normal, distance = near, collider = this };
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest hit of enabled colliders of the scene on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var go in Engine.Objects)
                foreach (var c in go.comps.OfType<Collider>())
                    if (c.enabled && (layerMask & (1 << go.layer)) != 0 && c.Cast(ray, maxDistance, out var h) && (!found || h.distance < hitInfo.distance))
                    {
                        hitInfo = h;
                        found = true;
                    }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    public class Camera : Behaviour
    {
        /// <summary>Viewport, in fractions of the screen from the bottom-left.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        /// <summary>The first enabled camera of the scene.</summary>
        public static Camera main => Engine.Objects.SelectMany(g => g.comps.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        /// <summary>A ray from the near plane through a screen pixel (origin bottom-left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            float nx = (position.x - px) / pw * 2 - 1, ny = (position.y - py) / ph * 2 - 1, aspect = pw / ph;
            var t = transform;
            if (orthographic)
                return new Ray(t.position + t.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane), t.rotation * Vector3.forward);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var p = t.rotation * new Vector3(nx * tan * aspect * nearClipPlane, ny * tan * nearClipPlane, nearClipPlane);
            return new Ray(t.position + p, p);
        }
    }
}
