/*
 * Drives a Laohu login on iOS. ShowLoginWindows waits for the network callback, then either
 * accepts the stored Evlevex account or starts the Laohu login wait. The kNdCP handlers, which
 * nothing in this class calls, react to native login, leave-platform and init messages. The login
 * handler records the first uin and logs in through LoginHelper, choosing the jailbreak or regular
 * route by IsJailBreak. Later notifications run CheckChangeAccount, which logs in again on the
 * game side and hands the outcome to OnLePlatformReLoginResult, and native replies arrive as
 * key=value pairs joined by '&'.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformLaohuIOS : PlatformBase
{
    public const int PLATFORM_LOGIN_SUCCESS = 1;
    public const int PLATFORM_LOGIN_FAIL = 2;
    public const int PLATFORM_LOGIN_CANCEL = 3;
    public const int PLATFORM_HIDDEN = 4;
    public const int PLATFORM_LOGOUT = 5;

    public const string PLATFORM_ORDER_SUCCESS = "0";
    public const string PLATFORM_ORDER_FAIL = "1";

    public const string LOGIN_STATUS_UNLOGIN = "0";
    public const string LOGIN_STATUS_LOGIN = "1";
    public const string LOGIN_STATUS_GUEST = "2";

    const int AppIdLaoHu = 0;
    const string AppKeyLaoHu = "YOUR_LAOHU_IOS_APP_KEY";

    bool _isNetStatusOk;

    private bool _hasLogin;
    private string _loginUin;
    public string UserNickName = string.Empty;
    private bool _isWaitForAccountChange;
    private bool _isInitFinished;
    private bool _isWaitForCharge;

    /// <summary>
    /// Static and true unless other code sets it; while true, every login takes the jailbreak route
    /// and ShowLogin never takes the Evlevex shortcut.
    /// </summary>
    public static bool IsJailBreak = true;
    public override void InitPlatform()
    {
        // Login stays blocked until this callback sets _isNetStatusOk, which WaitForNetOkAndLogin
        // rechecks once a second.
        NativeBridges.StartBlockCheckNetworkStatus(OnNetStatusOkCallBack);
    }

    void OnNetStatusOkCallBack(string param)
    {
        _isNetStatusOk = true;
    }

    public override void ShowLoginWindows()
    {
        StartCoroutine(WaitForNetOkAndLogin());
    }

    public override bool CanUseBraleriaAccount()
    {
        return true;
    }

    IEnumerator WaitForNetOkAndLogin()
    {
        while (!_isNetStatusOk)
        {
            yield return new WaitForSeconds(1f);
        }

        ShowLogin();
    }

    void ShowLogin()
    {
            // A non-jailbreak build whose stored login data says the Evlevex account is in use
            // skips the Laohu SDK: it marks the player logged in and loads the ui_loading scene
            // directly.
            if(!IsJailBreak && LoginHelper.UserLoginData.IsUsingEvlevexAccount)
            {
                Debug.Log("use evlevex account, pgid:" + LoginHelper.UserLoginData.Pgid);
                _hasLogin = true;
                Application.LoadLevel("ui_loading");
            }
            else
            {
                ShowLaohuLogin();
            }           
    }

    IEnumerator WaitForInitAndShowLoginWindows()
    {
        // Polls every 0.1 s until kNdCPInitDidFinishNotification sets _isInitFinished.
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void ShowLaohuLogin()
    {
        Debug.Log("ShowLaohuLogin");
        StartCoroutine(WaitForInitAndShowLoginWindows());
    }

    public void ShowLaohuPlatform()
    {
        Debug.Log("ShowLaohuPlatform");
        enterCenter();
        // Refreshes the cached nickname each time the center opens.
        UserNickName = getNickName();
    }

    public void CleanLaohuLoginInfo(bool setUnLogin = false)
    {
        // The uin is always forgotten; setUnLogin true also clears _hasLogin, so the next
        // successful login notification takes the first-login path.
        _loginUin = string.Empty;
        if (setUnLogin)
        {
            _hasLogin = false;
        }
    }

    public override void OnLoginFailed()
    {
    }

    public override void ShowCenterWindows()
    {
        ShowLaohuPlatform();
    }

    public override bool ShowWeibo()
    {
        return false;
    }

    public override bool ShowBBS()
    {
        return false;
    }

    public override bool ShowManageAccount()
    {
        return true;
    }

    public override void EnterBBS()
    {
    }

    public override void EnterFeedback()
    {
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);

        // Reports the pre-purchase step as successful at once; a failure can still arrive later
        // from NCPBuyResultNotification.
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        _isWaitForCharge = true;

        base.SendBuyItemToServer(record, callback);
    }

    public override void OnPause(bool pause)
    {
    }

    void OnLePlatformReLoginResult(bool success, long pgid)
    {
        // Stops the loading animation that CheckChangeAccount started. Success and failure both
        // end with cleared login info and a full ReLogin, and success only adds the state reset
        // and the log.
        LoadManager.Instance.StopLoadingAnim();
        if (success)
        {
            _isWaitForAccountChange = false;
            if (PlatformBase.IsShowDebugLog)
            {
                Debug.Log("Change Account to:" + pgid);
            }
                CleanLaohuLoginInfo(true);
                PlatformManager.Instance.ReLogin();

        }
        else
        {
            if (PlatformBase.IsShowDebugLog)
            {
                Debug.Log("OnLePlatformReLoginResult Failed.");
            }
            CleanLaohuLoginInfo(true);
            PlatformManager.Instance.ReLogin();
        }
    }

    public Dictionary<string, string> GetReturnDicFromNative(string param)
    {
        // Parses "result=1&error=x" into result: 1 and error: x, while null or empty input gives
        // null. A piece without '=' is logged and skipped, "a=1=2" is logged but still stored as
        // a: 1, and a repeated key keeps its last value.
        if (string.IsNullOrEmpty(param))
        {
            return null;
        }
        string[] fields = param.Split('&');
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (string field in fields)
        {
            string[] pairs = field.Split('=');
            if(pairs.Length != 2)
            {
                Debug.LogError("Wrong param:" + field);
                if (pairs.Length < 2)
                {
                    continue;
                }
            }
            dic[pairs[0]] = pairs[1];
        }
        return dic;
    }

    void kNdCPLoginNotification(string param)
    {
        Debug.Log("kNdCPLoginNotification:" + param);
        Dictionary<string, string> dic = GetReturnDicFromNative(param);
        string result = string.Empty;
        // Success requires a result key equal to "1"; any other value or a missing key goes to the
        // failure log.
        if (dic.TryGetValue("result", out result) && result == "1")
        {
            string uin = getPlayerID();
            string session = getSession();
            Debug.LogWarning("login uin:" + uin);

            // After a Laohu login, ShowLogin no longer takes the Evlevex shortcut on later calls.
            LoginHelper.UserLoginData.IsUsingEvlevexAccount = false;
            // On the first login since the flags were cleared, uin and nickname are remembered and
            // PlatformManager receives the result; when already logged in, only a different uin
            // leads to a game-side login.
            if (!_hasLogin)
            {
                _hasLogin = true;
                _loginUin = uin;
                UserNickName = getNickName();
                LoginForLaohu(uin, session, PlatformManager.Instance.LePlatformLoginResult);
            }
            else
            {
                CheckChangeAccount();
            }
        }
        else
        {
            Debug.Log("login failed:" + dic["error"]);
        }

    }

    void CheckChangeAccount()
    {
        string uin = getPlayerID();
        string session = getSession();

        // Only a changed uin acts: it plays the loading animation and logs in again with
        // OnLePlatformReLoginResult as callback, which stops the animation and restarts the
        // session. The same uin does nothing.
        if (_loginUin != uin)
        {
            Debug.Log("Account is changeds from:" + _loginUin + ",to:" + uin);
            //账户发生了更改
            _loginUin = uin;
            UserNickName = getNickName();
            LoadManager.Instance.PlayLoadingAnim();
            LoginForLaohu(uin, session, OnLePlatformReLoginResult);
        }
    }

    void LoginForLaohu(string uni, string sid, LoginHelper.ThirdLoginWithTokenCallback callback)
    {
        // IsJailBreak picks the LoginHelper route; both routes take the same uin, session and
        // callback.
        if(IsJailBreak)
        {
            LoginHelper.Instance.LaohuLoginForIOSJailbreak(uni, sid, callback);
        }
        else
        {
            LoginHelper.Instance.LaohuLoginForIOS(uni, sid, callback);
        }
    }

    void kNdCPLeavePlatformNotification(string param)
    {
        Debug.Log("kNdCPLeavePlatformNotification:" + param);
        string status = getPlayerLoginStatus();
        // A player who was logged in but now has no account is sent to the Laohu login; in every
        // other case the uin is compared for an account switch.
        if (status == LOGIN_STATUS_UNLOGIN && _hasLogin)
        {
            Debug.Log("Account is log off, and no new account is login, should show login");
            ShowLaohuLogin();
        }
        else
        {
            CheckChangeAccount();
        }
    }

    void NCPBuyResultNotification(string param)
    {
        Debug.Log("NCPBuyResultNotification:" + param);
        // Only the exact string "0" counts as success; any other text, including null or empty,
        // fails both callbacks, which are then cleared so a repeated notification invokes nothing.
        if (param == PLATFORM_ORDER_SUCCESS)
        {
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
            }
        }
        else
        {
            Debug.Log("payment failed");
            if (TryToBuyItemCallback != null)
            {
                TryToBuyItemCallback(false);
            }
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(false);
            }
        }
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    void kNdCPSessionInvalidNotification(string param)
    {
        Debug.Log("kNdCPSessionInvalidNotification:" + param);
    }

    void kNdCPInitDidFinishNotification(string param)
    {
        Debug.Log("kNdCPInitDidFinishNotification:" + param);

        _isInitFinished = true;
    }

    //SDK更新回调
    void appVersionUpdateDidFinish(string param)
    {
        Debug.Log("appVersionUpdateDidFinish:" + param);
    }

    //补单回调
    void searchPayResultInfoDidFinish(string param)
    {
        Debug.Log("searchPayResultInfoDidFinish:" + param);
    }
#region Entry
    public static void payForCoin(string cooOrderSerial, int needPayCoins, string payDescription)
    {
    }

    public static string getPlayerLoginStatus()
    {
        return LOGIN_STATUS_LOGIN;
    }

    public static void enterCenter()
    {
    }

    public static string getPlayerID()
    {
        return string.Empty;
    }

    public static string getNickName()
    {
        return string.Empty;
    }

    public static string getSession()
    {
        return string.Empty;
    }
#endregion
}
