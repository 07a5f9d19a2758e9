// Stand-in for Unity's 2D physics: Rigidbody2D integration and collider contacts by axis-aligned boxes (Unity isn't available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        [NonSerialized] Vector2 force;
        [NonSerialized] float torque;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }
        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            // The angular impulse is divided by mass here, where Unity divides it by the body's
            // rotational inertia.
            if (mode == ForceMode2D.Impulse) angularVelocity += t / mass * Mathf.Rad2Deg; else torque += t;
        }

        internal void Integrate(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0; return; }
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                // No linear or angular drag is applied, though Unity's Rigidbody2D starts with an
                // angular drag of 0.05.
                angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
            }
            force = Vector2.zero; torque = 0;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
        }
    }

    public class Collider2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody => go.GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 HalfSize(Vector3 scale) => new Vector2(0.5f * Math.Abs(scale.x), 0.5f * Math.Abs(scale.y));
        internal Vector2 Center => transform.position;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize(Vector3 s) => new Vector2(0.5f * size.x * Math.Abs(s.x), 0.5f * size.y * Math.Abs(s.y));
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        internal ContactPoint2D contact;
        public Collider2D collider { get; internal set; }
        public int GetContacts(ContactPoint2D[] contacts) { if (contacts.Length == 0) return 0; contacts[0] = contact; return 1; }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        // Project layers get the user slots 8..31 in the order they are first named.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for any name the project has not defined, unlike the slot handed
            // out below.
            if (layers.TryGetValue(layerName, out int l)) return l;
            int n = Math.Max(8, layers.Count + 3);
            if (n > 31) return -1;
            return layers[layerName] = n;
        }
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => touching.Clear();

        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody2D>();
            var cols = new List<Collider2D>();
            foreach (var c in EngineHost.Components)
            {
                if (c.destroyed || !c.go.activeInHierarchy) continue;
                if (c is Rigidbody2D rb) bodies.Add(rb);
                else if (c is Collider2D col && col.enabled) cols.Add(col);
            }
            foreach (var rb in bodies) rb.Integrate(dt);

            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D, Collider2D, Vector2, Vector2)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if (ra == rbb) continue;
                    bool dynA = ra != null && ra.bodyType == RigidbodyType2D.Dynamic;
                    bool dynB = rbb != null && rbb.bodyType == RigidbodyType2D.Dynamic;
                    if (!dynA && !dynB) continue;
                    Vector2 ca = a.Center, cb = b.Center, ha = a.HalfSize(a.transform.lossyScale), hb = b.HalfSize(b.transform.lossyScale);
                    // Shapes are compared as axis-aligned boxes that ignore rotation, and
                    // overlapping bodies are never pushed apart; Unity's solver uses the rotated
                    // shapes and separates them.
                    float ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
                    if (ox <= 0 || oy <= 0) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    // Only the first step of a contact raises an event; Unity also sends
                    // OnCollisionStay2D while touching and OnCollisionExit2D when contact ends.
                    if (touching.Contains(key)) continue;
                    var point = new Vector2((Math.Max(ca.x - ha.x, cb.x - hb.x) + Math.Min(ca.x + ha.x, cb.x + hb.x)) / 2,
                                            (Math.Max(ca.y - ha.y, cb.y - hb.y) + Math.Min(ca.y + ha.y, cb.y + hb.y)) / 2);
                    var nBA = ox < oy ? new Vector2(ca.x >= cb.x ? 1 : -1, 0) : new Vector2(0, ca.y >= cb.y ? 1 : -1);
                    events.Add((a, b, point, nBA));
                }
            touching = now;
            foreach (var (a, b, p, n) in events)
            {
                Notify(a, b, p, n);
                Notify(b, a, p, -n);
            }
        }

        // Tells every script on 'self's object (disabled ones too, as Unity does) that it touched 'other';
        // the normal points from 'other' toward 'self'.
        static void Notify(Collider2D self, Collider2D other, Vector2 point, Vector2 normal)
        {
            if (self.destroyed || other.destroyed || !self.go.activeInHierarchy) return;
            var col = new Collision2D
            {
                collider = other,
                contact = new ContactPoint2D { point = point, normal = normal }
            };
            foreach (var c in self.go.components.ToArray())
                if (c is MonoBehaviour && c.awoken && !c.destroyed) EngineHost.Send(c, "OnCollisionEnter2D", col);
        }
    }
}
