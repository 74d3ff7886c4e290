using System.Collections.Generic;
using SolroVel.Detour;
using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// An axis-aligned rectangle on the XZ plane, Row cells deep (along z) and Col cells wide
    /// (along x). Top is the side of greatest z and Left the side of least x. Polys of the mesh
    /// are linked to their neighbours through FirstLinker; a tile's poly has no linkers.
    /// </summary>
    public class NavPoly
    {
        /// <summary>
        /// Which side of this poly another one touches. Empty and None both mean no shared side.
        /// </summary>
        public enum NeighbourType
        {
            Left,
            Right,
            Top,
            Bottom,
            None,
            Empty = None,
        }

        private static int _gNextId = 0;

        public readonly int id;

        private int _flag;
        private int _row;
        private int _col;
        private float _cellSize;
        private Vector3 _center;
        private bool _bDestroyed;
        private DtLinker _firstLinker;

        /// <summary>
        /// Top, right, bottom and left side, made on first use.
        /// </summary>
        private readonly List<NavEdge> _edges = new List<NavEdge>();

        public NavPoly()
        {
            id = ++_gNextId;
        }

        /// <summary>
        /// Ids start again from 1 after this.
        /// </summary>
        public static void Clean()
        {
            _gNextId = 0;
        }

        public static NavPoly CreateNavPoly()
        {
            return new NavPoly();
        }

        /// <summary>
        /// A copy of the rectangle and flag, without linkers; null for null.
        /// </summary>
        public static NavPoly CreatePolyByPoly(NavPoly poly)
        {
            if (poly == null)
            {
                return null;
            }

            var newPoly = CreateNavPoly();
            newPoly.InitWithStartPos(poly._center, poly._row, poly._col, poly._cellSize);
            newPoly._flag = poly._flag;
            return newPoly;
        }

        public static NavPoly CreatePolyByRange(Vector3 topLeft, Vector3 bottomRight, float cellSize, int flag)
        {
            var newPoly = CreateNavPoly();
            var row = Mathf.RoundToInt((topLeft.z - bottomRight.z) / cellSize);
            var col = Mathf.RoundToInt((bottomRight.x - topLeft.x) / cellSize);
            newPoly.InitWithStartPos((topLeft + bottomRight) * 0.5f, row, col, cellSize);
            newPoly._flag = flag;
            return newPoly;
        }

        /// <summary>
        /// Sets the rectangle of row by col cells centred on pos.
        /// </summary>
        public void InitWithStartPos(Vector3 pos, int row, int col, float cellSize)
        {
            _row = row;
            _col = col;
            _cellSize = cellSize;
            _bDestroyed = false;
            UpdatePos(pos);
        }

        /// <summary>
        /// Moves the rectangle so that its centre is pos; the size stays.
        /// </summary>
        public void UpdatePos(Vector3 pos)
        {
            _center = pos;
            if (_edges.Count > 0)
            {
                SetEdges();
            }
        }

        public void Destroy()
        {
            if (_firstLinker != null)
            {
                _firstLinker.Destroy();
                _firstLinker = null;
            }

            foreach (var edge in _edges)
            {
                edge.Destroy();
            }

            _edges.Clear();
            _bDestroyed = true;
        }

        public bool IsDestroyed()
        {
            return _bDestroyed;
        }

        public int Flag
        {
            get { return _flag; }
        }

        /// <summary>
        /// With bReplace the flag becomes flag, otherwise flag is added to it.
        /// </summary>
        public void SetFlag(int flag, bool bReplace)
        {
            _flag = bReplace ? flag : (_flag | flag);
        }

        /// <summary>
        /// Whether the poly carries any bit of flag; flag 0 asks for any poly.
        /// </summary>
        public bool IsFlag(int flag)
        {
            return flag == 0 || (_flag & flag) != 0;
        }

        public int Row
        {
            get { return _row; }
        }

        public int Col
        {
            get { return _col; }
        }

        public float CellSize
        {
            get { return _cellSize; }
        }

        public Vector3 Center
        {
            get { return _center; }
        }

        private float HalfWidth
        {
            get { return _col * _cellSize * 0.5f; }
        }

        private float HalfHeight
        {
            get { return _row * _cellSize * 0.5f; }
        }

        private float Left
        {
            get { return _center.x - HalfWidth; }
        }

        private float Right
        {
            get { return _center.x + HalfWidth; }
        }

        private float Top
        {
            get { return _center.z + HalfHeight; }
        }

        private float Bottom
        {
            get { return _center.z - HalfHeight; }
        }

        public Vector3 TopLeft
        {
            get { return new Vector3(Left, _center.y, Top); }
        }

        public Vector3 TopRight
        {
            get { return new Vector3(Right, _center.y, Top); }
        }

        public Vector3 BottomLeft
        {
            get { return new Vector3(Left, _center.y, Bottom); }
        }

        public Vector3 BottomRight
        {
            get { return new Vector3(Right, _center.y, Bottom); }
        }

        public DtLinker FirstLinker
        {
            get { return _firstLinker; }
        }

        /// <summary>
        /// Links this poly to linkPoly across the shared edge pt1-pt2.
        /// </summary>
        internal void AddLinker(NavPoly linkPoly, Vector3 pt1, Vector3 pt2, float cost)
        {
            var linker = DtLinker.CreateDtLinker();
            linker.linkPoly = linkPoly;
            linker.cost = cost;
            linker.edgePt1 = pt1;
            linker.edgePt2 = pt2;
            if (_firstLinker == null)
            {
                _firstLinker = linker;
            }
            else
            {
                _firstLinker.AddLinkPoly(linker);
            }
        }

        private List<NavEdge> Edges
        {
            get
            {
                if (_edges.Count == 0)
                {
                    _edges.Add(NavEdge.CreateNavEdge(TopLeft, TopRight));
                    _edges.Add(NavEdge.CreateNavEdge(TopRight, BottomRight));
                    _edges.Add(NavEdge.CreateNavEdge(BottomRight, BottomLeft));
                    _edges.Add(NavEdge.CreateNavEdge(BottomLeft, TopLeft));
                }

                return _edges;
            }
        }

        private void SetEdges()
        {
            _edges[0].pt1 = TopLeft;
            _edges[0].pt2 = TopRight;
            _edges[1].pt1 = TopRight;
            _edges[1].pt2 = BottomRight;
            _edges[2].pt1 = BottomRight;
            _edges[2].pt2 = BottomLeft;
            _edges[3].pt1 = BottomLeft;
            _edges[3].pt2 = TopLeft;
        }

        /// <summary>
        /// Whether pos lies in the rectangle, its border included (XZ plane).
        /// </summary>
        public bool IsInPoly(Vector3 pos)
        {
            return IsInPoly(pos, 0f);
        }

        /// <summary>
        /// As IsInPoly(pos), with the rectangle grown by extend on every side.
        /// </summary>
        public bool IsInPoly(Vector3 pos, float extend)
        {
            return pos.x >= Left - extend && pos.x <= Right + extend &&
                   pos.z >= Bottom - extend && pos.z <= Top + extend;
        }

        /// <summary>
        /// pos clamped into the rectangle; a point inside comes back unchanged.
        /// </summary>
        public Vector3 GetNearestPoint(Vector3 pos)
        {
            pos.x = Mathf.Clamp(pos.x, Left, Right);
            pos.z = Mathf.Clamp(pos.z, Bottom, Top);
            return pos;
        }

        /// <summary>
        /// The point of the border nearest to pos, for a point inside as well as outside.
        /// </summary>
        public Vector3 GetEdgePoint(Vector3 pos)
        {
            var best = pos;
            var minDist = -1f;
            foreach (var edge in Edges)
            {
                var pt = edge.GetClosestPt(pos);
                var d = (pt - pos).sqrMagnitude;
                if (minDist < 0 || d < minDist)
                {
                    minDist = d;
                    best = pt;
                }
            }

            return best;
        }

        /// <summary>
        /// The side that the segment from the centre to pos crosses. Returns false, with the side
        /// nearest to that direction, when pos lies strictly inside.
        /// </summary>
        public bool GetIntersectEdge(Vector3 pos, out Vector3 start, out Vector3 end)
        {
            foreach (var edge in Edges)
            {
                if (edge.IsIntersect(_center, pos))
                {
                    start = edge.pt1;
                    end = edge.pt2;
                    return true;
                }
            }

            // pos is inside: pick the side the direction points at.
            var dx = pos.x - _center.x;
            var dz = pos.z - _center.z;
            NavEdge side;
            if (Mathf.Abs(dx) * HalfHeight >= Mathf.Abs(dz) * HalfWidth)
            {
                side = dx >= 0 ? Edges[1] : Edges[3];
            }
            else
            {
                side = dz >= 0 ? Edges[0] : Edges[2];
            }

            start = side.pt1;
            end = side.pt2;
            return false;
        }

        /// <summary>
        /// Whether the rectangle overlaps the square around center with half side range, enterPt
        /// and exitPt being the top-left and bottom-right of that overlap. Returns false when the
        /// circle of that radius misses the rectangle.
        /// </summary>
        public bool GetIntersectCircularField(Vector3 center, float range, out Vector3 enterPt, out Vector3 exitPt)
        {
            enterPt = new Vector3(Mathf.Max(Left, center.x - range), _center.y, Mathf.Min(Top, center.z + range));
            exitPt = new Vector3(Mathf.Min(Right, center.x + range), _center.y, Mathf.Max(Bottom, center.z - range));
            return IsIntersectCircularFast(center, range);
        }

        /// <summary>
        /// Whether the circle around center with radius range touches the rectangle.
        /// </summary>
        public bool IsIntersectCircularFast(Vector3 center, float range)
        {
            var dx = center.x - Mathf.Clamp(center.x, Left, Right);
            var dz = center.z - Mathf.Clamp(center.z, Bottom, Top);
            return dx * dx + dz * dz <= range * range;
        }

        /// <summary>
        /// Whether the rectangle overlaps the one from topLeft to bottomRight; touching sides do
        /// not count.
        /// </summary>
        public bool IsIntersectField(Vector3 topLeft, Vector3 bottomRight)
        {
            var e = LeMath.floatEpsilon;
            return Left < bottomRight.x - e && Right > topLeft.x + e &&
                   Bottom < topLeft.z - e && Top > bottomRight.z + e;
        }

        public bool IsIntersectPoly(NavPoly poly)
        {
            return IsIntersectField(poly.TopLeft, poly.BottomRight);
        }

        /// <summary>
        /// Whether the segment from start to end touches the rectangle.
        /// </summary>
        public bool IsIntersectWithSegment(Vector3 start, Vector3 end)
        {
            if (IsInPoly(start) || IsInPoly(end))
            {
                return true;
            }

            foreach (var edge in Edges)
            {
                if (edge.IsIntersect(start, end))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The side of this poly along which poly lies, sharing more than a corner.
        /// </summary>
        public NeighbourType IsNeighbour(NavPoly poly)
        {
            var e = LeMath.floatEpsilon;
            var zOverlap = Mathf.Min(Top, poly.Top) - Mathf.Max(Bottom, poly.Bottom);
            var xOverlap = Mathf.Min(Right, poly.Right) - Mathf.Max(Left, poly.Left);
            if (zOverlap > e)
            {
                if (Mathf.Abs(poly.Right - Left) < e)
                {
                    return NeighbourType.Left;
                }

                if (Mathf.Abs(poly.Left - Right) < e)
                {
                    return NeighbourType.Right;
                }
            }

            if (xOverlap > e)
            {
                if (Mathf.Abs(poly.Bottom - Top) < e)
                {
                    return NeighbourType.Top;
                }

                if (Mathf.Abs(poly.Top - Bottom) < e)
                {
                    return NeighbourType.Bottom;
                }
            }

            return NeighbourType.Empty;
        }

        /// <summary>
        /// The cell in row (from the top) and col (from the left); null outside the poly.
        /// </summary>
        public NavCell FindCellByIdx(int row, int col)
        {
            if (row < 0 || row >= _row || col < 0 || col >= _col)
            {
                return null;
            }

            var topLeft = TopLeft;
            topLeft.x += col * _cellSize;
            topLeft.z -= row * _cellSize;
            var bottomRight = topLeft;
            bottomRight.x += _cellSize;
            bottomRight.z -= _cellSize;
            return new NavCell(topLeft, bottomRight);
        }
    }
}
