/*
 * Keeps unverified purchase records and connects the native store to the game. IAPRecord is one
 * purchase identified by its millisecond time, and IAPStoreData holds the records IAPChecker
 * verifies, removing each one from memory and from StoreKit's storage once settled. Store is a
 * scene singleton whose public string callbacks receive the native store's results: readiness,
 * prices, purchases, cancellations and stored records. StoreConfig lists the products the native
 * store is initialised with and carries the prices it reports back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAPRecord
{
    public long time;
    public string pid;
    public string receipt;
    public byte platformType;

    public static IAPRecord CreateRecord(string ipid, string ireceipt, byte itype)
    {
        var itemRecord = new IAPRecord();
        itemRecord.pid = ipid;
        itemRecord.receipt = ireceipt;
        itemRecord.platformType = itype;

        //这个时间戳相当重要
        itemRecord.time = TimerManager.GetMillisecondFromNow();
        return itemRecord;
    }

    /// <summary>
    /// Used when the time comes from storage, so the stored key is kept instead of generating a new
    /// one.
    /// </summary>
    public static IAPRecord CreateRecord(string ipid, string ireceipt, long time, byte itype)
    {
        var itemRecord = new IAPRecord();
        itemRecord.pid = ipid;
        itemRecord.receipt = ireceipt;
        itemRecord.platformType = itype;
        itemRecord.time = time;

        return itemRecord;
    }
}

public class IAPStoreData
{
    /// <summary>
    /// Set by Store.GetStoredIap_CallBack once stored records are loaded; StartCheck waits on this
    /// flag.
    /// </summary>
    public bool IsReady = false;

    public Dictionary<long, IAPRecord> DictionaryRecord = new Dictionary<long, IAPRecord>();

    public void Reset()
    {
        IsReady = false;
        DictionaryRecord.Clear();
    }

    public IAPRecord AddNewRecord(string pid, string receipt, byte type)
    {
        var record = IAPRecord.CreateRecord(pid, receipt, type);
        // Dictionary.Add throws on an existing key, so two records with the same millisecond
        // cannot both be added.
        DictionaryRecord.Add(record.time, record);
        return record;
    }

    public IAPRecord AddNewRecord(string pid, string receipt, byte type, long time)
    {
        var record = IAPRecord.CreateRecord(pid, receipt, time, type);
        DictionaryRecord.Add(record.time, record);
        return record;
    }

    /// <summary>
    /// Returns the first record the dictionary enumerates, or null when empty. Dictionary
    /// enumeration gives callers no ordering by time.
    /// </summary>
    public IAPRecord GetUncheckedRecord()
    {
        if (DictionaryRecord.Count > 0)
        {
            foreach (var itemLog in DictionaryRecord.Values)
            {
                return itemLog;
            }
        }
        else
        {
            return null;
        }
        return null;
    }

    public bool HasRecord(long time)
    {
        return DictionaryRecord.ContainsKey(time);
    }

    /// <summary>
    /// A time that is not held is ignored, so a repeated result for one record does nothing.
    /// </summary>
    public void RemoveRecord(long time)
    {
        if (HasRecord(time))
        {
            DictionaryRecord.Remove(time);
            StoreKit.RemoveStoreRecord(time.ToString());
        }
    }
}

public class Store : MonoBehaviour
{
    public struct PaymentResult
    {
        public string pid;
        public string receipt;
        public long time;
        public bool successed;
        public override string ToString()
        {
            return string.Format("pid:{0}, recipt:{1}, time:{2}, successed{3}",
                pid, receipt, time, successed);
        }
    }

    public delegate void StoreBuyResult(PaymentResult result);
    public delegate void OnStorePriceUpdated();

    public static bool IsWaitingBuyResultFromApple = false;
    public StoreConfig config;

    /// <summary>
    /// This callback is static and single: a later Buy replaces an earlier one's callback, and each
    /// callback fires at most once.
    /// </summary>
    private static StoreBuyResult _buySuccessCallback = null;
    private static OnStorePriceUpdated _onStoreItemUpdated = null;

    private bool _isInited { get; set; }
    private static Store instance = null;

    /// <summary>
    /// Finds or creates the "__Store" object. The same singleton rules as IAPChecker apply through
    /// SetInstance and OnEnable.
    /// </summary>
    public static Store Instance
    {
        get
        {
            if (instance == null)
            {
                // 寻找场景中是否存在商店对象
                GameObject obj = GameObject.Find("__Store");
                if (obj == null)
                {
                    //不存在则自动创建一个商店对象
                    obj = new GameObject("__Store");
                    instance = obj.AddComponent<Store>();
                }
                else
                {
                    instance = obj.GetComponent<Store>();
                }
            }
            return instance;
        }
    }

    private static bool SetInstance(Store inst)
    {
        if (instance == null)
        {
            instance = inst;
        }
        else if (instance != inst)
        {
            return false;
        }
        return true;
    }

    void OnEnable()
    {
        if (SetInstance(this) == false)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs once. It builds the product map from config and passes this GameObject and the JSON
    /// product list to StoreKit.InitWithObjectNameAndItems.
    /// </summary>
    public void Init()
    {
        if (!_isInited)
        {
            config = new StoreConfig();
            config.RebuildConfigMap();

            var itemString = config.GetItemStringForStoreKit();
            DebugLog.LogWarning("Init StoreKit for object : " + gameObject.name);
            DebugLog.LogWarning("Item String : " + itemString);
            StoreKit.InitWithObjectNameAndItems(gameObject, itemString);

            _isInited = true;
        }
    }

    /// <summary>
    /// When StoreKit is not ready, the purchase is skipped and callback is never called.
    /// </summary>
    public void Buy(string productId, StoreBuyResult callback = null)
    {
        if (StoreKit.IsIAPReady)
        {
            IsWaitingBuyResultFromApple = true;
            Debug.LogWarning("buy item:" + productId);
            StoreKit.Buy(productId);
            _buySuccessCallback = callback;
        }
        else
        {
            DebugLog.LogWarning("StoreKit is not ready yet!");
        }

    }

    public bool IsStoreReady()
    {
        return StoreKit.IsIAPReady;
    }

    public bool IsNetworkUseable()
    {
        return NativeBridges.CheckNetworkUseableState();
    }

    public void UpdateStoreItemPrice(OnStorePriceUpdated callback = null)
    {
        // The price callback is one-shot and is cleared by GetPurchasables_CallBack after it
        // fires. A second call before then replaces it.
        _onStoreItemUpdated = callback;
        StoreKit.UpdatePrices();
    }
    /// <summary>
    /// OnStoreKit_BuyComplete_CallBack
    /// </summary>
    public void BuyComplate_CallBack(string result)
    {
        PaymentResult payResult;
        payResult = new PaymentResult();
        // Reads the keys pid, receipt and time from the purchase JSON. time must parse as a long,
        // or long.Parse throws. A missing pid is only logged, and the callback still receives
        // successed = true.
        var dict = Json.Deserialize(result) as System.Collections.IDictionary;

        //! AppStore结果解析
        foreach (var key in dict.Keys)
        {
            if ((string)key == "pid")
                payResult.pid = dict[key].ToString();
            if ((string)key == "receipt")
                payResult.receipt = dict[key].ToString();
            if ((string)key == "time")
                payResult.time = long.Parse(dict[key].ToString());
        }

        if (string.IsNullOrEmpty(payResult.pid))
        {
            Debug.LogWarning("failed to deserialize json!");
        }
        Debug.Log("Buy Success!!!---->" + payResult.pid + ",time:" + payResult.time);
        if (_buySuccessCallback != null)
        {
            payResult.successed = true;
            _buySuccessCallback(payResult);
            _buySuccessCallback = null;
        }
    }
    /// <summary>
    /// OnStoreKit_BuyProduct_CallBack
    /// </summary>
    public void BuyCancel_CallBack(string pid)
    {
        // Reports a failed PaymentResult that carries only pid; receipt stays null and time stays
        // 0.
        DebugLog.LogWarning("Buy Cancel!!!---->" + pid);
        if (_buySuccessCallback != null)
        {
            PaymentResult payResult;
            payResult = new PaymentResult();
            payResult.pid = pid;
            payResult.successed = false;
            _buySuccessCallback(payResult);
            _buySuccessCallback = null;
        }
    }
    /// <summary>
    /// OnStoreKit_GetPurchasables_CallBack
    /// </summary>
    public void GetPurchasables_CallBack(string result)
    {
        // Replaces StoreKit.Purchasables with the reported id-to-price pairs, copies matching
        // prices into config, then fires the one-shot price callback.
        Debug.Log("GetPrices!!!---_>" + result);
        StoreKit.Purchasables.Clear();
        var dict = Json.Deserialize(result) as  System.Collections.IDictionary;
        foreach (var key in dict.Keys)
        {
            DebugLog.Log("Get key: " + key + ", value : " + dict[key]);
            StoreKit.Purchasables[key.ToString()] = dict[key].ToString();
        }

        DebugLog.LogWarning("Update price from appStore.");
        config.UpdatePriceByDic(StoreKit.Purchasables);

        if (_onStoreItemUpdated != null)
        {
            _onStoreItemUpdated();
            _onStoreItemUpdated = null;
        }
    }

    //StoreKit读取本地未校验支付记录完成的回调
    public void GetStoredIap_CallBack(string result)
    {
        // Rebuilds IAPChecker's records from a JSON object whose values are record strings, then
        // sets IsReady, which releases StartCheck's wait.
        var dict = Json.Deserialize(result) as System.Collections.IDictionary;
        IAPChecker.Instance.StoreData.DictionaryRecord.Clear();
        foreach (var key in dict.Keys)
        {
            var itemIAPRecord = new IAPRecord();
            // Each value is split by hand: braces are removed, then the string is split on commas,
            // then on colons. So {"pid":"g1","receipt":"r","time":"12"} yields pid g1, receipt r
            // and time 12. A part that does not split into exactly two pieces, such as a value
            // containing a colon, stops parsing that record.
            var recordString = (string)dict[key];
            recordString = recordString.Replace("{", string.Empty);
            recordString = recordString.Replace("}", string.Empty);
            var recordItems = recordString.Split(',');
            foreach (var curItem in recordItems)
            {
                var recordItem = curItem.Split(':');
                if (recordItem.Length != 2)
                {
                    break;
                }
                var resultKey = recordItem[0].Replace("\"", string.Empty);
                var resultValue = recordItem[1].Replace("\"", string.Empty);
                if (resultKey == "pid")
                {
                    itemIAPRecord.pid = resultValue;
                }
                if (resultKey == "receipt")
                {
                    itemIAPRecord.receipt = resultValue;
                }
                if (resultKey == "time")
                {
                    itemIAPRecord.time = long.Parse(resultValue);
                }
            }
            // The platform is always the current one, since stored strings carry none. A missing
            // time stays 0, and a repeated time makes AddNewRecord throw.
            IAPChecker.Instance.StoreData.AddNewRecord(itemIAPRecord.pid, itemIAPRecord.receipt, (byte)PlatformManager.CurrentPlatform, itemIAPRecord.time);
        }
        IAPChecker.Instance.StoreData.IsReady = true;
    }


    /// <summary>
    /// OnStoreKit_GetProductListComplete_CallBack
    /// </summary>
    public void IAPReady_CallBack(string result)
    {
        DebugLog.LogWarning("Is IAP Ready : " + result);
        Debug.Log("Is IAP Ready : " + result);
        // Only "YES" marks the store ready and requests prices. Any other value leaves IsIAPReady
        // false, so StartCheck keeps polling.
        if (result.Equals("YES"))
        {
            StoreKit.IsIAPReady = true;
            StoreKit.GetPurchasables();
        }
        else
        {
            DebugLog.LogWarning("Failed to get price from apple.");
        }
    }
}

[System.Serializable]
public class StoreConfig
{
    public enum StoreType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }
    public Dictionary<string, StoreConfig.StoreItem> itemMap = new Dictionary<string, StoreConfig.StoreItem>();

    public string[] consumableIds;
    public string[] nonConsumableIds;
    public string[] subscriptionIds;
    public StoreItem[] items;

    /// <summary>
    /// Offers only config rows whose product_platform, lowercased, is "default", and a repeated
    /// product_id keeps a single entry. Every product is treated as consumable, and the other two
    /// id lists are left empty.
    /// </summary>
    public void RebuildConfigMap()
    {
        itemMap.Clear();
        var allDefaultAutogenerates = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.FindAll((item) =>
        {
            return item.product_platform.ToLower() == IAPChecker.DefaultIAPPlatform;
        });

        foreach (var item in allDefaultAutogenerates)
        {
            itemMap[item.product_id] = new StoreItem()
            {
                productId = item.product_id
            };
        }

        this.consumableIds = new string[itemMap.Keys.Count];
        nonConsumableIds = new string[0];
        subscriptionIds = new string[0];

        itemMap.Keys.CopyTo(consumableIds, 0);
    }

    public void UpdatePriceByDic(Dictionary<string, string> dic)
    {
        // Does nothing when no products are defined; ids not in the map are logged and skipped.
        if (itemMap.Count <= 0)
        {
            DebugLog.Log("---->Empty Store Item Defines!");
            return;
        }
        foreach (var key in dic.Keys)
        {
            if (itemMap.ContainsKey(key))
            {
                itemMap[key].price = dic[key];
            }
            else
            {
                DebugLog.Log("---->NO Define For Key!" + key);
            }
        }
    }

    public string[] GetAllProductIds()
    {
        var result = new string[itemMap.Keys.Count];
        itemMap.Keys.CopyTo(result, 0);
        return result;
    }

    public string[] GetConsumableIds()
    {
        return consumableIds;
    }

    public string[] GetNonConsumableIds()
    {
        return nonConsumableIds;
    }

    public string[] GetSubscriptionIds()
    {
        return subscriptionIds;
    }

    /// <summary>
    /// Returns null for an unknown id, so callers that read .price directly need the id to be in
    /// the map.
    /// </summary>
    public StoreItem GetItem(string id)
    {
        if (itemMap.ContainsKey(id))
        {
            return itemMap[id];
        }
        return null;
    }

    public StoreItem[] GetAllItems()
    {
        var result = new List<StoreItem>();
        foreach (var curItem in itemMap.Values)
        {
            result.Add(curItem);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Serialises the three id arrays under the keys "Consumables", "Non-Consumables" and
    /// "Subscriptions". With the map built above, only Consumables ever holds ids.
    /// </summary>
    public string GetItemStringForStoreKit()
    {
        var idMap = new Dictionary<string, string[]>();
        idMap["Consumables"] = consumableIds;
        idMap["Non-Consumables"] = nonConsumableIds;
        idMap["Subscriptions"] = subscriptionIds;
        var result = Json.Serialize(idMap);
        return result;
    }

    [System.Serializable]
    public class StoreItem
    {
        public string productId;
        /// <summary>
        /// RebuildConfigMap never sets this, so it keeps Consumable, the zero value.
        /// </summary>
        public StoreType stype;
        public string price;
    }

}
