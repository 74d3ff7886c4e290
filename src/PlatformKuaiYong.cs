/*
 * Holds login until a native network check reports back, then loads ui_loading. Purchases go to
 * KuaiYongBuyIap with record.time as the order id. NCClosePayViewCallBack fails the pre-purchase
 * callback on cancel or failure, and in every case hides the SDK view after a short delay.
 */
using UnityEngine;
using System.Collections;

public class PlatformKuaiYong : PlatformBase
{
    /// <summary>
    /// Starts false; only OnNetStatusOkCallBack sets it, so login waits for that callback.
    /// </summary>
    private bool _isNetStatusOk = false;
    
	public override void InitPlatform()
	{
        NativeBridges.StartBlockCheckNetworkStatus(OnNetStatusOkCallBack);
	}
	
    private void OnNetStatusOkCallBack (string param)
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

    private IEnumerator WaitForNetOkAndLogin()
    {
        while(!_isNetStatusOk)
        {
            yield return new WaitForSeconds(1.0f);
        }
        Application.LoadLevel("ui_loading");
    }

	public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
	{
		base.TryToBuyItem(record, callback);
		TryToBuyItemCallback(true);
	}
	
	public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
	{
		AutoGenerate.Data.IAPConfig iap = IAPChecker.GetConfigFromPGID(record.pid);
		KuaiYongBuyIap(record.time.ToString(), MapDataCollection.PlayerId.ToString(), IAPChecker.GetIapTitle(iap), iap.pp_money);
	}

    public override void OnPause(bool pause)
    {
    }
   		
    private IEnumerator DelayCloseSDKView()
    {
        yield return new WaitForSeconds(0.08f);
        KuaiYongHideSdkView();
    }

    private const string CLOSE_VIEW_PENDING = "pending";
    private const string CLOSE_VIEW_CANCEL = "cancel";
    private const string CLOSE_VIEW_FAILED = "failed";
    
    public void NCClosePayViewCallBack(string param)
    {
        Debug.Log("NCClosePayViewCallBack:" + param);
        string state = param.ToLower();
        // Compared after lowercasing. "cancel" and "failed" fail and clear the pre-purchase
        // callback, while "pending" or any other value only waits.
        if(state.Equals(CLOSE_VIEW_CANCEL) || state.Equals(CLOSE_VIEW_FAILED))
        {
            if (TryToBuyItemCallback != null)
                TryToBuyItemCallback(false);
            
            TryToBuyItemCallback = null;
        }
        else
        {
            Debug.Log("WAIT FOR SERVER RESPONSE.");
        }
        // The hide is scheduled in every branch and runs 0.08 s later.
        StartCoroutine(DelayCloseSDKView());
    }

    private static void KuaiYongBuyIap(string orderId, string playerId, string iapTitle, float price)
    {
    }
	
	private static void KuaiYongHideSdkView()
    {
    }
}
