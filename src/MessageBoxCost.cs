/*
 * A priced confirm dialog. Open sets the texts and an optional currency icon, stores the confirm
 * delegate with the int that OK hands it, and keeps an optional refresh delegate. Update calls
 * that refresh delegate each frame while the box is active, and the delegate can rewrite the texts
 * through Refresh. Cancel and Close clear the refresh delegate.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxCost")]
class MessageBoxCost : MessageBoxBase
{
    /// <summary>
    /// Called every frame while the box is open, so a price that depends on a running timer stays
    /// current.
    /// </summary>
    public delegate void OnRefreshMsgContentDelegate(MessageBoxCost messageBox);

    public UILabel title;
    public UILabel message;
    public UILabel submitMsg;
    public UISprite submitIcon;
    public ItemButton btnOk;
    public ItemButton btnCancel;

    private OnRefreshMsgContentDelegate _refreshDel;

    protected override void Init()
    {
        base.Init();
        btnCancel.SetBtnCallback(0, OnClose);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    private void OnClose(int idx)
    {
        // Cleared so Update stops calling back into the caller once the box is dismissed this way.
        _refreshDel = null;
        DeActiveAnim();
    }

    public void Open(string tile, string msg, string subMsg, string subIcon, ItemButton.OnButtonIdxPressedDelegate del, int delParam, OnRefreshMsgContentDelegate refreshDel)
    {
        ActiveAnim(false, true, false);

        Refresh(tile, msg, subMsg);
        // Null or empty hides the sprite, so a reused box does not keep showing the icon from an
        // earlier Open.
        if (string.IsNullOrEmpty(subIcon))
        {
            submitIcon.gameObject.SetActive(false);
        }
        else
        {
            submitIcon.gameObject.SetActive(true);
            submitIcon.spriteName = subIcon;
        }

        // The callback is stored before the button is wired, so OnSubmit can find the caller's
        // delegate.
        _submitDel = del;
        // delParam is the idx that OnSubmit forwards to the caller's delegate on confirm.
        btnOk.SetBtnCallback(delParam, OnSubmit);
        _refreshDel = refreshDel;

        if (EventManage.Instance.GetEventRun)
        {
            EventState.Instance.SetIsMessageBoxPop = true;
        }
    }

    public void Refresh(string tile, string msg, string subMsg)
    {
        title.text = tile;
        message.text = msg;
        submitMsg.text = subMsg;
    }

    void Update()
    {
        if (IsActive() && _refreshDel != null)
        {
            _refreshDel(this);
        }
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.Cost; }
    }
}
