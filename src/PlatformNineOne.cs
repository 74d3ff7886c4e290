/*
 * Handles the 91 channel's login, account-change and payment notifications, while its SDK-facing
 * static functions only return fixed values. Each notification carries a "key=value&key=value"
 * string, which GetReturnDicFromNative splits into a dictionary. A successful login reaches the
 * game server through LoginHelper.NineOneLogin. The first one reports to
 * PlatformManager.LePlatformLoginResult, while later logins and detected account switches go
 * through OnLePlatformReLoginResult, which ends in PlatformManager.ReLogin. The static fields
 * _hasLogin and _loginUin hold the logged-in account across instances.
 */
using System;
using AutoGenerate.Data;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformNineOne : PlatformBase
{

    /// <summary>
    /// Delegate type named in MonoPInvokeCallback on the notification handlers below;
    /// PlatformNineOneAndroid uses it too.
    /// </summary>
    public delegate void NativeStringDelegate(string str);

    private const int NineOneAppId = 0;
    private const string NineOneAppKey = "YOUR_NINEONE_APP_KEY";
    private static bool _hasLogin;
    private bool _isInitFinished;
    /// <summary>
    /// The uin the game logged in with. It is compared with getPlayerID to detect an account
    /// switch.
    /// </summary>
    private static string _loginUin = string.Empty;

    private bool _isChangeingAccount;

    public override void InitPlatform()
    {

    }

    public override void ShowLoginWindows()
    {
    }

    /// <summary>
    /// Reopens the login window one second later through DelayShowLogin.
    /// </summary>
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
    /// Polls every 0.1 seconds until kNdCPInitDidFinishNotification sets _isInitFinished.
    /// </summary>
    IEnumerator WaitForInitAndShowLoginWindows()
    {
        while (!_isInitFinished)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void ShowCenterWindows()
    {
    }

    public override bool ShowWeibo()
    {
        return false;
    }

    public override bool ShowBBS()
    {
        return true;
    }

    public override void EnterBBS()
    {
    }

    public override bool ShowFeedback()
    {
        return true;
    }

    public override void EnterFeedback()
    {
    }

    public override string GetPlatformCurrency()
    {
        return Localization.instance.Get("CURRENCY_NINEONE");
    }

    /// <summary>
    /// Reports true through TryToBuyItemCallback right after the base call; the payment step is
    /// left to SendBuyItemToServer.
    /// </summary>
    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);
        TryToBuyItemCallback(true);
    }

    /// <summary>
    /// Looks up the IAP config for record.pid and builds a title from the localised name. When gem
    /// is positive, that count is appended through the STORE_IAP_GEM_NUM format; for gem 60 the
    /// format is filled with 60. The title is then only logged.
    /// </summary>
    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        base.SendBuyItemToServer(record, callback);
        IAPConfig conf = IAPChecker.GetConfigFromPGID(record.pid);
        string title = Localization.instance.Get(conf.title);
        if (conf.gem > 0)
        {
            title += string.Format(Localization.instance.Get("STORE_IAP_GEM_NUM"), conf.gem);
        }
        Debug.LogWarning("SendBuyItemToServer:" + title);
    }

    public override void OnPause(bool pause)
    {
    }

    #region native callbacks

    /// <summary>
    /// Example: "result=1&amp;error=0" gives {result:"1", error:"0"}. A piece with no '=' is logged
    /// and skipped. A piece with several '=' is logged but keeps only its first two parts, so
    /// "k=a=b" stores k -&gt; "a". A repeated key keeps its last value, and null or empty input
    /// returns null.
    /// </summary>
    public Dictionary<string, string> GetReturnDicFromNative(string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            return null;
        }
        string[] paramArray = param.Split('&');
        Dictionary<string, string> result = new Dictionary<string, string>();
        for (int i = 0; i < paramArray.Length; ++i)
        {
            string[] singleParam = paramArray[i].Split('=');
            if (singleParam.Length != 2)
            {
                Debug.LogError("Wrong param:" + paramArray[i]);
                if (singleParam.Length < 2)
                {
                    continue;
                }
            }
            result[singleParam[0]] = singleParam[1];
        }
        return result;
    }

    /// <summary>
    /// Runs when the user leaves the platform center. If the SDK now reports a different uin, the
    /// new one is stored, the loading animation starts and the game logs in again with it.
    /// </summary>
    private void CheckChangeAccount()
    {
        string uin = getPlayerID();
        string session = getSession();
        if (_loginUin != uin)
        {
            Debug.Log("Account is changeds from:" + _loginUin + ",to:" + uin);
            _loginUin = uin;
            LoadManager.Instance.PlayLoadingAnim();
            LoginHelper.Instance.NineOneLogin(_loginUin, session, OnLePlatformReLoginResult);
        }
    }

    /// <summary>
    /// Stops the animation that CheckChangeAccount started. Success and failure both end in
    /// PlatformManager.ReLogin; success only adds a log line when IsShowDebugLog is set.
    /// </summary>
    private void OnLePlatformReLoginResult(bool success, long pgid)
    {
        LoadManager.Instance.StopLoadingAnim();
        if (success)
        {
            if (IsShowDebugLog)
            {
                Debug.Log("Change Account to:" + pgid);
            }
            PlatformManager.Instance.ReLogin();
        }
        else
        {
            PlatformManager.Instance.ReLogin();
        }
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void kNdCPLoginNotification(string param)
    {
        Debug.Log("kNdCPLoginNotification:" + param);
        Dictionary<string, string> paramDic = GetReturnDicFromNative(param);
        // get the return code
        string strResult = string.Empty;
        // Only "1" counts as success. While the platform center is shown the result is ignored,
        // and CheckChangeAccount handles the account when the center is left. The first success
        // records the uin and reports to PlatformManager; later ones reuse _loginUin with the
        // relogin handler.
        if (paramDic.TryGetValue("result", out strResult) && strResult == "1")
        {
            string uin = getPlayerID();
            string session = getSession();
            Debug.LogWarning("login uin:" + uin);
            if (!_isShowCenter)
            {
                if (!_hasLogin)
                {
                    _hasLogin = true;
                    _loginUin = uin;
                    LoginHelper.Instance.NineOneLogin(uin, session, PlatformManager.Instance.LePlatformLoginResult);
                }
                else
                {
                    LoginHelper.Instance.NineOneLogin(_loginUin, session, OnLePlatformReLoginResult);
                }
            }
        }
        else
        {
            Debug.Log("login failed:" + paramDic["error"]); // result error code            
            if (!_isShowCenter)
            {
                OnLoginFailed();
            }
        }
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void kNdCPBuyResultNotification(string param)
    {
        Debug.Log("kNdCPBuyResultNotification:" + param);
        Dictionary<string, string> paramDic = GetReturnDicFromNative(param);
        string strResult = string.Empty;
        if (paramDic.TryGetValue("result", out strResult) && strResult == "1") // no error?
        {
        }
        else
        {
            string error = paramDic["error"];
            Debug.Log("payment failed:" + error); // result error code
            // "-4004" marks a submitted asynchronous payment, so the purchase attempt is not
            // reported as failed. Every other error reports false to TryToBuyItemCallback, and in
            // both cases BuyItemResultCallback gets false.
            if (error == "-4004")
            {
                Debug.Log("asyn pay!");
            }
            else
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

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void kNdCPLeavePlatformNotification(string param)
    {
        Debug.Log("kNdCPLeavePlatformNotification:" + param);
        // Cleared before the account check, so later login notifications are no longer ignored.
        _isShowCenter = false;
        CheckChangeAccount();
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void kNdCPSessionInvalidNotification(string param)
    {
        Debug.Log("kNdCPSessionInvalidNotification:" + param);
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void kNdCPInitDidFinishNotification(string param)
    {
        Debug.Log("kNdCPInitDidFinishNotification:" + param);
        _isInitFinished = true;
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void appVersionUpdateDidFinish(string param)
    {
        Debug.Log("appVersionUpdateDidFinish:" + param);
    }

    [MonoPInvokeCallback(typeof (NativeStringDelegate))]
    private void searchPayResultInfoDidFinish(string param)
    {
        Debug.Log("searchPayResultInfoDidFinish:" + param);
    }
    #endregion

    #region platform functions
    /// <summary>
    /// These static SDK entry points make no native call here. isLogined returns false, checkUpdate
    /// returns true and the getters return empty strings.
    /// </summary>
    public static void debugMode()
    {

    }

    public static void searchPayResult(string cooOrderSerial)
    {
    }

    public static void uniPay(string cooOrderSerial, string productId, string productName, double productPrice,
                                     double productOriginalPrice, int productCount, string payDescription)
    {

    }

    public static void uniPayAsyn(string cooOrderSerial,
                                         string productId,
                                         string productName,
                                         double productPrice,
                                         double productOriginalPrice,
                                         int productCount,
                                         string payDescription)
    {
    }

    public static void payForCoin(string cooOrderSerial, int needPayCoins, string payDescription)
    {
    }

    public static void U3dNdSetScreenOrientation()
    {
    }

    public static void loginOut()
    {

    }

    public static bool isLogined()
    {
        return false;
    }

    //show 91 center
    public static void enter91()
    {
    }

    public static void enterFeedback()
    {

    }

    public static void enterRecharge()
    {

    }

    public static bool checkUpdate()
    {
        return true;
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
