/*
 * Shows the result screen of a challenge battle and sends the player home on continue. OpenView
 * stores the ChallengeReport and switches the audio. RefreshView fills the labels, counts battle
 * soul and fame up from 0, and starts StartBonusAnimation alongside. When the soul count-up
 * finishes, OnTextFinished shows any fame group change and enables continue.
 */
using UnityEngine;
using System.Collections;
using AutoGenerate.Type;

[AddComponentMenu("UI/Views/ViewBattleEndReportChallenge")]
class ViewBattleEndReportChallenge : ViewBattleEndReportBase
{
    public UISprite iconWin;
    public UILabel damageExtent;
    public UILabel fame;
    public UILabel BattleSoul;
    public Transform fameRoot;
    public ParticleSystem effectWin;
    public ParticleSystem effectLose;
    /// <summary>
    /// Report passed to OpenView; RefreshView reads it, so OpenView has to run first.
    /// </summary>
    ChallengeReport _battleReport;

    public GameObject RootGroupUp;
    public UILabel LabelGroupChangeTitle;
    public UILabel LabelNewGroup;
    public UISprite SpriteNewGroup;
    public Transform Bonus;
    public UILabel BonusFame;
    public UILabel BonusSoul;
    /// <summary>
    /// CheckAllAnimationFinish needs both flags true before it enables continue; OnTextFinished
    /// sets both.
    /// </summary>
    private bool TextAnimationFinish = false;
    private bool BonusAnimationFinish = false;
    protected int _bonusSoul;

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
    /// Goes home directly; no level-up, equipment or drop step runs on this screen.
    /// </summary>
    protected override void OnContinue(int idx)
    {
        base.OnContinue(idx);

        EventButtonManage.Instance.ClearList();
        Level.OnBackHome(false);
    }

    /// <summary>
    /// Sends the same equipment request as the attack result view but sets no wait flag. The reason
    /// is Tutorial during an event run and PVE otherwise, and the braceless inner if only skips a
    /// Tutorial request when attack-sourced equipment is already pending.
    /// </summary>
    void OnDelGetInventry(EquipName equipmentName)
    {
        bool isToServer = true;
        InventoryManager.CreateEquipmentByNameReason reason = EventManage.Instance.GetEventRun ? InventoryManager.CreateEquipmentByNameReason.Tutorial : InventoryManager.CreateEquipmentByNameReason.PVE;
        if (reason == InventoryManager.CreateEquipmentByNameReason.Tutorial)
            if (Level.Instance.PlayerRole.InvetoryManager.HasPendingEquipmentByType(InventoryManager.InventorySourceType.Attack))
            {
                return;
            }
            Level.Instance.PlayerRole.InvetoryManager.SendAddEquipmentByNameToServer((int)equipmentName, reason, isToServer);
    }

    public void OpenView(ChallengeReport battleReport)
    {
        _battleReport = battleReport;

        AudioManager.Instance.StopClip("bg_fight");
        AudioManager.Instance.PlayClip(battleReport.bVictory ? "sfx_win" : "sfx_lose");

        this.ActiveAnim();

        ViewBase attackView = UIManager.Instance.GetViewByType(typeof(AttackViewInterfaceChallenge));

        attackView.DeActiveAnim();
    }

    public override void RefreshView()
    {
        base.RefreshView();

        // Event-run equipment is requested here so it can arrive during the result animations.
        if (!LevelStageConfig.Pvp && EventManage.Instance.GetEventRun)
        {
            if (EventState.Instance.GetIsGetEquipment)
            {
                OnDelGetInventry(EventState.Instance.GetHaveEquipName);
            }
        }

        title.text = _battleReport.bVictory ? Localization.instance.Get("CHALLENGE_RESULT_WIN") : Localization.instance.Get("CHALLENGE_RESULT_LOSE");

        damageExtent.text = Localization.instance.Get("TOTAL_DAMAGE") + _battleReport.damageExtent + "%";

        RootGroupUp.SetActive(false);

        LableNumAnim anim = BattleSoul.gameObject.GetComponent<LableNumAnim>() ?? BattleSoul.gameObject.AddComponent<LableNumAnim>();
        // Only the soul count-up carries OnTextFinished, so it alone ends the text stage.
        anim.SetAnimation(0, _battleReport.soul, 20, OnTextFinished);

        // On defeat the fame shown is the base attack-loss fame adjusted by damageExtent; on
        // victory it is the fixed win fame.
        int faileFameChange = BattleLogManager.AdjustAttackerFaildFame(BattleLogManager.Instance.Fame_atk_lose, _battleReport.damageExtent);
        anim = fame.gameObject.GetComponent<LableNumAnim>() ?? fame.gameObject.AddComponent<LableNumAnim>();
        anim.SetAnimation(0, _battleReport.bVictory ? BattleLogManager.Instance.Fame_atk_win : faileFameChange, 20);
        dropedTroopList.RefreshItemsByData(_battleReport.dropedTroopInfo, _battleReport.isDropAllianceTroop);

        if (_battleReport.bVictory)
        {
            iconWin.spriteName = "Challenge";
            effectWin.gameObject.SetActive(true);
            effectLose.gameObject.SetActive(false);
        }
        else
        {
            iconWin.spriteName = "ChallengeLose";
            effectWin.gameObject.SetActive(false);
            effectLose.gameObject.SetActive(true);
        }

        TextAnimationFinish = false;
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

        // Once the challenge has ended, the VIP area replaces the fame row.
        if (RankManager.IsChallengeEnd)
        {
            vipDecsRoot.gameObject.SetActive(true);
            fameRoot.gameObject.SetActive(false);
        }
        else
        {
            vipDecsRoot.gameObject.SetActive(false);
            fameRoot.gameObject.SetActive(true);
        }

        Bonus.gameObject.SetActive(false);
        StartCoroutine(StartBonusAnimation());
    }

    /// <summary>
    /// Runs when the soul count-up ends: shows the group change and marks both stages done, so
    /// continue is enabled without waiting for the bonus count-up.
    /// </summary>
    void OnTextFinished(int idx)
    {
        TextAnimationFinish = true;
        ShowGroupChange();
        BonusAnimationFinish = true;

        CheckAllAnimationFinish();
    }

    /// <summary>
    /// Compares the attacker's fame group before and after this battle's fame change, using the
    /// same win or adjusted-loss amount as RefreshView. Equal groups hide the panel. Otherwise the
    /// new group's name and sprite are shown with an up or down title, depending on whether the
    /// section value rose, and the panel's scale tween is reset.
    /// </summary>
    private void ShowGroupChange()
    {
        int origFame = Level.Instance.AttackRole.PlayerFame;
        ChallengeSectionType prevSection = RankManager.GetGroupByFame(origFame);
        int fame_atk_lose = BattleLogManager.AdjustAttackerFaildFame(BattleLogManager.Instance.Fame_atk_lose, _battleReport.damageExtent);
        int finalFame = origFame + (_battleReport.bVictory ? BattleLogManager.Instance.Fame_atk_win : fame_atk_lose);
        ChallengeSectionType nextSection = RankManager.GetGroupByFame(finalFame);

        if (prevSection == nextSection)
        {
            RootGroupUp.SetActive(false);
            return;
        }

        LabelNewGroup.text = RankManager.GetChallengeGroupNameBySection(nextSection);
        SpriteNewGroup.spriteName = RankManager.GetChallengGroupSpriteNameBySection(nextSection);
        LabelGroupChangeTitle.text = nextSection > prevSection ? Localization.instance.Get("GROUP_UP") : Localization.instance.Get("GROUP_DOWN");

        RootGroupUp.SetActive(true);
        TweenScale tween = RootGroupUp.GetComponent<TweenScale>();
        tween.Reset();
    }

    /// <summary>
    /// Reveals the fame and soul bonus labels, then after 1 s counts each total from its base up to
    /// the bonus-added value, rounded up. A fame bonus needs a victory and an unfinished challenge.
    /// For 50 soul and a 0.25 bonus, the label reads +25% and the count goes from 50 to
    /// CeilToInt(62.5) = 63.
    /// </summary>
    IEnumerator StartBonusAnimation()
    {
        bool showBonus = false;
        float bonusFame = 0f;
        float bonusSoul = 0f;
        if (Mathf.Abs(_battleReport.fameBonus) > 0.001f && !RankManager.IsChallengeEnd && _battleReport.bVictory)
        {
            bonusFame = _battleReport.fameBonus * _battleReport.Fame_atk_win;
            BonusFame.text = "+" + Mathf.FloorToInt(_battleReport.fameBonus * 100) + "%";
            AttachBonusAnimation(BonusFame.gameObject, 0.4f);
            showBonus = true;
        }
        else
        {
            BonusFame.text = string.Empty;
        }
        if (Mathf.Abs(_battleReport.soulBonus) > 0.001f)
        {
            BonusSoul.text = "+" + Mathf.FloorToInt(_battleReport.soulBonus * 100) + "%";
            bonusSoul = _battleReport.soul * _battleReport.soulBonus;
            AttachBonusAnimation(BonusSoul.gameObject, 0.4f);
            showBonus = true;
        }
        else
        {
            BonusSoul.text = string.Empty;
        }
        // With no bonus, the panel stays hidden and no extra count-up runs.
        if (showBonus)
        {
            Bonus.gameObject.SetActive(true);
        }
        else
        {
            yield break;
        }

        yield return new WaitForSeconds(1.0f);

        LableNumAnim anim;

        // A negative bonus still shows its label but skips the count-up, since only a positive
        // amount is animated.
        if (bonusFame > 0.0f)
        {
            anim = fame.gameObject.GetComponent<LableNumAnim>() ?? fame.gameObject.AddComponent<LableNumAnim>();
            anim.SetAnimation(_battleReport.Fame_atk_win, Mathf.CeilToInt(_battleReport.Fame_atk_win + bonusFame), 20);
        }
        if (bonusSoul > 0.0f)
        {
            anim = BattleSoul.gameObject.GetComponent<LableNumAnim>() ?? BattleSoul.gameObject.AddComponent<LableNumAnim>();
            anim.SetAnimation(_battleReport.soul, Mathf.CeilToInt(_battleReport.soul + bonusSoul), 20);
        }
    }

    void OnBonusTweenFinished(UITweener tween)
    {
        BonusAnimationFinish = true;
        CheckAllAnimationFinish();
    }

    /// <summary>
    /// RefreshView clears TextAnimationFinish and disables the button, so continue stays off until
    /// the soul count-up finishes.
    /// </summary>
    void CheckAllAnimationFinish()
    {
        btnContinue.SetClickEnable(TextAnimationFinish && BonusAnimationFinish);
    }
}
