/*
 * Sequential reading and writing built on a subclass's storage. Each Read* calls the matching Get*
 * at ReaderIndex and moves it on by the value's width, and each Write* first calls
 * EnsureWritableBytes, then the matching Set* at WriterIndex, then moves WriterIndex on. The
 * subclass decides the storage, the byte order and what happens when an index is out of range. The
 * two indices are the only state this class keeps, and Clear resets both.
 */
using System;

namespace Rudp
{
    /// <summary>
    /// Byte buffer with a reader and a writer index. Get*/Set* work at an absolute index and leave
    /// the indices alone; Read*/Write* work at ReaderIndex/WriterIndex and move it on.
    /// </summary>
    public abstract class RudpBuffer
    {
        protected RudpBuffer()
        {
        }

        /// <summary>
        /// This class never checks ReaderIndex against WriterIndex; a read past the written bytes
        /// is left to the subclass's Get* to catch or not.
        /// </summary>
        public int ReaderIndex { get; set; }

        public int WriterIndex { get; set; }

        /// <summary>
        /// Bytes written and not yet read.
        /// </summary>
        public int ReadableBytes
        {
            get
            {
                // For example, after writing 10 bytes and reading 4, ReaderIndex is 4, WriterIndex
                // is 10 and 6 bytes are readable.
                return WriterIndex - ReaderIndex;
            }
        }

        public abstract int Capacity { get; }

        /// <summary>
        /// The byte order the subclass uses when its Get* and Set* methods turn multi-byte values
        /// into bytes.
        /// </summary>
        public abstract bool LittleEndian { get; }

        public abstract byte GetByte(int index);
        public abstract short GetInt16(int index);
        public abstract int GetInt32(int index);
        public abstract long GetInt64(int index);
        public abstract float GetFloat(int index);
        public abstract double GetDouble(int index);
        public abstract void GetBytes(int index, byte[] dst, int dstIndex, int length);

        public abstract void SetByte(int index, byte value);
        public abstract void SetInt16(int index, short value);
        public abstract void SetInt32(int index, int value);
        public abstract void SetInt64(int index, long value);
        public abstract void SetFloat(int index, float value);
        public abstract void SetDouble(int index, double value);
        public abstract void SetBytes(int index, byte[] src, int srcIndex, int length);

        /// <summary>
        /// Called with the number of bytes about to be written at WriterIndex, before every Set* in
        /// the Write* methods, so a subclass can make room before the write lands.
        /// </summary>
        protected abstract void EnsureWritableBytes(int minWritableBytes);

        public abstract RudpBuffer Duplicate();
        public abstract RudpBuffer Copy(int index, int length);
        public abstract RudpBuffer Slice(int index, int length);
        public abstract SimpleBuffer toSimpleBuffer(int index, int length);

        /// <summary>
        /// The readable part: ReaderIndex up to WriterIndex.
        /// </summary>
        public SimpleBuffer toSimpleBuffer()
        {
            // For example, with ReaderIndex 4 and WriterIndex 10, this covers index 4 with length
            // 6.
            return toSimpleBuffer(ReaderIndex, ReadableBytes);
        }

        /// <summary>
        /// The bytes written so far; only a buffer with its own array can hand them out.
        /// </summary>
        public virtual byte[] getDataBytes()
        {
            // The base version throws, so a caller must use a subclass that overrides it.
            throw new NotSupportedException();
        }

        public void Clear()
        {
            // Only the indices go back to zero; the stored bytes stay and are overwritten by later
            // writes.
            ReaderIndex = 0;
            WriterIndex = 0;
        }

        protected static void arrayCopy(byte[] src, int srcIndex, byte[] dst, int dstIndex, int length)
        {
            Array.Copy(src, srcIndex, dst, dstIndex, length);
        }

        public byte ReadByte()
        {
            byte value = GetByte(ReaderIndex);
            // The index moves only after GetByte returns, so if GetByte throws, ReaderIndex stays
            // where it was.
            ReaderIndex += 1;
            return value;
        }

        public short ReadInt16()
        {
            short value = GetInt16(ReaderIndex);
            // The step sizes match the widths of the values: 2 bytes here, 4 for int and float, 8
            // for long.
            ReaderIndex += 2;
            return value;
        }

        public int ReadInt32()
        {
            int value = GetInt32(ReaderIndex);
            ReaderIndex += 4;
            return value;
        }

        public long ReadInt64()
        {
            long value = GetInt64(ReaderIndex);
            ReaderIndex += 8;
            return value;
        }

        public float ReadFloat()
        {
            float value = GetFloat(ReaderIndex);
            ReaderIndex += 4;
            return value;
        }

        public void ReadBytes(byte[] dst, int dstIndex, int length)
        {
            GetBytes(ReaderIndex, dst, dstIndex, length);
            // Moves on by length whatever the bytes hold, so the next read starts right after
            // them.
            ReaderIndex += length;
        }

        public void WriteByte(byte value)
        {
            // Room is made before SetByte, because the set writes at WriterIndex, which may be
            // past the subclass's current capacity.
            EnsureWritableBytes(1);
            SetByte(WriterIndex, value);
            WriterIndex += 1;
        }

        public void WriteInt16(short value)
        {
            EnsureWritableBytes(2);
            SetInt16(WriterIndex, value);
            WriterIndex += 2;
        }

        public void WriteInt32(int value)
        {
            EnsureWritableBytes(4);
            SetInt32(WriterIndex, value);
            WriterIndex += 4;
        }

        public void WriteInt64(long value)
        {
            EnsureWritableBytes(8);
            SetInt64(WriterIndex, value);
            WriterIndex += 8;
        }

        public void WriteFloat(float value)
        {
            EnsureWritableBytes(4);
            SetFloat(WriterIndex, value);
            WriterIndex += 4;
        }

        public void WriteBytes(byte[] src, int srcIndex, int length)
        {
            // srcIndex is an offset into src; the bytes always land at WriterIndex in this buffer.
            EnsureWritableBytes(length);
            SetBytes(WriterIndex, src, srcIndex, length);
            WriterIndex += length;
        }
    }
}
