/*
 * Clan screen with three tabs, join, create and search, each backed by a panel, plus a details
 * panel opened by clan messages. Tab buttons pass their index to OnTab, which casts it to
 * StateType, so button indices must match the enum order. RefreshView shows the active tab's panel
 * and hides the rest; the join and search panels get a force flag that is true once after each
 * enable. While enabled, the view listens for UIClan messages to open clan details or to go to the
 * main interface after a successful join.
 */
using System;
using Message;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// 联盟创建页面
/// </summary>
[AddComponentMenu("UI/Views/ViewClanCreate")]
internal class ViewClanCreate : ViewBase
{
    public ItemButton btnClanJoin;
    public ItemButton btnClanCreate;
    public ItemButton btnClanSearch;
    public PanelClanList panelClanJoin;
    public PanelClanCreate panelClanCreate;
    public PanelClanSearch panelClanSearch; // 搜索面板
    public PanelClanDetails panelClanDetails;
    private StateType _state = StateType.ClanJoin; // 默认是加入联盟
    /// <summary>
    /// One flag per StateType, indexed by its int value; the length must match the enum's three
    /// members.
    /// </summary>
    private readonly bool[] _forceRefresh = {true, true, true}; // 强力刷新

    private enum StateType
    {
        ClanJoin,
        ClanCreate,
        ClanSearch
    };

    /// <summary>
    /// Returns the flag and clears it, so only the first refresh of a tab after ResetForce forces a
    /// reload; join, search, join after enable gives true, true, false.
    /// </summary>
    private bool GetRefreshForceAndSetToFalse(StateType type)
    {
        int iType = (int) type;
        DebugLog.Assert((iType < _forceRefresh.Length));
        var resuult = _forceRefresh[iType];
        _forceRefresh[iType] = false;
        return resuult;
    }

    private void ResetForce()
    {
        for (int i = _forceRefresh.Length - 1; i >= 0; --i)
        {
            _forceRefresh[i] = true;
        }
    }

    protected override void Init()
    {
        base.Init();
        btnClanJoin.SetBtnCallback(0, OnTab);
        btnClanCreate.SetBtnCallback(1, OnTab);
        btnClanSearch.SetBtnCallback(2, OnTab);
		
    }
    
    public void OpenView()
    {
        ActiveAnim();
    }

    /// <summary>
    /// Flags reset on both enable and disable, so every reopening starts with forced refreshes.
    /// </summary>
    private void OnEnable()
    {
        ResetForce();
        MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIClan);
    }

    private void OnDisable()
    {
        ResetForce();
        MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIClan);
    }

    private void OnMsg(MsgBase msg)
    {           
        //保证只在view显示的时候才响应事件
        if (this == null)
        {
            return;
        }
        UIClanMsg uiMsg = msg as UIClanMsg;
        if (uiMsg == null)
            return;
        switch (uiMsg.msgType)
        {
            case MsgUIClanDefine.ViewClanDetail: // 查看联盟详情        
                ClanInfoMacro clan = uiMsg.msgBody as ClanInfoMacro;
                if (clan != null)
                {
                    // btnReturn comes from ViewBase; showing it here lets ReturnView go back from
                    // details to the tab view.
                    btnReturn.gameObject.SetActive(true);    // 显示panelClanDetails的返回按钮           
                    panelClanSearch.gameObject.SetActive(false); // 隐藏panelClanSearch
                    panelClanJoin.gameObject.SetActive(false); // 隐藏panelClanJoin
                    panelClanDetails.RefreshClan(clan);
                }
                break;
            case MsgUIClanDefine.OperationResult:   // 操作结果
                // The body is unboxed directly, so an OperationResult message must carry an
                // OperationResult body or the cast throws.
                UIClanMsg.OperationResult operation = (UIClanMsg.OperationResult)(uiMsg.msgBody);
                if (operation.Result)
                {
                    if(operation.Operation == ClanMailMessageType.JoinIn 
                        || operation.Operation == ClanMailMessageType.JoinInBeinvited)
                    {
                        UIManager.Instance.GotoView(typeof(ViewInterface));
                    }
                }
                break;
            default:
                break;
        }
    }

    private void OnTab(int idx)
    {
        StateType type = (StateType) idx;
        if (_state != type)
        {
            _state = type;
            RefreshView();
        }
    }

    public void OnReturnView()
    {   
        panelClanJoin.gameObject.SetActive(false);
        panelClanCreate.RefreshEdit();
        panelClanSearch.gameObject.SetActive(false);        
    }

    public override void RefreshView()
    {
        base.RefreshView();
        // The callback is rebound and the button hidden on every refresh; the button is only
        // needed while details are open.
        btnReturn.SetBtnCallback(0, ReturnView);
        btnReturn.gameObject.SetActive(false);
        NGUITools.SetActive(panelClanDetails.gameObject, false);
        switch (_state)
        {
            case StateType.ClanJoin:
                panelClanJoin.Refresh(GetRefreshForceAndSetToFalse(_state));
                panelClanCreate.Hide();
                panelClanSearch.gameObject.SetActive(false);                
                break;
            case StateType.ClanCreate:
                panelClanJoin.gameObject.SetActive(false);
                // The create tab has no force flag; only join and search consume theirs.
                panelClanCreate.Refresh();
                panelClanSearch.gameObject.SetActive(false);                
                break;
            case StateType.ClanSearch:
                //搜索
                panelClanJoin.gameObject.SetActive(false);
                panelClanCreate.Hide();
                panelClanSearch.Refresh(GetRefreshForceAndSetToFalse(_state));
                break;
        }
    }

    protected override void ReturnView(int idx)
    {
        // With details open, return only redraws the current tab, which hides details again;
        // otherwise ViewBase handles leaving the view.
        if (panelClanDetails.gameObject.activeSelf)
        {
            RefreshView();
        }
        else
        {
            base.ReturnView(idx);
        }
    }
}
