// Stand-in for the Unity engine's physics (UnityEngine): colliders, rigidbodies, the character
// controller, raycasts and trigger/collision messages, written from the scripts' calls.
// All shapes are boxes aligned with the world axes; rotation is ignored.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;
        public bool enabled = true;

        // Size of the box before the transform's scale.
        internal virtual Vector3 LocalSize => size;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(LocalSize, s));
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);
        public bool isTrigger;

        // The box in x/y, at the transform's z with zero depth.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * Mathf.Abs(s.x), p.y + offset.y * Mathf.Abs(s.y), p.z),
                                  new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override Vector3 LocalSize => new Vector3(2f * radius, height, 2f * radius);

        // Moves by motion, then pushes the box out of every solid collider it overlaps.
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            // The whole motion is applied at once and overlaps are resolved only afterwards, so a
            // motion longer than an obstacle is deep can pass straight through it. Unity's
            // CharacterController sweeps its capsule along the motion instead, and it also climbs
            // steps and keeps to a slope limit, which this stub does not.
            transform.position = start + motion;
            CollisionFlags flags = CollisionFlags.None;
            foreach (Collider other in Object.FindObjectsOfType<Collider>())
            {
                if (!Physics.IsSolid(other) || Physics.IsSelfOrChild(other.transform, transform)) continue;
                Vector3 push;
                if (!Physics.Penetration(bounds, other.bounds, out push)) continue;
                transform.position += push;
                Vector3 normal = push.normalized;
                if (normal.y > 0.5f) flags |= CollisionFlags.Below;
                else if (normal.y < -0.5f) flags |= CollisionFlags.Above;
                else flags |= CollisionFlags.Sides;

                Vector3 point = Physics.Clamp(bounds.center, other.bounds);   // on the face touched
                var hit = new ControllerColliderHit
                {
                    controller = this, collider = other, normal = normal, point = point
                };
                gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
            }
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once, so reading velocity right after the call already shows
            // the force. Unity applies added forces during its next physics step.
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        // No rotation here, so the position does not matter.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
        }
    }

    public class Collision
    {
        public Rigidbody rigidbody;
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        // Pairs of colliders touching at the end of the last step (unordered, by reference).
        static readonly HashSet<(object, object)> triggers = new HashSet<(object, object)>(PairComparer.Instance);
        static readonly HashSet<(object, object)> triggers2D = new HashSet<(object, object)>(PairComparer.Instance);
        static readonly HashSet<(object, object)> contacts = new HashSet<(object, object)>(PairComparer.Instance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                float t; Vector3 n;
                if (!RayBox(origin, dir, c.bounds, out t, out n) || t > maxDistance) continue;
                if (found && t >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        // Answered as a ray from origin along direction, reaching radius further (the sphere's front).
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // A collider that the sphere would graze beside the ray's line is missed here, unlike
            // Unity's swept sphere.
            if (!Raycast(origin, direction, out hitInfo, maxDistance + radius, layerMask)) return false;
            hitInfo.distance = Mathf.Max(0f, hitInfo.distance - radius);
            return true;
        }

        // Slab method: distance where the ray enters the box and the normal of that face.
        // A ray starting inside the box does not hit it.
        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity; normal = Vector3.zero;
            float tExit = float.PositiveInfinity;
            Vector3 min = b.min, max = b.max;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), lo = At(min, i), hi = At(max, i);
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    normal = Axis(i, sign);
                }
                if (t2 < tExit) tExit = t2;
            }
            return tEnter >= 0f && tEnter <= tExit;
        }

        // Called by the engine core after each FixedUpdate pass.
        internal static void Simulate(float dt)
        {
            Collider[] all = Object.FindObjectsOfType<Collider>();
            // Trigger messages use the positions from before this step's rigidbodies move. Unity
            // reports triggers after its simulation step.
            UpdateTriggers(all, triggers, "");
            UpdateTriggers(Object.FindObjectsOfType<Collider2D>(), triggers2D, "2D");
            UpdateRigidbodies(dt, all);
        }

        internal static void ResetState()
        {
            triggers.Clear();
            triggers2D.Clear();
            contacts.Clear();
        }

        // Trigger pairs of 3D colliders, or of 2D ones (suffix "2D", overlapping in x and y only).
        static void UpdateTriggers(Component[] all, HashSet<(object, object)> was, string suffix)
        {
            var now = new HashSet<(object, object)>(PairComparer.Instance);
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Component a = all[i], b = all[j];
                    if (a == null || b == null || a.gameObject == b.gameObject) continue;
                    if (!Shape(a, out bool triggerA, out Bounds boxA) || !Shape(b, out bool triggerB, out Bounds boxB)) continue;
                    // Here a trigger overlapping any enabled collider reports, even when neither
                    // object has a Rigidbody. Unity sends trigger messages only when at least one
                    // of the pair has a Rigidbody or is a CharacterController.
                    if ((!triggerA && !triggerB) || !Overlap(boxA, boxB, suffix != "")) continue;
                    now.Add((a, b));
                    if (!was.Contains((a, b))) SendBoth(a, b, "OnTriggerEnter" + suffix);
                    if (a != null && b != null) SendBoth(a, b, "OnTriggerStay" + suffix);
                }
            EndPairs(was, now, "OnTriggerExit" + suffix);
        }

        // Whether the collider is on, with its trigger flag and box.
        static bool Shape(Component c, out bool trigger, out Bounds box)
        {
            if (c is Collider collider)
            {
                trigger = collider.isTrigger;
                box = collider.bounds;
                return collider.enabled;
            }
            var collider2D = (Collider2D)c;
            trigger = collider2D.isTrigger;
            box = collider2D.bounds;
            return collider2D.enabled;
        }

        static void EndPairs(HashSet<(object, object)> old, HashSet<(object, object)> now, string exit)
        {
            foreach (var p in old)
            {
                if (now.Contains(p)) continue;
                Component a = (Component)p.Item1, b = (Component)p.Item2;
                if (a == null || b == null) continue;   // destroyed: just drop the pair
                SendBoth(a, b, exit);
            }
            old.Clear();
            old.UnionWith(now);
        }

        // Each object gets the message with the other's collider.
        static void SendBoth(Component a, Component b, string message)
        {
            if (a != null && a.gameObject.activeInHierarchy)
                a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (b != null && a != null && b.gameObject.activeInHierarchy)   // a may have been destroyed by its message
                b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        static void UpdateRigidbodies(float dt, Collider[] all)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb == null || rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;

                // Only a collider on the rigidbody's own object is moved and checked here. Unity
                // also counts colliders on child objects as part of the body.
                Collider mine = rb.GetComponent<Collider>();
                if (mine == null || !IsSolid(mine)) continue;
                foreach (Collider other in all)
                {
                    if (other == null || !IsSolid(other) || other.gameObject == rb.gameObject || other.attachedRigidbody == rb) continue;
                    bool wasTouching = contacts.Contains((mine, other));
                    Vector3 push;
                    if (!Penetration(mine.bounds, other.bounds, out push))
                    {
                        // Still resting on it (touching), or parted.
                        if (wasTouching && !Overlap(mine.bounds, other.bounds, false, 1e-3f)) contacts.Remove((mine, other));
                        continue;
                    }
                    rb.transform.position += push;
                    // Only OnCollisionEnter is ever sent, and a pair later leaves contacts without
                    // any message. Unity also sends OnCollisionStay while the bodies touch and
                    // OnCollisionExit when they part.
                    if (!wasTouching)
                    {
                        contacts.Add((mine, other));
                        Rigidbody otherRb = other.attachedRigidbody;
                        Vector3 rel = rb.velocity - (otherRb != null ? otherRb.velocity : Vector3.zero);
                        rb.gameObject.SendMessage("OnCollisionEnter",
                            new Collision { rigidbody = otherRb, collider = other, relativeVelocity = rel },
                            SendMessageOptions.DontRequireReceiver);
                        if (other != null && mine != null)
                            other.gameObject.SendMessage("OnCollisionEnter",
                                new Collision { rigidbody = rb, collider = mine, relativeVelocity = rel },
                                SendMessageOptions.DontRequireReceiver);
                    }
                    // It stops along the push; resting on top, it slides on with some friction.
                    Vector3 v = rb.velocity;
                    if (push.x != 0f) v.x = 0f;
                    if (push.y != 0f) v.y = 0f;
                    if (push.z != 0f) v.z = 0f;
                    // The 0.9 factor is applied every step, whatever the colliders' physics
                    // materials, so sliding slows faster at a higher step rate. Unity takes
                    // friction from the materials.
                    rb.velocity = push.y > 0f ? new Vector3(v.x * 0.9f, v.y, v.z * 0.9f) : v;
                    if (mine == null) break;
                }
            }
            contacts.RemoveWhere(p => (Component)p.Item1 == null || (Component)p.Item2 == null);
        }

        internal static bool IsSolid(Collider c) => c != null && c.enabled && !c.isTrigger && c.gameObject.activeInHierarchy;

        internal static bool IsSelfOrChild(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root) return true;
            return false;
        }

        internal static Vector3 Clamp(Vector3 p, Bounds b)
        {
            Vector3 min = b.min, max = b.max;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        // Strict overlap (touching faces do not count), widened by slack; 2D ignores z.
        static bool Overlap(Bounds a, Bounds b, bool ignoreZ, float slack = 0f)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            for (int i = 0; i < (ignoreZ ? 2 : 3); i++)
                if (At(amin, i) >= At(bmax, i) + slack || At(bmin, i) >= At(amax, i) + slack) return false;
            return true;
        }

        // The smallest move along one axis that takes box a out of box b.
        internal static bool Penetration(Bounds a, Bounds b, out Vector3 push)
        {
            push = Vector3.zero;
            if (!Overlap(a, b, false)) return false;
            float best = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                // Out through b's face on a's side: up if a's centre is above b's, etc.
                float move = At(a.center, i) >= At(b.center, i) ? At(b.max, i) - At(a.min, i) : At(b.min, i) - At(a.max, i);
                if (Mathf.Abs(move) < best)
                {
                    best = Mathf.Abs(move);
                    push = Axis(i, move);
                }
            }
            return true;
        }

        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static Vector3 Axis(int i, float value) =>
            new Vector3(i == 0 ? value : 0f, i == 1 ? value : 0f, i == 2 ? value : 0f);

        sealed class PairComparer : IEqualityComparer<(object, object)>
        {
            public static readonly PairComparer Instance = new PairComparer();
            public bool Equals((object, object) x, (object, object) y) =>
                (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)) ||
                (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            public int GetHashCode((object, object) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }
    }
}
