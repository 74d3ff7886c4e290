/*
 * Chooses edge crossings like ConstructorTryToLiner, with three differences. A degenerate edge
 * under 0.1 units returns edgePt2. The line tested runs from startPt to endPt instead of from
 * curPt. The fallback is always the edge point closest to curPt. Both methods give the same result
 * and ignore navMesh and filter.
 */
using SolroVel.Detour;
using UnityEngine;

namespace SolroVel.Constructor
{
    class ConstructorTryToLiner2 : ConstructorBase
    {
        public ConstructorTryToLiner2()
        {
        }

        public override Vector3 ConstructorPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt)
        {
            if ((linker.edgePt1 - linker.edgePt2).sqrMagnitude < 0.01f)
            {
                return linker.edgePt2;
            }

            Vector3 pos;
            // Testing against startPt instead of curPt makes every crossing aim at the straight
            // line between the path's two ends.
            if (TalraLio.Line.IsTwoLineIntersect(linker.edgePt1, linker.edgePt2, startPt, endPt))
            {
                pos = TalraLio.Line.GetLineIntersectionPt(linker.edgePt1, linker.edgePt2, startPt, endPt);
            }
            else
            {
                pos = linker.GetClosestPtOnEdge(curPt);
            }

            return pos;
        }

        public override Vector3 NextPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt,
            NavMesh navMesh, DtQueryFilter filter)
        {
            if ((linker.edgePt1 - linker.edgePt2).sqrMagnitude < 0.01f)
            {
                return linker.edgePt2;
            }

            Vector3 pos;
            if (TalraLio.Line.IsTwoLineIntersect(linker.edgePt1, linker.edgePt2, startPt, endPt))
            {
                pos = TalraLio.Line.GetLineIntersectionPt(linker.edgePt1, linker.edgePt2, startPt, endPt);
            }
            else
            {
                pos = linker.GetClosestPtOnEdge(curPt);
            }

            return pos;
        }
    }
}
