/*
 * Same OK and Cancel layout as MessageBoxOkCancel, plus a cost line with an optional icon beside
 * it. It is opened directly by MessageBoxManager.OpenMessageBoxOkCancelPrice rather than through
 * the queue. Unlike MessageBoxOkCancel, Cancel and Close always hide it without any closability
 * check, and opening it does not touch the event state flag.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxOkCancelPrice")]
class MessageBoxOkCancelPrice : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public UILabel cost1;
    public UISprite submitIcon1;
    public ItemButton btnOk;
    public ItemButton btnCancel;
    public ItemButton btnOkCenter;
    public UILabel labelOk;
    public UILabel labelCancel;
    public UILabel labelOkCenter;

    protected override void Init()
    {
        base.Init();
        btnCancel.SetBtnCallback(0, OnClose);
    }

    /// <summary>
    /// The depth CreateMessageBox uses when it instantiates this box.
    /// </summary>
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

    public void Open(
        string tile,
        string msg,     
        string subMsg1,
        string subIcon1,
        string ok,
        string cancel,
        ItemButton.OnButtonIdxPressedDelegate del,
        int delParam)
    {
        ActiveAnim(false, true, false);

        title.text = tile;
        message.text = msg;

        cost1.text = subMsg1;

        // A null or empty icon name hides the sprite, leaving only the cost text.
        if ( string.IsNullOrEmpty(subIcon1))
        {
            submitIcon1.gameObject.SetActive(false);
        }
        else
        {
            submitIcon1.gameObject.SetActive(true);
            submitIcon1.spriteName = subIcon1;
        }

        // An empty cancel label switches to the single centered OK button. Either OK button passes
        // delParam to OnSubmit after del has been stored as _submitDel.
        if (cancel.Equals(string.Empty))
        {
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            if (!btnOkCenter.gameObject.activeSelf)
            {
                btnOkCenter.gameObject.SetActive(true);
            }
            _submitDel = del;
            btnOkCenter.SetBtnCallback(delParam, OnSubmit);
            labelOkCenter.text = ok;
        }
        else
        {
            btnOkCenter.gameObject.SetActive(false);
            if (!btnOk.gameObject.activeSelf)
            {
                btnOk.gameObject.SetActive(true);
            }
            if (!btnCancel.gameObject.activeSelf)
            {
                btnCancel.gameObject.SetActive(true);
            }

            _submitDel = del;
            btnOk.SetBtnCallback(delParam, OnSubmit);
            labelOk.text = ok;
            labelCancel.text = cancel;
        }
    }

    public void RefreshMeg(string tile, string msg)
    {
        title.text = tile;
        message.text = msg;
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.OkCancelPrice; }
    }
}
