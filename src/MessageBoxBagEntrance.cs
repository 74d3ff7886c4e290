/*
 * A two-way chooser. Init wires the inventory, item bag and cancel buttons once, and Open only
 * plays the show animation. Each choice first closes the box and then navigates through
 * QuestGotoHelp. The box keeps no state of its own.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxBagEntrance")]
class MessageBoxBagEntrance : MessageBoxBase
{
    public ItemButton btnInventory;
    public ItemButton btnItemBag;
    public ItemButton btnCancel;

    protected override void Init()
    {
        base.Init();
        btnInventory.SetBtnCallback(0, OnInventory);
        btnItemBag.SetBtnCallback(0, OnItemBag);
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
    /// Lets the player choose between the equipment inventory and the item bag.
    /// </summary>
    public virtual void Open()
    {
        ActiveAnim(false, true, false);
    }

    protected void OnInventory(int idx)
    {
        OnClose(0);
        // The idx from the button is ignored: each button has a single action, wired with 0 in
        // Init.
        QuestGotoHelp.GotoInventoryView();
    }

    protected void OnItemBag(int idx)
    {
        OnClose(0);
        QuestGotoHelp.GotoItemBagView();
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.BagEntrance; }
    }
}
