using System;
using UnityEngine;

/// <summary>
/// Asks for the player's nick name. The name is checked, set on the role and sent to the game
/// server, as the player info's change-name panel does.
/// </summary>
[AddComponentMenu("UI/Login/ViewFirstNickName")]
class ViewFirstNickName : MessageBoxBase
{
    public UIInput inputName;
    public ItemButton btnOk;

    protected override void Init()
    {
        base.Init();
        btnOk.SetBtnCallback(0, OnOk);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    protected void OnClose(int idx)
    {
        DeActiveAnim();
    }

    public virtual void Open()
    {
        ActiveAnim(false, true, false);
        inputName.text = String.Empty;
    }

    private void OnOk(int idx)
    {
        if (!UtilityEx.CheckInputNameValid(inputName.text))
        {
            return;
        }

        Level.Instance.PlayerRole.NickName = inputName.text;

        Message.CgChangeNickName req = new Message.CgChangeNickName();
        req.PlayerId = MapDataCollection.PlayerId;
        req.NickName = Level.Instance.PlayerRole.NickName;
        NetMessageCenter.Instance.SendMessageImmediately(req);

        OnClose(0);
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.FirstNickName; }
    }
}
