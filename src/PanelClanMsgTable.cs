using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// The clan event table, with the list of the player's camp troops that opens over it when he
/// gives troops to a clan mate who asked for them. Each troop tapped goes to that mate at once.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanMsgTable")]
class PanelClanMsgTable : ItemBase
{
    public ItemTable TabelMessage;
    public GameObject eventPrefab;
    public PanelTroopTrainedSlotList donateTroopList;
    public ItemBase DonateTroopLog;

    private ClanMessageEventMacro _donateTarget;
    private readonly List<int> _donateTypes = new List<int>();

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

    /// <summary>
    /// Lists the camp troops; a tap on one gives it to the player who asked.
    /// </summary>
    public void OpenDonate(ClanMessageEventMacro request)
    {
        _donateTarget = request;
        donateTroopList.Active();
        RefreshDonateList();
    }

    private void RefreshDonateList()
    {
        Role role = Level.Instance.PlayerRole;
        donateTroopList.RefreshItemsByData(role);

        // The list shows the troops with a count above 0 in the camps' order.
        List<int> types;
        List<int> counts;
        role.CampManager.GetTroops(out types, out counts);
        _donateTypes.Clear();
        for (int i = 0; i < types.Count; i++)
        {
            if (counts[i] > 0)
            {
                _donateTypes.Add(types[i]);
            }
        }
        List<ItemBase> rows = donateTroopList.GetItemButtons;
        for (int i = 0; i < rows.Count; i++)
        {
            ItemTroopTrainedSlot row = rows[i] as ItemTroopTrainedSlot;
            if (row != null && row.btnInfo != null)
            {
                row.btnInfo.SetBtnCallback(i < _donateTypes.Count ? _donateTypes[i] : -1, OnDonateTroop);
            }
        }
    }

    /// <summary>
    /// One troop a tap, while the request has room for its housing space.
    /// </summary>
    private void OnDonateTroop(int troopType)
    {
        if (_donateTarget == null || troopType < 0)
        {
            return;
        }
        int space = ClanManager.GetSpaceOfTroopByType(troopType);
        if (_donateTarget.CurCount + space > _donateTarget.MaxCount)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("ALLIANCE_DONATE_FULL"), LeTextAnimatorManager.Red);
            return;
        }
        Dictionary<int, int> troops = new Dictionary<int, int>();
        troops[troopType] = 1;
        NetMessageCenter.Instance.SendMessageImmediately(new CgDonate(MapDataCollection.PlayerId, _donateTarget.SourcePlayerId, troops));
        _donateTarget.CurCount += space;
        Level.Instance.PlayerRole.CampManager.RemoveSoldier(troopType);
        RefreshDonateList();
        if (_donateTarget.CurCount >= _donateTarget.MaxCount)
        {
            donateTroopList.DeActive();
        }
    }
}
