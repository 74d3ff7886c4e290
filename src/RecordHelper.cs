/*
 * Pairs of Write and Read methods that must be called in the same order for a record to read back
 * what it wrote. Every multi-byte number goes through Write or ReadValue, which reverse the bytes
 * on a big-endian host, so the stream holds the same bytes on any device. Strings and byte arrays
 * are written raw after a length prefix, because their bytes are a sequence and need no
 * reordering. RMS uses WriteShort and ReadShort for the version that leads each saved record.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads and writes the values of records and tables on a stream, little-endian: short 2 bytes,
/// int 4, long 8, float 4, byte and bool 1. A string is a short byte count then its UTF-8 bytes; a
/// byte array is an int count then its bytes. Reading past the end throws.
/// </summary>
public static class RecordHelper
{
    public static byte[] GetUTF8Bytes(string value)
    {
        return Encoding.UTF8.GetBytes(value ?? string.Empty);
    }

    public static byte[] GetBytes(string value)
    {
        return GetUTF8Bytes(value);
    }

    /// <summary>
    /// Loops because Stream.Read may return fewer bytes than asked for; a return of zero or less
    /// means the stream has ended, so it throws instead of handing back a part-filled array. A
    /// count of zero returns an empty array without reading.
    /// </summary>
    private static byte[] Read(Stream stream, int count)
    {
        byte[] data = new byte[count];
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(data, offset, count - offset);
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            offset += read;
        }
        return data;
    }

    /// <summary>
    /// BitConverter gives bytes in host order; reversing them in place on a big-endian host turns
    /// them into little-endian before writing. The array is always a fresh one from BitConverter,
    /// so changing it in place affects nothing else.
    /// </summary>
    private static void Write(Stream stream, byte[] data)
    {
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// The reverse of Write: the little-endian bytes from the stream are flipped back to host order
    /// before BitConverter turns them into a value.
    /// </summary>
    private static byte[] ReadValue(Stream stream, int count)
    {
        byte[] data = Read(stream, count);
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }
        return data;
    }

    public static void WriteBool(Stream stream, bool value)
    {
        stream.WriteByte(value ? (byte)1 : (byte)0);
    }

    public static bool ReadBool(Stream stream)
    {
        // Any nonzero byte reads as true, not only the 1 that WriteBool writes.
        return ReadByte(stream) != 0;
    }

    public static void WriteByte(Stream stream, byte value)
    {
        stream.WriteByte(value);
    }

    public static byte ReadByte(Stream stream)
    {
        // Stream.ReadByte returns -1 at the end, which is turned into an exception like the other
        // reads.
        int value = stream.ReadByte();
        if (value < 0)
        {
            throw new EndOfStreamException();
        }
        return (byte)value;
    }

    public static void WriteShort(Stream stream, short value)
    {
        Write(stream, BitConverter.GetBytes(value));
    }

    public static short ReadShort(Stream stream)
    {
        return BitConverter.ToInt16(ReadValue(stream, 2), 0);
    }

    public static void WriteInt16(Stream stream, short value)
    {
        WriteShort(stream, value);
    }

    public static short ReadInt16(Stream stream)
    {
        return ReadShort(stream);
    }

    public static void WriteInt(Stream stream, int value)
    {
        Write(stream, BitConverter.GetBytes(value));
    }

    public static int ReadInt(Stream stream)
    {
        return BitConverter.ToInt32(ReadValue(stream, 4), 0);
    }

    public static void WriteInt32(Stream stream, int value)
    {
        WriteInt(stream, value);
    }

    public static int ReadInt32(Stream stream)
    {
        return ReadInt(stream);
    }

    public static void WriteLong(Stream stream, long value)
    {
        Write(stream, BitConverter.GetBytes(value));
    }

    public static long ReadLong(Stream stream)
    {
        return BitConverter.ToInt64(ReadValue(stream, 8), 0);
    }

    public static void WriteInt64(Stream stream, long value)
    {
        WriteLong(stream, value);
    }

    public static long ReadInt64(Stream stream)
    {
        return ReadLong(stream);
    }

    public static void WriteFloat(Stream stream, float value)
    {
        Write(stream, BitConverter.GetBytes(value));
    }

    public static float ReadFloat(Stream stream)
    {
        return BitConverter.ToSingle(ReadValue(stream, 4), 0);
    }

    /// <summary>
    /// A null string is written as an empty one.
    /// </summary>
    public static void WriteString(Stream stream, string value)
    {
        byte[] data = GetUTF8Bytes(value);
        // The byte count, not the character count, is written: a character outside ASCII takes two
        // to four bytes in UTF-8.
        WriteShort(stream, (short)data.Length);
        stream.Write(data, 0, data.Length);
    }

    public static string ReadString(Stream stream)
    {
        // The cast to ushort lets counts up to 65535 survive the signed short. For example, 40000
        // bytes are written as the short -25536, and (ushort)-25536 reads back as 40000.
        int length = (ushort)ReadShort(stream);
        return Encoding.UTF8.GetString(Read(stream, length));
    }

    public static void WriteBytes(Stream stream, byte[] value)
    {
        // The count is an int, so an array is not limited to the 65535 bytes of a string.
        WriteInt(stream, value.Length);
        stream.Write(value, 0, value.Length);
    }

    public static byte[] ReadBytes(Stream stream)
    {
        return Read(stream, ReadInt(stream));
    }
}
