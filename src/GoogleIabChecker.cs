/*
 * Holds in-app purchases keyed by SKU and verifies them with the game server one at a time.
 * AddPurchase stores a purchase and, when none is in flight, marks one as
 * _pendingPurchaseForVerify and starts DelayVerify, which sends its payload and token after a
 * short wait. OnNetworkMessage matches the server reply to the pending purchase by payload and,
 * unless the result is KeepItLater, asks the current platform to consume that SKU. ConsumePurchase
 * then drops the pending entry and schedules the next check. The network listener is registered
 * only in Reset, and the component keeps itself as a single instance that survives scene loads.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoogleIabChecker : MonoBehaviour
{
    /// <summary>
    /// Wait in seconds used after Reset and after a consume; AddPurchase gets the same 0.5 through
    /// the parameter default.
    /// </summary>
    const float WAIT_FOR_NEXT_CHECK_INTERVAL = 0.5f;

    /// <summary>
    /// OnNetworkMessage casts the server's integer result straight to this enum, so Success=0,
    /// Duplicate=1 and KeepItLater=2 must match the server's codes.
    /// </summary>
    public enum VerifyResult
    {
        Success,
        Duplicate,
        KeepItLater
    };
    public delegate void OnVerifyWithServerResult(VerifyResult result, GoogleIabItemDefines.Purchase purchase);
    
    /// <summary>
    /// Keyed by SKU, so at most one unverified purchase per SKU is held; AddPurchase ignores a
    /// second purchase with the same SKU.
    /// </summary>
    private Dictionary<string,GoogleIabItemDefines.Purchase> _purchases = new Dictionary<string, GoogleIabItemDefines.Purchase>();
    /// <summary>
    /// While this is non-null, CheckAndStartVerifyWithServer starts nothing new, so only one
    /// verification is in flight at a time.
    /// </summary>
    private GoogleIabItemDefines.Purchase _pendingPurchaseForVerify = null;
    /// <summary>
    /// Set only by RegisterListeners; when it is false, CheckAndStartVerifyWithServer logs and then
    /// carries on anyway.
    /// </summary>
    private bool _isReadyForCheck = false;

    private static bool ENABLE_DEBUG = true;

    public void Reset()
    {
        // Stops any DelayVerify that is still waiting to send.
        StopAllCoroutines();

        RegisterListeners();
        CheckAndStartVerifyWithServer(WAIT_FOR_NEXT_CHECK_INTERVAL);
    }

    private void RegisterListeners()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
        _isReadyForCheck = true;
    }

    public void AddPurchase(GoogleIabItemDefines.Purchase purchase)
    {
        // On a duplicate SKU the stored entry is kept and the new object is dropped without
        // starting a check.
        if (_purchases.ContainsKey(purchase.mSku))
        {
            if (ENABLE_DEBUG)
            {
                Debug.Log("AddPurchase already exsited!");
            }
            return;
        }

        _purchases.Add(purchase.mSku, purchase);
        // Uses the default 0.5 s wait, and returns at once if another purchase is already pending.
        CheckAndStartVerifyWithServer();
    }

    public bool HasPurchase(string sku)
    {
        if (_purchases.ContainsKey(sku))
        {
            return true;
        }
        return false;
    }

    public void RemovePurchase(string sku)
    {
        if (_purchases.ContainsKey(sku))
        {
            _purchases.Remove(sku);
        }
    }

    /// <summary>
    /// Neither argument is read: it removes whichever purchase is pending, clears the slot and then
    /// schedules the next check.
    /// </summary>
    public void ConsumePurchase(string sku, bool successed)
    {
        RemovePurchase(_pendingPurchaseForVerify.mSku);
        _pendingPurchaseForVerify = null;
        CheckAndStartVerifyWithServer(WAIT_FOR_NEXT_CHECK_INTERVAL);
    }

    /// <summary>
    /// A purchase is picked only when the map is non-empty and nothing is pending. The picked
    /// purchase stays in _purchases until ConsumePurchase removes it.
    /// </summary>
    private void CheckAndStartVerifyWithServer(float waitSecond = 0.5f)
    {
        if (!_isReadyForCheck && ENABLE_DEBUG)
        {
            Debug.Log("CheckAndStartVerifyWithServer FAILED : NOT READY YET");
        }

        if (_purchases.Count == 0 || _pendingPurchaseForVerify != null)
        {
            return;
        }

        // This takes the first value in Dictionary enumeration order, which is not guaranteed to
        // be insertion order when several SKUs are waiting.
        _pendingPurchaseForVerify = GetUncheckedPurchase();

        StartCoroutine( DelayVerify(waitSecond) );
    }

    IEnumerator DelayVerify(float waitSecond)
    {
        // A wait of zero or less skips the yield, so the message goes out as the coroutine starts.
        if (waitSecond > 0f)
        {
            yield return new WaitForSeconds(waitSecond);
        }
        // Checked again after the wait because ConsumePurchase may have cleared the slot in the
        // meantime.
        if (_pendingPurchaseForVerify != null)
        {
            // The developer payload sent here is what OnNetworkMessage later compares with the
            // reply's OrderId.
            Message.CgGoogleIapVerify msg = new Message.CgGoogleIapVerify(MapDataCollection.PlayerId, _pendingPurchaseForVerify.mDeveloperPayload, _pendingPurchaseForVerify.mToken);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            if (ENABLE_DEBUG)
            {
                Debug.Log("CheckAndStartVerifyWithServer" + msg);
            }
        }
    }

    public GoogleIabItemDefines.Purchase GetUncheckedPurchase()
    {
        if (_purchases.Count > 0)
        {
            foreach (var purchase in _purchases.Values)
            {
                return purchase;
            }
        }
        return null;
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // listener left on a destroyed checker does nothing.
        if (this == null)
        {
            return;
        }

        Message.AbstractNetMessage abstractMsg = msg.msgBody as Message.AbstractNetMessage;
        if (abstractMsg.Type != Message.MessageType.GC_GOOGLE_IAP_VERIFY_RESULT)
        {
            return;
        }

        Message.GcGoogleIapVerifyResult result = msg.msgBody as Message.GcGoogleIapVerifyResult;
        if (ENABLE_DEBUG)
        {
            Debug.Log("GcGoogleIapVerifyResult:"+result);
        }

        // A reply whose OrderId differs from the pending payload, or one that arrives with nothing
        // pending, is only logged.
        if (_pendingPurchaseForVerify != null && _pendingPurchaseForVerify.mDeveloperPayload == result.OrderId)
        {
            VerifyResult verifyResult = (VerifyResult)result.Result;

            // Success and Duplicate both consume the SKU on the platform. KeepItLater leaves the
            // purchase pending, which keeps every other purchase from being checked.
            if (verifyResult != VerifyResult.KeepItLater)
            {
                PlatformBase platformBase = PlatformManager.Instance.GetCurrentPlatform();
                platformBase.ConsumeGoogleIabPurchase(_pendingPurchaseForVerify.mSku);
            }
        }
        else if (ENABLE_DEBUG)
        {
            Debug.Log("GcGoogleIapVerifyResult ERROR: the _pendingPurchaseForVerify and msg not meet, msg:"+ msg+",pending:"+ _pendingPurchaseForVerify);
        }
    }

    #region static singleton

    private static GoogleIabChecker instance;

    /// <summary>
    /// The instance is found lazily by a GameObject named "__" plus the type name. Adding a new
    /// component runs OnEnable, which registers it through SetInstance.
    /// </summary>
    public static GoogleIabChecker Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject gameObject = GameObject.Find("__" + typeof(GoogleIabChecker));

                if (gameObject == null)
                {
                    gameObject = new GameObject("__" + typeof(GoogleIabChecker));
                    instance = gameObject.AddComponent<GoogleIabChecker>();
                }
                else
                {
                    instance = gameObject.GetComponent<GoogleIabChecker>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Returns false only when a different checker is already registered; the same object
    /// registering again succeeds.
    /// </summary>
    private static bool SetInstance(GoogleIabChecker inst)
    {
        if (instance != null && instance != inst)
        {
            return false;
        }

        instance = inst;
        return true;
    }

    /// <summary>
    /// A second copy destroys its whole GameObject at once, which leaves one checker that persists
    /// across scene loads.
    /// </summary>
    private void OnEnable()
    {
        if (SetInstance(this))
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    #endregion
    
}
