/*
 * Answers navigation queries on one mesh: it finds the polygon under a point, backed by a small
 * cache of recent hits, and runs an A* search across polygon links. The search keeps one node per
 * polygon in a fixed pool and orders open nodes by estimated total cost. The evaluator strategy
 * picks each node's position as an edge crossing, so costs follow an approximate polyline.
 * GetPathPoints then turns the polygon corridor into waypoints with the same evaluator. Every call
 * reuses the pool, the open list and the cache.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroVel.Detour
{
    public class DtNavMeshQuery
    {
        private readonly NavMesh _navMesh;
        private readonly DtNodeQueue _openList;
        private readonly DtNodePool _nodePool;

        public float radius;

        public SolroVel.Constructor.ConstructorBase evaluator;

        public DtNavMeshQuery(NavMesh navMesh)
        {
            _navMesh = navMesh;
            // The field is unset at this point, so this default strategy is always installed;
            // callers can replace it afterwards through the public field.
            if (evaluator == null)
            {
                evaluator = new Constructor.ConstructorTryToLiner();
            }

            _openList = new DtNodeQueue(1024);
            // dtNextPow2(256) is 256. The pool masks hash values with size minus one, so the size
            // must be a power of two.
            _nodePool = new DtNodePool(1024, dtNextPow2(256));
        }

        /// <summary>
        /// Holds up to three recently found polygons; it is static, so every query instance shares
        /// it.
        /// </summary>
        private static readonly List<NavPoly> _catchedPolyList = new List<NavPoly>();

        /// <summary>
        /// Rounds up to a power of two by smearing the highest set bit downward: 300 becomes 299,
        /// then 511, then 512, and 256 becomes 255, then 256.
        /// </summary>
        int dtNextPow2(int v)
        {
            v--;
            v |= v >> 1;
            v |= v >> 2;
            v |= v >> 4;
            v |= v >> 8;
            v |= v >> 16;
            v++;
            return v;
        }

        public NavMesh NavMesh
        {
            get { return _navMesh; }
        }

        /// <summary>
        /// A* from startPoly to endPoly. It returns true and fills path, start first, only when
        /// endPoly is popped from the open list. An empty open list, 1000 iterations or the
        /// maxPathLength limit each give false with an empty path. If startPoly equals endPoly, the
        /// path is that single polygon.
        /// </summary>
        public bool FindPath(NavPoly startPoly, NavPoly endPoly, Vector3 startPos,
            Vector3 endPos, DtQueryFilter filter,
            List<NavPoly> path, float maxPathLength = -1)
        {
            path.Clear();

            _nodePool.Clear();

            var startNode = _nodePool.GetNode(startPoly);
            startNode.pos = startPos;
            startNode.cost = 0;
            startNode.total = filter.GetH(startPos, endPos);
            startNode.flags = DtNodeFlags.DT_NODE_OPEN;
            startNode.parrent = null;

            _openList.Clear();
            _openList.Push(startNode);

            var lastBestNode = startNode;
            var lastBestNodeCost = startNode.total;

            var success = true;
            var findCount = 0;
            while (!_openList.Empty())
            {
                findCount++;
                if (findCount > 1000)
                {
                    break;
                }

                // maxPathLength is compared with the iteration count here, not with a distance.
                if (maxPathLength > 0 && findCount >= maxPathLength) //超出最大寻路步数直接退出
                {
                    break;
                }

                var bestNode = _openList.Pop();
                // Popping closes the node, but a cheaper route found later can reopen it.
                bestNode.flags &= ~(DtNodeFlags.DT_NODE_OPEN);
                bestNode.flags |= DtNodeFlags.DT_NODE_CLOSED;

                if (bestNode.poly == endPoly)
                {
                    lastBestNode = bestNode;
                    break;
                }

                NavPoly preParrentPoly = null;
                if (bestNode.parrent != null)
                {
                    preParrentPoly = bestNode.parrent.poly;
                }

                for (DtLinker linker = bestNode.poly.FirstLinker; linker != null; linker = linker.Next)
                {
                    var neiborPoly = linker.linkPoly;
                    if (neiborPoly == null || neiborPoly == preParrentPoly)
                    {
                        continue;
                    }

                    if (!filter.PassFilter(neiborPoly))
                    {
                        continue;
                    }

                    // A null node means all of the pool's slots are used, so the remaining links
                    // of this node are skipped.
                    var neiborNode = _nodePool.GetNode(neiborPoly);
                    if (neiborNode == null)
                    {
                        break;
                    }

                    var oldPos = neiborNode.pos;
                    // Each candidate gets a fresh crossing point before its cost is known, so the
                    // old point is saved and restored if the candidate is rejected.
                    neiborNode.pos = evaluator.ConstructorPosition(linker, bestNode.pos, startPos, endPos);

                    float cost;
                    float heuristic = 0;
                    // For the goal polygon the leg on to endPos is added as real cost and the
                    // heuristic is zero. With link cost 1, 4 units to the crossing and 3 more to
                    // endPos give bestNode.cost + 7.
                    if (neiborPoly == endPoly)
                    {
                        var curCost = filter.GetCost(bestNode.pos, neiborNode.pos, linker.cost);
                        var endCost = filter.GetCost(neiborNode.pos, endPos, linker.cost);

                        cost = bestNode.cost + curCost + endCost;
                        heuristic = 0;
                    }
                    else
                    {
                        var curCost = filter.GetCost(bestNode.pos, neiborNode.pos, linker.cost);
                        cost = bestNode.cost + curCost;
                        heuristic = filter.GetH(neiborNode.pos, endPos);
                    }

                    var total = cost + heuristic;

                    // The node is already in open list and the new result is worse, skip.
                    if ((neiborNode.flags & DtNodeFlags.DT_NODE_OPEN) > 0 && total >= neiborNode.total)
                    {
                        neiborNode.pos = oldPos;
                        continue;
                    }

                    // The node is already visited and process, and the new result is worse, skip.
                    if ((neiborNode.flags & DtNodeFlags.DT_NODE_CLOSED) > 0 && total >= neiborNode.total)
                    {
                        neiborNode.pos = oldPos;
                        continue;
                    }

                    // Add or update the node.
                    neiborNode.parrent = bestNode;
                    neiborNode.poly = neiborPoly;
                    neiborNode.flags = neiborNode.flags & ~(DtNodeFlags.DT_NODE_CLOSED);
                    neiborNode.cost = cost;
                    // A closed node improved here loses its closed flag and goes back onto the
                    // open list.
                    neiborNode.total = total;

                    if ((neiborNode.flags & DtNodeFlags.DT_NODE_OPEN) > 0)
                    {
                        // Already in open, update node location.
                        _openList.Modify(neiborNode);
                    }
                    else
                    {
                        // Put the node in open list.
                        neiborNode.flags |= DtNodeFlags.DT_NODE_OPEN;
                        _openList.Push(neiborNode);
                    }
                }
            }

            // lastBestNode changes only when the goal is popped, so this tells whether the goal
            // was reached.
            if (lastBestNode.poly != endPoly)
            {
                success = false;
            }

            if (success)
            {
                // Reverse the path.
                var node = lastBestNode;
                DtNode prev = null;
                // Walks parent pointers back from the goal, collecting polygons and turning the
                // links around. findCount carries on from the search, so both phases share the
                // 1000 limit.
                do
                {
                    findCount++;
                    if (findCount > 1000)
                    {
                        DebugLog.LogError("FindPath too much find count ");
                        return false;
                    }

                    path.Add(node.poly);
                    var next = node.parrent;
                    node.parrent = prev;
                    prev = node;
                    node = next;
                } while (node != null);
                // path was collected goal first; reversing it puts startPoly at index 0.
                path.Reverse(0, path.Count);
            }

            return success;
        }

        public static void ClearCatch()
        {
            _catchedPolyList.Clear();
        }

        /// <summary>
        /// Fills up to three slots, then always overwrites slot 0.
        /// </summary>
        private void CatchPoly(NavPoly poly)
        {
            if (_catchedPolyList.Count < 3)
            {
                _catchedPolyList.Add(poly);
            }
            else
            {
                _catchedPolyList[0] = poly;
            }
        }

        /// <param name="poly">查到的缓存点</param>
        /// <returns>是否缓存了</returns>
        private bool GetCatchedPoly(Vector3 center, out NavPoly poly)
        {
            poly = null;
            var tCount = _catchedPolyList.Count;
            for (int i = tCount - 1; i >= 0; --i)
            {
                if (_catchedPolyList[i].IsInPoly(center))
                {
                    poly = _catchedPolyList[i];
                    if (i < tCount - 1)
                    {
                        _catchedPolyList[i] = _catchedPolyList[tCount - 1];
                        _catchedPolyList[tCount - 1] = poly;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <param name="bFindNear">没找到所在的多边形时，是否查找最近的多边形</param>
        public void FindNearestPoly(Vector3 pos, int flag, bool bFindNear, out Vector3 nearestPt, out NavPoly findPoly)
        {
            var r = GetCatchedPoly(pos, out findPoly);
            if (r && findPoly.IsFlag(flag))
            {
                nearestPt = findPoly.GetNearestPoint(pos);
                return;
            }

            findPoly = null;
            nearestPt = pos;

            foreach (var curPoly in _navMesh.NavPolys)
            {
                if (!curPoly.IsFlag(flag))
                {
                    continue;
                }

                if (curPoly.IsInPoly(pos))
                {
                    nearestPt = curPoly.GetNearestPoint(pos);
                    findPoly = curPoly;
                    CatchPoly(findPoly);
                    return;
                }
            }

            if (bFindNear)
            {
                var minDistance = -1f;
                foreach (var curPoly2 in _navMesh.NavPolys)
                {
                    if (!curPoly2.IsFlag(flag))
                    {
                        continue;
                    }

                    var pt = curPoly2.GetNearestPoint(pos);
                    var d = (pt - pos).sqrMagnitude;
                    if (minDistance < 0 || d < minDistance)
                    {
                        nearestPt = pt;
                        minDistance = d;
                        findPoly = curPoly2;
                    }
                }
            }
            else
            {
                var minDistance = -1f;
                foreach (var curPoly1 in _navMesh.NavPolys)
                {
                    if (curPoly1.IsFlag(flag))
                    {
                        continue;
                    }

                    if (curPoly1.IsInPoly(pos))
                    {
                        for (var linker = curPoly1.FirstLinker; linker != null; linker = linker.Next)
                        {
                            var linkPoly = linker.linkPoly;
                            if (linkPoly == null || !linkPoly.IsFlag(flag))
                            {
                                continue;
                            }

                            var pt = linkPoly.GetNearestPoint(pos);
                            var d = (pt - pos).magnitude;
                            if (minDistance < 0 || d < minDistance)
                            {
                                nearestPt = pt;
                                minDistance = d;
                                findPoly = linkPoly;
                            }
                        }
                    }
                }
            }

            if (findPoly != null)
            {
                CatchPoly(findPoly);
            }
        }

        //没有缓存的版本，缓存得在外边自行实现
        public void FindPoly(Vector3 pos, int flag, out Vector3 nearestPt, out NavPoly findPoly)
        {
            nearestPt = pos;
            findPoly = null;

            foreach (var curPoly1 in _navMesh.NavPolys)
            {
                if (!curPoly1.IsFlag(flag))
                {
                    continue;
                }

                if (curPoly1.IsInPoly(pos))
                {
                    nearestPt = curPoly1.GetNearestPoint(pos);
                    findPoly = curPoly1;
                    return;
                }
            }
        }

        /// <summary>
        /// Produces path.Count + 1 points: startPos, one crossing per consecutive polygon pair,
        /// then endPos, so a three-polygon corridor gives four points. Each crossing takes the flag
        /// of the polygon before the edge and is computed from the previous crossing.
        /// </summary>
        public bool GetPathPoints(Vector3 startPos, Vector3 endPos, List<NavPoly> path, List<Vector3> pts,
            List<int> ptFlags, DtQueryFilter filter)
        {
            if (path.Count == 0)
            {
                return false;
            }

            pts.Clear();
            ptFlags.Clear();

            pts.Add(startPos);
            ptFlags.Add(path[0].Flag);

            var preTargetPos = startPos;
            for (var i = 0; i < path.Count - 1; ++i)
            {
                var curPoly = path[i];
                var nextPoly = path[i + 1];
                var linker = curPoly.FirstLinker.FindLinker(nextPoly);
                var targetPos = evaluator.NextPosition(linker, preTargetPos, startPos, endPos, _navMesh, filter);
                pts.Add(targetPos);
                ptFlags.Add(curPoly.Flag);

                preTargetPos = targetPos;
            }

            pts.Add(endPos);
            ptFlags.Add(path[path.Count - 1].Flag);
            return true;
        }
    }
} // namespace
