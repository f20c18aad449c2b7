// Stand-in for Unity's camera and physics: an orthographic camera looking along +z, 3D box
// colliders hit by rays, 2D box and circle colliders tested against points, and trigger messages
// for overlapping pairs (no rigidbody needed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// A new camera is orthographic here, while a new Unity Camera is perspective by default;
        /// the projection methods below use orthographic math whatever this flag says.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float farClipPlane = 1000;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        /// <summary>
        /// The camera's rotation is ignored and the view always looks along +z, where Unity uses
        /// the camera's full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        /// <summary>
        /// The ray starts at the camera's own z, while in Unity an orthographic camera's ray starts
        /// on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }

        internal bool Sees(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Gives the world axis-aligned box around the eight transformed corners, so a rotated box
        /// collider is hit or overlapped within that larger box; Unity tests the oriented box.
        /// </summary>
        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        static bool Usable(Component c)
        {
            Vector3 s = c.transform.lossyScale;
            return !c.destroyed && c.gameObject.activeInHierarchy && s.x != 0 && s.y != 0 && s.z != 0;
        }

        static IEnumerable<Collider> Colliders()
        {
            return EngineHost.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && Usable(c));
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                Vector3 min, max;
                float d;
                if (!c.Bounds(out min, out max) || !Slab(ray, min, max, out d) || d > best) continue;
                best = d;
                hitInfo.collider = c; hitInfo.distance = d; hitInfo.point = ray.origin + ray.direction * d;
            }
            return hitInfo.collider != null;
        }

        static bool Slab(Ray r, Vector3 min, Vector3 max, out float dist)
        {
            double t0 = 0, t1 = double.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            dist = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                double a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
                if (t0 > t1) return false;
            }
            // A ray that starts inside a box hits it at distance 0 here, while Unity's
            // Physics.Raycast does not report colliders that contain the ray's origin.
            dist = (float)t0;
            return true;
        }

        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void StepTriggers()
        {
            // Only OnTriggerEnter is sent, in the step where a pair starts to overlap; for 3D
            // triggers Unity also sends OnTriggerStay and OnTriggerExit.
            touching = Physics2D.SendTriggers(Colliders().ToList(), touching, c => c.isTrigger, Overlap, "OnTriggerEnter", null, null);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            if (!a.Bounds(out amin, out amax) || !b.Bounds(out bmin, out bmax)) return false;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset = Vector2.zero;
        internal virtual bool Contains(Vector2 p) { return false; }
        internal virtual Vector2[] Corners() { return null; }
        internal virtual bool Circle(out Vector2 center, out float radius) { center = Vector2.zero; radius = 0; return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool Contains(Vector2 p)
        {
            Vector3 l = transform.InverseTransformPoint(new Vector3(p.x, p.y, transform.position.z));
            return Math.Abs(l.x - offset.x) <= size.x / 2 && Math.Abs(l.y - offset.y) <= size.y / 2;
        }
        internal override Vector2[] Corners()
        {
            Vector2 h = size / 2;
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
                .Select(c => (Vector2)transform.TransformPoint(offset + c)).ToArray();
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Circle(out Vector2 center, out float r)
        {
            Vector3 s = transform.lossyScale;
            center = transform.TransformPoint(offset);
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return true;
        }
        internal override bool Contains(Vector2 p)
        {
            Vector2 c; float r;
            Circle(out c, out r);
            return (p - c).magnitude <= r;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders()
        {
            return EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) { return Colliders().Where(c => c.Contains(point)).ToArray(); }
        public static Collider2D OverlapPoint(Vector2 point) { return Colliders().FirstOrDefault(c => c.Contains(point)); }
        /// <summary>Only the zero direction that src/ uses: the collider at the point, if any.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = OverlapPoint(origin), point = origin };
        }

        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void StepTriggers()
        {
            touching = SendTriggers(Colliders().ToList(), touching, c => c.isTrigger, Overlap, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D");
        }

        /// <summary>Finds the overlapping pairs, one of them a trigger, and sends each side the enter,
        /// stay or exit message (none where the name is null); returns the pairs now touching.</summary>
        internal static HashSet<Tuple<T, T>> SendTriggers<T>(List<T> all, HashSet<Tuple<T, T>> touching, Func<T, bool> isTrigger,
            Func<T, T, bool> overlap, string enter, string stay, string exit) where T : Component
        {
            var now = new HashSet<Tuple<T, T>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && (isTrigger(all[i]) || isTrigger(all[j])) && overlap(all[i], all[j]))
                        now.Add(Tuple.Create(all[i], all[j]));
            foreach (var p in now)
            {
                string message = touching.Contains(p) ? stay : enter;
                if (message == null) continue;
                Send(p.Item1, message, p.Item2);
                Send(p.Item2, message, p.Item1);
            }
            if (exit != null)
                foreach (var p in touching)
                    if (!now.Contains(p))
                    {
                        Send(p.Item1, exit, p.Item2);
                        Send(p.Item2, exit, p.Item1);
                    }
            return now;
        }

        internal static void Send(Component to, string message, Component other)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.awoken) EngineHost.Invoke(c, message, new object[] { other });
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca, cb; float ra, rb;
            bool circleA = a.Circle(out ca, out ra), circleB = b.Circle(out cb, out rb);
            if (circleA && circleB) return (ca - cb).magnitude <= ra + rb;
            if (circleA) return CirclePolygon(ca, ra, b.Corners());
            if (circleB) return CirclePolygon(cb, rb, a.Corners());
            return Separated(a.Corners(), b.Corners()) == false && Separated(b.Corners(), a.Corners()) == false;
        }

        static bool Separated(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 e = p[(i + 1) % p.Length] - p[i], n = new Vector2(-e.y, e.x);
                float pmin = p.Min(v => Dot(v, n)), pmax = p.Max(v => Dot(v, n));
                float qmin = q.Min(v => Dot(v, n)), qmax = q.Max(v => Dot(v, n));
                if (pmax < qmin || qmax < pmin) return true;
            }
            return false;
        }

        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        static bool CirclePolygon(Vector2 c, float r, Vector2[] poly)
        {
            bool inside = true;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length], ab = b - a;
                float len = Dot(ab, ab);
                float t = len == 0 ? 0 : Mathf.Clamp01(Dot(c - a, ab) / len);
                if ((a + ab * t - c).magnitude <= r) return true;
                float cross = ab.x * (c.y - a.y) - ab.y * (c.x - a.x);
                if (cross < 0) inside = false;
            }
            return inside;
        }
    }
}
