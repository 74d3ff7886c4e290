using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the plain values of the server's config.txt (everything but lists and objects, such as
/// the url list) and saves them with the server list, so they outlast a run without the file.
/// </summary>
public class DownloadDataManager
{
    private static DownloadDataManager _instance;

    public static DownloadDataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DownloadDataManager();
            }
            return _instance;
        }
    }

    private Dictionary<string, string> _config = new Dictionary<string, string>();

    public void ParseConfig(IDictionary dict)
    {
        _config.Clear();
        foreach (DictionaryEntry entry in dict)
        {
            if (entry.Value != null && !(entry.Value is IDictionary) && !(entry.Value is IList))
            {
                _config[entry.Key.ToString()] = entry.Value.ToString();
            }
        }
    }

    /// <summary>
    /// Copies the kept values into target: a channel reads its own settings from them.
    /// </summary>
    public void CopyConfig(Dictionary<string, string> target)
    {
        foreach (KeyValuePair<string, string> item in _config)
        {
            target[item.Key] = item.Value;
        }
    }

    public void Save(MemoryStream ms)
    {
        RecordHelper.WriteInt(ms, _config.Count);
        foreach (KeyValuePair<string, string> item in _config)
        {
            RecordHelper.WriteString(ms, item.Key);
            RecordHelper.WriteString(ms, item.Value);
        }
    }

    public void Load(MemoryStream ms)
    {
        _config.Clear();
        int total = RecordHelper.ReadInt(ms);
        for (int i = 0; i < total; i++)
        {
            string key = RecordHelper.ReadString(ms);
            _config[key] = RecordHelper.ReadString(ms);
        }
    }
}
