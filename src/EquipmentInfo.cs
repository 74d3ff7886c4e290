/*
 * Describes one equipment item: its base stats come from the equipment table looked up by
 * EquipName, and rolled stat values come from a list of id/value pairs that overwrite them.
 * FillByName must run before FillPropertyByMarcoArray, as both constructors and Fill do, so the
 * rolled values win. ToRecord and the macro constructor form a round trip through the pair list.
 * CopyToStream and Fill form a second, shorter round trip through a binary stream in a fixed field
 * order. Each instance owns three buff source objects, one per target, that HeroEquipmentPackage
 * uses as keys when it adds and removes buffs.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;
using System.Collections.Generic;
using System.IO;
using AutoGenerate.Data;
using System.Text;
using Message;

public class EquipmentInfo
{
    //constants
    public enum QualityType
    {
        /// <summary>
        /// Quality values are stored as an int in Quality and cast to this enum; None has no colour
        /// and makes GetEquipColorByQuanlity throw.
        /// </summary>
        None = 0,
        Rough = 1,
        Common = 2,
        Splendid = 3,
        Superior = 4,
        Epic = 5,
        Lengent = 6,
    }

    //Members
    public int EquipId;
    /// <summary>
    /// Holds an AutoGenerate.Type.EquipName value as an int; it keys the table lookup, the
    /// localization key and the binary record.
    /// </summary>
    public int EquipName;
    /// <summary>
    /// Holds an AutoGenerate.Type.EquipType value as an int, read by IsLockByHeroOnly, EquipOwner
    /// and the Special filter.
    /// </summary>
    public int EquipType;
    public float HeroLife;
    public float HeroDps;
    public float TroopLife;
    public float TroopDps;
    /// <summary>
    /// The Percent fields are passed to buffs beside the flat fields above. They are filled only
    /// from property pairs or the stream, never from the table.
    /// </summary>
    public float HeroLifePercent;
    public float HeroDpsPercent;
    public float TroopLifePercent;
    public float TroopDpsPercent;
    public float AddLuck;
    /// <summary>
    /// 2D distance within which dropped soldiers get the troop buffs; 0 or less means no troop buff
    /// is applied.
    /// </summary>
    public int HaloRange;
    /// <summary>
    /// Set from the last skill-plus entry in FillByName.
    /// </summary>
    public int EquipAffectHeroSkill;
    public float Damage;
    /// <summary>
    /// Number, Duration, CastDistance and Amount are summed over the table's skill-plus entries and
    /// may then be overwritten by property pairs.
    /// </summary>
    public int Number;
    public int Duration;
    public int CastDistance;
    public int Amount;
    /// <summary>
    /// PetDamage and PetLife are applied to the hero's pet as buff values by HeroEquipmentPackage.
    /// </summary>
    public float PetDamage;
    public float PetLife;
    public int RquiredLevel;
    public int Quality;
    /// <summary>
    /// Created once per instance and never replaced, so each is a stable identity for removing the
    /// buffs this item added.
    /// </summary>
    public readonly UnitBuffAffectSource equipmentBuffToHero;
    public readonly UnitBuffAffectSource equipmentBuffToTroops;
    public readonly UnitBuffAffectSource equipmentBuffToPets;
    public AutoGenerate.Data.EquipSkillPlus[] SkillPlusList;

    /// <summary>
    /// Leaves all stat fields at zero; callers fill them with FillByName, FillPropertyByMarcoArray
    /// or Fill.
    /// </summary>
    public EquipmentInfo()
    {
        equipmentBuffToHero = new UnitBuffAffectSource();
        equipmentBuffToHero.buffTarget = UnitBuffAffectSource.BuffTarget.Hero;

        equipmentBuffToTroops = new UnitBuffAffectSource();
        equipmentBuffToTroops.buffTarget = UnitBuffAffectSource.BuffTarget.Troops;

        equipmentBuffToPets = new UnitBuffAffectSource();
        equipmentBuffToPets.buffTarget = UnitBuffAffectSource.BuffTarget.Pets;
    }

    /// <summary>
    /// Order matters: FillByName sets table values and sums skill-plus stats, then the record's
    /// property pairs overwrite any field they name. Example: if the table sums Damage to 10 and
    /// the record has a Damage pair of 12, Damage ends as 12.
    /// </summary>
    public EquipmentInfo(RecordEquipmentInfoMacro macro)
    {
        this.EquipId = macro.EquipId;
        this.EquipName = macro.EquipName;
        this.FillByName(macro.EquipName);
        this.FillPropertyByMarcoArray(macro.PropertyList);

        equipmentBuffToHero = new UnitBuffAffectSource();
        equipmentBuffToHero.buffTarget = UnitBuffAffectSource.BuffTarget.Hero;

        equipmentBuffToTroops = new UnitBuffAffectSource();
        equipmentBuffToTroops.buffTarget = UnitBuffAffectSource.BuffTarget.Troops;

        equipmentBuffToPets = new UnitBuffAffectSource();
        equipmentBuffToPets.buffTarget = UnitBuffAffectSource.BuffTarget.Pets;
    }

    /// <summary>
    /// Maps a quality to a six-digit hex string, the colour used inside the [..] markup built by
    /// GetColoredEquipNameByInfo. None, or any value outside the enum, reaches the default branch
    /// and throws.
    /// </summary>
    public static string GetEquipColorByQuanlity(QualityType quality)
    {
        switch (quality)
        {
            case QualityType.Rough:
                return "CCCCCC";
            case QualityType.Common:
                return "FFFFFF";
            case QualityType.Splendid:
                return "66FF00";

            case QualityType.Superior:
                return "6ACAFF";
            case QualityType.Epic:
                return "CC8CFF";

            case QualityType.Lengent:
                return "FF9900";
            default:
                throw new Exception("the equipment quality is unkown" + quality);

        }
    }

    /// <summary>
    /// Returns the same price for every item; no field is read.
    /// </summary>
    public int SellPrice
    {
        get
        {
            return 1000;
        }
    }

    /// <summary>
    /// Returns true when the hero may not wear the item. A null hero is always locked. Items of the
    /// six hero-only types are locked for every hero whose HeroName differs from the number in that
    /// case, and all other types are unlocked.
    /// </summary>
    public bool IsLockByHeroOnly(HeroInfo hero)
    {
        if (hero == null)
        {
            return true;
        }

        switch ((EquipType)EquipType)
        {
            case AutoGenerate.Type.EquipType.SwordmanOnlyType:
                return hero.HeroName != 1;
            case AutoGenerate.Type.EquipType.PriestOnlyType:
                return hero.HeroName != 2;
            case AutoGenerate.Type.EquipType.MageOnlyType:
                return hero.HeroName != 3;
            case AutoGenerate.Type.EquipType.NinjaOnlyType:
                return hero.HeroName != 4;
            case AutoGenerate.Type.EquipType.HunterOnlyType:
                return hero.HeroName != 5;
            case AutoGenerate.Type.EquipType.WizzardOnlyType:
                return hero.HeroName != 6;
            default:
                return false;
        }
    }

    /// <summary>
    /// Looks up the table entry for the given EquipName value and returns its icon name; no
    /// instance state is used.
    /// </summary>
    public static string GetIconNameFromNameType(int nameType)
    {
        EquipProperty property =
            CharacterDefineData.Instance.Manager.EquipPropertyData.GetPropertyByKeyName((EquipName)nameType);

        return property.IconName;
    }

    /// <summary>
    /// Copies the table's quality, type, halo range and required level, then folds the skill-plus
    /// entries into the stat fields. Damage and AddLuck are zeroed first. Number, Duration, Amount,
    /// CastDistance, PetDamage and PetLife add onto what they already hold, so on a new instance
    /// they end as sums.
    /// </summary>
    public void FillByName(int equipName)
    {
        EquipName enameType = (EquipName)equipName;
        EquipmentInfo info = this;
        EquipProperty property =
            CharacterDefineData.Instance.Manager.EquipPropertyData.GetPropertyByKeyName(enameType);
        this.Quality = property.Quality;
        info.Quality = property.Quality;
        info.EquipName = (int)enameType;
        info.EquipType = (int)property.EquipType;

        info.AddLuck = 0.0f;
        info.HaloRange = property.HaloRange;
        info.RquiredLevel = property.RequiredLevel;

        info.Damage = 0.0f;
        // Array.Clone gives this instance its own array, so reassigning its slots leaves the
        // table's array untouched; the copy is shallow.
        info.SkillPlusList = property.SkillPlusList == null ? null : property.SkillPlusList.Clone() as EquipSkillPlus[];

        if (SkillPlusList != null)
        {
            foreach (var skillplus in SkillPlusList)
            {
                // Only the first element of Damage, PetDamage and PetHp counts. Example: two
                // entries with Damage {5, 8} and {3} give Damage 5 + 3 = 8.
                if (skillplus.Damage != null && skillplus.Damage.Length != 0)
                {
                    Damage += skillplus.Damage[0];
                }

                Number += skillplus.Number;
                Duration += skillplus.Duration;
                Amount += skillplus.Amount;
                CastDistance += skillplus.CastDistance;

                if (skillplus.PetDamage != null && skillplus.PetDamage.Length > 0)
                {
                    PetDamage += skillplus.PetDamage[0];
                }
                if (skillplus.PetHp != null && skillplus.PetHp.Length > 0)
                {
                    PetLife += skillplus.PetHp[0];
                }
                // Overwritten on each pass, so the last skill-plus entry decides the value.
                info.EquipAffectHeroSkill = (int)skillplus.EquipAffectHeroSkill;


            }
        }
    }

    /// <summary>
    /// A null or empty list changes nothing. Each pair overwrites the field named by its
    /// PropertyId, and ids without a case are ignored. If an id repeats, the later value wins.
    /// </summary>
    public void FillPropertyByMarcoArray(EquipmentPropertyMacro[] propertyList)
    {
        if (propertyList == null || propertyList.Length == 0)
        {
            return;
        }

        foreach (
            EquipmentPropertyMacro equipProperty in
                propertyList)
        {
            switch ((EquipAttribute)(equipProperty.PropertyId))
            {
                case EquipAttribute.HeroLife:
                    this.HeroLife = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.HeroLifeP:
                    this.HeroLifePercent = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.HeroDps:
                    this.HeroDps = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.HeroDpsP:
                    this.HeroDpsPercent = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.TroopLife:
                    this.TroopLife = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.TroopLifeP:
                    this.TroopLifePercent = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.TroopDps:
                    this.TroopDps = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.TroopDpsP:
                    this.TroopDpsPercent = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.HaloRange:
                    // Integer fields go through Convert.ToInt32, which rounds to nearest with
                    // halves to even: 2.5 becomes 2 and 3.5 becomes 4.
                    this.HaloRange = Convert.ToInt32(equipProperty.PropertyValue);
                    break;
                case EquipAttribute.AddLuck:
                    this.AddLuck = equipProperty.PropertyValue;
                    break;

                case EquipAttribute.Damage:
                    this.Damage = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.Number:
                    this.Number = Convert.ToInt32(equipProperty.PropertyValue);
                    break;
                case EquipAttribute.Duration:
                    this.Duration = Convert.ToInt32(equipProperty.PropertyValue);
                    break;
                case EquipAttribute.CastDistance:
                    this.CastDistance = Convert.ToInt32(equipProperty.PropertyValue);
                    break;
                case EquipAttribute.Amount:
                    this.Amount = Convert.ToInt32(equipProperty.PropertyValue);
                    break;
                case EquipAttribute.PetAtk:
                    this.PetDamage = equipProperty.PropertyValue;
                    break;
                case EquipAttribute.PetHp:
                    this.PetLife = equipProperty.PropertyValue;
                    break;
            }
        }
    }
    /// <summary>
    /// Emits one pair per nonzero field, in a fixed order, so FillPropertyByMarcoArray can rebuild
    /// them. Zero fields are left out, and on reading their values come from FillByName instead.
    /// Example: HeroDps 15 and HaloRange 3, with all else zero, give exactly those two pairs.
    /// </summary>
    public EquipmentPropertyMacro[] GetPropertyByMarcoArray()
    {

        List<EquipmentPropertyMacro> equipPropertyList = new List<EquipmentPropertyMacro>();
        if (Math.Abs(HeroLife) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.HeroLife, HeroLife));
        }
        if (Math.Abs(HeroDps) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.HeroDps, HeroDps));
        }

        if (Math.Abs(TroopLife) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.TroopLife, TroopLife));
        }
        if (Math.Abs(TroopDps) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.TroopDps, TroopDps));
        }

        if (Math.Abs(HeroLifePercent) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.HeroLifeP, HeroLifePercent));
        }
        if (Math.Abs(HeroDpsPercent) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.HeroDpsP, HeroDpsPercent));
        }
        if (Math.Abs(TroopLifePercent) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.TroopLifeP, TroopLifePercent));
        }
        if (Math.Abs(TroopDpsPercent) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.TroopDpsP, TroopDpsPercent));
        }

        // For int fields the comparison with float.Epsilon passes for any nonzero value.
        if (Math.Abs(HaloRange) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.HaloRange, HaloRange));
        }

        if (Math.Abs(AddLuck) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.AddLuck, AddLuck));
        }

        if (Math.Abs(Damage) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.Damage, Damage));
        }
        if (Math.Abs(Number) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.Number, Number));
        }
        if (Math.Abs(Duration) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.Duration, Duration));
        }
        if (Math.Abs(CastDistance) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.CastDistance, CastDistance));
        }
        if (Math.Abs(Amount) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.Amount, Amount));
        }
        if (Math.Abs(PetDamage) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.PetAtk, PetDamage));
        }
        if (Math.Abs(PetLife) > float.Epsilon)
        {
            equipPropertyList.Add(new EquipmentPropertyMacro((int)EquipAttribute.PetHp, PetLife));
        }
        return equipPropertyList.ToArray();
    }

    /// <summary>
    /// Gives the HeroName enum name of the one hero allowed to wear a hero-only item, or an empty
    /// string for all other types.
    /// </summary>
    public string EquipOwner
    {
        get
        {
            switch ((EquipType)EquipType)
            {
                case AutoGenerate.Type.EquipType.SwordmanOnlyType:
                    return HeroName.Swordman.ToString();
                case AutoGenerate.Type.EquipType.PriestOnlyType:
                    return HeroName.Priest.ToString();
                case AutoGenerate.Type.EquipType.MageOnlyType:
                    return HeroName.Mage.ToString();
                case AutoGenerate.Type.EquipType.NinjaOnlyType:
                    return HeroName.Ninja.ToString();
                case AutoGenerate.Type.EquipType.HunterOnlyType:
                    return HeroName.Hunter.ToString();
                case AutoGenerate.Type.EquipType.WizzardOnlyType:
                    return HeroName.Wizzard.ToString();
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// EquipType, Quality, RquiredLevel, SkillPlusList and EquipAffectHeroSkill aren't stored; the
    /// macro constructor rebuilds them from the table by EquipName.
    /// </summary>
    public RecordEquipmentInfoMacro ToRecord()
    {
        RecordEquipmentInfoMacro macro = new RecordEquipmentInfoMacro()
        {
            EquipName = this.EquipName,
            EquipId = this.EquipId,
            PropertyList = this.GetPropertyByMarcoArray()
        };
        return macro;
    }

    /// <summary>
    /// Writes EquipName and then ten floats, and Fill reads them back in exactly this order, so
    /// both methods must change together. EquipId, HaloRange and the int and pet fields aren't
    /// written.
    /// </summary>
    public void CopyToStream(MemoryStream stream)
    {

        RecordHelper.WriteInt(stream, EquipName);

        RecordHelper.WriteFloat(stream, this.HeroLife);
        RecordHelper.WriteFloat(stream, this.HeroDps);

        RecordHelper.WriteFloat(stream, this.TroopLife);
        RecordHelper.WriteFloat(stream, this.TroopDps);


        RecordHelper.WriteFloat(stream, this.HeroLifePercent);
        RecordHelper.WriteFloat(stream, this.HeroDpsPercent);

        RecordHelper.WriteFloat(stream, this.TroopLifePercent);
        RecordHelper.WriteFloat(stream, this.TroopDpsPercent);

        RecordHelper.WriteFloat(stream, this.Damage);
        RecordHelper.WriteFloat(stream, this.AddLuck);
    }

    /// <summary>
    /// FillByName runs right after the name is read and before the floats, so the ten stored floats
    /// replace table-derived values such as Damage and AddLuck. The remaining fields keep what
    /// FillByName gives, and EquipId is left as it was.
    /// </summary>
    public void Fill(MemoryStream stream)
    {
        this.EquipName = RecordHelper.ReadInt(stream);
        this.FillByName(this.EquipName);
        this.HeroLife = RecordHelper.ReadFloat(stream);
        this.HeroDps = RecordHelper.ReadFloat(stream);
        this.TroopLife = RecordHelper.ReadFloat(stream);
        this.TroopDps = RecordHelper.ReadFloat(stream);
        this.HeroLifePercent = RecordHelper.ReadFloat(stream);
        this.HeroDpsPercent = RecordHelper.ReadFloat(stream);
        this.TroopLifePercent = RecordHelper.ReadFloat(stream);
        this.TroopDpsPercent = RecordHelper.ReadFloat(stream);
        this.Damage = RecordHelper.ReadFloat(stream);
        this.AddLuck = RecordHelper.ReadFloat(stream);
    }

    //override object.ToString
    public override string ToString()
    {
        // Output starts with a leading separator and covers only the name and the eight hero and
        // troop stats.
        StringBuilder builder = new StringBuilder();
        builder.Append(", ");
        builder.Append("EquipName = ");
        builder.Append((EquipName)EquipName);
        builder.Append(", ");
        builder.Append("HeroLife = ");
        builder.Append(this.HeroLife);
        builder.Append(", ");
        builder.Append("HeroDps = ");
        builder.Append(this.HeroDps);
        builder.Append(", ");
        builder.Append("TroopLife = ");
        builder.Append(this.TroopLife);
        builder.Append(", ");
        builder.Append("TroopDps = ");
        builder.Append(this.TroopDps);
        builder.Append(", ");
        builder.Append("HeroLifePercent = ");
        builder.Append(this.HeroLifePercent);
        builder.Append(", ");
        builder.Append("HeroDpsPercent = ");
        builder.Append(this.HeroDpsPercent);
        builder.Append(", ");
        builder.Append("TroopLifePercent = ");
        builder.Append(this.TroopLifePercent);
        builder.Append(", ");
        builder.Append("TroopDpsPercent = ");
        builder.Append(this.TroopDpsPercent);
        return builder.ToString();
    }

    public static string GetEquipmentName(AutoGenerate.Type.EquipName equipName)
    {
        // The localization key is ITEM_ followed by the enum member name, the same key
        // GetColoredEquipNameByInfo builds.
        return Localization.instance.Get("ITEM_" + equipName.ToString());
    }
    
    /// 根据给出的装备信息，返回一个染过色的装备名称
    public static string GetColoredEquipNameByInfo(EquipmentInfo equipinfo)
    {
        // Wraps the localized name in [colour]...[-] markup; a Quality of 0 or out of range throws
        // from GetEquipColorByQuanlity.
        return string.Format("[{0}]{1}[-]",
            GetEquipColorByQuanlity((QualityType)equipinfo.Quality),
            Localization.instance.Get("ITEM_" + ((EquipName)equipinfo.EquipName).ToString()));

    }
   
    /// <summary>
    /// Stat filters treat an absolute value of at most 0.001 as absent, for flat and percent fields
    /// alike. AddLuck instead needs a strictly positive value, so negative luck doesn't match.
    /// Unknown filter types throw.
    /// </summary>
    public bool IsBelongFilter(InventoryFilterType filterType)
    {
        const float eps = 0.001f;

        switch (filterType)
        {
            case InventoryFilterType.All:
                return true;
            case InventoryFilterType.HeroHp:
                return Mathf.Abs(this.HeroLife) > eps || Mathf.Abs(this.HeroLifePercent) > eps;
            case InventoryFilterType.HeroDps:
                return Mathf.Abs(this.HeroDps) > eps || Mathf.Abs(this.HeroDpsPercent) > eps;
            case InventoryFilterType.TroopHp:
                return Mathf.Abs(this.TroopLife) > eps || Mathf.Abs(this.TroopLifePercent) > eps;
            case InventoryFilterType.TroopDps:
                return Mathf.Abs(this.TroopDps) > eps || Mathf.Abs(this.TroopDpsPercent) > eps;
            case InventoryFilterType.Special:
                // Special matches by item type alone, whatever the stat values.
                return this.EquipType == (int)AutoGenerate.Type.EquipType.WindType ||
                    this.EquipType == (int)AutoGenerate.Type.EquipType.FlameType ||
                    this.EquipType == (int)AutoGenerate.Type.EquipType.WaterType ||
                    this.EquipType == (int)AutoGenerate.Type.EquipType.EleType ||
                    this.EquipType ==(int)AutoGenerate.Type.EquipType.AddLuckType;
            case InventoryFilterType.AddLuck:
                return AddLuck > 0;
            default:
                throw new Exception("the filter type can not be found" + filterType);
        }
    }
}
