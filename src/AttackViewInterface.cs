/*
 * Drives the attack screen during a battle. It shows the target's name and level, the attacker's
 * gold and mana bars, the defender's lootable amounts, the damage percentage and stars, the hero's
 * skill cooldowns and a countdown, and it animates each figure when it changes between frames.
 * Init and RefreshData fill the labels and take a snapshot of the resource values, and OnUpdate
 * compares the live values with that snapshot every frame and moves the PvP state on when its
 * timer runs out. At battle end, CaculateBattleResult builds the report, logs events, grants hero
 * experience and sends the result by the PvP or the stage path. Items dropped in battle are queued
 * by AddBattleDrop and played one at a time by a small state machine that slides in a bag icon and
 * pulses it once per item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("UI/Views/AttackViewInterface")]
public class AttackViewInterface : AttackViewInterfaceBase
{
    /// <summary>
    /// Phases of the dropped-item animation. A queued item is started only from Stopped, and each
    /// finished bag pulse sets the state back to Stopped so the next item can start.
    /// </summary>
    enum BattleDropAnimationState
    {
        Stopped,
        BagMoveIn,
        BagKeepAndScale,
        BagMoveOut,
    }

    public UILabel targetName = null;
    public UILabel targetLv = null;
    public ItemProgressBar myGoldProgress = null;
    public ItemProgressBar myManaProgress = null;
    public UILabel availableLootGold = null;
    public UILabel availableLootMana = null;
    public ItemButton btnNextPlayer = null;
    public UILabel labelSearchCost = null;
    public UISprite[] damageStars = null;
    public UISprite lootGoldIcon = null;
    public UISprite lootManaIcon = null;
    public UISprite goldIcon = null;
    public UISprite manaIcon = null;
    public Transform defenderInfo = null;

    //*************************droped item animation*******************************
    public TweenScale bagIconScaleTween = null;
    public TweenPosition bagIconPositionTween = null;
    public ParticleSystem putItemEff = null;
    public UILabel bagItemCount = null; 
    public UILabel lucky = null;

    /// <summary>
    /// Drop types waiting to be shown. AddBattleDrop fills it and PlayPutItem2Bag takes out one
    /// entry per bag pulse.
    /// </summary>
    private Queue<BattleDropedManager.DropedType> effDropQueue = new Queue<BattleDropedManager.DropedType>();
    /// <summary>
    /// Values seen on the previous update. OnUpdate animates a label from the old value to the new
    /// one only when the matching live figure differs, then stores the new value here.
    /// </summary>
    private int lastFrameMyGold = 0;
    private int lastFrameMyMana = 0;
    private int lastFrameLootGold = 0;
    private int lastFrameLootMana = 0;

    /// <summary>
    /// Built by CaculateBattleResult, then filled with bonus rates and handed to the end-of-battle
    /// report view.
    /// </summary>
    BattleReport _battleReport = null;

    /// <summary>
    /// Set when the deployed hero's in-battle experience carries it past at least one level during
    /// CaculateBattleResult.
    /// </summary>
    [HideInInspector]
    public bool HeroLevelUp = false;
    /// <summary>
    /// Hero level read after the battle experience is added but before any level-up runs, so it is
    /// the level the hero had going into the level-ups.
    /// </summary>
    [HideInInspector]
    public int HeroLevelBeforeAttack = 0;

    BattleDropAnimationState animationState = BattleDropAnimationState.Stopped;
    /// <summary>
    /// Number of items counted into the bag in this battle; its value is mirrored in bagItemCount.
    /// </summary>
    int currBagItemCount = 0;
    /// <summary>
    /// This view always reports a depth of zero.
    /// </summary>
    public override float ZPos
    {
        get
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Fills in the defender's name and level only for PvP and clears them for stage battles, then
    /// binds the next-player button to OnNextPlayer.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        if (LevelStageConfig.Pvp)
        {
            string name = BattleLogManager.Instance.DefenderName;
            targetName.text = name;
            if(targetLv)
                targetLv.text = BattleLogManager.Instance.DefenderLevel.ToString();
        }
        else {
            targetName.text = string.Empty;
            if (targetLv)
                targetLv.text = string.Empty;
        }
        btnNextPlayer.SetBtnCallback(0, OnNextPlayer);

        // Resets the drop animation so that a reused view starts with the bag hidden and an empty
        // queue. currBagItemCount and its label are both reset to zero.
        animationState = BattleDropAnimationState.Stopped;
        bagIconPositionTween.gameObject.SetActive(false);
        putItemEff.Stop();
        putItemEff.Clear();
        effDropQueue.Clear();
        currBagItemCount = 0;
        bagItemCount.text = "0";
    }

    protected override bool EnableShowHideAnimation { get { return false; } }

    /// <summary>
    /// Adjusts the name, the next-player button and the luck label each time the view is shown.
    /// </summary>
    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);
        // In PvP, when the defender's alliance id is positive and equals the player's own clan id,
        // a localized ally note is appended to the name that Init set.
        if (LevelStageConfig.Pvp && BattleLogManager.Instance.DefenderAllianceUid > 0 && Level.Instance.PlayerRole.ClanManager.HasClan() &&
            BattleLogManager.Instance.DefenderAllianceUid == Level.Instance.PlayerRole.ClanManager.ClanId) {
            targetName.text += Localization.instance.Get("WE_R_ALLY");
        }

        // Searching for another opponent applies only to ordinary PvP, so stage battles and
        // revenge battles (positive revenge id) hide the button.
        if (!LevelStageConfig.Pvp || BattleLogManager.Instance.RevengeBattleId > 0 ) {
            btnNextPlayer.gameObject.SetActive(false);
        }
        overallDamage.transform.parent.gameObject.SetActive(false);
        // Luck is shown as the integer inventory luck. When a luck buff is active, the buff's
        // extra value follows in NGUI colour markup; for example, luck 12 with a buff worth 3
        // reads "12 [66FF00]+3[-]".
        int luck = Convert.ToInt32(Level.Instance.PlayerRole.InvetoryManager.AddationLuck);
        GameBuff buff = GameBuffManager.Instance.GetBuff( AutoGenerate.Type.BufType.LuckyEnhance);
        if (buff == null)
        {
            lucky.text = luck + string.Empty;
        }
        else {
            lucky.text = luck + " [66FF00]+" + Convert.ToInt32(buff.GetTotalEffectValue(Level.Instance.PlayerRole.InvetoryManager.AddationLuck)).ToString("D") + "[-]";
        }
    }

    /// <summary>
    /// Asks BattleLogManager for a new opponent; the button index is ignored.
    /// </summary>
    void OnNextPlayer(int idx)
    {
        BattleLogManager.Instance.MatchPlayer();
    }

    public override void RefreshData(UnitManager.SelType selType, int selSubType, bool refreshDataFirst = false)
    {
        // After the base refresh, shows the cost of a new search in PvP when that label exists.
        base.RefreshData(selType, selSubType, refreshDataFirst);
        if (LevelStageConfig.Pvp && labelSearchCost) {
            labelSearchCost.text = BattleLogManager.GetMatchCost().ToString();
        }

        // Takes a snapshot of the current figures so that OnUpdate's first pass finds no change
        // and doesn't animate the starting values.
        lastFrameMyGold = Level.Instance.PlayerRole.ResourceManager.Gold;
        lastFrameMyMana = Level.Instance.PlayerRole.ResourceManager.Mana;
        lastFrameLootGold = Level.Instance.DefendRole.ResourceManager.AvailableLootGold;
        lastFrameLootMana = Level.Instance.DefendRole.ResourceManager.AvailableLootMana;



        availableLootGold.text = Level.Instance.DefendRole.ResourceManager.AvailableLootGold.ToString();
        availableLootMana.text = Level.Instance.DefendRole.ResourceManager.AvailableLootMana.ToString();

        // Each bar is filled with the current amount against its capacity.
        myGoldProgress.FillData(string.Empty,  null, Level.Instance.PlayerRole.ResourceManager.GoldCapacity, Level.Instance.PlayerRole.ResourceManager.Gold, ItemProgressBar.ProgressType.Money);
        myManaProgress.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.ManaCapacity, Level.Instance.PlayerRole.ResourceManager.Mana, ItemProgressBar.ProgressType.Money);

        // The defender info block is visible only in PvP.
        defenderInfo.gameObject.SetActive(LevelStageConfig.Pvp);
    }

    /// <summary>
    /// Produces the battle report, logs deployment and result events (except during events), grants
    /// hero experience, and then reports the battle over the PvP or the stage path.
    /// </summary>
    protected override void CaculateBattleResult()
    {
        // The report comes from the attack scene; all later steps read from it.
        SceneAttack scene = Level.Instance.gameScene as SceneAttack;
        if (scene != null)
        {
            _battleReport = scene.CaculateGameReport();
        }

        // added log

        if (!EventManage.Instance.GetEventRun)
        {
            // Records which hero was deployed, at what level, how often each of its two skills was
            // used, and its equipment, with "NULL" and "0" when nothing was deployed.
            Dictionary<string, string> heroDeploy = new Dictionary<string, string>();
            if (Level.Instance.PlayerRole.Troops.dropedHero != null)
            {
                heroDeploy["Type"] = (Level.Instance.PlayerRole.Troops.dropedHero.HeroName).ToString();
                heroDeploy["Lv"] = Level.Instance.PlayerRole.Troops.dropedHero.HeroLevel.ToString();
            }
            else
            {
                heroDeploy["Type"] = "NULL";
                heroDeploy["Lv"] = "0";
            }
            heroDeploy["Skill1"] = Level.Instance.PlayerRole.Troops.GetUsedSkillNum(0).ToString();
            heroDeploy["Skill2"] = Level.Instance.PlayerRole.Troops.GetUsedSkillNum(1).ToString();
            var equipment = Level.Instance.PlayerRole.Troops.GetEquipmentInfo();
            if (equipment != null)
            {
                heroDeploy["Item"] = ((AutoGenerate.Type.EquipName)equipment.EquipName).ToString();
            }
            else
            {
                heroDeploy["Item"] = "NULL";
            }
            if (LevelStageConfig.Pvp)
            {
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_HERO_DEPLOY, heroDeploy);
            }
            else
            {
                // Stage battles also record which map was attacked.
                heroDeploy["Stage"] = LevelStageConfig.AttackMapID.ToString();
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_HERO_DEPLOY, heroDeploy);
            }

            if (LevelStageConfig.Pvp)
            {
                Dictionary<string, string> pvpResult = new Dictionary<string, string>();
                pvpResult["Win"] = _battleReport.bVictory.ToString();
                pvpResult["AttackerBaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                pvpResult["DefenderBaseLv"] = Level.Instance.DefendRole.BuildingMain.BuildingLevel.ToString();
                pvpResult["Stars"] = _battleReport.starNum.ToString();
                pvpResult["BaseDown"] = Level.Instance.DefendRole.BuildingMain.IsDestroyed().ToString();
                // The damage percentage is grouped into tens, rounding up: 47 gives 4 + 1 = 5, 50
                // gives 5 and 0 gives 0.
                pvpResult["Percentage"] = (_battleReport.damageExtent / 10 + (_battleReport.damageExtent % 10 > 0 ? 1 : 0)).ToString();
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_RESULT, pvpResult);
            }
            else
            {
                // Stage victories log stars and player level; defeats log only the stage and base
                // level.
                if (_battleReport.bVictory)
                {
                    Dictionary<string, string> stageResult = new Dictionary<string, string>();
                    stageResult["Stage"] = LevelStageConfig.AttackMapID.ToString();
                    stageResult["BaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                    stageResult["Level"] = Level.Instance.AttackRole.PlayerLevel.ToString();
                    stageResult["Stars"] = _battleReport.starNum.ToString();
                    NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_CLEAR_STAGE, stageResult);
                }
                else
                {
                    Dictionary<string, string> stageResult = new Dictionary<string, string>();
                    stageResult["Stage"] = LevelStageConfig.AttackMapID.ToString();
                    stageResult["BaseLv"] = Level.Instance.AttackRole.BuildingMain.BuildingLevel.ToString();
                    NativeBridges.LogEventWithParam(UserLogEventDefine.PVE_FAIL_STAGE, stageResult);
                }
            }
            // A per-troop-type share of the troops deployed, logged only for PvP battles where
            // troops were dropped, so total is above zero before any division.
            if (LevelStageConfig.Pvp && _battleReport.dropedTroopInfo.Count > 0)
            {
                Dictionary<string, string> troopType = new Dictionary<string, string>();
                var samlpesProperty = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.AllTroopSettingsPropertyList;
                // Total number of troops deployed, summed over every drop entry.
                var total = 0;
                foreach (var info in _battleReport.dropedTroopInfo)
                {
                    total = total + info.number;
                }
                for (int i = 0; i < samlpesProperty.Count; i++)
                {
                    // Workers are left out; every other configured troop type gets an entry, which
                    // stays "0" when none of that type was deployed.
                    if (samlpesProperty[i].TroopName == AutoGenerate.Type.TroopName.Worker)
                        continue;

                    troopType[samlpesProperty[i].TroopName.ToString()] = "0";
                    foreach (var info in _battleReport.dropedTroopInfo)
                    {
                        if (info.type == (Int32)(samlpesProperty[i].TroopName) && info.number > 0)
                        {
                            // Share of all deployed troops in percent, truncated, then grouped
                            // into tens with rounding up as for Percentage: 15 of 40 troops gives
                            // 1500 / 40 = 37, which is reported as 3 + 1 = 4.
                            var per = info.number * 100 / total;
                            troopType[samlpesProperty[i].TroopName.ToString()] = (per / 10 + (per % 10 > 0 ? 1 : 0)).ToString();
                        }
                    }
                }
                NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_UNIT_TYPE, troopType);
            }
        }

        // The hero experience bonus starts at zero and is set only in PvP when a hero was dropped,
        // so in stage battles the experience added below is zero.
        _battleReport.HeroExpBonus = 0f;
        if (LevelStageConfig.Pvp && _battleReport.dropedHeroInfo != null) {
            _battleReport.HeroExpBonus =  AttackViewInterfaceBase.GetHeroExpAddictionRate((AutoGenerate.Type.HeroName)_battleReport.dropedHeroInfo.type);
        }

        if (Level.Instance.PlayerRole.Troops.dropedHero != null) {
            // Adds floor(bonus × heroGetExp); for example, a bonus of 0.5 on 45 experience adds
            // 22.
            Level.Instance.PlayerRole.Troops.dropedHero.GainInTroopExp(Mathf.FloorToInt( _battleReport.HeroExpBonus * _battleReport.heroGetExp));
            HeroLevelBeforeAttack = Level.Instance.PlayerRole.Troops.dropedHero.HeroLevel;
            // Keeps levelling while CanLevelUpByInTroopExp holds, so one battle can raise the hero
            // by several levels.
            while (Level.Instance.PlayerRole.Troops.dropedHero.CanLevelUpByInTroopExp()) {

                Level.Instance.PlayerRole.Troops.dropedHero.LevelUp(false);
                HeroLevelUp = true;
            }

        }

        if (LevelStageConfig.Pvp)
        {

            // In PvP, the inventory and item-bag listeners are registered before the report is
            // sent.
            Level.Instance.AttackRole.InvetoryManager.RegisterListener();
            Level.Instance.AttackRole.ItemBagManager.RegisterListener();
            // An active loot buff puts its rate on the report for both gold and mana; without a
            // buff both rates are zero.
            GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.LootAmountEnhance);
            if (buff != null)
            {
                _battleReport.LootGoldBonus = buff.GetTotalEffectRate() ;
                _battleReport.LootEnergyBonus = buff.GetTotalEffectRate();
            }
            else
            {
                _battleReport.LootGoldBonus = 0;
                _battleReport.LootEnergyBonus =0 ;
            }
            // The report goes to BattleLogManager with OnSendReportDel as its callback. The quest
            // messages that follow count the loot with the bonus included; for example, 1000 gold
            // at rate 0.2 counts as 1200.
            BattleLogManager.Instance.SendReportBattle(_battleReport, OnSendReportDel);
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.LootGold, _battleReport.gold + _battleReport.gold*_battleReport.LootGoldBonus ));
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.LootMana, _battleReport.energy + _battleReport.energy * _battleReport.LootEnergyBonus));
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.PVPWin, _battleReport.starNum));
            if (_battleReport.dropedHeroInfo != null)
            {
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.HeroBattle, _battleReport.dropedHeroInfo.type));
            }
        }
        else
        {
            // Stage path: copies the dropped troops and hero into message types. The troop array
            // stays null when no troops were dropped.
            Message.DropedTroopInfoMacro[] resultDropTroops = null;
            if (_battleReport.dropedTroopInfo.Count > 0)
            {
                resultDropTroops = new Message.DropedTroopInfoMacro[_battleReport.dropedTroopInfo.Count];
                for (int i = 0; i < resultDropTroops.Length; ++i)
                {
                    resultDropTroops[i] = new Message.DropedTroopInfoMacro(_battleReport.dropedTroopInfo[i].type, _battleReport.dropedTroopInfo[i].number, _battleReport.dropedTroopInfo[i].lv);
                }
            }

            Message.DropedHeroInfoMacro resultHero = null;
            if (_battleReport.dropedHeroInfo != null)
            {
                // The hero message is stamped with the current second of the day from
                // TimerManager.
                resultHero = new Message.DropedHeroInfoMacro(_battleReport.dropedHeroInfo.type, _battleReport.dropedHeroInfo.lv, _battleReport.dropedHeroInfo.exp, _battleReport.dropedHeroInfo.life, _battleReport.dropedHeroInfo.skillInfos, TimerManager.GetSecondFromTodayDateTime(), _battleReport.dropedHeroInfo.slotInfos);
            }
            // No battle message is sent to the server while an event is running.
            if (!EventManage.Instance.GetEventRun)
            {
                Message.CgConsoleGameBattle gameBattleMessage = new Message.CgConsoleGameBattle(MapDataCollection.PlayerId, _battleReport.bVictory, _battleReport.damageExtent, resultDropTroops, resultHero, _battleReport.gold, _battleReport.energy);
                NetMessageCenter.Instance.SendMessageImmediately(gameBattleMessage);
            }
            // A stage victory adds 2 player experience when damage is exactly 100 and 1 otherwise;
            // a defeat adds none.
            if (_battleReport.bVictory)
            {
                if (_battleReport.damageExtent == 100)
                {
                    Level.Instance.PlayerRole.PlayerExp += 2;
                }
                else
                {
                    ++Level.Instance.PlayerRole.PlayerExp;
                }
            }
            // Stage battles continue right away with result code 1 and don't wait for a server
            // reply.
            OnSendReportDel(1);
        }
    }

    protected override void ShowBattleReport()
    {
        // Returns if the state has already reached ShowReport or beyond, so the report view opens
        // only once.
        if (_state >= StateType.ShowReport)
            return;

        base.ShowBattleReport();
        // The end-of-battle view receives the report built in CaculateBattleResult.
        ViewBattleEndReport tipsReport = UIManager.Instance.GetViewByType(typeof(ViewBattleEndReport)) as ViewBattleEndReport;
        if (tipsReport != null)
            tipsReport.OpenView(_battleReport);
    }
    public override void CancelBattle()
    {
        // Cancels in order: base state, then the battle log, then a return home.
        base.CancelBattle();
        BattleLogManager.Instance.CancelBattle();
        Level.OnBackHome(false);
    }
    protected override void OnUpdate()
    {
        // Does nothing until the player's troops exist; every block below reads them or the roles'
        // resources.
        if (Level.Instance.PlayerRole.Troops == null) return;

        // When the lootable gold changes, the label counts from the old value to the new one (the
        // LableNumAnim component is added on first use) and the icon's scale tween restarts; the
        // new value is then stored. The other three resources below follow the same pattern.
        if (lastFrameLootGold != Level.Instance.DefendRole.ResourceManager.AvailableLootGold)
        {
            LableNumAnim numAnim = availableLootGold.gameObject.GetComponent<LableNumAnim>();
            if (numAnim == null)
                numAnim = availableLootGold.gameObject.AddComponent<LableNumAnim>();
            numAnim.SetAnimation(lastFrameLootGold, Level.Instance.DefendRole.ResourceManager.AvailableLootGold, 30);

            TweenScale tweener = lootGoldIcon.GetComponent<TweenScale>();
            tweener.Reset();
            tweener.Play(true);

            lastFrameLootGold = Level.Instance.DefendRole.ResourceManager.AvailableLootGold;
        }

        if (lastFrameLootMana != Level.Instance.DefendRole.ResourceManager.AvailableLootMana)
        {
            LableNumAnim numAnim = availableLootMana.gameObject.GetComponent<LableNumAnim>();
            if (numAnim == null)
                numAnim = availableLootMana.gameObject.AddComponent<LableNumAnim>();
            numAnim.SetAnimation(lastFrameLootMana, Level.Instance.DefendRole.ResourceManager.AvailableLootMana, 30);

            TweenScale tweener = lootManaIcon.GetComponent<TweenScale>();
            tweener.Reset();
            tweener.Play(true);

            lastFrameLootMana = Level.Instance.DefendRole.ResourceManager.AvailableLootMana;
        }

        if (lastFrameMyGold != Level.Instance.PlayerRole.ResourceManager.Gold)
        {
            // The player's own resources also refill their progress bar before the bar's
            // description label is animated.
            myGoldProgress.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.GoldCapacity, Level.Instance.PlayerRole.ResourceManager.Gold, ItemProgressBar.ProgressType.Money);

            LableNumAnim numAnim = myGoldProgress.description.gameObject.GetComponent<LableNumAnim>();
            if (numAnim == null)
                numAnim = myGoldProgress.description.gameObject.AddComponent<LableNumAnim>();
            numAnim.SetAnimation(lastFrameMyGold, Level.Instance.PlayerRole.ResourceManager.Gold, 30);

            TweenScale tweener = goldIcon.GetComponent<TweenScale>();
            tweener.Reset();
            tweener.Play(true);

            lastFrameMyGold = Level.Instance.PlayerRole.ResourceManager.Gold;
        }
        if (lastFrameMyMana != Level.Instance.PlayerRole.ResourceManager.Mana)
        {
            myManaProgress.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.ManaCapacity, Level.Instance.PlayerRole.ResourceManager.Mana, ItemProgressBar.ProgressType.Money);

            LableNumAnim numAnim = myManaProgress.description.gameObject.GetComponent<LableNumAnim>();
            if (numAnim == null)
                numAnim = myManaProgress.description.gameObject.AddComponent<LableNumAnim>();
            numAnim.SetAnimation(lastFrameMyMana, Level.Instance.PlayerRole.ResourceManager.Mana, 30);

            TweenScale tweener = manaIcon.GetComponent<TweenScale>();
            tweener.Reset();
            tweener.Play(true);

            lastFrameMyMana = Level.Instance.PlayerRole.ResourceManager.Mana;
        }

        // Overall damage as a fraction from 0 to 1, shown as a floored percentage; for example,
        // 0.678 shows "67%".
        float overallPercent = Level.Instance.DefendRole.BuildingTotalDamagePercent();
        overallDamage.text = Mathf.FloorToInt(overallPercent * 100) + "%";
        damageProgress.sliderValue = overallPercent;

        // One star for at least 50% damage and one for a destroyed main building; full destruction
        // sets three. So 0.6 with the main building down gives 2, 0.4 with it down gives 1, and
        // 1.0 gives 3 either way.
        int starNum = 0;
        if (overallPercent >= 0.5f) ++starNum;
        if (Level.Instance.DefendRole.BuildingMain != null && Level.Instance.DefendRole.BuildingMain.IsDestroyed()) ++starNum;
        if (overallPercent >= 1.0f) starNum = 3;

        // Earned stars use the lit sprite and the rest use the dark one. Because up to three are
        // lit, damageStars needs at least three entries.
        for (int i = 0; i < starNum; ++i)
        {
            damageStars[i].spriteName = "Star2";
        }
        for (int i = starNum; i < damageStars.Length; ++i)
        {
            damageStars[i].spriteName = "Star2Black";
        }

        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            HeroBase hero = Level.Instance.PlayerRole.Troops.dropedHero;
            SkillInfo[] skillInfos = Level.Instance.PlayerRole.Troops.GetSkillInfos();
            if (skillInfos != null)
            {
                for (int i = 0; i < skillInfos.Length; ++i)
                {
                    float restTime = hero.GetBattleSkillCollDownRestTime((AutoGenerate.Type.HeroSkill)(skillInfos[i].heroSkillType));
                    long totalTime = hero.GetBattleSkillCollDownTotalTime((AutoGenerate.Type.HeroSkill)(skillInfos[i].heroSkillType));

                    // Fraction of the cooldown still remaining. A total of zero leaves the rate at
                    // 0 instead of dividing by zero; 3 seconds left of 10 gives 0.3.
                    float rate = 0;
                    if (totalTime > 0)
                    {
                        rate = restTime / totalTime;
                    }
                    dropHeroSkillList.UpdateCdProgress(i, rate);

                    // A skill with no uses left has its button disabled; nothing in this method
                    // enables it again.
                    if (skillInfos[i].skillAvailableCount <= 0)
                    {
                        dropHeroSkillList.SetBtnEnableSpecific(i, false);
                    }
                }
            }
        }

        // secondNow stays zero outside PvP and is set back to zero while an event runs, which also
        // blanks the timer label. The timeout checks below compare it with _endTime.
        long secondNow = 0;
        if (LevelStageConfig.Pvp)
        {
            secondNow = TimerManager.GetSecondFromTodayDateTime();
            // Shows the time remaining, clamped so it never goes below zero.
            labelTime.text = TimerManager.SecondFormatToString(Math.Max(0, (int)(_endTime - secondNow)), 2, false);
        }
        if (EventManage.Instance.GetEventRun)
        {
            labelTime.text = String.Empty;            
            secondNow = 0;
        }
        switch (_state)
        {
            case StateType.WaitStart:
                break;
            case StateType.ViewTarget:
                // When the PvP viewing countdown ends, the battle starts with a new end time of
                // now plus the attack duration.
                if (LevelStageConfig.Pvp && secondNow >= _endTime)
                {
                    StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
                }
                break;
            case StateType.StartBattle:
            case StateType.StartVictory:
                // When the PvP battle timer runs out, the game ends with code 1 and the rest of
                // this frame is skipped.
                if (LevelStageConfig.Pvp && secondNow >= _endTime)
                {      
                    OnGameEnd(1);
                    return;
                }
                break;
        }       
        RefreshSkillTimer();
        HeroBase hero2 = Level.Instance.PlayerRole.Troops.dropedHero;
        if (hero2 != null && heroHpBar != null)
        {
            // The HP bar is the hero's HP over its current maximum. Below a quarter, the bar's
            // colour tweener is enabled; otherwise the colour is reset to white and the tweener is
            // disabled.
            heroHpBar.sliderValue = hero2.HP / hero2.CurrentMaxHP;

            if (heroHpBar.sliderValue < 0.25f)
            {
                heroHpSprite.spriteName = "HpColor";
                _heroHpBarTweener.enabled = true;
            }
            else
            {
                _heroHpBarTweener.color = Color.white;
                heroHpSprite.spriteName = "HpColor";

                _heroHpBarTweener.enabled = false;
            }

        }
    }

    public override void StartBattle(long endTime)
    {
        // The drop rate is refreshed only after the base has started the battle with the new end
        // time.
        base.StartBattle(endTime);

        RefreshDropRate();
    }
    protected override void GotoState(StateType st)
    {

        // The next-player button is shown only while viewing the target; the base transition runs
        // after the button is set.
        switch (st)
        {
            case StateType.WaitStart:
                btnNextPlayer.gameObject.SetActive(false);
                break;
            case StateType.ViewTarget:
                btnNextPlayer.gameObject.SetActive(true);
                break;
            case StateType.StartBattle:
                btnNextPlayer.gameObject.SetActive(false);
                break;
            case StateType.StartVictory:
                break;
        }
        base.GotoState(st);
    }

    protected override void RegiestTipEvent()
    {
        // Gives the hero button and the back-home button an EventButton if they lack one and
        // registers each with its tip type. The back-home button is hidden while an event runs.
        EventButton evtBtn = dropHero.GetComponent<EventButton>();
        if (evtBtn == null)
        {
           evtBtn = dropHero.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnHeroAtk);

        evtBtn = btnBackHome.GetComponent<EventButton>();
        if (evtBtn == null)
        {
            evtBtn = btnBackHome.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnEndBattle);

        if (EventManage.Instance.GetEventRun)
        {
            btnBackHome.gameObject.SetActive(false);          
        }
    }

    public void AddBattleDrop( BattleDropedManager.DropedType dropType)
    {
        // Queues the drop and tries to start it. If an item is already animating, this one waits
        // until that pulse finishes.
        effDropQueue.Enqueue(dropType);   
        CheckStartNewEffect();
    }

    private void  CheckStartNewEffect()
    {
        // Starts only from Stopped with items waiting. If the bag is hidden, it is shown and slid
        // over 0.8 seconds from x 100 to x -60 at y -200 with a bounce, and the move-in step runs
        // when the slide finishes. If the bag is already visible, the slide is skipped.
        if (animationState == BattleDropAnimationState.Stopped && effDropQueue.Count > 0)
        {
            animationState = BattleDropAnimationState.BagMoveIn;

            // Disables the scale pulse so it doesn't run while the bag slides in.
            bagIconScaleTween.enabled = false;
            if (!bagIconScaleTween.gameObject.activeSelf)
            {
                bagIconScaleTween.gameObject.SetActive(true);
                bagIconPositionTween = UITweener.Begin<TweenPosition>(bagIconScaleTween.gameObject, 0.8f);
                bagIconPositionTween.from = new Vector3(100, -200, 0);
                bagIconPositionTween.to = new Vector3(-60, -200, 0);
                bagIconPositionTween.style = UITweener.Style.Once;
                bagIconPositionTween.method = UITweener.Method.BounceIn;
                bagIconPositionTween.onFinished = OnBagIconMoveInFinished;

            }
            else
            {
                OnBagIconMoveInFinished(null);
            }

        }

    }

    void OnBagIconMoveInFinished(UITweener tween)
    {
        // The bag is in place; holds it there and puts the next item in.
        animationState = BattleDropAnimationState.BagKeepAndScale;
        //播放put item 特效
        PlayPutItem2Bag();
        
    }
            
    /// <summary>
    /// Raises the bag count by one, then takes the next queued type, sets the particle texture from
    /// the path stored for that type's index, and plays the particles. It then stops the slide and
    /// restarts the scale pulse, whose finish sets Stopped and checks the queue again, so queued
    /// items play one per pulse.
    /// </summary>
    void PlayPutItem2Bag()
    {
        { currBagItemCount++;
            bagItemCount.text = currBagItemCount.ToString();
        }
        if (effDropQueue.Count > 0)
        {
            var type = effDropQueue.Dequeue();
            putItemEff.Clear(true);
            putItemEff.renderer.sharedMaterial.SetTexture("_MainTex", Resources.Load(BattleDropedManager.DropItemProperty.DropedTypeTexture[(int)type]) as Texture);
            putItemEff.Play(true);

            bagIconPositionTween.enabled = false;
            bagIconScaleTween.Reset();
            bagIconScaleTween.Play(true);
            bagIconScaleTween.onFinished = OnPutItem2BagFinished;
        }

    }

    void OnPutItem2BagFinished(UITweener tween)
    {
        // Frees the animation and immediately starts the next queued item, if there is one.
        animationState = BattleDropAnimationState.Stopped;
        CheckStartNewEffect();
    }
}
