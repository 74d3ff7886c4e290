// Stands in for the native iOS StoreKit plugin (outside code). Compiled into the game (src/Game.csproj), as it
// keeps receipts on the game's clock (TimerManager).
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stands in for the native iOS StoreKit plugin. The store start is answered "YES" (ready), as an
/// App Store answers it, but there are no prices and nobody pays: a buy is answered as cancelled.
/// The plugin keeps each paid receipt until the game removes it after the server's check. Answers
/// reach the store object by message on a later frame, as the plugin's UnitySendMessage does. Only
/// a test's own call to PayNextBuy makes the next buy answer paid.
/// </summary>
public class StoreKit
{
    public static bool IsIAPReady = false;
    public static Dictionary<string, string> Purchasables = new Dictionary<string, string>();

    private static GameObject _storeObject;
    private static string _paidReceipt;
    private static readonly Dictionary<string, string> _storedRecords = new Dictionary<string, string>();

    public static void InitWithObjectNameAndItems(GameObject storeObject, string items)
    {
        _storeObject = storeObject;
        SendToStore("IAPReady_CallBack", "YES");
    }

    public static void Buy(string productId)
    {
        if (string.IsNullOrEmpty(_paidReceipt))
        {
            SendToStore("BuyCancel_CallBack", productId);
            return;
        }

        var record = new Dictionary<string, object>();
        record["pid"] = productId;
        record["receipt"] = _paidReceipt;
        record["time"] = TimerManager.GetMillisecondFromNow();
        _paidReceipt = null;
        var recordString = Json.Serialize(record);
        _storedRecords[record["time"].ToString()] = recordString;
        SendToStore("BuyComplate_CallBack", recordString);
    }

    /// <summary>
    /// For tests only: the next buy is paid with this receipt.
    /// </summary>
    public static void PayNextBuy(string receipt)
    {
        _paidReceipt = receipt;
    }

    /// <summary>
    /// No App Store, so no product has a price.
    /// </summary>
    public static void UpdatePrices()
    {
        SendToStore("GetPurchasables_CallBack", "{}");
    }

    public static void GetPurchasables()
    {
        SendToStore("GetPurchasables_CallBack", "{}");
    }

    /// <summary>
    /// Answers every receipt kept, keyed by its time.
    /// </summary>
    public static void GetStoreRecord()
    {
        SendToStore("GetStoredIap_CallBack", Json.Serialize(_storedRecords));
    }

    public static void RemoveStoreRecord(string time)
    {
        _storedRecords.Remove(time);
    }

    private static void SendToStore(string method, string param)
    {
        if (_storeObject == null)
        {
            return;
        }
        _storeObject.GetComponent<MonoBehaviour>().StartCoroutine(DelaySendToStore(method, param));
    }

    private static IEnumerator DelaySendToStore(string method, string param)
    {
        yield return null;
        if (_storeObject != null)
        {
            _storeObject.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
