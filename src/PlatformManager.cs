/*
 * Works out which distribution channel the build targets and forwards login, store and pause
 * requests to a platform object. On iPhone the channel comes from PlatformLaohuIOS.IsJailBreak on
 * every query. Elsewhere it is read once from the platform_config resource that
 * SaveCurrentPlatformInfoToFile writes, then cached in static fields. GetPlatformDefinedInServer
 * turns the channel into the id the server uses. One component on the "__PlatformManager" object,
 * reached through Instance, sets up the platform on its first OnEnable and survives scene loads.
 */
using System;
using System.IO;
using UnityEngine;

public class PlatformManager : MonoBehaviour
{
    /// <summary>
    /// Client-side channel ids. Their integer values are what the config file stores, so
    /// renumbering a member changes how existing config files are read.
    /// </summary>
    public enum PlatformTypeDefine
    {
        Apple = 0,
        PP = 1,
        NineOne = 2,
        NineOneAndroid = 3,
        TBT = 4,
        LaoHu = 5,
        LaoHuFSK = 6,
        Qihu360 = 7,
        XiaoMi = 8,
        Oppo = 9,
        MM = 10,
        BingXue = 11,
        GGMMAndroid = 12,
        KuaiYong = 13,
        LaohuIOS = 14,
        LaoHuJailbreak = 15,
        QQAndroid = 16,
    }

    /// <summary>
    /// Channel ids as the server numbers them. The numbering has gaps and some client channels
    /// share one id, so this is not a cast of PlatformTypeDefine.
    /// </summary>
    public enum PlatformDefinedInServer
    {
        EVLEVEX_IOS = 1,
        PP_IOS = 2,
        UC_ANDROID = 3,
        NINE_ONE_IOS = 4,
        TBT = 5,
        LAOHU = 6,
        NINE_ONE_ANDROID = 7,
        QIHOO_ANDROID = 8,
        XIAOMI_ANDROID = 9,
        NEARME_ANDROID = 10,
        EVLEVEX_ANDROID = 11,
        MM_ANDROID = 13,
        EVLEVEX_GGMM_ANDROID = 15,
        KUAIYONG = 17,
        LAOHU_IOS = 19,
        LAOHU_IOS_JAILBREAK = 20,
        QQAndroid =21,
    }

    private const string PLATFORM_CONFIG_FILE_NAME = "platform_config";

    /// <summary>
    /// Static cache shared by every PlatformManager. Once set on a non-iPhone player, the config
    /// resource is not read again in this process.
    /// </summary>
    private static bool _hasPlatformReaded = false;
    private static PlatformTypeDefine _platformType;

    public static bool IsDebugMode
    {
        get
        {
            return true;
        }
    }

    public static PlatformTypeDefine CurrentPlatform
    {
        get { return GetCurrentPlatformType(); }
    }

    /// <summary>
    /// Writes the channel to Application.dataPath/Resources/platform_config.txt, the resource name
    /// that GetCurrentPlatformType loads. The old file is deleted and a fresh one created, holding
    /// only the bytes RecordHelper.WriteInt produced for the enum's integer.
    /// </summary>
    public static void SaveCurrentPlatformInfoToFile(PlatformTypeDefine type)
    {
        RemoveCurrentPlatformInfoFile();
        string bytesFile = string.Format("{0}/Resources/{1}.txt", Application.dataPath, PLATFORM_CONFIG_FILE_NAME);
        FileInfo fi_bytes = new FileInfo(bytesFile);
        FileStream fs_bytes = fi_bytes.Create();
        MemoryStream st_bytes = new MemoryStream();

        RecordHelper.WriteInt(st_bytes, (int) type);
        byte[] array = st_bytes.ToArray();
        fs_bytes.Write(array, 0, array.Length);
        fs_bytes.Close();
    }

    public static void RemoveCurrentPlatformInfoFile()
    {
        string bytesFile = string.Format("{0}/Resources/{1}.txt", Application.dataPath, PLATFORM_CONFIG_FILE_NAME);
        FileInfo fi = new FileInfo(bytesFile);
        if (fi.Exists)
        {
            fi.Delete();
        }
    }

    /// <summary>
    /// On iPhone the result is recomputed on every call and the cache flag is never set. On other
    /// players the first call loads the platform_config TextAsset, reads its leading int with
    /// RecordHelper.ReadInt and casts it as is. A value outside the enum is accepted here but makes
    /// GetPlatformDefinedInServer and _platform throw. Later calls return the cached field.
    /// </summary>
    public static PlatformTypeDefine GetCurrentPlatformType()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _platformType = PlatformLaohuIOS.IsJailBreak ? PlatformTypeDefine.LaoHuJailbreak : PlatformTypeDefine.LaohuIOS;
        }
        else if (!_hasPlatformReaded)
        {
            TextAsset textasset = Resources.Load(PLATFORM_CONFIG_FILE_NAME) as TextAsset;
            // A missing or empty config file falls back to Apple, which maps to EVLEVEX_IOS on
            // the server.
            if (textasset == null || textasset.bytes == null || textasset.bytes.Length == 0)
            {
                _platformType = PlatformTypeDefine.Apple;
            }
            else
            {
                MemoryStream ms = new MemoryStream(textasset.bytes);
                int intPlatformType = RecordHelper.ReadInt(ms);
                _platformType = (PlatformTypeDefine) intPlatformType;
            }
            // The flag is set in the fallback case too, so a missing file yields Apple for the
            // rest of the process.
            _hasPlatformReaded = true;
            Resources.UnloadAsset(textasset);
            Debug.Log("GetCurrentPlatformType:" + _platformType);
        }
        return _platformType;
    }

    public static bool CanUseEvlevexAccount
    {
        get { return Instance.GetCurrentPlatform().CanUseBraleriaAccount(); }
    }

    /// <summary>
    /// Example: a stored value of 6 (LaoHuFSK) goes through CurrentPlatform and returns LAOHU, the
    /// same as LaoHu. An int outside PlatformTypeDefine reaches default and throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static PlatformDefinedInServer GetPlatformDefinedInServer()
    {
        switch (CurrentPlatform)
        {
            case PlatformTypeDefine.Apple:
                return PlatformDefinedInServer.EVLEVEX_IOS;
            case PlatformTypeDefine.PP:
                return PlatformDefinedInServer.PP_IOS;
            case PlatformTypeDefine.NineOne:
                return PlatformDefinedInServer.NINE_ONE_IOS;
            case PlatformTypeDefine.NineOneAndroid:
                return PlatformDefinedInServer.NINE_ONE_ANDROID;
            case PlatformTypeDefine.TBT:
                return PlatformDefinedInServer.TBT;
            case PlatformTypeDefine.LaoHu:
                return PlatformDefinedInServer.LAOHU;
            case PlatformTypeDefine.LaoHuFSK:
                return PlatformDefinedInServer.LAOHU;
            case PlatformTypeDefine.Qihu360:
                return PlatformDefinedInServer.QIHOO_ANDROID;
            case PlatformTypeDefine.XiaoMi:
                return PlatformDefinedInServer.XIAOMI_ANDROID;
            case PlatformTypeDefine.Oppo:
                return PlatformDefinedInServer.NEARME_ANDROID;
            case PlatformTypeDefine.MM:
                return PlatformDefinedInServer.MM_ANDROID;
            case PlatformTypeDefine.BingXue:
                // BingXue logs in through the Qihoo account server (LoginHelper.Qihu360Login).
                return PlatformDefinedInServer.QIHOO_ANDROID;
            case PlatformTypeDefine.GGMMAndroid:
                return PlatformDefinedInServer.EVLEVEX_GGMM_ANDROID;
            case PlatformTypeDefine.KuaiYong:
                return PlatformDefinedInServer.KUAIYONG;
            case PlatformTypeDefine.LaohuIOS:
                return PlatformDefinedInServer.LAOHU_IOS;
            case PlatformTypeDefine.LaoHuJailbreak:
                return PlatformDefinedInServer.LAOHU_IOS_JAILBREAK;
            case PlatformTypeDefine.QQAndroid:
                return PlatformDefinedInServer.QQAndroid;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Each listed channel resolves to the shared PlatformBase.Instance, so the switch only limits
    /// which channel values are accepted. Any other value throws on each access, and every
    /// forwarding method below goes through this getter.
    /// </summary>
    private PlatformBase _platform
    {
        get
        {
            switch (CurrentPlatform)
            {
                case PlatformTypeDefine.Apple:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.PP:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.NineOne:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.NineOneAndroid:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.TBT:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.LaoHu:
                case PlatformTypeDefine.LaoHuFSK:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.Qihu360:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.XiaoMi:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.Oppo:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.MM:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.BingXue:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.GGMMAndroid:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.KuaiYong:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.LaohuIOS:
                case PlatformTypeDefine.LaoHuJailbreak:
                    return PlatformBase.Instance;
                case PlatformTypeDefine.QQAndroid:
                    return PlatformBase.Instance;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    private bool _isInited;
    private bool _hasPlatformLoaded;

    /// <summary>
    /// Called from OnEnable. The flag keeps a re-enabled component from initialising a second time.
    /// </summary>
    private void Init()
    {
        if(!_isInited)
        {
            LoadPlatform();
            _isInited = true;
        }
    }

    void Awake()
    {

    }

    /// <summary>
    /// The channel is read before InitPlatform so that _platform's switch sees the cached value.
    /// The flag is set before the call, so a throwing InitPlatform is not attempted again.
    /// </summary>
    private void LoadPlatform()
    {
        if(!_hasPlatformLoaded)
        {
            _hasPlatformLoaded = true;
            GetCurrentPlatformType();
            _platform.InitPlatform();
        }
    }

    public PlatformBase GetCurrentPlatform()
    {
        return _platform;
    }

    public void ShowLogin()
    {
        Debug.Log("ShowLogin");
        _platform.ShowLoginWindows();
    }

    public void ShowCenter()
    {
        Debug.Log("ShowCenter");
        _platform.ShowCenterWindows();
    }

    public bool IsInPlatformCenter()
    {
        return _platform.IsInPlatformCenter();
    }

    public void TryToBuyItem(IAPRecord record, PlatformBase.DelegateResult callback)
    {
        _platform.TryToBuyItem(record, callback);
    }

    public void SendBuyItemToServer(IAPRecord record, PlatformBase.DelegateResult callback)
    {
        _platform.SendBuyItemToServer(record, callback);
    }

    /// <summary>
    /// On success the ui_loading scene is loaded. On failure control goes back to the platform,
    /// whose OnLoginFailed in the 91 classes reopens the login window after one second.
    /// </summary>
    public void LePlatformLoginResult(bool success, long pgid)
    {
        if (success)
        {
            Application.LoadLevel("ui_loading");
        }
        else
        {
            _platform.OnLoginFailed();
        }
    }

    public void OnPause(bool pause)
    {
        _platform.OnPause(pause);
    }

    /// <summary>
    /// Marks the platform as needing relogin and clears its stored login before
    /// Level.OnBackHome(true) sends the game home. The 91 classes call this when the account
    /// changes or the session becomes invalid.
    /// </summary>
    public void ReLogin()
    {
        Debug.Log("Platform Start Relogin!");
        _platform.NeedRelogin = true;
        _platform.ClearLoginInfo();
        StartRelogin();
    }

    /// <summary>
    /// Only the OK label is set and the cancel label is empty. Whatever button index arrives,
    /// OnQuitApplication saves and quits.
    /// </summary>
    public void ShowQuitGameConfirm()
    {
        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("ACCOUNT_WRONG"),
            Localization.instance.Get("PLEASE_RESTART_GAME"),
            Localization.instance.Get("REMINDER_OK"), string.Empty,
            OnQuitApplication, 1, MessageBoxManager.MessageBoxType.OkCancel);
    }

    private void StartRelogin()
    {
        Level.OnBackHome(true);
    }

    private void OnQuitApplication(int idx)
    {
        Level.Instance.SaveGameAndQuit();
    }

    private static PlatformManager instance;
    /// <summary>
    /// Finds or creates the "__PlatformManager" object on first use. AddComponent runs OnEnable at
    /// once, which registers the new component through SetInstance before the assignment here
    /// stores the same component.
    /// </summary>
    public static PlatformManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("__PlatformManager");
                if (go == null)
                {
                    go = new GameObject("__PlatformManager");
                    instance = go.AddComponent<PlatformManager>();
                }
                else
                {
                    instance = go.GetComponent<PlatformManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns false only when a different component is already registered. Otherwise it registers
    /// this one and renames its object so that GameObject.Find in Instance finds it.
    /// </summary>
    private static bool SetInstance(PlatformManager inst)
    {
        if (instance != null && instance != inst)
        {
            return false;
        }
        instance = inst;
        instance.gameObject.name = "__PlatformManager";
        return true;
    }

    /// <summary>
    /// A duplicate manager destroys its whole GameObject immediately and skips Init. The surviving
    /// manager initialises the platform and is kept across scene loads.
    /// </summary>
    void OnEnable()
    {
        if (!SetInstance(this))
        {
            DestroyImmediate(gameObject);
            return;
        }
        Init();
        DontDestroyOnLoad(gameObject);
    }
}
