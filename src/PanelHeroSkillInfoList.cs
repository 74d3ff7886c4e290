/*
 * Builds the hero skill list, one entry per skill type at the hero's current level. Each entry
 * becomes the data for a nested PanelHeroSkillPropertyList grid, which the FillDataByItemData
 * override refreshes with the hero and that entry.
 */
using AutoGenerate.Type;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 类 <c>PanelHeroSkillInfoList</c> 技能列表
/// </summary>
[AddComponentMenu("UI/Panels/PanelHeroSkillInfoList")]
internal class PanelHeroSkillInfoList : PanelGrid
{

    private HeroBase _hero;
    private readonly List<SkillInfo> _skillInfos = new List<SkillInfo>();
    #region Methods

    /// <summary>
    /// 技能列表生成
    /// </summary>
    public void RefreshItemsByData(HeroBase hero)
    {
        _hero = hero;

        List<ItemDataBase> datas = new List<ItemDataBase>();


        _skillInfos.Clear();

        int totalSkillTypeCount = _hero.TotalSkillTypeCount;

        for (int i = 0; i < totalSkillTypeCount; ++i )
        {
            SkillInfo skillInfo = SkillInfo.CreateSkillInfo((int)hero.HeroName, i, hero.HeroLevel);
            _skillInfos.Add(skillInfo);
        }

        for (int i = 0; i < totalSkillTypeCount; ++i )
        {
            ItemHeroSkillInfoData itemData = new ItemHeroSkillInfoData();

            int needLevel = _hero.GetSkillUnlockLevel(i);
            // Empty unless the skill needs a higher hero level, e.g. unlock level 5 with the hero
            // at level 3 puts 5 into the requirement text.
            itemData.requireInfo = String.Empty;
            if (needLevel > _hero.HeroLevel)
            {
                itemData.requireInfo = Localization.instance.Get("HERO_SKILLS_REQUIRE").TranTextBySymbol("&n&", needLevel.ToString());
            }

            itemData.skillInfo = _skillInfos[i];
            // Keeps the skill type index so each nested list knows which skill it shows.
            itemData.skillIdx = i;
            itemData.description = Localization.instance.Get("DESCRIPTION_SKILL_" + ((HeroSkill)itemData.skillInfo.heroSkillType).ToString());


            datas.Add(itemData);
        }

        RefreshItemsByData(datas, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count;++i )
        {
            var item = _buttons[i] as PanelHeroSkillPropertyList;
            if (item == null) 
            { continue; }
            // Each nested grid receives this panel's local position and a reference to this panel
            // before it is refreshed.
            item.subGridOriginalPos = transform.localPosition;
            item.parentGrid = this;
            item.RefreshItemsByData(_hero, data[i] as ItemHeroSkillInfoData);
        }
    }

    #endregion //Methods
}
