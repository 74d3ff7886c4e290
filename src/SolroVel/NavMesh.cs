using System.Collections.Generic;
using SolroVel.Detour;
using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// The walkable map: Row by Col square cells of CellSize around Center, each carrying one
    /// field flag. Cells of one flag are merged into rectangular polys, which are linked to the
    /// polys beside them for DtNavMeshQuery. Buildings are laid on the mesh with
    /// SeparationPolyByFlagPloy: the poly's flag goes onto the cells it covers (flag 0 gives the
    /// ground back), and ProcessCurrentSeparationList rebuilds the polys. Placement works on the
    /// coarser building cells, CellScale cells to a side.
    /// </summary>
    public class NavMesh
    {
        /// <summary>
        /// Cell range of a poly: rows row0 to row1 and columns col0 to col1, the ends excluded.
        /// </summary>
        private struct CellRect
        {
            public int row0;
            public int col0;
            public int row1;
            public int col1;
            public int flag;
        }

        private Vector3 _center;
        private int _row;
        private int _col;
        private float _cellSize;
        private int _cellScale = 1;
        private FieldFlagInfo[] _flagDefines = new FieldFlagInfo[0];
        private int _groundFlag;

        private int[] _cellFlags = new int[0];
        private int[] _cellPolyIdx = new int[0];
        private readonly List<NavPoly> _navPolys = new List<NavPoly>();

        /// <summary>
        /// Copies of the polys waiting to be laid on the mesh, oldest first.
        /// </summary>
        private readonly List<NavPoly> _separationList = new List<NavPoly>();
        private bool _bNeedRebuild;

        private NavCell _pickCell;

        public void Init(Vector3 center, int row, int col, float cellSize, FieldFlagInfo[] flagDefines, int cellScale)
        {
            Clean();
            _center = center;
            _row = row;
            _col = col;
            _cellSize = cellSize;
            _cellScale = cellScale > 0 ? cellScale : 1;
            _flagDefines = flagDefines ?? new FieldFlagInfo[0];
            _groundFlag = _flagDefines.Length > 0 ? 1 : 0;

            _cellFlags = new int[_row * _col];
            for (var i = 0; i < _cellFlags.Length; ++i)
            {
                _cellFlags[i] = _groundFlag;
            }

            _cellPolyIdx = new int[_row * _col];
            Rebuild();
        }

        public void Clean()
        {
            foreach (var poly in _navPolys)
            {
                poly.Destroy();
            }

            _navPolys.Clear();
            foreach (var poly in _separationList)
            {
                poly.Destroy();
            }

            _separationList.Clear();
            _bNeedRebuild = false;
            _pickCell = null;
            DtNavMeshQuery.ClearCatch();
        }

        #region Size

        public Vector3 Center
        {
            get { return _center; }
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

        /// <summary>
        /// Cells to a side of one building cell.
        /// </summary>
        public int CellScale
        {
            get { return _cellScale; }
        }

        public int BuildRow
        {
            get { return _row / _cellScale; }
        }

        public int BuildCol
        {
            get { return _col / _cellScale; }
        }

        private float BuildCellSize
        {
            get { return _cellSize * _cellScale; }
        }

        private float Left
        {
            get { return _center.x - _col * _cellSize * 0.5f; }
        }

        private float Right
        {
            get { return _center.x + _col * _cellSize * 0.5f; }
        }

        private float Top
        {
            get { return _center.z + _row * _cellSize * 0.5f; }
        }

        private float Bottom
        {
            get { return _center.z - _row * _cellSize * 0.5f; }
        }

        #endregion

        #region Flags and polys

        /// <summary>
        /// The flag of the define with that name, 0 for an unknown name.
        /// </summary>
        public int GetFlagByName(string flagName)
        {
            for (var i = 0; i < _flagDefines.Length; ++i)
            {
                if (_flagDefines[i] != null && _flagDefines[i].name == flagName)
                {
                    return 1 << i;
                }
            }

            return 0;
        }

        public List<NavPoly> NavPolys
        {
            get { return _navPolys; }
        }

        public int GetPolyListCount()
        {
            return _navPolys.Count;
        }

        /// <summary>
        /// Queues a copy of poly, so moving the poly later does not change what is laid down.
        /// </summary>
        public void SeparationPolyByFlagPloy(NavPoly poly)
        {
            if (poly == null)
            {
                return;
            }

            _separationList.Add(NavPoly.CreatePolyByPoly(poly));
        }

        /// <summary>
        /// Lays queued polys on the cells in the order they were queued: all of them with bAll,
        /// else one a call. The polys are rebuilt once the queue is empty.
        /// </summary>
        public void ProcessCurrentSeparationList(bool bAll = false)
        {
            var count = bAll ? _separationList.Count : Mathf.Min(1, _separationList.Count);
            for (var i = 0; i < count; ++i)
            {
                var poly = _separationList[0];
                _separationList.RemoveAt(0);
                var flag = poly.Flag == 0 ? _groundFlag : poly.Flag;
                var rect = GetCellRect(poly.TopLeft, poly.BottomRight);
                for (var r = rect.row0; r < rect.row1; ++r)
                {
                    for (var c = rect.col0; c < rect.col1; ++c)
                    {
                        _cellFlags[r * _col + c] = flag;
                    }
                }

                poly.Destroy();
                _bNeedRebuild = true;
            }

            if (_bNeedRebuild && _separationList.Count == 0)
            {
                Rebuild();
            }
        }

        public bool IsSeparationPolyComplete()
        {
            return _separationList.Count == 0 && !_bNeedRebuild;
        }

        /// <summary>
        /// Cuts poly along the sides of flagPoly into up to nine pieces, from the top row down and
        /// left to right in a row. The piece covered by flagPoly goes to insideList with its flag,
        /// the others to outsideList with the flag of poly.
        /// </summary>
        public static void SeparationPolyByFlagPloy(NavPoly poly, NavPoly flagPoly, List<NavPoly> outsideList,
            List<NavPoly> insideList)
        {
            if (!poly.IsIntersectPoly(flagPoly))
            {
                outsideList.Add(NavPoly.CreatePolyByPoly(poly));
                return;
            }

            var tl = poly.TopLeft;
            var br = poly.BottomRight;
            var ftl = flagPoly.TopLeft;
            var fbr = flagPoly.BottomRight;
            float[] xs = { tl.x, Mathf.Clamp(ftl.x, tl.x, br.x), Mathf.Clamp(fbr.x, tl.x, br.x), br.x };
            float[] zs = { tl.z, Mathf.Clamp(ftl.z, br.z, tl.z), Mathf.Clamp(fbr.z, br.z, tl.z), br.z };
            for (var i = 0; i < 3; ++i)
            {
                for (var j = 0; j < 3; ++j)
                {
                    if (zs[i] - zs[i + 1] < LeMath.floatEpsilon || xs[j + 1] - xs[j] < LeMath.floatEpsilon)
                    {
                        continue;
                    }

                    var pieceTopLeft = new Vector3(xs[j], tl.y, zs[i]);
                    var pieceBottomRight = new Vector3(xs[j + 1], tl.y, zs[i + 1]);
                    if (i == 1 && j == 1)
                    {
                        insideList.Add(NavPoly.CreatePolyByRange(pieceTopLeft, pieceBottomRight, poly.CellSize,
                            flagPoly.Flag));
                    }
                    else
                    {
                        outsideList.Add(NavPoly.CreatePolyByRange(pieceTopLeft, pieceBottomRight, poly.CellSize,
                            poly.Flag));
                    }
                }
            }
        }

        /// <summary>
        /// The cells whose centres lie in the rectangle, clamped to the mesh.
        /// </summary>
        private CellRect GetCellRect(Vector3 topLeft, Vector3 bottomRight)
        {
            var rect = new CellRect();
            rect.col0 = Mathf.Clamp(Mathf.RoundToInt((topLeft.x - Left) / _cellSize), 0, _col);
            rect.col1 = Mathf.Clamp(Mathf.RoundToInt((bottomRight.x - Left) / _cellSize), 0, _col);
            rect.row0 = Mathf.Clamp(Mathf.RoundToInt((Top - topLeft.z) / _cellSize), 0, _row);
            rect.row1 = Mathf.Clamp(Mathf.RoundToInt((Top - bottomRight.z) / _cellSize), 0, _row);
            return rect;
        }

        private Vector3 CellCorner(int row, int col)
        {
            return new Vector3(Left + col * _cellSize, _center.y, Top - row * _cellSize);
        }

        /// <summary>
        /// Covers the cells with rectangles of one value each, taking the widest run from the top
        /// left first and growing it down. Cells of value 0 are left out when bSkipZero.
        /// </summary>
        private List<CellRect> MergeCells(int[] values, bool bSkipZero)
        {
            var rects = new List<CellRect>();
            var used = new bool[values.Length];
            for (var r = 0; r < _row; ++r)
            {
                for (var c = 0; c < _col; ++c)
                {
                    var idx = r * _col + c;
                    var value = values[idx];
                    if (used[idx] || (bSkipZero && value == 0))
                    {
                        continue;
                    }

                    var c1 = c + 1;
                    while (c1 < _col && !used[r * _col + c1] && values[r * _col + c1] == value)
                    {
                        ++c1;
                    }

                    var r1 = r + 1;
                    while (r1 < _row)
                    {
                        var same = true;
                        for (var cc = c; cc < c1 && same; ++cc)
                        {
                            same = !used[r1 * _col + cc] && values[r1 * _col + cc] == value;
                        }

                        if (!same)
                        {
                            break;
                        }

                        ++r1;
                    }

                    for (var rr = r; rr < r1; ++rr)
                    {
                        for (var cc = c; cc < c1; ++cc)
                        {
                            used[rr * _col + cc] = true;
                        }
                    }

                    rects.Add(new CellRect { row0 = r, col0 = c, row1 = r1, col1 = c1, flag = value });
                }
            }

            return rects;
        }

        /// <summary>
        /// Makes the polys again from the cells; the old ones are destroyed, so holders can tell
        /// by IsDestroyed.
        /// </summary>
        private void Rebuild()
        {
            foreach (var poly in _navPolys)
            {
                poly.Destroy();
            }

            _navPolys.Clear();
            var rects = MergeCells(_cellFlags, false);
            for (var i = 0; i < rects.Count; ++i)
            {
                var rect = rects[i];
                _navPolys.Add(NavPoly.CreatePolyByRange(CellCorner(rect.row0, rect.col0),
                    CellCorner(rect.row1, rect.col1), _cellSize, rect.flag));
                for (var r = rect.row0; r < rect.row1; ++r)
                {
                    for (var c = rect.col0; c < rect.col1; ++c)
                    {
                        _cellPolyIdx[r * _col + c] = i;
                    }
                }
            }

            for (var i = 0; i < rects.Count; ++i)
            {
                var rect = rects[i];
                if (rect.col0 > 0)
                {
                    LinkSide(i, rect.row0, rect.row1, rect.col0 - 1, rect.col0, true);
                }

                if (rect.col1 < _col)
                {
                    LinkSide(i, rect.row0, rect.row1, rect.col1, rect.col1, true);
                }

                if (rect.row0 > 0)
                {
                    LinkSide(i, rect.col0, rect.col1, rect.row0 - 1, rect.row0, false);
                }

                if (rect.row1 < _row)
                {
                    LinkSide(i, rect.col0, rect.col1, rect.row1, rect.row1, false);
                }
            }

            _bNeedRebuild = false;
            DtNavMeshQuery.ClearCatch();
        }

        /// <summary>
        /// Links poly polyIdx to each poly along one of its sides. For a vertical side, from and to
        /// are rows, other is the column beyond the side and line the column line of the side; for
        /// a horizontal side the same with rows and columns swapped.
        /// </summary>
        private void LinkSide(int polyIdx, int from, int to, int other, int line, bool bVertical)
        {
            var poly = _navPolys[polyIdx];
            var runStart = from;
            for (var i = from; i <= to; ++i)
            {
                var runIdx = bVertical ? _cellPolyIdx[runStart * _col + other] : _cellPolyIdx[other * _col + runStart];
                if (i < to)
                {
                    var idx = bVertical ? _cellPolyIdx[i * _col + other] : _cellPolyIdx[other * _col + i];
                    if (idx == runIdx)
                    {
                        continue;
                    }
                }

                var pt1 = bVertical ? CellCorner(runStart, line) : CellCorner(line, runStart);
                var pt2 = bVertical ? CellCorner(i, line) : CellCorner(line, i);
                poly.AddLinker(_navPolys[runIdx], pt1, pt2, 1f);
                runStart = i;
            }
        }

        /// <summary>
        /// The poly over pos, null off the mesh.
        /// </summary>
        private NavPoly GetPolyByPos(Vector3 pos)
        {
            if (!IsContainedInNavRange(pos) || _navPolys.Count == 0)
            {
                return null;
            }

            var c = Mathf.Clamp(Mathf.FloorToInt((pos.x - Left) / _cellSize), 0, _col - 1);
            var r = Mathf.Clamp(Mathf.FloorToInt((Top - pos.z) / _cellSize), 0, _row - 1);
            return _navPolys[_cellPolyIdx[r * _col + c]];
        }

        #endregion

        #region Ranges

        public bool IsContainedInNavRange(Vector3 pos)
        {
            return pos.x >= Left && pos.x <= Right && pos.z >= Bottom && pos.z <= Top;
        }

        /// <summary>
        /// Whether the whole poly lies on the mesh.
        /// </summary>
        public bool IsContainedInBuildingRange(NavPoly poly)
        {
            var e = LeMath.floatEpsilon;
            var tl = poly.TopLeft;
            var br = poly.BottomRight;
            return tl.x >= Left - e && br.x <= Right + e && br.z >= Bottom - e && tl.z <= Top + e;
        }

        public void GetValidPolyInRange(Vector3 pos, float range, int flag, List<NavPoly> polyList)
        {
            polyList.Clear();
            foreach (var poly in _navPolys)
            {
                if (poly.IsFlag(flag) && poly.IsIntersectCircularFast(pos, range))
                {
                    polyList.Add(poly);
                }
            }
        }

        /// <summary>
        /// Looks for a point with one of flag's bits near range from center, starting on the side
        /// that dir points to and turning away from it both ways. A melee search keeps to that
        /// distance; a ranged one also tries nearer. pt is center when nothing is found.
        /// </summary>
        public bool FindValidFieldInRange(Vector3 center, float range, bool bMelee, int flag, Vector3 dir, out Vector3 pt)
        {
            float[] scales = bMelee ? new[] { 0.9f } : new[] { 0.9f, 0.7f, 0.5f };
            foreach (var scale in scales)
            {
                if (FindValidFieldAtDistance(center, range * scale, flag, dir, 20, out pt))
                {
                    return true;
                }
            }

            pt = center;
            return false;
        }

        /// <summary>
        /// As FindValidFieldInRange, but only at exactly dist from center.
        /// </summary>
        public void FindValidFieldInRangeForFixDistance(Vector3 center, float dist, int flag, Vector3 dir, out Vector3 pt)
        {
            if (!FindValidFieldAtDistance(center, dist, flag, dir, 10, out pt))
            {
                pt = center;
            }
        }

        private bool FindValidFieldAtDistance(Vector3 center, float dist, int flag, Vector3 dir, int stepDegree,
            out Vector3 pt)
        {
            dir.y = 0;
            if (dir.sqrMagnitude < LeMath.floatEpsilon)
            {
                dir = Vector3.right;
            }

            dir.Normalize();
            for (var angle = 0; angle <= 180; angle += stepDegree)
            {
                for (var sign = 1; sign >= -1; sign -= 2)
                {
                    var rad = sign * angle * Mathf.Deg2Rad;
                    var cos = Mathf.Cos(rad);
                    var sin = Mathf.Sin(rad);
                    pt = center;
                    pt.x += (dir.x * cos - dir.z * sin) * dist;
                    pt.z += (dir.x * sin + dir.z * cos) * dist;
                    var poly = GetPolyByPos(pt);
                    if (poly != null && poly.IsFlag(flag))
                    {
                        return true;
                    }

                    if (angle == 0 || angle == 180)
                    {
                        break;
                    }
                }
            }

            pt = center;
            return false;
        }

        /// <summary>
        /// The first poly with flag that the segment from start to end enters, and where it
        /// enters. Polys overlapping ignorePoly are passed over.
        /// </summary>
        public bool IntersectByBlockField(Vector3 start, Vector3 end, int flag, NavPoly ignorePoly, out NavPoly poly,
            out Vector3 interPos)
        {
            poly = null;
            interPos = end;
            var bestT = -1f;
            foreach (var curPoly in _navPolys)
            {
                if (!curPoly.IsFlag(flag) || (ignorePoly != null && ignorePoly.IsIntersectPoly(curPoly)))
                {
                    continue;
                }

                float t;
                if (GetSegmentEnter(curPoly, start, end, out t) && (bestT < 0 || t < bestT))
                {
                    bestT = t;
                    poly = curPoly;
                }
            }

            if (poly == null)
            {
                return false;
            }

            interPos = start + (end - start) * bestT;
            return true;
        }

        public bool IntersectByBlockField(Vector3 start, Vector3 end, int flag, out NavPoly poly)
        {
            Vector3 interPos;
            return IntersectByBlockField(start, end, flag, null, out poly, out interPos);
        }

        /// <summary>
        /// Clips the segment to the rectangle (XZ plane); t is where it enters, 0 at start.
        /// </summary>
        private static bool GetSegmentEnter(NavPoly poly, Vector3 start, Vector3 end, out float t)
        {
            var tl = poly.TopLeft;
            var br = poly.BottomRight;
            var t0 = 0f;
            var t1 = 1f;
            t = 0;
            if (!Clip(start.x - tl.x, end.x - start.x, ref t0, ref t1) ||
                !Clip(br.x - start.x, start.x - end.x, ref t0, ref t1) ||
                !Clip(start.z - br.z, end.z - start.z, ref t0, ref t1) ||
                !Clip(tl.z - start.z, start.z - end.z, ref t0, ref t1))
            {
                return false;
            }

            t = t0;
            return true;
        }

        /// <summary>
        /// One side of the clip: dist is how far start lies inside the side, and delta how fast
        /// the segment moves inward.
        /// </summary>
        private static bool Clip(float dist, float delta, ref float t0, ref float t1)
        {
            if (Mathf.Abs(delta) < LeMath.floatEpsilon)
            {
                return dist >= 0;
            }

            var t = -dist / delta;
            if (delta > 0)
            {
                t0 = Mathf.Max(t0, t);
            }
            else
            {
                t1 = Mathf.Min(t1, t);
            }

            return t0 <= t1;
        }

        #endregion

        #region Building cells

        /// <summary>
        /// Building cell rows count from the bottom (least z) and columns from the left.
        /// </summary>
        public NavCell GetBuildingCell(int row, int col)
        {
            if (row < 0 || row >= BuildRow || col < 0 || col >= BuildCol)
            {
                return null;
            }

            var size = BuildCellSize;
            var topLeft = new Vector3(Left + col * size, _center.y, Bottom + (row + 1) * size);
            return new NavCell(topLeft, new Vector3(topLeft.x + size, topLeft.y, topLeft.z - size));
        }

        /// <summary>
        /// The building cell under pos, or the one nearest to it when pos is off the mesh.
        /// </summary>
        public NavCell GetNearestViewCellByPos(Vector3 pos)
        {
            if (BuildRow == 0 || BuildCol == 0)
            {
                return null;
            }

            var c = Mathf.Clamp(Mathf.FloorToInt((pos.x - Left) / BuildCellSize), 0, BuildCol - 1);
            var r = Mathf.Clamp(Mathf.FloorToInt((pos.z - Bottom) / BuildCellSize), 0, BuildRow - 1);
            return GetBuildingCell(r, c);
        }

        /// <summary>
        /// One byte a building cell, row by row from the bottom: 1 where a poly of the list covers
        /// part of the cell.
        /// </summary>
        public byte[] GetCellsMasks(List<NavPoly> polyList)
        {
            var mask = new byte[BuildRow * BuildCol];
            var size = BuildCellSize;
            var e = LeMath.floatEpsilon;
            foreach (var poly in polyList)
            {
                var tl = poly.TopLeft;
                var br = poly.BottomRight;
                var c0 = Mathf.Max(0, Mathf.FloorToInt((tl.x - Left) / size + e));
                var c1 = Mathf.Min(BuildCol, Mathf.CeilToInt((br.x - Left) / size - e));
                var r0 = Mathf.Max(0, Mathf.FloorToInt((br.z - Bottom) / size + e));
                var r1 = Mathf.Min(BuildRow, Mathf.CeilToInt((tl.z - Bottom) / size - e));
                for (var r = r0; r < r1; ++r)
                {
                    for (var c = c0; c < c1; ++c)
                    {
                        mask[r * BuildCol + c] = 1;
                    }
                }
            }

            return mask;
        }

        public void PickMesh(Vector3 pos)
        {
            _pickCell = IsPickMesh(pos) ? GetNearestViewCellByPos(pos) : null;
        }

        public bool IsPickMesh(Vector3 pos)
        {
            return IsContainedInNavRange(pos);
        }

        /// <summary>
        /// The building cell of the last PickMesh on the mesh, else null.
        /// </summary>
        public NavCell GetPickCell()
        {
            return _pickCell;
        }

        /// <summary>
        /// The centre of a row by col field near center whose sides lie on building cell lines,
        /// kept on the mesh.
        /// </summary>
        public Vector3 GetViewAlignedCenter(Vector3 center, int row, int col)
        {
            var size = BuildCellSize;
            var w = col * _cellSize;
            var h = row * _cellSize;
            var left = Left + Mathf.Round((center.x - w * 0.5f - Left) / size) * size;
            var top = Top - Mathf.Round((Top - center.z - h * 0.5f) / size) * size;
            left = Mathf.Clamp(left, Left, Mathf.Max(Left, Right - w));
            top = Mathf.Clamp(top, Mathf.Min(Top, Bottom + h), Top);
            return new Vector3(left + w * 0.5f, center.y, top - h * 0.5f);
        }

        /// <summary>
        /// Whether the row by col field around center lies on the mesh with no cell carrying a bit
        /// of flag.
        /// </summary>
        public bool IsValidBuildingField(Vector3 center, int row, int col, int flag)
        {
            var halfW = col * _cellSize * 0.5f;
            var halfH = row * _cellSize * 0.5f;
            var e = LeMath.floatEpsilon;
            if (center.x - halfW < Left - e || center.x + halfW > Right + e ||
                center.z - halfH < Bottom - e || center.z + halfH > Top + e)
            {
                return false;
            }

            var rect = GetCellRect(new Vector3(center.x - halfW, 0, center.z + halfH),
                new Vector3(center.x + halfW, 0, center.z - halfH));
            for (var r = rect.row0; r < rect.row1; ++r)
            {
                for (var c = rect.col0; c < rect.col1; ++c)
                {
                    if ((_cellFlags[r * _col + c] & flag) != 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Whether a row by col field fits at the aligned place of pos, or of selCell if given.
        /// </summary>
        public bool CanPutdown(Vector3 pos, NavCell selCell, int row, int col, int flag)
        {
            var start = selCell != null ? selCell.Center : pos;
            return IsValidBuildingField(GetViewAlignedCenter(start, row, col), row, col, flag);
        }

        /// <summary>
        /// Searches ring by ring of building cells around the aligned place of pos (or of selCell)
        /// for a free row by col field, and gives the centre nearest pos in the first ring that
        /// has one. Without any, center is that aligned place and the result false.
        /// </summary>
        public bool GetNearestFreeBuildingFieldCenter(Vector3 pos, NavCell selCell, int row, int col, out Vector3 center,
            int flag)
        {
            var start = GetViewAlignedCenter(selCell != null ? selCell.Center : pos, row, col);
            center = start;
            var size = BuildCellSize;
            var maxRing = Mathf.Max(BuildRow, BuildCol);
            for (var ring = 0; ring <= maxRing; ++ring)
            {
                var minDist = -1f;
                for (var dr = -ring; dr <= ring; ++dr)
                {
                    for (var dc = -ring; dc <= ring; ++dc)
                    {
                        if (Mathf.Abs(dr) != ring && Mathf.Abs(dc) != ring)
                        {
                            continue;
                        }

                        var candidate = new Vector3(start.x + dc * size, start.y, start.z - dr * size);
                        if (!IsValidBuildingField(candidate, row, col, flag))
                        {
                            continue;
                        }

                        var d = (candidate - pos).sqrMagnitude;
                        if (minDist < 0 || d < minDist)
                        {
                            minDist = d;
                            center = candidate;
                        }
                    }
                }

                if (minDist >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// The four corners of the mesh as two triangles, with uv 0 to 1 from the bottom left.
        /// </summary>
        public void GetCornerVertices(List<Vector3> vertices, List<int> triangles, List<Vector2> uv)
        {
            vertices.Clear();
            triangles.Clear();
            uv.Clear();
            vertices.Add(new Vector3(Left, _center.y, Top));
            vertices.Add(new Vector3(Right, _center.y, Top));
            vertices.Add(new Vector3(Right, _center.y, Bottom));
            vertices.Add(new Vector3(Left, _center.y, Bottom));
            triangles.AddRange(new[] { 0, 1, 2, 0, 2, 3 });
            uv.Add(new Vector2(0, 1));
            uv.Add(new Vector2(1, 1));
            uv.Add(new Vector2(1, 0));
            uv.Add(new Vector2(0, 0));
        }

        /// <summary>
        /// A width by height mask over the mesh, bottom row first: white where a poly of the list
        /// covers the pixel centre, clear elsewhere.
        /// </summary>
        public void GetPolysMaskColor(List<NavPoly> polyList, int width, int height, ref Color[] colors)
        {
            if (colors == null || colors.Length != width * height)
            {
                colors = new Color[width * height];
            }

            for (var i = 0; i < colors.Length; ++i)
            {
                colors[i] = Color.clear;
            }

            var pixelW = (Right - Left) / width;
            var pixelH = (Top - Bottom) / height;
            foreach (var poly in polyList)
            {
                var tl = poly.TopLeft;
                var br = poly.BottomRight;
                var x0 = Mathf.Max(0, Mathf.CeilToInt((tl.x - Left) / pixelW - 0.5f));
                var x1 = Mathf.Min(width - 1, Mathf.FloorToInt((br.x - Left) / pixelW - 0.5f));
                var y0 = Mathf.Max(0, Mathf.CeilToInt((br.z - Bottom) / pixelH - 0.5f));
                var y1 = Mathf.Min(height - 1, Mathf.FloorToInt((tl.z - Bottom) / pixelH - 0.5f));
                for (var y = y0; y <= y1; ++y)
                {
                    for (var x = x0; x <= x1; ++x)
                    {
                        colors[y * width + x] = Color.white;
                    }
                }
            }
        }

        /// <summary>
        /// The area the polys cover, as few rectangles on the cells, four corners each: top left,
        /// top right, bottom right, bottom left.
        /// </summary>
        public void MegedPolysFast(List<NavPoly> polyList, List<Vector3> points)
        {
            points.Clear();
            var covered = new int[_row * _col];
            foreach (var poly in polyList)
            {
                var rect = GetCellRect(poly.TopLeft, poly.BottomRight);
                for (var r = rect.row0; r < rect.row1; ++r)
                {
                    for (var c = rect.col0; c < rect.col1; ++c)
                    {
                        covered[r * _col + c] = 1;
                    }
                }
            }

            foreach (var rect in MergeCells(covered, true))
            {
                points.Add(CellCorner(rect.row0, rect.col0));
                points.Add(CellCorner(rect.row0, rect.col1));
                points.Add(CellCorner(rect.row1, rect.col1));
                points.Add(CellCorner(rect.row1, rect.col0));
            }
        }

        #endregion
    }
}
