/*
 * Shows the end-of-battle result screen for attack battles, then routes the player onward.
 * OpenView stores the BattleReport and switches the audio. RefreshView fills the labels and starts
 * a chain of count-up animations: base gold, energy and hero experience, then, in PvP only, the
 * star bonus and the loot bonuses, each stage started from the previous stage's finish callback.
 * Star icons animate one after another alongside that chain, and CheckAllAnimationFinish
 * re-enables the continue button. Pressing continue first shows any pending hero level-up, then
 * waits for equipment requested during RefreshView, opens the drop list, or returns home.
 */
using UnityEngine;
using System.Collections;
using System;
using AutoGenerate.Type;
using System.Collections.Generic;
using AutoGenerate.Data;

[AddComponentMenu("UI/Views/ViewBattleEndReport")]
class ViewBattleEndReport : ViewBattleEndReportBase
{
    /// <summary>
    /// Star icons indexed by star position; PlayStarEffect plays the TweenScale on entry
    /// StarAnimationFinish + 1, so the array needs at least as many entries as the report can have
    /// stars.
    /// </summary>
    public UISprite[] iconDamageExtents;

    public UILabel damageExtent;
    public UILabel gold;
    public UILabel energy;
    public UILabel heroExp;
    public UILabel BonusEnergy;
    public UILabel BonusGold;
	public UILabel BonusExp;
    public GameObject BonusStarRoot;
    public GameObject BonusOtherRoot;
    public UILabel StarBonusEnergy;
    public UILabel StarBonusGold;
    public UISprite StarBonusStar1;
    public UISprite StarBonusStar2;
    public UISprite StarBonusStar3;

    public ParticleSystem effectWin2;
    public ParticleSystem effectWin3;
    public ParticleSystem effectLose;

    /// <summary>
    /// Particle effects paired index for index with iconDamageExtents; RefreshView hides all of
    /// them and each is switched on as its star animates.
    /// </summary>
    public ParticleSystem[] StarEffects;

    /// <summary>
    /// Report passed to OpenView; RefreshView and every animation stage read it, so it has to be
    /// set before RefreshView runs.
    /// </summary>
    BattleReport _battleReport;

    /// <summary>
    /// Phase of the result animation; RefreshView sets ShowBaseResource and each bonus coroutine
    /// advances it as it starts.
    /// </summary>
    enum AnimState
    {
        ShowBaseResource,
        ShowStartBonus,
        ShowOtherBonus,
    }

    private AnimState _currentAnimState;

    /// <summary>
    /// Index of the last star whose scale tween has finished: -1 while stars are still to play, 0
    /// when the report has none. OnStarAnimationFinish increments it and PlayStarEffect animates
    /// the star at this index plus one.
    /// </summary>
    private int StarAnimationFinish = -1;
    private const float AnimTextGapTime = 0.5f;
    /// <summary>
    /// Required by CheckAllAnimationFinish before continue is enabled; the loot-bonus stage sets it
    /// when it ends.
    /// </summary>
    private bool BonusAnimationFinish = true;
    /// <summary>
    /// Set by OnDelGetInventry when RefreshView has asked the server for an equipment reward;
    /// StartCheckOutEquipmentDrop then waits for that equipment instead of taking the normal drop
    /// path. RefreshView clears it first so each report starts with no pending request.
    /// </summary>
    private bool _isWaitForEquipment = false;

    /// <summary>
    /// Loot-bonus amounts added on top of the star-bonus totals; see StartOtherBonusAnimation.
    /// </summary>
    protected int _bonusGold;
    protected int _bonusEnergy;
    protected int _bonusExp;
    /// <summary>
    /// Gold and energy after the star multiplier, used as the starting values of the loot-bonus
    /// count-up.
    /// </summary>
    protected int _starBonusGold;
    protected int _starBonusEnergy;

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    protected override void Init()
    {
        base.Init();
        btnContinue.SetBtnCallback(0, OnContinue);
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    /// <summary>
    /// A hero level-up noted by the attack interface is shown first, and the equipment and drop
    /// check then runs from its callback OnHeroLevelUpClick; with no level-up the check starts at
    /// once.
    /// </summary>
    protected override void OnContinue(int idx)
    {
        base.OnContinue(idx);

        if (Level.Instance.interfaceView != null)
        {
            AttackViewInterface attackView = Level.Instance.interfaceView as AttackViewInterface;
            if (attackView != null && attackView.HeroLevelUp)
            {
                Level.Instance.PlayerRole.Troops.dropedHero.NotifyLevelUp(attackView.HeroLevelBeforeAttack, OnHeroLevelUpClick);
                return;
            }
        }
        StartCoroutine(StartCheckOutEquipmentDrop());
    }

    /// <summary>
    /// Chooses the next screen when no equipment reward is awaited. In an event run or any non-PvP
    /// battle, pending attack-sourced equipment opens the gamble view; otherwise the event buttons
    /// are cleared and the player returns home. In PvP outside an event, dropped items open the
    /// drop list; with none, the player returns home.
    /// </summary>
    void CheckOutEquipDrop()
    {
        if (EventManage.Instance.GetEventRun || !LevelStageConfig.Pvp)
        {
            if (Level.Instance.PlayerRole.InvetoryManager.HasPendingEquipmentByType(InventoryManager.InventorySourceType.Attack))
            {
                ViewGamble view = UIManager.Instance.GetViewByType(typeof(ViewGamble)) as ViewGamble;
                view.OpenView(null, ViewGamble.OpenType.Open4AttackEquip);
            }
            else
            {
                EventButtonManage.Instance.ClearList();
                Level.OnBackHome(false);
            }
        }
        else
        {
            List<BattleDropedManager.DropItemProperty> dropitems = BattleLogManager.Instance.battleDropedManager.GetDropedItems();
            if (dropitems != null && dropitems.Count > 0)
            {
                ViewDropList view = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;
                if (view != null)
                {
                    // Keeps the drop list from being reopened while it is already showing.
                    if (!view.gameObject.activeSelf)
                    {
                        view.OpenView(dropitems);
                    }
                }
            }
            else
            {
                EventButtonManage.Instance.ClearList();
                Level.OnBackHome(false);
            }
        }
    }
    /// <summary>
    /// Coroutine run on continue. With an equipment request outstanding, it shows the loading
    /// animation and polls every 0.1 s until pending attack-sourced equipment exists, then opens
    /// the gamble view to hand that equipment out.
    /// </summary>
    IEnumerator StartCheckOutEquipmentDrop()
    {
        if (_isWaitForEquipment)
        {
            // Event path: marks the equipment view as shown and resets the get-equipment flag
            // before waiting.
            if (EventState.Instance.GetIsGetEquipment)
            {
                LoadManager.Instance.PlayLoadingAnim();
                EventState.Instance.SetIsGetEquipmentView = true;
                EventState.Instance.SetIsGetEquipment = false;

                while (!Level.Instance.PlayerRole.InvetoryManager.HasPendingEquipmentByType(InventoryManager.InventorySourceType.Attack))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                LoadManager.Instance.StopLoadingAnim();
                ViewGamble view = UIManager.Instance.GetViewByType(typeof(ViewGamble)) as ViewGamble;
                view.OpenView(null, ViewGamble.OpenType.Open4AttackEquip);
            }
            else if ((int)EventManage.Instance.GetStageLevelinfos[2] > 0)
            {
                LoadManager.Instance.PlayLoadingAnim();
                while (!Level.Instance.PlayerRole.InvetoryManager.HasPendingEquipmentByType(InventoryManager.InventorySourceType.Attack))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                LoadManager.Instance.StopLoadingAnim();
                ViewGamble view = UIManager.Instance.GetViewByType(typeof(ViewGamble)) as ViewGamble;
                view.OpenView(null, ViewGamble.OpenType.Open4AttackEquip);
            }
        }
        else
        {
            CheckOutEquipDrop();
        }
    }

    void OnHeroLevelUpClick(int idx)
    {
        StartCoroutine(StartCheckOutEquipmentDrop());
    }

    /// <summary>
    /// Requests an equipment reward from the server and marks the view as waiting for it. The
    /// reason is Tutorial during an event run and PVE otherwise. The inner if has no braces, so
    /// only a Tutorial request is skipped when attack-sourced equipment is already pending; every
    /// PVE request is sent. The wait flag is set even on that skip, so continue still opens the
    /// gamble view for the pending item.
    /// </summary>
    void OnDelGetInventry(EquipName equipmentName)
    {
        _isWaitForEquipment = true;
        bool isToServer = true;
        InventoryManager.CreateEquipmentByNameReason reason = EventManage.Instance.GetEventRun ? InventoryManager.CreateEquipmentByNameReason.Tutorial : InventoryManager.CreateEquipmentByNameReason.PVE;
        if (reason == InventoryManager.CreateEquipmentByNameReason.Tutorial)
            if (Level.Instance.PlayerRole.InvetoryManager.HasPendingEquipmentByType(InventoryManager.InventorySourceType.Attack))
            {
                return;
            }
            Level.Instance.PlayerRole.InvetoryManager.SendAddEquipmentByNameToServer((int)equipmentName, reason, isToServer);
    }

    /// <summary>
    /// Entry point when a battle ends: stores the report for RefreshView, replaces the fight music
    /// with a win or lose clip, activates this view and deactivates the attack interface view.
    /// </summary>
    public void OpenView(BattleReport battleReport)
    {
        _battleReport = battleReport;

        AudioManager.Instance.StopClip("bg_fight");
        AudioManager.Instance.PlayClip(battleReport.bVictory ? "sfx_win" : "sfx_lose");
       
        this.ActiveAnim();

        ViewBase attackView = UIManager.Instance.GetViewByType(typeof(AttackViewInterface));

        attackView.DeActiveAnim();
    }

    /// <summary>
    /// Rebuilds the whole screen from _battleReport and starts the animation chain; continue stays
    /// disabled until CheckAllAnimationFinish enables it.
    /// </summary>
    public override void RefreshView()
    {
        base.RefreshView();
        _isWaitForEquipment = false;
        // Equipment rewards are requested here so they can arrive while the animations play:
        // during a non-PvP event run when the event state reports equipment due, or on a non-PvP
        // stage with stage equipment once the map's saved star count is 3.
        if (!LevelStageConfig.Pvp && EventManage.Instance.GetEventRun)
        {
            if (EventState.Instance.GetIsGetEquipment)
            {
                OnDelGetInventry(EventState.Instance.GetHaveEquipName);
            }
        }
        else if (!LevelStageConfig.Pvp && EventManage.Instance.GetIsStageLevelEquip && EventManage.Instance.GetStageLevelinfos != null && StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).StarNumber == 3)
        {
            // Entry 2 of the stage-level info is passed on as the equipment name, and it is only
            // requested when its numeric value is above 0.
            if ((int)EventManage.Instance.GetStageLevelinfos[2] > 0)
            {
                OnDelGetInventry(EventManage.Instance.GetStageLevelinfos[2]);
                StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).LevelEventIsGetEquip = 3;
            }
        }

        title.text = _battleReport.bVictory ? Localization.instance.Get("VICTORY") : Localization.instance.Get("DEFEAT");
        damageExtent.text = Localization.instance.Get("TOTAL_DAMAGE") + _battleReport.damageExtent + "%";

        // Base stage: each value counts up from 0. Only the gold animation carries OnTextFinished,
        // so gold alone drives the next stage.
        _currentAnimState = AnimState.ShowBaseResource;
        LableNumAnim anim = gold.gameObject.GetComponent<LableNumAnim>() ?? gold.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(0, _battleReport.gold, 50, OnTextFinished);
        anim = energy.gameObject.GetComponent<LableNumAnim>() ?? energy.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(0, _battleReport.energy, 50);
        anim = heroExp.gameObject.GetComponent<LableNumAnim>() ?? heroExp.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(0, _battleReport.heroGetExp, 50);

        // Bonus widgets start hidden; the bonus stages turn on the ones they use through
        // AttachBonusAnimation or SetActive.
        BonusEnergy.gameObject.SetActive(false);
        BonusGold.gameObject.SetActive(false);
		BonusExp.gameObject.SetActive(false);
        BonusStarRoot.SetActive(false);
        BonusOtherRoot.SetActive(false);
        StarBonusStar1.gameObject.SetActive(false);
        StarBonusStar2.gameObject.SetActive(false);
        StarBonusStar3.gameObject.SetActive(false);

        dropedTroopList.RefreshItemsByData(_battleReport.dropedTroopInfo, _battleReport.isDropAllianceTroop);

        foreach (var item in StarEffects)
        {
            item.gameObject.SetActive(false);
        }

        // Stars animate independently of the resource count-up; with no stars StarAnimationFinish
        // is 0 and no star effect plays.
        if (_battleReport.starNum > 0)
        {
            StarAnimationFinish = -1;
            StartCoroutine(PlayStarEffect());
        }
        else
        {
            StarAnimationFinish = 0;
        }

        if (_battleReport.bVictory)
        {
            // One or two stars use the smaller win effect and three or more the larger; only one
            // of the three effects stays active.
            if (_battleReport.starNum <= 2)
            {
                effectWin2.gameObject.SetActive(true);
                effectWin3.gameObject.SetActive(false);
            }
            else
            {
                effectWin2.gameObject.SetActive(false);
                effectWin3.gameObject.SetActive(true);
            }
            effectLose.gameObject.SetActive(false);
        }
        else
        {
            effectWin3.gameObject.SetActive(false);
            effectWin2.gameObject.SetActive(false);
            effectLose.gameObject.SetActive(true);
        }

        // Stays disabled until CheckAllAnimationFinish runs at the end of the animation chain.
        btnContinue.SetClickEnable(false);

        var heroInfo = Level.Instance.PlayerRole.Troops.GetHeroInfo();
        if (heroInfo != null)
        {
            CurrHero.gameObject.SetActive(true);
            CurrHero.spriteName = ((HeroName)heroInfo.HeroName).ToString();
        }
        else
        {
            CurrHero.gameObject.SetActive(false);
        }
        var vip = VipManager.Instance;
        if (vip != null)
        {
            if (vipContent != null)
            {
                // A PvP defeat that dropped items shows the item-loss notice instead of the VIP
                // advert and returns early, skipping the random roll.
                if (LevelStageConfig.Pvp && !_battleReport.bVictory)
                {
                    var dropItems = BattleLogManager.Instance.battleDropedManager.GetBattleDropItems();
                    if (dropItems.Count > 0)
                    {
                        vipDecsRoot.gameObject.SetActive(true);
                        vipContent.text = Localization.instance.Get("ITEM_BATTLE_LOSE");
                        return;
                    }
                }

                // Otherwise the VIP advert appears only in PvP, when no VIP time remains, and on
                // about half of refreshes (random value above 0.5).
                float chance = UnityEngine.Random.Range(0f, 1f);
                vipDecsRoot.gameObject.SetActive(vip.GetRemainSeconds() <= 0 && LevelStageConfig.Pvp && chance > 0.5f);
                vipContent.text = Localization.instance.Get("VIP_BATTLEEND_AD");
            }
            else
            {
                float chance = UnityEngine.Random.Range(0f, 1f);
                vipDecsRoot.gameObject.SetActive(vip.GetRemainSeconds() <= 0 && LevelStageConfig.Pvp && chance > 0.5f);
            }

        }
    }

    /// <summary>
    /// Callback of the base gold count-up. Non-PvP battles stop here and re-check continue; PvP
    /// goes on to the star bonus.
    /// </summary>
    void OnTextFinished(int idx)
    {
        if (!LevelStageConfig.Pvp)
        {
            CheckAllAnimationFinish();
        }
        else
        {
            StartCoroutine(StartStarBonusAnimation());
        }
    }

    /// <summary>
    /// PvP star-bonus stage. The multiplier comes from the star-bonus settings keyed by star count,
    /// and totals are floored: gold 1000 with a 0.2 bonus gives floor(1000 * 1.2) = 1200.
    /// </summary>
    IEnumerator StartStarBonusAnimation()
    {
        _currentAnimState = AnimState.ShowStartBonus;

        var bonusPercent = CharacterDefineData.Instance.Manager.DestroyStarBonusSettingData.GetPropertyByKeyName(_battleReport.starNum);
        _starBonusGold = Mathf.FloorToInt(_battleReport.gold * (1.0f + bonusPercent.BounsPercent));
        _starBonusEnergy = Mathf.FloorToInt(_battleReport.energy * (1.0f + bonusPercent.BounsPercent));

        // Totals are computed before this check so the loot-bonus stage has starting values even
        // with no stars.
        if(_battleReport.starNum == 0)
        {
            OnStarBonusAnimationFinished(null);
            yield break;
        }

        yield return new WaitForSeconds(AnimTextGapTime);

        BonusStarRoot.SetActive(true);
        // Shows as many star sprites as the report's star count, up to three.
        StarBonusStar1.gameObject.SetActive(_battleReport.starNum >= 1);
        StarBonusStar2.gameObject.SetActive(_battleReport.starNum >= 2);
        StarBonusStar3.gameObject.SetActive(_battleReport.starNum >= 3);

        LableNumAnim anim = gold.gameObject.GetComponent<LableNumAnim>() ?? gold.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(_battleReport.gold, _starBonusGold, 50);
        anim = energy.gameObject.GetComponent<LableNumAnim>() ?? energy.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(_battleReport.energy, _starBonusEnergy, 50);

        TweenScale tween = null;

        // Both labels show the same percentage; for example, 0.2 becomes +20%.
        StarBonusGold.text = "+" + (bonusPercent.BounsPercent * 100f) + "%";
        tween = AttachBonusAnimation(StarBonusGold.gameObject, 0.4f);

        StarBonusEnergy.text = "+" + (bonusPercent.BounsPercent * 100f) + "%";
        tween = AttachBonusAnimation(StarBonusEnergy.gameObject, 0.4f);

        // Only the energy tween, attached last, receives the finish callback; both tweens use the
        // same 0.4 s duration.
        if (tween != null)
        {
            tween.onFinished = OnStarBonusAnimationFinished;
        }
        else
        {
            OnStarBonusAnimationFinished(null);
        }
    }

    void OnStarBonusAnimationFinished(UITweener tween)
    {
        StartCoroutine(StartOtherBonusAnimation());
    }

    /// <summary>
    /// Loot-bonus stage. Each bonus whose size exceeds 0.001 adds floor(base * bonus) to the
    /// running total: with base gold 1000, a star total of 1200 and a 0.1 loot bonus, gold counts
    /// from 1200 to 1300. Percent labels show whole numbers, so 0.104 reads +10%.
    /// </summary>
    IEnumerator StartOtherBonusAnimation()
    {
        _currentAnimState = AnimState.ShowOtherBonus;

        bool show = Math.Abs(_battleReport.LootGoldBonus) > 0.001f ||
            Math.Abs(_battleReport.LootEnergyBonus) > 0.001f ||
            Math.Abs(_battleReport.HeroExpBonus) > 0.001f;
        BonusOtherRoot.SetActive(show);
        // With no bonus to show, the stage ends at once and continue is re-checked.
        if (!show)
        {
            BonusAnimationFinish = true;
            CheckAllAnimationFinish();
            yield break;
        }

        yield return new WaitForSeconds(AnimTextGapTime);

        TweenScale tween = null;
        if (Math.Abs(_battleReport.LootGoldBonus) > 0.001f)
        {
            _bonusGold = Mathf.FloorToInt(_battleReport.gold * _battleReport.LootGoldBonus);
            var percent = _battleReport.LootGoldBonus * 100f;
            BonusGold.text = "+" + percent.ToString("0") + "%";
            tween = AttachBonusAnimation(BonusGold.gameObject, 0.4f);

            LableNumAnim anim = gold.gameObject.GetComponent<LableNumAnim>() ?? gold.gameObject.AddComponent<LableNumAnim>();
            anim.SetAnimation(_starBonusGold, _starBonusGold + _bonusGold, 50);
        }
        if (Math.Abs(_battleReport.LootEnergyBonus) > 0.001f)
        {
            _bonusEnergy = Mathf.FloorToInt(_battleReport.energy * _battleReport.LootEnergyBonus);
            var percent = _battleReport.LootEnergyBonus * 100f;
            BonusEnergy.text = "+" + percent.ToString("0") + "%";
            tween = AttachBonusAnimation(BonusEnergy.gameObject, 0.4f);

            LableNumAnim anim = energy.gameObject.GetComponent<LableNumAnim>() ?? energy.gameObject.AddComponent<LableNumAnim>();
            anim.SetAnimation(_starBonusEnergy, _starBonusEnergy + _bonusEnergy, 50);
        }
        // Experience requires a positive bonus and counts up from the base experience, because no
        // star multiplier applies to it.
        if (_battleReport.HeroExpBonus > 0.001f)
        {
            _bonusExp = Mathf.FloorToInt(_battleReport.heroGetExp * _battleReport.HeroExpBonus);
            var percent = _battleReport.HeroExpBonus * 100f;
            BonusExp.text = "+" + percent.ToString("0") + "%";
            tween = AttachBonusAnimation(BonusExp.gameObject, 0.4f);
            LableNumAnim anim = heroExp.gameObject.GetComponent<LableNumAnim>() ?? heroExp.gameObject.AddComponent<LableNumAnim>();
            anim.SetAnimation(_battleReport.heroGetExp, _battleReport.heroGetExp + _bonusExp, 50);
        }

        // The last tween attached carries the finish callback; if none was attached, continue is
        // checked immediately.
        if (tween != null)
        {
            tween.onFinished = OnOtherBonusTweenFinished;
        }
        else
        {
            BonusAnimationFinish = true;
            CheckAllAnimationFinish();
        }
    }

    void OnOtherBonusTweenFinished(UITweener tween)
    {
        BonusAnimationFinish = true;
        CheckAllAnimationFinish();
    }

    /// <summary>
    /// Called from the base stage in non-PvP, at the end of the loot-bonus stage and after every
    /// star tween, so whichever of these completes last decides the button's state.
    /// </summary>
    void CheckAllAnimationFinish()
    {
        btnContinue.SetClickEnable(_battleReport.starNum >= StarAnimationFinish && BonusAnimationFinish);
    }

    /// <summary>
    /// Finish callback of a star's scale tween. With 3 stars the index goes -1 → 0 → 1 → 2; after
    /// each finish the next star plays while index + 1 is below the star count, so the chain stops
    /// after the third star.
    /// </summary>
    protected void OnStarAnimationFinish(UITweener tween)
    {
        StarAnimationFinish++;
        if (StarAnimationFinish + 1 < _battleReport.starNum)
        {
            StartCoroutine(PlayStarEffect());
        }
        CheckAllAnimationFinish();
    }

    /// <summary>
    /// Waits AnimationTime, then animates star StarAnimationFinish + 1: resets its tween, hooks
    /// OnStarAnimationFinish, starts the matching particle effect and sound, and plays the tween.
    /// </summary>
    IEnumerator PlayStarEffect()
    {
        yield return new WaitForSeconds(AnimationTime);
        var tn = iconDamageExtents[StarAnimationFinish + 1].GetComponent<TweenScale>();
        tn.Reset();
        tn.onFinished = OnStarAnimationFinish;
        StarEffects[StarAnimationFinish + 1].gameObject.SetActive(true);
        StarEffects[StarAnimationFinish + 1].Play(true);
        AudioManager.Instance.PlayClip("sfx_star_appear");
        tn.Play(true);
    }

}
