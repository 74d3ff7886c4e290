using System;
using System.Collections;
using System.IO;
using UnityEngine;
using AutoGenerate.DataParserHelper;

/// <summary>
/// Holds the design tables of the game. LoadData reads the table file shipped in Resources with
/// DataManager.LoadFromStream; IsLoadComplete turns true when it has ended and IsLoadSucess tells
/// whether the tables came in. Until a load succeeds Manager is null.
/// </summary>
public class CharacterDefineData
{
    /// <summary>
    /// The table file, under Resources; tools/TableMaker writes it.
    /// </summary>
    public const string DataFileName = "DataBase/CharacterDefineData";

    private static CharacterDefineData _instance;

    private bool _loadComplete;
    private bool _loadSucess;

    public DataManager Manager;

    public static CharacterDefineData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CharacterDefineData();
            }
            return _instance;
        }
    }

    public bool IsLoadComplete()
    {
        return _loadComplete;
    }

    public bool IsLoadSucess()
    {
        return _loadSucess;
    }

    public IEnumerator LoadData()
    {
        _loadComplete = false;
        _loadSucess = false;
        TextAsset asset = Resources.Load(DataFileName, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("CharacterDefineData: table file not found: " + DataFileName);
        }
        else
        {
            try
            {
                DataManager manager = new DataManager();
                using (MemoryStream stream = new MemoryStream(asset.bytes))
                {
                    manager.LoadFromStream(stream);
                }
                Manager = manager;
                _loadSucess = true;
            }
            catch (Exception e)
            {
                // A short or damaged file leaves the tables that were loaded before untouched.
                Debug.LogError("CharacterDefineData: cannot read " + DataFileName + ": " + e.Message);
            }
        }
        _loadComplete = true;
        yield break;
    }

    /// <summary>
    /// Used while a server of the list is tried; the tables are the ones shipped with the game.
    /// </summary>
    public IEnumerator LoadData(MonoBehaviour owner)
    {
        return LoadData();
    }
}
