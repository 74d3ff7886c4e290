/*
 * Turns an EquipmentInfo into property rows, each a title and a colored value, and shows them in a
 * grid. GetEquipPropertyListDatas adds one row per stat the item has. It starts with the
 * filter-based hero and troop stats, then adds any nonzero luck, skill damage, quantity, duration,
 * radius, amount and pet stats, and ends with the required hero level. Positive values get a
 * leading plus and green markup; negative ones get red. GetDropItemEquipPropertyListDatas reuses
 * that list for dropped items, replacing its last row with an owner-only line.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelInventoryPropertyList")]
class PanelInventoryPropertyList : PanelGrid
{
    /// <summary>
    /// Wraps text in label color markup; [-] closes the color so the text that follows is
    /// unaffected.
    /// </summary>
    private static string SetRed(string origin)
    {
        return "[ff2325]" + origin + "[-]";
    }

    private static string SetGreen(string orgin)
    {
        return "[aaff30]" + orgin + "[-]";
    }

    private static string SetYellow(string origin)
    {
        return "[ffff0f]" + origin + "[-]";
    }
    /// <summary>
    /// Builds the full list with no hero, drops its last row, and, when the item has an owner,
    /// appends a red line naming that hero followed by the hero-only text. The dropped row is the
    /// required-level row whenever RquiredLevel is above zero.
    /// </summary>
    public static List<ItemDataBase> GetDropItemEquipPropertyListDatas(EquipmentInfo info)
    {
        List<ItemDataBase> re = GetEquipPropertyListDatas(info, null);
        re.RemoveAt(re.Count - 1);
        if (!String.IsNullOrEmpty(info.EquipOwner))
        {
            ItemHeroSkillPropertyData hero = new ItemHeroSkillPropertyData();
            hero.title = string.Format("[FF2325]{0}[-]", Localization.instance.Get("HERO_NAME_" + info.EquipOwner) + Localization.instance.Get("EQUIP_TYPE_ONLY"));
            re.Add(hero);
        }
        return re;
    }
    /// <summary>
    /// Rows are added in a fixed order, each only when its condition holds, so the list can be
    /// empty. Float stats count as present when their magnitude exceeds 0.001, integer ones when
    /// nonzero. heroInfo affects only the required-level row.
    /// </summary>
    public static List<ItemDataBase> GetEquipPropertyListDatas(EquipmentInfo info, HeroInfo heroInfo)
    {
        List<ItemDataBase> re = new List<ItemDataBase>();
        if (info.IsBelongFilter(InventoryFilterType.HeroHp))
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("HEROS_HP");
            // Zero counts as positive and gets a plus. Example: HeroLife 12.7 floors to 12 and
            // shows as +12 in green; -12.7 floors to -13 and shows as -13 in red, with the minus
            // coming from the number itself.
            data.bPositive = info.HeroLife >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + Mathf.FloorToInt(info.HeroLife);
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.IsBelongFilter(InventoryFilterType.HeroDps))
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("HEROS_DPS");
            data.bPositive = info.HeroDps >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.HeroDps, ItemProgressBar.ProgressType.Common);
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.IsBelongFilter(InventoryFilterType.TroopHp))
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("TROOPS_HP");
            data.bPositive = info.TroopLifePercent >= 0;
            // Troop percentages are stored as fractions and scaled by 100 before formatting, then
            // followed by %; for example, 0.15 is formatted from 15.
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.TroopLifePercent * 100, ItemProgressBar.ProgressType.Common) + "%";
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.IsBelongFilter(InventoryFilterType.TroopDps))
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("TROOPS_DPS");
            data.bPositive = info.TroopDpsPercent >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.TroopDpsPercent * 100, ItemProgressBar.ProgressType.Common) + "%";
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (Mathf.Abs(info.AddLuck) > 0.001f)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("YOUR_LUCK");
            data.bPositive = info.AddLuck >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.AddLuck, ItemProgressBar.ProgressType.Common);
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        // The skill name is computed once and used as the localization suffix for every skill row
        // below.
        string herostr = ((HeroSkill)info.EquipAffectHeroSkill).ToString();
        if (Mathf.Abs(info.Damage) > 0.001f)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("DAMAGE");
            data.bPositive = info.Damage >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.Damage * 100, ItemProgressBar.ProgressType.Common) + "%";
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.Number != 0)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("QUANTITY");
            data.bPositive = info.Number >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + info.Number;
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.Duration != 0)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("DURATION");
            data.bPositive = info.Duration >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + info.Duration;
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.CastDistance != 0)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("RADIUS");
            data.bPositive = info.CastDistance >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + info.CastDistance;
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (info.Amount != 0)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("AMOUNT");
            data.bPositive = info.Amount >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + info.Amount;
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (Mathf.Abs(info.PetLife) > 0.001f)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("PETHP");
            data.bPositive = info.PetLife >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.PetLife * 100, ItemProgressBar.ProgressType.Common) + "%";
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        if (Mathf.Abs(info.PetDamage) > 0.001f)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + herostr) + " " + Localization.instance.Get("PETATK");
            data.bPositive = info.PetDamage >= 0;
            data.value = (data.bPositive ? "+" : string.Empty) + ItemProgressBar.ValueStrByType(info.PetDamage * 100, ItemProgressBar.ProgressType.Common) + "%";
            data.value = data.bPositive ? SetGreen(data.value) : SetRed(data.value);
            re.Add(data);
        }
        // The level row is yellow when no hero is given or when the hero's level reaches
        // RquiredLevel, and red when it falls short; bPositive is set only in the no-hero case.
        // Example: required level 10 with a level 8 hero gives a red title and value.
        if (info.RquiredLevel > 0)
        {
            ItemHeroSkillPropertyData data = new ItemHeroSkillPropertyData();
            data.title = Localization.instance.Get("EQUIP_REQUIRE_HERO_LEVEL");
            data.value = info.RquiredLevel.ToString();
            if (heroInfo != null)
            {
                if (heroInfo.Level >= info.RquiredLevel)
                {
                    data.title = SetYellow(data.title);
                    data.value = SetYellow(data.value);
                }
                else
                {
                    data.title = SetRed(data.title);
                    data.value = SetRed(data.value);
                }
            }
            else
            {
                data.title = SetYellow(data.title);
                data.value = SetYellow(data.value);
                data.bPositive = true;
            }
            re.Add(data);
        }
        return re;
    }

    /// <summary>
    /// Builds the rows for the given item and hero and shows them.
    /// </summary>
    public void RefreshItemsByData(EquipmentInfo info, HeroInfo heroInfo)
    {
        List<ItemDataBase> datas = GetEquipPropertyListDatas(info, heroInfo);
        RefreshItemsByData(datas, false);
    }

    /// <summary>
    /// Pairs data[i] with _buttons[i], skipping buttons that are not ItemHeroSkillProperty.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemHeroSkillProperty property = _buttons[i] as ItemHeroSkillProperty;
            if (property == null)
                continue;
            property.FillData(data[i] as ItemHeroSkillPropertyData);
        }
    }
}
