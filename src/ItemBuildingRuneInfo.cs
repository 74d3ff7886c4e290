using UnityEngine;

/// <summary>
/// The rune slot of a building on its info screen: hidden for buildings without a slot, the
/// equipped rune or the empty slot otherwise.
/// </summary>
[AddComponentMenu("UI/Items/ItemBuildingRuneInfo")]
public class ItemBuildingRuneInfo : ItemBase
{
    public ItemBuildingEquipedRuneInfo equipedRune;
    public UILabel emptyHint;

    public void SetBuilding(BuildingBase building)
    {
        if (!building.CanEquipRune())
        {
            DeActive();
            return;
        }
        Active();

        RuneInfo info = RuneManager.GetRuneInfo(building.GetRuneEquipId());
        if (info != null)
        {
            equipedRune.FillData(building.GetRuneEquipId());
            NGUITools.SetActive(emptyHint.gameObject, false);
        }
        else
        {
            equipedRune.Hide();
            NGUITools.SetActive(emptyHint.gameObject, true);
        }
    }
}
