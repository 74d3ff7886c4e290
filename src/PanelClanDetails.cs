/*
 * Shows one clan's details and members, either from data at hand or after asking the server, and
 * takes the server's answers from the network hub while enabled. IsWaitForData gates those
 * answers: it is set when a request goes out and cleared when an answer is shown or the panel is
 * disabled, so answers arriving while nothing is awaited are ignored. ShowClan fills the labels
 * and buttons and rebinds each member row's click by index into the kept member list. The member
 * menu and the leave and join buttons send clan operations or join requests, whose replies are
 * handled elsewhere.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// A clan's details: badge, name, description, fame, how to join, and its members. For the
/// player's own clan it offers leave, and to the leader edit and, on each other member, a menu to
/// visit, kick or make him leader; for another clan, join.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanDetails")]
class PanelClanDetails : PanelBase
{
    public UISprite clanIcon;
    public UILabel clanName;
    public UILabel description;
    public UILabel memberCount;
    public UILabel totalFame;
    public UILabel joinType;
    public UILabel fameToJoin;
    public UILabel LabelLoading;
    public ItemButton btnJoin;
    public ItemButton btnLeave;
    public ItemButton btnEdit;
    public PanelPlayerSearchList memberList;
    public PanelRankPlayerPopupMenu memberMenu;

    private ClanInfoMacro _clan;
    /// <summary>
    /// Kept in the same order as the member rows, so a row's index picks its member.
    /// </summary>
    private List<PlayerInfoMacro> _members = new List<PlayerInfoMacro>();
    private PlayerInfoMacro _selMember;

    public bool IsWaitForData { get; set; }

    protected override void Init()
    {
        base.Init();
        btnJoin.SetBtnCallback(0, OnJoin);
        btnLeave.SetBtnCallback(0, OnLeave);
        btnEdit.SetBtnCallback(0, OnEdit);
    }

    public void RefreshMyClan()
    {
        ClanManager clan = Level.Instance.PlayerRole.ClanManager;
        gameObject.SetActive(true);
        ShowClan(clan.clanInfoData, clan.Members);
        // The clan manager's members are shown at once and shown again when the self member list
        // answer (type 314) arrives.
        IsWaitForData = true;
        NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanMemberList(clan.ClanId, true));
    }

    /// <summary>
    /// Shows the clan at once; its members are asked for unless they are on their way already.
    /// </summary>
    public void RefreshClan(ClanInfoMacro clan)
    {
        // The player's own clan is shown from the clan manager's data, not from the given info.
        if (clan.ClanId == Level.Instance.PlayerRole.ClanManager.ClanId)
        {
            RefreshMyClan();
            return;
        }
        gameObject.SetActive(true);
        // Showing the clan already on screen keeps its member rows and sends no request; another
        // clan clears the rows until its details arrive.
        bool sameClan = _clan != null && _clan.ClanId == clan.ClanId;
        ShowClan(clan, sameClan ? null : new List<PlayerInfoMacro>());
        if (!IsWaitForData && !sameClan)
        {
            IsWaitForData = true;
            NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanDetailInfoByClanId(clan.ClanId));
        }
    }

    public void RefreshByClanId(long clanId)
    {
        StartWait();
        NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanDetailInfoByClanId(clanId));
    }

    public void RefreshByPlayerId(long playerId)
    {
        StartWait();
        NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanDetailInfoByPlayerId(playerId));
    }

    private void StartWait()
    {
        gameObject.SetActive(true);
        // Clearing _clan makes join do nothing and makes RefreshClan treat any clan as new until
        // the answer arrives.
        _clan = null;
        IsWaitForData = true;
        LabelLoading.gameObject.SetActive(true);
    }

    /// <summary>
    /// members null keeps the rows shown.
    /// </summary>
    private void ShowClan(ClanInfoMacro clan, List<PlayerInfoMacro> members)
    {
        _clan = clan;
        LabelLoading.gameObject.SetActive(false);
        clanIcon.spriteName = ClanManager.GetClanIconNameByType(clan.ClanIconType);
        clanName.text = clan.ClanName;
        description.text = clan.Description;
        memberCount.text = clan.PlayerCount + "/" + ClanManager.MaxPlayerCount;
        totalFame.text = clan.TotalFame.ToString();
        joinType.text = ClanManager.GetJoinTypeString(clan.JoinCondation);
        fameToJoin.text = clan.FameToJoin.ToString();

        ClanManager myClan = Level.Instance.PlayerRole.ClanManager;
        bool isMine = myClan.HasClan() && clan.ClanId == myClan.ClanId;
        // Join shows only for a player without a clan whom this clan's terms admit; leave only for
        // the player's own clan; edit only there when IsPlayerBeManager holds.
        NGUITools.SetActive(btnJoin.gameObject, !myClan.HasClan() && myClan.CanJoinAlliance(clan));
        NGUITools.SetActive(btnLeave.gameObject, isMine);
        NGUITools.SetActive(btnEdit.gameObject, isMine && myClan.IsPlayerBeManager());

        if (members != null)
        {
            _members = members;
            memberList.RefreshItemsByData(members);
        }
        // An open member menu is closed, as its row may now hold another member.
        memberMenu.Hide();
        List<ItemBase> rows = memberList.GetItemButtons;
        // Rows are bound up to the shorter of the member list and the row list; rows the player
        // may manage get OnMemberClicked, others, including the player's own, a null callback.
        for (int i = 0; i < _members.Count && i < rows.Count; i++)
        {
            ItemPlayerInfo row = rows[i] as ItemPlayerInfo;
            if (row != null)
            {
                bool canManage = isMine && myClan.IsPlayerBeManager() && _members[i].Uid != MapDataCollection.PlayerId;
                // The row index is the callback argument, which OnMemberClicked uses to find the
                // member.
                row.SetButton(i, canManage ? (ItemButton.OnButtonIdxPressedDelegate)OnMemberClicked : null);
            }
        }
    }

    private void OnMemberClicked(int idx)
    {
        // Remembered for the menu's answer, since the menu callback only receives the entry's
        // type.
        _selMember = _members[idx];
        List<ItemDataBase> menus = new List<ItemDataBase>();
        menus.Add(new ItemDataBase() { lableText = Localization.instance.Get("INTERACT_VIST"), type = 0, callback = OnMemberMenu, spriteName = "Eye" });
        // Each entry's type is what OnMemberMenu receives: 0 for visit, otherwise the clan
        // operation code to send.
        menus.Add(new ItemDataBase() { lableText = Localization.instance.Get("ALLIANCE_KICK"), type = (int)ClanMailMessageType.Fire, callback = OnMemberMenu, spriteName = "ClanKick" });
        menus.Add(new ItemDataBase() { lableText = Localization.instance.Get("ALLIANCE_SET_LEADER"), type = (int)ClanMailMessageType.Appoint, callback = OnMemberMenu, spriteName = "ClanLeader" });
        // The menu is placed at the height of the clicked row.
        memberMenu.Popup(new UIRankMsg.PopupMenu() { PlayerData = _selMember, PositionY = memberList.GetItemButtons[idx].transform.position.y }, menus);
    }

    /// <summary>
    /// The server's answer comes back as an operation result; the clan views then ask for the
    /// members again.
    /// </summary>
    private void OnMemberMenu(int type)
    {
        memberMenu.Hide();
        // Type 0 is the visit entry and sends no clan operation.
        if (type == 0)
        {
            BattleLogManager.Instance.RequestGetPlayerDetails(_selMember.Uid);
            return;
        }
        ClanManager clan = Level.Instance.PlayerRole.ClanManager;
        // The menu type is sent as the operation byte, with the selected member as its target.
        NetMessageCenter.Instance.SendMessageImmediately(new CgClanOperation(MapDataCollection.PlayerId, clan.ClanId, (byte)type, string.Empty, _selMember.Uid));
    }

    private void OnJoin(int idx)
    {
        if (_clan != null)
        {
            MailBoxManager.Instance.RequistJoinClan(_clan.ClanId, false);
        }
    }

    private void OnLeave(int idx)
    {
        ClanManager clan = Level.Instance.PlayerRole.ClanManager;
        // Leave has no target player, so 0 is sent.
        NetMessageCenter.Instance.SendMessageImmediately(new CgClanOperation(MapDataCollection.PlayerId, clan.ClanId, (byte)ClanMailMessageType.Leave, string.Empty, 0));
    }

    private void OnEdit(int idx)
    {
        ViewClanEditor view = UIManager.Instance.GetViewByType(typeof(ViewClanEditor)) as ViewClanEditor;
        if (view != null)
        {
            view.OpenView();
        }
    }

    private void OnEnable()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnDisable()
    {
        // Cleared here so an answer to a request made before closing is ignored after the panel
        // opens again.
        IsWaitForData = false;
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        // Drops messages when the panel was destroyed or no request is outstanding.
        if (this == null || !IsWaitForData)
        {
            return;
        }
        AbstractNetMessage data = msg.msgBody as AbstractNetMessage;
        if (data == null)
        {
            return;
        }
        switch (data.Type)
        {
            case 314:
                {
                    GcClanMemeberList list = (GcClanMemeberList)data;
                    // Only the member list of the player's own clan is used, and its rows come
                    // from ClanManager, not from the message.
                    if (list.IsSelf)
                    {
                        // ClanManager has the members already
                        IsWaitForData = false;
                        ShowClan(Level.Instance.PlayerRole.ClanManager.clanInfoData, Level.Instance.PlayerRole.ClanManager.Members);
                    }
                }
                break;
            case 328:
                {
                    GcClanDetailInfo detail = (GcClanDetailInfo)data;
                    // A failed or empty answer still ends the wait and hides the loading text,
                    // leaving whatever was shown.
                    IsWaitForData = false;
                    LabelLoading.gameObject.SetActive(false);
                    if (detail.Result && detail.ClanInfo != null)
                    {
                        // The player list is copied into a new list, and a missing list shows as
                        // no members.
                        ShowClan(detail.ClanInfo, detail.PlayerList == null ? new List<PlayerInfoMacro>() : new List<PlayerInfoMacro>(detail.PlayerList));
                    }
                }
                break;
        }
    }
}
