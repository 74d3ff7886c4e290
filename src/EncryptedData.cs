using System;

/// <summary>
/// A number kept scrambled in memory through BufferBite, so a memory scan does not find it; it
/// converts to and from its plain value. The default value reads as 0.
/// </summary>
public struct EncryptedData<T>
{
    private byte[] _bytes;

    public EncryptedData(T value)
    {
        _bytes = Bite(value);
    }

    public T Value
    {
        get { return _bytes == null ? default(T) : Debite(_bytes); }
    }

    private static byte[] Bite(T value)
    {
        if (typeof(T) == typeof(float))
        {
            return BufferBite.Bite((float)(object)value);
        }
        return BufferBite.Bite(Convert.ToInt64(value));
    }

    private static T Debite(byte[] bytes)
    {
        if (typeof(T) == typeof(float))
        {
            return (T)(object)BufferBite.DebiteFloat(bytes);
        }
        if (typeof(T) == typeof(int))
        {
            return (T)(object)BufferBite.DebiteInt(bytes);
        }
        return (T)Convert.ChangeType(BufferBite.DebiteLong(bytes), typeof(T));
    }

    public static implicit operator EncryptedData<T>(T value)
    {
        return new EncryptedData<T>(value);
    }

    public static implicit operator T(EncryptedData<T> data)
    {
        return data.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
