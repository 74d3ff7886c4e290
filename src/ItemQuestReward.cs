/*
 * Shows one quest reward as a count label and an icon sprite, looked up in the atlas the caller
 * passes to FillData.
 */
using UnityEngine;

public class ItemQuestRewardData : ItemDataBase
{
    public string Count;
    public string Icon;
    public ConfigManager.ItemAtlasType atlasType;

    public void MakeCountRed()
    {
        // Wraps the count in NGUI color markup to show red text; each call adds another wrap.
        Count = "[ff2325]" + Count + "[-]";
    }
}

[AddComponentMenu("UI/Items/ItemQuestReward")]
class ItemQuestReward : ItemBase
{
    public UILabel Count;          // Label，用来显示文本
    public UISprite Icon;           // sprite，用来显示图片

    private ItemQuestRewardData _data;

    public void FillData(ItemQuestRewardData data, UIAtlas atlas)
    {
        _data = data;
        Count.text = data.Count;
        Icon.atlas = atlas;
        Icon.spriteName = data.Icon;
    }
}
