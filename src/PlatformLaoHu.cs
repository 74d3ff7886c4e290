/*
 * Connects the game to an Android platform SDK through the current Unity activity. Static wrappers
 * call Java methods by name, and the N-prefixed handlers, which nothing in this class calls,
 * receive the SDK's string results. Login waits for the init handler to set _isInitFinished and
 * then shows the SDK login. The login handler records the first uin, hands uin and session to
 * LoginHelper, and treats a later different uin as an account switch. Purchases go from
 * SendBuyItemToServer to a native pay call, and the buy-result or leave-platform handler then
 * fires and clears the base class callbacks, with _hasLogin, _loginUin and _isWaitForCharge
 * carrying state between these steps.
 */
using UnityEngine;
using System.Collections;
using AutoGenerate.Data;

public class PlatformLaoHu : PlatformBase
{
    public const int PLATFORM_LOGIN_SUCCESS = 1;
    public const int PLATFORM_LOGIN_FAIL = 2;
    public const int PLATFORM_LOGIN_CANCEL = 3;
    public const int PLATFORM_HIDDEN = 4;
    public const int PLATFORM_LOGOUT = 5;
    
    public const int PLATFORM_ORDER_SUCCESS = 0;
    public const int PLATFORM_ORDER_FAIL = 1;
    public const int PLATFORM_ORDER_INVALID_ORDERNUM = 2;

    public const string LOGIN_STATUS_UNLOGIN = "0";
    public const string LOGIN_STATUS_LOGIN = "1";
    public const string LOGIN_STATUS_GUEST = "2";

    const int AppIdFSK = 0;
    const string AppKeyFSK = "YOUR_FSK_APP_KEY";
    const int AppIdLaoHu = 0;
    const string AppKeyLaoHu = "YOUR_LAOHU_APP_KEY";

    const string KEY_LAOHU_FSK_PARAM = "LaoHuFSKParam";

    private bool _isInitFinished;
    private bool _hasLogin;
    private string _loginUin;
    private bool _isWaitForCharge;
    private bool _isWaitForAccountChange;

#region AndroidSDK
    static AndroidJavaClass jc = null;
    private static AndroidJavaObject _javaObject;

    /// <summary>
    /// Resolves the current Unity activity on first access and caches it in a static field, so all
    /// instances share one object and every wrapper below calls its Java methods on that activity.
    /// </summary>
    private static AndroidJavaObject javaObject
    {
        get
        {
            if(_javaObject == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }
#endregion
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;
        // The LaoHu credentials are used only when CurrentPlatform is LaoHu; every other platform
        // value, not just LaoHuFSK, gets the FSK pair.
        if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaoHu)
        {
            InitSDK(AppIdLaoHu, AppKeyLaoHu);    
        }
        else
        {
            InitSDK(AppIdFSK, AppKeyFSK);    
        }
    }

    public override void ShowLoginWindows()
    {        
        // Returns at once; the login window opens later from the coroutine, after the SDK is
        // marked ready.
        StartCoroutine(WaitForInitAndShowLoginWindows());
        return;
    }

    public override void ShowCenterWindows()
    {
        // _isShowCenter comes from the base class and is cleared again when the SDK reports the
        // window hidden or the player leaves the platform.
        _isShowCenter = true;
        EnterPlatform();
    }

    public override string GetBBSButtonText()
    {
        return "进入社区";
    }

    public override bool ShowBBS()
    {
        return true;
    }

    public override void EnterBBS()
    {
        EnterLaohuBBS();
    }

    public override void OnLoginFailed()
    {
        // Retries after a one-second pause; through ShowLoginWindows the retry still waits for SDK
        // init before showing the login.
        StartCoroutine(DelayShowLogin());
    }

    public override void ClearLoginInfo()
    {
        // Resetting _hasLogin and _loginUin makes the next successful login notification take the
        // first-login path and call LoginHelper again, instead of being compared as an account
        // change.
        _isShowCenter = false;
        _isWaitForCharge = false;
        _hasLogin = false;
        _loginUin = null;
    }

    IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1f);
        ShowLoginWindows();
    }

    IEnumerator WaitForInitAndShowLoginWindows()
    {
        // Polls every 0.1 s; NCInitDidFinish or an early login notification ends the loop, and
        // StopAllCoroutines in NCPLoginNotification can cancel it before ShowLogin runs.
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }

        ShowLogin();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);

        // Reports the pre-purchase step as successful right away, relying on the base call to have
        // set TryToBuyItemCallback; the real outcome arrives later through
        // NCPBuyResultNotification or NCLeavePlatformNotification.
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        // Set before anything else so NCLeavePlatformNotification knows a payment window may be
        // open when the player returns.
        _isWaitForCharge = true;
        base.SendBuyItemToServer(record, callback);
        IAPConfig config = IAPChecker.GetConfigFromPGID(record.pid);

        // The receipt serves as the client order number, and the price is converted to fen as the
        // wrapper's parameter expects: a pp_money of 6 is sent as 600.
        UniPayAsyn(record.receipt, config.pp_money * 100, Localization.instance.Get(config.title));
    }

    private int GetResultCode(string param)
    {
        int code = 0;
        // int.TryParse leaves code at 0 when parsing fails, so null, empty or non-numeric text
        // yields 0, while "1" yields 1.
        if (int.TryParse(param, out code))
        {
            return code;
        }
        return 0;
    }

    void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);

        _isInitFinished = true;
    }

    void NCPLoginNotification(string param)
    {
        if (!_isInitFinished)
        {
            //如果社区的初始化回调没有回来，这里登录的回调已经回来了，这里认为NCInitDidFinish已经成功。最外面1s的重试检查会失效。
            _isInitFinished = true;
            // Cancels every coroutine on this component, including a pending
            // WaitForInitAndShowLoginWindows or DelayShowLogin, so no further login window opens
            // over the login that just arrived.
            StopAllCoroutines();
        }

        Debug.Log("NCPLoginNotification:" + param);
        int code = GetResultCode(param);
        if (code == PLATFORM_LOGIN_SUCCESS)
        {
            //登陆成功
            string uin = getPlayerID();
            string session = getSession();

            Debug.LogWarning("login uin:" + uin);
            // First success since ClearLoginInfo: the uin is remembered so later notifications can
            // detect a switch, and the game-side login goes through LoginHelper with
            // PlatformManager receiving the result.
            if (!_hasLogin)
            {
                _hasLogin = true;
                _loginUin = uin;
                Debug.LogWarning("Try login laohu.");

                if(PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaoHuFSK)
                {
                    // The FSK route also tells LoginHelper whether this uin is the first one
                    // recorded on an FSK device.
                    bool isFirstTime = CheckIsFirstTimeFSKDevice(uin);
                    LoginHelper.Instance.LaoHuFSKLogin(uin, session, isFirstTime, PlatformManager.Instance.LePlatformLoginResult);
                }
                else
                {
                    LoginHelper.Instance.LaoHuLogin(uin, session, PlatformManager.Instance.LePlatformLoginResult);
                }          
            }
            else
            {
                // When already logged in, a different uin means the SDK now holds another account,
                // so the game logs in again; the same uin is ignored, which makes repeated success
                // notifications harmless.
                if (_loginUin != uin)
                {
                    Debug.LogWarning("Change account form:" + _loginUin + ",to:" + uin);
                    _hasLogin = true;
                    _loginUin = uin;
                    PlatformManager.Instance.ReLogin();
                }
            }
        }
        else if (code == PLATFORM_HIDDEN)
        {
            Debug.Log("PLATFORM_HIDDEN");
            _isShowCenter = false;
            // When the SDK window closes, a logged-in player is checked for a switch or logout,
            // while a player who never logged in is sent back to the login window after one
            // second.
            CheckLoginStatus();
        }
        else if (code == PLATFORM_LOGOUT)
        {
            Debug.Log("PLATFORM_LOGOUT");
        }
        else
        {
            //登陆失败
            Debug.Log("PLATFORM_LOGIN_CANCEL or FAILED:" + code);
        }
    }

    void CheckLoginStatus()
    {
        if (_hasLogin)
        {
            CheckLoginStatusAndShowQuit();
        }
        else
        {
            OnLoginFailed();
        }
    }

    bool CheckIsFirstTimeFSKDevice(string uin)
    {
        string deviceSN = getFSKDeviceSN();
        // Devices that FSKDeviceInfoChecker rejects report false and never write the PlayerPrefs
        // key.
        if(!FSKDeviceInfoChecker.IsFSKDevice(deviceSN))
        {
            return false;
        }
        //手机支持读取FSK信息，则读取是否第一次登陆
        string paramUin = PlayerPrefs.GetString(KEY_LAOHU_FSK_PARAM);
        bool isFirst = false;
        // The first uin seen on the device is stored and counts as first, and later calls return
        // true only for that same uin; for example, A logs in first and gets true, later B gets
        // false, and A again gets true.
        if (string.IsNullOrEmpty(paramUin))
        {
            PlayerPrefs.SetString(KEY_LAOHU_FSK_PARAM, uin);
            isFirst = true;
            Debug.Log("IsFirstTime IsNullOrEmpty uin");
        }
        else
        {
            if (uin == paramUin)
            {
                isFirst = true;
            }
        }

        Debug.Log("IsFirstTime uin founed:" + uin + ",result:" + isFirst);
        return isFirst;
    }

    void NCPBuyResultNotification(string param)
    {
        Debug.Log("NCPBuyResultNotification:" + param);
        int code = GetResultCode(param);
        if (code == PLATFORM_ORDER_SUCCESS)
        {
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
            }
        }
        else
        {
            Debug.Log("payment failed:" + code);
            // Only FAIL and INVALID_ORDERNUM also fail the pre-purchase callback; any other
            // non-zero code, such as 5, reaches only BuyItemResultCallback.
            if (code == PLATFORM_ORDER_INVALID_ORDERNUM || code == PLATFORM_ORDER_FAIL)
            {
                if (TryToBuyItemCallback != null)
                {
                    TryToBuyItemCallback(false);
                }
            }
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(false);
            }
        }

        // Both callbacks are cleared whatever the outcome, so a repeated notification or a later
        // NCLeavePlatformNotification finds nothing to invoke.
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    public void CheckLoginStatusAndShowQuit()
    {
        string status = getLoginStatus();
        // Logged-in or guest status triggers ReLogin only when the SDK now reports a player other
        // than the remembered uin. Unlogged status always triggers it, and any other value,
        // including the empty string returned when nothing is stored, changes nothing.
        switch (status)
        {
            case LOGIN_STATUS_LOGIN:
            case LOGIN_STATUS_GUEST:
                if (_hasLogin && getPlayerID() != _loginUin)
                {
                    PlatformManager.Instance.ReLogin();
                }
                break;
            case LOGIN_STATUS_UNLOGIN:
                PlatformManager.Instance.ReLogin();
                break;
        }
    }

    void NCLeavePlatformNotification(string param)
    {
        Debug.Log("NCLeavePlatformNotification:" + param);

        // Leaving the platform while a charge is pending reports the purchase as successful and
        // clears the callback, so a buy-result notification arriving afterwards cannot report it
        // again through BuyItemResultCallback.
        if (_isWaitForCharge)
        {
            _isWaitForCharge = false;
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
                BuyItemResultCallback = null;
            }
        }

        if(_isShowCenter)
        {
            _isShowCenter = false;
        }

        CheckLoginStatusAndShowQuit();        
    }

    void NCQuitApplication(string param)
    {
        Debug.Log("NCQuitApplication!");
        // With a non-zero PlayerId the game is saved through Level before quitting; with 0 the app
        // quits at once.
        if (MapDataCollection.PlayerId != 0)
        {
            Level.Instance.SaveGameAndQuit();
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 交易
    /// </summary>
    /// <param name="cooOrderSerial">客户端的唯一订单号</param>
    /// <param name="productPrice">交易金额,该金额将覆盖平台后台设置的金额(单位为分)</param>
    /// <param name="payDescription">交易描述</param>
    public static void UniPayAsyn(string cooOrderSerial, int productPrice, string payDescription)
    {
        javaObject.Call("NdUniPayAsyn", cooOrderSerial, productPrice, payDescription);
    }

    public static void InitSDK(int appId, string appKey)
    {
        javaObject.Call("InitSDK", appId, appKey);
    }

    //Show login windows again
    public static void ShowLogin()
    {
        javaObject.Call("ShowLogin");
    }

    //在游戏中显示官方平台工具栏
    public static void EnterPlatform()
    {
        javaObject.Call("EnterPlatform");
    }

    //登陆老虎社区
    public static void EnterLaohuBBS()
    {
        javaObject.Call("EnterBBS");
    }

    //获取玩家ID
    public static string getPlayerID()
    {
        // The Java call's return value is not used; the uid is read from PlayerPrefs under
        // ThirdPlatformUid afterwards, giving an empty string if the key is unset. getNickName,
        // getSession, getLoginStatus and getFSKDeviceSN follow the same pattern with their own
        // keys.
        javaObject.Call("GetPlayerId");
        string USERID = PlayerPrefs.GetString("ThirdPlatformUid");
        Debug.Log("NdGetPlayerId:" + USERID);
        return USERID;
    }

    //获取玩家昵称
    public static string getNickName()
    {
        javaObject.Call("GetPlayerName");
        string nickname = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("ThirdPlatformNickName:" + nickname);
        return nickname;
    }

    //获取玩家凭证SessionId
    public static string getSession()
    {
        javaObject.Call("GetSessionId");
        string session = PlayerPrefs.GetString("ThirdPlatformSessionId");
        Debug.Log("ThirdPlatformSessionId received");
        return session;
    }

    public static string getLoginStatus()
    {
        javaObject.Call("GetPlayerLoginStatus");
        string status = PlayerPrefs.GetString("ThirdPlatformLoginStatus");
        Debug.Log("GetPlayerLoginStatus:" + status);
        return status;
    }

    public static string getFSKDeviceSN()
    {
        javaObject.Call("GetFSKDeviceId");
        string id = PlayerPrefs.GetString("FSKDeviceSN");
        Debug.Log("GetPlayerLoginStatus:" + id);
        return id;
    }
}
