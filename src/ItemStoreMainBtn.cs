using UnityEngine;

/// <summary>
/// A store category on the store's main page: icon, name, and the click that opens it.
/// </summary>
[AddComponentMenu("UI/Items/ItemStoreMainBtn")]
class ItemStoreMainBtn : ItemBase
{
    public UISprite icon;
    public UILabel storeName;
    public ItemButton btn;
    public int storeButtonType;

    private ItemStoreMainBtnData _data;

    public void FillData(ItemStoreMainBtnData data)
    {
        _data = data;
        storeButtonType = data.storeType;
        Refresh();
    }

    public void Refresh()
    {
        if (_data == null)
        {
            return;
        }
        icon.spriteName = _data.icon;
        storeName.text = _data.name;
        btn.SetBtnCallback(_data.storeType, _data.delSel);
    }
}
