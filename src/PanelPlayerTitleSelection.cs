/*
 * Shows the titles the player can choose from, starting with a "no title" row followed by one row
 * per owned title id. A row is marked selected when its id matches the current title. A click
 * changes the current title through the title manager only when a different title is chosen.
 */
using System.Collections.Generic;
using LeLocalization;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelPlayerTitleSelection")]
class PanelPlayerTitleSelection : PanelGrid
{
    public void RefreshItemsByData()
    {
        List<ItemDataBase> datas = new List<ItemDataBase>();

        // No title record
        datas.Add( new ItemPlayerTitleData
                   {
                       Title = LeLocalization.Dynamic.Get("NO_PLAYERTITLE"),
                       Selected = 0 == TitleManager.Instance.CurrentPlayerTitleId,
                       OnClickFunc = OnTitleClicked
                   });

        foreach (var titleId in TitleManager.Instance.TitleIdList)
        {
            AutoGenerate.Type.PlayerTitleType titleType;
            string title, reward;
            // Only the title text is used from the retrieved info; the type and reward are
            // discarded.
            TitleManager.RetrieveTitleInfo(titleId, out titleType, out title, out reward);

            datas.Add(new ItemPlayerTitleData
                      {
                          Id = titleId,
                          Title = title,
                          Selected = titleId == TitleManager.Instance.CurrentPlayerTitleId,
                          OnClickFunc = OnTitleClicked
                      });
        }

        RefreshItemsByData(datas, false);
    }

    // Button event function
    private void OnTitleClicked(int id)
    {
        if (id != TitleManager.Instance.CurrentPlayerTitleId)
        {
            TitleManager.Instance.ChangeCurrentTitle(id);
        }
    }

    /// <summary>
    /// Skips entries that are not title data or whose button is not a title item, and activates
    /// each matched button before filling it.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var eachData = data[i] as ItemPlayerTitleData;
            if (eachData == null)
                continue;

            var item = _buttons[i] as ItemPlayerTitle;
            if (item == null)
                continue;

            item.Active();
            item.FillData(eachData);
        }
    }
}
