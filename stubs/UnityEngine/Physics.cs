// Stand-in for the game engine's physics (UnityEngine): colliders, ray casts and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        // A shape in world space: a box from p to q (axis-aligned), or a capsule round the segment p-q of radius r.
        internal virtual bool Shape(out Vector3 p, out Vector3 q, out float r)
        {
            p = q = transform.TransformPoint(center);
            r = 0;
            return false;
        }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && transform.root.gameObject.inScene; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override bool Shape(out Vector3 p, out Vector3 q, out float r)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) / 2;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            p = c - s; q = c + s; r = 0;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override bool Shape(out Vector3 p, out Vector3 q, out float r)
        {
            base.Shape(out p, out q, out r);
            Vector3 s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return false;
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override bool Shape(out Vector3 p, out Vector3 q, out float r)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            Vector3 h = transform.up * Math.Max(0, height * Math.Abs(s.y) / 2 - r);
            p = c - h; q = c + h;
            return false;
        }
    }

    // Takes no part in contacts: Move reports what it touches through OnControllerColliderHit.
    public class CharacterController : CapsuleCollider
    {
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            transform.position += motion;
            foreach (Collider c in Physics.Colliders().Where(c => !c.isTrigger && c.transform.root != transform.root && Physics.Overlap(this, c)).ToList())
                foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnControllerColliderHit", new ControllerColliderHit { collider = c });
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Clear() { touching.Clear(); }
        internal static List<Collider> Colliders() { return EngineLoop.Active().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList(); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }

        // Nearest hit of the colliders that the origin is not inside, triggers included.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            foreach (Collider c in Colliders())
            {
                Vector3 p, q; float r, t; Vector3 n;
                if (c.Shape(out p, out q, out r) ? RayBox(origin, d, p, q, out t, out n) : RayCapsule(origin, d, p, q, r, maxDistance, out t, out n))
                    if (t <= maxDistance && t < hit.distance) hit = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
            }
            return hit.collider != null;
        }

        static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 n)
        {
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < lo[i] || os[i] > hi[i]) { t = 0; n = Vector3.zero; return false; } continue; }
                float a = (lo[i] - os[i]) / ds[i], b = (hi[i] - os[i]) / ds[i];
                float s = -1;
                if (a > b) { float x = a; a = b; b = x; s = 1; }
                if (a > near) { near = a; axis = i; sign = s; }
                far = Math.Min(far, b);
            }
            t = near;
            n = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return near >= 0 && near <= far;
        }

        static bool RayCapsule(Vector3 o, Vector3 d, Vector3 p, Vector3 q, float r, float maxDistance, out float t, out Vector3 n)
        {
            t = 0; n = Vector3.zero;
            if (SegmentDistance(o, p, q) - r <= 1e-4f) return false;
            for (int i = 0; i < 200 && t <= maxDistance; i++)
            {
                Vector3 x = o + d * t;
                float s = SegmentDistance(x, p, q) - r;
                if (s < 1e-4f) { n = (x - Closest(x, p, q)).normalized; return true; }
                t += s;
            }
            return false;
        }

        static Vector3 Closest(Vector3 x, Vector3 p, Vector3 q)
        {
            Vector3 pq = q - p;
            float l = pq.sqrMagnitude;
            return l < 1e-12f ? p : p + pq * Mathf.Clamp01(Vector3.Dot(x - p, pq) / l);
        }
        static float SegmentDistance(Vector3 x, Vector3 p, Vector3 q) { return Vector3.Distance(x, Closest(x, p, q)); }
        static float BoxDistance(Vector3 x, Vector3 min, Vector3 max)
        {
            return Vector3.Distance(x, new Vector3(Mathf.Clamp(x.x, min.x, max.x), Mathf.Clamp(x.y, min.y, max.y), Mathf.Clamp(x.z, min.z, max.z)));
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 ap, aq, bp, bq; float ar, br;
            bool aBox = a.Shape(out ap, out aq, out ar), bBox = b.Shape(out bp, out bq, out br);
            if (aBox && bBox) return ap.x <= bq.x && bp.x <= aq.x && ap.y <= bq.y && bp.y <= aq.y && ap.z <= bq.z && bp.z <= aq.z;
            if (aBox) return Overlap(b, a);
            // a is a capsule: its segment, sampled, against b.
            for (int i = 0; i <= 10; i++)
            {
                Vector3 x = Vector3.Lerp(ap, aq, i / 10f);
                if ((bBox ? BoxDistance(x, bp, bq) : SegmentDistance(x, bp, bq) - br) <= ar) return true;
            }
            return false;
        }

        // Each step: Enter, Stay and Exit messages for overlapping colliders of different root objects.
        internal static void Contacts()
        {
            List<Collider> all = Colliders().Where(c => !(c is CharacterController)).OrderBy(c => c.id).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].transform.root != all[j].transform.root && Overlap(all[i], all[j])) now.Add(Tuple.Create(all[i], all[j]));
            foreach (var pair in now) Notify(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p))) Notify(pair, "Exit");
            touching = now;
        }

        static void Notify(Tuple<Collider, Collider> pair, string phase)
        {
            bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
            Send(pair.Item1, pair.Item2, trigger, phase);
            Send(pair.Item2, pair.Item1, trigger, phase);
        }

        static void Send(Collider to, Collider other, bool trigger, string phase)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (trigger) m.Send("OnTrigger" + phase, other);
                else m.Send("OnCollision" + phase, new Collision { collider = other });
        }
    }
}
