/*
 * Decides by flag bits which polygons a search may enter, and prices movement by straight-line
 * distance.
 */
using UnityEngine;

namespace SolroVel.Detour
{
    public class DtQueryFilter
    {
        /// <summary>
        /// Sets the low 16 bits, so as an include mask it admits any polygon with a flag bit among
        /// them.
        /// </summary>
        public const int DT_ALL = 0xffff;

        private int _includeFlags;
        private int _excludeFlags;

        public DtQueryFilter(int includeFlags = DT_ALL, int excludeFlags = 0)
        {
            _includeFlags = includeFlags;
            _excludeFlags = excludeFlags;
        }

        public int IncludeFlags
        {
            get { return _includeFlags; }
        }

        public void SetFlags(int includeFlags, int excludeFlags)
        {
            _includeFlags = includeFlags;
            _excludeFlags = excludeFlags;
        }

        /// <summary>
        /// Flag 0 always passes. Otherwise a polygon needs a bit in the include mask and none in
        /// the exclude mask: Flag 0b0101 with include 0b0100 and exclude 0b0001 fails on the
        /// exclude bit.
        /// </summary>
        public bool PassFilter(NavPoly poly)
        {
            return ((poly.Flag == 0) || (((poly.Flag & _includeFlags) != 0) && ((poly.Flag & _excludeFlags) == 0)));
        }

        public bool IsExcludeFlag(NavPoly poly)
        {
            return (poly.Flag & _excludeFlags) != 0;
        }

        public bool IsIncludeFlag(NavPoly poly)
        {
            return (poly.Flag & _includeFlags) != 0;
        }

        /// <summary>
        /// Distance times the link's multiplier: 3 units with cost 2 gives 6.
        /// </summary>
        public float GetCost(Vector3 p1, Vector3 p2, float cost)
        {
            return (p1 - p2).magnitude * cost;
        }

        /// <summary>
        /// Plain distance, used as the A* heuristic.
        /// </summary>
        public float GetH(Vector3 p1, Vector3 p2)
        {
            return (p1 - p2).magnitude;
        }
    }
} // namespace
