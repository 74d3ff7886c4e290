/*
 * Drives the 91 SDK on Android by calling Java methods on Unity's current activity, and turns the
 * SDK's integer result notifications into login, relogin and purchase outcomes. InitPlatform
 * starts the SDK. ShowLoginWindows waits in a coroutine until an init or login notification sets
 * _isInitFinished, then asks Java to show the login. Player id, nickname and session are read from
 * PlayerPrefs keys after a Java call. While init is pending, Update sends a heartbeat log line to
 * Java each timer period.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Data;

public class PlatformNineOneAndroid : PlatformBase
{
    private const int NineOneAppId = 0;
    private const string NineOneAppKey = "YOUR_NINEONE_APP_KEY";
    /// <summary>
    /// Codes compared with the integer parsed from each notification string; 0 is the only success
    /// value.
    /// </summary>
    private const int ND_COM_PLATFORM_SUCCESS = 0;
    private const int ND_COM_PLATFORM_ERROR_LOGIN_FAIL = -102;
    private const int ND_COM_PLATFORM_ERROR_CANCEL = -12;          // user cancel
    private const int ND_COM_PLATFORM_ERROR_PAY_REQUEST_SUBMITTED = -4004; // asyn pay reqeust is accpet
    private const int ND_COM_PLATFORM_ERROR_PAY_CANCEL = -18004;

    private const int SCREEN_ORIENTATION_PORTRAIT = 0; // Portrait
    private const int SCREEN_ORIENTATION_LANDSCAPE = 1; // Landscape
    private const int SCREEN_ORIENTATION_AUTO = 2; //  Automatic. This means auto detect direction.

    //android
    private static AndroidJavaClass jc;
    private static AndroidJavaObject _javaObject;
    private static bool _hasLogin;
    private bool _isInitFinished;
    private static string _loginUin = string.Empty;
    private TimerManager.Timer _timer = new TimerManager.Timer(3);
    private int count = 0;

    /// <summary>
    /// Fetches UnityPlayer.currentActivity once and keeps it in a static field, so all instances
    /// and the static helpers share one activity reference.
    /// </summary>
    private static AndroidJavaObject javaObject
    {
        get
        {
            if (_javaObject == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }

    /// <summary>
    /// While init has not finished, each time the 3-second timer runs out this logs the object name
    /// and a counter on the Java side, then rearms the timer.
    /// </summary>
    void Update()
    {
        if (_timer.RealTimeLeft == 0 && !_isInitFinished)
        {
            _javaObject.Call("JavaLogForUnity", "unity object:" + gameObject.name + ",count:" + count);
            _timer.SetTimer(3, false);
            count++;
        }
    }
    /// <summary>
    /// Caps the frame rate at 30 and clears the init flag before NdInitSDKOld, so a later
    /// ShowLoginWindows waits for the init notification. IsDebugMode, which always returns true, is
    /// passed through.
    /// </summary>
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;
        _isInitFinished = false;
        Debug.Log("Call NdInitSDKOld");
        javaObject.Call("NdInitSDKOld", NineOneAppId, NineOneAppKey, 1,PlatformManager.IsDebugMode);
    }

    public override void ShowLoginWindows()
    {
        StartCoroutine(WaitForInitAndShowLoginWindows());
    }

    public override void ShowCenterWindows()
    {
        enter91();
    }

    public override void OnLoginFailed()
    {
        StartCoroutine(DelayShowLogin());
    }

    IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1);
        ShowLoginWindows();
    }

    /// <summary>
    /// Polls every 0.1 seconds. showLogin runs only after the init or login notification sets
    /// _isInitFinished.
    /// </summary>
    private IEnumerator WaitForInitAndShowLoginWindows()
    {
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }
        
        showLogin();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        TryToBuyItemCallback(true);
    }

    /// <summary>
    /// Starts an asynchronous 91 payment. record.time becomes the order serial, conf.type_id the
    /// product id and conf.pp_money both price and original price, with a count of 1 and the player
    /// id as description. The outcome arrives in kNdCPBuyResultNotification.
    /// </summary>
    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        base.SendBuyItemToServer(record, callback);
        IAPConfig conf = IAPChecker.GetConfigFromPGID(record.pid);
        uniPayAsyn(record.time.ToString(), conf.type_id, conf.title, conf.pp_money, conf.pp_money, 1, MapDataCollection.PlayerId.ToString());
    }

    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void kNdCPInitDidFinishNotification(string param)
    {
        Debug.Log("kNdCPInitDidFinishNotification:" + param);
        _javaObject.Call("JavaLogForUnity", "unity kNdCPInitDidFinishNotification recieved:" + param);
        // Any nonzero code leaves _isInitFinished false, so a pending login coroutine keeps
        // polling and Update keeps logging.
        int result = UtilityEx.GetIntFromString(param);
        if (result == ND_COM_PLATFORM_SUCCESS)
        {
            _isInitFinished = true;
        }
    }
    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void kNdCPLoginNotification(string param)
    {
        // A login notification shows the SDK is ready, so the flag is set. StopAllCoroutines drops
        // a pending wait or delayed retry that would otherwise call NdLogin again.
        if (!_isInitFinished)
        {
            //if init success recieved, login will callback succeess recieved immediately
            _isInitFinished = true;
            StopAllCoroutines();
        }
        Debug.Log("kNdCPLoginNotification:" + param);
        _javaObject.Call("JavaLogForUnity", "unity kNdCPLoginNotification recieved:" + param);
        int result = UtilityEx.GetIntFromString(param);
        if (result == ND_COM_PLATFORM_SUCCESS)
        {
            string uin = getPlayerID();
            string session = getSession();
            Debug.LogWarning("login uin:" + uin);
            // The first login, or a repeat for the same uin, goes to the game server with
            // PlatformManager's handler. A different uin after a login means the account changed,
            // so the game restarts through ReLogin.
            if (!_hasLogin || _loginUin == uin)
            {
                _hasLogin = true;
                _loginUin = uin;
                LoginHelper.Instance.NineOneLogin(uin.ToString(), session, PlatformManager.Instance.LePlatformLoginResult);
            }
            else
            {
                PlatformManager.Instance.ReLogin();
            }
        }
        else
        {
            Debug.Log("login failed:" + result); // result error code            
            // After a successful login, any failure restarts through ReLogin; before one, the
            // login window is retried after one second.
            if (_hasLogin)
            {
                PlatformManager.Instance.ReLogin();
            }
            else
            {
                OnLoginFailed();
            }
        }
    }

    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void kNdCPBuyResultNotification(string param)
    {
        Debug.Log("kNdCPBuyResultNotification:" + param);
        _javaObject.Call("JavaLogForUnity", "unity kNdCPBuyResultNotification recieved:" + param);
        int result = UtilityEx.GetIntFromString(param);
        if (result == ND_COM_PLATFORM_SUCCESS)
        {
        }
        else
        {
            Debug.Log("payment failed:" + result); // result error code
            // Example: -4004 means the asynchronous request was submitted and is only logged.
            // -18004 reports false to TryToBuyItemCallback. -12 matches neither branch. Every
            // nonzero code, these included, reports false to BuyItemResultCallback.
            if (result == ND_COM_PLATFORM_ERROR_PAY_REQUEST_SUBMITTED)
            {
                Debug.Log("asyn pay!");
            }
            else if (result == ND_COM_PLATFORM_ERROR_PAY_CANCEL)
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
    }

    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void kNdCPLeavePlatformNotification(string param)
    {
        Debug.Log("kNdCPLeavePlatformNotification:" + param);
        _javaObject.Call("JavaLogForUnity", "unity kNdCPLeavePlatformNotification recieved:" + param);
        // Only clears the center flag. Account changes reach this class as login notifications
        // instead.
        _isShowCenter = false;
    }

    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void kNdCPSessionInvalidNotification(string param)
    {
        Debug.Log("kNdCPSessionInvalidNotification:" + param);
        _javaObject.Call("JavaLogForUnity", "unity kNdCPSessionInvalidNotification recieved:" + param);
        // An invalid session sends the game through the full relogin path.
        PlatformManager.Instance.ReLogin();
    }

    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void appVersionUpdateDidFinish(string param)
    {
        Debug.Log("appVersionUpdateDidFinish:" + param);
    }
    [MonoPInvokeCallback(typeof(PlatformNineOne.NativeStringDelegate))]
    void searchPayResultInfoDidFinish(string param)
    {
        Debug.Log("searchPayResultInfoDidFinish:" + param);
    }
    #region platform functions

    //asyn pay
    public static void uniPayAsyn(string cooOrderSerial,
                                          string productId,
                                          string productName,
                                          double productPrice,
                                          double productOriginalPrice,
                                          int productCount,
                                          string payDescription)
    {
        javaObject.Call("NdUniPayAsyn", cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
    }

    //show login window
    public static void showLogin()
    {
        javaObject.Call("NdLogin");
    }

    public static void loginOut()
    {
        javaObject.Call("NdLogOut");
    }

    //show 91 center
    public static void enter91()
    {
        javaObject.Call("NdEnterPlatform");
    }

    /// <summary>
    /// Call returns nothing here, so the id is read back from the ThirdPlatformUid PlayerPrefs key.
    /// It is current only if the Java side has written that key by the time Call returns.
    /// getNickName and getSession follow the same pattern with their own keys.
    /// </summary>
    public static string getPlayerID()
    {
        javaObject.Call("NdGetPlayerId");
        string result = PlayerPrefs.GetString("ThirdPlatformUid");
        Debug.Log("getPlayerID:" + result);
        return result;
    }

    public static string getNickName()
    {
        javaObject.Call("NdGetPlayerName");
        string result = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("getNickName:" + result);
        return result;
    }

    public static string getSession()
    {
        javaObject.Call("NdGetSessionId");
        string result = PlayerPrefs.GetString("ThirdPlatformSessionId");
        Debug.Log("getSession");
        return result;
    }
    #endregion
}
