using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// The clan's events from the clan mail box, newest first as the box keeps them.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanEvent")]
class PanelClanEvent : PanelBase
{
    public PanelClanMsgTable PanelClanMsgTable;

    public void RefreshItems()
    {
        List<ItemClanEventInfoData> events = new List<ItemClanEventInfoData>();
        foreach (ClanMessageEventMacro msg in MailBoxManager.Instance.ClanEventBox.EventList)
        {
            events.Add(new ItemClanEventInfoData(msg));
        }
        PanelClanMsgTable.RefreshItems(events);
    }
}
