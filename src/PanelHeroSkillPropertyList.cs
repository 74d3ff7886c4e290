/*
 * Builds the detail list for one hero skill. RefreshItemsByData(hero, skillInfoData) combines the
 * skill's data, the hero's property tables keyed by level and any equipped item into title/value
 * rows, each with an optional signed bonus text. It then hands that list to the inherited list
 * overload. FillDataByItemData writes each row into the matching grid button and fills the header
 * icon, name, description and requirement labels from the skill data stored by the first call.
 * Rows come in a fixed order: damage if above zero, quantity, recharge time, rows specific to the
 * skill type, and battle cooldown last.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelHeroSkillPropertyList")]
class PanelHeroSkillPropertyList : PanelGrid
{
    /// <summary>
    /// Header widgets set in the inspector. FillDataByItemData writes the skill description, the
    /// icon sprite name, the localized skill name and the requirement text into them.
    /// </summary>
    public ItemHeroSkillProperty itemDescription;
    public UISprite skillIcon;
    public UILabel labelSkillName;
    public UILabel labelRequire;
    
    /// <summary>
    /// Kept from the last RefreshItemsByData call because FillDataByItemData reads the header text
    /// from it. It must be set before the grid fills, or that read fails.
    /// </summary>
    private ItemHeroSkillInfoData _skillInfoData;
    private HeroBase _hero;

    /// <summary>
    /// Builds the rows for the skill described by skillInfoData on this hero. Each row is a fresh
    /// ItemHeroSkillPropertyData. Its bonus text is written only when the equipped item targets
    /// this skill and carries a non-zero bonus of the matching kind, and then bAddedPositive
    /// records the bonus sign. A skill value that no case matches throws
    /// ArgumentOutOfRangeException before any row reaches the grid.
    /// </summary>
    public void RefreshItemsByData(HeroBase hero, ItemHeroSkillInfoData skillInfoData)
    {
        // 英雄技能文本属性

        _skillInfoData = skillInfoData;
        _hero = hero;
        List<ItemDataBase> listData = new List<ItemDataBase>();

        ItemHeroSkillPropertyData itemData;

        // 物品
        EquipmentInfo equipment = null;
        // A negative EquipmentIndex means nothing is equipped. In that case equipment stays null,
        // and every bonus check below short-circuits to the plain value.
        if (hero.EquipmentPackage.EquipmentIndex >= 0)
        {
            equipment = hero.Role.InvetoryManager.GetEquipmentInfo(hero.EquipmentPackage.EquipmentIndex);
        }

        // 伤害
        if (skillInfoData.skillInfo.damage > 0)
        {
            itemData = new ItemHeroSkillPropertyData();
            itemData.title = Localization.instance.Get("DAMAGE");
            itemData.value = skillInfoData.skillInfo.damage.ToString();
            itemData.bPositive = skillInfoData.skillInfo.damage >= 0;
            itemData.addedValue = string.Empty;
            // The item's Damage acts as a multiplier on the base damage. It is ignored when its
            // magnitude is 0.001 or less.
            if (equipment != null && equipment.EquipAffectHeroSkill == _skillInfoData.skillInfo.heroSkillType && Math.Abs(equipment.Damage) > 0.001)
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even. Damage
                // 120 with multiplier 0.25 gives 30, while damage 10 with 0.25 gives 2.5, shown as
                // 2.
                int plus = Convert.ToInt32(skillInfoData.skillInfo.damage * equipment.Damage);
                itemData.addedValue = plus.ToString();
                itemData.bAddedPositive = equipment.Damage >= 0.0f;
            }
            listData.Add(itemData);
        }

        // 数量增加
        itemData = new ItemHeroSkillPropertyData();
        itemData.title = Localization.instance.Get("QUANTITY");
        itemData.value = skillInfoData.skillInfo.skillMaxCount.ToString();
        itemData.addedValue = string.Empty;
        if (equipment != null && equipment.EquipAffectHeroSkill == _skillInfoData.skillInfo.heroSkillType && equipment.Number != 0)
        {
            if (equipment.SkillPlusList != null)
            {
                foreach (EquipSkillPlus t in equipment.SkillPlusList)
                {
                    if ((int)t.EquipAffectHeroSkill == skillInfoData.skillInfo.heroSkillType)
                    {
                        itemData.addedValue = equipment.Number.ToString();
                        itemData.bAddedPositive = equipment.Number >= 0;
                    }
                }
            }
        }
        listData.Add(itemData);

        // 充能时间
        itemData = new ItemHeroSkillPropertyData();
        itemData.title = Localization.instance.Get("RECHARGE_TIME");
        // Recharge time is fetched by the skill's index rather than its type, and the returned
        // count is formatted by TimerManager.SecondFormatToString.
        long rechargeTime = hero.GetSkillRechargeTime(skillInfoData.skillIdx);
        itemData.value = TimerManager.SecondFormatToString(rechargeTime);
        listData.Add(itemData);

        // Each case reads the property record keyed by the hero's level from CharacterDefineData
        // and appends that skill's extra rows. Empty and Teleport add none.
        switch ((HeroSkill)skillInfoData.skillInfo.heroSkillType)
        {
            case HeroSkill.Empty:
                break;
            case HeroSkill.EnergyWave:
                {
                    SwordmanSkillEnergyWaveProperty propertyReward = CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("RADIUS");
                    itemData.value = propertyReward.AttackDistance.ToString();
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Command:
                {
                    SwordmanSkillCommandProperty propertyReward = CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("RADIUS");
                    itemData.value = propertyReward.CastDistance.ToString();
                    // The Command range bonus is the item's CastDistance, written as a raw signed
                    // number. When CastDistance is 0, no bonus text is written for this row.
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Command && equipment.CastDistance != 0)
                    {
                        itemData.addedValue = equipment.CastDistance + string.Empty;
                        itemData.bAddedPositive = equipment.CastDistance >= 0;
                    }
                    listData.Add(itemData);

                    // 加部队血量
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("TROOPS_HP");
                    // P0 formats a fraction as a whole percentage using the current culture, so
                    // 0.15 shows as 15 with the culture's percent sign.
                    itemData.value = propertyReward.AddTroopHP.ToString("P0");
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Guardian:
                {
                    // 祭司-守护光环
                    PriestSkillGuardianProperty propertyReward = CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("RADIUS");
                    itemData.value = propertyReward.GuardianRadius + string.Empty;
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Guardian && equipment.CastDistance != 0)
                    {
                        itemData.addedValue = equipment.CastDistance + string.Empty;
                        itemData.bAddedPositive = equipment.CastDistance >= 0;
                    }
                    listData.Add(itemData);

                    // 持续时间
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("DURATION");
                    itemData.value = TimerManager.SecondFormatToString(propertyReward.LastTime);
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Guardian && equipment.Duration != 0)
                    {
                        // A negative duration is formatted from its absolute value with a leading
                        // minus. A Duration of -5 shows as a minus followed by the formatted 5
                        // seconds. The later duration bonuses use the same pattern.
                        itemData.addedValue = equipment.Duration > 0 ? TimerManager.SecondFormatToString(equipment.Duration) : "-" + TimerManager.SecondFormatToString(-equipment.Duration);
                        itemData.bAddedPositive = equipment.Duration >= 0;
                    }
                    listData.Add(itemData);

                    // 伤害减少
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("HURT_REDUCE");
                    // The stored fraction is multiplied by 100 and printed with a plain percent
                    // sign, keeping any fractional digits, so 0.125 shows as 12.5%.
                    itemData.value = (propertyReward.DecreaseDamage*100) + "%";
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Teleport:
                break;
            case HeroSkill.Frost:
                {
                    MageSkillFrostProperty propertyReward = CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("RADIUS");
                    itemData.value = propertyReward.CastDistance + string.Empty;
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Frost && equipment.CastDistance != 0)
                    {
                        itemData.addedValue = equipment.CastDistance + string.Empty;
                        itemData.bAddedPositive = equipment.CastDistance >= 0;
                    }
                    listData.Add(itemData);

                    // 持续时间
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("DURATION");
                    itemData.value = TimerManager.SecondFormatToString(propertyReward.FrostTime);
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Frost && equipment.Duration != 0)
                    {
                        itemData.addedValue = equipment.Duration > 0 ? TimerManager.SecondFormatToString(equipment.Duration) : "-" + TimerManager.SecondFormatToString(-equipment.Duration);
                        itemData.bAddedPositive = equipment.Duration >= 0;
                    }
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Blizzard:
                {
                    MageSkillBlizzardProperty propertyReward = CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("RADIUS");
                    itemData.value = propertyReward.CastDistance + string.Empty;
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Blizzard && equipment.CastDistance != 0)
                    {
                        itemData.addedValue = equipment.CastDistance + string.Empty;
                        itemData.bAddedPositive = equipment.CastDistance >= 0;
                    }
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Warp:
                {
                    NinjaSkillWarpProperty property = CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.GetPropertyByKeyName(hero.HeroLevel);
                    // 传送距离
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("WARP_DISTANCE");
                    itemData.value = property.WarpDistance + string.Empty;
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Warp && equipment.CastDistance != 0)
                    {
                        itemData.addedValue = equipment.CastDistance + string.Empty;
                        itemData.bAddedPositive = equipment.CastDistance >= 0;
                    }
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.Refraction:
                {
                    NinjaSkillRefractionProperty property = CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(hero.HeroLevel);
                    // 护盾值
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("AMOUNT");
                    itemData.value = property.ShieldNumber + string.Empty;
                    itemData.addedValue = string.Empty;
                    // Only a positive Amount is shown, so bAddedPositive is true whenever this
                    // bonus is written.
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Refraction && equipment.Amount > 0)
                    {
                        itemData.addedValue = equipment.Amount + string.Empty;
                        itemData.bAddedPositive = equipment.Amount > 0;
                    }
                    listData.Add(itemData);

                    // 增加DPS百分比
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("DPS_BONUS");
                    itemData.value = property.AddDps.ToString("P0");
                    listData.Add(itemData);

                    // 持续时间
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("DURATION");
                    itemData.value = TimerManager.SecondFormatToString(property.LastTime);
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Refraction && equipment.Duration != 0)
                    {
                        itemData.addedValue = equipment.Duration > 0 ? TimerManager.SecondFormatToString(equipment.Duration) : "-" + TimerManager.SecondFormatToString(-equipment.Duration);
                        itemData.bAddedPositive = equipment.Duration >= 0;
                    }
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.SummonPet:
                {
                    HunterSkillSummonPetProperty property = CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(hero.HeroLevel);
                    // Pet rows are added only when the level's record names the Boar pet. Any
                    // other pet name leaves this skill with no extra rows.
                    if (property.PetName == PetName.Boar)
                    {
                        // 宠物名称
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETNAME");
                        itemData.value = Localization.instance.Get("PETNAME_BOAR");
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);

                        // 宠物攻击力
                        PetBoarProperty prop = CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(property.PetLevel);
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETATK");
                        // Attack is shown as damage per second, rounded up. For example, 12.5
                        // damage at 1.5 attacks per second gives 18.75, shown as 19.
                        itemData.value = Mathf.CeilToInt(prop.DamagePerAttack*prop.AttackPerSecond) + string.Empty;
                        itemData.addedValue = string.Empty;
                        if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.SummonPet && equipment.PetDamage > 0.0f)
                        {
                            // The bonus multiplies that same per-second product by PetDamage and
                            // rounds up on its own. So 18.75 with 0.2 gives 3.75, shown as 4.
                            itemData.addedValue = Mathf.CeilToInt(prop.DamagePerAttack*prop.AttackPerSecond*equipment.PetDamage).ToString();
                            itemData.bAddedPositive = equipment.PetDamage > 0.0f;
                        }
                        listData.Add(itemData);

                        // 宠物hp
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETHP");
                        itemData.value = prop.Life + string.Empty;
                        itemData.addedValue = string.Empty;
                        if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.SummonPet && equipment.PetLife > 0.0f)
                        {
                            // PetLife likewise multiplies Life and rounds up: Life 100 with 0.15
                            // gives 15.
                            itemData.addedValue = Mathf.CeilToInt(prop.Life*equipment.PetLife).ToString();
                            itemData.bAddedPositive = equipment.PetLife > 0.0f;
                        }
                        listData.Add(itemData);

                        // 持续时间
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETLASTTIME");
                        // A LiveTime of zero or less shows the localized forever text instead of a
                        // formatted time.
                        itemData.value = prop.LiveTime <= 0 ? Localization.instance.Get("PETLASTTIME_FOREVER") : TimerManager.SecondFormatToString(prop.LiveTime);
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);
                    }
                }
                break;
            case HeroSkill.Wild:
                {
                    HunterSkillWildProperty prop = CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(hero.HeroLevel);
                    // 英雄攻击力
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_BONUSATK_HERO");
                    itemData.value = prop.AddDamagePerAttack + string.Empty;
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);

                    // 英雄血量
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_BONUSHP");
                    itemData.value = (prop.AddHP*100) + "%";
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);

                    // 攻速
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_BONUSATKSPEED");
                    itemData.value = prop.AddAttackSpeed*100 + "%";
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);

                    // 持续时间
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_LASTTIME");
                    itemData.value = TimerManager.SecondFormatToString(prop.LastTime);
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.Wild && equipment.Duration != 0)
                    {
                        itemData.addedValue = equipment.Duration > 0 ? TimerManager.SecondFormatToString(equipment.Duration) : "-" + TimerManager.SecondFormatToString(-equipment.Duration);
                        itemData.bAddedPositive = equipment.Duration >= 0;
                    }
                    listData.Add(itemData);
                }
                break;
            case HeroSkill.WaterElemental:
                {
                    WizzardSkillWaterElementalProperty property = CharacterDefineData.Instance.Manager.WizzardSkillWaterElementalPropertyData.GetPropertyByKeyName(hero.HeroLevel);
                    // Uses the same layout as the summon-pet case, for the Water pet and its
                    // PetWaterProperty table, with freeze chance and freeze time rows added.
                    if (property.PetName == PetName.Water)
                    {
                        // 宠物名称
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETNAME");
                        itemData.value = Localization.instance.Get("PETNAME_WATER");
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);

                        // 宠物攻击力
                        PetWaterProperty prop = CharacterDefineData.Instance.Manager.PetWaterPropertyData.GetPropertyByKeyName(property.PetLevel);
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETATK");
                        itemData.value = Mathf.CeilToInt(prop.DamagePerAttack * prop.AttackPerSecond) + string.Empty;
                        itemData.addedValue = string.Empty;
                        if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.WaterElemental && equipment.PetDamage > 0.0f)
                        {
                            itemData.addedValue = Mathf.CeilToInt(prop.DamagePerAttack * prop.AttackPerSecond * equipment.PetDamage).ToString();
                            itemData.bAddedPositive = equipment.PetDamage > 0.0f;
                        }
                        listData.Add(itemData);

                        // 宠物血量
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETHP");
                        itemData.value = prop.Life + string.Empty;
                        itemData.addedValue = string.Empty;
                        if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.WaterElemental && equipment.PetLife > 0.0f)
                        {
                            itemData.addedValue = Mathf.CeilToInt(prop.Life * equipment.PetLife).ToString();
                            itemData.bAddedPositive = equipment.PetLife > 0.0f;
                        }
                        listData.Add(itemData);

                        // 冰冻命中几率
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_FREEZECHANCE");
                        itemData.value = (prop.FrostRate*100) + "%";
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);

                        // 冰冻时间
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_FREEZETIME");
                        // Freeze time is the raw number followed by the localized seconds suffix,
                        // not SecondFormatToString output.
                        itemData.value = prop.FrostTime + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);

                        // 持续时间
                        itemData = new ItemHeroSkillPropertyData();
                        itemData.title = Localization.instance.Get("SKILL_PETLASTTIME");
                        itemData.value = prop.LiveTime <= 0 ? Localization.instance.Get("PETLASTTIME_FOREVER") : TimerManager.SecondFormatToString(prop.LiveTime);
                        itemData.addedValue = string.Empty;
                        listData.Add(itemData);
                    }
                }
                break;
            case HeroSkill.IceArmor:
                {
                    WizzardSkillIceArmorProperty property = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(hero.HeroLevel);

                    // 持续时间
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_ARMORTIME");
                    itemData.value = property.LastTime + string.Empty;
                    itemData.addedValue = string.Empty;
                    if (equipment != null && equipment.EquipAffectHeroSkill == (decimal) HeroSkill.IceArmor && equipment.Duration != 0)
                    {
                        itemData.addedValue = equipment.Duration > 0 ? TimerManager.SecondFormatToString(equipment.Duration) : "-" + TimerManager.SecondFormatToString(-equipment.Duration);
                        itemData.bAddedPositive = equipment.Duration >= 0;
                    }
                    listData.Add(itemData);

                    // 吸收伤害
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_ABSORBDAMAGE");
                    itemData.value = property.AbsorbDamage + string.Empty;
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);

                    // 抗冰冻
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_RESISTRATE");
                    itemData.value = (property.ResistFrozen*100) + "%";
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);

                    // 爆炸范围
                    itemData = new ItemHeroSkillPropertyData();
                    itemData.title = Localization.instance.Get("SKILL_DAMAGERANGE");
                    itemData.value = property.ExplodeRange + string.Empty;
                    itemData.addedValue = string.Empty;
                    listData.Add(itemData);
                }
                break;
            default:
                // Reached for any skill value not listed above. The throw comes before
                // RefreshItemsByData(listData, false), so this call never refreshes the grid.
                throw new ArgumentOutOfRangeException();
        }

        // cd
        itemData = new ItemHeroSkillPropertyData();
        itemData.title = Localization.instance.Get("BATTLE_CD");
        // Battle cooldown always comes last, after any skill-specific rows.
        itemData.value = TimerManager.SecondFormatToString(skillInfoData.skillInfo.battleCD);
        listData.Add(itemData);

        // Hands the rows to the inherited list overload. FillDataByItemData indexes the grid's
        // _buttons by the same positions as these rows.
        RefreshItemsByData(listData, false);
    }

    /// <summary>
    /// Writes row i into button i and skips buttons that are not ItemHeroSkillProperty, so _buttons
    /// needs at least as many entries as data. The header widgets get the same values on every
    /// matched row, so they are set only when at least one button matches.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            ItemHeroSkillProperty itemGrid = _buttons[i] as ItemHeroSkillProperty;
            if (itemGrid == null) continue;
            itemGrid.FillData(data[i] as ItemHeroSkillPropertyData);
            itemDescription.value.text = _skillInfoData.description;
            // The enum name drives both the sprite and the localization key: Frost gives the
            // sprite FrostIcon and the key HERO_SKILLS_Frost.
            string strSkillType = ((HeroSkill)_skillInfoData.skillInfo.heroSkillType).ToString();
            skillIcon.spriteName = strSkillType + "Icon";
            labelSkillName.text = Localization.instance.Get("HERO_SKILLS_" + strSkillType);
            labelRequire.text = _skillInfoData.requireInfo;
        }
    }
}
