/*
 * A confirm dialog with two prices and caller-chosen button captions. Open fills the texts, shows
 * or hides each price icon through SetIcon, stores the delegate and wires OK to the base OnSubmit
 * with delParam. Cancel and Close only close the box.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxCostOkCancel")]
class MessageBoxCostOkCancel : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public UILabel cost1;
    public UISprite submitIcon1;
    public UILabel cost2;
    public UISprite submitIcon2;
    public ItemButton btnOk;
    public ItemButton btnCancel;
    public UILabel labelOk;
    public UILabel labelCancel;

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
    /// Shows two prices side by side, for example a sale worth gold and energy. Each icon is hidden
    /// when no sprite name is given.
    /// </summary>
    public void Open(
        string tile,
        string msg,
        string subMsg1,
        string subIcon1,
        string subMsg2,
        string subIcon2,
        string ok,
        string cancel,
        ItemButton.OnButtonIdxPressedDelegate del,
        int delParam)
    {
        ActiveAnim(false, true, false);

        title.text = tile;
        message.text = msg;

        cost1.text = subMsg1;
        // Both icons are set again on every Open, so a reused box with no second price hides the
        // sprite left over from an earlier call.
        SetIcon(submitIcon1, subIcon1);
        cost2.text = subMsg2;
        SetIcon(submitIcon2, subIcon2);

        _submitDel = del;
        // On OK the delegate receives delParam only after DeActiveAnim has already run in the base
        // OnSubmit.
        btnOk.SetBtnCallback(delParam, OnSubmit);
        labelOk.text = ok;
        labelCancel.text = cancel;
    }

    /// <summary>
    /// Null and empty both count as no icon; the sprite name is assigned only when the object is
    /// shown.
    /// </summary>
    private static void SetIcon(UISprite icon, string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon.gameObject.SetActive(true);
            icon.spriteName = spriteName;
        }
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.CostOkCancel; }
    }
}
