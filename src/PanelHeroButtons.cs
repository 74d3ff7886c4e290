/*
 * Builds and drives the hero hire/assign button list in the hero screen. RefreshItemsByData turns
 * the cached hero settings plus the player's hired-hero records into one ItemHeroButtonData per
 * visible hero, and the FillDataByItemData override pushes each entry into the button at the same
 * index. Each entry carries the OnSelect and OnAssinge callbacks. OnSelect either opens the hero
 * management view or asks for hire confirmation, which leads to OnBuy. OnAssinge changes the
 * active hero, rebuilds the list and moves heroes between camp and shrine. The shrine and role
 * from the last refresh are kept in fields so these callbacks can rebuild the list later.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 类 <c>PanelHeroButtons</c> 英雄界面 左边英雄图标面板
/// </summary>
[AddComponentMenu("UI/Panels/PanelHeroButtons")]
internal class PanelHeroButtons : PanelGrid
{
    private BuildingShrine _shrine;//祭坛
    private Role _role;
    /// <summary>
    /// Filled from the role only while empty, so the settings read on the first refresh are reused
    /// by every later refresh and by OnSelect/OnBuy lookups.
    /// </summary>
    private readonly List<AllHeroSettingsProperty> _heroSettings = new List<AllHeroSettingsProperty>();
    #region Properties

    #endregion //Properties

    #region Methods

    /// <summary>
    /// Returns true only when the event menu version is HeFeng and the hero is Hunter or Wizzard;
    /// every other version shows all heroes.
    /// </summary>
    private bool IsHeroHidden(HeroName name)
    {
        if (ConfigManager.Instance.EventMenuVersionTag != ConfigManager.EventMenuVersion.HeFeng)
        {
            return false;
        }

        if (name == HeroName.Hunter || name == HeroName.Wizzard)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 生成英雄按钮
    /// </summary>
    public void RefreshItemsByData(Role role, BuildingShrine shrine, bool bRecoredLastPos)
    {
        _shrine = shrine;
        _role = role;
        // Caching step: a second call with a different role keeps the first role's settings
        // because the list is no longer empty.
        if (_heroSettings.Count == 0)
        {
            _role.GetHeroInfos(_heroSettings);
        }

        int buildingTotalNum = 0;

        List<ItemDataBase> datas = new List<ItemDataBase>();

        foreach (var allSettingHero in _heroSettings)
        {
            // Hire state comes from the level's player role rather than the role argument; a null
            // result means the hero has not been hired yet.
            HeroInfo info = Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroInfoByType(allSettingHero.HeroName);
            if (IsHeroHidden(allSettingHero.HeroName))
            {
                continue;
            }
            ItemHeroButtonData itemData = new ItemHeroButtonData();
            datas.Add(itemData);

            buildingTotalNum++;
            int indexOfCurrent = Level.Instance.PlayerRole.currentActiveHeroName;
            itemData.heroType = (int)allSettingHero.HeroName;
            itemData.heroName = allSettingHero.HeroName.ToString();
            itemData.delSelect = OnSelect;
            itemData.dedAssigne = OnAssinge;

            
            if (_shrine != null)
            {
                // Unlocked when the shrine has reached the required level, e.g. required 3 with a
                // level-2 shrine gives locked, with a level-3 shrine gives unlocked.
                itemData.bUnLock = allSettingHero.ShrineLevelRequired <= _shrine.BuildingLevel;
            }
            else
            {
                itemData.bUnLock = false;
            }
            
            itemData.requireInfo = Localization.instance.Get("HERO_REQUIREMENT").TranTextBySymbol("&n&", allSettingHero.ShrineLevelRequired + string.Empty);

            itemData.cost = allSettingHero.HireCost;
            itemData.icon = itemData.heroName;
            // Mana costs use the "Energy" icon name; every other cost type uses its enum name
            // directly.
            itemData.costIcon = allSettingHero.HireCostType == CostType.Mana ? "Energy" : allSettingHero.HireCostType.ToString();
            // Unhired heroes are shown at level 1.
            itemData.level = info == null ? 1 : info.Level;
            itemData.bHired = info != null;
            if (info != null)
            {
                // Compares the hired hero's name with the player's current active hero value, so
                // at most the heroes matching that value show as assigned.
                itemData.bAssigned = info.HeroName == indexOfCurrent;
            }
            else
            {
                itemData.bAssigned = false;
            }
            itemData.title = info == null ? string.Empty : Localization.instance.Get("HERO_TITLE_" + ((HeroTitle)info.HeroTitle).ToString());
            itemData.details = Localization.instance.Get("HERO_INFO_" + allSettingHero.HeroName.ToString());

            // While an event is running, only Swordman can stay unlocked; this overrides the
            // shrine check above.
            if (EventManage.Instance.GetEventRun)
            {
                if (itemData.heroType != (int)HeroName.Swordman)
                {
                    itemData.bUnLock = false;
                }
            }

        }
        if (ConfigManager.Instance.EventMenuVersionTag == ConfigManager.EventMenuVersion.Normal)
        {
            AddCommingSoonHero(datas);
        }

        // Hands the finished list to the grid's two-argument overload, passing through whether the
        // previous scroll position should be kept.
        RefreshItemsByData(datas, bRecoredLastPos);
    }

    private void AddCommingSoonHero(List<ItemDataBase> datas)
    {
        ItemHeroButtonData itemNinja = new ItemHeroButtonData();
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            // Assumes the grid holds at least as many buttons as data entries; entries whose
            // button is not an ItemHeroButton are skipped.
            var item = _buttons[i] as ItemHeroButton;
            if (item == null) { continue; }
            item.FillData(data[i] as ItemHeroButtonData);

            RegiestTipEvent(item,(data[i] as ItemHeroButtonData).heroType);
        }
    }
    /// <summary>
    /// 指派
    /// </summary>
    private void OnAssinge(int type)
    {
        //new guide,hide arrow;

        QuestGotoHelp.HideArrow();

        // Must be set before the refresh below so the rebuilt buttons mark the newly chosen hero
        // as assigned.
        Level.Instance.PlayerRole.currentActiveHeroName = type;
        MapChangesetCollection.Instance().Flush2();
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.AssignNewHero));

        // Rebuilds with the stored role and shrine and keeps the list position so the view does
        // not jump after assigning.
        RefreshItemsByData(_role, _shrine, true);

        // The chosen hero becomes visible, walks to camp and plays its hire/assign sound; any
        // other hero still visible is sent back to the shrine.
        foreach (HeroBase hero in HeroManager.getHeroList())
        {
            if ((int)hero.HeroName == type)
            {
                hero.SetVisiable(true, false);
                hero.Move2Camp(false);
                switch (hero.HeroName)
                {
                    case AutoGenerate.Type.HeroName.Mage:
                        AudioManager.Instance.PlayClip("vfx_mage_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    case AutoGenerate.Type.HeroName.Ninja:
                        AudioManager.Instance.PlayClip("vfx_ninja_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    case AutoGenerate.Type.HeroName.Priest:
                        AudioManager.Instance.PlayClip("vfx_priest_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    case AutoGenerate.Type.HeroName.Swordman:
                        AudioManager.Instance.PlayClip("vfx_swordman_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    case AutoGenerate.Type.HeroName.Hunter:
                        AudioManager.Instance.PlayClip("vfx_hunter_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    case AutoGenerate.Type.HeroName.Wizzard:
                        AudioManager.Instance.PlayClip("vfx_wizzard_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);
                        break;
                    default:
                        break;
                }
            }
            else if (hero.isVisiable)
            {
                hero.Move2Shrine();
            }
        }
    }

    /// <summary>
    /// 选择
    /// </summary>
    private void OnSelect(int type)
    {
        //new guide,hide arrow;
        QuestGotoHelp.HideArrow();

        HeroName t_heroType = (HeroName)type;

        HeroInfo info = Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroInfoByType(t_heroType);
        // A hired hero opens the management view; an unhired one gets a hire confirmation showing
        // the cost, with OnBuy as the confirm callback carrying the same type.
        if (info != null)
        {
            var view = UIManager.Instance.GetViewByType(typeof(ViewHeroManage)) as ViewHeroManage;
            view.OpenView(Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroByType(t_heroType));
        }
        else
        {
            AllHeroSettingsProperty data = _heroSettings.Find(tmp => tmp.HeroName == t_heroType);
            // No matching setting means no dialog opens.
            if (data != null)
            {
                MessageBoxManager.Instance.OpenMessageBoxCost(
                    Localization.instance.Get("HIRE_HERO"),
                    Localization.instance.Get("ARE_YOU_SURE_HIRE_HERO")
                    .TranTextBySymbol("&b&", Localization.instance.Get("HERO_NAME_" + t_heroType)),
                    data.HireCost + string.Empty,
                    data.HireCostType == CostType.Mana ? "Energy" : data.HireCostType.ToString(),//Energy
                    OnBuy, type, null);
            }
        }

    }

    /// <summary>
    /// 购买
    /// </summary>
    private void OnBuy(int type)
    {
        //new guide,hide arrow;
        QuestGotoHelp.HideArrow();

        HeroName t_heroType = (HeroName)type;
        AllHeroSettingsProperty data = _heroSettings.Find(tmp => tmp.HeroName == t_heroType);

        bool bIsLocked = false;
        // Re-checks the shrine requirement at purchase time; with no shrine the flag stays false
        // and nothing is summoned.
        if (_shrine != null)
        {
            bIsLocked = data.ShrineLevelRequired <= _shrine.BuildingLevel;
        }


        if (bIsLocked)
        {
            Level.Instance.PlayerRole.GetHeroSummonManager().SummonHero(t_heroType);
        }

    }
    /// <summary>
    /// 英雄升级后更新英雄升级界面
    /// </summary>
    public ItemBase GetHeroButton(int heroType)
    {
        // Maps hero type to button index as type minus one, e.g. type 1 returns _buttons[0]; 0,
        // negatives and values past the button count return null.
        if (heroType <= 0 || heroType > _buttons.Count)
        {
            return null;
        }

        return _buttons[heroType - 1];
    }


    protected void RegiestTipEvent(ItemHeroButton btn, int type)
    {
        HeroName t_HeroType = (HeroName)type;
        EventButton  eventButton;
        // Only Swordman buttons get a tip event registered; other hero types are left unchanged.
        switch (t_HeroType)
        {
            case HeroName.Swordman:
                eventButton = GetBtnComponent(btn);
                eventButton.RegiestTipEvent(TipButtonType.BtnSwordMan);
                break;
        }
    }

    protected EventButton GetBtnComponent(ItemHeroButton btn)
    {
        // Reuses an existing EventButton so repeated refreshes do not stack extra components on
        // the same button.
        EventButton eventButton = btn.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = btn.gameObject.AddComponent<EventButton>();
        }

        return eventButton;
    }
    #endregion //Methods
}
