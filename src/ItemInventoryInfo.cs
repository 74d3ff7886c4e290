using UnityEngine;

/// <summary>
/// The details of the equipment a hero wears: name, icon and properties, with a close button.
/// </summary>
[AddComponentMenu("UI/Items/ItemInventoryInfo")]
class ItemInventoryInfo : ItemBase
{
    public UILabel equipName;
    public UISprite icon;
    public PanelInventoryPropertyList propertyList;
    public ItemButton btnClose;

    private ItemButton.OnButtonIdxPressedDelegate _onClose;

    public void FillData(EquipmentInfo info)
    {
        equipName.text = EquipmentInfo.GetColoredEquipNameByInfo(info);
        icon.spriteName = EquipmentInfo.GetIconNameFromNameType(info.EquipName);
        propertyList.RefreshItemsByData(info, Level.Instance.PlayerRole.CurActiveHeroInfo());
    }

    /// <summary>
    /// Hide(false, cb) shows the panel; its close button hides it again and then calls cb.
    /// </summary>
    public void Hide(bool bHide, ItemButton.OnButtonIdxPressedDelegate onClose)
    {
        _onClose = onClose;
        gameObject.SetActive(!bHide);
        btnClose.SetBtnCallback(0, OnClose);
    }

    private void OnClose(int idx)
    {
        gameObject.SetActive(false);
        if (_onClose != null)
        {
            _onClose(idx);
        }
    }
}
