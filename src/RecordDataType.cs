/// <summary>
/// The records kept on the device by RMS, one file each.
/// </summary>
public enum RecordDataType
{
    Setting = 1,
    MailEvent,
    MapLocalData,
    Uid,
    MapData,
}
