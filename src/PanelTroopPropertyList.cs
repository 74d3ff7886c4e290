/*
 * Turns a troop's settings into seven title and value rows: favourite target, size, damage type,
 * targets, housing, training time and speed. The rows go to the base grid refresh, which fills
 * each ItemHeroSkillProperty slot by index. Most values are localization lookups whose keys are
 * built from the text form of a setting.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopPropertyList")]
class PanelTroopPropertyList : PanelGrid
{
    public ItemHeroSkillProperty itemDescription;

    #region Methods for PanelTroopPropertyList

    public void RefreshItemsByData(AllTroopSettingsProperty property)
    {
        List<ItemDataBase> data = new List<ItemDataBase>();

        ItemHeroSkillPropertyData pData = new ItemHeroSkillPropertyData();

        pData.title = Localization.instance.Get("TROOP_FAVOURITE_TARGET");
        string targetInfor = Localization.instance.Get("TROOP_DETAIL_FAVOURITE_" + property.Favorite.ToString());
        // A favourite multiplier other than exactly 1.0 appends a bonus note. For example, 2 gives
        // the target text followed by the bonus label and x2 in parentheses.
        if (property.FavoriteAdvantage != 1.0f)
        {
            targetInfor = targetInfor + "(" + Localization.instance.Get("TROOP_FAVOURITE_BONUS") + "x" +
                          property.FavoriteAdvantage.ToString() + ")";
        }
        pData.value = targetInfor;
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_SIZE");
        // The size key ends in the unit scale's text form, so each scale needs its own
        // localization entry.
        pData.value = Localization.instance.Get("TROOP_SIZE_" + property.TroopUnitScale);
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_DAMAGE_TYPE");
        pData.value = Localization.instance.Get("TROOP_DETAIL_DAMAGETYPE_" + property.DamageType.ToString());
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_TARGETS");
        pData.value = Localization.instance.Get("TROOP_DETAIL_TARGETTYPE_" + property.TargetType.ToString());
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_HOUSING");
        // Appending an empty string turns the number into text.
        pData.value = property.HousingSpace + string.Empty;
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_TRAINING_TIME");
        // Training time is formatted by TimerManager from the seconds value rather than looked up
        // in localization.
        pData.value = TimerManager.SecondFormatToString(property.TrainingTime, 2, false);
        data.Add(pData);

        pData = new ItemHeroSkillPropertyData();
        pData.title = Localization.instance.Get("TROOP_SPEED");
        pData.value = property.Speed + string.Empty;
        data.Add(pData);

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Rows whose slot is not an ItemHeroSkillProperty are skipped.
            ItemHeroSkillProperty btn = _buttons[i] as ItemHeroSkillProperty;
            if (btn == null)
            {
                continue;
            }
            btn.FillData(data[i] as ItemHeroSkillPropertyData);
        }
    }

    #endregion
}
