using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clan event table, with the troop donation list and its log that open over it.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanMsgTable")]
public class PanelClanMsgTable : ItemBase
{
    public ItemTable TabelMessage;
    public GameObject eventPrefab;
    public ItemBase donateTroopList;
    public ItemBase DonateTroopLog;

    protected override void Init()
    {
        base.Init();
        TabelMessage.InstantiateDelegeta = NewEventItem;
    }

    private TableItemBase NewEventItem(int type)
    {
        GameObject go = Instantiate(eventPrefab) as GameObject;
        return go.GetComponent<ItemClanEvent>();
    }

    public void RefreshItems(List<ItemClanEventInfoData> events)
    {
        TabelMessage.RefreshItemByObjectsList(events);
    }
}
