/*
 * Fills one invitation row from data whose objectData holds an InvitedMessageMacro. Both the
 * invitation and the accept delegate are stored, so the accept button hands that same invitation
 * back to the list. The time shown is the number of seconds since the invitation's server time.
 */
using UnityEngine;

/// <summary>
/// One clan invitation: who invited, to which clan, when, and the accept button.
/// </summary>
[AddComponentMenu("UI/Items/ItemMsgInvitation")]
class ItemMsgInvitation : ItemBase
{
    public UILabel playerName;
    public UILabel clanName;
    public UISprite clanIcon;
    public UILabel msgTime;
    public ItemButton btnAccept;

    private Message.InvitedMessageMacro _invite;
    private PanelInviteList.OnAcceptInviteDelegate _onAccept;

    public void FillData(ItemDataBase data, PanelInviteList.OnAcceptInviteDelegate onAccept)
    {
        // Every field below is read straight from this cast, so objectData must be an
        // InvitedMessageMacro.
        _invite = data.objectData as Message.InvitedMessageMacro;
        _onAccept = onAccept;
        playerName.text = _invite.SourcePlayerName;
        clanName.text = _invite.ClanName;
        clanIcon.spriteName = ClanManager.GetClanIconNameByType(_invite.ClanIconType);
        msgTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - _invite.MsgTimeInServer) / 1000);
        // The button's index is ignored, because OnAccept passes the stored invitation instead.
        btnAccept.SetBtnCallback(0, OnAccept);
    }

    private void OnAccept(int idx)
    {
        // Without an accept delegate, the button does nothing.
        if (_onAccept != null)
        {
            _onAccept(_invite);
        }
    }
}
