/*
 * Reads and writes a base layout made of building records and sundry (decoration) records, in two
 * binary forms. Load and LoadByTextAsset read a whole file or asset into memory and pass it to
 * LoadFromStream, which walks tagged chunks of records; Flush2File writes both chunks back out. As
 * an IRecordData the class also writes and reads a length-prefixed block that holds only building
 * records. Save rebuilds the lists from the live player state through Level.Instance, and both
 * writers call it first (Flush2File only when bFlush is true). The loaders and Save refill the
 * same two list fields in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Message;
using UnityEngine;
using Utility;

[Serializable]
public class BuildingMap : IRecordData
{
    
    /// <summary>
    /// Readonly and shared by every load and save, so a caller that keeps the list returned by Load
    /// sees later refills.
    /// </summary>
    private readonly List<BuildingRecord> _buildingRecords = new List<BuildingRecord>();
    private readonly List<SundryRecord> _sundryRecords = new List<SundryRecord>();


    public List<BuildingRecord> Load(string fileName)
    {
        // Both lists are emptied before reading, so a missing file leaves them empty and Load
        // returns an empty list.
        _buildingRecords.Clear();
        _sundryRecords.Clear();
        if (File.Exists(fileName))
        {
            // The whole file is read into a byte array and then parsed from a MemoryStream,
            // because LoadFromStream takes one.
            FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            int length = (int) file.Length;
            byte[] bytes = new byte[length];
            file.Read(bytes, 0, length);
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                LoadFromStream(stream);
                stream.Close();
            }
            file.Close();
        }
        else
        {
            Debug.LogWarning("BuildingMap::Load() opening file failed: " + fileName);
        }

        // The field itself is returned, not a copy, so the next load or save changes what the
        // caller holds.
        return _buildingRecords;
    }
    
    public List<SundryRecord> sundryRecords
    {
        get { return _sundryRecords; }
    }

    /// <summary>
    /// Only the building list is cleared here; sundry records read from the asset are appended to
    /// whatever the sundry list already holds.
    /// </summary>
    public List<BuildingRecord> LoadByTextAsset(TextAsset textAsset)
    {
        _buildingRecords.Clear();
        // A null asset logs a warning and returns the emptied building list.
        if (textAsset == null)
        {
            Debug.LogWarning("BuildingMap::Load() opening file failed");
            return _buildingRecords;
        }
        byte[] bytes = textAsset.bytes;
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            LoadFromStream(stream);
            stream.Close();
        }
        return _buildingRecords;
    }

    /// <summary>
    /// Reads chunks until the end of the stream: an int tag cast to BuildingMapTrunkType, an int
    /// record count, then that many records.
    /// </summary>
    private void LoadFromStream(MemoryStream stream)
    {
        long endPosition = stream.Length;
        while (stream.Position < endPosition)
        {
            try
            {
                BuildingMapTrunkType dataType = (BuildingMapTrunkType)RecordHelper.ReadInt(stream);
                int recordCount = RecordHelper.ReadInt(stream);
                switch (dataType)
                {
                    case BuildingMapTrunkType.Building:
                        while (recordCount-- > 0)
                        {
                            // Each building record is preceded by a type byte, as Flush2File
                            // writes it; here the byte is read and dropped, and every record is
                            // read as a plain BuildingRecord.
                            RecordHelper.ReadByte(stream);
                            BuildingRecord record = new BuildingRecord();
                            record.DeSerialize(stream);
                            _buildingRecords.Add(record);
                        }
                        break;
                    // Sundry records carry no type byte.
                    case BuildingMapTrunkType.Sundry:
                        while (recordCount-- > 0)
                        {
                            SundryRecord record = new SundryRecord();
                            record.DeSerialize(stream);
                            _sundryRecords.Add(record);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any read failure ends parsing without a log; records read before it stay in the
                // lists.
                break;
            }
        }
    }

    /// <summary>
    /// Writes chunk tag 1 with the building records, each prefixed by its buildingType byte, then
    /// tag 2 with the sundry records, in the layout LoadFromStream reads. With bFlush true the
    /// lists are first rebuilt from the live level, including buildings not yet created; with false
    /// the current lists are written as they are.
    /// </summary>
    public void Flush2File(string fileName, bool bFlush = true)
    {
        if (bFlush)
        {
            Save(true);
        }
        FileStream file = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
        // OpenOrCreate keeps old content, so the length is cut to 0 to keep a shorter new write
        // from leaving old bytes at the end.
        file.SetLength(0);
        MemoryStream stream = new MemoryStream();
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteInt(stream, _buildingRecords.Count);
        foreach (var record in _buildingRecords)
        {
            RecordHelper.WriteByte(stream, record.buildingType);
            record.Serialize(stream);
        }
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt(stream, _sundryRecords.Count);
        foreach (var record in _sundryRecords)
        {
            record.Serialize(stream);
        }
        // GetBuffer returns the internal buffer, which can be longer than the data, so only
        // stream.Length bytes are written.
        file.Write(stream.GetBuffer(), 0, (int)stream.Length);
        stream.Close();
        file.Close();
    }

    public List<BuildingRecord> GetBuildingRecords()
    {
        return _buildingRecords;
    }


    /// <summary>
    /// Replaces the building list with the records of the player's buildings at their current root
    /// positions, and the sundry list with new records of each sundry's type and position. bEditor
    /// true keeps buildings whose IsCreated() is false; buildings with a null buildingRecord are
    /// skipped either way.
    /// </summary>
    private void Save(bool bEditor = false)
    {
        List<BuildingBase> buildingBases = new List<BuildingBase>();
        Level.Instance.PlayerRole.GetAllBuilding(buildingBases);
        _buildingRecords.Clear();
        
        foreach (var building in buildingBases)
        {
            if (!bEditor && !building.IsCreated())
            {
                continue;
            }
            var record = building.buildingRecord;
            if (record == null)
            {
                continue;
            }
            // The building's own record object is stored and changed here, given a new Vector3
            // built from RootPostion.
            record.position = new Vector3(building.RootPostion.x, building.RootPostion.y, building.RootPostion.z);
            _buildingRecords.Add(record);
        }

        // 装饰物
        _sundryRecords.Clear();
        foreach (var sundry in Level.Instance.PlayerRole.SundriesManager.SundryList)
        {
            SundryRecord record=new SundryRecord();
            record.type = (byte) sundry.SundryType;
            record.position = sundry.Position;
            _sundryRecords.Add(record);
        }

    }

    
    #region IRecordData
    public RecordDataType GetRecordDataType()
    {
        return RecordDataType.MapData;
    }

    public short GetRecordVersion()
    {
        return 1;
    }

    public string GetDataSubfix()
    {
        return "";
    }

    /// <summary>
    /// Leaves 4 bytes for a length, writes each created building's type byte and record, then seeks
    /// back to fill the gap. The length counts the gap itself: a block starting at 100 and ending
    /// at 164 stores 64. Sundry records are not written in this form.
    /// </summary>
    public void WriteToStream(MemoryStream stream)
    {
        Save(false);
        long lengthPosition = stream.Position;
        stream.Seek(lengthPosition + 4, SeekOrigin.Begin);
        foreach (var record in _buildingRecords)
        {
            RecordHelper.WriteByte(stream, record.buildingType);
            record.Serialize(stream);
        }
        long endPosition = stream.Position;
        stream.Seek(lengthPosition, SeekOrigin.Begin);
        RecordHelper.WriteInt(stream, (int)(endPosition - lengthPosition));
        // Returns to the block's end so whatever the caller writes next follows it.
        stream.Seek(endPosition, SeekOrigin.Begin);
    }

    /// <summary>
    /// Reads the length that WriteToStream stored and stops at beginPosition + length; unlike
    /// LoadFromStream it keeps the type byte and asks BuildingRecordFactory for the matching record
    /// class.
    /// </summary>
    public void ReadFromStream(MemoryStream stream)
    {
        _buildingRecords.Clear();
        long beginPosition = stream.Position;
        int length = RecordHelper.ReadInt(stream);
        long endPosition = beginPosition + length;
        while (stream.Position < endPosition)
        {
            try
            {
                int recordType = RecordHelper.ReadByte(stream);
                BuildingRecord record = BuildingRecordFactory.CreateBuildingRecord(recordType);
                record.DeSerialize(stream);
                _buildingRecords.Add(record);
            }
            catch (Exception ex)
            {
                // A failed record logs the exception and ends reading, which can leave the stream
                // position before the block's end.
                Debug.LogWarning(ex);
                break;
            }
        }
    }
    #endregion
}
