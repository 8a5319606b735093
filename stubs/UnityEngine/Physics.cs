// Stand-in for the Unity engine: Physics, Ray, RaycastHit, LayerMask, CollisionFlags, ControllerColliderHit.
// Colliders are world-space axis-aligned boxes; there is no solver, only sweeps, overlaps and ray tests.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        const float Epsilon = 1e-3f;
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Collider.Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = 0f, exit = distance;
                int axis = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Mathf.Abs(d) < 1e-8f)
                    {
                        if (o < b.min[i] || o > b.max[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t0 = (b.min[i] - o) / d, t1 = (b.max[i] - o) / d;
                    if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
                    if (t0 > enter) { enter = t0; axis = i; }
                    if (t1 < exit) exit = t1;
                }
                // A ray starting inside a collider does not hit it.
                if (axis < 0 || enter > exit || (found && enter >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = enter, point = ray.GetPoint(enter) };
                found = true;
            }
            return found;
        }

        /// <summary>One physics step: rigidbodies, then trigger Enter/Stay/Exit, sent to both objects.</summary>
        internal static void Step(float dt)
        {
            if (dt <= 0f) return;
            Collider.all.RemoveAll(c => c == null);
            Rigidbody.all.RemoveAll(r => r == null);
            foreach (Rigidbody body in Rigidbody.all.ToArray())
            {
                if (body != null && !body.gameObject.m_asset && body.gameObject.activeInHierarchy) body.Integrate(dt);
            }

            List<Collider> live = new List<Collider>(Collider.Live());
            List<Bounds> boxes = live.ConvertAll(c => c.bounds);
            int[] order = new int[live.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            System.Array.Sort(order, (x, y) => boxes[x].min.z.CompareTo(boxes[y].min.z));
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < order.Length; i++)
            {
                // Sorted along z: only the boxes that start before this one ends can overlap it.
                for (int j = i + 1; j < order.Length && boxes[order[j]].min.z < boxes[order[i]].max.z; j++)
                {
                    Collider a = live[order[i]], b = live[order[j]];
                    // Trigger pairs are found here without any Rigidbody; Unity sends trigger
                    // messages only when at least one of the two objects has a Rigidbody.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(boxes[order[i]], boxes[order[j]])) continue;
                    touching.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }
            HashSet<(Collider, Collider)> before = s_Touching;
            s_Touching = touching;
            foreach ((Collider a, Collider b) in touching)
            {
                Send(before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!touching.Contains((a, b)) && a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send("OnTriggerExit", a, b);
                }
            }
        }

        static void Send(string message, Collider a, Collider b)
        {
            if (a != null && b != null) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (a != null && b != null) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (a.min[i] >= b.max[i] || a.max[i] <= b.min[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the box of <paramref name="mover"/> by <paramref name="motion"/>, axis by axis (y, x, z),
        /// stopping at the first non-trigger collider on each axis. Colliders of the mover's own object
        /// and its children, and colliders it already overlaps (but for a floor it sank into), do not block. Returns the displacement.
        /// </summary>
        internal static Vector3 Sweep(Collider mover, Vector3 motion, out CollisionFlags flags, List<ControllerColliderHit> hits)
        {
            flags = CollisionFlags.None;
            Transform self = mover.transform;
            List<Bounds> others = new List<Bounds>();
            List<Collider> colliders = new List<Collider>();
            foreach (Collider c in Collider.Live())
            {
                if (c.isTrigger || c.transform == self || c.transform.IsChildOf(self)) continue;
                colliders.Add(c);
                others.Add(c.bounds);
            }
            Bounds box = mover.bounds;
            Vector3 moved = Vector3.zero;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis], reach = Mathf.Abs(d), best = reach;
                if (d == 0f) continue;
                List<int> blockers = new List<int>();
                for (int k = 0; k < others.Count; k++)
                {
                    Bounds o = others[k];
                    bool across = true;
                    for (int i = 0; i < 3; i++)
                    {
                        if (i != axis && (box.min[i] >= o.max[i] - Epsilon || box.max[i] <= o.min[i] + Epsilon)) across = false;
                    }
                    // The free distance ahead; a collider already overlapped by more than Epsilon does not block,
                    // but a floor sunk into from above (its top below the box's center) still holds the box where it is.
                    float gap = d > 0 ? o.min[axis] - box.max[axis] : box.min[axis] - o.max[axis];
                    if (axis == 1 && d < 0 && gap < 0f && o.max.y < box.center.y) gap = 0f;
                    if (!across || gap < -Epsilon || gap >= reach) continue;
                    if (blockers.Count > 0 && gap > best + Epsilon) continue;
                    if (blockers.Count > 0 && gap < best - Epsilon) blockers.Clear();
                    best = blockers.Count == 0 ? gap : Mathf.Min(best, gap);
                    blockers.Add(k);
                }
                if (blockers.Count > 0) d = d > 0 ? best : -best;
                Vector3 step = Vector3.zero;
                step[axis] = d;
                box.center += step;
                moved += step;
                if (blockers.Count == 0) continue;
                flags |= axis != 1 ? CollisionFlags.Sides : motion[axis] < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                foreach (int k in blockers)
                {
                    if (hits == null) continue;
                    Vector3 point = others[k].ClosestPoint(box.center);
                    point[axis] = motion[axis] < 0 ? box.min[axis] : box.max[axis];
                    hits.Add(new ControllerColliderHit(colliders[k], point, motion.normalized));
                }
            }
            return moved;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedBelow = 4 }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider, Vector3 point, Vector3 moveDirection)
        {
            this.collider = collider;
            this.point = point;
            this.moveDirection = moveDirection;
        }

        public Collider collider { get; private set; }
        public Vector3 point { get; private set; }
        public Vector3 moveDirection { get; private set; }
    }

    /// <summary>Layer names come from Resources/Settings/Layers.txt: one name a line, the line index is the layer.</summary>
    public struct LayerMask
    {
        static string[] s_Names;

        static string[] Names
        {
            get
            {
                if (s_Names == null)
                {
                    string file = Path.Combine(Engine.ResourcesFolder, "Settings", "Layers.txt");
                    // Without the file, only Default exists, at layer 0; Unity always has its
                    // built-in layers, such as Water at 4 and UI at 5.
                    s_Names = File.Exists(file) ? File.ReadAllText(file).Replace("\r", "").Split('\n') : new[] { "Default" };
                }
                return s_Names;
            }
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int index = System.Array.IndexOf(Names, layerName);
            return index < 32 ? index : -1;
        }
    }
}
