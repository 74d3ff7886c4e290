/*
 * Connects the game to an Android billing SDK through the current Unity activity. Login does not
 * go through the SDK: once the network callback sets _isNetStatusOk the ui_loading scene is
 * loaded, and a failed login retries that after one second. Purchases send the product's pay code
 * and the record receipt to NdUniPayAsyn. NCPBuyResultNotification, which nothing here calls, maps
 * result codes 102 and 104 to success and clears both base callbacks.
 */
using UnityEngine;
using System.Collections;
using AutoGenerate.Data;

public class PlatformMM : PlatformBase
{
    private const int PurchaseCode_ORDER_OK = 102;              // 订货鉴权成功
    private const int PurchaseCode_AUTH_OK = 104;               // 交易鉴权成功
    private const string AppId = "YOUR_MM_APP_ID";
    private const string AppKey = "YOUR_MM_APP_KEY";

    #region AndroidSDK
    static AndroidJavaClass jc = null;
    private static AndroidJavaObject _javaObject;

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
    #endregion

    private bool _isInitFinished;

    private bool _hasLogin;

    public static string RechargeCallbackURL;

    private bool _isNetStatusOk;

    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;
        // The SDK is initialised first; the network check then decides when ShowLoginWindows may
        // load the scene.
        InitSDK(true);
        NativeBridges.StartBlockCheckNetworkStatus(OnNetStatusOkCallBack);
    }
    void OnNetStatusOkCallBack(string param)
    {
        _isNetStatusOk = true;
    }

    public override bool CanUseBraleriaAccount()
    {
        return true;
    }

    public override void ShowLoginWindows()
    {
        StartCoroutine(WaitForNetOkAndLogin());
    }

    IEnumerator WaitForNetOkAndLogin()
    {
        while (!_isNetStatusOk)
        {
            // Rechecks once a second until OnNetStatusOkCallBack has run.
            yield return new WaitForSeconds(1f);
        }
        Application.LoadLevel("ui_loading");
    }

    public override bool ShowManageAccount()
    {
        return false;
    }

    public override void OnLoginFailed()
    {
        StartCoroutine(DelayShowLogin());
    }

    IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1f);
        ShowLoginWindows();
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);

        TryToBuyItemCallback(true);
    }
    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        base.SendBuyItemToServer(record, callback);
        IAPConfig config = IAPChecker.GetConfigFromPGID(record.pid);
        // The config's product_id serves as the pay code, and the receipt travels with it as extra
        // data.
        NdUniPayAsyn(config.product_id, record.receipt);
    }

    protected override bool HasSpecialConfig()
    {
        return true;
    }

    public bool ShowFakeIAP()
    {
        string config = GetSpecialConfig("show_fake_iap");
        // True only when the special config value show_fake_iap reads "true" in any letter case; a
        // missing or empty value gives false.
        if(string.IsNullOrEmpty(config) 
            || config.ToLower() != "true")
        {
            return false;
        }
        return true;
    }

    void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);

        _isInitFinished = true;
    }

    void NCPBuyResultNotification(string param)
    {
        int code = param.GetIntFromString();
        // Either success code fires the result callback with true, and every other code reports
        // false. TryToBuyItemCallback is only cleared here, never invoked.
        if (code == PurchaseCode_ORDER_OK || code == PurchaseCode_AUTH_OK)
        {
            BuyItemResultCallback(true);
        }
        else
        {
            Debug.Log("payment failed:" + param);
            if (BuyItemResultCallback != null)
            {
                BuyItemResultCallback(false);
            }
        }

        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    void NCQuitApplication(string param)
    {
        Debug.Log("NCQuitApplication!");
        if (MapDataCollection.PlayerId != 0)
        {
            Level.Instance.SaveGameAndQuit();
        }
        else
        {
            Application.Quit();
        }
    }

    public void NdUniPayAsyn(string payCode, string extraData)
    {
        Debug.Log("NdUniPayAsyn payCode:" + payCode + ",extraData:" + extraData);
        javaObject.Call("NdUniPayAsyn", payCode, extraData);
    }

    public static void InitSDK(bool isLandScape)
    {
        javaObject.Call("InitSDK", AppId, AppKey);
    }
}
