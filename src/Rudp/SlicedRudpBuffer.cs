/*
 * Presents a fixed range of another RudpBuffer as a buffer of its own. Each access is checked
 * against the slice's length and then shifted by the start offset into the wrapped buffer, so
 * reads and writes act on the shared underlying storage. Slicing a slice, duplicating or copying
 * goes straight to the wrapped buffer, which keeps offsets from stacking up in chains of wrappers.
 */
using System;
using System.Text;
namespace Rudp
{
	public class SlicedRudpBuffer : RudpBuffer
	{
		private readonly RudpBuffer buffer;
		private readonly int adjustment;
		private readonly int length;
		/// <summary>
		/// The start may equal the wrapped capacity, and the start plus the length must fit within
		/// it. The writer index is set to the length, so the whole slice counts as readable.
		/// </summary>
		public SlicedRudpBuffer(RudpBuffer buffer, int index, int length)
		{
			if (index < 0 || index > buffer.Capacity)
			{
				throw new IndexOutOfRangeException();
			}
			if (index + length > buffer.Capacity)
			{
				throw new IndexOutOfRangeException();
			}
			this.buffer = buffer;
			this.adjustment = index;
			this.length = length;
			this.WriterIndex = length;
		}
		public override int Capacity
		{
			get
			{
				return this.length;
			}
		}
		/// <summary>
		/// Byte order always follows the wrapped buffer.
		/// </summary>
		public override bool LittleEndian
		{
			get
			{
				return this.buffer.LittleEndian;
			}
		}
		public override byte GetByte(int index)
		{
			this.CheckIndex(index, 1);
			return this.buffer.GetByte(index + this.adjustment);
		}
		public override short GetInt16(int index)
		{
			this.CheckIndex(index, 2);
			return this.buffer.GetInt16(index + this.adjustment);
		}
		public override int GetInt32(int index)
		{
			this.CheckIndex(index, 4);
			return this.buffer.GetInt32(index + this.adjustment);
		}
		public override long GetInt64(int index)
		{
			this.CheckIndex(index, 8);
			return this.buffer.GetInt64(index + this.adjustment);
		}
		public override float GetFloat(int index)
		{
			this.CheckIndex(index, 4);
			return this.buffer.GetFloat(index + this.adjustment);
		}
		public override double GetDouble(int index)
		{
			this.CheckIndex(index, 8);
			return this.buffer.GetDouble(index + this.adjustment);
		}
		public override void GetBytes(int index, byte[] dst, int dstIndex, int length)
		{
			this.CheckIndex(index, length);
			this.buffer.GetBytes(index + this.adjustment, dst, dstIndex, length);
		}
		public override void SetByte(int index, byte value)
		{
			this.CheckIndex(index, 1);
			this.buffer.SetByte(index + this.adjustment, value);
		}
		public override void SetInt16(int index, short value)
		{
			this.CheckIndex(index, 2);
			this.buffer.SetInt16(index + this.adjustment, value);
		}
		public override void SetInt32(int index, int value)
		{
			this.CheckIndex(index, 4);
			this.buffer.SetInt32(index + this.adjustment, value);
		}
		public override void SetInt64(int index, long value)
		{
			this.CheckIndex(index, 8);
			this.buffer.SetInt64(index + this.adjustment, value);
		}
		public override void SetFloat(int index, float value)
		{
			this.CheckIndex(index, 4);
			this.buffer.SetFloat(index + this.adjustment, value);
		}
		public override void SetDouble(int index, double value)
		{
			this.CheckIndex(index, 8);
			this.buffer.SetDouble(index + this.adjustment, value);
		}
		public override void SetBytes(int index, byte[] src, int srcIndex, int length)
		{
			this.CheckIndex(index, length);
			this.buffer.SetBytes(index + this.adjustment, src, srcIndex, length);
		}
		/// <summary>
		/// This is a no-op because the slice has a fixed size, so it cannot grow past its length.
		/// </summary>
		protected override void EnsureWritableBytes(int minWritableBytes)
		{
		}
		/// <summary>
		/// The duplicate covers the same range of the same wrapped buffer and copies the reader and
		/// writer positions, but it moves them independently afterward.
		/// </summary>
		public override RudpBuffer Duplicate()
		{
			return new SlicedRudpBuffer(this.buffer, this.adjustment, this.length)
			{
				ReaderIndex = this.ReaderIndex,
				WriterIndex = this.WriterIndex
			};
		}
		public override RudpBuffer Copy(int index, int length)
		{
			this.CheckIndex(index, length);
			return this.buffer.Copy(index + this.adjustment, length);
		}
		/// <summary>
		/// The new slice wraps the original buffer directly. For example, a slice at offset 10
		/// asked for Slice(5, 4) becomes a slice of the wrapped buffer at 15 with length 4. A zero
		/// length returns the shared empty buffer.
		/// </summary>
		public override RudpBuffer Slice(int index, int length)
		{
			this.CheckIndex(index, length);
			if (length == 0)
			{
				return RudpBuffers.EMPTY_BUFFER;
			}
			return new SlicedRudpBuffer(this.buffer, index + this.adjustment, length);
		}
		public override SimpleBuffer toSimpleBuffer(int index, int length)
		{
			this.CheckIndex(index, length);
			return this.buffer.toSimpleBuffer(index + this.adjustment, length);
		}
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("SlicedRudpBuffer[");
			stringBuilder.Append("simpleBuffer=");
			stringBuilder.Append(this.toSimpleBuffer().ToString());
			stringBuilder.Append(", readerIndex=");
			stringBuilder.Append(this.ReaderIndex);
			stringBuilder.Append(", writerIndex=");
			stringBuilder.Append(this.WriterIndex);
			stringBuilder.Append(", adjustment=");
			stringBuilder.Append(this.adjustment);
			stringBuilder.Append(", length=");
			stringBuilder.Append(this.length);
			stringBuilder.Append(", wrappedBuffer=");
			stringBuilder.Append(this.buffer.ToString());
			stringBuilder.Append("]");
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Checks against the slice's own capacity, not the wrapped buffer's. With a capacity of
		/// 20, GetInt32(17) needs bytes 17 through 20, so 17 + 4 = 21 &gt; 20 throws.
		/// </summary>
		private void CheckIndex(int startIndex, int length)
		{
			if (length < 0)
			{
				throw new ArgumentException("length is negative: " + length);
			}
			if (startIndex < 0)
			{
				throw new IndexOutOfRangeException();
			}
			if (startIndex + length > this.Capacity)
			{
				throw new IndexOutOfRangeException();
			}
		}
	}
}
