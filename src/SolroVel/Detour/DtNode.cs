/*
 * One A* record per polygon: crossing position, cost so far, cost plus heuristic, open and closed
 * flags, and the parent node.
 */
using UnityEngine;

namespace SolroVel.Detour
{
    internal class DtNode
    {
        public Vector3 pos;
        public float cost;
        public float total;
        public DtNodeFlags flags;
        public DtNode parrent;

        public NavPoly poly;

        public DtNode()
        {
            cost = 0;
            total = 0;
            flags = 0;
            parrent = null;
            poly = null;
        }

        /// <summary>
        /// Leaves pos and poly alone; DtNodePool.GetNode sets poly right after, and the search sets
        /// pos.
        /// </summary>
        public void Reset()
        {
            parrent = null;
            cost = 0;
            total = 0;
            flags = 0;
        }
    }
}
