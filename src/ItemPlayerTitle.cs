using UnityEngine;

/// <summary>
/// A title the player owns; the selected one is checked, a click chooses it.
/// </summary>
[AddComponentMenu("UI/Items/ItemPlayerTitle")]
class ItemPlayerTitle : ItemBase
{
    public UILabel title;
    public UICheckbox selected;
    public ItemButton btn;

    public void FillData(ItemPlayerTitleData data)
    {
        title.text = data.Title;
        selected.isChecked = data.Selected;
        btn.SetBtnCallback(data.Id, data.OnClickFunc);
    }
}
