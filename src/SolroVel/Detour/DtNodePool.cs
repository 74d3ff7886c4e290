/*
 * Fixed pool of search nodes, found by polygon through a hash table with chained buckets. _first
 * holds each bucket's head index and _next each node's successor, and ushort.MaxValue ends a
 * chain. GetNode returns the existing node for a polygon or takes the next unused slot and links
 * it into its bucket. Clear empties the buckets and resets the slot count without touching the
 * nodes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroVel.Detour
{
    internal class DtNodePool
    {
        /// <summary>
        /// Ends a chain; node indices are ushort, so a pool must hold fewer than 65535 nodes.
        /// </summary>
        const uint DT_NULL_IDX = ushort.MaxValue;

        private readonly int _maxNodes;
        private readonly int _hashSize;
        private int _nodeCount;
        private readonly List<DtNode> _nodes = new List<DtNode>();
        private readonly List<ushort> _first = new List<ushort>();
        private readonly List<ushort> _next = new List<ushort>();

        public DtNodePool(int maxNodes, int hashSize)
        {
            for (var i = 0; i < maxNodes; ++i)
            {
                var newNode = new DtNode();
                _nodes.Add(newNode);
                _next.Add((ushort)DT_NULL_IDX);
            }

            for (var i = 0; i < hashSize; ++i)
            {
                _first.Add((ushort)DT_NULL_IDX);
            }

            _maxNodes = maxNodes;
            _hashSize = hashSize;
            _nodeCount = 0;
        }

        /// <summary>
        /// Integer mixing of a polygon id. Callers keep the low bits with a mask, which is why the
        /// hash size must be a power of two.
        /// </summary>
        uint dtHashRef(int a)
        {
            a += ~(a << 15);
            a ^= (a >> 10);
            a += (a << 3);
            a ^= (a >> 6);
            a += ~(a << 11);
            a ^= (a >> 16);
            return (uint)a;
        }

        int getNodeIdx(DtNode node)
        {
            if (node == null || node.poly == null)
            {
                return 0;
            }

            int bucket = (int)(dtHashRef(node.poly.id) & (_hashSize - 1));
            ushort first = _first[bucket];
            while (first != DT_NULL_IDX)
            {
                if (_nodes[first] == node)
                {
                    return first;
                }

                first = _next[first];
            }

            return 0;
        }

        DtNode getNodeAtIdx(int idx)
        {
            if (idx == 0)
            {
                return null;
            }

            return _nodes[idx - 1];
        }

        int getMaxNodes()
        {
            return _maxNodes;
        }

        int getHashSize()
        {
            return _hashSize;
        }

        uint getFirst(int bucket)
        {
            return _first[bucket];
        }

        uint getNext(int i)
        {
            return _next[i];
        }

        /// <summary>
        /// Stale _next entries are left in place; GetNode overwrites a slot's _next before linking
        /// it again.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < _hashSize; i++)
            {
                _first[i] = (ushort)DT_NULL_IDX;
            }

            _nodeCount = 0;
        }

        public DtNode FindNode(NavPoly poly)
        {
            int bucket = (int)(dtHashRef(poly.id) & (_hashSize - 1));
            ushort first = _first[bucket];
            while (first != DT_NULL_IDX)
            {
                if (_nodes[first].poly == poly)
                {
                    return _nodes[first];
                }

                first = _next[first];
            }

            return null;
        }

        /// <summary>
        /// Returns null once all _maxNodes slots are taken in the current search. Slots are handed
        /// out in order 0, 1, 2, and each new node becomes the head of its bucket.
        /// </summary>
        public DtNode GetNode(NavPoly poly)
        {
            int bucket = (int)(dtHashRef(poly.id) & (_hashSize - 1));
            // first try to find the node in the bucket list
            ushort first = _first[bucket];
            while (first != DT_NULL_IDX)
            {
                if (_nodes[first].poly == poly)
                {
                    return _nodes[first];
                }

                first = _next[first];
            }

            if (_nodeCount >= _maxNodes)
            {
                return null;
            }

            first = (ushort)_nodeCount;
            _nodeCount++;

            // init node
            var node = _nodes[first];
            node.Reset();
            node.poly = poly;

            // insert
            _next[first] = _first[bucket];
            _first[bucket] = first;
            return node;
        }
    }
} // namespace SolroVel.Detour
