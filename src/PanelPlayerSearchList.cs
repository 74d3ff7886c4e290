/*
 * Shows player search results: each received player record becomes a row carrying its uid, name,
 * level and fame. Each row is paired by position with a player-info button; buttons of any other
 * kind are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelPlayerSearchList")]
class PanelPlayerSearchList : PanelGrid
{
    /// <summary>
    /// Builds the rows in the order received and passes false to the base refresh.
    /// </summary>
    public void RefreshItemsByData(List<Message.PlayerInfoMacro> playerInfos)
    {
        List<ItemDataBase> datas = new List<ItemDataBase>();

        for (int i = 0; i < playerInfos.Count;i++)
        {
            var data = new ItemPlayerInfoData();
            data.playerUID = playerInfos[i].Uid;
            data.playerName = playerInfos[i].Name;
            data.playerLv = playerInfos[i].Level;
            data.playerFame = playerInfos[i].Fame;
            datas.Add(data);
        }

        RefreshItemsByData(datas, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var item = _buttons[i] as ItemPlayerInfo;
            if (item == null)
                continue;
            item.FillData(data[i] as ItemPlayerInfoData);
        }
    }
}
