using UnityEngine;

/// <summary>
/// Base of the dialogs that MessageBoxManager creates, caches by BoxType and queues. A box opens and
/// closes with the view animations; its confirm button hands the press to the caller's delegate.
/// </summary>
[AddComponentMenu("UI/MessageBox/MessageBoxBase")]
abstract class MessageBoxBase : ViewBase
{
    /// <summary>
    /// Cleared for OkCancleCantClose, so only confirming can end the dialog.
    /// </summary>
    public bool canClose = true;

    protected ItemButton.OnButtonIdxPressedDelegate _submitDel;

    public abstract MessageBoxManager.MessageBoxType BoxType { get; }

    public abstract void Close();

    /// <summary>
    /// Closes the box, then calls the delegate the box was opened with.
    /// </summary>
    protected void OnSubmit(int idx)
    {
        DeActiveAnim();
        if (_submitDel != null)
        {
            _submitDel(idx);
        }
    }

    public void SetCanColse(bool close)
    {
        canClose = close;
    }

    public bool IsWaitDel(ItemButton.OnButtonIdxPressedDelegate del)
    {
        return _submitDel == del;
    }
}
