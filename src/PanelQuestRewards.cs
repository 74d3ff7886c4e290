using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rewards of a quest: one icon and count a reward, each icon from the atlas its data names.
/// </summary>
[AddComponentMenu("UI/Panels/PanelQuestRewards")]
class PanelQuestRewards : PanelGrid
{
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemQuestReward item = _buttons[i] as ItemQuestReward;
            ItemQuestRewardData reward = data[i] as ItemQuestRewardData;
            if (item == null || reward == null)
            {
                continue;
            }
            item.FillData(reward, ConfigManager.Instance.GetAtlasByType(reward.atlasType));
        }
    }
}
