using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// One square of a grid laid on the mesh or on a poly. TopLeft has the least x and the most z.
    /// </summary>
    public class NavCell
    {
        private readonly Vector3 _topLeft;
        private readonly Vector3 _bottomRight;

        public NavCell(Vector3 topLeft, Vector3 bottomRight)
        {
            _topLeft = topLeft;
            _bottomRight = bottomRight;
        }

        public Vector3 TopLeft
        {
            get { return _topLeft; }
        }

        public Vector3 BottomRight
        {
            get { return _bottomRight; }
        }

        public Vector3 Center
        {
            get { return (_topLeft + _bottomRight) * 0.5f; }
        }

        /// <summary>
        /// pos clamped into the cell; y stays that of pos.
        /// </summary>
        public Vector3 NearestPoint(Vector3 pos)
        {
            pos.x = Mathf.Clamp(pos.x, _topLeft.x, _bottomRight.x);
            pos.z = Mathf.Clamp(pos.z, _bottomRight.z, _topLeft.z);
            return pos;
        }
    }
}
