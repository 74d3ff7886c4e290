/*
 * Sends account requests to the platform server as Unity coroutines and turns each text reply into
 * a result object. Each request method fills a WWWForm with the game id, its own credential fields
 * and a sign from PlatformConfig.GetSign over those values, posts it to a PlatformConfig URL and
 * yields on the WWW until the reply arrives. A nested result class then reads the reply: "SUCC:"
 * precedes comma-separated values, "FAIL:" precedes a reason, and a WWW error means network
 * failure. The parsed result goes to the OnPlatformResult callback, so a method has to be driven
 * as a coroutine, for example with StartCoroutine, before anything happens.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LePlatform
{
    /// <summary>
    /// Receives the parsed reply as the interface type; the receiver casts it to the concrete class
    /// the request built (for example RegisterForPgidResult after RegisterPGID) to read fields such
    /// as PGID or LastServer.
    /// </summary>
    public delegate void OnPlatformResult(IPlatformResult result);

    public LePlatform()
	{
	}

    /// <summary>
    /// 为玩家分配一个PGID
    /// </summary>
    public IEnumerator RegisterPGID(string deviceToken,OnPlatformResult onResult, string platformURL = "")
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        // The sign covers only deviceToken between the game id and game key; the sign form field
        // below calls GetSign again with the same input, so it carries the same string as this
        // local.
        string sign = PlatformConfig.GetSign(deviceToken);
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken));
        // A null or empty platformURL falls back to PlatformConfig.URLRegisterPGID, which is
        // rebuilt from the current server configuration on this read.
        string url = string.IsNullOrEmpty(platformURL) ? PlatformConfig.URLRegisterPGID : platformURL;
        WWW httpd = new WWW(url, form);
        Debug.LogWarning("RegisterPGID:" + deviceToken + ", from address:" + url + ",sign:" + sign);
        // Suspends the coroutine until the WWW finishes, whether it succeeds or fails; code after
        // this line only runs once http.error and http.text are available.
        yield return httpd;

        // The reply is expected as "SUCC:" plus a single number, for example "SUCC:12345" gives
        // PGID 12345; anything else leaves PGID at -1 and sets an error code.
        RegisterForPgidResult info = new RegisterForPgidResult();
        info.ParseResult(httpd);
        // The callback is optional here, so the request can be fired only for its side effect on
        // the server.
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// 用户密码登陆
    /// </summary>
    public IEnumerator UserPasswordLogin(string deviceToken, string user, string pwd, int platformType, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("userName", user);
        form.AddField("password", pwd);
        form.AddField("platform", platformType);
        // The sign arguments follow the field order deviceToken, user, pwd, platformType;
        // platformType is appended as decimal text, so 2 contributes "2" to the hashed string, the
        // same text the form field sends.
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, user, pwd, platformType));

        WWW httpd = new WWW(PlatformConfig.URLUserPasswordLogin, form);
        Debug.LogWarning("UserPasswordLogin:" + deviceToken +", from address:" + PlatformConfig.URLUserPasswordLogin + ",use:" + user);
        yield return httpd;

        // LoginToLePlatformResult maps the FAIL reasons USER_NOT_EXISTS, PASSWORD_INCORRECT and
        // PLATFORM_NOT_MATCH to their own error codes, so the caller can tell a wrong password
        // from a missing account.
        LoginToLePlatformResult info = new LoginToLePlatformResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// Logs in with the device token alone against URLMMAndroid; the reply is read by
    /// LoginToThirdPlatformResult, which turns any "FAIL:" reply into
    /// BINDED_ACCOUNT_PLATFORM_NOT_DEFINE whatever its reason text.
    /// </summary>
    public IEnumerator MMPlatformLoginByToken(string deviceToken, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken));

        WWW httpd = new WWW(PlatformConfig.URLMMAndroid, form);
        Debug.LogWarning("MMPlatformLoginByToken:" + deviceToken + ", from address:" + PlatformConfig.URLMMAndroid);
        yield return httpd;

        LoginToThirdPlatformResult info = new LoginToThirdPlatformResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// The third-party token is sent under the field name ppTokenKey and signed after deviceToken,
    /// so the sign changes whenever either value does.
    /// </summary>
    public IEnumerator PPPlatformLoginByToken(string deviceToken, string token, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("ppTokenKey", token);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, token));

        WWW httpd = new WWW(PlatformConfig.URLPPLogin, form);
        Debug.Log("PPPlatformLoginByToken:" + deviceToken +",token:" + token);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// Sends the uin and sessionId pair, signed in that order after deviceToken; the method below
    /// sends the same fields and sign and differs only in its target URL.
    /// </summary>
    public IEnumerator NineOnePlatformLoginByToken(string deviceToken, string loginUin, string sessionId, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("uin", loginUin);
        form.AddField("sessionId", sessionId);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, sessionId));

        WWW httpd = new WWW(PlatformConfig.URLNineOneLogin, form);
        Debug.Log("LogWarning:" + deviceToken + ",loginUin:" + loginUin);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// Same form and sign as the method above, posted to URLNineTBT instead.
    /// </summary>
    public IEnumerator TBTPlatformLoginByToken(string deviceToken, string loginUin, string sessionId, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("uin", loginUin);
        form.AddField("sessionId", sessionId);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, sessionId));

        WWW httpd = new WWW(PlatformConfig.URLNineTBT, form);
        Debug.Log("LogWarning:" + deviceToken + ",loginUin:" + loginUin);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// Sends userId and token, signed as deviceToken, loginUin, token; the following LaoHu variants
    /// keep this layout and change the URL, and one adds a firstPlayer flag.
    /// </summary>
    public IEnumerator LaoHuPlatformLoginByToken(string deviceToken, string loginUin, string token, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("userId", loginUin);
        form.AddField("token", token);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, token));

        WWW httpd = new WWW(PlatformConfig.URLLaoHu, form);
        Debug.Log("LaoHuPlatformLoginByToken:" + deviceToken + ",userId:" + loginUin + ",to url:" + PlatformConfig.URLLaoHu);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// The callback is invoked directly after parsing here, so onResult must be supplied.
    /// </summary>
    public IEnumerator LaoHuFSKPlatformLoginByToken(string deviceToken, string loginUin, string token, bool first, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        // The flag is sent as 1 or 0 and the same int goes into the sign, so the hashed string
        // ends its argument part with "1" or "0".
        int firstInt = first ? 1 : 0;
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("userId", loginUin);
        form.AddField("token", token);
        form.AddField("firstPlayer", firstInt);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, token, firstInt));

        WWW httpd = new WWW(PlatformConfig.URLLaoHuFSK, form);
        Debug.Log("LaoHuPlatformLoginByToken:" + deviceToken + ",userId:" + loginUin + ",to url:" + PlatformConfig.URLLaoHuFSK);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// Same fields and sign as LaoHuPlatformLoginByToken, posted to URLLaohuIOS.
    /// </summary>
    public IEnumerator LaohuIOSPlatformLoginByToken(string deviceToken, string loginUin, string token, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("userId", loginUin);
        form.AddField("token", token);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, token));

        WWW httpd = new WWW(PlatformConfig.URLLaohuIOS, form);
        Debug.Log("LaoHuPlatformLoginByToken:" + deviceToken + ",userId:" + loginUin + ",to url:" + PlatformConfig.URLLaohuIOS);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// Same fields and sign again, posted to URLLaohuIOSJailbreak.
    /// </summary>
    public IEnumerator LaohuIOSJailbreakPlatformLoginByToken(string deviceToken, string loginUin, string token, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("userId", loginUin);
        form.AddField("token", token);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, loginUin, token));

        WWW httpd = new WWW(PlatformConfig.URLLaohuIOSJailbreak, form);
        Debug.Log("LaoHuPlatformLoginByToken:" + deviceToken + ",userId:" + loginUin + ",to url:" + PlatformConfig.URLLaohuIOSJailbreak);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }
    /// <summary>
    /// Sends a single authorizationCode; its result type also reads an access token and a user id
    /// from the reply, so callers needing those must cast to Qihu360LoginByTokenResult.
    /// </summary>
    public IEnumerator Qihu360PlatformLoginByToken(string deviceToken, string authCode, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("authorizationCode", authCode);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, authCode));

        WWW httpd = new WWW(PlatformConfig.URLQihu360, form);
        Debug.Log("LaoHuPlatformLoginByToken:" + deviceToken + ",authCode:" + authCode + ",to url:" + PlatformConfig.URLQihu360);
        yield return httpd;

        Qihu360LoginByTokenResult info = new Qihu360LoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// The session id travels under the field name "session" while the sign uses deviceToken, uid,
    /// sessionId in that order.
    /// </summary>
    public IEnumerator XiaoMiPlatformLoginByToken(string deviceToken, string uid, string sessionId, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("uid", uid);
        form.AddField("session", sessionId);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken,uid, sessionId));

        WWW httpd = new WWW(PlatformConfig.URLXiaoMi, form);
        Debug.Log("XiaoMiPlatformLoginByToken:" + deviceToken + ",userId:" + uid + "session:" + sessionId + ",to url:" + PlatformConfig.URLXiaoMi);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// The key and secret are sent as accessToken and accessSecret and both enter the sign after
    /// deviceToken.
    /// </summary>
    public IEnumerator OppoPlatformLoginByToken(string deviceToken, string key, string secret, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("accessToken", key);
        form.AddField("accessSecret", secret);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, key, secret));

        WWW httpd = new WWW(PlatformConfig.URLOppo, form);
        Debug.Log("OppoPlatformLoginByToken:" + deviceToken  + ",key:" + key + ",to url:" + PlatformConfig.URLOppo);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// Sends openId and token, signed in that order after deviceToken.
    /// </summary>
    public IEnumerator QQAndroidPlatformLoginByToken(string deviceToken, string openId, string token, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("deviceToken", deviceToken);
        form.AddField("openId", openId);
        form.AddField("token", token);
        form.AddField("sign", PlatformConfig.GetSign(deviceToken, openId, token));

        WWW httpd = new WWW(PlatformConfig.URLQQAndroid, form);
        Debug.Log("QQAndroidPlatformLoginByToken:" + deviceToken + ",openId:" + openId + "token:" + token + ",to url:" + PlatformConfig.URLQQAndroid);
        yield return httpd;

        ThirdPlatformLoginByTokenResult info = new ThirdPlatformLoginByTokenResult();
        info.ParseResult(httpd);
        onResult(info);
    }

    /// <summary>
    /// Unlike the login methods this sends no deviceToken; the sign covers only email and lan, and
    /// the email goes in the userName field.
    /// </summary>
    public IEnumerator ForgetAndFoundPassword(string email, string lan, OnPlatformResult onResult)
    {
        WWWForm form = new WWWForm();
        string id = PlatformConfig.GetGameId();
        form.AddField("gameId", id);
        form.AddField("userName", email);
        form.AddField("langType", lan);
        form.AddField("sign", PlatformConfig.GetSign(email, lan));

        WWW httpd = new WWW(PlatformConfig.URLResetPWD, form);
        Debug.Log("ForgetAndFoundPassword:" + email + ",lan:" + lan);
        yield return httpd;

        ForgetAndFoundPasswordResult info = new ForgetAndFoundPasswordResult();
        info.ParseResult(httpd);
        if (onResult != null)
        {
            onResult(info);
        }
    }

    /// <summary>
    /// 查询登陆历史
    /// </summary>
    public class QueryLoginResult : IPlatformResult
    {
        /// <summary>
        /// Never assigned on success, so a successful parse leaves the zero value of
        /// EnumPlatformError; the error branches are the only places it changes.
        /// </summary>
        private EnumPlatformError _error;
        /// <summary>
        /// 是否是在新的设备上进行登陆
        /// </summary>
        public bool IsNewDevice;
        /// <summary>
        /// 是否有绑定了的账号，可以覆盖到新设备上
        /// </summary>
        public bool HasBindedAccountToRestore;
        /// <summary>
        /// 是否有未绑定的账号，可以覆盖到新设备上
        /// </summary>
        public bool HasUnBindAccount;
        /// <summary>
        /// 如果没有绑定账号，但是本机有未绑定账号，找到的上一次账号的id
        /// </summary>
        public long UnbindPGID = -1;
        /// <summary>
        /// Starts at -1 and only changes on a SUCC reply; a field that fails int.TryParse is
        /// written as 0, not left at -1.
        /// </summary>
        public int UnbindLastServer = -1;
        public QueryLoginResult()
        { }
        public void ParseResult(WWW http)
        {
            if(string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                // Expects five fields, for example "SUCC:false,true,false,123,4" gives IsNewDevice
                // true, HasBindedAccountToRestore true, HasUnBindAccount false, UnbindPGID 123 and
                // UnbindLastServer 4; fewer fields make the indexing throw
                // IndexOutOfRangeException.
                if(context.StartsWith("SUCC:"))
                {
                    // Five is the length of the "SUCC:" prefix, so the remaining text starts at
                    // the first value.
                    context = context.Substring(5);//邪恶的硬编码
                    string[] strs = context.Split(',');
                    // IsNewDevice is true exactly when the first field is the literal text
                    // "false"; the comparison is case-sensitive, so "False" or any other text
                    // gives false, as it does for the two flags below with "true".
                    IsNewDevice = strs[0].Equals("false");
                    HasBindedAccountToRestore = strs[1].Equals("true");
                    HasUnBindAccount = strs[2].Equals("true");
                    // TryParse writes 0 on failure, replacing the -1 initial value, so a
                    // non-numeric field reads as id 0.
                    long.TryParse(strs[3], out UnbindPGID);
                    int.TryParse(strs[4], out UnbindLastServer);
                }
                else
                {
                    // 连接到服务器，但逻辑处理失败
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                }

            }
            else
            {
                //超时
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }
    /// <summary>
    /// 获取sdk分配的PGID
    /// </summary>
    public class RegisterForPgidResult : IPlatformResult
    {
        /// <summary>
        /// Stays at the enum's zero value on success; PLATFORM_INTERNAL_ERROR or NETWORK_FAILED
        /// otherwise.
        /// </summary>
        private EnumPlatformError _error;
        public long PGID = -1;
        public RegisterForPgidResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                // The body after "SUCC:" is parsed as one number with no comma split, so
                // "SUCC:12345" gives 12345 while "SUCC:12345,7" fails TryParse and sets PGID to 0.
                if (context.StartsWith("SUCC:"))
                {
                    context = context.Substring(5);
                    DebugLog.LogWarning(context);
                    long.TryParse(context, out PGID);
                }
                else
                {
                    Debug.Log("RegisterForPgidResult failed");
                    // Any reply without the SUCC prefix, including a FAIL reply, ends here with
                    // PGID still -1.
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                }
            }
            else
            {
                Debug.Log("RegisterForPgidResult timeout");
                // A non-empty http.error, from a timeout or an HTTP failure, is reported as
                // NETWORK_FAILED and the body is not examined.
                _error = EnumPlatformError.NETWORK_FAILED;
                //超时
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }
    /// <summary>
    /// 获取用户名和密码
    /// </summary>
    public class LoginToLePlatformResult : IPlatformResult
    {
        /// <summary>
        /// Zero value on success; otherwise set from the reply as described in ParseResult.
        /// </summary>
        private EnumPlatformError _error;
        public long PGID = -1;
        public int LastServer = -1;
        public LoginToLePlatformResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                DebugLog.Log(context);
                if (context.StartsWith("SUCC:"))
                {
                    context = context.Substring(5);//邪恶的硬编码
                    // Expects "SUCC:<pgid>,<server>", for example "SUCC:12345,7" gives PGID 12345
                    // and LastServer 7; a reply without a comma makes strs[1] throw
                    // IndexOutOfRangeException.
                    string[] strs = context.Split(',');
                    long.TryParse(strs[0], out PGID);
                    int.TryParse(strs[1], out LastServer);
                }
                else
                {
                    Debug.Log("LoginToLePlatformResult failed");
                    // Set before the FAIL check so that a reply with neither prefix, or a FAIL
                    // reason not listed below, ends as PLATFORM_INTERNAL_ERROR.
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;

                    if (context.StartsWith("FAIL:"))
                    {
                        context = context.Substring(5);
                        // Exact, case-sensitive match against the text after "FAIL:", so
                        // "FAIL:USER_NOT_EXISTS" maps to ACCOUNT_NOT_EXISTS but a reason with
                        // trailing spaces or extra text stays PLATFORM_INTERNAL_ERROR.
                        if (context.Equals("USER_NOT_EXISTS"))
                        {
                            _error = EnumPlatformError.ACCOUNT_NOT_EXISTS;
                        }
                        else if (context.Equals("PASSWORD_INCORRECT"))
                        {
                            _error = EnumPlatformError.PASSWORD_WRONG;
                        }
                        else if (context.Equals("PLATFORM_NOT_MATCH"))
                        {
                            _error = EnumPlatformError.BINDED_ACCOUNT_NOT_LOGIN_PLATFORM;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("LoginToLePlatformResult timeout");
                //超时
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }
    public class LoginToThirdPlatformResult : IPlatformResult
    {
        /// <summary>
        /// Zero value on success; a FAIL reply of any text becomes
        /// BINDED_ACCOUNT_PLATFORM_NOT_DEFINE.
        /// </summary>
        private EnumPlatformError _error;
        public long PGID = -1;
        public int LastServer = -1;
        public LoginToThirdPlatformResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                if (context.StartsWith("SUCC:"))
                {
                    context = context.Substring(5);//邪恶的硬编码
                    // Same "SUCC:<pgid>,<server>" layout as the password login, needing at least
                    // two comma-separated fields.
                    string[] strs = context.Split(',');
                    long.TryParse(strs[0], out PGID);
                    int.TryParse(strs[1], out LastServer);
                }
                else
                {
                    Debug.Log("LoginToThirdPlatformResult failed");
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                    // The reason after "FAIL:" is not inspected; every FAIL reply maps to the same
                    // code, while a reply with neither prefix stays PLATFORM_INTERNAL_ERROR.
                    if (context.StartsWith("FAIL:"))
                    {
                        _error = EnumPlatformError.BINDED_ACCOUNT_PLATFORM_NOT_DEFINE;
                    }
                }

            }
            else
            {
                Debug.Log("LoginToThirdPlatformResult timeout");
                //超时
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }

    public class ThirdPlatformLoginByTokenResult : IPlatformResult
    {
        /// <summary>
        /// Zero value on success; both a FAIL reply and an unrecognised reply end as
        /// PLATFORM_INTERNAL_ERROR, so callers cannot tell them apart from this code.
        /// </summary>
        private EnumPlatformError _error;
        public int PPError;
        public long PGID = -1;
        public int LastServer = -1;
        public ThirdPlatformLoginByTokenResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                Debug.Log("ThirdPlatformLoginByTokenResult :" + context);
                if (context.StartsWith("SUCC:"))
                {
                    context = context.Substring(5);//邪恶的硬编码
                    // Same "SUCC:<pgid>,<server>" layout, for example "SUCC:900,3" gives PGID 900
                    // and LastServer 3.
                    string[] strs = context.Split(',');
                    long.TryParse(strs[0], out PGID);
                    int.TryParse(strs[1], out LastServer);
                }
                else
                {
                    Debug.Log("ThirdPlatformLoginByTokenResult failed");
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                    if (context.StartsWith("FAIL:"))
                    {
                        _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                        context = context.Substring(5);
                    }
                }

            }
            else
            {
                // On a network failure both the error and any body text are logged, which is the
                // only place this class writes http.text on failure.
                Debug.Log("ThirdPlatformLoginByTokenResult error:" + http.error + ",context:" + http.text);

                //超时
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }

    public class Qihu360LoginByTokenResult : IPlatformResult
    {
        /// <summary>
        /// Zero value on success; the failure mapping matches ThirdPlatformLoginByTokenResult.
        /// </summary>
        private EnumPlatformError _error;
        public int PPError;
        public long PGID = -1;
        public int LastServer = -1;
        public string AccessToken;
        public string QihuUserId;
        public Qihu360LoginByTokenResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                Debug.Log("ThirdPlatformLoginByTokenResult :" + context);
                if (context.StartsWith("SUCC:"))
                {
                    context = context.Substring(5);//邪恶的硬编码
                    // Expects four fields, for example "SUCC:12345,7,abc,42" gives PGID 12345,
                    // LastServer 7, AccessToken "abc" and QihuUserId "42"; a reply with fewer than
                    // four fields throws IndexOutOfRangeException at the indexing below.
                    string[] strs = context.Split(',');
                    DebugLog.Assert(strs.Length == 4);
                    long.TryParse(strs[0], out PGID);
                    int.TryParse(strs[1], out LastServer);
                    // The last two fields are kept as raw strings with no parsing, so a value
                    // containing a comma would be split across fields.
                    AccessToken = strs[2];
                    QihuUserId = strs[3];
                }
                else
                {
                    Debug.Log("ThirdPlatformLoginByTokenResult failed");
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                    if (context.StartsWith("FAIL:"))
                    {
                        _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                        context = context.Substring(5);
                    }
                }

            }
            else
            {
                Debug.Log("ThirdPlatformLoginByTokenResult timeout");

                //超时
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }

        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }

    public class ForgetAndFoundPasswordResult : IPlatformResult
    {
        /// <summary>
        /// Reasons specific to the password reset reply, kept apart from EnumPlatformError in the
        /// ErrorCode field.
        /// </summary>
        public enum ErrorCodeEnum
        {
            NOERROR = 0,
            NOT_COOLDOWN,
            LANG_NOT_EXISTS,
            USER_NOT_EXISTS,
            UNKNOWN
        }

        private EnumPlatformError _error;
        /// <summary>
        /// Stays NOERROR on success, on a network failure and on a reply with neither prefix, so
        /// GetErrorCode has to be checked before trusting this field.
        /// </summary>
        public ErrorCodeEnum ErrorCode = ErrorCodeEnum.NOERROR;
        public ForgetAndFoundPasswordResult()
        { }
        public void ParseResult(WWW http)
        {
            if (string.IsNullOrEmpty(http.error))
            {
                string context = http.text;
                Debug.Log("ForgetAndFoundPasswordResult :" + context);
                if (context.StartsWith("SUCC:"))
                {
                    ErrorCode = ErrorCodeEnum.NOERROR;
                }
                else
                {
                    Debug.Log("ForgetAndFoundPasswordResult failed");
                    _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                    // ErrorCode starts at UNKNOWN and is narrowed by substring checks in order, so
                    // "FAIL:NOT_COOLDOWN" gives NOT_COOLDOWN and a reason containing both
                    // NOT_COOLDOWN and USER_NOT_EXISTS also gives NOT_COOLDOWN; Contains allows
                    // extra text around the reason, unlike the exact match in
                    // LoginToLePlatformResult.
                    if (context.StartsWith("FAIL:"))
                    {
                        _error = EnumPlatformError.PLATFORM_INTERNAL_ERROR;
                        context = context.Substring(5);
                        ErrorCode = ErrorCodeEnum.UNKNOWN;
                        if (context.Contains("NOT_COOLDOWN"))
                        {
                            ErrorCode = ErrorCodeEnum.NOT_COOLDOWN;
                        }
                        else if (context.Contains("LANG_NOT_EXISTS"))
                        {
                            ErrorCode = ErrorCodeEnum.LANG_NOT_EXISTS;
                        }
                        else if (context.Contains("USER_NOT_EXISTS"))
                        {
                            ErrorCode = ErrorCodeEnum.USER_NOT_EXISTS;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("ThirdPlatformLoginByTokenResult timeout");
                _error = EnumPlatformError.NETWORK_FAILED;
            }
        }
        public EnumPlatformError GetErrorCode()
        {
            return _error;
        }
    }
}
