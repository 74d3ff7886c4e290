/*
 * Picks crossing points on a linker's edge that keep the path near a straight line to the goal. An
 * edge shorter than 0.1 units collapses to its midpoint. Otherwise it uses the intersection with
 * the line from curPt to endPt when TalraLio.Line.IsTwoLineIntersect reports one. Failing that,
 * ConstructorPosition takes the edge point closest to endPt and NextPosition the one closest to
 * curPt.
 */
using SolroVel.Detour;
using UnityEngine;

namespace SolroVel.Constructor
{
    class ConstructorTryToLiner : ConstructorBase
    {
        public ConstructorTryToLiner()
        {
        }

        public override Vector3 ConstructorPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt)
        {
            // A squared length under 0.01 means the edge is under 0.1 units long.
            if ((linker.edgePt1 - linker.edgePt2).sqrMagnitude < 0.01f)
            {
                return (linker.edgePt1 + linker.edgePt2) / 2;
            }

            Vector3 pos;
            if (TalraLio.Line.IsTwoLineIntersect(linker.edgePt1, linker.edgePt2, curPt, endPt))
            {
                pos = TalraLio.Line.GetLineIntersectionPt(linker.edgePt1, linker.edgePt2, curPt, endPt);
            }
            else
            {
                pos = linker.GetClosestPtOnEdge(endPt);
            }

            return pos;
        }

        public override Vector3 NextPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt,
            NavMesh navMesh, DtQueryFilter filter)
        {
            if ((linker.edgePt1 - linker.edgePt2).sqrMagnitude < 0.01f)
            {
                return (linker.edgePt1 + linker.edgePt2) / 2;
            }

            Vector3 pos;
            if (TalraLio.Line.IsTwoLineIntersect(linker.edgePt1, linker.edgePt2, curPt, endPt))
            {
                pos = TalraLio.Line.GetLineIntersectionPt(linker.edgePt1, linker.edgePt2, curPt, endPt);
            }
            else
            {
                pos = linker.GetClosestPtOnEdge(curPt);
            }

            return pos;
        }
    }
}
