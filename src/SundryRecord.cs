using System.IO;
using UnityEngine;

/// <summary>
/// An obstacle as a map file keeps it: its type and position.
/// </summary>
public class SundryRecord
{
    public byte type;
    public Vector3 position;

    public void Serialize(MemoryStream stream)
    {
        RecordHelper.WriteByte(stream, type);
        RecordHelper.WriteFloat(stream, position.x);
        RecordHelper.WriteFloat(stream, position.y);
        RecordHelper.WriteFloat(stream, position.z);
    }

    public void DeSerialize(MemoryStream stream)
    {
        type = RecordHelper.ReadByte(stream);
        position.x = RecordHelper.ReadFloat(stream);
        position.y = RecordHelper.ReadFloat(stream);
        position.z = RecordHelper.ReadFloat(stream);
    }
}
