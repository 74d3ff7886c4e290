/*
 * Shows one equipped rune's icon and level. FillData activates the object only when RuneManager
 * finds the rune. An unknown id changes nothing, so an earlier icon stays visible unless Hide is
 * called.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemBuildingEquipedRuneInfo")]
public class ItemBuildingEquipedRuneInfo : ItemBase
{
    public UISprite icon;
    public UILabel lv;

    public void FillData(int runeId)
    {
        var info = RuneManager.GetRuneInfo(runeId);
        if (info == null)
        {
            return;
        }

        gameObject.SetActive(true);

        icon.spriteName = info.SpriteName;
        lv.text = "" + info.runeProperty.Level;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
