using System.Collections.Generic;
using System.IO;

namespace LZPackAge
{
    /// <summary>
    /// A string key/value store kept in one file: read whole when made, changed in memory, written
    /// whole by Flush. A missing or unreadable file starts empty.
    /// </summary>
    public class LeDataFile
    {
        private readonly string _fileName;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public LeDataFile(string fileName)
        {
            _fileName = fileName;
            Load();
        }

        /// <summary>
        /// Null when the key was never set.
        /// </summary>
        public string GetString(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        public void SetString(string key, string value)
        {
            _values[key] = value;
        }

        /// <summary>
        /// Writes a temporary file first and then replaces the old one, so a failed write leaves the
        /// last good file in place.
        /// </summary>
        public void Flush()
        {
            string dir = Path.GetDirectoryName(_fileName);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string tempName = _fileName + ".tmp";
            using (BinaryWriter writer = new BinaryWriter(File.Create(tempName)))
            {
                writer.Write(_values.Count);
                foreach (KeyValuePair<string, string> pair in _values)
                {
                    writer.Write(pair.Key);
                    writer.Write(pair.Value ?? string.Empty);
                }
            }
            if (File.Exists(_fileName))
            {
                File.Delete(_fileName);
            }
            File.Move(tempName, _fileName);
        }

        private void Load()
        {
            if (!File.Exists(_fileName))
            {
                return;
            }
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(_fileName)))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string key = reader.ReadString();
                        _values[key] = reader.ReadString();
                    }
                }
            }
            catch (IOException e)
            {
                UnityEngine.Debug.LogWarning("LeDataFile " + _fileName + " unreadable: " + e.Message);
                _values.Clear();
            }
        }
    }
}
