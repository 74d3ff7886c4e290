namespace SolroVel.Detour
{
    /// <summary>
    /// The open list of DtNavMeshQuery: a binary min-heap on DtNode.total, so Pop returns the node
    /// with the lowest total cost. It holds at most the capacity given to the constructor.
    /// </summary>
    internal class DtNodeQueue
    {
        private readonly DtNode[] _heap;
        private readonly int _capacity;
        private int _size;

        public DtNodeQueue(int n)
        {
            _capacity = n;
            _heap = new DtNode[_capacity + 1];
            _size = 0;
        }

        public void Clear()
        {
            _size = 0;
        }

        public bool Empty()
        {
            return _size == 0;
        }

        public DtNode Pop()
        {
            var result = _heap[0];
            _size--;
            TrickleDown(0, _heap[_size]);
            _heap[_size] = null;
            return result;
        }

        public void Push(DtNode node)
        {
            _size++;
            BubbleUp(_size - 1, node);
        }

        /// <summary>
        /// Moves a node whose total has dropped up to its new place.
        /// </summary>
        public void Modify(DtNode node)
        {
            for (var i = 0; i < _size; ++i)
            {
                if (_heap[i] == node)
                {
                    BubbleUp(i, node);
                    return;
                }
            }
        }

        private void BubbleUp(int i, DtNode node)
        {
            var parent = (i - 1) / 2;
            // note: (index > 0) means there is a parent
            while ((i > 0) && (_heap[parent].total > node.total))
            {
                _heap[i] = _heap[parent];
                i = parent;
                parent = (i - 1) / 2;
            }

            _heap[i] = node;
        }

        private void TrickleDown(int i, DtNode node)
        {
            var child = (i * 2) + 1;
            while (child < _size)
            {
                if (((child + 1) < _size) && (_heap[child].total > _heap[child + 1].total))
                {
                    child++;
                }

                _heap[i] = _heap[child];
                i = child;
                child = (i * 2) + 1;
            }

            BubbleUp(i, node);
        }
    }
}
