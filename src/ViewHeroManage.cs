/*
 * Displays one hero's management screen. OpenView stores the hero in _selHero, and every refresh
 * path reads from it. RefreshView fills the fixed texts, then RefreshViewData builds the exp, DPS
 * and HP bars, skill slots, equipment slot, recharge-buff line and rune slots. OnUpdate keeps the
 * skill slots, HP bar and buff line current while the view is open. Speeding up the cure opens a
 * cost box that re-prices itself through AddHpMsgBoxRefreshFunc. The confirm handler prices the
 * cure again before spending, so the charge matches the remaining time at the moment of
 * confirming.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewHeroManage")]
internal class ViewHeroManage : ViewBase
{
    public UILabel				viewTitle;
    public UISprite				heroIcon;
    public UILabel				heroTitle;
    public UILabel				heroLv;
    public ItemProgressBar		expBar;
    public ItemButton			btnAddExp;	
    public ItemProgressBar		lifeBar;
    public ItemButton			btnCureLife;	
    public ItemProgressBar		dpsBar;
    public PanelHeroSkillSlotList	skillSlotList;
    public ItemHeroEquipSlot		equipSlot;
    public UILabel					equipHint;
    public UILabel					buffEff;
    /*符文*/
    public PanelHeroRuneSlotList	RuneSlotList;

    /// <summary>
    /// The hero on display. While it is null, RefreshView, RefreshViewData and OnUpdate return
    /// early, and the action handlers other than OnOpenInventory and the rune-slot handler do
    /// nothing.
    /// </summary>
    private HeroBase				_selHero;

    public override float ZPos
    {
        get {return -70;}
    }

    public override bool IsShowBackground()
    {
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    protected override void Init()
    {
        base.Init();
        // Button callbacks get an index argument. These handlers ignore it and act on _selHero.
        btnAddExp.SetBtnCallback(0,OnAddExp);	
        btnCureLife.SetBtnCallback(0,OnSpeedCuredClick);
        // Tip events are registered once here, during Init, for the four buttons handled in
        // RegiestTipEvent.
        RegiestTipEvent();
        btnReturn.SetBtnCallback(0,OnShowHeroHirePage);
    }

    private void OnShowHeroHirePage(int idx)
    {
        ViewHeroHire view = UIManager.Instance.GetViewByType(typeof(ViewHeroHire)) as ViewHeroHire;
        if(view != null)
        {
            // The hire view is opened with the building looked up by type from the player role and
            // cast to BuildingShrine, plus -1. The cast gives null if the building is of another
            // type.
            view.OpenView(Level.Instance.PlayerRole.GetBuildingByType(10) as BuildingShrine,-1);
        }
    }

    private void OnAddExp(int idx)
    {
        if(_selHero != null)
        {
            ViewStoreBuilding view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
            if(view != null)
            {
                // The hero must be set before the store type, so the EXP store opens for this
                // hero.
                view.selHero = _selHero;
                view.SetStoreType(ViewStore.StoreType.EXP);
                // The animation plays only when the store is hidden. If it is already visible, it
                // only switches hero and type.
                if(!view.gameObject.activeSelf)
                    view.ActiveAnim(true);
            }
        }
    }

    private void OnSpeedCuredClick(int idx)
    {
        if(_selHero != null)
        {
            if(_selHero.CanSpeedUpCured())
            {
                // Remaining cure time in seconds. It is floored to whole seconds for the text and
                // passed unfloored to the crystal-cost calculation.
                float seconds = _selHero.GetRestCureTime();//总秒数
                int mul = ResourceManager.NeedCostCrystal2Speed(seconds);
                // The cost box gets a localized title, a message holding the formatted remaining
                // time, the crystal cost as text, OnAddHeroHpConfirm as the confirm action, and
                // AddHpMsgBoxRefreshFunc so the shown price can follow the shrinking time.
                MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("SPEED_UP_REGENERATION"),
                    string.Format(Localization.instance.Get("SPEED_UP_REGENERATION_CONFIRM"),TimerManager.SecondFormatToString(Mathf.FloorToInt(seconds),2,false)),
                    mul.ToString(),"Crystal",OnAddHeroHpConfirm,0,AddHpMsgBoxRefreshFunc);
            }
            else
            {
                // When the hero cannot be sped up, no box opens. A red screen text with the
                // localized hint is shown instead.
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                    Localization.instance.Get("HINT_HERO_CANNOT_REGENERATION"),
                    LeTextAnimatorManager.Red,false,0);
            }
        }
    }

    /// <summary>
    /// Recomputes the time and price while the box is open, so the shown cost follows the shrinking
    /// cure time. It closes the box once speeding up is no longer possible. It reads the hero
    /// shown here.
    /// </summary>
    private void AddHpMsgBoxRefreshFunc(MessageBoxCost msgbox)
    {
        HeroBase hero = _selHero;
        if(hero != null && hero.CanSpeedUpCured())
        {
            float seconds = hero.GetRestCureTime();//总秒数
            int mul = ResourceManager.NeedCostCrystal2Speed(seconds);
            // Uses the same message format and floored seconds as OnSpeedCuredClick, so the
            // refreshed text matches the first one.
            msgbox.message.text = string.Format(Localization.instance.Get("SPEED_UP_REGENERATION_CONFIRM"),TimerManager.SecondFormatToString(Mathf.FloorToInt(seconds),2,false));
            msgbox.submitMsg.text = mul.ToString();
        }
        else
        {
            msgbox.Close();
        }
    }

    private void OnAddHeroHpConfirm(int idx)
    {
        HeroBase hero = _selHero;
        // Checked again at confirm time. If healing ended while the box was open, nothing is
        // spent.
        if(hero != null && hero.CanSpeedUpCured())
        {
            float seconds = hero.GetRestCureTime();//总秒数
            // The cost is worked out again from the current remaining time instead of reusing the
            // shown number. For example, if the cure time dropped while the box was open, the
            // smaller current cost is passed to SpeedUpCure.
            int mul = ResourceManager.NeedCostCrystal2Speed(seconds);
            hero.SpeedUpCure(mul);
        }
    }

    public void OpenView(HeroBase hero)
    {
        _selHero = hero;
        // Animates only when the view is hidden. Reopening it for another hero while visible just
        // swaps _selHero.
        if(!this.gameObject.activeSelf)
            ActiveAnim(true);
    }

    public override void RefreshView()
    {
        base.RefreshView();
        // The return button is enabled before the null check, so it works even when no hero is
        // set.
        EnableReturn(true);
        if(_selHero == null)
            return;

        viewTitle.text = Localization.instance.Get("HERO_NAME_"+_selHero.HeroName.ToString())+string.Format(Localization.instance.Get("HERO_LEVEL_TITLE"),_selHero.HeroLevel.ToString());
        heroIcon.spriteName = _selHero.HeroName.ToString();
        // HeroTitle is cast to the HeroTitle enum so the key ends with the enum name, not a
        // number.
        heroTitle.text = Localization.instance.Get("HERO_TITLE_"+(AutoGenerate.Type.HeroTitle)_selHero.HeroTitle);
        // Random.Range with integer bounds excludes the upper bound and gives 0..2, so the hint
        // key is one of TIPS_1, TIPS_2 or TIPS_3.
        equipHint.text = Localization.instance.Get("TIPS_"+(Random.Range(0,3)+1));
        RefreshViewData();
    }

    protected override void OnUpdate ()
    {
        if(_selHero == null) return;
        // Skill slots and HP are redrawn on every update so cooldowns and healing show live. Exp,
        // DPS and equipment are redrawn only in RefreshViewData.
        skillSlotList.RefreshItemsByData(_selHero);
        RefreshHp();
        Level.Instance.PlayerRole.heroSummonManager.UpdateSkillCollDown();

        // Uses the same buff lookup and text as the end of RefreshViewData, so the remaining time
        // keeps counting down between full refreshes.
        long time = PanelPayToolsStore.GetToolBuffLeftTime(4);
        if(time > 0)
        {
            AutoGenerate.Data.PayPropsDefines effect = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName(AutoGenerate.Type.PayPropsType.SkillRechargeSpeed);
            // The multiplier shown is RateValue + 1. For example, a RateValue of 0.5 is shown as
            // X1.5, followed by the remaining time.
            buffEff.text = "[238B00]"+Localization.instance.Get("RECHARGE_SPEED")+"X"+System.Convert.ToString(effect.RateValue+1f)+" - "+TimerManager.SecondFormatToString(time,2,false)+"[-]";
        }
        else buffEff.text = string.Empty;
    }

    /// <summary>
    /// Draws the life bar. Its maximum is the floored CurrentMaxHP, and the label compares HP with
    /// Life. Example: Life 100, CurrentMaxHP 120, HP 110 gives addTmp 20 and the label
    /// "110/100+20". addTmp then becomes 10, so the bar has max 120, base 100 and extra 10.
    /// </summary>
    void RefreshHp()
    {
        int currHP  = _selHero.Life;
        int last    = Mathf.FloorToInt(_selHero.CurrentMaxHP);
        int lifeTmp = _selHero.HP;
        int addTmp  = last - currHP;	

        string label = Localization.instance.Get("INFO_HP")+lifeTmp+"/"+currHP; 
        if(addTmp > 0)
        {
            label += "[AAFF30]+"+addTmp+"[-]";
            // The extra segment becomes the part of current HP above Life, or 0 when HP does not
            // exceed Life.
            addTmp = (lifeTmp > currHP)?(lifeTmp-currHP):0;	
        }
        else if(addTmp < 0)
        {
            // When CurrentMaxHP is below Life, the label shows the negative difference in red. For
            // example, Life 100 and CurrentMaxHP 80 gives "-20", and the bar shows HP alone over a
            // maximum of 80.
            label += "[FF2325]"+addTmp+"[-]";
            currHP = last;
            addTmp = 0;
        }

        lifeBar.FillData2(label,string.Empty,last,lifeTmp-addTmp,addTmp,ItemProgressBar.ProgressType.Common,ItemProgressBar.TextSuffixFormat.Empty);
    }

    void RefreshViewData()
    {
        if(_selHero == null)
            return;

        string txt;
        float last,curr;
        // At or above max level, both values are the exp of level MaxLevel-1, so the bar is full
        // and the label reads "n/n".
        if(_selHero.HeroLevel >= _selHero.MaxLevel)
        {
            last = curr = _selHero.GetExp(_selHero.MaxLevel-1);
            txt = Localization.instance.Get("INFO_EXP")+Mathf.FloorToInt(curr)+"/"+Mathf.FloorToInt(curr);
        }
        else
        {
            last = _selHero.Exp;
            curr = _selHero.CurrentExp;
            txt = Localization.instance.Get("INFO_EXP")+Mathf.FloorToInt(curr)+"/"+Mathf.FloorToInt(last);
        }
        expBar.FillData2(txt,string.Empty,last,curr,0,ItemProgressBar.ProgressType.Common,ItemProgressBar.TextSuffixFormat.Empty);
        
        // The DPS bar's maximum is the hero's DPS at max level. The base segment is unbuffed Dps,
        // and the extra segment is the buff gain. For example, 500 max, Dps 200 and BuffedDps 250
        // gives the label "200+50", a base of 200 and an extra of 50.
        last = _selHero.GetDps(_selHero.MaxLevel);
        curr = _selHero.BuffedDps;
        float lasttmp = _selHero.Dps;
        float addtmp = curr - lasttmp;
        txt = Localization.instance.Get("INFO_DPS")+ItemProgressBar.ValueStrByType(lasttmp,ItemProgressBar.ProgressType.Common);
        if(addtmp > 0)
        {
            txt += "[aaff30]+"+ItemProgressBar.ValueStrByType(addtmp,ItemProgressBar.ProgressType.Common)+"[-]";
        }
        else if(addtmp < 0)
        {
            txt += "[ff2325]"+ItemProgressBar.ValueStrByType(addtmp,ItemProgressBar.ProgressType.Common)+"[-]";
            // A debuff shows the negative gain in the label, while the bar drops to the buffed
            // value with no extra segment.
            lasttmp = curr;
            addtmp = 0;
        }

        if(last <= curr) addtmp = curr-lasttmp;
        dpsBar.FillData2(txt,string.Empty,last,lasttmp,addtmp,ItemProgressBar.ProgressType.Common,ItemProgressBar.TextSuffixFormat.Empty);

        RefreshHp();
        skillSlotList.RefreshItemsByData(_selHero);

        // Starts from the empty-slot state: type -1, the "Inventory" icon, and a press that opens
        // the inventory. This state stays when no equipment index is set or the inventory has no
        // entry for it.
        ItemHeroEquipSlotData tmp = new ItemHeroEquipSlotData();
        tmp.epuipType = -1;
        tmp.icon = "Inventory";
        tmp.delSel = OnOpenInventory;
        int equindex = _selHero.EquipmentPackage.EquipmentIndex;
        if(equindex >= 0)
        {
            EquipmentInfo tmpeq = Level.Instance.PlayerRole.InvetoryManager.GetEquipmentInfo(equindex);
            if(tmpeq != null)
            {
                tmp.epuipType = tmpeq.EquipName;
                // The name is wrapped in a color tag picked by quality.
                tmp.epuipName = string.Format("[{0}]{1}[-]",EquipmentInfo.GetEquipColorByQuanlity((EquipmentInfo.QualityType)tmpeq.Quality),EquipmentInfo.GetEquipmentName((AutoGenerate.Type.EquipName)tmpeq.EquipName));
                if(tmpeq.EquipOwner != string.Empty)
                {
                    // Equipment tied to a named hero shows that hero's localized name followed by
                    // the owner-only note. Otherwise the line is empty.
                    tmp.epuipOnlyOwner = Localization.instance.Get("HERO_NAME_"+tmpeq.EquipOwner)+Localization.instance.Get("EQUIP_TYPE_ONLY");
                }
                else tmp.epuipOnlyOwner = string.Empty;
                tmp.icon = EquipmentInfo.GetIconNameFromNameType(tmpeq.EquipName);

                if(tmpeq.IsBelongFilter(InventoryFilterType.HeroHp))
                {
                    // addedTitle, addedValue and addedPositive are parallel lists. Each stat below
                    // adds one entry to all three, so their indexes stay in step. The positive
                    // flag is true for zero or more.
                    tmp.addedTitle.Add(Localization.instance.Get("HEROS_HP"));
                    tmp.addedValue.Add(Mathf.FloorToInt(tmpeq.HeroLife)+string.Empty);
                    tmp.addedPositive.Add(tmpeq.HeroLife >= 0);
                }
                if(tmpeq.IsBelongFilter(InventoryFilterType.HeroDps))
                {
                    tmp.addedTitle.Add(Localization.instance.Get("HEROS_DPS"));
                    tmp.addedValue.Add(ItemProgressBar.ValueStrByType(tmpeq.HeroDps,ItemProgressBar.ProgressType.Common));
                    tmp.addedPositive.Add(tmpeq.HeroDps >= 0);
                }
                if(tmpeq.IsBelongFilter(InventoryFilterType.TroopHp))
                {
                    tmp.addedTitle.Add(Localization.instance.Get("TROOPS_HP"));
                    // Troop percentages are stored as fractions and shown times 100 with a "%"
                    // sign.
                    tmp.addedValue.Add(ItemProgressBar.ValueStrByType(tmpeq.TroopLifePercent*100f,ItemProgressBar.ProgressType.Common)+"%");
                    tmp.addedPositive.Add(tmpeq.TroopLifePercent >= 0);
                }
                if(tmpeq.IsBelongFilter(InventoryFilterType.TroopDps))
                {
                    tmp.addedTitle.Add(Localization.instance.Get("TROOPS_DPS"));
                    tmp.addedValue.Add(ItemProgressBar.ValueStrByType(tmpeq.TroopDpsPercent*100f,ItemProgressBar.ProgressType.Common)+"%");
                    tmp.addedPositive.Add(tmpeq.TroopDpsPercent >= 0);
                }
                if(tmpeq.AddLuck != 0)
                {
                    tmp.addedTitle.Add(Localization.instance.Get("YOUR_LUCK"));
                    tmp.addedValue.Add(ItemProgressBar.ValueStrByType(tmpeq.AddLuck,ItemProgressBar.ProgressType.Common)+string.Empty);
                    tmp.addedPositive.Add(tmpeq.AddLuck >= 0);
                }
                // Skill-effect lines appear only when the equipment affects a hero skill. Each
                // title is the skill's localized name plus the stat name.
                if(tmpeq.EquipAffectHeroSkill > 0)
                {
                    AutoGenerate.Type.HeroSkill skilltype = (AutoGenerate.Type.HeroSkill)tmpeq.EquipAffectHeroSkill;
                    string title = string.Empty;
                    string value = string.Empty;
                    // Float stats use a 0.001 threshold so near-zero values add no line.
                    // Whole-number stats below are compared with 0 directly.
                    if(System.Math.Abs(tmpeq.Damage) > 0.001)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("DAMAGE");
                        value = ItemProgressBar.ValueStrByType(tmpeq.Damage*100f,ItemProgressBar.ProgressType.Common)+"%";
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.Damage >= 0);
                    }
                    if(tmpeq.Number != 0)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("QUANTITY");
                        value = tmpeq.Number+string.Empty;
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.Number >= 0);
                    }
                    if(tmpeq.Duration != 0)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("DURATION");
                        value = tmpeq.Duration+string.Empty;
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.Duration >= 0);
                    }
                    if(tmpeq.CastDistance != 0)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("RADIUS");
                        value = tmpeq.CastDistance+string.Empty;
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.CastDistance >= 0);
                    }
                    if(tmpeq.Amount != 0)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("AMOUNT");
                        value = tmpeq.Amount+string.Empty;
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.Amount >= 0);
                    }
                    if(System.Math.Abs(tmpeq.PetLife) > 0.001)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("PETHP");
                        value = ItemProgressBar.ValueStrByType(tmpeq.PetLife*100f,ItemProgressBar.ProgressType.Common)+"%";
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.PetLife >= 0);
                    }
                    if(System.Math.Abs(tmpeq.PetDamage) > 0.001)
                    {
                        title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_"+skilltype.ToString())+" "+Localization.instance.Get("PETATK");
                        value = ItemProgressBar.ValueStrByType(tmpeq.PetDamage*100f,ItemProgressBar.ProgressType.Common)+"%";
                        tmp.addedTitle.Add(title);
                        tmp.addedValue.Add(value);
                        tmp.addedPositive.Add(tmpeq.PetDamage >= 0);
                    }
                }
            }
        }
        // Filled once in both cases, with the empty-slot data or the equipment's data.
        equipSlot.FillData(tmp);

        //buffeff
        long time = PanelPayToolsStore.GetToolBuffLeftTime(4);
        if(time > 0)
        {
            AutoGenerate.Data.PayPropsDefines effect = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName(AutoGenerate.Type.PayPropsType.SkillRechargeSpeed);
            buffEff.text = "[238B00]"+Localization.instance.Get("RECHARGE_SPEED")+"X"+System.Convert.ToString(effect.RateValue+1f)+" - "+TimerManager.SecondFormatToString(time,2,false)+"[-]";
        }
        else buffEff.text = string.Empty;

        //refresh rune slot
        RuneSlotList.RefreshItemsByHero(_selHero,OnHeroRuneSlotIdxPressed);
    }

    private void OnHeroRuneSlotIdxPressed(int idx)
    {
        // The rune equip view is opened through a message carrying the hero and the pressed slot
        // index, not by a direct view call.
        RuneMsg.SendMsg(MsgRuneDefine.OpenRuneEquipViewByHero,_selHero,idx);
    }

    private void OnOpenInventory(int idx)
    {
        ViewInventoryMain inventory = UIManager.Instance.GetViewByType(typeof(ViewInventoryMain)) as ViewInventoryMain;
        // The inventory view is opened with the hero's Info and the flag true.
        inventory.OpenView(_selHero.Info,true);
    }
	
    /// <summary>
    /// For each of four buttons, the existing EventButton is reused or one is added, then that
    /// button's tip type is registered. Checking first avoids adding a second component.
    /// </summary>
    void RegiestTipEvent()
    {
        EventButton btn = btnClose.GetComponent<EventButton>();
        if(btn == null)
            btn = btnClose.gameObject.AddComponent<EventButton>();
        btn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnHeroInfoBack);

        btn = btnAddExp.GetComponent<EventButton>();
        if(btn == null)
            btn = btnAddExp.gameObject.AddComponent<EventButton>();
        btn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnAddExp);

        btn = btnReturn.GetComponent<EventButton>();
        if(btn == null)
            btn = btnReturn.gameObject.AddComponent<EventButton>();
        btn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnHeroInfoReturn);

        btn = btnCureLife.GetComponent<EventButton>();
        if(btn == null)
            btn = btnCureLife.gameObject.AddComponent<EventButton>();
        btn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnAddHeroHP);
    }
}
