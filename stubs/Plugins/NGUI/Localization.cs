// Stands in for NGUI 2.x's Localization: one shared instance holding the strings of the current
// language. A language is the text asset Resources/<language>.txt, one "KEY = Value" a line
// (blank lines and lines starting with "//" are skipped, "\n" in a value is a line break).
// Get gives the key itself back when the key, or the whole file, is missing.

using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    private static Localization mInstance;

    private string mLanguage;
    private Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public static Localization instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Localization();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Setting a language loads its file at once; a missing file leaves no strings.
    /// </summary>
    public string currentLanguage
    {
        get
        {
            return mLanguage;
        }
        set
        {
            if (mLanguage == value)
            {
                return;
            }

            mLanguage = value;
            mDictionary.Clear();

            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            TextAsset asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
            if (asset != null)
            {
                Load(asset.text);
            }
        }
    }

    public string Get(string key)
    {
        string value;
        if (key != null && mDictionary.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    private void Load(string text)
    {
        string[] lines = text.Split('\n');
        foreach (string raw in lines)
        {
            string line = raw.Trim().TrimStart((char)0xFEFF);
            if (line.Length == 0 || line.StartsWith("//"))
            {
                continue;
            }

            int split = line.IndexOf('=');
            if (split <= 0)
            {
                continue;
            }

            string key = line.Substring(0, split).Trim();
            string value = line.Substring(split + 1).Trim().Replace("\\n", "\n");
            mDictionary[key] = value;
        }
    }
}
