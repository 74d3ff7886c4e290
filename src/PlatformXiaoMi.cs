/*
 * Connects the game's platform layer to a vendor Android SDK through the current Unity activity.
 * The static wrappers call Java methods by name, and the NC* methods are the SDK's callbacks, each
 * taking a string. Login waits until init is marked done, and on a zero result code it reads the
 * player id and session from PlayerPrefs and hands them to LoginHelper. A purchase sets
 * _isWaitForCharge and calls NdUniPayAsyn. Its outcome reaches BuyItemResultCallback either from
 * NCPBuyResultNotification or, when the SDK screen closes, from NCLeavePlatformNotification.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Data;

//小米的Android平台调用
public class PlatformXiaoMi : PlatformBase
{    
    /// <summary>
    /// InitPlatform passes this to InitSDK together with AppString.
    /// </summary>
    const int AppKey = 0;
    const string AppString = "YOUR_XIAOMI_APP_KEY";
    const int MI_XIAOMI_GAMECENTER_SUCCESS = 0;
    /// <summary>
    /// Payment error codes compared in NCPBuyResultNotification.
    /// </summary>
    const int MI_XIAOMI_GAMECENTER_ERROR_PAY_CANCEL = -18004;
    const int MI_XIAOMI_GAMECENTER_ERROR_PAY_FAILURE = -18003; 
    const int MI_XIAOMI_GAMECENTER_ERROR_ACTION_EXECUTED = -18006;


    static AndroidJavaObject _javaObject = null;
    //静态类中调用 Activity对象方法
    static AndroidJavaObject javaObject
    {
        get
        {
            // Resolved once on first use from UnityPlayer.currentActivity and cached; this also
            // fills the static jc.
            if (_javaObject == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }
    //初始化完毕后可开始调用SDK接口
    bool _isInitFinished = false;
    bool _hasLogin = false;
    string _qihuId = null;

    /// <summary>
    /// Set when a charge is sent; NCLeavePlatformNotification treats leaving the SDK screen while
    /// this is set as a successful charge.
    /// </summary>
    bool _isWaitForCharge = false;

    bool _isWaitForAccountChange = false;

    string _authorizationCode;

	public static string RechargeCallbackURL = null;

    long _loginPGID = -1L;
    //Sdk初始化
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;  //帧数过低会导致支付无法返回，过高会导致手机耗电量大。
        
        InitSDK(AppKey, AppString);
    }
    public override void ShowLoginWindows()
    {        
        // The coroutine polls every 0.1 s until init finishes, so a login request made before SDK
        // init is delayed, not lost.
        StartCoroutine( WaitForInitAndShowLoginWindows() );
    }
    public override void ShowCenterWindows()
    {
        _isShowCenter = true;
        // NCLeavePlatformNotification clears this flag again when the SDK screen closes.
        EnterPlatform();
    }
    public override bool ShowManageAccount()
    {
		return false;
    }
    public override void OnLoginFailed()
    {
        // Retries after one second through ShowLoginWindows, so the retry also goes through the
        // init wait.
        StartCoroutine(DelayShowLogin());
    }
    public override void ClearLoginInfo()
    {
        _isShowCenter = false;
        _isWaitForCharge = false;
        _hasLogin = false;
        _loginPGID = -1L;
    }
    public override string GetPlatformCurrency()
    {
        return "米币";
    }

    #region Internal Functions
    IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1);
        ShowLoginWindows();
    }
    IEnumerator WaitForInitAndShowLoginWindows()
    {
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }
        ShowLogin();
    }
    
   
    #endregion

    #region Public PlatformBase Function  
    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        // No SDK check comes before buying: the try step reports success right after the base
        // handler runs.
        TryToBuyItemCallback(true);
    }

    //调用sdk函数
    public override void SendBuyItemToServer(IAPRecord record, PlatformBase.DelegateResult callback)
    {
        // Set before the SDK call so that a leave notification for this charge is recognised.
        _isWaitForCharge = true;
        base.SendBuyItemToServer(record, callback);

        IAPConfig config = IAPChecker.GetConfigFromPGID(record.pid);
        Role playerRole = Level.Instance.PlayerRole;
        int crystal = playerRole.Crystal;
        int vip = VipManager.Instance.vipLevel;
        int level = playerRole.PlayerLevel;
        string rolename = playerRole.NickName;
        string clanName = playerRole.ClanManager.ClanName;
        string roleId = UtilityEx.GetStringForPlayerId(MapDataCollection.PlayerId);
		// The order id is the record's time as text, so two records with the same time produce the
		// same order id.
		string orderId = record.time.ToString();
        // The same fixed server name is passed to the SDK for every charge.
        string server = "server_luffy";
        // The player id goes in the desc slot. The price is config.pp_money, which NdUniPayAsyn's
        // own comment describes as being in fen.
        NdUniPayAsyn(orderId, config.pp_money,
            MapDataCollection.PlayerId.ToString(),
            crystal.ToString(),
            vip.ToString(),
            level.ToString(),
            rolename,
            clanName,
            roleId,
            server);
    }

    #endregion

    #region SDK CallBack
    //sdk初始化回掉
    void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);
        // This releases WaitForInitAndShowLoginWindows from its polling loop.
        _isInitFinished = true;
    }

    //切换登录账号
    void NCPLoginNotification(string param)
    {
        if (IsShowDebugLog)
        {
            Debug.Log("NCPLoginNotification:" + param);
        }
        // A login notification that arrives before the init callback counts as init done.
        // StopAllCoroutines ends the polling coroutine so it cannot open a second login window,
        // but it also stops any other coroutine on this component, such as DelayShowLogin.
        if (!_isInitFinished) {
            _isInitFinished = true;
            StopAllCoroutines();
        }

        int result = UtilityEx.GetIntFromString(param);
        // Zero means success. Any other value goes to OnLoginFailed, which reopens the login
        // window after a second, so repeated failures keep retrying.
        if( result == 0 )
        {
            _authorizationCode = param;

            //获取第三方平台用户id
            //接着通过这个用户id去获取第三方平台服务器返回的凭证。 
            string playerID = getPlayerID();
            string session = getSession();
            LoginHelper.Instance.XiaoMiLogin(playerID, session, PlatformManager.Instance.LePlatformLoginResult);
        }
        else
        {
            OnLoginFailed();
            Debug.LogError("Recieved Empty Access Token!");
        }
    }

    //支付结果回掉 
    void NCPBuyResultNotification(string param)
    {        
        int result = UtilityEx.GetIntFromString(param);
        if (result == MI_XIAOMI_GAMECENTER_SUCCESS)
        {
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
            }
        }
        else
        {
            Debug.Log("payment failed:" + param);
            // Only the cancel and failure codes report false. Any other nonzero code,
            // ACTION_EXECUTED included, leaves both callbacks uncalled before they are cleared
            // below.
            if (result == MI_XIAOMI_GAMECENTER_ERROR_PAY_CANCEL || result == MI_XIAOMI_GAMECENTER_ERROR_PAY_FAILURE)
            {
                if (TryToBuyItemCallback != null)
                {
                    TryToBuyItemCallback(false);
                }
                if (BuyItemResultCallback != null)
                {
                    BuyItemResultCallback(false);
                    
                }
            }
        }

        // Both callbacks are dropped after every result. NCLeavePlatformNotification checks for
        // null, so a later leave event cannot report the same purchase a second time.
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }
    
    //界面与画面切换的用户体系退出界面时回掉
    void NCLeavePlatformNotification(string param)
    {
        Debug.Log("NCLeavePlatformNotification:" + param);

        // With a charge outstanding and the callback still set, closing the SDK screen counts as
        // success. If a buy result already arrived, the callback is null and only the flag is
        // reset.
        if (_isWaitForCharge)
        {
            //小米在退出界面时候调用这个，我们模拟一个充值成功，然后继续物品领取过程。
            _isWaitForCharge = false;
            
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(true);
                BuyItemResultCallback = null;
            }
            
        }

        if (_isShowCenter)
        {
            _isShowCenter = false;
        }
    }

    //主界面退出回掉函数
    void NCQuitApplication(string param)
    {
        // A nonzero player id means a game is loaded, so it is saved before quitting; otherwise
        // the app quits directly.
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

    #region private java calls
    
    static AndroidJavaClass jc = null;

    //初始化
    public static void InitSDK(int appId, string appKey)
    {
        // Every wrapper below calls a method on the activity by name, so each name must exist on
        // the Java side.
        javaObject.Call("InitSDK", appId, appKey);
    }

    //登录
    public static void ShowLogin()
    {
        javaObject.Call("ShowLogin");
    }

    //打开悬浮窗口
    public static void EnterPlatform()
    {
        // The Java method called here is DoSdkSettings, not one named EnterPlatform.
        javaObject.Call("DoSdkSettings");
    }
    //第三方平台登录传递Access_token
    public static void SetAccessToken(string token)
    {
        javaObject.Call("OnRecieveAccessToken", token);
    }
    //获取小米平台玩家ID
    public static string getPlayerID()
    {
        // The Java call's return value is ignored, and the id is read from PlayerPrefs instead. It
        // is therefore only current if the Java side stored it before returning, and GetString
        // returns an empty string when the key is absent.
        javaObject.Call("GetPlayerId");
        string _playerID = PlayerPrefs.GetString("ThirdPlatformUid");
        Debug.Log("NdGetPlayerId:" + _playerID);
        return _playerID;
    }
    //获取小米平台nickname（小米平台暂时没有接口返回值，获取将会为空）
    public static string getNickName()
    {
        javaObject.Call("GetPlayerName");
        string _nickName = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("ThirdPlatformNickName:" + _nickName);
        return _nickName;
    }
    //获取sessionID
    public static string getSession()
    {
        javaObject.Call("GetSessionId");
        string _session = PlayerPrefs.GetString("ThirdPlatformSessionId");
        // Only whether a session was received is logged, never its value.
        Debug.Log("ThirdPlatformSessionId:" + (string.IsNullOrEmpty(_session) ? "empty" : "received"));
        return _session;
    }
    //获取登录状态
    public static string getLoginStatus()
    {
        javaObject.Call("GetPlayerLoginStatus");
        string str = PlayerPrefs.GetString("ThirdPlatformLoginStatus");
        Debug.Log("GetPlayerLoginStatus:" + str);
        return str;
    }


    //充值
    //orderId 订单ID  price 物品现价，游戏内的购买价格 （单位是分，仅支持人民币, 游戏货币充值时，如：0.98 元宝需要传98）
    public void NdUniPayAsyn(string orderId, int price, 
        string desc, string gem, string vip, 
		string level, string name, string clan, 
		string roleId, string server )
    {
        if (IsShowDebugLog)
        {
            Debug.Log("NdUniPayAsyn orderId:" + orderId + ",price:" + price + ",desc:" + desc);
        }
        // Arguments go to the Java NdUniPayAsyn in this order, with price as an int.
        javaObject.Call("NdUniPayAsyn", orderId, 
            price, desc, gem, vip,
            level, name, clan,
            roleId, server);
    }

    #endregion

}
