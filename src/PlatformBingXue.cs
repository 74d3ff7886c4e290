/*
 * Connects the game to an Android SDK by calling methods on the current Unity activity and taking
 * results back through the private NC-prefixed string methods, which nothing in this class calls,
 * so they are entry points for messages from the native side. InitPlatform starts the SDK, and
 * NCInitDidFinish marks it ready. ShowLoginWindows waits for that flag before opening the SDK
 * login. The login notification hands an authorization code to LoginHelper, whose result lands in
 * OnQihuPlatformLoginResult. Purchases go out through DoQihuPay and are settled by either the
 * buy-result notification or the leave-platform notification, using the base class callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformBingXue : PlatformBase
{
    /// <summary>
    /// Cached current activity, shared by every instance because it is static; every Java call in
    /// this class goes through the javaObject property.
    /// </summary>
    private static AndroidJavaObject _javaObject = null;

    private bool _isInitFinished = false;
    private bool _hasLogin = false;
    private string _qihuId = null;
    private long _loginPGID = -1;
    private bool _isWaitForCharge = false;
    private bool _isWaitForAccountChange = false;

    private string _authorizationCode = null;

    public static string RechargeCallbackURL = null;

    public PlatformBingXue()
    {
    }

    private static AndroidJavaClass jc = null;

    /// <summary>
    /// Lazily fetches UnityPlayer.currentActivity on first use and reuses it afterwards, so the
    /// first SDK call pays the JNI lookup.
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

    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;
        InitSDK(true);
    }
    
    public override void ShowLoginWindows()
    {
        // Opening the login has to wait for the SDK to finish initializing, so the wait runs as a
        // coroutine instead of calling ShowLogin directly.
        StartCoroutine(WaitForInitAndShowLoginWindows());
    }

    public override void ShowCenterWindows()
    {
        // NCLeavePlatformNotification clears this flag when the user leaves the SDK view.
        _isShowCenter = true;
        EnterPlatform();
    }

    public override void OnLoginFailed()
    {
        // Retries the login after a one-second delay; the retry again waits for init to finish.
        StartCoroutine(DelayShowLogin());
    }

    public override void ClearLoginInfo()
    {
        _isShowCenter = false;
        _isWaitForCharge = false;
        // With _hasLogin false, the next successful login result loads ui_loading instead of
        // treating a different pgid as an account switch; _qihuId is left as it was.
        _hasLogin = false;
        _loginPGID = -1;
    }

    private IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1.0f);
        ShowLoginWindows();
    }

    private IEnumerator WaitForInitAndShowLoginWindows()
    {
        // Polls every 0.1 s; NCPLoginNotification can end this early by setting the flag and
        // calling StopAllCoroutines.
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }
        ShowLogin();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        // Reports success to TryToBuyItemCallback at once, so the pre-purchase step has no SDK
        // round trip here.
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        // Set first so that NCLeavePlatformNotification treats the user closing the SDK view as
        // the end of this charge.
        _isWaitForCharge = true;
        base.SendBuyItemToServer(record, callback);
        AutoGenerate.Data.IAPConfig iap = IAPChecker.GetConfigFromPGID(record.pid);
        // The price is sent as pp_money times 100 in string form, for example 6 becomes "600"; the
        // rate is fixed at "1" and record.time serves as the order id.
        DoQihuPay(_qihuId, (iap.pp_money * 100).ToString(), "1", iap.type_id, IAPChecker.GetIapTitle(iap), 
                    RechargeCallbackURL, Localization.instance.Get("GAME_NAME"), Level.Instance.PlayerRole.NickName,
                    MapDataCollection.PlayerId.ToString(), record.time.ToString());
    }

    public void OnQihuPlatformLoginResult(bool success, long pgid, string qihuUserId, string accessToken)
    {
        if (success)
        {
            Debug.Log("OnQihuPlatformLoginResult:" + success + ",pgid:" + pgid + ",qihuUserId:" + qihuUserId);
            // Loads ui_loading on a first login or a repeat login with the same pgid; if already
            // logged in as pgid 5 and the result says 7, ReLogin runs instead.
            if (!_hasLogin || _loginPGID == pgid)
                Application.LoadLevel("ui_loading");
            else
            {
                Debug.Log("Change Account from:" + _loginPGID + ",to:" + pgid);
                PlatformManager.Instance.ReLogin();
            }

            // These are updated after the branch so that the comparison above sees the previous
            // pgid.
            _qihuId = qihuUserId;
            _loginPGID = pgid;
            _hasLogin = true;
            SetAccessToken(accessToken);
        }
        else
            OnLoginFailed();
    }

    private void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);
        _isInitFinished = true;
    }

    private void NCPLoginNotification(string param)
    {
        Debug.Log("NCPLoginNotification:" + param + ",inied:" + _isInitFinished);
        // A login notice arriving before init finished counts as init finished; StopAllCoroutines
        // also cancels a pending WaitForInitAndShowLoginWindows or DelayShowLogin.
        if (!_isInitFinished)
        {
            _isInitFinished = true;
            StopAllCoroutines();
        }

        if (!string.IsNullOrEmpty(param))
        {
            _authorizationCode = param;
            LoginHelper.Instance.Qihu360Login(_authorizationCode, OnQihuPlatformLoginResult);
        }
        else
        {
            OnLoginFailed();
            Debug.LogError("Recieved Empty Access Token!");
        }
    }

    private void NCPBuyResultNotification(string param)
    {
        // Expects a JSON object with error_code. 0 reports success to BuyItemResultCallback, -1 or
        // 1 fail TryToBuyItemCallback, and any other code is only logged.
        IDictionary dict = Json.Deserialize(param) as IDictionary;
        int error = int.Parse(dict["error_code"].ToString());
        if (error == 0)
        {
            if (BuyItemResultCallback != null)
                BuyItemResultCallback(true);
        }
        else
        {
            Debug.Log("payment failed:" + param);
            if (error == -1 || error == 1)
            {
                if (TryToBuyItemCallback != null)
                    TryToBuyItemCallback(false);
            }
        }
        // Both callbacks are cleared whatever the outcome, so a later leave-platform notice cannot
        // fire them a second time.
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    private void NCLeavePlatformNotification(string param)
    {
        Debug.Log("NCLeavePlatformNotification:" + param);
        // Leaving the SDK view during a pending charge reports true to BuyItemResultCallback and
        // clears the wait flag.
        if (_isWaitForCharge)
        {
            _isWaitForCharge = false;
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
                BuyItemResultCallback = null;
            }
        }

        if (_isShowCenter)
            _isShowCenter = false;
    }

    private void NCQuitApplication(string param)
    {
        // With a nonzero PlayerId the game is saved before quitting; otherwise it quits directly.
        if (MapDataCollection.PlayerId != 0)
            Level.Instance.SaveGameAndQuit();
        else
            Application.Quit();
    }

    // #################### Qihu Interface ####################
    public void DoQihuPay(string qihuId, string price, string rate, string productId, string productName, string notifyURI, string gameName, string roleName, string playerId, string orderId)
    {
        Debug.Log("DoQihuPay qihuId:" + qihuId + ",price:" + price + ",rate:" + rate + ",productId:" + productId + ",productName:" + productName + ",notifyURI:" + notifyURI + ",gameName" + gameName + ",roleName:" + roleName + ",playerId:" + playerId + ",orderId:" + orderId);
        // AndroidJavaObject.Call resolves the Java method by name and argument types, so the order
        // and count of these ten strings must match the activity's method.
        javaObject.Call("DoQihuPay", qihuId, price, rate, productId, productName, notifyURI, gameName, roleName, playerId, orderId);
    }

    public static void InitSDK(bool isLandScape)
    {
        javaObject.Call("InitSDK");
    }

    public static void ShowLogin()
    {
        javaObject.Call("ShowLogin");
    }

    public static void EnterPlatform()
    {
        javaObject.Call("DoSdkSettings");
    }

    public static void SetAccessToken(string token)
    {
        javaObject.Call("OnRecieveAccessToken", token);
    }

    public static string getPlayerID()
    {
        // The Java call's return value is ignored; the result is whatever is stored under this
        // PlayerPrefs key when it is read.
        javaObject.Call("GetPlayerId");
        string playerId = PlayerPrefs.GetString("ThirdPlatformUid");
        Debug.Log("NdGetPlayerId:" + playerId);
        return playerId;
    }

    public static string getNickName()
    {
        javaObject.Call("GetPlayerName");
        string strNickName = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("ThirdPlatformNickName:" + strNickName);
        return strNickName;
    }

    public static string getSession()
    {
        javaObject.Call("GetSessionId");
        string strNickName = PlayerPrefs.GetString("ThirdPlatformSessionId");
        Debug.Log("ThirdPlatformSessionId:" + (string.IsNullOrEmpty(strNickName) ? "<empty>" : "<set>"));
        return strNickName;
    }

    public static string  getLoginStatus()
    {
        javaObject.Call("GetPlayerLoginStatus");
        string strNickName = PlayerPrefs.GetString("ThirdPlatformLoginStatus");
        Debug.Log("GetPlayerLoginStatus:" + strNickName);
        return strNickName;
    }

    public static string  getFSKDeviceSN()
    {
        javaObject.Call("GetFSKDeviceId");
        string strNickName = PlayerPrefs.GetString("FSKDeviceSN");
        Debug.Log("GetPlayerLoginStatus:" + strNickName);
        return strNickName;
    }


}
