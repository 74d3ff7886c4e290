using System.IO;
using Message;
using UnityEngine;

/// <summary>
/// A building as a map file keeps it: type, level, position and the gold and mana it holds. The
/// same record is read from stage maps, written by the editor and shared out by StageBuildingRes.
/// </summary>
public class BuildingRecord
{
    public byte buildingType;
    public short level;
    public Vector3 position;
    public float gold;
    public float mana;

    /// <summary>
    /// Takes type, level and position from the building record and gold and mana from its
    /// resource record when there is one.
    /// </summary>
    public void ReadRecord(RecordBuildingInfoMacro info, RecordResourceProducingMacro resource = null)
    {
        buildingType = info.BuildingType;
        level = info.Level;
        position = new Vector3(info.Position_x, 0, info.Position_z);
        if (resource != null)
        {
            gold = resource.Gold;
            mana = resource.Energy;
        }
    }

    /// <summary>
    /// Records for building the map's building; the uid is left for the caller to give.
    /// </summary>
    public void FillRecord(out RecordBuildingInfoMacro info, out RecordResourceProducingMacro resource)
    {
        info = new RecordBuildingInfoMacro(0, buildingType, level, position.x, position.z, 0, 0, 0, -1);
        resource = new RecordResourceProducingMacro(0, 0, gold, mana);
    }

    /// <summary>
    /// The field order must match DeSerialize.
    /// </summary>
    public virtual void Serialize(MemoryStream stream)
    {
        RecordHelper.WriteByte(stream, buildingType);
        RecordHelper.WriteShort(stream, level);
        RecordHelper.WriteFloat(stream, position.x);
        RecordHelper.WriteFloat(stream, position.y);
        RecordHelper.WriteFloat(stream, position.z);
        RecordHelper.WriteFloat(stream, gold);
        RecordHelper.WriteFloat(stream, mana);
    }

    public virtual void DeSerialize(MemoryStream stream)
    {
        buildingType = RecordHelper.ReadByte(stream);
        level = RecordHelper.ReadShort(stream);
        position.x = RecordHelper.ReadFloat(stream);
        position.y = RecordHelper.ReadFloat(stream);
        position.z = RecordHelper.ReadFloat(stream);
        gold = RecordHelper.ReadFloat(stream);
        mana = RecordHelper.ReadFloat(stream);
    }
}
