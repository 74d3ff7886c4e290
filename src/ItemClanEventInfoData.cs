using Message;

/// <summary>
/// One clan event (joined, left, kicked, leader changed, asks for troops) for the event table.
/// </summary>
public class ItemClanEventInfoData : ITableItemData
{
    public ClanMessageEventMacro msg;

    public ItemClanEventInfoData(ClanMessageEventMacro msg)
    {
        this.msg = msg;
    }

    public int GetItemType()
    {
        return 0;
    }
}
