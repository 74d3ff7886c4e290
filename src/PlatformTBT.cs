/*
 * Handles a platform's string notifications for login, leaving the platform UI, session expiry and
 * init. Flags tell a first login apart from an account switch. Native parameters arrive as
 * key=value pairs joined by '&', which GetReturnDicFromNative turns into a dictionary. Purchases
 * are approved at once, and a pending pay is treated as successful when the leave-platform notice
 * arrives with _isWaitForPay set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using AutoGenerate.Data;

public class PlatformTBT : PlatformBase 
{
    public delegate void NativeStringDelegate(string str); // 接收native的回调函数声明
    const int AppId = 0;

    private bool _isInitFinished = false;       //是否已经初始化
    private bool _isWaitForPay;                 //启动支付界面
    private bool _isChangingAccount;            //切换账号

    /// <summary>
    /// Static, so shared by every instance. Once the first login succeeds, _hasLogin stays true in
    /// this class and later successful logins count as account switches.
    /// </summary>
    private static bool _hasLogin = false;      //是否已经保持登陆状态
    private static string _loginUin = string.Empty;         //登陆的终端ID

    //关掉登录标记
    private bool _hasOpenedCenterFromInGame;
    

    #region 方法
    // 初始化平台
    public override void InitPlatform()
    {
	}

    /* 点击登录*/
    public override void ShowLoginWindows()
    {
    }

    /* 登陆异常 */
    public override void OnLoginFailed()
    {
        StartCoroutine(DelayShowLogin());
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
    }

    public override void ShowCenterWindows()
    {
        // Only records that the center was opened during a game. A later login success with a game
        // loaded then asks the player to confirm quitting.
        _hasOpenedCenterFromInGame = true;
        //ios平台没有这个平台中心功能
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        TryToBuyItemCallback(true);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        base.SendBuyItemToServer(record, callback);

        var product = IAPChecker.GetConfigFromPGID(record.pid);

        string payDesc = Localization.instance.Get(product.title);
    }
    #endregion

    /* 回调实现 */
    #region 回调
    public Dictionary<string, string> GetReturnDicFromNative(string param)
    {
        // Null or empty input returns null. E.g. "result=1&error=x" gives result→1 and error→x.
        // "a=b=c" is logged but still stores a→b, and a piece without '=' is logged and skipped.
        // For a repeated key, the last value wins.
        if (string.IsNullOrEmpty(param))
            return null;

        var ss = param.Split('&');
        var dic = new Dictionary<string, string>();
        foreach (var p in ss)
        {
            var ps = p.Split('=');
            if (ps.Length != 2)
            {
                Debug.LogError("Wrong param:"+p);
                if (ps.Length < 2)
                    continue;
            }
            dic[ps[0]] = ps[1];
        }
        return dic;
    }

    //登录模块通知。
    private void kNdCPLoginNotification(string param)
    {
        Debug.Log("kNdCPLoginNotification:" + param);
        var dic = GetReturnDicFromNative(param);
        string v=string.Empty;
        //param关键内容 'result' = 1 ：登录成功；如果'result' = 0则登录失败
        if(dic.TryGetValue("result", out v) && v== "1")
        {
            //获取玩家的ID
            string uid = getPlayerID();
            //玩家的会话ID
            string session = getSession();

            Debug.LogWarning("login uin:" + uid);
            // The first successful login stores the uid and logs in through LoginHelper. Later
            // successes are switches and never call LoginHelper here.
            if (_hasLogin == false)
            {
                _hasLogin = true;
                _loginUin = uid;
                LoginHelper.Instance.TBTLogin(uid.ToString(), session, PlatformManager.Instance.LePlatformLoginResult);
            }
            else
            {
                Debug.Log("change account, show center:" + _isShowCenter);
                //非游戏中切换账户
                if (_isShowCenter == true)
                {
                    _isChangingAccount = true;
                }
                //游戏中 在点击平台中心 则进入平台中心再返回时 重新重载角色 而不发生退出
                else if (Level.Instance != null && _hasOpenedCenterFromInGame == true)
                {
                    Debug.Log("show quit.");
                    PlatformManager.Instance.ShowQuitGameConfirm();
                }
                //未开启游戏状况下的重登陆行为 会在Login界面在重载一次实现切换
            }
        }
        else
        {
            Debug.Log("login failed:" + dic["error"]);
            // A failure after an earlier login asks the player to confirm quitting. Before any
            // login, it only logs.
            if (_hasLogin == true)
            {
                PlatformManager.Instance.ShowQuitGameConfirm();
            }
            else
            {
                Debug.Log("login failed");
            }
        }
    }

    //登录模块通知。
    private void kNdCPLeavePlatformNotification(string param)
    {
        Debug.Log("kNdCPLeavePlatformNotification:" + param);

        //出现界面之后 必须至少有一次 得到请求相关操作才执行之后的逻辑 以此排除在启动sdk时 得到的回调
        bool isVerifyLeaveOperation = true;

        //针对parm做一个判断条件 只有第一次收到的明确的回调才执行之后的步骤 为了规避调用平台界面时 接受到的诸如[[1]]的回调
        if (_isShowCenter == true)
        {
            _isShowCenter = false;
        }

        // Only the first matching branch runs, checked in this order: not logged in, account
        // change, then pending pay. So an account change uses up the notice even while a pay is
        // pending.
        if (_hasLogin == false)
        {
            Debug.Log("login failed and not login");
        }
        else if (_isChangingAccount == true)
        {
            _isChangingAccount = false;

            //五阳平台的特殊点击按钮，点击“登陆设置”且切换完账号会回到正常界面，点击“帐号中心”切换完账号会弹出退出游戏框
            PlatformManager.Instance.ShowQuitGameConfirm();
        }
        else if (isVerifyLeaveOperation == false)
        {
            PlatformManager.Instance.ShowQuitGameConfirm();
        }
        else if (_isWaitForPay == true)
        {
            _isWaitForPay = false;
            //回调支付结果 在平台支付界面返回前假设已经成功
            BuyItemResultCallback(true);
        }
    }

    // 登陆状态失效时通知，当需要重新登录时，游戏需要弹出登录界面或者弹出确认退出游戏界面
    private void kNdCPSessionInvalidNotification(string param)
    {
        Debug.Log("kNdCPSessionInvalidNotification:" + param);

        //当用户账号锁定或者session已失效时触发，游戏会立即弹出Toast提示“会话已过期，将重新登录！”，
        //提示toast结束后自动重新打开平台登录界面
        PlatformManager.Instance.ReLogin();

    }

    // 初始化平台完成时通知
    private void kNdCPInitDidFinishNotification(string param)
    {
        Debug.Log("kNdCPInitDidFinishNotification:" + param);
        // WaitForInitAndShowLoginWindows polls this flag every 0.1 s.
        _isInitFinished = true;
    }

    //检查应用更新完成时通知
    private void appVersionUpdateDidFinish(string param)
    {
        Debug.Log("appVersionUpdateDidFinish:" + param);
    }

    //查询充值结果通知
    private void searchPayResultInfoDidFinish(string param)
    {
        Debug.Log("searchPayResultInfoDidFinish:" + param);
    }
    #endregion

    /*  方法接口定义 */

    /* 充值接口 */
    public static void payForCoin(string cooOrderSerial, int needPayCoins, string payDescription)
    {
    }

    /* 切换账户 */
    public static void loginOut()
    {
    }

    /* 判断是否保持登录 */
    public static bool isLogined()
    {
        return false;
    }

    /* 进入平台 */
    public static void enterCenter()
    {
    }

    /* 检查更新 */
    public static bool checkUpdate()
    {
        return true;
    }

    /* 获取玩家的TBT帐号 */
    public static string getPlayerID()
    {
        return string.Empty;
    }

    /* 获取QD昵称 */
    public static string getNickName()
    {
        return string.Empty;
    }

    /* 获取会话ID */
    public static string getSession()
    {
        return string.Empty;
    }

}
