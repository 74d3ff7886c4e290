/*
 * Runs Android in-app billing through a Java IapWrapper object and sends conversion events through
 * ArtAdManager and ArtLtvManager. InitPlatform sets up the tracking managers and forces the
 * wrapper to be created. The wrapper reports back through the private On* string methods. Once
 * setup succeeds, UpdateIABItems sends the SKU list, at most once per interval. The query result
 * updates prices in StoreConfig and queues pending purchases in GoogleIabChecker. A purchase goes
 * out with purchase and comes back in OnIABPurchaseFinished. A consume goes out with consume, and
 * its result tells GoogleIabChecker and sends an LTV conversion for that SKU.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Data;
using jp.co.art.sdk;

public class PlatformGGMMAndroid : PlatformBase
{
	/// <summary>
	/// Each point is sent to sendLtvConversion as its int value, so the numbers here are what gets
	/// transmitted, not the declaration order.
	/// </summary>
	public enum ArtLtvCVPPointType
	{
		GameStart = 89,
        TutorialFinished = 98,
		IapVip1 = 90,
	    IapVip2 = 91,
	    IapGem1 = 92,
	    IapGem2 = 93,
	    IapGem3 = 94,
	    IapGem4 = 95,
	    IapGem5 = 96,
	    IapGem6 = 97
	}
	
	private const bool ENABLE_LOG = true;
	/// <summary>
	/// Because IsPublic is false, Base64EncodedPublicKey and JavaObjectName return the test key and
	/// the test wrapper class; setting it true switches both together.
	/// </summary>
	private const bool IsPublic = false;
    private const string _testBase46Key = "YOUR_TEST_BASE64_PUBLIC_KEY";
    private const string _publicBase46Key = "YOUR_BASE64_PUBLIC_KEY";

	private const string _testJavaObjectName = "com.evlevex.gogomomo.test.IapWrapper";
	private const string _javaObjectName = "com.evlevex.gogomomo.IapWrapper";

	private const string ART_SERVER_URL = "YOUR_ART_CONVERSION_KEY";
	private const int ART_APP_ID = 0;
	/// <summary>
	/// Maps a product id to its LTV point; it is filled once in the static constructor.
	/// SendArtLtvDataForIap indexes it directly, so a SKU missing from it throws
	/// KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<string, ArtLtvCVPPointType> IAPForCVPPointMap;

    private bool _supportIAB = false;
	private long _lastUpdatedTime = 0;
	private StoreConfig _config = null;
	
	private static AndroidJavaObject _javaObject = null;

	private bool _isNetStatusOk = true;

    /// <summary>
    /// JSON keys read from the wrapper's result strings; "pending" holds a list in query results
    /// and a single purchase in purchase and consume results.
    /// </summary>
    private const string IAB_KEY_RESULT = "ret";
    private const string IAB_KEY_PENDING_PURCHASE = "pending";
    private const string IAB_KEY_SKU_DETAIL = "detail";

    /// <summary>
    /// "ret" must equal this exactly in the query, purchase and consume handlers; only
    /// OnIABSetupFinished lowercases before comparing.
    /// </summary>
    private const string LIB_IAB_RESULT_SUCCESS = "true";
    private const string LIB_IAB_RESULT_FAIL = "false";

    /// <summary>
    /// Seconds between SKU refreshes.
    /// </summary>
    private int INTERVAL_UPDATE_ITEMS_FROM_GOOGLE = 600;

	private bool NeedUpdateItemsFromGoogle
    {
        get {
            // True before the first refresh (0), or when more than 600 s have passed: last 1000
            // and now 1700 gives 700 > 600 and a refresh, while now 1500 gives 500 and no refresh.
            return (_lastUpdatedTime == 0) || ((TimerManager.GetSecondFromTodayDateTime() - _lastUpdatedTime) > INTERVAL_UPDATE_ITEMS_FROM_GOOGLE);
        }
    }
	
    static PlatformGGMMAndroid()
    {
        _javaObject = null;
        Dictionary<string, ArtLtvCVPPointType> map = new Dictionary<string, ArtLtvCVPPointType>();
        map.Add("mtheros_vip_1", ArtLtvCVPPointType.IapVip1);
        map.Add("mtheros_vip_2", ArtLtvCVPPointType.IapVip2);
        map.Add("mtheros_iap_1", ArtLtvCVPPointType.IapGem1);
        map.Add("mtheros_iap_2", ArtLtvCVPPointType.IapGem2);
        map.Add("mtheros_vip_3", ArtLtvCVPPointType.IapGem3);
        map.Add("mtheros_vip_4", ArtLtvCVPPointType.IapGem4);
        map.Add("mtheros_vip_5", ArtLtvCVPPointType.IapGem5);
        map.Add("mtheros_vip_6", ArtLtvCVPPointType.IapGem6);

        IAPForCVPPointMap = map;
    }

    private static string Base64EncodedPublicKey
    {
        get
        {
            if (IsPublic)
            {
                return _publicBase46Key;
            }
            else
            {
                return _testBase46Key;
            }
        }
    }

    private static string JavaObjectName
    {
        get
        {
            if (IsPublic)
            {
                return _javaObjectName;
            }
            else
            {
                return _testJavaObjectName;
            }
        }
    }

	private static AndroidJavaObject javaObject
	{
		get
		{
			if (_javaObject == null)
			{
				// Built with the public key and the name of the platform's GameObject, which the
				// Java side needs to address On* callbacks back to this object.
				_javaObject = new AndroidJavaObject(JavaObjectName, Base64EncodedPublicKey, PlatformBase.Instance.gameObject.name);
				Debug.Log("Create JavaObject from string:" + JavaObjectName);
			}
			return _javaObject;
		}
	}

	public override void InitPlatform()
	{
		Application.targetFrameRate = 30;
        InitArtSdk();
		// Reading the property here makes the wrapper get created during init instead of on the
		// first purchase.
		AndroidJavaObject jo = javaObject;
	}
	
	public override void ShowLoginWindows()
	{
		// _isNetStatusOk starts true, so this loads ui_loading at once unless something has
		// cleared it.
		StartCoroutine(WaitForNetOkAndLogin());
	}

    public override bool SupportGoogleIAB()
    {
        return _supportIAB;
    }

    private void OnNetStatusOkCallBack(string param)
    {
        _isNetStatusOk = true;
    }

    private IEnumerator WaitForNetOkAndLogin()
    {
        while (!_isNetStatusOk)
        {
            yield return new WaitForSeconds(1.0f);
        }
        Application.LoadLevel("ui_loading");
    }

	public override bool CanUseBraleriaAccount()
	{
		return true;
	}
	
	public override bool ShowWeibo()
	{
		return true;
	}
	
	public override bool ShowBBS()
	{
		return false;
	}
	
	public override bool ShowManageAccount()
	{
		return false;
	}

	public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
	{
		base.TryToBuyItem(record, callback);
		// Pre-purchase reports success immediately; the real outcome arrives in
		// OnIABPurchaseFinished.
		TryToBuyItemCallback(true);
	}
	
	public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
	{
		base.SendBuyItemToServer(record, callback);
		IAPConfig iap = IAPChecker.GetConfigFromPGID(record.pid);
		// Sends the configured product_id together with record.receipt to the wrapper's purchase
		// method.
		javaObject.Call("purchase", iap.product_id, record.receipt);
	}

    public override void ConsumeGoogleIabPurchase(string sku)
    {
        Debug.Log("ConsumeGoogleIabPurchase" + sku);
        javaObject.Call("consume", sku);
    }
    public override void UpdateIABItems()
    {
        // Skipped until OnIABSetupFinished reports success, and whenever the last refresh is
        // within the interval.
        if (SupportGoogleIAB() && NeedUpdateItemsFromGoogle)
        {
            if (_config == null)
            {
                _config = new StoreConfig();
            }
            _config.RebuildConfigMap();
            string sku = _config.GetItemStringForStoreKit();
            Debug.Log("iap config str:" + sku);
            // Stamped before the Java call, so the interval counts from the request and not from
            // the query reply.
            _lastUpdatedTime = TimerManager.GetSecondFromTodayDateTime();
            javaObject.Call("updateItemsFromGoogle", sku);
        }
    }
	public override string GetPlatformCurrency()
	{
		return string.Empty;
	}

	private void InitArtSdk()
	{
		_adManager = new ArtAdManager("http://", ART_APP_ID);
		_adManager.sendConversion(ART_SERVER_URL);

		_artLtvManager = new ArtLtvManager(_adManager);
	}

	public static void SendArtLtvData(ArtLtvCVPPointType point)
	{
		_artLtvManager.sendLtvConversion((int)point);
	}

	/// <summary>
	/// Looks up the price config and the LTV point by SKU and sets the price before sending, with
	/// the player id as a string.
	/// </summary>
	public static void SendArtLtvDataForIap(string sku)
	{
		string productId = sku;
		IAPConfig iap = IAPChecker.GetConfigFromPGID(sku);
		ArtLtvCVPPointType point = IAPForCVPPointMap[productId];
		_artLtvManager.setPrice(iap.pp_money);
		_artLtvManager.sendLtvConversion((int)point, UtilityEx.GetStringForPlayerId(MapDataCollection.PlayerId));
	}

    public StoreConfig GetStoreConfig()
    {
        return _config;
    }
        
    private static ArtAdManager _adManager = null;
	private static ArtLtvManager _artLtvManager = null;

    private void OnIABSetupFinished(string result)
    {
        Debug.Log("OnIABSetupFinished:" + result);
        // Case-insensitive, so "True" also enables billing; any other value leaves it off.
        if (LIB_IAB_RESULT_SUCCESS == result.ToLower())
            _supportIAB = true;
    }

    private void OnIABQueryFinished(string result)
    {
        Debug.Log("OnIABQueryFinished:" + result);
        // The cast requires the result to be a JSON object.
        Dictionary<string, object> jo = (Dictionary<string, object>)Json.Deserialize(result);
        if (jo.ContainsKey(IAB_KEY_RESULT))
        {
            bool ret = ((string)jo[IAB_KEY_RESULT] == LIB_IAB_RESULT_SUCCESS);
            if (ret)
            {
                if (jo.ContainsKey(IAB_KEY_SKU_DETAIL))
                {
                    // Add throws if the detail list repeats a SKU.
                    Dictionary<string, string> priceDic = new Dictionary<string, string>();
                    List<object> lstDetail = (List<object>)jo[IAB_KEY_SKU_DETAIL];
                    if (lstDetail != null && lstDetail.Count > 0)
                    {
                        foreach (object detailString in lstDetail)
                        {
                            GoogleIabItemDefines.SkuDetails detail = GoogleIabItemDefines.SkuDetails.CreateFromJson((string)detailString);
                            priceDic.Add(detail.mSku, detail.mPrice);
                        }
                    }
                    // _config is created only in UpdateIABItems, so this relies on that method
                    // having run before the query reply arrives.
                    _config.UpdatePriceByDic(priceDic);
                }

                if (jo.ContainsKey(IAB_KEY_PENDING_PURCHASE))
                {
                    List<object> lstPending = (List<object>)jo[IAB_KEY_PENDING_PURCHASE];
                    if (lstPending != null && lstPending.Count > 0)
                    {
                        foreach (object pendingString in lstPending)
                        {
                            // Each pending purchase is queued in GoogleIabChecker.
                            GoogleIabItemDefines.Purchase p = GoogleIabItemDefines.Purchase.CreateFromJson((string)pendingString);
                            GoogleIabChecker.Instance.AddPurchase(p);
                        }
                    }
                }
            }
        }
    }

    private void OnIABPurchaseFinished(string result)
    {
        Debug.Log("OnIABPurchaseFinished:" + result);
        Dictionary<string, object> jo = (Dictionary<string, object>)Json.Deserialize(result);
        if (jo.ContainsKey(IAB_KEY_RESULT))
        {
            bool ret = ((string)jo[IAB_KEY_RESULT] == LIB_IAB_RESULT_SUCCESS);
            if (ret)
            {
                // On success the purchase is queued and the method returns without touching the
                // callbacks. A missing "ret" or any other value falls through and fails and clears
                // both callbacks.
                GoogleIabItemDefines.Purchase p = GoogleIabItemDefines.Purchase.CreateFromJson((string)jo[IAB_KEY_PENDING_PURCHASE]);
                GoogleIabChecker.Instance.AddPurchase(p);
                return;
            }
        }

        if (TryToBuyItemCallback != null)
            TryToBuyItemCallback(false);

        if (BuyItemResultCallback != null)
            BuyItemResultCallback(false);

        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }

    private void OnIABConsumeFinished(string result)
    {
        Debug.Log("OnIABConsumeFinished:" + result);
        Dictionary<string, object> jo = (Dictionary<string, object>)Json.Deserialize(result);
        if (jo.ContainsKey(IAB_KEY_RESULT))
        {
            bool ret = ((string)jo[IAB_KEY_RESULT] == LIB_IAB_RESULT_SUCCESS);
            if (ret)
            {
                GoogleIabItemDefines.Purchase p = GoogleIabItemDefines.Purchase.CreateFromJson((string)jo[IAB_KEY_PENDING_PURCHASE]);
                // Only a successful consume updates GoogleIabChecker and sends the LTV event; a
                // failed consume is just logged.
                GoogleIabChecker.Instance.ConsumePurchase(p.mSku, ret);
                SendArtLtvDataForIap(p.mSku);
            }
        }
    }

    private void NCQuitApplication(string param)
    {
        // Saves before quitting when a player exists (nonzero id); otherwise it quits directly.
        if (MapDataCollection.PlayerId != 0)
            Level.Instance.SaveGameAndQuit();
        else
            Application.Quit();
    }
}
