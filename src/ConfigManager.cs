/*
 * Holds the client's global settings as a Unity component reached through a lazily created
 * singleton on a GameObject named "__ConfigManager": build version strings, the game-server
 * address, scene tint colors by time of day, a quality level and lazily loaded UI atlases. The
 * server address is resolved in a fixed order: the GAME_SERVER environment variable first, then
 * SelServerIp/SelServerPort when bUseServerList is set, then the IPDictionary entry for ServerType
 * with the static Port. CheckTimeScene sets the shared _nowScene from the local clock, and the
 * NowScene* and nowSceneTime getters all read that one field. Awake and OnEnable register the
 * component as the singleton and destroy any second copy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using AutoGenerate.Data;

public class ConfigManager : MonoBehaviour
{
    public enum QualityLevel
    {
        High,
        Medium,
        Low
    }

    public enum TimeScene
    {
        Day = 0,
        Night = 1,
        Nightfall = 2,
        Midnight = 3,
        Dawn = 4,
    }

    public enum VersionType
    {
        chs,
        cht,
        jp,
        eng,
    }

    /// <summary>
    /// Prefix of VersionNumber; the platform number is appended directly after the trailing dot.
    /// </summary>
    private const string BasicVersionNumber = "2.2.2.";			//版本号

    public const int BackFromPasuedReloadTimeInMs = 60000;

    public const int BackFromIAPBuyReloadTimeInMs = 120000;		//支付返回后重新登陆的最小间隔（120秒）

    public const string URLFormatString = "http://{0}:{1}/rttds_gameserver/process";

    public enum ServerList
    {
        Internel,
        Public,
        PublicTemp,
        CAOBAO,
        Official,
        Luffy,
        Zoro,
        DevTest,
        Test,
        RenvaDex,
    }

    /// <summary>
    /// Cache for VersionNumber; it is null until the first read, then built once and reused for the
    /// rest of the run.
    /// </summary>
    private static string _versionNumber = null;
    /// <summary>
    /// Used by the fixed-address branch of ServerUrl and ServerPort, and baked into DevVersion when
    /// DevVersion is first built.
    /// </summary>
    public static string Port = "81";

    /// <summary>
    /// GAME_SERVER=host:port points the game server, its resource files and the platform server at
    /// that one address; unset, the addresses below are used.
    /// </summary>
    public static string GameServer
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER"); }
    }

    public static string VersionNumber
    {
        get
        {
            if (string.IsNullOrEmpty(_versionNumber))
            {
                _versionNumber = BasicVersionNumber + (int)PlatformManager.GetPlatformDefinedInServer();
            }

            return _versionNumber;
        }
    }

    private static string _devVersion = null;

    public bool bUseServerList = false;
    public ServerList ServerType;

    public bool enableMusic;
    public bool enableSFX;

    public static bool UseFakeStore = false;


    public static bool CanSwitchLeAccount = true;

    public static bool ShowQuilityLow = false;

    public static bool DisableShop = false;

    public static bool ShowVersionNumber = false;

    public static bool bDebugAI = false;
    public static bool bShowDamage = false;

    public static VersionType SpecialVersionType = VersionType.jp;



    public static string DevVersion
    {
        get
        {
            if (string.IsNullOrEmpty(_devVersion))
            {
                _devVersion = "v" + VersionNumber + "_1402011a_" + Port;
            }

            return _devVersion;
        }
    }

    /// <summary>
    /// Also serves as the soldier color by day, because NowSceneColorSoldier returns it for Day and
    /// there is no separate day soldier field.
    /// </summary>
    private UnityEngine.Color DayColor = Color.white;							//日场景颜色 
    private UnityEngine.Color NightfallColor = new Color(1f, 0.855f, 0.612f);	//黄昏场景颜色
    private UnityEngine.Color NightColor = new Color(0.514f, 0.635f, 0.969f);	//夜晚场景颜色
    private UnityEngine.Color MidnightColor = new Color(0.576f, 0.612f, 1.000f);	//半夜场景颜色
    private UnityEngine.Color DawnColor = new Color(0.745f, 0.839f, 1.000f);	//黎明场景颜色

    private UnityEngine.Color NightfallColorSoldier = new Color(1f, 0.925f, 0.827f); //黄昏场景士兵颜色
    private UnityEngine.Color NightColorSoldier = new Color(0.663f, 0.714f, 0.976f); //夜晚场景士兵颜色
    private UnityEngine.Color MidnightColorSoldier = new Color(0.796f, 0.851f, 1.000f);//半夜场景士兵颜色   
    private UnityEngine.Color DawnColorSoldier = new Color(1.000f, 0.875f, 0.922f); //黎明场景士兵颜色


    public int LightScale = 4;

    public ConfigManager()
    {
    }

    #region 编辑器数据

    public bool DebugGameEventHelp;

    public bool DebugEvent;
    public enum EventMenuVersion
    {
        MelvotixMt,
        BraleriaMe,
        HeFeng,
        Normal,
        GarleZa,
    }
    public EventMenuVersion EventMenuVersionTag;
    /// <summary>
    /// True for every event menu version except MelvotixMt.
    /// </summary>
    public bool JumpCardEvent()
    {
        return !(EventMenuVersionTag == EventMenuVersion.MelvotixMt);
    }
    public bool CanSkipTutorialIfEventIsOff
    {
        get { return false; }
    }
    private DebugFilter[] debugFilter = { DebugFilter.all, DebugFilter.ui, DebugFilter.gameplay, DebugFilter.msg };
    public UIAtlas refViewAtlas;
    public UIAtlas refItemAtlas;
    public UIAtlas refRuneAtlas;
    public bool ResetRMS;
    public bool FreeBuild;

    #endregion

    public static bool EnableFakeRobot = true;


    /// <summary>
    /// GAME_SERVER takes precedence over bUseServerList, which takes precedence over the ServerType
    /// entry; e.g. GAME_SERVER "gamehost:9000" formats URLFormatString with host "gamehost" and
    /// port 9000.
    /// </summary>
    public string ServerUrl
    {
        get
        {
            if (!string.IsNullOrEmpty(GameServer))
            {
                return string.Format(URLFormatString, ServerIp, ServerPort);
            }
            else if (bUseServerList)
            {
                var url = string.Format(URLFormatString, SelServerIp, SelServerPort);
                return url;
            }
            else
            {
                // Throws KeyNotFoundException if ServerType has no entry in IPDictionary.
                return string.Format(URLFormatString, IPDictionary[ServerType], Port);
            }
        }
    }

    public string ServerIp
    {
        get
        {
            if (!string.IsNullOrEmpty(GameServer))
            {
                // Splits at the last colon, so GAME_SERVER must contain one; with no colon,
                // LastIndexOf returns -1 and Substring(0, -1) throws.
                return GameServer.Substring(0, GameServer.LastIndexOf(':'));
            }
            else if (bUseServerList)
            {
                return SelServerIp;
            }
            else
            {
                return IPDictionary[ServerType];
            }
        }
    }

    public int ServerPort
    {
        get
        {
            if (!string.IsNullOrEmpty(GameServer))
            {
                // The text after the last colon must parse as an int, or int.Parse throws
                // FormatException.
                return int.Parse(GameServer.Substring(GameServer.LastIndexOf(':') + 1));
            }
            else if (bUseServerList)
            {
                return SelServerPort;
            }
            else
            {
                // The static Port string is parsed on every read, so it must stay numeric.
                return int.Parse(Port);
            }
        }
    }

    /// <summary>
    /// Read only when bUseServerList is set and GAME_SERVER is empty; until they are assigned, they
    /// hold null and 0.
    /// </summary>
    public string SelServerIp { get; set; }
    public int SelServerPort { get;set; }



    /// <summary>
    /// Resolves host and port with the same precedence as ServerUrl, but builds a status path
    /// instead of the process endpoint.
    /// </summary>
    public string ServerMaintainUrl
    {
        get { return string.Format("http://{0}:{1}/res/status", ServerIp, ServerPort); }
    }
    /// <summary>
    /// Fixed host for each ServerList value, used when neither GAME_SERVER nor bUseServerList
    /// applies; the dictionary is static, so every instance shares it.
    /// </summary>
    public static Dictionary<ServerList, string> IPDictionary = new Dictionary<ServerList, string>()
    {
        {ServerList.Internel,"192.168.1.121"},
        {ServerList.Public, "203.0.113.10"},
        {ServerList.PublicTemp, "203.0.113.11"},
        {ServerList.CAOBAO, "192.168.1.119"},
        {ServerList.Official, "203.0.113.12"},
        {ServerList.Luffy, "203.0.113.13"},
        {ServerList.Zoro, "203.0.113.14"},
        {ServerList.DevTest, "192.168.1.159" },
        {ServerList.Test, "203.0.113.15"},
        {ServerList.RenvaDex, "192.168.1.122"},
    };

    /// <summary>
    /// Pushed into Localization.instance.currentLanguage on each OnEnable.
    /// </summary>
    public string languages = "chs";

    public UnityEngine.Color NowSceneColor
    {
        get
        {
            switch (_nowScene)
            {
                case TimeScene.Day:
                    return DayColor;
                case TimeScene.Dawn:
                    return DawnColor;
                case TimeScene.Nightfall:
                    return NightfallColor;
                case TimeScene.Night:
                    return NightColor;
                case TimeScene.Midnight:
                    return MidnightColor;
                default:
                    return DayColor;
            }
        }
    }

    /// <summary>
    /// Day has no soldier-specific field, so by day soldiers get the same DayColor as the scene;
    /// the other four scenes use the *Soldier fields.
    /// </summary>
    public UnityEngine.Color NowSceneColorSoldier
    {
        get
        {
            switch (_nowScene)
            {
                case TimeScene.Day:
                    return DayColor;
                case TimeScene.Dawn:
                    return DawnColorSoldier;
                case TimeScene.Nightfall:
                    return NightfallColorSoldier;
                case TimeScene.Night:
                    return NightColorSoldier;
                case TimeScene.Midnight:
                    return MidnightColorSoldier;
                default:
                    return DayColor;
            }
        }
    }

    private QualityLevel _qualityLevel;
    private bool hasQualityChecked = false;

    private TimeScene _nowScene;

    /// <summary>
    /// CheckQuality runs once, on the first read; until then _qualityLevel holds its default value,
    /// High, which is the enum's first member.
    /// </summary>
    public QualityLevel QualitySetting
    {
        get
        {
            if (!hasQualityChecked)
            {
                CheckQuality();
            }
            return _qualityLevel;
        }
    }

    private void CheckQuality()
    {
        if (hasQualityChecked) return;

        // An Android device reporting 512 MB of memory or less drops to Low; every other device
        // keeps the default, High.
        if (Application.platform == RuntimePlatform.Android && SystemInfo.systemMemorySize <= 512)
        {
            _qualityLevel = QualityLevel.Low;
        }

        // This check runs after the memory check, so the HeFeng tag forces High even on a
        // low-memory Android device.
        if (EventMenuVersionTag == EventMenuVersion.HeFeng)
        {
            _qualityLevel = QualityLevel.High;
        }
        hasQualityChecked = true;
    }

    /// <summary>
    /// Overwrites all five scene colors, including DayColor, which soldiers also use by day.
    /// </summary>
    public void SetSceneColor(Color c)
    {
        DayColor = c;
        NightColor = c;
        DawnColor = c;
        NightfallColor = c;
        MidnightColor = c;
    }

    /// <summary>
    /// Leaves DayColor alone, so the soldier color by day still follows SetSceneColor rather than
    /// this method.
    /// </summary>
    public void SetSceneSoldierColor(Color c)
    {
        NightColorSoldier = c;
        DawnColorSoldier = c;
        NightfallColorSoldier = c;
        MidnightColorSoldier = c;
    }

    /// <summary>
    /// Midnight shares the "night" key with Night, so callers get four distinct strings for five
    /// scenes.
    /// </summary>
    public string nowSceneTime
    {
        get
        {
            switch (_nowScene)
            {
                case TimeScene.Day:
                    return "day";
                case TimeScene.Dawn:
                    return "dawn";
                case TimeScene.Nightfall:
                    return "nightfall";
                case TimeScene.Night:
                    return "night";
                case TimeScene.Midnight:
                    return "night";
                default:
                    return "day";
            }
        }
    }

    public TimeScene NowScene
    {
        get
        {
            return _nowScene;
        }
        set
        {
            _nowScene = value;
        }
    }

    /// <summary>
    /// Reads the tag from the singleton Instance rather than from this object; with HeFeng the
    /// scene is always Day.
    /// </summary>
    public void CheckTimeScene()
    {
        if (Instance.EventMenuVersionTag == EventMenuVersion.HeFeng)
        {
            _nowScene = TimeScene.Day;
        }
        else
        {
            int hour = DateTime.Now.Hour;
            //早 4 - 8
            //白 8 - 16
            //晚 16 - 20
            //夜 20 - 4
            if (hour >= 8 && hour < 16)
            {
                _nowScene = TimeScene.Day;
            }
            else
            if (hour >= 16 && hour < 20)
            {
                _nowScene = TimeScene.Nightfall;
            }
            else
           if (hour >= 20 && hour < 22)
            {
                _nowScene = TimeScene.Night;
            }
            else
          if (hour >= 4 && hour < 8)
            {
                _nowScene = TimeScene.Dawn;
            }
            else
            {
                // Hours 22 through 3 land here and also give Night; e.g. hour 23 fails the 8–16,
                // 16–20, 20–22 and 4–8 tests and falls through. Nothing in this method selects
                // Midnight.
                _nowScene = TimeScene.Night;
            }
        }
    }

    #region private member variable

    public QualityLevel DebugQuality;
    public TimeScene DebugScene;

    #endregion

    #region Main part
    public void RefreshFilters()
    {
    }
   

    /// <summary>
    /// Screen width scaled to a height of 640 units, e.g. 1136x640 gives 1136 and 1024x768 gives
    /// about 853.3.
    /// </summary>
    public static float ScreenAdjustedWidth { get { return (Screen.width * 1.0f / (Screen.height * 1.0f)) * 640.0f; } }

    /// <summary>
    /// Evaluated once, when the class is first initialized, so it keeps the screen size of that
    /// moment; e.g. 1136 − 960 = 176, and a 4:3 screen gives about −106.7.
    /// </summary>
    public static float DifferiPadWidth = ScreenAdjustedWidth - 960.0f;
    #endregion

    #region Attributes

    private static ConfigManager instance;

    /// <summary>
    /// Reuses a scene object named "__ConfigManager" if one exists, otherwise creates it;
    /// AddComponent runs Awake, whose SetInstance call stores the new component because instance is
    /// still null at that point.
    /// </summary>
    static public ConfigManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("__ConfigManager");
                if (go == null)
                {
                    go = new GameObject("__ConfigManager");
                    instance = go.AddComponent<ConfigManager>();
                }
                else
                {
                    // If the found object has no ConfigManager, GetComponent returns null and the
                    // next read searches again.
                    instance = go.GetComponent<ConfigManager>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Accepts the first component and accepts the same one again, so Awake and OnEnable on one
    /// object both pass; any other component is rejected.
    /// </summary>
    static bool SetInstance(ConfigManager inst)
    {
        if (instance != null && instance != inst)
            return false;

        instance = inst;
        return true;
    }

    /// <summary>
    /// For the kept component, applies the language and keeps its GameObject across scene loads; a
    /// rejected duplicate is destroyed at once.
    /// </summary>
    void OnEnable()
    {
        if (!SetInstance(this))
        {
            DestroyImmediate(gameObject);
            return;
        }

        Localization.instance.currentLanguage = languages;
        RefreshFilters();
        DontDestroyOnLoad(gameObject);
    }

    private void Awake()
    {
        if (!SetInstance(this))
        {
            DestroyImmediate(gameObject);
            return;
        }
        if (ResetRMS)
        {
            // The flag is cleared before the saved data is cleaned, so the reset runs once each
            // time the flag is set.
            ResetRMS = false;
            WelmeRa.PlayerPrefabEx.CleanSavedData();
        }
    }
    #endregion




    public enum ItemAtlasType
    {
        View,
        Item,
        Rune,
    }
    /// <summary>
    /// An unknown value throws instead of returning null.
    /// </summary>
    public UIAtlas GetAtlasByType(ItemAtlasType type)
    {
        switch (type)
        {
            case ItemAtlasType.View:
                return GetViewAtlas();
            case ItemAtlasType.Item:
                return GetItemAtlas();
            case ItemAtlasType.Rune:
                return GetRuneAtlas();
            default:
                throw new ArgumentOutOfRangeException("type");
        }
    }

    public UIAtlas GetViewAtlas()
    {
        if (refViewAtlas != null)
        {
            return refViewAtlas;
        }
        else
        {
            // The inspector reference takes priority; the loaded atlas is cached in the field, and
            // if the as-cast yields null, the next call loads again.
            refViewAtlas = Resources.Load("AtlasesRef/RefViewAtlas", typeof(UIAtlas)) as UIAtlas;
            return refViewAtlas;
        }
    }
    public UIAtlas GetItemAtlas()
    {
        if (refItemAtlas != null)
        {
            return refItemAtlas;
        }
        else
        {
            // Same caching as the view atlas, using the item atlas path.
            refItemAtlas = Resources.Load("AtlasesRef/RefItemAtlas", typeof(UIAtlas)) as UIAtlas;
            return refItemAtlas;
        }
    }
    public UIAtlas GetRuneAtlas()
    {
        if (refRuneAtlas != null)
        {
            return refRuneAtlas;
        }
        else
        {
            // Same caching as the view atlas, using the rune atlas path.
            refRuneAtlas = Resources.Load("AtlasesRef/RefRuneAtlas", typeof(UIAtlas)) as UIAtlas;
            return refRuneAtlas;
        }
    }
}
