/*
 * Fills one drop-list row from an ItemDropItemData and wires its storage, sell and background
 * buttons so each one reports the data's Id to the callback it carries. The row shows a title, a
 * level, an icon, optional rune stars, and a selected or plain background. The storage button is
 * blue when CannotStorageReason is None and gray otherwise, and it keeps its callback either way.
 * The icon is rescaled to a fixed width with its aspect ratio kept.
 */
using UnityEngine;
using System;

class ItemDropItemData : ItemDataBase
{
    public int Id;
    public string Title;
    public string Icon;
    public string Level;
    public bool Selected;
    public ConfigManager.ItemAtlasType ItemAtlasType = ConfigManager.ItemAtlasType.Item;

    public ItemDropItem.ItemCannotStorageReason CannotStorageReason;
    public ItemButton.OnButtonIdxPressedDelegate BtnSellClickCallback;
    public ItemButton.OnButtonIdxPressedDelegate BtnSelectedClickCallback;
    public ItemButton.OnButtonIdxPressedDelegate BtnStorageClickCallback;

    /// <summary>
    /// Only values above zero show the rune star block and its number; the default -1 and 0 both
    /// hide it.
    /// </summary>
    public int RuneLevel = -1;
}

[AddComponentMenu("UI/Items/ItemDropItem")]
class ItemDropItem : ItemBase
{
    /// <summary>
    /// Flags values: EquipmentBagFull is 1 and BagItemFull takes the next value, 2, so both reasons
    /// can be set together as 3.
    /// </summary>
    [Flags]
    public enum ItemCannotStorageReason
    {
        None = 0,
        EquipmentBagFull = 1,
        BagItemFull,
    }
    /// <summary>
    /// Holds every declared value in ascending order, None included.
    /// </summary>
    public static readonly ItemCannotStorageReason[] ITEM_CANNOT_STORAGE_REASONS = (ItemCannotStorageReason[])(Enum.GetValues(typeof(ItemCannotStorageReason)));

    private const float ICON_WIDTH = 64f;

    public UISprite Background;
    public UILabel Title;
    public ItemButton BtnSell;
    public ItemButton BtnStorage;
    public ItemButton BtnBackground;
    public UISprite Icon;
    public UILabel Level;
    public Transform RuneStarRoot;
    public UILabel RuneLevel;
    
    private ItemDropItemData _data;

    public void FillData(ItemDropItemData data)
    {
        _data = data;
        Title.text = data.Title;
        Background.spriteName = data.Selected ? "ItemClassSel" : "ItemFrameBg";

        Icon.spriteName = data.Icon;

        // The index passed to each callback is the item Id, not the row's position in the list.
        BtnStorage.SetBtnCallback(data.Id, data.BtnStorageClickCallback);
        BtnSell.SetBtnCallback(data.Id, data.BtnSellClickCallback);
        BtnBackground.SetBtnCallback(data.Id, data.BtnSelectedClickCallback);

        this.Level.text = data.Level;

        if (data.RuneLevel > 0)
        {
            RuneStarRoot.gameObject.SetActive(true);
            RuneLevel.text = data.RuneLevel.ToString();
        }
        else
        {
            RuneStarRoot.gameObject.SetActive(false);
        }

        // Any nonzero reason, single or combined, gives the gray sprite.
        if (data.CannotStorageReason == ItemCannotStorageReason.None)
        {
            BtnStorage.SetBackgoundSprite("BtnBlue");
        }
        else
        {
            BtnStorage.SetBackgoundSprite("BtnGray");
        }

        // Set Icon
        Icon.atlas = ConfigManager.Instance.GetAtlasByType(data.ItemAtlasType);
        // Set again after the atlas above is assigned, so the sprite lookup below searches that
        // atlas.
        Icon.spriteName = data.Icon;
        var spr = Icon.GetAtlasSprite();
        if (spr != null)
        {
            Rect _rect = spr.outer;
            float _height, _width;
            _height = _rect.height;
            _width = _rect.width;
            // Width is fixed at ICON_WIDTH and height is scaled by the same factor. A 128 by 96
            // sprite gives scale 0.5 and a local scale of 64 by 48. If the name is not in the
            // atlas, the previous scale stays.
            float _scale = ICON_WIDTH / _width;
            Icon.transform.localScale = new Vector3(ICON_WIDTH, _scale * _height, 1);
        }
    }

    /// <summary>
    /// Changes only the background; the data's Selected field is not updated.
    /// </summary>
    public void SetSelected(bool selected)
    {
        Background.spriteName = selected ? "ItemClassSel" : "ItemFrameBg";
    }
}
