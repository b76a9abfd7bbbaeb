// Stand-in for Unity's engine (UnityEngine): colliders as axis-aligned boxes, Rigidbody state,
// Physics.Raycast (slab test, nearest box) and Camera (pinhole projection from its transform).
using System;

namespace UnityEngine
{
    internal struct Box
    {
        public Vector3 min, max;
        public bool Overlaps(Box o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    }

    /// <summary>Bounds: a box of size 1 (BoxCollider: center and size) around the transform, scaled by lossyScale.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        internal Box Box()
        {
            var t = transform;
            Vector3 c = t.localToWorldMatrix.MultiplyPoint3x4(LocalCenter), s = Vector3.Scale(LocalSize, t.lossyScale);
            var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            return new Box { min = c - h, max = c + h };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    /// <summary>Keeps its physics state; it does not simulate.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, force, torque;
        public bool useGravity = true;
        [NonSerialized] bool sleeping;
        public void AddForce(Vector3 f) { force += f; sleeping = false; }
        public void AddTorque(Vector3 t) { torque += t; sleeping = false; }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public bool IsSleeping() => sleeping;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2); // all but "Ignore Raycast"

        /// <summary>The nearest enabled collider box of an active scene object that the ray enters
        /// (objects on the Ignore Raycast layer and boxes containing the origin are skipped).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance; bool found = false;
            foreach (var c in Engine.LiveColliders())
            {
                if (((1 << c.gameObject.layer) & DefaultRaycastLayers) == 0) continue;
                var b = c.Box();
                float tmin = 0f, tmax = float.PositiveInfinity; bool miss = false, inside = true;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                    if (o < lo || o > hi) inside = false;
                    if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) miss = true; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                    tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                    if (tmin > tmax) miss = true;
                }
                if (miss || inside || tmin > best) continue;
                best = tmin; found = true;
                hitInfo = new RaycastHit { collider = c, distance = tmin, point = ray.GetPoint(tmin) };
            }
            return found;
        }
    }

    /// <summary>Perspective camera looking along its transform's forward; aspect from Screen and rect.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        Rect viewport = new Rect(0, 0, 1, 1);
        public Rect rect { get => viewport; set => viewport = value; }
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

        /// <summary>The first enabled camera on an active scene object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.ActiveSceneObjects())
                    if (go.tag == "MainCamera")
                        foreach (var c in go.components) if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
                return null;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        /// <summary>x, y in 0..1 across the camera's rect; z the distance along the camera's forward.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var t = transform;
            var p = Quaternion.Inverse(t.rotation) * (position - t.position);
            float th = TanHalf, z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(0.5f + 0.5f * p.x / (z * th * aspect), 0.5f + 0.5f * p.y / (z * th), p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            var r = rect;
            return new Vector3((r.x + v.x * r.width) * Screen.width, (r.y + v.y * r.height) * Screen.height, v.z);
        }
        /// <summary>The world point at viewport x, y and distance z along the camera's forward.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float th = TanHalf;
            var local = new Vector3((position.x * 2f - 1f) * th * aspect * position.z, (position.y * 2f - 1f) * th * position.z, position.z);
            return transform.position + transform.rotation * local;
        }
        /// <summary>A ray from the near plane through the screen pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var r = rect;
            float vx = (position.x / Screen.width - r.x) / r.width, vy = (position.y / Screen.height - r.y) / r.height;
            float th = TanHalf;
            var local = new Vector3((vx * 2f - 1f) * th * aspect, (vy * 2f - 1f) * th, 1f);
            var t = transform;
            var dir = t.rotation * local;
            return new Ray(t.position + dir * nearClipPlane, dir);
        }
    }
}
