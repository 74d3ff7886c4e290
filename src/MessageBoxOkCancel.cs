/*
 * Shows a title, a message, and either a single centered OK button or an OK and Cancel pair,
 * chosen by whether the cancel label is empty. OK stores the caller's delegate and routes through
 * the base class's OnSubmit with delParam. Cancel and Close hide the box only while canClose
 * allows it.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxOkCancel")]
class MessageBoxOkCancel : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public ItemButton btnOk;
    public ItemButton btnCancel;
    public ItemButton btnOkCenter;
    public UILabel labelOk;
    public UILabel labelCancel;
    public UILabel labelOkCenter;

    protected override void Init()
    {
        base.Init();
        // Cancel is wired once here, while the OK buttons are rewired on every Open because
        // delParam can change between requests.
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
        if (canClose)
        {
            DeActiveAnim();
        }
    }

    public void Open(string tile, string msg, string ok, string cancel, ItemButton.OnButtonIdxPressedDelegate del, int delParam)
    {
        ActiveAnim(false, true, false);

        title.text = tile;
        message.text = msg;
        // An empty cancel label means a single-choice box, which is what a queued request with an
        // empty index 3 produces.
        if (cancel.Equals(string.Empty))
        {
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            if ( !btnOkCenter.gameObject.activeSelf  )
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


        // Flags that a box popped while EventManage reports an event running.
        if ( EventManage.Instance.GetEventRun )
        {
            EventState.Instance.SetIsMessageBoxPop = true;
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

    /// <summary>
    /// Reports OkCancel even when shown as OkCancleCantClose, so the manager finds this one
    /// instance for both variants.
    /// </summary>
    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.OkCancel; }
    }
}
