/*
 * Runs the in-battle HUD for challenge battles, both PvP and stage (PvE) fights. It shows the
 * defender, the fame and battle soul at stake, and the live damage percent. Each frame OnUpdate
 * moves the view between states on the PvP clock and refreshes skill cooldowns and the hero HP
 * bar. When the battle result is computed, CaculateBattleResult stores the scene's challenge
 * report in _battleReport, logs analytics events unless an event is running, and in PvP adds buff
 * bonuses, sends the report and posts quest messages. ShowBattleReport later opens the end view
 * with that same stored report.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/AttackViewInterfaceChallenge")]
public class AttackViewInterfaceChallenge : AttackViewInterfaceBase
{
    /// <summary>
    /// Init fills this with the defender's name. In PvP, Active appends a localized ally suffix
    /// when the defender's alliance is the player's clan.
    /// </summary>
    public UILabel targetName;

    /// <summary>
    /// RefreshData sets the sprite name to the text form of BattleLogManager's DefenderGroup value.
    /// </summary>
    public UISprite targetGroupIcon;

    public UILabel winedBattleSoul;

    public UILabel winedFame;

    public UILabel lostBattleSoul;

    public UILabel lostFame;

    /// <summary>
    /// Parent of the fame labels. Active hides it once RankManager.IsChallengeEnd is set.
    /// </summary>
    public Transform fameRoot;

    /// <summary>
    /// Set by CaculateBattleResult from the SceneAttack scene. In PvP its soulBonus and fameBonus
    /// are overwritten before it is sent. ShowBattleReport hands it to the end-of-battle view.
    /// </summary>
    private ChallengeReport _battleReport;

    public override float ZPos
    {
        get
        {
            return 0f;
        }
    }

    protected override void Init()
    {
        base.Init();

        string name = BattleLogManager.Instance.DefenderName;

        this.targetName.text = name;
    }

    protected override bool EnableShowHideAnimation
    {
        get
        {
            return false;
        }
    }

    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);

        // The UID must be positive, so a defender whose alliance UID is zero or less never counts
        // as an ally. The player must also have a clan.
        if (LevelStageConfig.Pvp
            && BattleLogManager.Instance.DefenderAllianceUid > 0
            && Level.Instance.PlayerRole.ClanManager.HasClan()
            && BattleLogManager.Instance.DefenderAllianceUid == Level.Instance.PlayerRole.ClanManager.ClanId)
        {
            this.targetName.text += Localization.instance.Get("WE_R_ALLY");
        }

        this.winedFame.text = string.Format("{0}", BattleLogManager.Instance.Fame_atk_win);
        this.lostFame.text = string.Empty + BattleLogManager.Instance.Fame_atk_lose;

        this.winedBattleSoul.text = BattleLogManager.Instance.WinBattleSoul.ToString();
        this.lostBattleSoul.text = BattleLogManager.Instance.LoseBattleSoul.ToString();

        // Hides the container of the overall damage label. OnUpdate still writes the label's text
        // each frame.
        this.overallDamage.transform.parent.gameObject.SetActive(false);
        this.fameRoot.gameObject.SetActive(!RankManager.IsChallengeEnd);
    }

    public override void RefreshData(UnitManager.SelType selType, int selSubType, bool refreshDataFirst = false)
    {
        base.RefreshData(selType, selSubType, refreshDataFirst);
        this.targetGroupIcon.spriteName = BattleLogManager.Instance.DefenderGroup.ToString();
    }

    protected override void CaculateBattleResult()
    {
        // The report is recomputed only when the current scene is a SceneAttack; otherwise
        // _battleReport keeps its earlier value.
        var scene = Level.Instance.gameScene as SceneAttack;

        if (scene != null)
        {
            this._battleReport = scene.CaculateChallengeGameReport();
        }

        // Analytics events are logged only while no event is running. The PvP reward handling
        // further down runs either way.
        if (!EventManage.Instance.GetEventRun)
        {
            //队伍部署情况
            Dictionary<string, string> betSituation = new Dictionary<string, string>();
            // Without a deployed hero, the event records the placeholders "NULL" and level "0".
            if (Level.Instance.PlayerRole.Troops.dropedHero != null)
            {
                betSituation["Type"] = Level.Instance.PlayerRole.Troops.dropedHero.HeroName.ToString();
                betSituation["Lv"] = Level.Instance.PlayerRole.Troops.dropedHero.HeroLevel.ToString();
            }
            else
            {
                betSituation["Type"] = "NULL";
                betSituation["Lv"] = "0";
            }
            betSituation["Skill1"] = Level.Instance.PlayerRole.Troops.GetUsedSkillNum(UnitManager.DropSkillType.first).ToString();
            betSituation["Skill2"] = Level.Instance.PlayerRole.Troops.GetUsedSkillNum(UnitManager.DropSkillType.second).ToString();
            var eqInfo = Level.Instance.PlayerRole.Troops.GetEquipmentInfo();
            if (eqInfo != null)
            {
                betSituation["Item"] = ((EquipName)eqInfo.EquipName).ToString();
            }
            else
            {
                betSituation["Item"] = "NULL";
            }
            // PvE deploy events carry an extra Stage key. PvP deploy events do not.
            if (LevelStageConfig.Pvp)
            {
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_HERO_DEPLOY, betSituation);
            }
            else
            {
                betSituation["Stage"] = LevelStageConfig.AttackMapID.ToString();
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_HERO_DEPLOY, betSituation);
            }

            //战斗结果
            if (LevelStageConfig.Pvp)
            {
                Dictionary<string, string> betResult = new Dictionary<string, string>();
                betResult["Win"] = _battleReport.bVictory.ToString();
                betResult["AttackerBaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                betResult["DefenderBaseLv"] = Level.Instance.DefendRole.BuildingMain.BuildingLevel.ToString();
                // A win reports Fame_atk_win. A loss reports the loss as a negative number:
                // Fame_atk_lose 12 gives "-12", while -5 stays "-5" and 0 stays "0".
                betResult["FameChange"] = (_battleReport.bVictory ? _battleReport.Fame_atk_win : (_battleReport.Fame_atk_lose > 0 ? -_battleReport.Fame_atk_lose : _battleReport.Fame_atk_lose)).ToString();
                betResult["BaseDown"] = Level.Instance.DefendRole.BuildingMain.IsDestroyed().ToString();
                betResult["Percentage"] = (_battleReport.damageExtent / 10 + (_battleReport.damageExtent % 10 > 0 ? 1 : 0)).ToString();
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_RESULT, betResult);
            }
            else
            {

                if (_battleReport.bVictory)
                {
                    Dictionary<string, string> betResult = new Dictionary<string, string>();
                    betResult["Stage"] = LevelStageConfig.AttackMapID.ToString();
                    betResult["BaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                    betResult["Level"] = Level.Instance.AttackRole.PlayerLevel.ToString();
                    NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_CLEAR_STAGE, betResult);
                }
                else
                {
                    Dictionary<string, string> betResult = new Dictionary<string, string>();
                    betResult["Stage"] = LevelStageConfig.AttackMapID.ToString();
                    betResult["BaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                    NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_FAIL_STAGE, betResult);
                }

            }

            // This event is sent only in PvP and only when the report lists at least one dropped
            // troop entry.
            if (LevelStageConfig.Pvp
            && _battleReport.dropedTroopInfo.Count > 0)
            {
                Dictionary<string, string> betResult = new Dictionary<string, string>();

                var allSettingsList = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.AllTroopSettingsPropertyList;

                // Total troops deployed across all entries. This is the denominator for each
                // type's share.
                int deployCount = 0;
                foreach (var item in _battleReport.dropedTroopInfo)
                {
                    deployCount += item.number;
                }

                // Every troop type except Worker gets a key, which defaults to "0" when none of
                // that type were deployed.
                for (int i = 0; i < allSettingsList.Count; i++)
                {
                    if (allSettingsList[i].TroopName == AutoGenerate.Type.TroopName.Worker)
                        continue;

                    betResult[allSettingsList[i].TroopName.ToString()] = "0";

                    foreach (var item in _battleReport.dropedTroopInfo)
                    {
                        // The division runs only for entries with a positive count, so deployCount
                        // is nonzero there as long as counts are non-negative. If several entries
                        // share a type, the last one's value wins.
                        if (item.type == (int)allSettingsList[i].TroopName && item.number > 0)
                        {
                            int percent = item.number * 100 / deployCount;
                            // Turns the percentage into tenths rounded up. For example, 3 of 7
                            // troops gives 300/7 = 42, then 4 + 1 = "5"; 5 of 10 gives 50, then
                            // "5". The result ranges from 0 to 10.
                            betResult[allSettingsList[i].TroopName.ToString()] = (percent / 10 + (percent % 10 > 0 ? 1 : 0)).ToString();
                        }
                    }
                }
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_UNIT_TYPE, betResult);
            }
        }

        if (LevelStageConfig.Pvp)
        {
            Level.Instance.AttackRole.InvetoryManager.RegisterListener();
            Level.Instance.AttackRole.ItemBagManager.RegisterListener();

            // Bonus rates come from GetTotalEffectRate(1.0f) and fall back to 0 when the buff is
            // absent. They are stored on the report before SendReportBattle, so the sent report
            // carries them.
            GameBuff buff = GameBuffManager.Instance.GetBuff(BufType.ChallengeGainSoulEnhance);
            if (buff != null)
            {
                this._battleReport.soulBonus = buff.GetTotalEffectRate(1.0f);
            }
            else
                this._battleReport.soulBonus = 0;

            buff = GameBuffManager.Instance.GetBuff(BufType.GainFameEnhance);
            if (buff != null)
            {
                this._battleReport.fameBonus = buff.GetTotalEffectRate(1.0f);
            }
            else
                this._battleReport.fameBonus = 0;

            BattleLogManager.Instance.SendReportBattle(this._battleReport, this.OnSendReportDel);

            if (this._battleReport.bVictory)
            {
                // Fame credited to quests is BattleLogManager's Fame_atk_win plus the report's
                // Fame_atk_win scaled by fameBonus. For example, 20 and 20 with a bonus of 0.5
                // gives 20 + 10 = 30.
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GetFame, BattleLogManager.Instance.Fame_atk_win + _battleReport.Fame_atk_win * _battleReport.fameBonus));
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.WinChallenge));
            }
            else
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.LoseChallenge));

            if (this._battleReport.dropedHeroInfo != null)
            {
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.HeroBattle, this._battleReport.dropedHeroInfo.type));
            }

            // Soul credited is soul × (1 + soulBonus). For example, 100 soul with a 0.2 bonus
            // gives 120.
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GetSoul, _battleReport.soul + _battleReport.soul * _battleReport.soulBonus));
        }
    }

    public override void CancelBattle()
    {
        // Runs the base cancellation first, then cancels the challenge in BattleLogManager, and
        // then returns to the home scene.
        base.CancelBattle();

        BattleLogManager.Instance.CancelChallengeBattle();

        Level.OnBackHome(false);
    }

    protected override void ShowBattleReport()
    {
        // Guards against showing the report twice. Once the state has reached ShowReport, later
        // calls do nothing.
        if (this._state >= StateType.ShowReport)
            return;

        base.ShowBattleReport();

        // The view receives whatever CaculateBattleResult last stored in _battleReport.
        ViewBattleEndReportChallenge view = UIManager.Instance.GetViewByType(typeof(ViewBattleEndReportChallenge)) as ViewBattleEndReportChallenge;

        if (view != null)
        {
            view.OpenView(this._battleReport);
        }
    }

    protected override void OnUpdate()
    {
        // Nothing is refreshed until the player's troops exist.
        if (Level.Instance.PlayerRole.Troops == null)
            return;

        float overallDamageRate = Level.Instance.DefendRole.BuildingTotalDamagePercent();

        // The label shows the floored percentage, so a rate of 0.537 displays "53%". The slider
        // takes the raw rate.
        this.overallDamage.text = Mathf.FloorToInt(overallDamageRate * 100) + "%";
        this.damageProgress.sliderValue = overallDamageRate;

        int star = 0;

        if (overallDamageRate >= 0.5f)
            ++star;

        if (Level.Instance.DefendRole.BuildingMain != null
            && Level.Instance.DefendRole.BuildingMain.IsDestroyed())
            ++star;

        if (overallDamageRate >= 1)
            star = 3;

        #region 技能状态
        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            var hero = Level.Instance.PlayerRole.Troops.dropedHero;
            var skillInfos = Level.Instance.PlayerRole.Troops.GetSkillInfos();

            if (skillInfos != null)
            {

                for (int i = 0; i < skillInfos.Length; i++)
                {
                    // The cooldown fraction is the remaining time divided by the total. A total of
                    // zero leaves the fraction at 0, i.e. ready.
                    float restTime = hero.GetBattleSkillCollDownRestTime((HeroSkill)skillInfos[i].heroSkillType);
                    long totalTime = hero.GetBattleSkillCollDownTotalTime((HeroSkill)skillInfos[i].heroSkillType);

                    float percent = 0;

                    if (totalTime > 0)
                    {
                        percent = restTime / totalTime;
                    }

                    dropHeroSkillList.UpdateCdProgress(i, percent);

                    // A skill with no uses left has its button disabled, whatever its cooldown.
                    if (skillInfos[i].skillAvailableCount <= 0)
                    {
                        dropHeroSkillList.SetBtnEnableSpecific(i, false);
                        continue;
                    }
                }
            }
        }
        #endregion

        // Outside PvP, curTime stays 0 and no countdown text is written. The timed transitions
        // below also check Pvp.
        long curTime = 0;
        if (LevelStageConfig.Pvp)
        {
            curTime = TimerManager.GetSecondFromTodayDateTime();
            // The remaining seconds are clamped at zero, so the label never shows a negative time
            // after the deadline.
            this.labelTime.text = TimerManager.SecondFormatToString(Math.Max(0, (int)(_endTime - curTime)), 2, false);
        }

        // While an event runs, the timer label is cleared and curTime is reset to 0. With a
        // positive _endTime, the PvP deadline checks below then do not trigger.
        if (EventManage.Instance.GetEventRun)
        {
            labelTime.text = string.Empty;
            curTime = 0;
        }

        switch (this._state)
        {
            case StateType.WaitStart:
                break;
            case StateType.ViewTarget:
                {
                    // When the target-viewing period ends, the battle starts with a new deadline
                    // of now plus AttackLastTime seconds.
                    if (LevelStageConfig.Pvp && curTime >= this._endTime)
                    {
                        this.StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
                    }
                    break;
                }
            case StateType.StartBattle:
            case StateType.StartVictory:
                {
                    // When the battle deadline passes, the game ends. Returning here skips the
                    // skill-timer and hero-HP refresh for this frame.
                    if ((LevelStageConfig.Pvp && curTime >= _endTime))
                    {
                        this.OnGameEnd(1);
                        return;
                    }
                    break;
                }
        }

        RefreshSkillTimer();

        //英雄状态
        HeroBase dropedHero = Level.Instance.PlayerRole.Troops.dropedHero;

        if (dropedHero != null && this.heroHpBar != null)
        {
            this.heroHpBar.sliderValue = dropedHero.HP / dropedHero.CurrentMaxHP;
            // Below a quarter of max HP the bar's tween is switched on. Otherwise the tween is
            // reset to white and switched off. Both branches use the same sprite name.
            if (this.heroHpBar.sliderValue < 0.25f)
            {
                this._heroHpBarTweener.enabled = true;
                this.heroHpSprite.spriteName = "HpColor";
            }
            else
            {
                this._heroHpBarTweener.color = Color.white;
                this._heroHpBarTweener.enabled = false;
                heroHpSprite.spriteName = "HpColor";
            }
        }
    }

    public override void StartBattle(long endTime)
    {
        // The drop rate is refreshed after the base StartBattle has applied the new deadline.
        base.StartBattle(endTime);
        this.RefreshDropRate();
    }

    /// <summary>
    /// Every case is empty, so each state change goes straight to the base GotoState.
    /// </summary>
    protected override void GotoState(StateType st)
    {
        switch (st)
        {
            case StateType.WaitStart:
                break;
            case StateType.ViewTarget:
                break;
            case StateType.StartBattle:
                break;
            case StateType.StartVictory:
                break;
        }

        base.GotoState(st);
    }

    protected override void RegiestTipEvent()
    {
        // The EventButton is reused if one is already attached and added only when missing, so
        // repeated registration does not stack components.
        EventButton evtBtn = this.dropHero.GetComponent<EventButton>();
        if (evtBtn == null)
        {
            evtBtn = this.dropHero.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(TipButtonType.BtnHeroAtk);

        evtBtn = this.btnBackHome.GetComponent<EventButton>();
        if (evtBtn == null)
        {
            evtBtn = this.btnBackHome.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(TipButtonType.BtnEndBattle);
        // While an event runs, the back-home button is hidden, so the player cannot leave
        // mid-event.
        if (EventManage.Instance.GetEventRun)
        {
            btnBackHome.gameObject.SetActive(false);
        }
    }
}
