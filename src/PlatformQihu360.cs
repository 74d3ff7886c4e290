/*
 * Connects PlatformBase to an Android SDK through the current Unity activity. Login waits for
 * init, then receives an authorization code that LoginHelper exchanges. OnQihuPlatformLoginResult
 * loads the loading scene on the first login or reloads the game on an account change. It also
 * stores the platform user id and pgid and sends the access token back to Java. Purchases are
 * approved without a dialog, and SendBuyItemToServer starts the pay call with the price in cents.
 * The result arrives in NCPBuyResultNotification, or as an assumed success when the user leaves
 * the platform UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Data;

public class PlatformQihu360 : PlatformBase 
{
    // 在Android插件里面
    private static AndroidJavaObject _javaObject = null;
    private static AndroidJavaClass jc = null;
    /// <summary>
    /// Looked up once from UnityPlayer.currentActivity and kept in a static, shared by every
    /// instance and static helper.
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
    /// Set by NCInitDidFinish, or by a login notice that arrives first.
    /// WaitForInitAndShowLoginWindows polls it.
    /// </summary>
    private bool _isInitFinished = false;
    /// <summary>
    /// Together with _loginPGID, decides in OnQihuPlatformLoginResult whether a login is the first
    /// one, the same account again, or a switch. ClearLoginInfo resets both.
    /// </summary>
    private bool _hasLogin = false;

    /// <summary>
    /// Set from the login result and passed as the first argument of the pay call.
    /// </summary>
    private string _qihuId;

    //启动充值界面
    private bool _isWaitForCharge;      
    //切换账号
    private bool _isWaitForAccountChange;

    private string _authorizationCode;

    //当前的登录角色已经登录平台的账号
    private long _loginPGID = -1;

    public static string RechargeCallbackURL;

    #region 方法
    // 初始化平台
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;
        InitSDK(true);
	}

    public override void ShowLoginWindows()
    {
        StartCoroutine(WaitForInitAndShowLoginWindows());
    }

    public override void ShowCenterWindows()
    {
        _isShowCenter = true;
        // Marks the platform UI as open, then asks the SDK to switch account.
        // NCLeavePlatformNotification clears the flag.
        SwitchAccount();
    }

    public override void EnterBBS()
    {
        //这个平台没有message box 只有切换账号和退出游戏的功能
        QuitPlatform();
    }

    public override bool ShowBBS()
    {
        //这个平台没有message box 只有切换账号和退出游戏的功能
        return true;
    }

    public override string GetPlatformButtonText()
    {
        // The two labels match this platform's actions: the platform button switches account and
        // the BBS button quits through the SDK.
        return Localization.instance.Get("BUTTON_SWITCH_ACCOUNT");
    }

    public override string GetBBSButtonText()
    {
        return Localization.instance.Get("BUTTON_QUIT_GAME");
    }

    public override void OnLoginFailed()
    {
        StartCoroutine(DelayShowLogin());
    }

    public override void ClearLoginInfo()
    {
        _isShowCenter = false;
        _isWaitForCharge = false;
        _hasLogin = false;
        // -1 means no account. With _hasLogin false, the next successful login is treated as the
        // first one regardless of its pgid.
        _loginPGID = -1;
    }

    private IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1);
        ShowLoginWindows();
    }

    private IEnumerator WaitForInitAndShowLoginWindows()
    {
        while (_isInitFinished == false)
        {
            yield return new WaitForSeconds(0.1f);
        }

        ShowLogin();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        // Reports true at once, so the purchase moves on with no confirmation box.
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        // Set before paying so that leaving the platform UI completes the purchase in
        // NCLeavePlatformNotification.
        _isWaitForCharge = true;
        base.SendBuyItemToServer(record, callback);

        var product = IAPChecker.GetConfigFromPGID(record.pid);

        // The price is pp_money times 100, turned into a string: e.g. 6 becomes "600". The rate is
        // fixed at "1", the player id and role name come from the loaded game, and the record time
        // goes last as the custom order field.
        DoQihuPay(_qihuId, (product.pp_money * 100).ToString(), "1", product.type_id, IAPChecker.GetIapTitle(product), RechargeCallbackURL,
            Localization.instance.Get("GAME_NAME"), Level.Instance.PlayerRole.NickName, MapDataCollection.PlayerId.ToString(), record.time.ToString());
    }
    #endregion

    #region 回调方法
    public void OnQihuPlatformLoginResult(bool success, long pgid, string qihuUserId, string accessToken)
    {
        if (success)
        {
            Debug.Log("OnQihuPlatformLoginResult:" + success + ",pgid:" + pgid + ",qihuUserId:" + qihuUserId);

            //强制切换角色否则无法换账号
            if (_hasLogin == false)
            {
                Application.LoadLevel("ui_loading");
                _hasLogin = true;
            }
            else if (_loginPGID == pgid)
            {
                Debug.Log("Same Account:" + pgid);
            }
            else
            {
                Debug.Log("Change Account from:" + _loginPGID + ",to:" + pgid);
                PlatformManager.Instance.ReLogin();
            }

            // Updated only after the branch above, so the comparison uses the previous pgid.
            _qihuId = qihuUserId;
            _loginPGID = pgid;

            // Hands the token from the game's login server back to the Java side.
            SetAccessToken(accessToken);
        }
        else
        {
            OnLoginFailed();
        }
    }

    private void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);
        _isInitFinished = true;
    }

    // 登录成功，当中的参数是授权码
    private void NCPLoginNotification(string param)
    {
        Debug.Log("NCPLoginNotification, inied:" + _isInitFinished);
        // As on the other Android platforms, a login notice that arrives first counts as init done
        // and stops all coroutines on this object, including the init wait and any delayed retry.
        if (!_isInitFinished)
        {
            _isInitFinished = true;
            StopAllCoroutines();
        }

        // An empty code only logs and schedules the delayed retry.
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
    #endregion

    #region 安卓插件调用原平台
    private void NCPBuyResultNotification(string param)
    {
        // Expects JSON with a numeric error_code. 0 reports success, while -1 and 1 report failure
        // to both callbacks. Any other code is only logged. In every case both callbacks are
        // cleared afterwards, so a later leave-platform notice reports nothing.
        var jsonData = Json.Deserialize(param) as System.Collections.IDictionary;
        int rescode = int.Parse(jsonData["error_code"].ToString());
        if (rescode == 0)
        {
            if (BuyItemResultCallback != null)
                BuyItemResultCallback(true);
        }
        else
        {
            Debug.Log("payment failed:" + param);
            if (rescode == -1 || rescode == 1)
            {
                //用户取消支付/支付失败
                if (TryToBuyItemCallback != null)
                    TryToBuyItemCallback(false);
                if (BuyItemResultCallback != null)
                    BuyItemResultCallback(false);
            }
        }
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    private void NCLeavePlatformNotification(string param)
    {
        Debug.Log("NCLeavePlatformNotification:" + param);

        // When a charge is pending and the callback is still set, leaving the platform is reported
        // as success and the callback is dropped.
        if (_isWaitForCharge)
        {
            _isWaitForCharge = false;
            if (BuyItemResultCallback != null)
            {
                //因为退出平台会调用此方法 所以这里特意通知下操作成功 以便购买流程完成
                BuyItemResultCallback(true);
                BuyItemResultCallback = null;
            }
        }

        if (_isShowCenter == true)
        {
            _isShowCenter = false;
        }
    }

    //当游戏虚拟按键退出游戏时，回调该方法，此时需在该方法中执行游戏退出操作。
    private void NCQuitApplication(string param)
    {
        // A non-zero PlayerId means a game is loaded, so it is saved before quitting. Otherwise
        // the app quits at once.
        if (MapDataCollection.PlayerId != 0)
        {
            Level.Instance.SaveGameAndQuit();
        }
        else
        {
            Application.Quit();
        }
    }

    /**
     * 调支付
     * @param qihuId 奇虎用户id
     * @param price 商品价格,精确到分
     * @param rate  游戏币和金额的兑换比率
     * @param productId 商品id
     * @param productName 商品名称
     * @param notifyUri 回调地址
     * @param gameName 游戏名称
     * @param roleName  角色名称
     * @param playerId   //ios下为 玩家的角色等级，android下为 玩家的Id(角色Id)
     * @param orderId 自定义参数回传字符串,建议subject中包含平台orderId ,中间用"|"隔开
     */
    public void DoQihuPay(string qihuId, string price, string rate, string productId, string productName, string notifyURI,
        string gameName, string roleName, string playerId, string orderId )
    {
        Debug.Log("DoQihuPay qihuId:" + qihuId + ",price:" + price + ",rate:" + rate + ",productId:" + productId +
            ",productName:" + productName + ",notifyURI:" + notifyURI + ",gameName" + gameName + ",roleName:" + roleName
            +",playerId:" + playerId + ",orderId:" + orderId);

        // The ten strings must match the Java DoQihuPay parameters in this order.
        javaObject.Call("DoQihuPay", new object[] { qihuId, price, rate, productId, productName, notifyURI, gameName, roleName, playerId, orderId });
    }
    #endregion

    #region 原平台调用安卓插件
    // 初始化SDK
    public static void InitSDK(bool isLandScape)
    {
        javaObject.Call("InitSDK");
    }

    // 显示登录窗口
    public static void ShowLogin()
    {
        javaObject.Call("ShowLogin");
    }

    // 进入平台
    public static void EnterPlatform()
    {
        javaObject.Call("DoSdkSettings");
    }

    // 退出平台
    public static void QuitPlatform()
    {
        javaObject.Call("DoSdkQuit");
    }

    // 切换帐号
    public static void SwitchAccount()
    {
        javaObject.Call("DoSdkSwitchAccount");
    }

    // 设置Token
    public static void SetAccessToken(string token)
    {
        javaObject.Call("OnRecieveAccessToken", new object[] { token });
    }

    // 获取奇虎帐号
    public static string getPlayerID()
    {
        // This getter and the ones below call Java, then return the value of a PlayerPrefs key at
        // that moment, or an empty string if the key was never set.
        javaObject.Call("GetPlayerId");
        string uid = PlayerPrefs.GetString("ThirdPlatformUid");
        Debug.Log("NdGetPlayerId:" + uid);
        return uid;
    }

    public static string getNickName()
    {
        javaObject.Call("GetPlayerName");
        string nn = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("ThirdPlatformNickName:" + nn);
        return nn;
    }

    public static string getSession()
    {
        javaObject.Call("GetSessionId");
        string session = PlayerPrefs.GetString("ThirdPlatformSessionId");
        Debug.Log("ThirdPlatformSessionId empty:" + string.IsNullOrEmpty(session));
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
        string deviceId = PlayerPrefs.GetString("FSKDeviceSN");
        Debug.Log("GetPlayerLoginStatus:" + deviceId);
        return deviceId;
    }
    #endregion
}
