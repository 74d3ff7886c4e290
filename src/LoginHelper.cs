/*
 * Sends account requests to LePlatform through one persistent LoginHelper object and turns the
 * results into stored account data and caller callbacks. Each public request method saves the
 * caller's delegate in a single field and starts a LePlatform coroutine on this object, passing
 * the device token and a private result handler. That handler casts the result, may log it or
 * store the pgid through StoreAccountInfo, and then invokes and clears the delegate.
 * StoreAccountInfo writes the same account both to UserLoginData and to the LocalDataMap record
 * kept by RMS. The device token is read from PlayerPrefs or created once and saved, and the static
 * checks validate email and password input.
 */
using UnityEngine;

public class LoginHelper : MonoBehaviour
{
    const bool EnableLog = true;
    /// <summary>
    /// A saved token is only read back when DEVICE_TOKEN_VERSION_KEY holds
    /// CURRENT_DEVICE_TOKEN_VERSION; any other stored version makes DeviceToken create and save a
    /// new token.
    /// </summary>
    const string DEVICE_TOKEN_VERSION_KEY = "AndroidSystemDeviceTokenVersion";
    const string DEVICE_TOKEN_KEY = "SystemDeviceToken";
    const int CURRENT_DEVICE_TOKEN_VERSION = 1;
    const int CURRENT_BIND_DATA_VERSION = 1;
    const string CURRENT_BIND_VERSION_KEY = "DeviceBindDataVersion";
    const string CURRENT_BIND_PGID_KEY = "DeviceBindDataPGID";
    const string CURRENT_BIND_NAME_KEY = "DeviceBindDataNAME";
    const string CURRENT_BIND_STATUS_KEY = "DeviceBindDataBindStatus";

    /// <summary>
    /// When set, DeviceToken returns a newly built fake token on every read without saving it, and
    /// OnRegisterPGIDResult also logs the new pgid in to the game server directly.
    /// </summary>
    public static bool IsFakeBuilding = false;
    /// <summary>
    /// Set lazily by Instance; s_object holds the GameObject that carries it.
    /// </summary>
    private static LoginHelper instance = null;
    private static GameObject s_object = null;

    private string _loginUserMail;
    private static UserLoginData _userLoginData;

    /// <summary>
    /// Each request kind has one callback slot. Starting a second request of the same kind before
    /// the first answers replaces the slot, so only the later caller is told. Each handler clears
    /// its slot after invoking it.
    /// </summary>
    OnResultDelegate _registerPgidCallback;
    /// <summary>
    /// The last login-history query result, kept after OnQueryLoginHistoryResult has handled it.
    /// </summary>
    LePlatform.QueryLoginResult lastQueryResult;
    //回填密码时查看结果
    UserPasswordLoginCallback _userpwdLoginCallback;
    ThirdLoginWithTokenCallback _thirdLoginWithTokenCallback;
    QihuLoginWithTokenCallback _qihuLoginWithTokenCallback;
    ForgetAndFoundPasswordCallback _forgetAndFoundPasswordCallbackCallback;

    /// <summary>
    /// Every platform request runs as a coroutine on this component, so stopping its coroutines
    /// abandons pending requests.
    /// </summary>
    LePlatform platform = new LePlatform();
    #region  setting props
    /// <summary>
    /// Inclusive bounds for CheckPassword: a 6 or 18 character password passes, while 5 or 19
    /// fails.
    /// </summary>
    public static int PasswordMinLenght = 6;
    public static int PasswordMaxLenght = 18;
    public static int AccountMaxLenght = 50;
    #endregion

    public static UserLoginData UserLoginData
    {
        get
        {
            // Loaded from disk on first access, so callers always get an instance already filled
            // from saved data.
            if (_userLoginData == null)
            {
                _userLoginData = new UserLoginData();
                _userLoginData.LoadAccountData();
            }
            return _userLoginData;
        }
    }

    public static LoginHelper Instance
    {
        get
        {
            // Created on first access on a GameObject kept across scene loads, so pending
            // coroutines and callbacks survive scene changes.
            if (instance == null)
            {
                var go = new GameObject("_LoginHelper");
                instance = go.AddComponent<LoginHelper>();
                s_object = go;
                GameObject.DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    void OnDestroy()
    {
        Clean();
    }

    /// <summary>
    /// Drops the pending callbacks and stops this object's coroutines, so requests started here are
    /// abandoned rather than answered later.
    /// </summary>
    public void Clean()
    {
        _registerPgidCallback = null;
        _userpwdLoginCallback = null;
        _thirdLoginWithTokenCallback = null;
        _forgetAndFoundPasswordCallbackCallback = null;
        StopAllCoroutines();
    }
    #region tool function
    /// <summary>
    /// True once UserLoginData holds a pgid other than 0 and -1.
    /// </summary>
    public bool HasLocalRecord()
    {
        return UserLoginData.HasSavedData;
    }

    /// <summary>
    /// Negative pgids stop here. A pgid of 0 passes this check, but SetUserData ignores it, so only
    /// the LocalDataMap record takes it. SaveAccountData writes UserLoginData, then the record is
    /// saved through RMS and written to disk.
    /// </summary>
    public void StoreAccountInfo(string accountName, long pgid, bool hasBland)
    {
        if (pgid < 0)
            return;

        UserLoginData.SetUserData(accountName, pgid, hasBland);
        UserLoginData.SaveAccountData();

        //存储帐号信息.
        LocalDataMap RcMap = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);

        LocalDataMap.recordAccount.Pgid = pgid;
        LocalDataMap.recordAccount.AccountName = accountName;
        LocalDataMap.recordAccount.BindStatus = (byte)(hasBland ? 1 : 0);

        RMS.Instance.SaveRecord(RcMap);
        RMS.Instance.SaveToDisk();
    }
    #endregion

    #region Platform
    public delegate void OnResultDelegate(bool success);

    /// <summary>
    /// The URL falls back to URLRegisterPGID for any platform type other than MM, GGMMAndroid and
    /// KuaiYong. The callback later gets a bool from OnRegisterPGIDResult.
    /// </summary>
    public void RegisterNewPlatformAccount(OnResultDelegate callback = null)
    {
        _registerPgidCallback = callback;
        string url = PlatformConfig.URLRegisterPGID;
        if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.MM)
        {
            url = PlatformConfig.URLMMAndroid;
        }
        else if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.GGMMAndroid)
        {
            url = PlatformConfig.URLGGMMAndroid;
        }
        else if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.KuaiYong)
        {
            url = PlatformConfig.URLKuaiYong;
        }
        StartCoroutine(platform.RegisterPGID(DeviceToken, OnRegisterPGIDResult, url));
    }

    /// <summary>
    /// When an unbound account is flagged or UnbindPGID is above 0, that pgid is reused and stored
    /// as unbound. Only otherwise is a new pgid registered, with an empty URL.
    /// </summary>
    void OnQuarryNoBlandProcess(LePlatform.QueryLoginResult loginResult)
    {
        if (loginResult.HasUnBindAccount)
        {
            Debug.Log(" HasUnBindAccount pgid is :" + loginResult.UnbindPGID);
            StoreAccountInfo(LocalDataMap.recordAccount.AccountName, loginResult.UnbindPGID, false);
        }
        else if (loginResult.UnbindPGID > 0)
        {
            Debug.Log("loginResult.UnbindPGID : " + loginResult.UnbindPGID);
            StoreAccountInfo(LocalDataMap.recordAccount.AccountName, loginResult.UnbindPGID, false);
        }
        else
        {
            Debug.Log("regist a new pgid");
            StartCoroutine(platform.RegisterPGID(DeviceToken, OnRegisterPGIDResult, string.Empty));
        }
    }

    /// <summary>
    /// When the query reports a bound account to restore, a new pgid is registered. Otherwise the
    /// unbound data in the result decide what happens.
    /// </summary>
    void OnQueryLoginHistoryResult(IPlatformResult result)
    {
        platConnectLogt(result, "Querylogin platform");

        var loginResult = (LePlatform.QueryLoginResult)result;
        lastQueryResult = loginResult;

        if (!loginResult.HasBindedAccountToRestore)
        {
            OnQuarryNoBlandProcess(lastQueryResult);
        }
        else
        {
            Debug.Log("regist a new pgid");
            StartCoroutine(platform.RegisterPGID(DeviceToken, OnRegisterPGIDResult, string.Empty));
        }
    }

    /// <summary>
    /// Stores the returned pgid as unbound whatever the error code, leaving it to the pgid checks
    /// in StoreAccountInfo and SetUserData. It then tells the caller whether the code was NOERROR.
    /// </summary>
    void OnRegisterPGIDResult(IPlatformResult result)
    {
        platConnectLogt(result, "reigst pgid");

        LePlatform.RegisterForPgidResult const_result = (LePlatform.RegisterForPgidResult)result;
        Debug.Log("regist pgid : " + const_result.PGID);

        StoreAccountInfo(LocalDataMap.recordAccount.AccountName, const_result.PGID, false);

        //Demo测试
        if (IsFakeBuilding)
        {
            var msg = (Message.CgLoginByToken)Message.MessageFactory.NewMessage(Message.MessageType.CG_LOGIN_BY_TOKEN);
            msg.PgId = const_result.PGID.ToString();
            // Random.Range with int arguments excludes the upper bound, so the name is a number
            // from 0 to 999999.
            msg.Name = UnityEngine.Random.Range(0, 1000000).ToString();
            msg.Version = ConfigManager.VersionNumber;
            // Under IsFakeBuilding this reads a fresh fake token, not one saved earlier.
            msg.Token = LoginHelper.Instance.DeviceToken;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }

        if (_registerPgidCallback != null)
        {
            _registerPgidCallback.Invoke(const_result.GetErrorCode() == EnumPlatformError.NOERROR);
        }
        _registerPgidCallback = null;
    }

    public delegate void UserPasswordLoginCallback(EnumPlatformError result,
                                        string email,
                                        long pgid);
    /// <summary>
    /// Remembers the user string so the result handler can hand it back as the email. This login
    /// path does not call StoreAccountInfo.
    /// </summary>
    public void UserPasswordLogin(string user, string pwd,UserPasswordLoginCallback onLoginCallBack)
    {
        Debug.Log(user);
        _loginUserMail = user;
        StartCoroutine(platform.UserPasswordLogin(DeviceToken, user, pwd, 
                                                (int)PlatformManager.GetPlatformDefinedInServer(),
                                                OnUserPasswordLoginResult));
        _userpwdLoginCallback = onLoginCallBack;
    }

    /// <summary>
    /// Passes the raw error code, the remembered user string and the returned PGID to the caller,
    /// on failure as well as on success.
    /// </summary>
    void OnUserPasswordLoginResult(IPlatformResult result)
    {
        platConnectLogt(result, "LoginToLePlatformResult ");
        var const_result = (LePlatform.LoginToLePlatformResult)result;
        if (result.GetErrorCode() != EnumPlatformError.NOERROR)
        {
            Debug.Log("login failed ,pgid: " + const_result.PGID + "  " + result.GetErrorCode());
        }

        if (_userpwdLoginCallback != null)
        {
            _userpwdLoginCallback.Invoke(result.GetErrorCode(), _loginUserMail,const_result.PGID);
        }
        _userpwdLoginCallback = null;
    }

    public delegate void ThirdLoginWithTokenCallback(bool success, long pgid);

    /// <summary>
    /// Shared handler for each third-party token login except Qihu360. Only on NOERROR is the PGID
    /// stored as bound, keeping the recorded account name. The caller gets the success flag and the
    /// PGID either way.
    /// </summary>
    void OnThirdPlatformNormalLoginWithTokenResult(IPlatformResult result)
    {
        LePlatform.ThirdPlatformLoginByTokenResult const_result
            = (LePlatform.ThirdPlatformLoginByTokenResult)result;
        bool success = result.GetErrorCode() == EnumPlatformError.NOERROR;
        if (!success)
        {
            Debug.Log("login failed");
        }
        else
        {
            StoreAccountInfo(LocalDataMap.recordAccount.AccountName, const_result.PGID, true);
        }

        if (_thirdLoginWithTokenCallback != null)
        {
            _thirdLoginWithTokenCallback.Invoke(success, const_result.PGID);
            _thirdLoginWithTokenCallback = null;
        }
    }

    public delegate void QihuLoginWithTokenCallback(bool success, long pgid, string qihuId, string accessToken);

    /// <summary>
    /// Works like the shared handler, but also passes the Qihu user id and access token from the
    /// result.
    /// </summary>
    void OnQihu360LoginWithTokenResult(IPlatformResult result)
    {
        LePlatform.Qihu360LoginByTokenResult const_result
            = (LePlatform.Qihu360LoginByTokenResult)result;
        bool success = result.GetErrorCode() == EnumPlatformError.NOERROR;
        if (!success)
        {
            Debug.Log("login failed");
        }
        else
        {
            StoreAccountInfo(LocalDataMap.recordAccount.AccountName, const_result.PGID, true);
        }

        if (_qihuLoginWithTokenCallback != null)
        {
            _qihuLoginWithTokenCallback.Invoke(success, const_result.PGID, const_result.QihuUserId, const_result.AccessToken);
            _qihuLoginWithTokenCallback = null;
        }
    }

    /// <summary>
    /// This method and the provider logins below all follow one pattern. Each stores the callback
    /// in the shared slot, then starts the matching LePlatform coroutine with the device token and
    /// the provider's credentials. Each ends in OnThirdPlatformNormalLoginWithTokenResult.
    /// </summary>
    public void PPLoginWithToken(string token, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.PPPlatformLoginByToken(DeviceToken,
                                            token,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }

    public void NineOneLogin(string uni, string sid, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.NineOnePlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }

    public void TBTLogin(string uni, string sid, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.TBTPlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }

    public void LaoHuLogin(string uni, string sid, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.LaoHuPlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }

    /// <summary>
    /// The first flag is forwarded unchanged to the platform call.
    /// </summary>
    public void LaoHuFSKLogin(string uni, string sid, bool first, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.LaoHuFSKPlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            first,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }
    public void LaohuLoginForIOS(string uni, string sid, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.LaohuIOSPlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }
    public void LaohuLoginForIOSJailbreak(string uni, string sid, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.LaohuIOSJailbreakPlatformLoginByToken(DeviceToken,
                                            uni,
                                            sid,
                                            OnThirdPlatformNormalLoginWithTokenResult));
    }
    /// <summary>
    /// Uses its own callback slot and handler because this result also carries Qihu ids.
    /// </summary>
    public void Qihu360Login(string authCode, QihuLoginWithTokenCallback callback)
    {
        _qihuLoginWithTokenCallback = callback;
        StartCoroutine(platform.Qihu360PlatformLoginByToken(DeviceToken,
                                            authCode,
                                            OnQihu360LoginWithTokenResult));
    }

    public void XiaoMiLogin(string uid, string sessionId, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.XiaoMiPlatformLoginByToken(DeviceToken,
                                                            uid,
                                                            sessionId,
                                                            OnThirdPlatformNormalLoginWithTokenResult));
    }

    public void OppoLogin(string key, string secret, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.OppoPlatformLoginByToken(DeviceToken,
                                                          key,
                                                          secret,
                                                          OnThirdPlatformNormalLoginWithTokenResult));
    }

    public void QQAndroidLogin(string id, string token, ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.QQAndroidPlatformLoginByToken(DeviceToken,
                                                          id,
                                                          token,
                                                          OnThirdPlatformNormalLoginWithTokenResult));
    }

    /// <summary>
    /// Sends only the device token, with no provider credentials.
    /// </summary>
    public void MMAndroidLogin(ThirdLoginWithTokenCallback callback)
    {
        _thirdLoginWithTokenCallback = callback;
        StartCoroutine(platform.MMPlatformLoginByToken(DeviceToken,
                                                        OnThirdPlatformNormalLoginWithTokenResult));
    }

    public delegate void ForgetAndFoundPasswordCallback(LePlatform.ForgetAndFoundPasswordResult.ErrorCodeEnum errorCode);
    /// <summary>
    /// Asks the platform to handle a forgotten password for the email, in language lan. The
    /// callback receives the result's own ErrorCode enum, not EnumPlatformError.
    /// </summary>
    public void ForgetAndFoundPasswor(string email,string lan,ForgetAndFoundPasswordCallback callback)
    {
        StartCoroutine(platform.ForgetAndFoundPassword(email,lan,OnForgetAndFoundPasswordnResult));
        _forgetAndFoundPasswordCallbackCallback = callback;
    }

    void OnForgetAndFoundPasswordnResult(IPlatformResult result)
    {
        LePlatform.ForgetAndFoundPasswordResult const_result = (LePlatform.ForgetAndFoundPasswordResult)result;
        if (result.GetErrorCode() != EnumPlatformError.NOERROR)
        {
            Debug.Log("OnUserPasswordLoginResult failed, error:" + const_result.ErrorCode);
        }

        if (_forgetAndFoundPasswordCallbackCallback != null)
        {
            _forgetAndFoundPasswordCallbackCallback.Invoke(const_result.ErrorCode);
        }
        _forgetAndFoundPasswordCallbackCallback = null;
    }
    
    /// <summary>
    /// Logs one line per platform result: the error code on failure, NOERROR on success.
    /// </summary>
    void platConnectLogt(IPlatformResult result, string oper)
    {
        if (result.GetErrorCode() != EnumPlatformError.NOERROR)
        {
            Debug.Log(oper + "  fail " + result.GetErrorCode());
        }
        else
        {
            Debug.Log(oper + "  Is " + EnumPlatformError.NOERROR);
        }
    }
    #endregion
    #region DeviceToken
    /// <summary>
    /// The version is written with the token so that GetSavedDeviceTokenFromDisk accepts the token
    /// later.
    /// </summary>
    private void SaveDeviceTokenToDisk(string token)
    {
        PlayerPrefs.SetString(DEVICE_TOKEN_KEY, token);
        PlayerPrefs.SetInt(DEVICE_TOKEN_VERSION_KEY, CURRENT_DEVICE_TOKEN_VERSION);
    }

    private string GetSavedDeviceTokenFromDisk()
    {

        // A missing or different version counts as no saved token. For example, a stored version
        // of 0 returns empty and forces a new token.
        if (!PlayerPrefs.HasKey(DEVICE_TOKEN_VERSION_KEY)
    || PlayerPrefs.GetInt(DEVICE_TOKEN_VERSION_KEY) != CURRENT_DEVICE_TOKEN_VERSION)
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(DEVICE_TOKEN_KEY);
    }
    /// <summary>
    /// Tries the sources in order: a fake build, then the saved token, then a JPush device token on
    /// Android outside the MM platform, and otherwise a fake token. A new token is saved, set as
    /// the JPush alias on Android, and followed by StoreAccountInfo rewriting the current
    /// LocalDataMap account values. Later reads return the saved token.
    /// </summary>
    public string DeviceToken
    {
        get
        {
            if (IsFakeBuilding)
            {
                return CreateFakeToken();
            }
            var token = GetSavedDeviceTokenFromDisk();
            if (string.IsNullOrEmpty(token))
            {
                Debug.Log("Empty device token;");
                if (Application.platform == RuntimePlatform.Android && PlatformManager.CurrentPlatform != PlatformManager.PlatformTypeDefine.MM)
                {
                    var systemToken = JPushForUnity.GetDeviceToken();
                    if (string.IsNullOrEmpty(systemToken))
                    {
                        Debug.LogWarning("CAN'T READ TOKEN!");
                        // The fake fallback is saved like a real token, so this device keeps it on
                        // later reads.
                        systemToken = CreateFakeToken();
                    }

                    JPushForUnity.SetAlias(systemToken);
                    SaveDeviceTokenToDisk(systemToken);
                    StoreAccountInfo(LocalDataMap.recordAccount.AccountName, LocalDataMap.recordAccount.Pgid, LocalDataMap.recordAccount.BindStatus != 0);
                    PlayerPrefs.SetInt(DEVICE_TOKEN_VERSION_KEY, CURRENT_DEVICE_TOKEN_VERSION);
                    return systemToken;
                }
                else
                {
                    //如果是PC，创建假的Token
                    string fakeToken = CreateFakeToken();
                    SaveDeviceTokenToDisk(fakeToken);
                    StoreAccountInfo(LocalDataMap.recordAccount.AccountName, LocalDataMap.recordAccount.Pgid, LocalDataMap.recordAccount.BindStatus != 0);
                    PlayerPrefs.SetInt(DEVICE_TOKEN_VERSION_KEY, CURRENT_DEVICE_TOKEN_VERSION);
                    Debug.Log("Not Android Player, We create fake token..." + fakeToken);
                    return fakeToken;
                }
            }
            else
            {
                Debug.Log("find saved token!" + token);
                return token;
            }
        }
    }

    /// <summary>
    /// The prefix is FAKEIOS on iPhone, FAKEANDROID on Android and FAKEPC elsewhere, followed by
    /// the number returned by TimerManager.GetSecondFromTodayDateTime.
    /// </summary>
    private static string CreateFakeToken()
    {
        string prefix = "FAKEPC";

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                prefix = "FAKEIOS";
                break;
            case RuntimePlatform.Android:
                prefix = "FAKEANDROID";
                break;
        }
        Debug.Log("create fake token");
        return prefix + TimerManager.GetSecondFromTodayDateTime();
    }
    #endregion

    public static bool CheckEmail(string s)
    {
        return UtilityEx.CheckEmailFormat(s);
    }
    /// <summary>
    /// Null or empty input fails too. On failure a red length-error text is shown before returning
    /// false.
    /// </summary>
    public static bool CheckPassword(string s)
    {
        if (string.IsNullOrEmpty(s) || s.Length > PasswordMaxLenght || s.Length < PasswordMinLenght)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect"
                , Localization.instance.Get("ACCOUNT_PASSWORD_LENGTH_INCORRECT")
                , LeTextAnimatorManager.Red, false, 0);
            return false;
        }
        return true;
    }
    //验证密码输入一致性
    public static bool VerifyPassword(string s, string _preS)
    {
        // s.Equals is only reached after CheckPassword has ruled out a null s; a null _preS then
        // compares unequal. A too-short password shows the length error and then this mismatch
        // error as well.
        if (!CheckPassword(s) || !s.Equals(_preS))
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect"
                , Localization.instance.Get("ACCOUNT_PASSWORD_NOT_SAME")
                , LeTextAnimatorManager.Red, false, 0);
            return false;
        }
        return true;
    }
}
