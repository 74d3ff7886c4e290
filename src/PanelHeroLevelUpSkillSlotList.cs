/*
 * Builds the skill slot list for the hero level-up screen, comparing each skill at the hero's
 * current level with the same skill at a given earlier level. RefreshItemsByData creates two
 * SkillInfo lists, one per level, turns them into one slot entry per skill type, and the
 * FillDataByItemData override copies each entry into the matching slot item.
 */
using AutoGenerate.Type;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 类 <c>PanelHeroLevelUpSkillSlotList</c> 升级界面的技能槽
/// </summary>
[AddComponentMenu("UI/Panels/PanelHeroSkillSlotList")]
internal class PanelHeroLevelUpSkillSlotList : PanelGrid
{

    private HeroBase _hero;
    private readonly List<SkillInfo> _skillInfos = new List<SkillInfo>();
    /// <summary>
    /// Holds the skill values at the earlier level passed in, index-aligned with _skillInfos.
    /// </summary>
    private readonly List<SkillInfo> _lastSkillInfos = new List<SkillInfo>();
    #region Methods

    /// <summary>
    /// 技能槽生成
    /// </summary>
    public void RefreshItemsByData(HeroBase hero, int lastLevel)
    {
        _hero = hero;

        List<ItemDataBase> datas = new List<ItemDataBase>();


        // Both lists are cleared on every call, so index i in each always refers to skill type i
        // of the current hero.
        _skillInfos.Clear();
        _lastSkillInfos.Clear();
        int totalSkillTypeCount = _hero.TotalSkillTypeCount;

        for (int i = 0; i < totalSkillTypeCount; ++i)
        {
            SkillInfo skillInfo = SkillInfo.CreateSkillInfo((int)hero.HeroName, i, hero.HeroLevel);
            _skillInfos.Add(skillInfo);

            SkillInfo lastSkillInfo = SkillInfo.CreateSkillInfo((int)hero.HeroName, i, lastLevel);
            _lastSkillInfos.Add(lastSkillInfo);
        }

        for (int i = 0; i < totalSkillTypeCount; ++i)
        {
            ItemHeroSkillSlotData itemData = new ItemHeroSkillSlotData();
            int nNeedHeroLevel = _hero.GetSkillUnlockLevel(i);

            itemData.skillType = _skillInfos[i].heroSkillType;
            itemData.skillName = Localization.instance.Get("HERO_SKILLS_" + ((HeroSkill)itemData.skillType));
            if (nNeedHeroLevel <= _hero.HeroLevel)
            {
                itemData.bUnLock = true;
                // The slot shows the earlier level's value as the base and the current level's
                // value as the new figure, e.g. damage 10 before and 14 after gives damage 10,
                // damageAdd 14.
                itemData.damage = _lastSkillInfos[i].damage;
                itemData.damageAdd = _skillInfos[i].damage;

                itemData.maxQuantity = _lastSkillInfos[i].skillMaxCount;
                itemData.maxQuantityAdd = _skillInfos[i].skillMaxCount;
            }
            else
            {
                // Locked slots show the required hero level and zero for all stat values.
                itemData.bUnLock = false;
                itemData.requireInfo = Localization.instance.Get("HERO_SKILLS_REQUIRE2").TranTextBySymbol("&n&", nNeedHeroLevel.ToString());
                itemData.damage = 0;
                itemData.damageAdd = 0;
                itemData.maxQuantity = 0;
                itemData.maxQuantityAdd = 0;
            }

            // Icon names are the skill enum name with "Icon" appended.
            itemData.icon = ((HeroSkill)itemData.skillType).ToString() + "Icon";



            datas.Add(itemData);
        }

        Debug.LogWarning("the items size " + datas.Count);
        RefreshItemsByData(datas, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count;++i )
        {
            // A button that is not a level-up skill slot is logged and skipped, so the remaining
            // slots are still filled.
            if (_buttons[i] as ItemHeroLevelUpSkillSlot == null)
            {
                Debug.LogError("the levelup skill slot is null");
                continue;
            }

            (_buttons[i] as ItemHeroLevelUpSkillSlot).FillData(data[i] as ItemHeroSkillSlotData);
        }
    }

    #endregion //Methods
}
