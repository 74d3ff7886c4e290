/*
 * Builds and reads a flat byte buffer: each Write appends a value's bytes to a list, and each Read
 * decodes the value at _readCursor and moves the cursor past it. Reads must therefore follow the
 * same order and types as the writes. Numbers go through BitConverter in the machine's byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class DataSerializer
{
    protected List<byte> _data = new List<byte>();

    protected int _readCursor = 0;

    public int Length
    {
        get{ return _data.Count; }
    }

    public byte[] Data
    {
        get{ return _data.ToArray(); }
        // Replacing the contents resets the read cursor to the start; the getter hands out a copy.
        set{ _data.Clear(); _data.AddRange(value); _readCursor = 0; }
    }

    public void Write(bool value)
    {
        _data.AddRange(BitConverter.GetBytes(value));
    }
    public void Read(ref bool value)
    {
        // Every Read copies the whole list to an array before decoding; reading past the end
        // throws and leaves the cursor where it was.
        value = BitConverter.ToBoolean(_data.ToArray(), _readCursor);
        _readCursor += 1;
    }

    public void Write(byte value)
    {
        _data.Add(value);
    }
    public void Read(ref byte value)
    {
        value = _data[_readCursor];
        _readCursor += 1;
    }

    public void Write(short value)
    {
        _data.AddRange(BitConverter.GetBytes(value));
    }

    public void Read(ref short value)
    {
        value = BitConverter.ToInt16(_data.ToArray(), _readCursor);
        _readCursor += 2;
    }

    public void Write(int value)
    {
        _data.AddRange(BitConverter.GetBytes(value));
    }
    public void Read(ref int value)
    {
        value = BitConverter.ToInt32(_data.ToArray(), _readCursor);
        _readCursor += 4;
    }

    public void Write(float value)
    {
        _data.AddRange(BitConverter.GetBytes(value));
    }
    public void Read(ref float value)
    {
        value = BitConverter.ToSingle(_data.ToArray(), _readCursor);
        _readCursor += 4;
    }

    public void Write(double value)
    {
        _data.AddRange(BitConverter.GetBytes(value));
    }
    public void Read(ref double value)
    {
        value = BitConverter.ToDouble(_data.ToArray(), _readCursor);
        _readCursor += 8;
    }

    /// <summary>
    /// A string is a short byte count followed by its UTF-8 bytes; "héllo" encodes to 6 bytes and
    /// is stored as 2 + 6 = 8.
    /// </summary>
    public void Write(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        short length = (short)bytes.Length;
        Write(length);
        _data.AddRange(bytes);
    }
    public void Read(ref string value)
    {
        short length = 0;
        Read(ref length);
        value = Encoding.UTF8.GetString(_data.ToArray(), _readCursor, length);
        _readCursor += length;
    }
}
