// Stand-in for Unity's 2D and 3D physics: axis-aligned boxes, ray and box casts, triggers, velocity and forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && gameObject.awoken; } }
        /// <summary>
        /// The box ignores the transform's rotation and scale, which Unity applies to a box
        /// collider's size and offset.
        /// </summary>
        internal Vector2 Min { get { return (Vector2)transform.position + offset - size / 2; } }
        internal Vector2 Max { get { return (Vector2)transform.position + offset + size / 2; } }
        internal Rigidbody2D Body
        {
            get { for (var t = transform; t != null; t = t.parent) { var b = t.gameObject.GetComponent<Rigidbody2D>(); if (b != null) return b; } return null; }
        }
    }
    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // A force acts for one physics step of 0.02 s on a body of mass 1, as Unity's default.
        public void AddForce(Vector2 force) { velocity += force * 0.02f; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;

        // Slab test of a ray against a box; 0 when the origin is inside, as Unity's queries that start in colliders.
        static float Enter(Vector2 o, Vector2 d, Vector2 min, Vector2 max)
        {
            float tmin = 0, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, mins = { min.x, min.y }, maxs = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1; continue; }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                if (a > b) { var t = a; a = b; b = t; }
                tmin = Math.Max(tmin, a); tmax = Math.Min(tmax, b);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        static RaycastHit2D Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float len = direction.magnitude, best = float.PositiveInfinity;
            if (len > 0) direction = direction / len;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = Enter(origin, direction, c.Min - half, c.Max + half);
                if (t < 0 || t > distance || t >= best) continue;
                best = t;
                hit = new RaycastHit2D { collider = c };
            }
            return hit;
        }

        internal static List<Collider2D> Colliders()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, Vector2.zero, direction, distance, layerMask);
        }

        /// <summary>
        /// The angle is ignored, so the box always stays axis-aligned, unlike Unity, which rotates
        /// it by that angle.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, size / 2, direction, distance, layerMask);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
        }

        // One physics step: bodies move by their velocity, then new trigger contacts send OnTriggerEnter2D.
        internal static void Step()
        {
            var live = Engine.Live().ToList();
            foreach (var go in live)
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<Rigidbody2D>())
                        if (b.velocity.x != 0 || b.velocity.y != 0) go.transform.position += (Vector3)(b.velocity * Time.deltaTime);
            var cs = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider2D a = cs[i], b = cs[j];
                    // Only trigger pairs are found: solid colliders never push each other apart,
                    // and no OnTriggerStay2D or OnTriggerExit2D is sent, unlike Unity.
                    if (!(a.isTrigger || b.isTrigger) || (a.Body == null && b.Body == null) || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (Engine.touching.Contains((a, b))) continue;
                    foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (a.Live && b.Live) Engine.Send(mb, "OnTriggerEnter2D", b);
                    foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (a.Live && b.Live) Engine.Send(mb, "OnTriggerEnter2D", a);
                }
            Engine.touching.Clear();
            Engine.touching.UnionWith(now);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (var c in Engine.Live().Where(g => g.activeInHierarchy && g.awoken).SelectMany(g => g.components.OfType<Collider>()))
            {
                if (!c.enabled) continue;
                Vector3 p = c.transform.position + c.center;
                // The ray direction is never read: every collider is tested as if the ray ran
                // along +z from the origin, unlike Unity, which casts along the direction.
                if (Math.Abs(ray.origin.x - p.x) > c.size.x / 2 || Math.Abs(ray.origin.y - p.y) > c.size.y / 2) continue;
                float t = Math.Max(0, p.z - c.size.z / 2 - ray.origin.z);
                if (t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Bullet", "Enemy", "MyHouse", "Player", "Shield", "Unit", "MonsterHouse", "PlayerPVP", "PlayerPVPEnemy", "UnitPVP", "UnitPVPEnemy", "MonsterTower" };
        public int value;
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }
}
