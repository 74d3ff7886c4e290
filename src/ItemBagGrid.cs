/*
 * Keeps one ItemBagGridData and hands its list of cell data to a PanelItemBagCell, which owns the
 * cells that GetChild returns by index.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemBagGrid")]
class ItemBagGrid : ItemBase
{
    public PanelItemBagCell ItemPanel;

    protected ItemBagGridData Data;

    public void FillData(ItemBagGridData data)
    {
        Data = data;
        ItemPanel.RefreshItemsByData(data.datas, false);
    }

    public ItemBagGridData GetData()
    {
        return Data;
    }

    public ItemBagCell GetChild(int index)
    {
        return ItemPanel.GetChild(index);
    }
}
