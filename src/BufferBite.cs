/*
 * Masks and unmasks primitive values by XORing every byte with 0x66, the same value as
 * SimpleKeyByte. Since XOR undoes itself, 0x01 becomes 0x67 and back again.
 */
global using BufferBite = AutoGenerate.BufferBite;
using System;

namespace AutoGenerate;

internal class BufferBite
{
	private static readonly byte[] _tempDebiteBuffer = new byte[64];

	private const byte SimpleKeyByte = 102;

	private static byte[] _byteskey;

	private static byte[] KeyBytes
	{
		get
		{
			if (_byteskey == null)
			{
				_byteskey = RecordHelper.GetUTF8Bytes("KEY_PLACEHOLDER");
			}
			return _byteskey;
		}
	}

	public static byte[] Bite(long Data)
	{
		return BiteBuffer(BitConverter.GetBytes(Data));
	}

	public static byte[] Bite(float Data)
	{
		return BiteBuffer(BitConverter.GetBytes(Data));
	}

	public static short DebiteShort(byte[] Data)
	{
		byte[] data = DebiteBuffer(Data);
		return BitConverter.ToInt16(data, 0);
	}

	public static int DebiteInt(byte[] Data)
	{
		byte[] data = DebiteBuffer(Data);
		return BitConverter.ToInt32(data, 0);
	}

	public static long DebiteLong(byte[] Data)
	{
		byte[] data = DebiteBuffer(Data);
		return BitConverter.ToInt64(data, 0);
	}

	public static float DebiteFloat(byte[] Data)
	{
		byte[] data = DebiteBuffer(Data);
		return BitConverter.ToSingle(data, 0);
	}

	/// <summary>
	/// Works in place and returns the same array, so the caller's bytes are changed; an empty array
	/// comes back untouched.
	/// </summary>
	public static byte[] BiteBuffer(byte[] Data)
	{
		if (Data.Length == 0)
		{
			return Data;
		}
		for (int i = 0; i < Data.Length; i++)
		{
			Data[i] = (byte)(Data[i] ^ 0x66);
		}
		return Data;
	}

	/// <summary>
	/// Returns the shared static 64-byte buffer rather than a new array, with the unmasked bytes at
	/// its start. The Debite readers parse from index 0, and the next call overwrites the buffer.
	/// </summary>
	public static byte[] DebiteBuffer(byte[] Data)
	{
		if (Data.Length == 0)
		{
			return Data;
		}
		int num = Data.Length;
		for (int num2 = num - 1; num2 >= 0; num2--)
		{
			_tempDebiteBuffer[num2] = 0;
		}
		Data.CopyTo(_tempDebiteBuffer, num);
		for (int i = 0; i < Data.Length; i++)
		{
			_tempDebiteBuffer[i] = (byte)(Data[i] ^ 0x66);
		}
		return _tempDebiteBuffer;
	}
}
