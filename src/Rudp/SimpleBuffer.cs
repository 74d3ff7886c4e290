using System;

namespace Rudp
{
    /// <summary>
    /// A window onto a byte array, kept for printing: ToString shows the bytes it covers.
    /// </summary>
    public class SimpleBuffer
    {
        private readonly byte[] data;
        private readonly int index;
        private readonly int length;

        public SimpleBuffer(byte[] data, int index, int length)
        {
            this.data = data;
            this.index = index;
            this.length = length;
        }

        public override string ToString()
        {
            if (length == 0)
            {
                return string.Empty;
            }
            return BitConverter.ToString(data, index, length);
        }
    }
}
