/*
 * Shows a shrine's hero list along with the player's crystal, gold and energy, which OnUpdate
 * writes to the labels every frame. OpenView stores the shrine and an optional hero to focus on,
 * and RefreshView rebuilds the buttons and scrolls to that hero or to the active one. A summon
 * success message rebuilds the buttons, and the button panel is disabled while the open animation
 * runs.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewHeroHire")]
internal class ViewHeroHire : ViewBase {
    public PanelHeroButtons heroButtons;

    public UILabel crystalLabel;
    public UILabel goldLabel;
    public UILabel energyLabel;

    private BuildingShrine _shrine;

    private int _focusHero;

    //Override properties
    public override bool IsShowBackground()
    {
        // The background is skipped on 3:2 screens.
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    protected override void Init()
    {
        base.Init();
        btnClose.SetBtnCallback(0, CloseView);

        RegiestTipEvent();
    }

    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(OnBuildingMsg, MsgInternalDefine.Building);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(OnBuildingMsg, MsgInternalDefine.Building);
    }

    private void OnBuildingMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        MsgBuilding building = msg as MsgBuilding;
        if (building != null)
        {
            switch (building.msgType)
            {
                case MsgBuildingDefine.SummonSuccess:
                    // Rebuilds the buttons after a summon, passing true where RefreshView passes
                    // false.
                    heroButtons.RefreshItemsByData(Level.Instance.PlayerRole, _shrine, true);
                    break;
            }
        }
    }
    public void OpenView(BuildingShrine shrine, int focusHero = -1)
    {
        _focusHero = focusHero;
        _shrine = shrine;
        ActiveAnim(true, false, false);
    }

    public override void RefreshView()
    {
        base.RefreshView();

        heroButtons.RefreshItemsByData(Level.Instance.PlayerRole, _shrine, false);

        // Hero types count from 1 and list indices from 0, so focus hero 3 scrolls to item 2. With
        // no focus and no active hero, no jump is set.
        if (_focusHero == -1)
        {
            HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;

            if (hero != null)
            {
                heroButtons.jumpToItemNow = (int)hero.HeroName - 1;
            }
        }
        else
        {
            heroButtons.jumpToItemNow = _focusHero - 1;
        }
    }

    public ItemBase GetFocusHeroButton(int heroType)
    {
        // Zero or negative types give null without asking the panel.
        if (heroType <= 0)
        {
            return null;
        }
        return heroButtons.GetHeroButton(heroType);
    }

    protected override void OnUpdate()
    {
        crystalLabel.text = Level.Instance.PlayerRole.Crystal + string.Empty;
        energyLabel.text = Level.Instance.PlayerRole.ResourceManager.Mana + string.Empty;
        goldLabel.text = Level.Instance.PlayerRole.ResourceManager.Gold + string.Empty;
    }
    private void RegiestTipEvent()
    {
        EventButton btnEvent = btnClose.GetComponent<EventButton>();
        if (btnEvent == null)
        {
            btnEvent = btnClose.gameObject.AddComponent<EventButton>();
        }
        btnEvent.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnHeroBack);
    }

    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();

        // The hero panel stays disabled from the start of the open animation until
        // OnActiveAnimationFinish enables it again.
        heroButtons.EnableUiPanel(false);
    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();

        heroButtons.EnableUiPanel(true);
    }
}
