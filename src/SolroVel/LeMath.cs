using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// Small geometry helpers for units moving on the XZ plane.
    /// </summary>
    public class LeMath
    {
        public static float floatEpsilon = 0.0001f;

        /// <summary>
        /// Whether a, b lie within range of each other, measured in the XZ plane only.
        /// </summary>
        public static bool NearEnoughWith2D(Vector3 a, Vector3 b, float range)
        {
            var dx = a.x - b.x;
            var dz = a.z - b.z;
            return dx * dx + dz * dz <= range * range;
        }

        /// <summary>
        /// Whether a step from pre to movedPos has reached dest or gone past it (XZ plane).
        /// </summary>
        public static bool CheckReached(Vector3 pre, Vector3 dest, Vector3 movedPos)
        {
            var toDestX = dest.x - pre.x;
            var toDestZ = dest.z - pre.z;
            var leftX = dest.x - movedPos.x;
            var leftZ = dest.z - movedPos.z;
            if (leftX * leftX + leftZ * leftZ < floatEpsilon)
            {
                return true;
            }

            return toDestX * leftX + toDestZ * leftZ <= 0;
        }

        public static class Line
        {
            /// <summary>
            /// The point of segment p1-p2 nearest to pos; past either end the end itself.
            /// </summary>
            public static Vector3 GetClosestPtOnLine(Vector3 p1, Vector3 p2, Vector3 pos)
            {
                var d = p2 - p1;
                var len2 = d.sqrMagnitude;
                if (len2 < floatEpsilon)
                {
                    return p1;
                }

                var t = Vector3.Dot(pos - p1, d) / len2;
                t = Mathf.Clamp01(t);
                return p1 + d * t;
            }
        }
    }
}
