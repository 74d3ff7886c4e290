/*
 * Turns a hero's rune slots into list entries and fills rune buttons with them. Both
 * RefreshItemsByHero overloads wrap each slot in an ItemDataBase. Its type holds the slot index
 * and its callback holds the press handler, and the list is handed to RefreshItemsByData. The
 * FillDataByItemData override passes entry i to button i and registers the hero rune slot tip on
 * this panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelHeroRuneSlotList : PanelGrid
{
    private HeroBase _hero;
    private ItemButton.OnButtonIdxPressedDelegate _callback;

    public void RefreshItemsByHero(HeroBase hero, ItemButton.OnButtonIdxPressedDelegate itemPressedCallback)
    {
        
        _hero = hero;
        // A hero with no slot capacity logs an error and returns before the list is refreshed.
        if (hero.runeManager.GetMaxCount() <= 0)
        {
            Debug.LogError("Error hero rune info!!!!");
            return;
        }
        List<RuneSlot> list = hero.runeManager.GetSlotList();

        List<ItemDataBase> items = new List<ItemDataBase>();
        for ( int i = 0 ;i < list.Count; i++)
        {
            RuneSlot slot = list[i];
            ItemDataBase data = new ItemDataBase();
            data.objectData = slot;
            data.type = i;
            data.callback = itemPressedCallback;
            items.Add(data);
        }

        RefreshItemsByData(items, /*dontLoseOldDataAndUI*/false);
    }

    public void RefreshItemsByHero(HeroInfo hero, ItemButton.OnButtonIdxPressedDelegate itemPressedCallback)
    {
        List<Message.HeroSlotInfoMarco> list = hero.heroSlotInfoList;

        List<ItemDataBase> items = new List<ItemDataBase>();
        for ( int i = 0 ;i < list.Count; i++)
        {
            Message.HeroSlotInfoMarco info = list[i];
            ItemDataBase data = new ItemDataBase();
            // Network slot data is wrapped in a new RuneSlot, so both overloads give
            // ItemRuneButton the same type.
            data.objectData = new RuneSlot(info);
            data.type = i;
            data.callback = itemPressedCallback;
            items.Add(data);
        }

        RefreshItemsByData(items, /*dontLoseOldDataAndUI*/false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for ( int i = 0 ; i < data.Count ; i++) 
        {
            // Assumes _buttons has at least data.Count entries. Buttons of any other type are
            // skipped.
            ItemRuneButton item = _buttons[i] as ItemRuneButton;
            if (item == null)
            {
                continue;
            }

            item.FillDataByItemDataBase(data[i]);
        }
        RegiestTipEvent();
    }

    void RegiestTipEvent()
    {
        // Reuses an existing EventButton, so repeated refreshes do not stack components.
        EventButton eventbtn = this.gameObject.GetComponent<EventButton>();
        if (eventbtn == null)
        {
            eventbtn = this.gameObject.AddComponent<EventButton>();
        }

        eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnHeroRuneSlot);
    }

}
