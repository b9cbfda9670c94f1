// Stand-in for the Unity engine's 2D physics, reduced to what the game uses: box colliders whose
// world boxes are compared each fixed step (OnTriggerEnter2D to the scripts of both objects when two
// boxes begin to overlap, once per overlap) and a point raycast. Physics (3D) does nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 LocalSize => Vector2.zero;

        /// <summary>World box: centre = position + offset * lossyScale, size = size * |lossyScale|.</summary>
        internal void Box(out Vector2 centre, out Vector2 half)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            centre = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            half = new Vector2(System.Math.Abs(LocalSize.x * s.x) / 2, System.Math.Abs(LocalSize.y * s.y) / 2);
        }

        internal bool InPlay => !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy && !m_GameObject.IsAsset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    /// <summary>The 3D collider type (the game only toggles enabled on the ones it finds; there are none).</summary>
    public class Collider : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(long, long)> s_Pairs = new HashSet<(long, long)>();

        /// <summary>The first collider (in creation order) on the mask's layers whose box holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (Collider2D c in Engine.s_Colliders.ToArray())
            {
                if (!c.InPlay || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 centre, out Vector2 half);
                if (System.Math.Abs(origin.x - centre.x) <= half.x && System.Math.Abs(origin.y - centre.y) <= half.y)
                    return new RaycastHit2D { collider = c };
            }
            return default;
        }

        /// <summary>One fixed step: trigger messages for the pairs of boxes that began to overlap.</summary>
        internal static void Step()
        {
            var live = new List<Collider2D>();
            foreach (Collider2D c in Engine.s_Colliders) if (c.InPlay) live.Add(c);
            int n = live.Count;
            var centres = new Vector2[n];
            var halves = new Vector2[n];
            for (int i = 0; i < n; i++) live[i].Box(out centres[i], out halves[i]);

            var now = new HashSet<(long, long)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (live[i].m_GameObject == (object)live[j].m_GameObject) continue;
                    if (System.Math.Abs(centres[i].x - centres[j].x) >= halves[i].x + halves[j].x) continue;
                    if (System.Math.Abs(centres[i].y - centres[j].y) >= halves[i].y + halves[j].y) continue;
                    var key = (live[i].m_Id, live[j].m_Id);
                    now.Add(key);
                    if (!s_Pairs.Contains(key)) entered.Add((live[i], live[j]));
                }
            s_Pairs.Clear();
            s_Pairs.UnionWith(now);

            foreach (var (a, b) in entered)
            {
                if (!a.InPlay || !b.InPlay) continue;
                Send(a.m_GameObject, b);
                if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) Send(b.m_GameObject, a);
            }
        }

        static void Send(GameObject go, Collider2D other)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken)
                    Messages.Call(mb, Messages.For(mb).OnTriggerEnter2D, other);
        }
    }

    public static class Physics
    {
        /// <summary>Does nothing: there is no 3D physics here.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }
}
