// Stand-in for the Unity 4 engine: physics in its plainest form. Sphere and box colliders, trigger
// enter and exit between overlapping colliders, raycasts with distance and layer mask (blind to the
// colliders they start in), and the mouse messages (OnMouseDown and the rest) sent to the collider
// under the pointer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's physics with sphere and box colliders only. Raycasts keep the nearest hit
    /// among enabled colliders. Physics.Step compares this frame's overlapping trigger pairs with
    /// the last frame's to send enter and exit messages. MouseEvents raycasts through the enabled
    /// cameras, deepest first, to send the mouse messages.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// This is always the collider's own transform here, while Unity gives the transform of the
        /// attached Rigidbody when there is one.
        /// </summary>
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(Host.LayerNames, layerName); }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal abstract bool Raycast(Ray ray, out float distance, out Vector3 normal);
        internal abstract Vector3 WorldCenter { get; }
        /// <summary>The point of this collider nearest to p, in world space.</summary>
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract float WorldRadius { get; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - WorldCenter;
            return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius;
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            float disc = b * b - c;
            distance = 0; normal = Vector3.zero;
            if (disc < 0) return false;
            float sq = Mathf.Sqrt(disc), t = -b - sq;
            if (t < 0) t = -b + sq;
            if (t < 0) return false;
            distance = t;
            normal = (ray.GetPoint(t) - WorldCenter).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override float WorldRadius { get { return Vector3.Scale(size, transform.lossyScale).magnitude * 0.5f; } }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
            var c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return transform.TransformPoint(c + center);
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 s = transform.lossyScale;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 rd = transform.InverseTransformDirection(ray.direction);
            var d = new Vector3(s.x == 0 ? 0 : rd.x / s.x, s.y == 0 ? 0 : rd.y / s.y, s.z == 0 ? 0 : rd.z / s.z);
            Vector3 h = size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { h.x, h.y, h.z };
            distance = 0; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(da[i]) < 1e-9f) { if (oa[i] < -ha[i] || oa[i] > ha[i]) return false; continue; }
                float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            distance = tmin >= 0 ? tmin : tmax;
            var n = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
            if (Vector3.Dot(n, d) > 0) n = -n;
            normal = transform.TransformDirection(n).normalized;
            return true;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); MouseEvents.Reset(); }

        static List<Collider> Active()
        {
            return World.Live<Collider>().Where(c => c.enabled).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        /// <summary>As the engine does, a miss leaves hitInfo empty.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (var c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // As in Unity, a ray that starts inside a collider does not detect it.
                if (Vector3.Distance(c.Closest(ray.origin), ray.origin) < 1e-6f) continue;
                if (!c.Raycast(ray, out float d, out Vector3 n) || d > maxDistance) continue;
                if (found && d >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
            }
            return found;
        }

        /// <summary>
        /// Two boxes count as touching when each box's bounding sphere reaches the other box. This
        /// rough test can report an overlap that Unity's exact box test would not.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider && b is SphereCollider)
                return Vector3.Distance(a.WorldCenter, b.WorldCenter) < a.WorldRadius + b.WorldRadius;
            if (a is BoxCollider && b is SphereCollider) { var t = a; a = b; b = t; }
            if (a is SphereCollider)
                return Vector3.Distance(b.Closest(a.WorldCenter), a.WorldCenter) < a.WorldRadius;
            return Vector3.Distance(b.Closest(a.WorldCenter), a.WorldCenter) < a.WorldRadius
                && Vector3.Distance(a.Closest(b.WorldCenter), b.WorldCenter) < b.WorldRadius;
        }

        /// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects when two colliders, one of
        /// them a trigger, start or stop overlapping. A pair whose collider was switched off is
        /// dropped without an exit, as in Unity 4.</summary>
        internal static void Step()
        {
            // Unlike Unity, a pair needs no Rigidbody to trigger, and OnTriggerStay and the
            // OnCollision messages are not sent here.
            var live = Active();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            var alive = new HashSet<Collider>(live);
            var nowSet = new HashSet<(Collider, Collider)>(now);
            var before = new HashSet<(Collider, Collider)>(touching);
            foreach (var pair in touching)
                if (!nowSet.Contains(pair) && alive.Contains(pair.Item1) && alive.Contains(pair.Item2)) Send("OnTriggerExit", pair);
            foreach (var pair in now)
                if (!before.Contains(pair)) Send("OnTriggerEnter", pair);
            touching = now;
        }

        static void Send(string message, (Collider a, Collider b) pair)
        {
            if (!pair.a.destroyed && !pair.b.destroyed) Messages.Send(pair.a.gameObject, message, pair.b);
            if (!pair.a.destroyed && !pair.b.destroyed) Messages.Send(pair.b.gameObject, message, pair.a);
        }
    }

    /// <summary>OnMouseEnter/Over/Exit/Down/Drag/Up for the collider under the pointer, seen
    /// through the enabled cameras.</summary>
    static class MouseEvents
    {
        static GameObject hover, pressed;

        internal static void Step()
        {
            GameObject now = UnderPointer();
            if (hover != now)
            {
                if (hover) Messages.Send(hover, "OnMouseExit", Messages.NoArg);
                if (now) Messages.Send(now, "OnMouseEnter", Messages.NoArg);
                hover = now;
            }
            if (hover) Messages.Send(hover, "OnMouseOver", Messages.NoArg);
            if (Input.GetMouseButtonDown(0) && hover)
            {
                pressed = hover;
                Messages.Send(pressed, "OnMouseDown", Messages.NoArg);
            }
            if (Input.GetMouseButton(0) && pressed) Messages.Send(pressed, "OnMouseDrag", Messages.NoArg);
            if (Input.GetMouseButtonUp(0) && pressed)
            {
                Messages.Send(pressed, "OnMouseUp", Messages.NoArg);
                if (pressed == hover) Messages.Send(pressed, "OnMouseUpAsButton", Messages.NoArg);
                pressed = null;
            }
        }

        static GameObject UnderPointer()
        {
            foreach (var cam in World.Live<Camera>().Where(c => c.enabled).OrderByDescending(c => c.depth))
                if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                    return hit.collider.gameObject;
            return null;
        }

        internal static void Reset() { hover = pressed = null; }
    }
}
