using UnityEngine;

using Message;

/// <summary>
/// One clan chat line for the chat table (ItemClanChat).
/// </summary>
public class ItemClanChatInfoData : ITableItemData
{
    public ClanMessageChatMacro msg;

    public ItemClanChatInfoData(ClanMessageChatMacro msg)
    {
        this.msg = msg;
    }

    public int GetItemType()
    {
        return 0;
    }
}
