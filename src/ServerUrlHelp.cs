/*
 * Holds the server addresses used to fetch the game's remote config, and keeps them between runs.
 * LoadBackUpUrl fills the list from the saved record, or else from the bundled config asset by
 * server type. RequestNewUrlList then runs a coroutine that tries the addresses one at a time, in
 * the order from InitGetServerUrl, requesting config.txt over HTTP. A response that parses
 * replaces the list through ParseConfig, and the list is then saved. Save and Load must keep the
 * same field order and DataVersion, and the record also carries DownloadDataManager's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using WelmeRa;
using UnityEngine;

/// <summary>
/// 登陆时从静态列表查询URL
/// 重连时从游戏中保存的URL列表中取出URL进行
/// </summary>
class ServerUrlHelp
{
    /// <summary>
    /// volatile goes with the double-checked lock in Instance, so a thread that reads outside the
    /// lock sees the published instance.
    /// </summary>
    private static volatile ServerUrlHelp _instance;
    private static readonly object Lock; // 定义一个静态变量保证线程同步

    int _serverStatus;
    private readonly List<URL> _serverUrlList = new List<URL>();

    private const int DataVersion = 4;
    private const string DataFileKeyName = "ServerDataFile";
  
    public bool StopAiUpdate { get; set; }

    public static ServerUrlHelp Instance
    {
        get
        {
            if (_instance == null)//先判断是否有对象 --为了性能问题 避免不必要的锁定 
            {
                lock (Lock)
                {
                    if (_instance == null)//判断 如果是有对象后 重新进入 则会释放锁定 再次判断是否有实例化对象
                    {
                        _instance = new ServerUrlHelp(); //没有对象 创建对象 并且返回
                    }
                }

            }
            return _instance;
        }
    }

    private ServerUrlHelp()
    {
    }

    static ServerUrlHelp()
    {
        Lock = new object();
        // Parsed once when the type is first used, and used as the port of the HTTP config request
        // rather than each URL's own port; a non-numeric Port makes type initialization fail.
        staticPort = int.Parse(ConfigManager.Port);
    }

    public void UpdateNewDataTableVersion()
    {
        // Accepts the current table version, so IsDataTableValid returns true until
        // _tableDataVersion changes.
        copyDataTableVersion = _tableDataVersion;
    }

    public List<URL> UrlList
    {
        get { return _serverUrlList; }
    }

    public void LoadBackUpUrl()
    {
        // If the saved record is missing or has the wrong version, the list stays empty, and the
        // bundled asset is parsed with useConfigServerIP, so the addresses come from the server
        // type instead.
        _serverUrlList.Clear();
        Load();

        if (_serverUrlList.Count == 0)
        {
            var res = Resources.Load("DataBase/config", typeof (TextAsset)) as TextAsset;
            if (res)
                ParseConfig(res.text, true);
        }
    }


    private void LoadURLByServerType()
    {
        // The three IPDictionary cases look up their address by server type, and the other cases
        // add fixed addresses; a type with no case throws ArgumentOutOfRangeException.
        switch (ConfigManager.Instance.ServerType)
        {
            case ConfigManager.ServerList.Public:
                {
                    _serverUrlList.Add(new URL("203.0.113.10", int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.Internel:
			      case ConfigManager.ServerList.PublicTemp:
                {
					_serverUrlList.Add(new URL("192.168.1.121", int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.RenvaDex:
                {
                    _serverUrlList.Add(new URL(ConfigManager.IPDictionary[ConfigManager.Instance.ServerType],
                        int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.Official:
                {
                    _serverUrlList.Add(new URL("203.0.113.20", int.Parse(ConfigManager.Port)));
                    _serverUrlList.Add(new URL("203.0.113.21", int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.Luffy:
                {
                    _serverUrlList.Add(new URL("203.0.113.30", int.Parse(ConfigManager.Port)));
                    _serverUrlList.Add(new URL("203.0.113.31", int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.Zoro:
                {
                    _serverUrlList.Add(new URL("203.0.113.40", int.Parse(ConfigManager.Port)));
                }
                break;

            case ConfigManager.ServerList.DevTest:
                {
                    _serverUrlList.Add(new URL(ConfigManager.IPDictionary[ConfigManager.Instance.ServerType],
                        int.Parse(ConfigManager.Port)));
                }
                break;
            case ConfigManager.ServerList.Test:
                {
                    _serverUrlList.Add(new URL(ConfigManager.IPDictionary[ConfigManager.Instance.ServerType],
                        int.Parse(ConfigManager.Port)));
                }
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }



    public void Load()
    {
        // The Base64 record holds, in order: a short version, an int count, that many string/int
        // address pairs, the last login address and port, the last login hour, and then
        // DownloadDataManager's data.
        var raw = PlayerPrefabEx.ResDataFile.GetString(DataFileKeyName);
        if (!string.IsNullOrEmpty(raw))
        {
            var source = Convert.FromBase64String(raw);
            var ms = new MemoryStream(source);
            var version = RecordHelper.ReadShort(ms);
            // On a mismatch the stored data is discarded through CleanResDataFile, and the list is
            // left as it was.
            if (version != DataVersion)
            {
                Debug.LogWarning("Wrong Version Founded in ,version:" + version + ", should be:" + DataVersion);
                PlayerPrefabEx.CleanResDataFile();
            }
            else
            {
                ServerUrlHelp.Instance.UrlList.Clear();
                var total = RecordHelper.ReadInt(ms);
                for (int i = 0; i < total; i++)
                {
                    var url = RecordHelper.ReadString(ms);
                    var port = RecordHelper.ReadInt(ms);

                    ServerUrlHelp.Instance.UrlList.Add(new URL(url, port));
                }

                // These reads must follow the write order in Save exactly, or every later field,
                // including the download data, is misread.
                ServerUrlHelp.Instance.lastLoginServerUrl = new URL(RecordHelper.ReadString(ms), RecordHelper.ReadInt(ms));
                ServerUrlHelp.Instance.lastLoginServerHour = RecordHelper.ReadInt(ms);

                DownloadDataManager.Instance.Load(ms);
            }
        }
    }

    public void Save()
    {
        var ms = new MemoryStream();
        RecordHelper.WriteShort(ms, DataVersion);
        var total = ServerUrlHelp.Instance.UrlList.Count;
        // Nothing is written when the list is empty, so an earlier saved record stays in place.
        if (total > 0)
        {
            RecordHelper.WriteInt(ms, total);
            foreach (var item in ServerUrlHelp.Instance.UrlList)
            {
                RecordHelper.WriteString(ms, item.url);
                RecordHelper.WriteInt(ms, item.port);
            }
            RecordHelper.WriteString(ms, ServerUrlHelp.Instance.lastLoginServerUrl.url);
            RecordHelper.WriteInt(ms, ServerUrlHelp.Instance.lastLoginServerUrl.port);
            RecordHelper.WriteInt(ms, ServerUrlHelp.Instance.lastLoginServerHour);

            DownloadDataManager.Instance.Save(ms);

            // This stores the string only in ResDataFile; SaveToDisk flushes it.
            PlayerPrefabEx.ResDataFile.SetString(DataFileKeyName, Convert.ToBase64String(ms.ToArray()));
        }
    }

    public void SaveToDisk()
    {
        PlayerPrefabEx.ResDataFile.Flush();
    }

    /// <summary>
    /// 解析Config
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="useConfigServerIP"></param>
    /// <returns>用户是否提供了列表</returns>
    private bool ParseConfig(string txt, bool useConfigServerIP = false)
    {
        var isUserSetList = false;
        _serverUrlList.Clear();     // 先清理一下
        // Status starts at 0, which IsCurrentServerAlive treats as closed; only a parsed "status"
        // of 1 marks the server open.
        _serverStatus = 0;          // 默认为关服状态
        IDictionary dict = Json.Deserialize(txt) as IDictionary;
        if (dict != null)
        {
            // In this mode the port, status and urlList keys are ignored, so the result is false
            // and the status stays 0.
            if (useConfigServerIP)
            {
                LoadURLByServerType();
            }
            else
            {
                // Every entry shares this one port; the keys "port" and "status" must hold numeric
                // text, or the parse throws.
                var port = int.Parse((dict["port"]).ToString());
                _serverStatus =
                    int.Parse((dict["status"]).ToString());          //  读取服务器状态
                var urllist = dict["urlList"] as List<object>;
                if (urllist != null)
                {
                    isUserSetList = true;
                    // Each entry must be a Dictionary<string, object> with a "url" key; a config
                    // without urlList returns false, and RequestURLResult reports that as
                    // UNKNOW_ERROR.
                    foreach (Dictionary<string, object> it in urllist)
                    {
                        _serverUrlList.Add(new URL(it["url"].ToString(), port));
                        Debug.LogWarning("LoadBackUpUrl ---- " + _serverUrlList[_serverUrlList.Count - 1].url);
                    }
                }
            }

            // DownloadDataManager gets the same dictionary in both modes.
            DownloadDataManager.Instance.ParseConfig(dict);
        }

        return isUserSetList;
    }

    public void RequestNewUrlList(MonoBehaviour mono)
    {
        // Until the request succeeds and picks an address, lastLoginServerUrl stays null, so
        // GetCurrentUrlIp and GetCurrentUrlPort would throw.
        lastLoginServerUrl = null;
        mono.StartCoroutine(RequestNewUrlListFromCurServerList(mono));
    }

    public string GetCurrentUrlIp()
    {
        return lastLoginServerUrl.url;
    }

    public int GetCurrentUrlPort()
    {
        return lastLoginServerUrl.port;
    }

    public bool IsCurrentServerAlive()
    {
        Debug.Log("_serverStatus:" + _serverStatus);
        return _serverStatus == 1;
    }

    public bool IsDataTableValid()
    {
        return (_tableDataVersion == copyDataTableVersion);
    }

    public bool IsRequestComplete()
    {
        return _bRequestComplete;
    }

    #region ServerUrl查询

    private int _serverUrlIdx;
    private int[] _tryServerList;
    public URL lastLoginServerUrl;
    public int lastLoginServerHour;
    public int copyDataTableVersion;
    private int _tableDataVersion;

    public void InitGetServerUrl()
    {
        _serverUrlIdx = 0;
        _tryServerList = null;
        if (_serverUrlList.Count > 0)
            _tryServerList = UtilityEx.GetRandoms(_serverUrlList.Count, _serverUrlList.Count);
    }

    private URL GetNextServerUrl()
    {
        // Returns null once the index passes the list count, and right away for an empty list.
        if (_serverUrlIdx >= _serverUrlList.Count)
        {
            return null;
        }
        return _serverUrlList[_tryServerList[_serverUrlIdx++]];
    }

    //return false means no valid urls
    public bool MoveToNextServerUrl()
    {
        Debug.Log("MoveToNextServerUrl");
        // When no address is left, ConfigManager keeps its previously selected IP and port.
        lastLoginServerUrl = GetNextServerUrl();
        if (lastLoginServerUrl != null)
        {
            ConfigManager.Instance.SelServerIp = lastLoginServerUrl.url;
            ConfigManager.Instance.SelServerPort = lastLoginServerUrl.port;
        }

        return (lastLoginServerUrl != null);
    }

    private bool _bCurRequestComplete;
    private EnumResultError _lastError;

    public EnumResultError GetLastError()
    {
        return _lastError;
    }

    private IEnumerator RequestURL(string version, URL url, OnResult onResult)
    {
        _bCurRequestComplete = false;


        // A random token changes the query string on each request.
        var random = UnityEngine.Random.Range(0, 100000);

        // GAME_SERVER, where set, serves the list in place of the fixed addresses.
        var host = string.IsNullOrEmpty(ConfigManager.GameServer) ? url.url + ":" + staticPort : ConfigManager.GameServer;
        var requestUrl = string.Format("http://{0}/res/{1}/config.txt?token={2}", host, version, random);
        Debug.LogWarning(requestUrl);
        var httpd = new WWW(requestUrl);
        yield return httpd;

        // 回调处理
        var result = new RequestURLResult();
        result.ParseResult(httpd);

        if (this != null && onResult != null)
        {
            onResult(result);
        }

        _lastError = result.GetErrorCode();
        // The flag is set after _lastError, so the polling loop reads the result of this request
        // and not an older one.
        _bCurRequestComplete = true;
    }

    private bool _bRequestComplete;

    private IEnumerator RequestNewUrlListFromCurServerList(MonoBehaviour mono)
    {
        _bRequestComplete = false;
        InitGetServerUrl();
        var url = GetNextServerUrl();
        while (url != null)
        {
            Debug.Log("RequestNewUrlListFromCurServerList:" + url.url + ",port:" + url.port);
            // Only one request runs at a time, because all requests share the _bCurRequestComplete
            // and _lastError fields.
            mono.StartCoroutine(RequestURL(ConfigManager.VersionNumber, url, null));
            while (!_bCurRequestComplete)
            {
                yield return new WaitForSeconds(0.01f);
            }
            // Stops at the first success; otherwise it moves on to the next address.
            if (_lastError == EnumResultError.NOERROR)
                url = null;
            else
                url = GetNextServerUrl();
        }

        // If every address failed, nothing is saved and lastLoginServerUrl stays null;
        // _bRequestComplete is set either way, so callers must check GetLastError.
        if (_lastError == EnumResultError.NOERROR)
        {
            // The successful parse replaced the list, so the try order is rebuilt before the first
            // new address is chosen.
            InitGetServerUrl();
            MoveToNextServerUrl();
            Save();
            SaveToDisk();
        }

        _bRequestComplete = true;
    }



    #endregion

    #region dataResult

    public enum EnumResultError
    {
        NOERROR = 0, // 无错误
        NETWORK_FAILED = 1, // 网络失败
        NOTFIND_404 = 2, // 出现404
        UNKNOW_ERROR = 3, // 出现无名错误
    }

    class RequestURLResult : IRequestResult
    {
        private EnumResultError _error;
        public long UnbindPGID = -1;
        public int UnbindLastServer = -1;

        #region IRequestResult interface implement

        public void ParseResult(WWW http)
        {
            // Success needs an empty error and a config with urlList; _error then keeps its
            // default value of 0, which is NOERROR.
            if (string.IsNullOrEmpty(http.error))
            {
                // 返回完成时更新配置文件
                var text = http.text;

                if (!Instance.ParseConfig(text))
                {
                    _error = EnumResultError.UNKNOW_ERROR;
                }
            }
            else
            {
                // Any error text that contains "404" counts as not found, and every other error
                // counts as a network failure.
                if (http.error.IndexOf("404") >= 0)
                {
                    _error = EnumResultError.NOTFIND_404;
                }
                else
                {
                    _error = EnumResultError.NETWORK_FAILED;
                }
            }
        }

        public EnumResultError GetErrorCode()
        {
            return _error;
        }

        #endregion
    }

    #endregion

    #region URL class

    public class URL
    {
        public string url;
        public int port;

        public URL(string url, int port)
        {
            this.url = url;
            this.port = port;
        }
    }

    //负载服务器列表查询到后的结果,并进行相关的错误判断，并返回结果串
    public interface IRequestResult
    {
        void ParseResult(WWW http);
        EnumResultError GetErrorCode();
    }

    public delegate void OnResult(IRequestResult result);

    public static int staticPort;

    #endregion
}
