/*
 * Holds one hero's persistent state: level, experience, HP, equipment index, cure start time,
 * skill counts and cooldowns, and rune slots. It converts this state to and from the record macro,
 * dropped-hero data, a live HeroBase, another HeroInfo and a binary stream. StartCureTime is kept
 * here in milliseconds, while the record macro and the stream carry seconds. Skill cooldown timers
 * are stored in seconds and scaled by 1000 only when exchanged with a HeroBase. The stream pair
 * uses one shared field order and carries no rune slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data = AutoGenerate.Data;
using Type = AutoGenerate.Type;
using Message;
using System.IO;

/// <summary>
/// user data, contain the info of hero's exp,level,power,equipment,etc.
/// </summary>
public class HeroInfo
{
    public int HeroTitle;      /// heroTitle    
    public int HeroName;
    public int HP;                     ///当前血量
    public int CurrentExp;             ///当前经验值
    public int Level;                  ///当前等级
    /// <summary>
    /// Saving divides by 1000 with integer truncation, so 1,500,999 ms is saved as 1500 and reloads
    /// as 1,500,000.
    /// </summary>
    public long StartCureTime;         ///最后一次战斗开始时间刻
    /// <summary>
    /// Defaults to -1; the DropedHeroInfo constructor leaves it at that value.
    /// </summary>
    public int EquipmentIndex = -1;    ///装备的index
    //system
    public List<HeroSkillInfoMacro> skillInfoList = new List<HeroSkillInfoMacro>();    ///英雄技能信息列表
    public List<HeroSlotInfoMarco> heroSlotInfoList = new List<HeroSlotInfoMarco>();   ///符文信息刷脚    
    public HeroInfo()
    {
    }

    /// <summary>
    /// A null HeroSlotList leaves the slot list empty. HeroTitle is not read from the record.
    /// </summary>
    public HeroInfo(RecordHeroInfoMacro macro)
    {
        HP = macro.Life;
        HeroName = macro.HeroName;
        Level = macro.Level;
        CurrentExp = macro.CurrentExp;
        StartCureTime = macro.StartCureTime * 1000; //秒->毫秒
        EquipmentIndex = macro.EquipmentIndex;
        skillInfoList.Clear();
        foreach (var v in macro.HeroSkillList)
        {
            var info = new HeroSkillInfoMacro(v.SkillTypeId, v.SkillCount, v.SkillCollDownTimer);
            skillInfoList.Add(info);
        }
        heroSlotInfoList.Clear();
        if (macro.HeroSlotList != null)
        {
            foreach (var v in macro.HeroSlotList)
            {
                var info = new HeroSlotInfoMarco(v.SlotId, v.Unlocked, v.RuneIdEquiped);
                heroSlotInfoList.Add(info);
            }
        }
    }

    /// <summary>
    /// No cure time or equipment is read here, so StartCureTime stays 0 and EquipmentIndex stays
    /// -1. A null slotInfos leaves the slot list empty.
    /// </summary>
    public HeroInfo(DropedHeroInfo macro)
    {
        HP = macro.life;
        HeroName = macro.type;
        Level = macro.lv;
        CurrentExp = macro.exp;
        skillInfoList.Clear();
        foreach (var v in macro.skillInfos)
        {
            var info = new HeroSkillInfoMacro(v.SkillTypeId, v.SkillCount, v.SkillCollDownTimer);
            skillInfoList.Add(info);
        }
        heroSlotInfoList.Clear();
        if (macro.slotInfos != null)
        {
            foreach (var v in macro.slotInfos)
            {
                var info = new HeroSlotInfoMarco(v.SlotId, v.Unlocked, v.RuneIdEquiped);
                heroSlotInfoList.Add(info);
            }
        }
    }

    /// <summary>
    /// get skill info by index
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public HeroSkillInfoMacro GetSkillInfo(int idx)
    {
        // The slot index is first mapped to a skill type for this HeroName through
        // SkillInfo.GetHeroSkill, then the list is searched in order. Null means no stored entry
        // exists for that type.
        Type.HeroSkill heroSkill = SkillInfo.GetHeroSkill((Type.HeroName)HeroName, idx);

        foreach (var item in skillInfoList)
        {
            if (item.SkillTypeId == (int)heroSkill)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search, keyed directly by skill type id; returns the first match or null.
    /// </summary>
    public HeroSkillInfoMacro GetSkillInfoByType(int t)
    {
        foreach (var i in skillInfoList)
        {
            if ((int)(i.SkillTypeId) == t)
            {
                return i;
            }
        }
        return null;
    }

    /// <summary>
    /// Refills an existing instance from a record exactly as the record constructor does. Both
    /// lists are cleared first so no stale entries remain.
    /// </summary>
    public void Reset(RecordHeroInfoMacro macro)
    {
        HP = macro.Life;
        HeroName = macro.HeroName;
        Level = macro.Level;
        CurrentExp = macro.CurrentExp;
        StartCureTime = macro.StartCureTime * 1000; //秒->毫秒
        EquipmentIndex = macro.EquipmentIndex;
        skillInfoList.Clear();
        foreach (var v in macro.HeroSkillList)
        {
            var info = new HeroSkillInfoMacro(v.SkillTypeId, v.SkillCount, v.SkillCollDownTimer);
            skillInfoList.Add(info);
        }
        heroSlotInfoList.Clear();
        if (macro.HeroSlotList != null)
        {
            foreach (var v in macro.HeroSlotList)
            {
                var info = new HeroSlotInfoMarco(v.SlotId, v.Unlocked, v.RuneIdEquiped);
                heroSlotInfoList.Add(info);
            }
        }
    }
    public void CopyTo(RecordHeroInfoMacro macro)
    {
        macro.Life = HP;
        macro.HeroName = HeroName;
        macro.Level = Level;
        macro.CurrentExp = CurrentExp;
        macro.StartCureTime = StartCureTime / 1000; //毫秒->秒
        macro.EquipmentIndex = EquipmentIndex;
        // Fresh arrays and fresh entries are built, so the record shares no list or entry objects
        // with this instance. HeroTitle is not written.
        macro.HeroSkillList = new HeroSkillInfoMacro[skillInfoList.Count];
        for (int i = 0; i < skillInfoList.Count; i++)
        {
            macro.HeroSkillList[i] = new HeroSkillInfoMacro(skillInfoList[i].SkillTypeId, skillInfoList[i].SkillCount, skillInfoList[i].SkillCollDownTimer);
        }
        macro.HeroSlotList = new HeroSlotInfoMarco[heroSlotInfoList.Count];
        for (int i = 0; i < heroSlotInfoList.Count; i++)
        {
            macro.HeroSlotList[i] = new HeroSlotInfoMarco(heroSlotInfoList[i].SlotId, heroSlotInfoList[i].Unlocked, heroSlotInfoList[i].RuneIdEquiped);
        }
    }
    /// <summary>
    /// Captures a live hero. StartCureTime is copied unchanged in milliseconds, while each skill's
    /// cooldown start timer is divided by 1000 into seconds, so 45,000 becomes 45.
    /// </summary>
    public void Fill(HeroBase hero)
    {

        HeroTitle = hero.HeroTitle;
        HeroName = (int)hero.HeroName;
        HP = hero.HP;
        EquipmentIndex = hero.EquipmentPackage.EquipmentIndex;
        Level = hero.HeroLevel;
        CurrentExp = hero.CurrentExp;
        StartCureTime = hero.StartCureTime;

        //skill
        skillInfoList.Clear();
        for (int i = 0; i < hero.skillInfoList.Length; i++)
        {
            HeroSkillInfoMacro info = new HeroSkillInfoMacro(hero.skillInfoList[i].heroSkillType, hero.skillInfoList[i].skillAvailableCount, hero.skillInfoList[i].skillCollDownStartTimer / 1000);
            skillInfoList.Add(info);
        }

        //runes
        heroSlotInfoList.Clear();
        List<RuneSlot> runeslots = hero.runeManager.GetSlotList();
        for (int i = 0; i < runeslots.Count; i++)
        {
            // Slot ids are the list positions cast to byte. A slot counts as unlocked when Islock
            // returns false.
            HeroSlotInfoMarco runeInfo = new HeroSlotInfoMarco((byte)i, !runeslots[i].Islock(), runeslots[i].RuneId);
            heroSlotInfoList.Add(runeInfo);
        }
    }

    public bool CanSetEquipment(EquipmentInfo info)
    {
        // Type 6 is refused for every hero, and a level below RquiredLevel refuses any item. After
        // that, types 8-11, 13 and 14 fit only the matching HeroName, and any other type fits
        // everyone. For example, type 10 on HeroName 5 gives false.
        if ((decimal)info.EquipType == 6)//stinger
            return false;
        if (Level < info.RquiredLevel)
            return false;
        if (info.EquipType == 8)
            return HeroName == 1;//swordsman
        if (info.EquipType == 9)
            return HeroName == 2;//ninja
        if (info.EquipType == 10)
            return HeroName == 3;//mage
        if (info.EquipType == 11)
            return HeroName == 4;//priest
        if (info.EquipType == 13)
            return HeroName == 5;//hunter
        if (info.EquipType == 14)
            return HeroName == 6;//wizzard
        return true;
    }

    /// <summary>
    /// Reads fields in exactly the order CopyToStream writes them, and StartCureTime is scaled from
    /// seconds to milliseconds. Rune slots are not in the stream, so heroSlotInfoList is left as it
    /// was.
    /// </summary>
    public void Fill(MemoryStream stream)//读档
    {
        HeroName = RecordHelper.ReadInt(stream);
        HP = RecordHelper.ReadInt(stream);
        EquipmentIndex = RecordHelper.ReadInt(stream);
        Level = RecordHelper.ReadInt(stream);
        CurrentExp = RecordHelper.ReadInt(stream);
        StartCureTime = RecordHelper.ReadLong(stream) * 1000; //MC秒-》毫秒


        //////////////////////////////技能
        skillInfoList.Clear();
        // A count prefix says how many skill records follow. Each record is decoded by
        // RecordSkillInfo and turned back into a macro.
        int skillCount = RecordHelper.ReadInt(stream);
        for (int i = 0; i < skillCount; i++)
        {
            var info = new Record.RecordSkillInfo();
            info.Read(stream);
            skillInfoList.Add(info.GetMacro() as HeroSkillInfoMacro);
        }

    }

    /// <summary>
    /// Fields are written positionally, so any change in order here must be mirrored in
    /// Fill(MemoryStream). HeroTitle and rune slots are not saved.
    /// </summary>
    public void CopyToStream(MemoryStream stream)//存档
    {
        RecordHelper.WriteInt(stream, HeroName);
        RecordHelper.WriteInt(stream, HP);
        RecordHelper.WriteInt(stream, EquipmentIndex);
        RecordHelper.WriteInt(stream, Level);
        RecordHelper.WriteInt(stream, CurrentExp);
        RecordHelper.WriteLong(stream, StartCureTime / 1000);  //毫秒->MC秒


        RecordHelper.WriteInt(stream, skillInfoList.Count);
        for (int i = 0; i < skillInfoList.Count; ++i)
        {
            Record.RecordSkillInfo info = new Record.RecordSkillInfo();
            info.FillFromMacro(skillInfoList[i]);
            info.Write(stream);
        }
    }
    /// <summary>
    /// Deep-copies into another instance with new entry objects; the target's HeroName is left as
    /// it is.
    /// </summary>
    public void CopyTo(HeroInfo _heroInfo)
    {
        _heroInfo.HeroTitle = HeroTitle;
        _heroInfo.HP = HP;
        _heroInfo.EquipmentIndex = EquipmentIndex;
        _heroInfo.Level = Level;
        _heroInfo.CurrentExp = CurrentExp;
        _heroInfo.StartCureTime = StartCureTime;
        _heroInfo.skillInfoList.Clear();
        for (int i = 0; i < skillInfoList.Count; i++)
        {
            _heroInfo.skillInfoList.Add(new HeroSkillInfoMacro(skillInfoList[i].SkillTypeId, skillInfoList[i].SkillCount, skillInfoList[i].SkillCollDownTimer));
        }
        _heroInfo.heroSlotInfoList.Clear();
        for (int i = 0; i < heroSlotInfoList.Count; i++)
        {
            _heroInfo.heroSlotInfoList.Add(new HeroSlotInfoMarco(heroSlotInfoList[i].SlotId, heroSlotInfoList[i].Unlocked, heroSlotInfoList[i].RuneIdEquiped));
        }
    }

    public void CopyTo(HeroBase hero)//把USERDATA里的数据拷贝到HERO
    {
        if (hero == null)
        {
            return;
        }
        hero.HeroLevel = Level;
        hero.CurrentExp = CurrentExp;
        hero.StartCureTime = StartCureTime;
        // For each of the hero's skill slots, every stored entry with the same type is applied, so
        // the last duplicate wins. Cooldowns go from seconds to milliseconds (30 becomes 30,000),
        // and each count is also reported to MapChangesetCollection under the
        // CombinHeroAndSkillType key.
        for (int i = 0; i < hero.skillInfoList.Length; i++)
        {
            foreach (var skillInfo in skillInfoList)
            {
                if (skillInfo.SkillTypeId == hero.skillInfoList[i].heroSkillType)
                {
                    hero.skillInfoList[i].skillCollDownStartTimer = skillInfo.SkillCollDownTimer * 1000;
                    hero.skillInfoList[i].skillAvailableCount = skillInfo.SkillCount;
                    MapChangesetCollection.Instance().SetChangeValueInt(MapChangesetCollection.ChangestValueType.skillCount
                        , HeroBase.CombinHeroAndSkillType((int)hero.HeroName, i), hero.skillInfoList[i].skillAvailableCount);
                }
            }
        }

        // Equipment is reset to its initial state before ChangeEquip applies EquipmentIndex for
        // this hero type.
        hero.EquipmentPackage.SetInitEquipmentState();
        hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, EquipmentIndex, true);

        //fill rune

        for (int i = 0; i < heroSlotInfoList.Count; ++i)
        {
            hero.runeManager.FillSlot(heroSlotInfoList[i].SlotId, heroSlotInfoList[i].Unlocked, heroSlotInfoList[i].RuneIdEquiped);
        }
        // HP is written last, after ApplyBuff, so the hero ends with the stored value whatever the
        // earlier steps did to HP.
        hero.ApplyBuff();
        hero.HP = HP;
    }

    /// <summary>
    /// Mirrors each hero class's MaxLevel as the row count of its property table, so no hero object
    /// is needed. An unknown hero name returns -1.
    /// </summary>
    public static int GetHeroMaxLevel(int heroName)
    {
        switch ((Type.HeroName)heroName)
        {
            case Type.HeroName.Mage:
                return CharacterDefineData.Instance.Manager.HeroMagePropertyData.HeroMagePropertyList.Count;
            case Type.HeroName.Swordman:
                return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.HeroSwordmanPropertyList.Count;
            case Type.HeroName.Ninja:
                return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.HeroNinjaPropertyList.Count;
            case Type.HeroName.Priest:
                return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.HeroPriestPropertyList.Count;
            case Type.HeroName.Hunter:
                return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.HeroHunterPropertyList.Count;
            case Type.HeroName.Wizzard:
                return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.HeroWizzardPropertyList.Count;
            default:
                return -1;
        }
    }
}
