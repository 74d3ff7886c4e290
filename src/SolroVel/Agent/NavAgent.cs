/*
 * Moves an agent over a polygon navigation mesh: it resolves start and end positions to polygons,
 * asks a DtNavMeshQuery for a polygon corridor, turns that corridor into waypoints, then hands out
 * steps toward those waypoints. Every agent shares one query. A search writes into the temporary
 * point and flag lists. ProcessFindPathRequest copies a successful result into the lists that
 * NextPoint, CurPathPoint and NextPathPoint walk, and _currentTargetIdx marks the waypoint being
 * approached. FindPathSafely queues a request that a later ProcessFindPathRequest call runs before
 * invoking the callback with the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolroVel.Detour;

namespace SolroVel.Agent
{
    public class NavAgent
    {
        /// <summary>
        /// Receives whether a deferred search queued by FindPathSafely produced a path.
        /// </summary>
        public delegate void FindPathCallBack(bool r);

        /// <summary>
        /// Static, so every agent shares one query with its open list and node pool. Only the first
        /// constructor after startup or after Clean decides which mesh it searches.
        /// </summary>
        private static DtNavMeshQuery _navMeshQuery;

        public DtNavMeshQuery navMeshQuery
        {
            get { return _navMeshQuery; }
        }

        /// <summary>
        /// Caller-supplied holder that the stepping methods fill in place with a position and the
        /// flag of the waypoint being approached.
        /// </summary>
        public class Point
        {
            public Vector3 pos;
            public int flag;
        }

        /// <summary>
        /// Snapshot of one FindPathSafely call, kept until ProcessFindPathRequest runs it.
        /// </summary>
        public class FindPathRequestInfo
        {
            public Vector3 start;
            public Vector3 end;
            public int includeFlags;
            public int excludeFlags;
            public bool bFly;
            public FindPathCallBack findPathCallBack;

            public FindPathRequestInfo(Vector3 start, Vector3 end, int includeFlags, int excludeFlags, bool bFly,
                FindPathCallBack findPathCallBack)
            {
                this.start = start;
                this.end = end;
                this.includeFlags = includeFlags;
                this.excludeFlags = excludeFlags;
                this.bFly = bFly;
                this.findPathCallBack = findPathCallBack;
            }
        }

        /// <summary>
        /// At most one request waits here. A second FindPathSafely call before processing replaces
        /// the first, and the first one's callback is then never invoked.
        /// </summary>
        private FindPathRequestInfo _findPathRequest;

        /// <summary>
        /// Reused for every search; each FindPath call overwrites its flags.
        /// </summary>
        private readonly DtQueryFilter _filter = new DtQueryFilter(DtQueryFilter.DT_ALL, 0);
        private readonly float _radius;

        /// <summary>
        /// Polygon corridor from the latest search, start polygon first.
        /// </summary>
        private readonly List<NavPoly> _path = new List<NavPoly>();
        /// <summary>
        /// Waypoints the stepping methods walk; only ProcessFindPathRequest fills them.
        /// </summary>
        private readonly List<Vector3> _pathPts = new List<Vector3>();
        private readonly List<int> _pathPtFlags = new List<int>();

        /// <summary>
        /// Output of the most recent search. Only ProcessFindPathRequest copies it into _pathPts,
        /// and GetPathTotalLength measures these points.
        /// </summary>
        private readonly List<Vector3> _pathPtsTmp = new List<Vector3>();
        private readonly List<int> _pathPtFlagsTmp = new List<int>();
        /// <summary>
        /// Index into _pathPts of the waypoint being approached, where -1 means no active path.
        /// Index 0 holds the start position itself, so walking begins at 1.
        /// </summary>
        private int _currentTargetIdx = -1;

        public NavAgent(NavMesh navMesh, float radius)
        {
            _radius = radius;
            if (_navMeshQuery == null)
            {
                _navMeshQuery = new DtNavMeshQuery(navMesh);
            }
        }

        /// <summary>
        /// Clears all static state: the shared query and the NavPoly, DtLinker and NavEdge static
        /// stores. The next constructor then builds a query for the mesh it is given.
        /// </summary>
        public static void Clean()
        {
            _navMeshQuery = null;
            NavPoly.Clean();
            DtLinker.Clean();
            NavEdge.Clean();
        }

        public void FindNearestPoly(Vector3 pos, int flag, out Vector3 nearestPt, out NavPoly findPoly)
        {
            _navMeshQuery.FindNearestPoly(pos, flag, true, out nearestPt, out findPoly);
        }

        /// <summary>
        /// Passes bFindNear false, so when pos lies in a polygon lacking flag, the result is the
        /// closest flag-matching neighbour of that polygon rather than the closest polygon
        /// anywhere.
        /// </summary>
        public void FindNearestPolyOnlyFromNeibour(Vector3 pos, int flag, out Vector3 nearestPt, out NavPoly findPoly)
        {
            _navMeshQuery.FindNearestPoly(pos, flag, false, out nearestPt, out findPoly);
        }

        /// <summary>
        /// Synchronous search. In the fly case it stores only a straight start-to-end segment.
        /// Otherwise start is snapped to its nearest usable polygon, but end must lie inside one,
        /// because FindPoly has no nearest fallback. maxPathLength goes to the query as an
        /// iteration limit, and here it also rejects a path whose summed waypoint length is larger.
        /// </summary>
        public bool FindPath(Vector3 start, Vector3 end, int includeFlags, float maxPathLength = -1,
            int excludeFlags = 0, bool bFly = false)
        {
            if (bFly)
            {
                _pathPtsTmp.Clear();
                _pathPtFlagsTmp.Clear();
                _pathPtsTmp.Add(start);
                _pathPtsTmp.Add(end);
                _pathPtFlagsTmp.Add(0);
                _pathPtFlagsTmp.Add(0);
                _currentTargetIdx = 1;
                return true;
            }

            NavPoly startPoly;
            // Overwrites start with the snapped point so the search begins on the mesh.
            FindNearestPoly(start, includeFlags, out start, out startPoly);
            if (startPoly == null)
            {
                DebugLog.LogError("Not find start poly " + start + ", " + includeFlags);
                return false;
            }

            NavPoly endPoly;
            _navMeshQuery.FindPoly(end, includeFlags, out end, out endPoly);
            if (endPoly == null)
            {
                DebugLog.LogError("Not find end poly" + end + ", " + includeFlags);
                return false;
            }

            if (FindPath(start, end, startPoly, endPoly, includeFlags, maxPathLength, excludeFlags))
            {
                if (maxPathLength > 0)
                {
                    if (GetPathTotalLength() > maxPathLength)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Variant used by deferred requests: both ends are snapped with the nearest-polygon
        /// fallback, and no length limit applies.
        /// </summary>
        private bool FindPath2(Vector3 start, Vector3 end, int includeFlags, int excludeFlags = 0,
            bool bFly = false)
        {
            if (bFly)
            {
                _pathPtsTmp.Clear();
                _pathPtFlagsTmp.Clear();
                _pathPtsTmp.Add(start);
                _pathPtsTmp.Add(end);
                _pathPtFlagsTmp.Add(0);
                _pathPtFlagsTmp.Add(0);
                _currentTargetIdx = 1;
                return true;
            }

            NavPoly startPoly;
            FindNearestPoly(start, includeFlags, out start, out startPoly);
            if (startPoly == null)
            {
                DebugLog.LogError("Not find start poly " + start + ", " + includeFlags);
                return false;
            }

            NavPoly endPoly;
            FindNearestPoly(end, includeFlags, out end, out endPoly);
            if (endPoly == null)
            {
                DebugLog.LogError("Not find end poly" + end + ", " + includeFlags);
                return false;
            }

            return FindPath(start, end, startPoly, endPoly, includeFlags, -1, excludeFlags);
        }

        /// <summary>
        /// Core search on already resolved polygons. It returns false until the scene's mesh
        /// reports its separation polygons complete. The corridor goes to _path and the waypoints
        /// to the temporary lists, and GetPathPoints runs only when the corridor search succeeds.
        /// </summary>
        public bool FindPath(Vector3 start, Vector3 end, NavPoly startPoly, NavPoly endPoly, int includeFlags,
            float maxPathLength = -1, int excludeFlags = 0, bool bFly = false)
        {
            if (!Level.Instance.gameScene.GetNavMesh().IsSeparationPolyComplete())
            {
                return false;
            }

            if (bFly)
            {
                _pathPtsTmp.Clear();
                _pathPtFlagsTmp.Clear();
                _pathPtsTmp.Add(start);
                _pathPtsTmp.Add(end);
                _pathPtFlagsTmp.Add(0);
                _pathPtFlagsTmp.Add(0);
                return true;
            }

            _filter.SetFlags(includeFlags, excludeFlags);
            // The query is shared, so this agent's radius must be written into it before every
            // search.
            _navMeshQuery.radius = _radius;
            var r = _navMeshQuery.FindPath(startPoly, endPoly, start, end, _filter, _path, maxPathLength);
            if (r)
            {
                _pathPtsTmp.Clear();
                _pathPtFlagsTmp.Clear();
                r = _navMeshQuery.GetPathPoints(start, end, _path, _pathPtsTmp, _pathPtFlagsTmp, _filter);
            }
            return r;
        }

        public bool FindIntersectPoly(Vector3 start, Vector3 end, int includeFlags, int excludeFlags,
            out NavPoly blockPoly)
        {
            return _navMeshQuery.NavMesh.IntersectByBlockField(start, end, includeFlags, out blockPoly);
        }

        /// <summary>
        /// Only records the request; nothing is searched until ProcessFindPathRequest runs. A null
        /// callback is ignored and leaves any earlier request in place.
        /// </summary>
        public void FindPathSafely(FindPathCallBack findPathCallBack, Vector3 start, Vector3 end, int includeFlags,
            int excludeFlags = 0, bool bFly = false)
        {
            if (findPathCallBack == null)
            {
                return;
            }

            _findPathRequest = new FindPathRequestInfo(start, end, includeFlags, excludeFlags, bFly,
                findPathCallBack);
        }

        /// <summary>
        /// On success the temporary results are copied into the walking lists and the target index
        /// is set to 1. On failure the current walking path is kept. The request is cleared before
        /// the callback runs, so the callback may queue another one.
        /// </summary>
        public void ProcessFindPathRequest()
        {
            if (_findPathRequest != null)
            {
                var r = FindPath2(_findPathRequest.start, _findPathRequest.end, _findPathRequest.includeFlags,
                    _findPathRequest.excludeFlags, _findPathRequest.bFly);
                if (r)
                {
                    _pathPts.Clear();
                    foreach (var tmpPt in _pathPtsTmp)
                    {
                        _pathPts.Add(tmpPt);
                    }

                    _pathPtFlags.Clear();
                    foreach (var tmpFlag in _pathPtFlagsTmp)
                    {
                        _pathPtFlags.Add(tmpFlag);
                    }

                    _currentTargetIdx = 1;
                }

                var findPathCallBack = _findPathRequest.findPathCallBack;
                _findPathRequest = null;
                findPathCallBack(r);
            }
        }


        /// <summary>
        /// Sums the segment lengths of the latest search output: points (0,0,0), (3,0,4), (3,0,10)
        /// give 5 + 6 = 11. Returns zero for fewer than two points.
        /// </summary>
        public float GetPathTotalLength()
        {
            var totalLen = 0f;
            for (int i = 0; i < _pathPtsTmp.Count - 1; ++i)
            {
                var pt1 = _pathPtsTmp[i];
                var pt2 = _pathPtsTmp[i + 1];
                totalLen += (pt2 - pt1).magnitude;
            }

            return totalLen;
        }


        public bool IntersectByBlockField(Vector3 startPt, Vector3 endPt, int blockFlag, out NavPoly poly)
        {
            return _navMeshQuery.NavMesh.IntersectByBlockField(startPt, endPt, blockFlag, out poly);
        }

        /// <summary>
        /// Moves one frame toward the current waypoint. Once the last waypoint is passed it sets
        /// the index to -1 and returns false.
        /// </summary>
        public bool NextPoint(Vector3 currentPos, float speed, float dt, Point point)
        {
            if (_currentTargetIdx < 0)
            {
                return false;
            }

            if (_currentTargetIdx >= _pathPts.Count)
            {
                _currentTargetIdx = -1;
                return false;
            }

            var targetPt = _pathPts[_currentTargetIdx];
            var pt = targetPt - currentPos;
            // Height is dropped, so the result keeps currentPos.y and arrival is judged by
            // horizontal distance alone.
            pt.y = 0;
            // Within 0.1 units horizontally the waypoint counts as reached, and the next one
            // becomes the target in the same call.
            if (pt.sqrMagnitude < 0.01f)
            {
                _currentTargetIdx = _currentTargetIdx + 1;
                if (_currentTargetIdx >= _pathPts.Count)
                {
                    _currentTargetIdx = -1;
                    return false;
                }

                targetPt = _pathPts[_currentTargetIdx];
                pt = targetPt - currentPos;
                pt.y = 0;
            }

            // The step is capped at the remaining distance so the agent stops on the waypoint.
            // Speed 5 and dt 0.1 give 0.5, cut to 0.3 if only 0.3 remains.
            var dislen = speed * dt;
            if (dislen > pt.magnitude)
            {
                dislen = pt.magnitude;
            }

            var dis = pt.normalized * dislen;
            point.pos = currentPos + dis;
            point.flag = _pathPtFlags[_currentTargetIdx];
            return true;
        }

        /// <summary>
        /// Reports the current target waypoint without advancing or checking distance.
        /// </summary>
        public bool CurPathPoint(Point point)
        {
            if (_currentTargetIdx < 0)
            {
                return false;
            }

            if (_currentTargetIdx >= _pathPts.Count)
            {
                _currentTargetIdx = -1;
                return false;
            }

            point.pos = _pathPts[_currentTargetIdx];
            point.flag = _pathPtFlags[_currentTargetIdx];
            return true;
        }

        /// <summary>
        /// Uses the same arrival test as NextPoint, but returns the waypoint itself instead of a
        /// step.
        /// </summary>
        public bool NextPathPoint(Vector3 currentPos, Point point)
        {
            if (_currentTargetIdx < 0)
            {
                return false;
            }

            if (_currentTargetIdx >= _pathPts.Count)
            {
                _currentTargetIdx = -1;
                return false;
            }

            var targetPt = _pathPts[_currentTargetIdx];
            var pt = targetPt - currentPos;
            pt.y = 0;
            if (pt.sqrMagnitude < 0.01f)
            {
                _currentTargetIdx = _currentTargetIdx + 1;
            }

            if (_currentTargetIdx >= _pathPts.Count)
            {
                _currentTargetIdx = -1;
                return false;
            }

            point.pos = _pathPts[_currentTargetIdx];
            point.flag = _pathPtFlags[_currentTargetIdx];
            return true;
        }
    }
}
