using System.IO;

/// <summary>
/// A record that RMS keeps on the device: its kind, version and file suffix, and how it is written
/// to and read from its stream.
/// </summary>
public interface IRecordData
{
    RecordDataType GetRecordDataType();

    short GetRecordVersion();

    string GetDataSubfix();

    void WriteToStream(MemoryStream stream);

    void ReadFromStream(MemoryStream stream);
}
