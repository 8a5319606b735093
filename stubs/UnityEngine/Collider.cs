// Stand-in for the Unity engine: Collider, BoxCollider, CharacterController, Rigidbody.
// Every collider is the world-space axis-aligned box around its local shape; nothing is drawn or solved.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int s_NextId;
        internal static readonly List<Collider> all = new List<Collider>();
        internal readonly int id = ++s_NextId;

        public Collider() { all.Add(this); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The shape in local space, as a center and a full size along each axis.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        /// <summary>The world-space box around the local box's eight transformed corners.</summary>
        public virtual Bounds bounds
        {
            get
            {
                Vector3 center, size;
                LocalBox(out center, out size);
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
                }
                return b;
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        /// <summary>Colliders that take part in physics now: alive, enabled, on active scene (not prefab) objects.</summary>
        internal static IEnumerable<Collider> Live()
        {
            foreach (Collider c in all.ToArray())
            {
                if (c != null && c.enabled && !c.gameObject.m_asset && c.gameObject.activeInHierarchy) yield return c;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    /// <summary>An upright capsule: its box turns with no rotation, only moves and scales with the transform.</summary>
    public class CharacterController : Collider
    {
        readonly List<ControllerColliderHit> m_Hits = new List<ControllerColliderHit>();

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float across = Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
                Vector3 size = new Vector3(2f * radius * across, Mathf.Max(height, 2f * radius) * Mathf.Abs(scale.y), 2f * radius * across);
                return new Bounds(transform.position + Vector3.Scale(center, scale), size);
            }
        }

        /// <summary>Moves axis by axis, stopping at non-trigger colliders; sends OnControllerColliderHit for each contact.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags;
            m_Hits.Clear();
            transform.position += Physics.Sweep(this, motion, out flags, m_Hits);
            foreach (ControllerColliderHit hit in m_Hits.ToArray())
            {
                if (this == null) break;
                gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
            }
            return flags;
        }
    }

    /// <summary>Velocity, gravity and forces integrated each physics step; a body with a solid collider stops at others.</summary>
    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        Vector3 m_Force;

        public Rigidbody() { all.Add(this); }

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force) { m_Force += force; }

        internal void Integrate(float dt)
        {
            Vector3 force = m_Force;
            m_Force = Vector3.zero;
            velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            Vector3 motion = velocity * dt;
            Collider solid = null;
            foreach (Collider c in GetComponents<Collider>())
            {
                if (c.enabled && !c.isTrigger) solid = c;
            }
            if (solid == null)
            {
                transform.position += motion;
                return;
            }
            CollisionFlags flags;
            Vector3 moved = Physics.Sweep(solid, motion, out flags, null);
            transform.position += moved;
            Vector3 v = velocity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(moved[i] - motion[i]) > 1e-4f) v[i] = 0f;
            }
            velocity = v;
        }
    }
}
