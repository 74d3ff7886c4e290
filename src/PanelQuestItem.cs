using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One group of quests in the quest view: a title row (sort name and how many can be claimed)
/// that folds the group's quest rows in and out.
/// </summary>
[AddComponentMenu("UI/Panels/PanelQuestItem")]
class PanelQuestItem : PanelGrid
{
    public ItemButton BtnTitle;
    public UILabel Title;
    public UILabel ClaimInfo;

    private bool _expanded = true;

    protected override void Init()
    {
        base.Init();
        BtnTitle.SetBtnCallback(0, OnTitleClicked);
    }

    public void RefreshPanel(string title, string claimInfo)
    {
        Title.text = title;
        ClaimInfo.text = claimInfo;
    }

    /// <summary>
    /// Without title info the group cannot be folded, so its rows always show.
    /// </summary>
    public void SetVisibleAllTitleInfo(bool bVisible)
    {
        NGUITools.SetActive(BtnTitle.gameObject, bVisible);
        if (!bVisible)
        {
            ExpandAllItems();
        }
    }

    public void ExpandAllItems()
    {
        SetExpand(true);
    }

    private void OnTitleClicked(int idx)
    {
        SetExpand(!_expanded);
    }

    private void SetExpand(bool bExpand)
    {
        _expanded = bExpand;
        // ListBase leaves gridTrans null when the panel has no UIGrid.
        if (gridTrans != null)
        {
            NGUITools.SetActive(gridTrans.gameObject, bExpand);
        }
        UITable table = NGUITools.FindInParents<UITable>(transform.parent != null ? transform.parent.gameObject : gameObject);
        if (table != null)
        {
            table.repositionNow = true;
        }
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemQuestItem item = _buttons[i] as ItemQuestItem;
            if (item == null)
            {
                continue;
            }
            item.FillData(data[i] as ItemQuestItemData);
        }
    }
}
