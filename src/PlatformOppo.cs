/*
 * Connects the game's PlatformBase flow to an Android SDK. Public overrides and static helpers
 * call Java methods by name on the current Unity activity, and the SDK's results return through
 * the private callbacks that take a string. Login waits until init is reported. A successful login
 * callback then parses the user id, key, secret and balance, and hands the key and secret to
 * LoginHelper. A purchase runs TryToBuyItem, a balance check or confirmation box, and then
 * SendBuyItemToServer, which starts an asynchronous pay call. The buy-result or leave-platform
 * callbacks settle the base-class purchase callbacks and clear them, and _balance is refreshed
 * after a successful buy.
 */
using UnityEngine;
using System.Collections;
using AutoGenerate.Data;

public class PlatformOppo : PlatformBase 
{
    /// <summary>
    /// Both values go to InitSDK in InitPlatform and reach the Java side unchanged.
    /// </summary>
    private const string AppKey = "YOUR_OPPO_APP_KEY";                      //AppKey
    private const string AppSecret = "YOUR_OPPO_APP_SECRET";            //AppSecret

    private const int GLOBAL_CODE_OK = 1001;            //操作成功。无后续操作。用于初始化接口、登录接口、支付接口、检查玩家余额接口、获取应用更新接口
    private const int GLOBAL_CODE_NOT_LOGIN = 1002;     //尚未登录。用于登录接口、支付接口、
    private const int GLOBAL_CODE_NET_ERROR = 1003;     //网络错误。用于支付接口、检查玩家余额接口、进入应用中心接口、应用更新接口
    private const int GLOBAL_CODE_SYSTEM_ERROR = 1004;  ///系统错误。用于初始化接口、登录接口、支付接口、检查玩家余额接口、进入应用中心接口、检查应用更新接口
    private const int GLOBAL_CODE_TOKEN_TIMEOUT = 1005; //登录超时。用于登录接口、支付接口、检查玩家余额接口、进入应用中心接口
    private const int GLOBAL_CODE_REQUEST_ERROR = 1006; //请求错误。用于支付接口、检查应用更新接口
    private const int GLOBAL_CODE_SYSTEM_UNKNOW = 1007; //未知的系统错误。用于初始化接口、登录接口、支付接口、检查玩家余额接口、进入应用中心接口、检查应用更新接口
    private const int GLOBAL_CODE_USER_CANCEL = 1008;   //用户取消操作。用于登录接口、支付接口

    private const int LOGIN_CODE_ALREADY_LOGIN = 2001;  //已经登录。登录接口

    private const int PAYMENT_CODE_USER_BALANCE_NOT_ENOUGH = 3001;  //余额不足。支付接口

    private const int CHARGE_CODE_FAILURE = 4001;       //充值失败。检查玩家余额接口

    // 在Android插件里面
    private static AndroidJavaObject _javaObject = null;
    private static AndroidJavaClass jc = null;
    /// <summary>
    /// Fetches UnityPlayer.currentActivity on first use and caches it in a static. Every instance
    /// and every static helper below therefore calls the same Java object. jc holds the class
    /// handle used for that lookup.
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
    /// Set by NCInitDidFinish, or by a login success that arrives first.
    /// WaitForInitAndShowLoginWindows polls it every 0.1 s before opening the login window.
    /// </summary>
    private bool _isInitFinished = false;


    //最后一次登陆的用户（平台的）id
    private string _lastUserId;
    /// <summary>
    /// Set in SendBuyItemToServer and cleared by NCLeavePlatformNotification or ClearLoginInfo.
    /// While it is set, leaving the platform UI is reported to the purchase callback as success.
    /// </summary>
    private bool _isWaitForCharge;
    /// <summary>
    /// Set by EnterBBS before ShowRelogin, so the next login success goes to
    /// OnLePlatformReLoginResult instead of the normal login handler. It is cleared on a successful
    /// relogin or by NCReloginFailed.
    /// </summary>
    private bool _isWaitForAccountChange;

    /// <summary>
    /// Filled from the login JSON and from NCCheckBalanceCallbackSuccess. ShowBuyItemConfirm
    /// compares it with the product's balance price.
    /// </summary>
    private double _balance = 0;    //可用N宝

    /// <summary>
    /// Public static and only read in this class, as the last argument of the pay call in
    /// SendBuyItemToServer.
    /// </summary>
    public static string RechargeCallbackURL;

    #region 方法
    // 初始化平台
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;

        // Landscape and debug are both passed as true, and InitSDK sends each as the int 1.
        InitSDK(AppKey, AppSecret, true, true);
	}

    public override void ShowLoginWindows()
    {
        // Runs as a coroutine so that a login request made before the SDK reports ready is held
        // back until _isInitFinished is set.
        StartCoroutine(WaitForInitAndShowLoginWindows());
    }

    public override void ShowCenterWindows()
    {
        // _isShowCenter marks the platform UI as open, and NCLeavePlatformNotification resets it
        // when the user comes back.
        _isShowCenter = true;
        EnterPlatform();
    }

    public override string GetPlatformButtonText()
    {
        return "游戏堂";
    }

    public override string GetBBSButtonText()
    {
        return "切换帐号";
    }

    public override string GetPlatformCurrency()
    {
        return "N宝";
    }

    public override void EnterBBS()
    {
        // The flag makes the next NCLoginSuccessed use OnLePlatformReLoginResult, which reloads
        // the game under the new account.
        _isWaitForAccountChange = true;
        ShowRelogin();
    }

    public override bool ShowBBS()
    {
        return true;
    }

    public override void OnLoginFailed()
    {
        // Retries after one second. Because ShowLoginWindows waits on init again, repeated
        // failures keep cycling back to the login window.
        StartCoroutine(DelayShowLogin());
    }

    private IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1);
        ShowLoginWindows();
    }

    public override void ClearLoginInfo()
    {
        _isShowCenter = false;
        _isWaitForCharge = false;
    }

    protected override float RateForBalance()
    {
        return 100f;
    }

    private IEnumerator WaitForInitAndShowLoginWindows()
    {
        while (!_isInitFinished)
            yield return new WaitForSeconds(0.1f);
        ShowLogin();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        // Runs the base bookkeeping first. ShowBuyItemConfirm then looks up the product from
        // _lastIapRecord.
        base.TryToBuyItem(record, callback);
        ShowBuyItemConfirm();
    }

    private void ShowBuyItemConfirm()
    {
        var product = IAPChecker.GetConfigFromPGID(_lastIapRecord.pid);

        float payBalance = GetPriceBalance(product);
        // A price strictly below the cached balance proceeds at once with no dialog. An equal or
        // higher price opens an OK/Cancel box showing the title and current balance. E.g. with
        // _balance 500, a price of 300 skips the box, while 500 or 600 shows it.
        if (payBalance < _balance)
        {
            OnConfirmBuyIAP(0);
        }
        else
        {
            string content = string.Format("您确定要购买{0}么？", IAPChecker.GetIapTitle(product));
            string message = "您的N宝余额为:" + _balance;

            MessageBoxManager.Instance.OpenMessageBoxOkCancel(message, content, Localization.instance.Get("REMINDER_OK"), Localization.instance.Get("REMINDER_CANCEL"), OnConfirmBuyIAP, 1);
        }
    }

    
    /// <summary>
    /// idx is ignored. It shows the loading animation and reports true to the TryToBuyItemCallback
    /// stored by the base TryToBuyItem.
    /// </summary>
    private void OnConfirmBuyIAP(int idx)
    {
        LoadManager.Instance.PlayLoadingAnim();
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        // Set before the pay call, so that leaving the SDK's pay screen counts as finishing the
        // purchase in NCLeavePlatformNotification.
        _isWaitForCharge = true;
        base.SendBuyItemToServer(record, callback);

        var product = IAPChecker.GetConfigFromPGID(record.pid);

        float payBalance = GetPriceBalance(product);

        // The receipt serves as the order id, and the balance price is cast to int, which
        // truncates it: e.g. 12.7 is sent as 12. The product title fills both the title and the
        // description.
        NdUniPayAsyn(record.receipt, (int)payBalance, IAPChecker.GetIapTitle(product), IAPChecker.GetIapTitle(product), RechargeCallbackURL);
    }

    public override void OnPause(bool pause)
    {
        
    }
    #endregion

    #region 回调方法
    private void NCInitDidFinish(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCInitDidFinish:" + param);
        _isInitFinished = true;
    }

    // 登录成功，当中的参数是包含用户信息的JSON
    private void NCLoginSuccessed(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCPLoginNotification, inied:" + _isInitFinished);
        // A login success can arrive before the init notice. It then counts as init done, and all
        // coroutines on this object are stopped, including the polling login wait and any delayed
        // retry, so no second login window opens.
        if (!_isInitFinished)
        {
            _isInitFinished = true;
            StopAllCoroutines();
        }

        if (!string.IsNullOrEmpty(param))
        {
            // The payload must carry userId, key, secret and a numeric balance. A missing entry or
            // a non-numeric balance throws here, before LoginHelper is called and before
            // _lastUserId changes.
            var response = Json.Deserialize(param) as System.Collections.IDictionary;
            string userId = response["userId"].ToString();
            string key = response["key"].ToString();
            string secret = response["secret"].ToString();
            _balance = double.Parse(response["balance"].ToString());

            // The account-switch flag from EnterBBS picks the result handler. Otherwise
            // PlatformManager handles the login result as a normal login.
            if (_isWaitForAccountChange)
            {
                LoginHelper.Instance.OppoLogin(key, secret, OnLePlatformReLoginResult);
            }
            else
            {
                LoginHelper.Instance.OppoLogin(key, secret, PlatformManager.Instance.LePlatformLoginResult);
            }
            _lastUserId = userId;
        }
        else
        {
            // An empty payload schedules the delayed login retry, logs an error and then calls
            // Application.Quit.
            OnLoginFailed();
            Debug.LogError("Recieved Empty Access Token!");
            Application.Quit();
        }
    }

    /// <summary>
    /// Handles the result of an account switch started by EnterBBS. On success it clears the switch
    /// flag and asks PlatformManager to reload with the new account. On failure it quits the game.
    /// </summary>
    private void OnLePlatformReLoginResult(bool success, long pgid)
    {
        if (success)
        {
            _isWaitForAccountChange = false;
            if (IsShowDebugLog)
                Debug.Log("Change Account to:" + pgid);
            PlatformManager.Instance.ReLogin();
        }
        else
        {
            if (IsShowDebugLog)
                Debug.Log("OnLePlatformReLoginResult Failed.");
            Application.Quit();
        }
    }

    // 登录失败，仅仅是通知一下
    private void NCLoginFailed(string param)
    {
        // 游戏不知道如何自动处理，回登录界面
        OnLoginFailed();
    }

    private void NCReloginFailed(string param)
    {
        // Only clears the switch flag, so a later login success follows the normal login path.
        _isWaitForAccountChange = false;
    }

    // 在登录完成以后请求用户信息失败以后回调该方法，记得再次请求
    private void NCGetUserInfoFailed(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCGetUserInfoFailed");
        // Re-requests the user info at once, with no delay and no retry limit.
        GetUserInfoForLogin();
    }

    // 其他设备登录以后强制此设备下线的回调
    private void NCForceRelogin(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCForceRelogin!!");
    }

    // 购买成功，当中的参数是orderInfo
    private void NCPBuyResultSuccessed(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCPBuyResultSuccessed success:" + param);

        // Reports success, then clears both stored callbacks, so a later leave-platform notice
        // finds nothing to report. It then asks the SDK for a fresh balance.
        if (BuyItemResultCallback != null)
            BuyItemResultCallback(true);
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;

        RefreshBalance();
    }

    // 购买失败，当中的参数是orderInfo
    private void NCPBuyResultFailed(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCPBuyResultSuccessed failed:" + param);
        // On failure, both stored callbacks receive false before being cleared.
        if (TryToBuyItemCallback != null)
            TryToBuyItemCallback(false);
        if (BuyItemResultCallback != null)
            BuyItemResultCallback(false);

        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    // 检查余额成功，当中的参数是当前的余额JSON，例如：{gameBalance=99.0}
    private void NCCheckBalanceCallbackSuccess(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCCheckBalanceCallbackSuccess:" + param);
        // The payload uses single quotes, so they are swapped for double quotes before parsing.
        // The gameBalance entry then replaces _balance.
        string jsonString = param.Replace('\'', '"');
        var jsonData = Json.Deserialize(jsonString) as System.Collections.IDictionary;
        _balance = double.Parse(jsonData["gameBalance"].ToString());
    }

    // 检查余额失败，当中的参数是目前的检查余额结果的错误描述
    private void NCCheckBalanceCallbackFailed(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCCheckBalanceCallbackFailed:" + param);
        // A failed check requests the balance again at once, so repeated failures keep calling the
        // SDK.
        RefreshBalance();
    }

    private void NCLeavePlatformNotification(string param)
    {
        Debug.Log("NCLeavePlatformNotification:" + param);

        // A buy-result callback that arrived first has already nulled BuyItemResultCallback, so in
        // that case only the flag is cleared here.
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
        // A non-zero PlayerId means a game is loaded, so it is saved through Level before
        // quitting. Otherwise the app quits directly.
        if (MapDataCollection.PlayerId != 0)
        {
            Level.Instance.SaveGameAndQuit();
        }
        else
        {
            Application.Quit();
        }
    }
    #endregion

    #region 安卓插件调用原平台
    // 充值，直接把钱充值到用户余额中（异步方法）
    public void NdUniPayAsyn(string orderId, int price, string title, string desc, string paymentURL)
    {
        Debug.Log("NdUniPayAsyn orderId:" + orderId + ",price:" + price + ",title:" + title + ",desc:" + desc + ",paymentURL:" + paymentURL);
        // The Java method name, argument order and types (string, int, string, string, string)
        // must match what the activity exposes.
        javaObject.Call("NdUniPayAsyn", new object[] { orderId, price, title, desc, paymentURL });
    }
    #endregion

    #region 原平台调用安卓插件
    // 初始化SDK
    public static void InitSDK(string appKey, string appSecret, bool isLandscape, bool isDebug)
    {
        Debug.Log("InitSDK for Oppo, appKey:" + appKey + ",isLandscape:" + isLandscape + ",isDebug:" + isDebug);
        // The two flags are sent as the ints 1 or 0, and the key and secret are sent as given.
        javaObject.Call("InitSDK", new object[] { appKey, appSecret, isLandscape ? 1 : 0, isDebug ? 1 : 0 });
    }

    // 显示登录窗口
    public static void ShowLogin()
    {
        // This and the helpers below call Java by method name and return nothing. Any outcome
        // comes back through the callbacks above.
        javaObject.Call("ShowLogin");
    }

    public static void GetUserInfoForLogin()
    {
        javaObject.Call("GetUserInfo");
    }

    // 进入平台，加载应用风格样式的应用中心界面
    public static void EnterPlatform()
    {
        javaObject.Call("ShowPlatform");
    }

    // 显示其他用户登录
    public static void ShowRelogin()
    {
        javaObject.Call("ShowRelogin");
    }

    // 显示隐藏浮标
    public static void ShowSprite(bool show)
    {
        if (show)
            javaObject.Call("SDK_doShowSprite");
        else
            javaObject.Call("SDK_doDissmissSprite");
    }

    // 检查N宝余额（调用之后，不马上更新_balance余额）
    public static void RefreshBalance()
    {
        // The new balance arrives later in NCCheckBalanceCallbackSuccess or
        // NCCheckBalanceCallbackFailed.
        javaObject.Call("SDK_doGetUserBalance");
    }

    #endregion


}
