/*
 * Shows one slot per skill type the hero has and handles the slot buttons' recharge and info
 * actions. RefreshItemsByData builds SkillInfo records for the hero's current level into
 * _skillInfos. It then turns them into slot rows with lock state, damage, quantity, equipment
 * bonuses, timers and two callbacks. OnSkillReduceCd stores the tapped skill type in
 * _heroSkillType and opens a recharge box. Its confirm callback and RefreshSkillReduceCdMsg map
 * that type back to a position in _skillInfos, so RefreshItemsByData must run first.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelHeroSkillSlotList")]
class PanelHeroSkillSlotList : PanelGrid
{
    private HeroBase _hero;
    private int _heroSkillType;
    /// <summary>
    /// Rebuilt on every refresh. Position i was created with skill index i, matching the index
    /// passed to the hero's timer and count methods.
    /// </summary>
    private readonly List<SkillInfo> _skillInfos = new List<SkillInfo>();

    public void RefreshItemsByData(HeroBase hero)
    {
        _hero = hero;
        // 物品装备状态
        EquipmentInfo equipment = null;
        if (hero.EquipmentPackage.EquipmentIndex >= 0)
        {
            equipment = hero.Role.InvetoryManager.GetEquipmentInfo(hero.EquipmentPackage.EquipmentIndex);
        }
        List<ItemDataBase> _buttonsData = new List<ItemDataBase>();
        _skillInfos.Clear();

        //生成SkillInfo的列表
        int typeCnt = _hero.TotalSkillTypeCount;
        for (int i = 0; i < typeCnt; i++)
        {
            SkillInfo info = SkillInfo.CreateSkillInfo((int)hero.HeroName, i, hero.HeroLevel);
            _skillInfos.Add(info);
        }

        for (int i = 0; i < typeCnt; i++)
        {
            ItemHeroSkillSlotData temp = new ItemHeroSkillSlotData();
            // heroSkillId holds the hero level at which skill i unlocks. The slot counts as
            // unlocked when that level is at most HeroLevel, so unlock level 5 at hero level 5 is
            // unlocked.
            int heroSkillId = _hero.GetSkillUnlockLevel(i);

            temp.skillType = _skillInfos[i].heroSkillType;

            temp.skillName = Localization.instance.Get("HERO_SKILLS_" +((HeroSkill)temp.skillType).ToString());

            temp.bUnLock = heroSkillId <= _hero.HeroLevel;

            temp.requireInfo = UtilityEx.TranTextBySymbol(Localization.instance.Get("HERO_SKILLS_REQUIRE2"), "&n&", heroSkillId.ToString());

            // 伤害
            temp.damage = _skillInfos[i].damage;
            temp.maxQuantity = _skillInfos[i].skillMaxCount;
            // 对技能伤害，数量的加成
            if (equipment != null && equipment.SkillPlusList != null)
            {
                foreach (EquipSkillPlus t in equipment.SkillPlusList)
                {
                    if ((int) t.EquipAffectHeroSkill == hero.SkillIndexToType(i))
                    {
                        temp.damageAdd = equipment.Damage;
                        temp.maxQuantityAdd = t.Number;
                    }
                }
            }
            temp.quantity = _hero.GetSkillAvailableCount(i);
            temp.icon = ((HeroSkill)temp.skillType).ToString() + "Icon";
            // The remaining cooldown is cast to int, while the recharge total is kept as returned.
            temp.rechargeTime = (int) _hero.GetSkillCollDownLeftTimes(i);
            temp.rechargeTotalTime = _hero.GetSkillRechargeTime(i);
            temp.rechargeLeftTotalTime = (int) _hero.GetSkillCollDownTotalLeftTimes(i);
            temp.delRecharge = OnSkillReduceCd;
            temp.delInfo = OnSkillInfo;
            _buttonsData.Add(temp);
        }
        RefreshItemsByData(_buttonsData, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            ItemHeroSkillSlot itemGrid = _buttons[i] as ItemHeroSkillSlot;
            if (itemGrid == null) continue;
            itemGrid.FillData(data[i] as ItemHeroSkillSlotData);
            // Attaches tip events by skill type after each slot is filled.
            RegiestTipEvent(itemGrid, (data[i] as ItemHeroSkillSlotData).skillType);
        }
    }
   
    /// <summary>
    /// 技能介绍
    /// </summary>
    private void OnSkillInfo(int idx)
    {
        // idx is not used; the view opens for the hero stored by the last refresh.
        ViewHeroSkillInfo viewHeroSkillInfo = UIManager.Instance.GetViewByType(typeof(ViewHeroSkillInfo)) as ViewHeroSkillInfo;
        viewHeroSkillInfo.OpenView(_hero);
    }
    /// <summary>
    /// 技能立即充能
    /// </summary>
    private void OnSkillReduceCd(int idx)
    {
        if (_hero == null) return;

        // idx is a skill type, not a position. It is saved so the confirm callback can find the
        // same skill after the box closes. If no entry matches, -1 is passed on.
        _heroSkillType = idx;
        int indexInSkillInfos = -1;
        for (int i=0; i<_skillInfos.Count; i++)
        {
            if (_skillInfos[i].heroSkillType == idx)
            {
                indexInSkillInfos = i;
                break;
            }
        }
        MessageBoxManager.Instance.OpenMessageBoxHeroRecharge(_hero, indexInSkillInfos, OnSkillReduceCdConfirm);
    }

    /// <summary>
    /// 技能立即充值确认
    /// </summary>
    private void OnSkillReduceCdConfirm(int idx)
    {
        if (_hero != null)
        {
            int indexInSkillInfos = -1;
            for (int i = 0; i < _skillInfos.Count; i++)
            {
                if (_skillInfos[i].heroSkillType == _heroSkillType)
                {
                    indexInSkillInfos = i;
                    break;
                }
            }
            // The idx from the recharge box goes to both the time calculation and the timer
            // refresh. The cost is priced from the unrounded time, while the timer gets the time
            // rounded up. So for 12.3 seconds, the cost comes from 12.3 and the timer receives 13.
            float timeLeft = MessageBoxHeroRecharge.GetHeroRechargeTimeLeft(_hero, indexInSkillInfos, idx);
            int cost = ResourceManager.NeedCostCrystal2Speed(timeLeft);
            _hero.RefeshSkillCollDownTimer(indexInSkillInfos, Mathf.CeilToInt(timeLeft), idx, cost);

            // 统计数据
            Dictionary<string, string> dataDict = new Dictionary<string, string>();
            dataDict["Type"] = ((HeroSkill)_hero.SkillIndexToType(indexInSkillInfos)).ToString();
            dataDict["Cost"] = cost.ToString();
            // Logs the skill type name and the crystal cost under SKILL_RECHARGE.
            NativeBridges.LogEventWithParam(UserLogEventDefine.SKILL_RECHARGE, dataDict);
        }
    }

    private void RefreshSkillReduceCdMsg(MessageBoxCost messageBox)
    {
        int indexInSkillInfos = -1;
        for (int i = 0; i < _skillInfos.Count; i++)
        {
            if (_skillInfos[i].heroSkillType == _heroSkillType)
            {
                indexInSkillInfos = i;
                break;
            }
        }
        // Prices the full remaining cooldown of the stored skill type for the box's cost text.
        long timeLeft = _hero.GetSkillCollDownTotalLeftTimes(indexInSkillInfos);
        int cost = ResourceManager.NeedCostCrystal2Speed(timeLeft);

        messageBox.Refresh(
           Localization.instance.Get("FINISH_RECHARGE_NOW"),
           Localization.instance.Get("ARE_YOU_SURE_RECHARGE"),
           cost.ToString());
    }

    private void RegiestTipEvent(ItemHeroSkillSlot btn, int skillType)
    {
        HeroSkill type = (HeroSkill) skillType;
        EventButton btnComponent = null;
        switch (type)
        {
            case HeroSkill.Empty:
                break;
            case HeroSkill.EnergyWave:
                // Only EnergyWave and Command slots get tip events; all other types leave the
                // button unchanged.
                btnComponent = GetBtnComponent(btn);
                btnComponent.RegiestTipEvent(TipButtonType.BtnHeroSkillItem1);
                break;
            case HeroSkill.Command:
                btnComponent = GetBtnComponent(btn);
                btnComponent.RegiestTipEvent(TipButtonType.BtnHeroSkillItem2);
                break;
            case HeroSkill.Guardian:
                break;
            case HeroSkill.Teleport:
                break;
            case HeroSkill.Frost:
                break;
            case HeroSkill.Blizzard:
                break;
            case HeroSkill.Warp:
                break;
            case HeroSkill.Refraction:
                break;
            default:
                break;
        }
    }

    protected EventButton GetBtnComponent(ItemHeroSkillSlot btn)
    {
        // Reuses an existing EventButton, so repeated refreshes do not add a second one.
        EventButton component = btn.GetComponent<EventButton>();
        if (component == null)
        {
            component = btn.gameObject.AddComponent<EventButton>();
        }
        return component;
    }
}
