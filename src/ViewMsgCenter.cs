/*
 * Runs the clan message center window with three tabs (clan events, clan chat, invites) and keeps
 * static per-tab unread counters that other code can add to, read and clear. AddCountToType counts
 * only when the view exists and is either hidden or showing another tab. Each change it makes
 * broadcasts onReceivedNewClanMessage on the GUI message center. RefreshView clears the counter of
 * the tab it shows, fills the badge counts and activates one panel for the current tab. While
 * enabled, the view listens for UIClan messages: a refreshed clan list triggers one delayed
 * refresh after the animation time, and leaving the clan rebuilds button visibility and the
 * panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewBuildingInfo")]
class ViewMsgCenter : ViewBase
{
    public enum StateType
    {
        ClanEvent,
        ClanChat,
        Invite,
    }

    public ItemButton btnClanEvent;
    public ItemButton btnClanChat;
    public ItemButton btnInvite;

    public ItemInfoCount CountClan;
    public ItemInfoCount CountChat;
    public ItemInfoCount CountInvite;

    public PanelClanEvent PanelClanEvent;
    public PanelClanChat PanelClanChat;
    public PanelNoClanMsg PanelNoClanMsg;
    public PanelInviteList PanelInviteList;

    /// <summary>
    /// Maps each tab to its button's checkbox. InitCheckBoxs fills it only for buttons that are
    /// assigned, and RefreshView indexes it by the current tab, so that tab's button must be
    /// assigned.
    /// </summary>
    private readonly Dictionary<StateType, UICheckbox> _checkboxes = new Dictionary<StateType, UICheckbox>();
    private StateType _state;
    /// <summary>
    /// True while a delayed refresh coroutine is pending, so repeated ClanMsgRefreshed messages
    /// start only one.
    /// </summary>
    private bool _needRefresh;
    /// <summary>
    /// Backing field for DontResetPos; being static, it is shared by every instance.
    /// </summary>
    private static bool _tempreset;


    /// <summary>
    /// One unread counter per StateType value, indexed by the enum's int value. It is sized from
    /// the enum's name count, so it has three slots and follows any tab added to the enum.
    /// </summary>
    static int[] newMessageCount=new int [Enum.GetNames(typeof(StateType)).Length];

	private void InitCheckBoxs()
	{
		if(btnClanEvent != null)
		{
			UICheckbox uicheck = btnClanEvent.GetComponent<UICheckbox>();
			_checkboxes[StateType.ClanEvent] = uicheck;
		}
		if(btnClanChat != null)
		{
			UICheckbox uicheck = btnClanChat.GetComponent<UICheckbox>();
			_checkboxes[StateType.ClanChat] = uicheck;
		}
		if(btnInvite != null)
		{
			UICheckbox uicheck = btnInvite.GetComponent<UICheckbox>();
			_checkboxes[StateType.Invite] = uicheck;
		}
	}



    public static int GetNewMessageCountByType(StateType type)
    {
        return newMessageCount[(int) type];
    }

    /// <summary>
    /// Zeroes one tab's counter and broadcasts onReceivedNewClanMessage so listeners can redraw
    /// their badges.
    /// </summary>
    public static void SetCleanByType(StateType type)
    {
        newMessageCount[(int) type] = 0;
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onReceivedNewClanMessage));
    }

    /// <summary>
    /// Zeroes every counter without broadcasting any message.
    /// </summary>
    public static void SetAllClean()
    {
        for (int i = 0; i < newMessageCount.Length;i++ )
        {
            newMessageCount[i] = 0;
        }
    }

    /// <summary>
    /// Messages for the tab currently on screen are not counted. Example: the view is active on
    /// ClanChat and 4 chat messages arrive, so nothing is added; if the same 4 are ClanEvent
    /// messages, slot 0 grows by 4 and a notification is sent. If the view cannot be found, the
    /// count is dropped.
    /// </summary>
    public static void AddCountToType(StateType type,int count)
    {
        var viewMsgcenter = UIManager.Instance.GetViewByType(typeof(ViewMsgCenter)) as ViewMsgCenter;
        if (viewMsgcenter != null)
        {
            if (!viewMsgcenter.gameObject.activeSelf || viewMsgcenter.GetAcitveTab() != type)
            {
                newMessageCount[(int) type] += count;
                MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onReceivedNewClanMessage));
            }
        }
    }

    /// <summary>
    /// Sums all counters but leaves out the invite slot when the player cannot see invites.
    /// Example: counts {2, 5, 1} give 8 with invite access and 7 without.
    /// </summary>
    public static int GetTotalNewMessageCount()
    {
        int total = 0;
        for (int i = 0; i < newMessageCount.Length;i++ )
        {
            if (i == (int) StateType.Invite)
            {
                if (!Level.Instance.PlayerRole.ClanManager.CanSeeInvite())
                {
                    continue;
                }
            }
            total += newMessageCount[i];
        }
        return total;
    }

    /// <summary>
    /// Binds each tab button to OnTab with its StateType value as the index, then caches the
    /// checkboxes.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        btnClanEvent.SetBtnCallback((int) StateType.ClanEvent, OnTab);
        btnClanChat.SetBtnCallback((int) StateType.ClanChat, OnTab);
        btnInvite.SetBtnCallback((int)StateType.Invite, OnTab);
        InitCheckBoxs();
    }

    /// <summary>
    /// Both the return path and the close path call MsgTools.Instance.StopWaite after the base
    /// handling.
    /// </summary>
    protected override void ReturnView(int idx)
    {
        base.ReturnView(idx);
        MsgTools.Instance.StopWaite();
    }

    protected override void CloseView(int idx)
    {
        base.CloseView(idx);
        MsgTools.Instance.StopWaite();
    }

    /// <summary>
    /// Clicking the tab already shown does nothing; otherwise the new tab is stored before
    /// RefreshView reads it.
    /// </summary>
    void OnTab(int idx)
    {
        var t = (StateType)idx;
        if (_state != t)
        {
            _state = t;

            RefreshView();
        }
    }

    /// <summary>
    /// A negative idx keeps the tab that was shown last time. The donate troop log and list inside
    /// the event panel are hidden before each opening.
    /// </summary>
    public void OpenView(int idx=-1)
    {
        if (idx >= 0)
        {
            var t = (StateType)idx;
            _state = t;
        }

        ActiveAnim(true, false,false);
        PanelClanEvent.PanelClanMsgTable.DonateTroopLog.DeActive();
        PanelClanEvent.PanelClanMsgTable.donateTroopList.DeActive();
    }

    public StateType GetAcitveTab()
    {
        return _state;
    }

    /// <summary>
    /// Checks the current tab's checkbox so the highlighted button matches _state, then hides all
    /// four panels so only the one chosen below stays active.
    /// </summary>
    public override void RefreshView()
    {
        base.RefreshView();

        if (_checkboxes[_state] != null)
            _checkboxes[_state].isChecked = true;

        PanelInviteList.DeActive();
        PanelClanEvent.DeActive();
        PanelClanChat.DeActive();
        PanelNoClanMsg.DeActive();
        // The chat button is hidden when the player has no alliance center or its level is zero or
        // below. This path never shows the button again; RefreshClanStatus does that on enable or
        // on leaving the clan.
        var lo = Level.Instance.PlayerRole.GetBuildingByType((int) AutoGenerate.Type.BuildingType.AllianceCenter);
        if (lo == null || lo.BuildingLevel <= 0)
        {
            btnClanChat.gameObject.SetActive(false);
        }
        btnClanEvent.SetLabelText(Level.Instance.PlayerRole.ClanManager.HasClan()?Localization.instance.Get("ALLIANCE_MESSAGE"):Localization.instance.Get("MESSAGE_ALLIANCE"));
        // Clearing the shown tab first means its own badge below reads zero.
        SetCleanByType(_state);
        CountChat.SetInfo(GetNewMessageCountByType(StateType.ClanChat), false, false);
        CountClan.SetInfo(GetNewMessageCountByType(StateType.ClanEvent), true, false);
        CountInvite.SetInfo(GetNewMessageCountByType(StateType.Invite), false, false);

        var bCanSeeInvite = Level.Instance.PlayerRole.ClanManager.CanSeeInvite();

        // The invite and chat badges never show together: the invite badge needs invite access and
        // a positive count, the chat badge needs no invite access and a positive count. The event
        // badge's object is not toggled here.
        CountInvite.gameObject.SetActive(bCanSeeInvite && GetNewMessageCountByType(StateType.Invite) > 0);

        CountChat.gameObject.SetActive(!bCanSeeInvite && GetNewMessageCountByType(StateType.ClanChat) > 0);

        // The event and chat tabs fall back to the no-clan panel when the player has no clan. The
        // invite tab refreshes its list from the mailbox's invited messages.
        switch (_state)
        {
            case StateType.ClanEvent:
                var bClan = Level.Instance.PlayerRole.ClanManager.HasClan();
                if (bClan)
                {
                    PanelClanEvent.Active();
                    PanelClanEvent.RefreshItems();
                }
                else
                {
                    PanelNoClanMsg.Active();
                }
                break;
            case StateType.ClanChat:
		         bClan = Level.Instance.PlayerRole.ClanManager.HasClan();
                if (bClan)
                {
                    PanelClanChat.Active();
                    PanelClanChat.RefreshItems();
                }
                else
                {
                    PanelNoClanMsg.Active();
                }
                break;
            case StateType.Invite:
                PanelInviteList.RefreshItemByMailBox(MailBoxManager.Instance.InvitedMessageList);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }


    /// <summary>
    /// Coroutines stop when a component's object is disabled, so _needRefresh is reset here to let
    /// the next ClanMsgRefreshed start a new delayed refresh. DontResetPos is cleared at the same
    /// point.
    /// </summary>
    void OnEnable()
    {
        MsgCenter.GUICenter.AddListener(OnUIClanMsg, MsgInternalDefine.UIClan);
        PlayerNetStateManager.ForceRefreshByHeartbeat();
        RefreshClanStatus();
        _needRefresh = false;
        DontResetPos = false;
    }

    /// <summary>
    /// Invite access decides between the invite tab and the chat tab. With access, the invite
    /// button and badge show and chat is hidden; without it, chat shows only if the alliance
    /// center's level is above zero.
    /// </summary>
    void RefreshClanStatus()
    {
        var bCanSeeInvite = Level.Instance.PlayerRole.ClanManager.CanSeeInvite();
        btnClanChat.gameObject.SetActive(!bCanSeeInvite && Level.Instance.PlayerRole.AllianceCenter.BuildingLevel > 0);
        btnInvite.gameObject.SetActive(bCanSeeInvite);
        CountInvite.gameObject.SetActive(bCanSeeInvite);
    }

    void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnUIClanMsg, MsgInternalDefine.UIClan);
    }

    /// <summary>
    /// Unity's overloaded null check makes the handler return early when the component has been
    /// destroyed but its listener still receives a message.
    /// </summary>
    void OnUIClanMsg(MsgBase msg)
    {
        if (this==null)
        {
            return;
        }
        var m = msg as UIClanMsg;
        DebugLog.Log("On Clan Msg:" + m);
        if (m != null)
        {
            switch (m.msgType)
            {
                case MsgUIClanDefine.ClanMsgRefreshed:
                    StartDelayRefresh();
                    break;
                case MsgUIClanDefine.LeaveClan:
                    RefreshClanStatus();
                    RefreshView();
                    break;
            }
        }
    }

    void StartDelayRefresh()
    {
        if (_needRefresh)
        {
            return;
        }
        _needRefresh = true;
        StartCoroutine(DelayRefreshView());
    }

    /// <summary>
    /// Waits one AnimationTime so the refresh runs after the open animation. Unless DontResetPos
    /// was set, it then moves the event message table's content back to its start position. The
    /// flag is consumed here.
    /// </summary>
    IEnumerator DelayRefreshView()
    {
        yield return new WaitForSeconds(AnimationTime);
        RefreshView();
        if (!DontResetPos)
        {
            PanelClanEvent.PanelClanMsgTable.TabelMessage.SetContentPosition(0.5f, 0, false);
        }
        DontResetPos = false;
        _needRefresh = false;
    }

    /// <summary>
    /// Static switch that lets other code keep the event table's scroll position for the next
    /// delayed refresh; each value set is written to the debug log.
    /// </summary>
    public static bool DontResetPos
    {
        get { return _tempreset; }
        set
        {
            Debug.Log(value);
            _tempreset = value;
        }
    }

    /// <summary>
    /// The invite list's UI panel is disabled while the open animation plays and enabled again when
    /// it finishes; other tabs are untouched.
    /// </summary>
    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();
        switch (_state)
        {
            case StateType.Invite:
                PanelInviteList.EnableUiPanel(false);
                break;

        }

    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();
        switch (_state)
        {
            case StateType.Invite:
                PanelInviteList.EnableUiPanel(true);
                break;

        }
    }
}
