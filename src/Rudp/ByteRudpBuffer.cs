/*
 * Fixed-size RudpBuffer backed by a plain byte array, reading and writing integer and
 * floating-point values in a byte order chosen at construction. The Get and Set methods work at
 * absolute indices and leave ReaderIndex and WriterIndex untouched. EnsureWritableBytes does
 * nothing, so the array never grows and writing past its end throws from the array access.
 * Duplicate keeps the same array and Slice wraps this buffer itself, while Copy and getDataBytes
 * make independent arrays.
 */
using System;
using UnityEngine;

namespace Rudp
{
    public class ByteRudpBuffer : RudpBuffer
    {
        private bool littleEndian;
        private byte[] data;

        /// <summary>
        /// Empty buffer over a new zeroed array; both indices are 0, so nothing is readable until
        /// something is written.
        /// </summary>
        public ByteRudpBuffer(bool littleEndian, int size)
            : this(littleEndian, new byte[size], 0, 0)
        {
        }

        /// <summary>
        /// Wraps the array without copying it, with WriterIndex at its length, so every byte counts
        /// as readable.
        /// </summary>
        public ByteRudpBuffer(bool littleEndian, byte[] data)
            : this(littleEndian, data, 0, data.Length)
        {
        }

        protected ByteRudpBuffer(bool littleEndian, byte[] data, int readerIndex, int writerIndex)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            this.littleEndian = littleEndian;
            this.data = data;
            ReaderIndex = readerIndex;
            WriterIndex = writerIndex;
        }

        /// <summary>
        /// Swaps in the new array without copying it, then calls the base Clear.
        /// </summary>
        public void SetData(byte[] data)
        {
            this.data = data;
            Clear();
        }

        public override int Capacity
        {
            get
            {
                return this.data.Length;
            }
        }

        public override bool LittleEndian
        {
            get
            {
                return this.littleEndian;
            }
        }

        public override byte GetByte(int index)
        {
            return data[index];
        }

        public override short GetInt16(int index)
        {
            if (LittleEndian)
            {
                // The byte at index is the low half. For example, bytes 0x34, 0x12 give 0x1234
                // little-endian and 0x3412 big-endian; 0xFF, 0xFF gives -1 either way through the
                // short cast.
                return (short)((data[index] & 0xff) | ((data[index + 1] & 0xff) << 8));
            }
            else
            {
                return (short)(((data[index] & 0xff) << 8) | ((data[index + 1] & 0xff) << 0));
            }
        }

        //以下都是这样连续排布的结构。
        //littleEndian : ax, bx, cx, dx
        //bigEndian  : dx, cx, bx, ax
        public override int GetInt32(int index)
        {
            if (LittleEndian)
            {
                // For example, bytes 00 01 00 00 read little-endian give 256. The top byte is
                // shifted by 24 and so sets the sign, which makes FF FF FF FF read as -1.
                return ((data[index + 0] & 0xff) << 0) | ((data[index + 1] & 0xff) << 8) | ((data[index + 2] & 0xff) << 16) | ((data[index + 3] & 0xff) << 24);

            }
            else
            {
                return ((data[index + 0] & 0xff) << 24) | ((data[index + 1] & 0xff) << 16) | ((data[index + 2] & 0xff) << 8) | ((data[index + 3] & 0xff) << 0);
            }
        }

        public override long GetInt64(int index)
        {
            if (LittleEndian)
            {
                // The 0xffL masks make each shift a 64-bit long. With int operands C# takes shift
                // counts modulo 32, so << 32 would act as << 0 and corrupt the high bytes.
                return ((data[index + 0] & 0xffL) << 0) | ((data[index + 1] & 0xffL) << 8) | ((data[index + 2] & 0xffL) << 16) | ((data[index + 3] & 0xffL) << 24) | ((data[index + 4] & 0xffL) << 32) | ((data[index + 5] & 0xffL) << 40) | ((data[index + 6] & 0xffL) << 48) | ((data[index + 7] & 0xffL) << 56);

            }
            else
            {
                return ((data[index + 0] & 0xffL) << 56) | ((data[index + 1] & 0xffL) << 48) | ((data[index + 2] & 0xffL) << 40) | ((data[index + 3] & 0xffL) << 32) | ((data[index + 4] & 0xffL) << 24) | ((data[index + 5] & 0xffL) << 16) | ((data[index + 6] & 0xffL) << 8) | ((data[index + 7] & 0xffL) << 0);
            }
        }

        public override float GetFloat(int index)
        {
            // BitConverter reads in the machine's byte order. When that matches the buffer's order
            // the value is read in place; otherwise the four bytes are copied to a scratch array
            // and reversed first.
            if (BitConverter.IsLittleEndian == LittleEndian)
            {
                return BitConverter.ToSingle(data, index);
            }
            else
            {
                byte[] bytes = new byte[4];
                Array.Copy(data, index, bytes, 0, bytes.Length);
                Array.Reverse(bytes);
                return BitConverter.ToSingle(bytes, 0);
            }
        }

        public override double GetDouble(int index)
        {
            if (BitConverter.IsLittleEndian == LittleEndian)
            {
                return BitConverter.ToDouble(data, index);
            }
            else
            {
                // Same as GetFloat, but with eight bytes.
                byte[] bytes = new byte[8];
                Array.Copy(data, index, bytes, 0, bytes.Length);
                Array.Reverse(bytes);
                return BitConverter.ToDouble(bytes, 0);
            }
        }

        public override void GetBytes(int index, byte[] dst, int dstIndex, int length)
        {
            Array.Copy(data, index, dst, dstIndex, length);
        }

        public override void SetByte(int index, byte value)
        {
            data[index] = value;
        }

        public override void SetInt16(int index, short value)
        {
            if (LittleEndian)
            {
                // The shift promotes the short to int with sign extension, and the mask keeps one
                // byte; for example, -2 is written as FE, FF little-endian and FF, FE big-endian.
                data[index + 0] = (byte)((value >> 0) & 0xff);
                data[index + 1] = (byte)((value >> 8) & 0xff);
            }
            else
            {
                data[index + 0] = (byte)((value >> 8) & 0xff);
                data[index + 1] = (byte)((value >> 0) & 0xff);
            }
        }

        public override void SetInt32(int index, int value)
        {
            if (LittleEndian)
            {
                data[index + 0] = (byte)((value >> 0) & 0xff);
                data[index + 1] = (byte)((value >> 8) & 0xff);
                data[index + 2] = (byte)((value >> 16) & 0xff);
                data[index + 3] = (byte)((value >> 24) & 0xff);
            }
            else
            {
                data[index + 0] = (byte)((value >> 24) & 0xff);
                data[index + 1] = (byte)((value >> 16) & 0xff);
                data[index + 2] = (byte)((value >> 8) & 0xff);
                data[index + 3] = (byte)((value >> 0) & 0xff);
            }
        }

        public override void SetInt64(int index, long value)
        {
            if (LittleEndian)
            {
                data[index + 0] = (byte)((value >> 0) & 0xff);
                data[index + 1] = (byte)((value >> 8) & 0xff);
                data[index + 2] = (byte)((value >> 16) & 0xff);
                data[index + 3] = (byte)((value >> 24) & 0xff);
                data[index + 4] = (byte)((value >> 32) & 0xff);
                data[index + 5] = (byte)((value >> 40) & 0xff);
                data[index + 6] = (byte)((value >> 48) & 0xff);
                data[index + 7] = (byte)((value >> 56) & 0xff);
            }
            else
            {
                data[index + 0] = (byte)((value >> 56) & 0xff);
                data[index + 1] = (byte)((value >> 48) & 0xff);
                data[index + 2] = (byte)((value >> 40) & 0xff);
                data[index + 3] = (byte)((value >> 32) & 0xff);
                data[index + 4] = (byte)((value >> 24) & 0xff);
                data[index + 5] = (byte)((value >> 16) & 0xff);
                data[index + 6] = (byte)((value >> 8) & 0xff);
                data[index + 7] = (byte)((value >> 0) & 0xff);
            }
        }

        public override void SetFloat(int index, float value)
        {
            // GetBytes returns machine order. Reversing only when that differs from the buffer's
            // order makes the stored bytes match what GetFloat expects.
            byte[] bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian != LittleEndian)
            {
                Array.Reverse(bytes);
            }
            Array.Copy(bytes, 0, data, index, bytes.Length);
        }

        public override void SetDouble(int index, double value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian != LittleEndian)
            {
                Array.Reverse(bytes);
            }
            Array.Copy(bytes, 0, data, index, bytes.Length);
        }

        public override void SetBytes(int index, byte[] src, int srcIndex, int length)
        {
            Array.Copy(src, srcIndex, data, index, length);
        }

        /// <summary>
        /// Empty: capacity stays at the array length, and writes past it fail in Array.Copy or in
        /// the indexing.
        /// </summary>
        protected override void EnsureWritableBytes(int minWritableBytes)
        {
        }

        public override RudpBuffer Duplicate()
        {
            // New buffer object over the same array, starting from the current reader and writer
            // indices.
            return new ByteRudpBuffer(LittleEndian, data, ReaderIndex, WriterIndex);
        }

        public override RudpBuffer Copy(int index, int length)
        {
            // Checks the range against the whole array and ignores the reader and writer indices;
            // for example, Copy(2, 3) on ten bytes yields a three-byte buffer with WriterIndex 3.
            if (index < 0 || length < 0 || (index + length) > data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            byte[] bytes = new byte[length];
            Array.Copy(data, index, bytes, 0, length);
            return new ByteRudpBuffer(LittleEndian, bytes);
        }

        public override RudpBuffer Slice(int index, int length)
        {
            if (length == 0)
            {
                // A zero length returns the shared EMPTY_BUFFER instead of a new wrapper.
                return RudpBuffers.EMPTY_BUFFER;
            }
            return new SlicedRudpBuffer(this, index, length);
        }

        public override SimpleBuffer toSimpleBuffer(int index, int length)
        {
            // Passes the backing array itself, not a copy.
            return new SimpleBuffer(data, index, length);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("ByteRudpBuffer[");
            sb.Append("simpleBuffer=");
            sb.Append(toSimpleBuffer().ToString());
            sb.Append(", littleEndian=");
            sb.Append(littleEndian);
            sb.Append(", readerIndex=");
            sb.Append(ReaderIndex);
            sb.Append(", writerIndex=");
            sb.Append(WriterIndex);
            sb.Append(", data=[");
            // The whole array is dumped as dash-separated hex, such as 01-AB, including bytes past
            // WriterIndex.
            sb.Append(BitConverter.ToString(data));
            sb.Append("]");
            return sb.ToString();
        }

        public override byte[] getDataBytes()
        {
            // Copies bytes 0 through WriterIndex - 1 and ignores ReaderIndex; for example, with
            // WriterIndex 5 it returns five bytes even if some were already read.
            byte[] ldata = new byte[WriterIndex];
            arrayCopy(data, 0, ldata, 0, WriterIndex);


            return ldata;
        }
    }
}
