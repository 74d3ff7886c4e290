using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxEnterShop")]
class MessageBoxEnterShop : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public ItemButton btnOk;
    public ItemButton btnCancel;
    public UILabel labelOk;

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
        DeActiveAnim();
    }

    /// <summary>
    /// Tells the player a resource is short and offers the shop. The callers pass the missing
    /// resource's CostType as delParam, and it comes back to their delegate on confirm.
    /// </summary>
    public void Open(string tile, string msg, string ok, ItemButton.OnButtonIdxPressedDelegate del, int delParam)
    {
        ActiveAnim(false, true, false);

        title.text = tile;
        message.text = msg;
        labelOk.text = ok;

        _submitDel = del;
        btnOk.SetBtnCallback(delParam, OnSubmit);

        // Marks that a dialog has popped up while a scripted event is running.
        if (EventManage.Instance.GetEventRun)
        {
            EventState.Instance.SetIsMessageBoxPop = true;
        }
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.EnterShop; }
    }
}
