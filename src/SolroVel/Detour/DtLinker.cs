/*
 * Singly linked list of a polygon's neighbour links; each link names the adjacent polygon, a cost
 * multiplier and the endpoints of the shared edge. Nodes come from a static stack pool:
 * CreateDtLinker pops or allocates one, and Destroy pushes a node plus everything after it.
 * AddLinkPoly keeps at most one link per neighbour, and FindLinker walks the list to look a
 * neighbour up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroVel.Detour
{
    public class DtLinker
    {
        public NavPoly linkPoly;
        /// <summary>
        /// Multiplier that DtQueryFilter.GetCost applies to the distance travelled across this
        /// link.
        /// </summary>
        public float cost;

        public Vector3 edgePt1;
        public Vector3 edgePt2;

        private static readonly Stack<DtLinker> _gLinkerPool = new Stack<DtLinker>();
        private DtLinker _next;

        public static void Clean()
        {
            _gLinkerPool.Clear();
        }

        public static DtLinker CreateDtLinker()
        {
            if (_gLinkerPool.Count == 0)
            {
                return new DtLinker();
            }
            else
            {
                var linker = _gLinkerPool.Pop();
                // A pooled node still carries the chain pointer it had when destroyed, so it is
                // cut here.
                linker._next = null;
                return linker;
            }
        }

        static void DestroyLinker(DtLinker linker)
        {
            _gLinkerPool.Push(linker);
        }

        /// <summary>
        /// Returns this node and every later node to the pool.
        /// </summary>
        public void Destroy()
        {
            for (DtLinker del = this; del != null; del = del._next)
            {
                DestroyLinker(del);
            }
        }

        public DtLinker Next
        {
            get { return _next; }
        }

        /// <summary>
        /// Appends linker at the tail unless this node or a later one already links to the same
        /// polygon; in that case the list is unchanged.
        /// </summary>
        public void AddLinkPoly(DtLinker linker)
        {
            if (linkPoly == linker.linkPoly)
            {
                return;
            }

            if (_next == null)
            {
                _next = linker;
            }
            else
            {
                for (DtLinker linker1 = _next; linker1 != null; linker1 = linker1._next)
                {
                    if (linker1.linkPoly == linker.linkPoly)
                    {
                        break;
                    }

                    if (linker1._next == null)
                    {
                        linker1._next = linker;
                        break;
                    }
                }
            }
        }

        public int Count
        {
            get
            {
                var count = 0;
                for (DtLinker linker = this; linker != null; linker = linker._next)
                {
                    ++count;
                }

                return count;
            }
        }


        public DtLinker FindLinker(NavPoly checkPoly)
        {
            for (DtLinker linker = this; linker != null; linker = linker._next)
            {
                if (linker.linkPoly == checkPoly)
                    return linker;
            }

            return null;
        }

        public float EdgeLen()
        {
            return (edgePt2 - edgePt1).magnitude;
        }

        /// <summary>
        /// Clamps pos's projection onto the segment. With edgePt1 (0,0,0) and edgePt2 (10,0,0), pos
        /// (3,0,5) gives d2 (7,0,0) and result (3,0,0). Pos (12,0,0) lies past edgePt2, so edgePt2
        /// is returned. Pos (-4,0,0) projects 14 units back, beyond the 10-unit edge, so edgePt1 is
        /// returned.
        /// </summary>
        public Vector3 GetClosestPtOnEdge(Vector3 pos)
        {
            var edge = edgePt2 - edgePt1;
            var d1 = edgePt2 - pos;

            if (Vector3.Dot(edge, d1) <= 0)
            {
                return edgePt2;
            }

            var d2 = Vector3.Project(d1, edge.normalized);
            if (d2.sqrMagnitude >= edge.sqrMagnitude)
            {
                return edgePt1;
            }

            return edgePt2 - d2;
        }
    }
}
