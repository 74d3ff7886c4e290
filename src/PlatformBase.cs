using System.Collections.Generic;
using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// Base of every channel adapter and, by itself, the Apple channel: the game's own account on the
/// platform server (LoginHelper) and App Store purchases through Store, so it has no SDK login and
/// no center. Channel SDK answers come back by message to this object, so there is one, kept
/// across scene loads.
/// </summary>
public class PlatformBase : MonoBehaviour
{
    public delegate void DelegateResult(bool result);

    private const string PLATFORM_OBJECT_NAME = "__Platform";

    /// <summary>
    /// Called once the channel has answered the buy request; true lets the server check start.
    /// </summary>
    public DelegateResult TryToBuyItemCallback;
    /// <summary>
    /// Called when the channel pay screen ends. It only shortens the wait: gems are credited by
    /// the server's currency update.
    /// </summary>
    public DelegateResult BuyItemResultCallback;

    protected IAPRecord _lastIapRecord;
    protected bool _isShowCenter;

    /// <summary>
    /// Set by PlatformManager.ReLogin; a relogin then goes back to the channel login scene.
    /// </summary>
    public bool NeedRelogin { get; set; }

    public static bool IsShowDebugLog
    {
        get { return PlatformManager.IsDebugMode; }
    }

    /// <summary>
    /// Channel settings that came with the server config; only channels with HasSpecialConfig
    /// keep any.
    /// </summary>
    private readonly Dictionary<string, string> _specialConfig = new Dictionary<string, string>();

    private static PlatformBase _instance;

    /// <summary>
    /// Made on first use with the adapter of the current channel, so every channel answers as
    /// PlatformBase.Instance.
    /// </summary>
    public static PlatformBase Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find(PLATFORM_OBJECT_NAME);
                if (go == null)
                {
                    go = new GameObject(PLATFORM_OBJECT_NAME);
                    _instance = AddPlatform(go, PlatformManager.CurrentPlatform);
                }
                else
                {
                    _instance = go.GetComponent<PlatformBase>();
                }
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private static PlatformBase AddPlatform(GameObject go, PlatformManager.PlatformTypeDefine type)
    {
        switch (type)
        {
            case PlatformManager.PlatformTypeDefine.Apple:
                return go.AddComponent<PlatformBase>();
            case PlatformManager.PlatformTypeDefine.PP:
                return go.AddComponent<PlatformPP>();
            case PlatformManager.PlatformTypeDefine.NineOne:
                return go.AddComponent<PlatformNineOne>();
            case PlatformManager.PlatformTypeDefine.NineOneAndroid:
                return go.AddComponent<PlatformNineOneAndroid>();
            case PlatformManager.PlatformTypeDefine.TBT:
                return go.AddComponent<PlatformTBT>();
            case PlatformManager.PlatformTypeDefine.LaoHu:
            case PlatformManager.PlatformTypeDefine.LaoHuFSK:
                return go.AddComponent<PlatformLaoHu>();
            case PlatformManager.PlatformTypeDefine.Qihu360:
                return go.AddComponent<PlatformQihu360>();
            case PlatformManager.PlatformTypeDefine.XiaoMi:
                return go.AddComponent<PlatformXiaoMi>();
            case PlatformManager.PlatformTypeDefine.Oppo:
                return go.AddComponent<PlatformOppo>();
            case PlatformManager.PlatformTypeDefine.MM:
                return go.AddComponent<PlatformMM>();
            case PlatformManager.PlatformTypeDefine.BingXue:
                return go.AddComponent<PlatformBingXue>();
            case PlatformManager.PlatformTypeDefine.GGMMAndroid:
                return go.AddComponent<PlatformGGMMAndroid>();
            case PlatformManager.PlatformTypeDefine.KuaiYong:
                return go.AddComponent<PlatformKuaiYong>();
            case PlatformManager.PlatformTypeDefine.LaohuIOS:
            case PlatformManager.PlatformTypeDefine.LaoHuJailbreak:
                return go.AddComponent<PlatformLaohuIOS>();
            case PlatformManager.PlatformTypeDefine.QQAndroid:
                return go.AddComponent<PlatformQQAndroid>();
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    #region Login
    public virtual void InitPlatform()
    {
    }

    /// <summary>
    /// No channel login: the account is the one registered with the platform server when the
    /// village loads.
    /// </summary>
    public virtual void ShowLoginWindows()
    {
        Application.LoadLevel("ui_loading");
    }

    public virtual void OnLoginFailed()
    {
    }

    public virtual void ClearLoginInfo()
    {
        _isShowCenter = false;
    }

    public virtual void OnPause(bool pause)
    {
    }

    /// <summary>
    /// Drops the pending purchase callbacks when the scene that set them is cleaned up.
    /// </summary>
    public void Clean()
    {
        TryToBuyItemCallback = null;
        BuyItemResultCallback = null;
    }
    #endregion

    #region Center and options
    public virtual void ShowCenterWindows()
    {
    }

    public virtual bool IsInPlatformCenter()
    {
        return _isShowCenter;
    }

    /// <summary>
    /// The game's own account belongs to this channel; a channel adapter allows it only where it
    /// says so.
    /// </summary>
    public virtual bool CanUseBraleriaAccount()
    {
        return GetType() == typeof(PlatformBase);
    }

    public virtual bool ShowWeibo()
    {
        return true;
    }

    public virtual bool ShowBBS()
    {
        return false;
    }

    public virtual void EnterBBS()
    {
    }

    public virtual bool ShowFeedback()
    {
        return false;
    }

    public virtual void EnterFeedback()
    {
    }

    public virtual bool ShowManageAccount()
    {
        return true;
    }

    public virtual string GetPlatformCurrency()
    {
        return string.Empty;
    }

    /// <summary>
    /// Null keeps the button's own text.
    /// </summary>
    public virtual string GetBBSButtonText()
    {
        return null;
    }

    public virtual string GetPlatformButtonText()
    {
        return null;
    }
    #endregion

    #region Purchase
    /// <summary>
    /// Keeps the record and the callback; the channel answers through TryToBuyItemCallback.
    /// </summary>
    public virtual void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        _lastIapRecord = record;
        TryToBuyItemCallback = callback;
    }

    /// <summary>
    /// Keeps the callback for the end of the channel pay screen.
    /// </summary>
    public virtual void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        _lastIapRecord = record;
        BuyItemResultCallback = callback;
    }

    public virtual bool SupportGoogleIAB()
    {
        return false;
    }

    public virtual void UpdateIABItems()
    {
    }

    public virtual void ConsumeGoogleIabPurchase(string sku)
    {
    }

    /// <summary>
    /// Units of the channel currency for one unit of pp_money.
    /// </summary>
    protected virtual float RateForBalance()
    {
        return 1f;
    }

    protected float GetPriceBalance(IAPConfig product)
    {
        return product.pp_money * RateForBalance();
    }
    #endregion

    #region Special config
    protected virtual bool HasSpecialConfig()
    {
        return false;
    }

    /// <summary>
    /// Reloads the channel settings from the server config that was read last.
    /// </summary>
    public void UpdateConfig()
    {
        _specialConfig.Clear();
        if (HasSpecialConfig())
        {
            DownloadDataManager.Instance.CopyConfig(_specialConfig);
        }
    }

    /// <summary>
    /// Null when the setting is absent.
    /// </summary>
    protected string GetSpecialConfig(string key)
    {
        string value;
        return _specialConfig.TryGetValue(key, out value) ? value : null;
    }
    #endregion
}
