/*
 * Stores two timestamps, one for the last chat message and one for the last event message, as a
 * per-player record, since the data suffix is the player id. Each setter saves the whole record at
 * once through RMS, and the stream holds the two longs with chat first.
 */
using System.IO;

class MailAndEventData : IRecordData
{
    private long _lastChatMessageTime = 0;
    private long _lastEventMessageTime = 0;

    public long LastChatMessageTime
    {
        get
        {
            return _lastChatMessageTime;
        }
        set
        {
            _lastChatMessageTime = value;
            // The record is saved on every set, even when the value has not changed.
            SaveRecord();
        }
    }

    public long LastEventMessageTime
    {
        get
        {
            return _lastEventMessageTime;
        }
        set
        {
            _lastEventMessageTime = value;
            SaveRecord();
        }
    }

    #region IRecordData
    public RecordDataType GetRecordDataType()
    {
        return RecordDataType.MailEvent;
    }

    public short GetRecordVersion()
    {
        return 1;
    }

    public string GetDataSubfix()
    {
        return MapDataCollection.PlayerId.ToString();
    }

    public void WriteToStream(MemoryStream stream)
    {
        RecordHelper.WriteLong(stream, _lastChatMessageTime);
        RecordHelper.WriteLong(stream, _lastEventMessageTime);
    }

    public void ReadFromStream(MemoryStream stream)
    {
        _lastChatMessageTime = RecordHelper.ReadLong(stream);
        _lastEventMessageTime = RecordHelper.ReadLong(stream);
    }
    #endregion

    public void SaveRecord()
    {
        RMS.Instance.SaveRecord(this);
    }
}
