using UnityEngine;

namespace TalraLio
{
    /// <summary>
    /// Line and segment tests in the XZ plane; y is carried along but never compared.
    /// </summary>
    public static class Line
    {
        private const float Epsilon = 0.0001f;

        private static float Cross(float ax, float az, float bx, float bz)
        {
            return ax * bz - az * bx;
        }

        /// <summary>
        /// Whether segment a1-a2 and segment b1-b2 meet, ends included. Parallel segments never
        /// count, even when they overlap.
        /// </summary>
        public static bool IsTwoLineIntersect(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
        {
            var rx = a2.x - a1.x;
            var rz = a2.z - a1.z;
            var sx = b2.x - b1.x;
            var sz = b2.z - b1.z;
            var denom = Cross(rx, rz, sx, sz);
            if (Mathf.Abs(denom) < Epsilon)
            {
                return false;
            }

            var qx = b1.x - a1.x;
            var qz = b1.z - a1.z;
            var t = Cross(qx, qz, sx, sz) / denom;
            var u = Cross(qx, qz, rx, rz) / denom;
            return t >= -Epsilon && t <= 1 + Epsilon && u >= -Epsilon && u <= 1 + Epsilon;
        }

        /// <summary>
        /// Where the line through a1 and a2 meets the line through b1 and b2; the point lies on
        /// the first line, so its y follows a1-a2. Parallel lines give a1.
        /// </summary>
        public static Vector3 GetLineIntersectionPt(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
        {
            var rx = a2.x - a1.x;
            var rz = a2.z - a1.z;
            var sx = b2.x - b1.x;
            var sz = b2.z - b1.z;
            var denom = Cross(rx, rz, sx, sz);
            if (Mathf.Abs(denom) < Epsilon)
            {
                return a1;
            }

            var t = Cross(b1.x - a1.x, b1.z - a1.z, sx, sz) / denom;
            return a1 + (a2 - a1) * t;
        }
    }
}
