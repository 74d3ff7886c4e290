/*
 * Builds the HUD shown while visiting another player's base. Active fills the visited player's
 * name, title, level and fame from the battle log's player details. In the normal layout it also
 * fills the defender's gold and mana bars and hero; in the view layout it shows the old-city title
 * and hides fame, hero and the resource bars. Building selection messages open or close the
 * building function toolbar, and a rune button toggles, and then shows, whether the defender's
 * buildings display rune info. OnUpdate refills the resource bars on each update.
 */
using UnityEngine;
using AutoGenerate.Type;

[AddComponentMenu("UI/Views/ViewOtherPlayerInterface")]
class ViewOtherPlayerInterface : ViewBase
{
    public PanelBuildingFuncToolBar buildingFuncToolBar;

    public UILabel playerName;
    public UILabel playerLv;
    public UILabel playerFame;

    public ItemProgressBar goldResource;
    public ItemProgressBar manaResource;
    public ItemButton btnReturnHome;
    public UISprite HeroIcon;
    public Transform fameRoot;
    public UILabel HeroLv;
    public ItemButton btnHeroSel;

    public UILabel checkOldCityTitle;

    public ItemButton btnRuneDisplay;
    public UISprite disableRuneIcon;
    /// <summary>
    /// Button backgrounds for the rune toggle: on shows RuneEnableBg, while off shows RuneDisableBg
    /// and makes disableRuneIcon visible.
    /// </summary>
    public const string RuneEnableBg = "BtnBlue";
    public const string RuneDisableBg = "BtnRed2";


    /// <summary>
    /// Fixed depth of -20 for this view; it also reports itself as a main view with anchor updates
    /// and no background.
    /// </summary>
    public override float ZPos
    {
        get { return -20; }
    }

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    public override bool IsMain()
    {
        return true;
    }

    protected override void Init()
    {
        base.Init();
        // The toolbar starts hidden until Active or a Select message shows it.
        buildingFuncToolBar.DeActive();
        btnReturnHome.SetBtnCallback(0, OnReturnHome);
        btnRuneDisplay.SetBtnCallback(0, OnChangeRuneDisplayState);
    }

    /// <summary>
    /// Flips the defender's rune display first, then reads the new state back to redraw the button.
    /// </summary>
    private void OnChangeRuneDisplayState(int idx)
    {
        ChangeBuildingRuneInfoDispalyStatus();
        RefreshRuneButtonState();
    }

    private void RefreshRuneButtonState()
    {
        if (IsDisplayBuildingRuneInfo())
        {
            btnRuneDisplay.SetBackgoundSprite(RuneEnableBg);
            disableRuneIcon.gameObject.SetActive(false);
        }
        else
        {
            btnRuneDisplay.SetBackgoundSprite(RuneDisableBg);
            disableRuneIcon.gameObject.SetActive(true);
        }
    }

    private void OnReturnHome(int idx)
    {
        Level.OnBackHome(false);
    }

    /// <summary>
    /// Opens the hero info view with the defender's active hero and that hero's equipment. The
    /// equipment stays null when there is no hero or the equipment index is negative.
    /// </summary>
    private void OnSelHero(int idx)
    {
        ViewHeroInfo view = UIManager.Instance.GetViewByType(typeof(ViewHeroInfo)) as ViewHeroInfo;

        HeroInfo heroinfo = Level.Instance.DefendRole.CurActiveHeroInfo();
        EquipmentInfo equipmentInfo = null;
        if (heroinfo != null && heroinfo.EquipmentIndex >= 0)
        {
            equipmentInfo =
                Level.Instance.DefendRole.InvetoryManager.GetEquipmentInfo(heroinfo.EquipmentIndex);
        }
        view.OpenView(heroinfo, equipmentInfo);
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);
        buildingFuncToolBar.Active();
        buildingFuncToolBar.RefreshItemsByData();

        string nickName = BattleLogManager.Instance.PlayerDetails.NickName;
        bool isSelfView = LevelStageConfig.bIsViewLayout;
        // The ally suffix is added only outside the view layout, when the player has a clan and
        // the defender's alliance id is positive and equal to the player's clan id; a non-positive
        // id never matches.
        if (!isSelfView
            && Level.Instance.PlayerRole.ClanManager.HasClan()
            && BattleLogManager.Instance.DefenderAllianceUid>0
            &&BattleLogManager.Instance.DefenderAllianceUid == Level.Instance.PlayerRole.ClanManager.ClanId)
            nickName += Localization.instance.Get("WE_R_ALLY");

        // The name, with any suffix, is combined with the visited player's current title in the
        // two-line bracketed style.
        playerName.text = TitleManager.FillPlayerNameWithTitle(nickName,
                                                                        BattleLogManager.Instance.PlayerDetails.CurrTitle,
                                                                        TitleManager.FillStyle.TwoLineWithBrackets);
        playerLv.text = BattleLogManager.Instance.PlayerDetails.level.ToString();
        playerFame.text = BattleLogManager.Instance.PlayerDetails.fame.ToString();

        if (!LevelStageConfig.bIsViewLayout)
        {
            goldResource.FillData(string.Empty, null, Level.Instance.DefendRole.ResourceManager.GoldCapacity,
                              Level.Instance.DefendRole.ResourceManager.Gold, ItemProgressBar.ProgressType.Money,
                              ItemProgressBar.TextSuffixFormat.Current);
            manaResource.FillData(string.Empty, null, Level.Instance.DefendRole.ResourceManager.ManaCapacity,
                              Level.Instance.DefendRole.ResourceManager.Mana, ItemProgressBar.ProgressType.Money,
                              ItemProgressBar.TextSuffixFormat.Current);
            // The hero button gets its callback only when an active hero exists; otherwise the
            // hero icon's parent object is hidden. The sprite name is the HeroName enum member's
            // name followed by Icon.
            if (Level.Instance.DefendRole.CurActiveHeroInfo()!=null)
            {
                var hero = Level.Instance.DefendRole.CurActiveHeroInfo();
                HeroIcon.spriteName = ((HeroName) hero.HeroName) + "Icon";
                HeroLv.text = Localization.instance.Get("HERO_LEVEL") + hero.Level;
                btnHeroSel.SetBtnCallback(0, OnSelHero);
            }
            else
            {
                HeroIcon.transform.parent.gameObject.SetActive(false);
            }
            checkOldCityTitle.gameObject.SetActive(false);
        }
        else
        {
            // In the view layout only the title shows; fame, the hero and both resource bars are
            // hidden.
            checkOldCityTitle.gameObject.SetActive(true);
            fameRoot.gameObject.SetActive(false);
            HeroIcon.transform.parent.gameObject.SetActive(false);
            goldResource.gameObject.SetActive(false);
            manaResource.gameObject.SetActive(false);
        }
        // Runs in both layouts so the rune button matches the defender's current display state.
        RefreshRuneButtonState();
    }

    /// <summary>
    /// A null building clears the toolbar's selection and hides it; any other building shows the
    /// toolbar filled for that building.
    /// </summary>
    private void ShowBuildingFuncToolBar(ActorBase building)
    {
        if (building == null)
        {
            buildingFuncToolBar.ClearSelBuilding();
            buildingFuncToolBar.DeActive();
        }
        else
        {
            buildingFuncToolBar.Active();
            buildingFuncToolBar.RefreshItemsByData(building);
        }
    }

    private void ChangeBuildingRuneInfoDispalyStatus()
    {
        Level.Instance.DefendRole.SwitchBuildingsRuneInfoDisplayStatus();
    }

    private bool IsDisplayBuildingRuneInfo()
    {
        return Level.Instance.DefendRole.IsDisplayBuildingRuneInfo;
    }

    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(OnBuildingMsg, MsgInternalDefine.Building);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(OnBuildingMsg, MsgInternalDefine.Building);
    }

    /// <summary>
    /// Refills both bars from the defender's live values on each update, including in the view
    /// layout where the bars are hidden.
    /// </summary>
    protected override void OnUpdate()
    {
        goldResource.FillData(string.Empty, null, Level.Instance.DefendRole.ResourceManager.GoldCapacity,
                              Level.Instance.DefendRole.ResourceManager.Gold, ItemProgressBar.ProgressType.Money,
                              ItemProgressBar.TextSuffixFormat.Current);
        manaResource.FillData(string.Empty, null, Level.Instance.DefendRole.ResourceManager.ManaCapacity,
                              Level.Instance.DefendRole.ResourceManager.Mana, ItemProgressBar.ProgressType.Money,
                              ItemProgressBar.TextSuffixFormat.Current);
    }

    /// <summary>
    /// PutingDown hides the toolbar. Select passes the message body cast to ActorBase, so a body of
    /// any other type also hides it. A destroyed component returns early.
    /// </summary>
    private void OnBuildingMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }
        var m = msg as MsgBuilding;
        if (m != null)
        {
            switch (m.msgType)
            {
                case MsgBuildingDefine.PutingDown:
                    ShowBuildingFuncToolBar(null);
                    break;
                case MsgBuildingDefine.Select:
                    ShowBuildingFuncToolBar(m.msgBody as ActorBase);
                    break;
            }
        }
    }
}
