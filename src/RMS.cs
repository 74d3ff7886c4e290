using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 本地记录存储: keeps one record of each RecordDataType. A saved record is held as its version
/// (short) followed by its own stream, base64 text under its key in WelmeRa.PlayerPrefabEx.PrefabFile,
/// and reaches the disk on SaveToDisk. A stored record of another version is not read: the record
/// starts with its defaults.
/// </summary>
public class RMS
{
    private static RMS _instance;
    private static readonly object Lock = new object();

    private readonly Dictionary<RecordDataType, IRecordData> _records = new Dictionary<RecordDataType, IRecordData>();

    private RMS() { }

    public static RMS Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new RMS();
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The record held in memory, loaded from the store the first time.
    /// </summary>
    public IRecordData GetRecord(RecordDataType type)
    {
        IRecordData record;
        if (_records.TryGetValue(type, out record))
        {
            return record;
        }
        return LoadRecord(type);
    }

    /// <summary>
    /// Makes sure the record is loaded: read from the store when it is not in memory yet. The one
    /// in memory is the latest (the village loads the map record after the server's data, which
    /// fills its achievements, has arrived).
    /// </summary>
    public IRecordData LoadRecord(RecordDataType type)
    {
        IRecordData record;
        if (_records.TryGetValue(type, out record))
        {
            return record;
        }
        record = CreateRecord(type);
        if (record == null)
        {
            DebugLog.LogError("RMS: no record for " + type);
            return null;
        }

        string raw = WelmeRa.PlayerPrefabEx.PrefabFile.GetString(GetKey(record));
        if (!string.IsNullOrEmpty(raw))
        {
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(raw));
            short version = RecordHelper.ReadShort(stream);
            if (version == record.GetRecordVersion())
            {
                record.ReadFromStream(stream);
            }
            else
            {
                DebugLog.LogWarning("RMS: " + type + " version " + version + ", should be " + record.GetRecordVersion());
            }
        }
        _records[type] = record;
        return record;
    }

    public void SaveRecord(RecordDataType type)
    {
        IRecordData record;
        if (_records.TryGetValue(type, out record))
        {
            SaveRecord(record);
        }
    }

    public void SaveRecord(IRecordData record)
    {
        _records[record.GetRecordDataType()] = record;
        MemoryStream stream = new MemoryStream();
        RecordHelper.WriteShort(stream, record.GetRecordVersion());
        record.WriteToStream(stream);
        WelmeRa.PlayerPrefabEx.PrefabFile.SetString(GetKey(record), Convert.ToBase64String(stream.ToArray()));
    }

    public void SaveToDisk()
    {
        WelmeRa.PlayerPrefabEx.PrefabFile.Flush();
    }

    private static string GetKey(IRecordData record)
    {
        return "RMS_" + record.GetRecordDataType() + record.GetDataSubfix();
    }

    private static IRecordData CreateRecord(RecordDataType type)
    {
        if (type == RecordDataType.Setting)
        {
            return new SettingData();
        }
        if (type == RecordDataType.MailEvent)
        {
            return new MailAndEventData();
        }
        if (type == RecordDataType.MapLocalData)
        {
            return new LocalDataMap();
        }
        if (type == RecordDataType.Uid)
        {
            // The uids live in UidTool's statics, so its one instance is the record.
            return UidTool.Instance;
        }
        return null;
    }
}
