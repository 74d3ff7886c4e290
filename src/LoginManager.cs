/*
 * Lazily created singleton that opens login-related message boxes and decides what to show at
 * login. Each Open method fetches its box from MessageBoxManager by type, casts it and opens it.
 * ShowLoginView records whether a first start is pending and defers everything while an event
 * runs. After that it shows the first-start box once or, for an unbound account, the on-screen
 * binding hints.
 */
using UnityEngine;

internal class LoginManager
{
    private static volatile LoginManager _instance;
    private static readonly object Lock = new object();

    /// <summary>
    /// Set by ShowLoginView when no saved record exists and cleared only when ShowFirstStart opens
    /// its box, so it survives calls that return early while an event runs.
    /// </summary>
    private bool _firstStartWaiting;

    private LoginManager()
    {
    }

    public static LoginManager Instance
    {
        get
        {
            if (_instance == null)
                lock (Lock)
                    if (_instance == null)
                        _instance = new LoginManager();
            return _instance;
        }
    }
    
    #region UI display

    /// <summary>
    /// Each Open method depends on MessageBoxManager returning a box of the matching class; a null
    /// from the as cast would make Open throw.
    /// </summary>
    public void OpenLoginView()
    {
        DebugLog.Log("OpenLoginView");
        ViewLogin messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.Login) as ViewLogin;
        messageBox.Open();
    }

    public void OpenChangeNameView()
    {
        DebugLog.Log("OpenChangeNameView");
        ViewChangeName messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.ChangeName) as ViewChangeName;
        messageBox.Open();
    }

    public void OpenFirstEnterGameView()
    {
        DebugLog.Log("OpenFirstEnterGameView");
        ViewFirstEnterGame messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.FirstEnterGame) as ViewFirstEnterGame;
        messageBox.Open();
    }

    public void OpenFirstNickNameView()
    {
        DebugLog.Log("OpenFirstNickNameView");
        ViewFirstNickName messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.FirstNickName) as ViewFirstNickName;
        messageBox.Open();
    }

    /// <summary>
    /// 首次游戏创建账户
    /// </summary>
    public void OpenFirstCreateIDView()
    {
        DebugLog.Log("OpenFirstCreateIDView");
        ViewFirstCreateID messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.FirstCreateID) as ViewFirstCreateID;
        messageBox.Open();
    }

    public void OpenCreateIDView()
    {
        DebugLog.Log("OpenCreateIDView");
        ViewCreateID messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.CreateID) as ViewCreateID;
        messageBox.Open();
    }

    public void OpenChangeAccountConfirmView(string email, string pgid)
    {
        DebugLog.Log("OpenCreateIDView");
        ViewCreateID messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.CreateID) as ViewCreateID;
        messageBox.Open();
    }

    public void ShowBindText()
    {
        if (!ConfigManager.CanSwitchLeAccount)
        {
            return;
        }

        // The hints only appear when quality is below High; after the low-quality notice, the
        // sign-up hint appears only on the default (Apple) platform.
        if(ConfigManager.ShowQuilityLow && ConfigManager.Instance.QualitySetting != ConfigManager.QualityLevel.High)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", 
                Localization.instance.Get("MESSAGE_QUALITY_LOW"), 
                LeTextAnimatorManager.Red, false, 0);
            // 只有默认平台显示邮箱的提示
            if (PlatformManager.CurrentPlatform != PlatformManager.PlatformTypeDefine.Apple)
            {
                return;
            }
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("MESSAGE_SIGNUP"),
                LeTextAnimatorManager.Red, false, 0);
        }
    }
  

    /// <summary>
    /// Trace: ShowLoginView(false) during an event sets the flag and returns; a later
    /// ShowLoginView(true) keeps it through the OR, so the first-enter box opens and the bind hints
    /// are skipped that time.
    /// </summary>
    public void ShowLoginView(bool hasRecord)
    {
        // A first start waits for a running event (the tutorial) to end: ShowFirstStart.
        _firstStartWaiting = _firstStartWaiting || !hasRecord;

        if(EventManage.Instance.GetEventRun)
        {
            return;
        }

        // A shown first start ends this call, so the bind hints wait for a later call.
        if (ShowFirstStart())
        {
            return;
        }

        // 手机乐谷，只有当前账号没有绑定到乐谷时，弹出绑定文字提示
        if (!LoginHelper.UserLoginData.BindToBraleriaAccount && ConfigManager.CanSwitchLeAccount)
        {
            // Accounts already bound get no hint here.
            ShowBindText();
            return;
        }
    }

    /// <summary>
    /// The first start (a start with no saved account) is shown once: play on as a new player, or
    /// log in to an account played before. False when none waits.
    /// </summary>
    public bool ShowFirstStart()
    {
        // Clearing before opening makes a second call return false, so the box opens at most once
        // per pending flag.
        if (!_firstStartWaiting)
        {
            return false;
        }
        _firstStartWaiting = false;
        OpenFirstEnterGameView();
        return true;
    }

    /// <summary>
    /// Opens the same Login box as OpenLoginView, without the log line.
    /// </summary>
    public void OpenChooseRestoreAccountView()
    {
        ViewLogin messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.Login) as ViewLogin;
        messageBox.Open();
    }

    #endregion

}
