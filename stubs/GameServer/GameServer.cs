using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Message;

/// <summary>
/// Stand-in for the game's server and its platform (account) server, which are hosts that are not
/// rebuilt here. One HttpListener on 127.0.0.1 answers both: the platform's form posts under
/// /platform/ in their plain-text form (SUCC:..., FAIL:...), and the game's batches on
/// /rttds_gameserver/process, read and written by the client's own NetMessageBatch. Everything is
/// kept in memory. It also serves the files the client reads under /res/: the server list of a
/// version (config.txt, with the status that MaintenanceNotice sets), its server notice and the
/// new version's download addresses.
/// </summary>
public class GameServer
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly GameService _game = new GameService();
    private readonly object _lock = new object();

    //平台账号：设备 -> pgid，用户名 -> 密码和pgid
    private readonly Dictionary<string, long> _pgidByDevice = new Dictionary<string, long>();
    private long _nextPgid = 10001;
    private readonly int _port;

    /// <summary>
    /// Set: the server list says the servers are shut, and this is the notice of the maintenance.
    /// </summary>
    public string MaintenanceNotice;

    public GameServer(int port)
    {
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _port = port;
    }

    public GameService Game
    {
        get { return _game; }
    }

    public void Start()
    {
        _listener.Start();
        _listener.BeginGetContext(OnContext, null);
    }

    public void Stop()
    {
        _listener.Close();
    }

    private void OnContext(IAsyncResult result)
    {
        HttpListenerContext context;
        try
        {
            context = _listener.EndGetContext(result);
            _listener.BeginGetContext(OnContext, null);
        }
        catch (Exception)
        {
            return;
        }
        try
        {
            Answer(context);
        }
        catch (Exception e)
        {
            Console.WriteLine("error on " + context.Request.Url.AbsolutePath + ": " + e);
            context.Response.StatusCode = 500;
        }
        context.Response.Close();
    }

    private void Answer(HttpListenerContext context)
    {
        byte[] body;
        using (MemoryStream stream = new MemoryStream())
        {
            context.Request.InputStream.CopyTo(stream);
            body = stream.ToArray();
        }
        string path = context.Request.Url.AbsolutePath;
        byte[] reply;
        lock (_lock)
        {
            if (path == "/rttds_gameserver/process")
            {
                int sessionId;
                List<AbstractNetMessage> messages = NetMessageBatch.Read(body, out sessionId);
                reply = NetMessageBatch.Write(sessionId, _game.Process(sessionId, messages));
                context.Response.ContentType = "application/octet-stream";
            }
            else if (path.StartsWith("/platform/"))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                reply = Encoding.UTF8.GetBytes(AnswerPlatform(path.Substring("/platform/".Length), form));
                context.Response.ContentType = "text/plain; charset=utf-8";
            }
            else if (path.StartsWith("/res/") && AnswerResource(path.Substring("/res/".Length)) != null)
            {
                reply = Encoding.UTF8.GetBytes(AnswerResource(path.Substring("/res/".Length)));
                context.Response.ContentType = "text/plain; charset=utf-8";
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
        }
        context.Response.OutputStream.Write(reply, 0, reply.Length);
    }

    /// <summary>
    /// The platform's calls, as LePlatform parses their answers. A device gets one pgid and keeps
    /// it; a user name and password bound through the game server's CgBindUserPassword log in to
    /// their pgid.
    /// </summary>
    private string AnswerPlatform(string name, NameValueCollection form)
    {
        string device = form["deviceToken"] ?? string.Empty;
        switch (name)
        {
        case "QueryLoginHistory":
            {
                long pgid;
                bool old = _pgidByDevice.TryGetValue(device, out pgid);
                return "SUCC:" + (old ? "true" : "false") + ",false,false," + (old ? pgid : -1) + ",-1";
            }
        case "UserPasswordLogin":
            {
                GameService.Account account = _game.FindAccount(form["userName"]);
                if (account == null)
                {
                    return "FAIL:USER_NOT_EXISTS";
                }
                if (account.Password != form["password"])
                {
                    return "FAIL:PASSWORD_INCORRECT";
                }
                _pgidByDevice[device] = account.Pgid;
                return "SUCC:" + account.Pgid + ",-1";
            }
        case "ResetPassword":
            return _game.FindAccount(form["userName"]) == null ? "FAIL:USER_NOT_EXISTS" : "SUCC:";
        case "QihooAndroidLogin":
            // 360的登录：pgid、上次的服务器、发给这次登录的令牌和360的用户号
            if (device.Length == 0)
            {
                return "FAIL:PARAM_ERROR";
            }
            return "SUCC:" + PgidOf(device) + ",-1," + Guid.NewGuid().ToString("N") + ",360" + PgidOf(device);
        default:
            // RegisterPGID (answered with the pgid alone) and every channel login (pgid and last
            // server): the device's pgid, made on its first call.
            if (device.Length == 0)
            {
                return "FAIL:PARAM_ERROR";
            }
            return "SUCC:" + PgidOf(device) + (name.StartsWith("RegisterPGID") ? "" : ",-1");
        }
    }

    /// <summary>
    /// The files under /res/: VERSION/config.txt (the server list: this server, and status 1 when
    /// open, 0 under maintenance), VERSION/server_notice.txt (the maintenance notice) and
    /// downloadurl.txt (where each platform gets the new version). Null for any other file.
    /// </summary>
    private string AnswerResource(string name)
    {
        if (name == "downloadurl.txt")
        {
            List<string> urls = new List<string>();
            foreach (string platform in Enum.GetNames(typeof(PlatformManager.PlatformTypeDefine)))
            {
                urls.Add("\"" + platform + "\":\"http://127.0.0.1:" + _port + "/res/download/" + platform + "\"");
            }
            return "{\"urls\":[{" + string.Join(",", urls) + "}]}";
        }
        if (name.EndsWith("/config.txt"))
        {
            return "{\"port\":" + _port + ",\"status\":" + (MaintenanceNotice == null ? 1 : 0) + ",\"urlList\":[{\"url\":\"127.0.0.1\"}]}";
        }
        if (name.EndsWith("/server_notice.txt"))
        {
            return MaintenanceNotice;
        }
        return null;
    }

    private long PgidOf(string device)
    {
        long pgid;
        if (!_pgidByDevice.TryGetValue(device, out pgid))
        {
            pgid = _nextPgid++;
            _pgidByDevice[device] = pgid;
        }
        return pgid;
    }
}
