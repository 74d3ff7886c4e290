/*
 * Strategy for where a path crosses a polygon edge: ConstructorPosition places search nodes during
 * A*, and NextPosition places the waypoints built from the finished corridor.
 */
using SolroVel.Detour;
using UnityEngine;

namespace SolroVel.Constructor
{
    public abstract class ConstructorBase
    {
        public abstract Vector3 ConstructorPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt);

        public abstract Vector3 NextPosition(DtLinker linker, Vector3 curPt, Vector3 startPt, Vector3 endPt,
            NavMesh navMesh, DtQueryFilter filter);
    }
}
