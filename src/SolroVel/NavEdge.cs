using System.Collections.Generic;
using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// One side of a poly, from pt1 to pt2. Edges come from a pool shared by all polys, like the
    /// linkers.
    /// </summary>
    public class NavEdge
    {
        public Vector3 pt1;
        public Vector3 pt2;

        private static readonly Stack<NavEdge> _gEdgePool = new Stack<NavEdge>();

        public static void Clean()
        {
            _gEdgePool.Clear();
        }

        public static NavEdge CreateNavEdge(Vector3 pt1, Vector3 pt2)
        {
            var edge = _gEdgePool.Count == 0 ? new NavEdge() : _gEdgePool.Pop();
            edge.pt1 = pt1;
            edge.pt2 = pt2;
            return edge;
        }

        public void Destroy()
        {
            _gEdgePool.Push(this);
        }

        public Vector3 GetClosestPt(Vector3 pos)
        {
            return LeMath.Line.GetClosestPtOnLine(pt1, pt2, pos);
        }

        /// <summary>
        /// Whether the segment from a to b crosses this edge, ends included.
        /// </summary>
        public bool IsIntersect(Vector3 a, Vector3 b)
        {
            return TalraLio.Line.IsTwoLineIntersect(pt1, pt2, a, b);
        }
    }
}
