/*
 * Shows a grid of every challenge section, scrolled toward the local player's current section,
 * with a back button that sends CloseChallengeDetail and a banner that shows only while the panel
 * is enabled.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

public class PanelRankChallengeDetail : PanelGrid
{
    public ItemButton ButtonBack;
    public GameObject ChallengeDetailBanner;

    private List<ItemDataBase> _items;

    public void Show()
    {
        gameObject.SetActive(true);
        ButtonBack.SetBtnCallback(0, OnBack);

        //data
        if (_items == null)
        {
            // Built once and cached; entries run from the last enum value to the first, each
            // carrying its section value as its type.
            _items =  new List<ItemDataBase>();
            Array array = Enum.GetValues(typeof(AutoGenerate.Type.ChallengeSectionType));
            for (int i = array.Length - 1; i >= 0; i--)
            {
                _items.Add(new ItemDataBase() { type = (int)(array.GetValue(i)) });
            }
        }

        RefreshItemsByData(_items, false);

        // jump to idx
        int idx = 16 - (int)Level.Instance.PlayerRole.PlayerChallengeSectionType;
        if (idx >= 0)
        {
            jumpToItemNow = idx;
        }

        ChallengeDetailBanner.gameObject.SetActive(true);

    }

    void OnDisable()
    {
        ChallengeDetailBanner.gameObject.SetActive(false);
    }

    private void OnBack(int idx)
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.CloseChallengeDetail);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemChallengeSection item = _buttons[i] as ItemChallengeSection;
            
            if (item != null)
            {
                item.FillData(data[i]);
            }
        }
    }
}
