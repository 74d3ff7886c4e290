/*
 * A read-only equipment card. Open builds the coloured name, the icon, the required level, the
 * sell price and a property list from an EquipmentInfo. OK, wired in Init, and Close only close
 * the box. PropertyLine assembles the property text as one localized line per non-zero value, in a
 * fixed order.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxInventoryInfo")]
class MessageBoxInventoryInfo : MessageBoxBase
{
    public UILabel equipName;
    public UISprite equipIcon;
    public UILabel requiredLevel;
    public UILabel properties;
    public UILabel sellPrice;
    public ItemButton btnOk;

    protected override void Init()
    {
        base.Init();
        btnOk.SetBtnCallback(0, OnClose);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    private void OnClose(int idx)
    {
        DeActiveAnim();
    }

    /// <summary>
    /// Shows one piece of equipment: its name in its quality colour, the hero level it needs and
    /// the properties it adds. Properties of zero are left out.
    /// </summary>
    public void Open(EquipmentInfo info)
    {
        ActiveAnim(false, true, false);

        // The colour sits inside NGUI colour brackets and [-] ends it, so only the name is tinted.
        equipName.text = "[" + EquipmentInfo.GetEquipColorByQuanlity((EquipmentInfo.QualityType)info.Quality) + "]"
            + EquipmentInfo.GetEquipmentName((AutoGenerate.Type.EquipName)info.EquipName) + "[-]";
        equipIcon.spriteName = EquipmentInfo.GetIconNameFromNameType(info.EquipName);
        requiredLevel.text = info.RquiredLevel.ToString();
        sellPrice.text = info.SellPrice.ToString();

        // Starts empty, so if every property is zero the list stays blank.
        string text = string.Empty;
        text += PropertyLine("HERO_LIFE", info.HeroLife);
        text += PropertyLine("HERO_DPS", info.HeroDps);
        text += PropertyLine("TROOP_LIFE", info.TroopLife);
        text += PropertyLine("TROOP_DPS", info.TroopDps);
        text += PropertyLine("PET_LIFE", info.PetLife);
        text += PropertyLine("PET_DAMAGE", info.PetDamage);
        text += PropertyLine("LUCK", info.AddLuck);
        properties.text = text;
    }

    private static string PropertyLine(string key, float value)
    {
        if (value == 0)
        {
            return string.Empty;
        }
        // Every line ends with a newline, so the text ends with one too; e.g. a HeroDps of 12.5
        // adds the localized label, then " +12.5" and a line break.
        return Localization.instance.Get(key) + " +" + value + "\n";
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.InventoryInfo; }
    }
}
