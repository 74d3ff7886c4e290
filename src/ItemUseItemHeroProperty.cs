using UnityEngine;

/// <summary>
/// A bar of the hero item-use view (experience, hit points): the value now and what the item would
/// add on top, with its text.
/// </summary>
[AddComponentMenu("UI/Items/ItemUseItemHeroProperty")]
class ItemUseItemHeroProperty : ItemBase
{
    public UISprite icon;
    public ItemProgressBar bar;

    public void FillData(ItemUseItemHeroPropertyData data)
    {
        icon.spriteName = data.icon;
        bar.FillData2(string.Empty, null, data.baseMaxValue, data.avildValue, data.addictionValue,
            ItemProgressBar.ProgressType.Common, ItemProgressBar.TextSuffixFormat.Empty, true);
        bar.description.text = data.text;
    }
}
