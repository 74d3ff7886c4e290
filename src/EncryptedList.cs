/*
 * Wraps a List of EncryptedData, so each value goes through EncryptedData's implicit conversions
 * on the way in and out, and callers only handle plain T.
 */
using System.Collections.Generic;

/// <summary>
/// A list whose values are each kept as an EncryptedData.
/// </summary>
public class EncryptedList<T>
{
    private readonly List<EncryptedData<T>> _list = new List<EncryptedData<T>>();

    public int Count
    {
        get { return _list.Count; }
    }

    public T this[int index]
    {
        // Each read unscrambles the stored bytes again.
        get { return _list[index]; }
        set { _list[index] = value; }
    }

    public void Add(T value)
    {
        _list.Add(value);
    }

    public void RemoveAt(int index)
    {
        _list.RemoveAt(index);
    }

    public void Clear()
    {
        _list.Clear();
    }

    public T[] ToArray()
    {
        T[] values = new T[_list.Count];
        for (int i = 0; i < _list.Count; i++)
        {
            // Unscrambles every element into a new array, so writing to that array leaves the list
            // unchanged.
            values[i] = _list[i];
        }
        return values;
    }
}
