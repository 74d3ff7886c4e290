/*
 * Lists clan invitations in a grid, with the last input entry shown first, and lets the player
 * accept one. RefreshItemByMailBox activates the panel, rebuilds the rows in reverse order and
 * toggles the no-invite label; accepting sends a join request and returns to ViewInterface.
 */
using UnityEngine;
using System.Collections.Generic;

class PanelInviteList : PanelGrid
{
    public UILabel LabelNoInvite;
    public delegate void OnAcceptInviteDelegate(Message.InvitedMessageMacro invite);

    /// <summary>
    /// Invitations in display order, which is the input order reversed.
    /// </summary>
    readonly List<Message.InvitedMessageMacro> _mails = new List<Message.InvitedMessageMacro>();
    public void RefreshItemByMailBox(List<Message.InvitedMessageMacro> mailList)
    {
        gameObject.SetActive(true);
        _mails.Clear();

        // With no invitations, only the no-invite label is shown and the grid is emptied.
        if (mailList.Count == 0)
        {
            LabelNoInvite.gameObject.SetActive(true);
            RefreshItemsByData(new List<ItemDataBase>(), false);
            return;
        }

        LabelNoInvite.gameObject.SetActive(false);

        List<ItemDataBase> datas = new List<ItemDataBase>();
        // Walks the input backwards so the last invitation becomes the first row.
        for (int i = mailList.Count - 1; i >= 0; i--)
        {
            Message.InvitedMessageMacro mail = mailList[i];

            Debug.Log(mail.ClanIconType);
            ItemDataBase data = new ItemDataBase();
            data.objectData = mail;
            datas.Add(data);
            _mails.Add(mail);
        }

        RefreshItemsByData(datas, false);
    }
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemMsgInvitation btn = _buttons[i] as ItemMsgInvitation;
            if (btn == null)
                continue;
            btn.FillData(data[i] , OnAcceptInvite);
        }
    }

    /// <summary>
    /// Sends a join request for the invitation's clan, then switches to ViewInterface.
    /// </summary>
    private void OnAcceptInvite(Message.InvitedMessageMacro invite)
    {
        MailBoxManager.Instance.RequistJoinClan(invite.ClanId, true);
        UIManager.Instance.GotoView(typeof(ViewInterface), false);
    }

}
