// Stand-in for the Unity engine's physics: box colliders centred on their transform, Linecast.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider base class has no size field, only BoxCollider has one; here every
        /// collider is a box of this size.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, reach = (size + other.size) / 2;
            return Math.Abs(d.x) <= reach.x && Math.Abs(d.y) <= reach.y && Math.Abs(d.z) <= reach.z;
        }

        // Where along a->b (0..1) the segment enters the box; -1 when it misses or starts inside.
        internal float Enter(Vector3 a, Vector3 b)
        {
            // The box stays axis-aligned and unscaled here, unlike Unity, where a box collider
            // turns and scales with its transform.
            Vector3 c = transform.position, half = size / 2;
            float[] from = { a.x - c.x, a.y - c.y, a.z - c.z }, dir = { b.x - a.x, b.y - a.y, b.z - a.z }, h = { half.x, half.y, half.z };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (dir[i] == 0) { if (Math.Abs(from[i]) > h[i]) return -1; continue; }
                float t1 = (-h[i] - from[i]) / dir[i], t2 = (h[i] - from[i]) / dir[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter >= 0 && enter <= exit && enter <= 1 ? enter : -1;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = 2;
            foreach (GameObject o in Engine.objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                    {
                        float t = c is Collider ? ((Collider)c).Enter(start, end) : -1;
                        if (t < 0 || t >= best) continue;
                        best = t;
                        hit.transform = c.transform;
                        hit.point = start + (end - start) * t;
                    }
            return best <= 1;
        }
    }
}
