using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// A clan's details: badge, name, description, fame, how to join, and its members. For the
/// player's own clan it offers leave (and edit to the leader); for another clan, join.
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

    private ClanInfoMacro _clan;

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
        IsWaitForData = true;
        NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanMemberList(clan.ClanId, true));
    }

    /// <summary>
    /// Shows the clan at once; its members are asked for unless they are on their way already.
    /// </summary>
    public void RefreshClan(ClanInfoMacro clan)
    {
        if (clan.ClanId == Level.Instance.PlayerRole.ClanManager.ClanId)
        {
            RefreshMyClan();
            return;
        }
        gameObject.SetActive(true);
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
        NGUITools.SetActive(btnJoin.gameObject, !myClan.HasClan() && myClan.CanJoinAlliance(clan));
        NGUITools.SetActive(btnLeave.gameObject, isMine);
        NGUITools.SetActive(btnEdit.gameObject, isMine && myClan.IsPlayerBeManager());

        if (members != null)
        {
            memberList.RefreshItemsByData(members);
        }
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
        IsWaitForData = false;
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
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
                    IsWaitForData = false;
                    LabelLoading.gameObject.SetActive(false);
                    if (detail.Result && detail.ClanInfo != null)
                    {
                        ShowClan(detail.ClanInfo, detail.PlayerList == null ? new List<PlayerInfoMacro>() : new List<PlayerInfoMacro>(detail.PlayerList));
                    }
                }
                break;
        }
    }
}
