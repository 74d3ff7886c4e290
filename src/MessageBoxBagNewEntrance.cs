using UnityEngine;

/// <summary>
/// The bag entrance of the main interface: the same choice as MessageBoxBagEntrance, with a mark on
/// the item bag while it holds items the player has not looked at yet.
/// </summary>
[AddComponentMenu("UI/MessageBox/MessageBoxBagNewEntrance")]
class MessageBoxBagNewEntrance : MessageBoxBagEntrance
{
    public GameObject newItemMark;

    public override void Open()
    {
        base.Open();
        newItemMark.SetActive(ViewItemBag.NewItemData.Count > 0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.BagNewEntrance; }
    }
}
