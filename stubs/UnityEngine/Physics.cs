// Stand-in for the game engine (Unity): colliders, rigidbodies and queries.
// Not the engine's physics: colliders are world-space boxes, bodies move by their velocity and
// nothing pushes back; overlaps raise the trigger messages, rays hit the nearest box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves bodies and overlaps axis-aligned boxes built from each collider's center, half size
    /// and the transform's scale, sends trigger and controller-hit messages by name through
    /// Engine.Invoke, and casts rays against the same boxes with a slab test.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // Half the box's sides, before the transform's scale.
        internal virtual Vector3 HalfSize => new Vector3(0.5f, 0.5f, 0.5f);

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale, h = Vector3.Scale(HalfSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center);
            min = c - h;
            max = c + h;
        }

        internal bool Overlaps(Collider other)
        {
            WorldBox(out Vector3 aMin, out Vector3 aMax);
            other.WorldBox(out Vector3 bMin, out Vector3 bMax);
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 HalfSize => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(radius, height / 2), radius);
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool detectCollisions { get; set; } = true;
        public Vector3 velocity { get; private set; }
        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(radius, height / 2), radius);

        // Moves, and tells this object of each solid collider it runs into.
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            CollisionFlags flags = CollisionFlags.None;
            foreach (Collider other in Physics.ActiveColliders())
            {
                if (other == this || other.isTrigger || other.gameObject == gameObject || !Overlaps(other)) continue;
                // Any overlap is reported as Sides and the motion is kept; Unity also reports
                // Below and Above, and stops the controller at the collider instead of letting it
                // pass in.
                flags |= CollisionFlags.Sides;
                var hit = new ControllerColliderHit { collider = other };
                foreach (Component c in gameObject.components.ToArray())
                    if (c is MonoBehaviour) Engine.Invoke(c, "OnControllerColliderHit", hit);
            }
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        // Bodies have unit mass, so an impulse is a change of velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force; break;
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        // The project's layer collision matrix: objects on these two layers never meet.
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add((layer1, layer2));
            ignoredLayers.Add((layer2, layer1));
        }

        internal static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider col in Engine.colliders)
                if (col.enabled && col.gameObject.activeInHierarchy) list.Add(col);
            return list;
        }

        // One fixed step: bodies move by their velocity, then overlapping pairs get their trigger messages.
        internal static void Simulate(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody body && c.gameObject.activeInHierarchy) body.transform.position += body.velocity * dt;

            List<Collider> colliders = ActiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (a is CharacterController ca && !ca.detectCollisions || b is CharacterController cb && !cb.detectCollisions) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if ((ra != null && ra == rb) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                }
            foreach (var pair in now)
            {
                string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                if (pair.Item1.destroyed || pair.Item2.destroyed || !pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy) continue;
                SendTrigger(pair.Item1, pair.Item2, message);
                SendTrigger(pair.Item2, pair.Item1, message);
            }
            // Pairs that stop overlapping are dropped without a message; Unity sends OnTriggerExit
            // for them.
            touching = now;
        }

        // Trigger messages reach the collider's object, and the body's object when that is a parent.
        static void SendTrigger(Collider to, Collider other, string message)
        {
            var targets = new List<GameObject> { to.gameObject };
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && go.activeInHierarchy) Engine.Invoke(c, message, other);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);

        // The nearest enabled collider on a layer in the mask; one the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = Vector3.Normalize(direction);
            float best = maxDistance;
            bool found = false;
            foreach (Collider col in ActiveColliders())
            {
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                col.WorldBox(out Vector3 min, out Vector3 max);
                float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x, max.x, ref tMin, ref tMax) || !Slab(origin.y, d.y, min.y, max.y, ref tMin, ref tMax)
                    || !Slab(origin.z, d.z, min.z, max.z, ref tMin, ref tMax) || tMin < 0 || tMin > best) continue;
                best = tMin;
                found = true;
                hitInfo = new RaycastHit { collider = col, point = origin + d * tMin };
            }
            return found;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

        internal static void Clear()
        {
            ignored.Clear();
            ignoredLayers.Clear();
            touching.Clear();
        }
    }
}
