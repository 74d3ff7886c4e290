/*
 * Verifies in-app purchases with the game server and reports one CheckResult per request to a
 * caller's callback. CheckIAPWithServer sends Apple and LaohuIOS receipts as a CgCheckIap message
 * and then waits for message 402. Other platforms go through PlatformManager plus a countdown
 * coroutine, which ends early when a 501 crystal update carries the current platform's reason bit.
 * _pendingRecord and _checkResultCallback are the shared state, and every path clears the callback
 * after firing it, so a given callback runs at most once. Reset, and each 402 result that leaves
 * no callback, restart StartCheck, which reloads stored records and verifies them one at a time.
 */
using AutoGenerate.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class IAPChecker : MonoBehaviour
{
    public delegate void OnCheckResult(CheckResult result);

    /// <summary>
    /// Selects which config rows StoreConfig.RebuildConfigMap offers to the native store.
    /// product_platform is lowercased before the comparison, so "Default" also matches.
    /// </summary>
    public const string DefaultIAPPlatform = "default";
    public const string Qihu360IAPPlatform = "qihu360";

    public const string MMIAPPlatform = "mm";

    /// <summary>
    /// Each member's ordinal is a bit position in a crystal update's ReasonMask, not a flag value:
    /// LaoHu is 5, so its bit is 1 &lt;&lt; 5 = 32. Inserting or reordering members shifts every
    /// later bit.
    /// </summary>
    public enum CrystalUpdateReasonMask
    {
        PP = 0,
        Activity,
        UC,
        NineOne,
        TBT,
        LaoHu,
        Qihu360,
        XiaoMi,
        Oppo,
        MM,
        GooglePlay,
        KuaiYong
    }

    /// <summary>
    /// Values are cast directly from the server's ErrorCode in OnNetworkMessage, so this numbering
    /// must match the server's codes; an unknown code throws there.
    /// </summary>
    public enum CheckResult
    {
        Success = 0,
        Duplicated,
        Invalid,
        NetworkError,
        CheatedOrder
    }

    /// <summary>
    /// The server's answer to a channel order check (the ErrorCode of Gc*CheckIapResult); only
    /// Success lets the channel pay screen open.
    /// </summary>
    public enum ECheckCode
    {
        Success = 0,
        PlatformSuccess,
        Invalid,
        NetworkError,
    }

    /// <summary>
    /// Compared against IAPConfig.item_type. Any other value makes GetIapTitle throw and makes
    /// GetVipItemDataByConfig return null.
    /// </summary>
    public enum IAP_ITEM_TYPE
    {
        GEM = 1,
        VIP = 2,
    }

    /// <summary>
    /// Seconds a third-party payment may wait for confirmation before
    /// StartCheckThirdPlatformPayment reports NetworkError. With the 3-second interval below, that
    /// is about 12 heartbeat refreshes.
    /// </summary>
    private const int IAPCheckLockscreenTime = 36;
    private const int IAPCheckLockscreenInterval = 3;
    /// <summary>
    /// Once the platform server accepts the order, the countdown is set to this many seconds to
    /// wait for the crystal update.
    /// </summary>
    private const int ThirdPlatformSuccessCheckLeftTime = 10;

    private IAPStoreData _iapStoreData;

    /// <summary>
    /// Lazily created and reset on first access. StartCheck resets it again, and
    /// Store.GetStoredIap_CallBack fills it.
    /// </summary>
    public IAPStoreData StoreData
    {
        get { return _iapStoreData ?? (_iapStoreData = RefreshStoreData()); }
    }

    /// <summary>
    /// The record most recently sent for checking. A 402 result fires the callback only when its
    /// Timestamp equals this record's time.
    /// </summary>
    private IAPRecord _pendingRecord;

    private static IAPChecker instance = null;

    private OnCheckResult _debugCheck;

    /// <summary>
    /// Created by StartCheckThirdPlatformPayment and read by ThirdPlatformServerReturnBuyResult to
    /// reset the remaining wait.
    /// </summary>
    private TimerManager.Timer _timerCheckWithThirdPlatform;

    /// <summary>
    /// Stops the countdown and saved-record coroutines. It does not remove the network listener
    /// added in Init, which is why OnNetworkMessage checks this == null.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private IAPStoreData RefreshStoreData()
    {
        var storeData = new IAPStoreData();
        storeData.Reset();
        return storeData;
    }

    /// <summary>
    /// Every assignment is logged; the value itself lives in _debugCheck.
    /// </summary>
    private OnCheckResult _checkResultCallback
    {
        set
        {
            Debug.Log("set callback:" + value);
            _debugCheck = value;
        }
        get { return _debugCheck; }
    }

    /// <summary>
    /// Starts checking one record and replaces any pending record and callback, so a callback from
    /// an earlier unfinished check is dropped without being invoked. StopAllCoroutines runs first
    /// and cancels a running StartCheck scan or third-party countdown, so neither can fire against
    /// the new callback.
    /// </summary>
    public void CheckIAPWithServer(IAPRecord record, OnCheckResult callback = null)
    {
        Debug.Log("Start check iap with server:" + record.time + ", pid:" + record.pid);
        StopAllCoroutines();
        _pendingRecord = record;
        _checkResultCallback = callback;

        // platformType is stored on the record as a byte and cast back to the platform enum here.
        var platformType = (PlatformManager.PlatformTypeDefine) record.platformType;
        if (platformType == PlatformManager.PlatformTypeDefine.Apple ||
            platformType == PlatformManager.PlatformTypeDefine.LaohuIOS)
        {
            // Do check with server's response.
            var idForItemType = GetIapTypeIdFromPGID(record.pid);
            // An empty type id is sent when pid has no IAPConfig row. The reply arrives later as
            // message 402 in OnNetworkMessage.
            var payment = new Message.CgCheckIap(
                MapDataCollection.PlayerId,
                record.platformType,
                idForItemType,
                record.receipt,
                record.time);


            NetMessageCenter.Instance.SendMessageImmediately(payment);
        }
        else
        {
            // 启动第三方平台的支付校验协程
            StartCoroutine(StartCheckThirdPlatformPayment());
            // StartCoroutine runs the iterator up to its first yield immediately, so the countdown
            // timer already exists before this call can invoke ThirdPlatformServerReturnBuyResult.
            PlatformManager.Instance.SendBuyItemToServer(_pendingRecord, ThirdPlatformServerReturnBuyResult);
        }
    }

    /// <summary>
    /// Completion handler for SendBuyItemToServer. Acceptance does not report success: it only sets
    /// the countdown to 10 seconds, and success comes from the 501 message. Rejection stops the
    /// countdown, reports Invalid once and hides the loading animation.
    /// </summary>
    private void ThirdPlatformServerReturnBuyResult(bool success)
    {
        UnityEngine.Debug.Log("ThirdPlatformServerReturnBuyResult:" + success);
        if (success)
        {
            // A RealTimeLeft of 0 means the countdown already ended and reported NetworkError, so
            // the timer is left alone.
            if (_timerCheckWithThirdPlatform.RealTimeLeft > 0)
            {
                _timerCheckWithThirdPlatform.SetTimer(ThirdPlatformSuccessCheckLeftTime, false);
            }
        }
        else
        {
            StopAllCoroutines();
            CheckResult callbackReturn = CheckResult.Invalid;

            if (_checkResultCallback != null)
            {
                _checkResultCallback(callbackReturn);
                _checkResultCallback = null;
            }

            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// Clears the pending check without invoking its callback, then starts a fresh scan of stored
    /// records.
    /// </summary>
    public void Reset()
    {
        _pendingRecord = null;
        _checkResultCallback = null;
        StopAllCoroutines();
        StartCheckSavedRecord();
    }

    private void StartCheckSavedRecord()
    {
        // The coroutine is started by name, so renaming StartCheck breaks this call at run time
        // rather than at compile time.
        StartCoroutine("StartCheck");
    }

    /// <summary>
    /// Polls once a second until the native store reports ready, then reloads stored records.
    /// StoreKit.GetStoreRecord answers through Store.GetStoredIap_CallBack, which sets IsReady.
    /// After one more second the first remaining record is checked; when none remain, the scan
    /// simply ends.
    /// </summary>
    private IEnumerator StartCheck()
    {
        while (Store.Instance.IsStoreReady() == false)
        {
            yield return new WaitForSeconds(1f);
        }

        // Reset clears IsReady, so the loop below waits for this fresh load rather than a previous
        // one.
        StoreData.Reset();
        StoreKit.GetStoreRecord();
        while (!StoreData.IsReady)
        {
            yield return new WaitForSeconds(1);
        }

        yield return new WaitForSeconds(1f);
        var record = StoreData.GetUncheckedRecord();
        if (record != null)
        {
            // No callback is passed, so the 402 result for this record triggers another scan,
            // draining stored records one per round.
            CheckIAPWithServer(record);
        }
    }

    /// <summary>
    /// 第三方平台支付校验倒计时；倒计时结束仍未校验成功，则以网络错误回调。
    /// </summary>
    private IEnumerator StartCheckThirdPlatformPayment()
    {
        _timerCheckWithThirdPlatform = new TimerManager.Timer(IAPCheckLockscreenTime);
        // Each 3-second wait forces a heartbeat refresh. StopAllCoroutines, called on success or
        // rejection, ends this loop before the NetworkError report is reached.
        while (_timerCheckWithThirdPlatform.RealTimeLeft > 0)
        {
            yield return new WaitForSeconds(IAPCheckLockscreenInterval);
            PlayerNetStateManager.ForceRefreshByHeartbeat();
        }

        CheckResult callbackReturn = CheckResult.NetworkError;
        if (_checkResultCallback != null)
        {
            _checkResultCallback(callbackReturn);
            _checkResultCallback = null;
        }
    }

    /// <summary>
    /// Does a linear search of the IAP config list for the first row whose product_id equals pgid.
    /// Returns that row's type_id, or an empty string when nothing matches.
    /// </summary>
    public static string GetIapTypeIdFromPGID(string pgid)
    {
        var itemInfo = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.Find((item) =>
        {
            return item.product_id == pgid;
        });

        if (itemInfo != null)
        {
            return itemInfo.type_id;
        }

        return string.Empty;
    }

    /// <summary>
    /// Performs the same lookup as GetIapTypeIdFromPGID but returns the whole row, or null.
    /// </summary>
    public static IAPConfig GetConfigFromPGID(string pgid)
    {
        var itemInfo = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.Find((item) =>
        {
            return item.product_id == pgid;
        });

        if (itemInfo != null)
        {
            return itemInfo;
        }

        return null;
    }

    /// <summary>
    /// Returns null for non-VIP configs. item_param holds the VIP key as an integer, so "3" gives
    /// key 3. int.TryParse writes 0 on failure, replacing the -1, so an unparsable param fails the
    /// assertion.
    /// </summary>
    public static VipItem GetVipItemDataByConfig(IAPConfig config)
    {
        var iapType = (IAP_ITEM_TYPE)config.item_type;
        if (iapType != IAP_ITEM_TYPE.VIP)
        {
            return null;
        }

        {
            var vipKeyNameId = -1;
            int.TryParse(config.item_param, out vipKeyNameId);
            DebugLog.Assert(vipKeyNameId > 0);
            return CharacterDefineData.Instance.Manager.VipItemData.GetPropertyByKeyName(vipKeyNameId);
        }
    }

    /// <summary>
    /// GEM titles are the localized text as is. VIP titles use the localized text as a format
    /// string with the item's PeriodDay as {0}, so "{0} days" with PeriodDay 30 gives "30 days".
    /// Any other item_type throws.
    /// </summary>
    public static string GetIapTitle(IAPConfig config)
    {
        var iapType = (IAP_ITEM_TYPE)config.item_type;
        switch (iapType)
        {
            case IAP_ITEM_TYPE.GEM:
            {
                return Localization.instance.Get(config.title);
            }
            case IAP_ITEM_TYPE.VIP:
            {
                var vipItem = GetVipItemDataByConfig(config);
                return string.Format(Localization.instance.Get(config.title), vipItem.PeriodDay);
            }
        }

        throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Handles 402 as a GcCheckIapResult and 501 as a GcCrystalUpdated; all other message types are
    /// ignored.
    /// </summary>
    private void OnNetworkMessage(MsgBase msg)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed while
        // this listener is still registered.
        if (this == null)
        {
            return;
        }

        var netMsg = msg.msgBody as Message.AbstractNetMessage;
        switch (netMsg.Type)
        {
            case 402:
            {
                var result = msg.msgBody as Message.GcCheckIapResult;
                if (result != null)
                {
                    DebugLog.LogWarning("Check IAP Result:" + result);
                    var callbackReturn = CheckResult.Success;
                    // A true Result removes the record regardless of ErrorCode and reports
                    // Success.
                    if (result.Result)
                    {
                        // IAP Successfully.
                        StoreData.RemoveRecord(result.Timestamp);
                    }
                    else
                    {
                        // IAP failed.
                        switch ((CheckResult) result.ErrorCode)
                        {
                            // Success, Duplicated and CheatedOrder remove the record and still
                            // report Success. Invalid removes it and reports Invalid. NetworkError
                            // keeps it, so the next scan retries it.
                            case CheckResult.Success:
                                StoreData.RemoveRecord(result.Timestamp);
                                break;
                            case CheckResult.Duplicated:
                                StoreData.RemoveRecord(result.Timestamp);
                                break;
                            case CheckResult.Invalid:
                                StoreData.RemoveRecord(result.Timestamp);
                                callbackReturn = CheckResult.Invalid;
                                break;
                            case CheckResult.NetworkError:
                                callbackReturn = CheckResult.NetworkError;
                                break;
                            case CheckResult.CheatedOrder:
                                Debug.Log("cheated order!" + result.Timestamp);
                                StoreData.RemoveRecord(result.Timestamp);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }

                    if (_checkResultCallback != null)
                    {
                        // Matching on Timestamp stops a result for a different record from closing
                        // the caller's check.
                        if (_pendingRecord.time == result.Timestamp)
                        {
                            _checkResultCallback(callbackReturn);
                            _checkResultCallback = null;
                        }
                    }

                    // Reached with no callback when the result was consumed above or when the
                    // check came from a background scan. The rescan then picks up the next stored
                    // record, or the same one after NetworkError. A mismatched result with a live
                    // callback does not rescan.
                    if (_checkResultCallback == null)
                    {
                        StartCheckSavedRecord();
                    }
                }
            }
                break;
            case 501: // 充值成功
            {
                var result = msg.msgBody as Message.GcCrystalUpdated;
                Debug.Log(result);
                // The crystal total is applied whatever the reason mask says.
                Level.Instance.PlayerRole.ResourceManager.SetCrystal(result.Crystal);
                var third = IsThirdPlatformBuySuccess(result.ReasonMask);

                // Only the current platform's bit counts. StopAllCoroutines ends the countdown so
                // it cannot also report NetworkError.
                if (third)
                {
                    StopAllCoroutines();
                    var callbackReturn = CheckResult.Success;
                    if (_checkResultCallback != null)
                    {
                        _checkResultCallback(callbackReturn);
                        _checkResultCallback = null;
                    }
                }
            }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Tests the ReasonMask bit for the current platform. For example, on LaoHu a ReasonMask of 34
    /// (binary 100010) &amp; 32 gives 32, so the result is true, while 2 would give false.
    /// Platforms not listed always return false.
    /// </summary>
    private bool IsThirdPlatformBuySuccess(int ReasonMask)
    {
        var bRight = false;
        switch (PlatformManager.CurrentPlatform)
        {
            case PlatformManager.PlatformTypeDefine.PP:
                if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.PP)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.NineOne:
            case PlatformManager.PlatformTypeDefine.NineOneAndroid:
                if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.NineOne)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.TBT:
                if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.TBT)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.LaoHu:
            case PlatformManager.PlatformTypeDefine.LaoHuFSK:
                if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.LaoHu)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.Qihu360:
                if ((ReasonMask & (1 << (int)CrystalUpdateReasonMask.Qihu360)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.XiaoMi:
                if ((ReasonMask & (1 << (int)CrystalUpdateReasonMask.XiaoMi)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.Oppo:
                if ((ReasonMask & (1 << (int)CrystalUpdateReasonMask.Oppo)) > 0)
                {
                    bRight = true;
                }

                break;
            case PlatformManager.PlatformTypeDefine.MM:
                if ((ReasonMask & (1 << (int)CrystalUpdateReasonMask.MM)) > 0)
                {
                    bRight = true;
                }

                break;

            case PlatformManager.PlatformTypeDefine.GGMMAndroid:
                if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.GooglePlay)) > 0)
                {
                    bRight = true;
                }
                break;
            case PlatformManager.PlatformTypeDefine.KuaiYong:
            if ((ReasonMask & (1 << (int) CrystalUpdateReasonMask.KuaiYong)) > 0)
                {
                    bRight = true;
                }
                break;
            default:
                break;
        }
        return bRight;
    }

    /// <summary>
    /// Builds the price text shown for a config on the current platform. Apple and LaohuIOS use the
    /// native store's price unless the fake store is on. Oppo gives pp_money times 100, so 6
    /// becomes "600". GGMMAndroid reads the platform's store config or returns empty. MM with
    /// product_platform "fake_mm" gives one tenth of pp_money as a float string. All others give
    /// pp_money.
    /// </summary>
    public static string GetMoneyByPlatform(AutoGenerate.Data.IAPConfig config)
    {
        switch (PlatformManager.CurrentPlatform)
        {
            case PlatformManager.PlatformTypeDefine.LaohuIOS:
            case PlatformManager.PlatformTypeDefine.Apple:

                if (ConfigManager.UseFakeStore)
                {
                    return config.pp_money.ToString();
                }
                else
                {
                    var str = Store.Instance.config.GetItem(config.product_id).price;
                    return string.IsNullOrEmpty(str) ? string.Empty : str;
                }
            case PlatformManager.PlatformTypeDefine.Oppo:
                {
                    return (config.pp_money * 100).ToString();
                }
            case PlatformManager.PlatformTypeDefine.GGMMAndroid:
                {
                    var platform = PlatformManager.Instance.GetCurrentPlatform() as PlatformGGMMAndroid;
                    if (platform.GetStoreConfig() != null && platform.SupportGoogleIAB())
                    {
                        return platform.GetStoreConfig().GetItem(config.product_id).price;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            case PlatformManager.PlatformTypeDefine.MM:
                {
                    if (config.product_platform == "fake_mm")
                    {
                        return string.Empty + config.pp_money * 0.1f;
                    }
                    return config.pp_money.ToString();
                }

            default:
                return config.pp_money.ToString();
        }
    }

    /// <summary>
    /// Must run before any check; without this listener, 402 and 501 replies never reach
    /// OnNetworkMessage.
    /// </summary>
    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    /// <summary>
    /// 单例模式
    /// </summary>
    public static IAPChecker Instance
    {
        // Finds or creates the "__IAPChecker" object. AddComponent runs OnEnable immediately on
        // the new active object, which stores the instance through SetInstance first.
        get
        {
            if (instance == null)
            {
                var obj = GameObject.Find("__IAPChecker");
                if (obj == null)
                {
                    obj = new GameObject("__IAPChecker");
                    instance = obj.AddComponent<IAPChecker>();
                }
                else
                {
                    instance = obj.GetComponent<IAPChecker>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Returns true when inst becomes or already is the singleton, and false when a different
    /// instance already holds it.
    /// </summary>
    private static bool SetInstance(IAPChecker inst)
    {
        if (instance == null)
        {
            instance = inst;
        }
        else if (instance != inst)
        {
            // wrong singleton instance;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs on every enable. A duplicate destroys its whole GameObject, while the first instance is
    /// kept across scene loads.
    /// </summary>
    private void OnEnable()
    {
        if (SetInstance(this) == false)
        {
            // Destory the object if it's a wrong singleton instance
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
