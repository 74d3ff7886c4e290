/// <summary>
/// Data of one row of an ItemTable; the item type picks the row prefab that shows it.
/// </summary>
public interface ITableItemData
{
    int GetItemType();
}
