/*
 * A confirm dialog for adding arena challenges. Open fills the labels from Localization and the
 * player role, stores the caller's delegate and wires OK to the base OnSubmit, which closes the
 * box and then passes the press on. Cancel, wired once in Init, and Close only close the box, so
 * the delegate does not run on those paths.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxAddChallengeCount")]
class MessageBoxAddChallengeCount : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public UILabel labelCount;
    public ItemButton btnOk;
    public ItemButton btnCancel;

    protected override void Init()
    {
        base.Init();
        // Cancel is wired once because its target never changes, while OK is wired again on each
        // Open together with the caller's delegate.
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
    /// Asks whether to add arena challenges; the box shows the challenges left out of the most the
    /// player can hold.
    /// </summary>
    public void Open(ItemButton.OnButtonIdxPressedDelegate onConfirmClick)
    {
        ActiveAnim(false, true, false);

        title.text = Localization.instance.Get("ADD_CHALLENGE_COUNT");
        message.text = Localization.instance.Get("ADD_CHALLENGE_COUNT_DESC");
        // Held over maximum, e.g. 3 of 5 reads "3/5"; read only at Open, so it does not change
        // while the box stays open.
        labelCount.text = Level.Instance.PlayerRole.ChallengeCount + "/" + Level.Instance.PlayerRole.MaxChallengCount;

        _submitDel = onConfirmClick;
        btnOk.SetBtnCallback(0, OnSubmit);
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.AddChallengeCount; }
    }
}
