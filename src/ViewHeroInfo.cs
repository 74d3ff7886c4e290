/*
 * Shows one hero's title and icon, a single equipment slot with its stat lines, and the hero's
 * rune slots. OpenView stores the hero and equipment and plays the open animation when the view is
 * inactive. RefreshView has nothing to show until a hero is stored. RefreshView writes the title
 * and icon, then RefreshViewData turns the stored equipment into slot data and refreshes the rune
 * list. Selecting the equipment slot calls the inventory info panel's Hide and moves the
 * background to z -30; the panel's close callback moves it back to z 10. Selecting a rune opens
 * the rune upgrade result view.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewHeroInfo")]
class ViewHeroInfo : ViewBase
{
    public UILabel viewTitle;

    public UISprite heroIcon;

    public ItemButton btnBack;

    public ItemHeroEquipmentSlot equipSlot;

    public ItemInventoryInfo itemInventoryInfo;

    public PanelHeroRuneSlotList RuneSlotList;

    HeroInfo _selHero;
    EquipmentInfo _equipmentInfo;

    public override float ZPos { get { return -70; } }

    public override bool IsShowBackground()
    {
        return true;
    }


    public void OpenView(HeroInfo heroInfo,EquipmentInfo equipmentInfo)
    {
        // The back button callback is registered again on every OpenView call, not once in an init
        // step.
        btnBack.SetBtnCallback(0, ReturnView);
        _equipmentInfo = equipmentInfo;
        _selHero = heroInfo;
        // The animation plays only when the view is inactive; calling OpenView while it is already
        // shown just replaces the stored hero and equipment.
        if (!gameObject.activeSelf)
        {
            ActiveAnim(true);
        }
    }


    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void RefreshView()
    {
        base.RefreshView();
        if (_selHero == null)
            return;
        // Both the name key and the sprite come from the HeroName enum name: for an enum name X
        // the key is "HERO_NAME_X", and the title reads name, then an open parenthesis, the
        // localized level label, the level number and a close parenthesis.
        viewTitle.text = string.Format("{0}({1}{2})", Localization.instance.Get("HERO_NAME_" + ((AutoGenerate.Type.HeroName)_selHero.HeroName).ToString()), Localization.instance.Get("HERO_LEVEL"), _selHero.Level);
        heroIcon.spriteName = ((AutoGenerate.Type.HeroName)_selHero.HeroName).ToString();
        RefreshViewData();
        // The inventory info panel is switched off on every refresh, so it starts hidden whatever
        // state the last selection left it in.
        itemInventoryInfo.gameObject.SetActive(false);
    }


    /// <summary>
    /// Registered as the slot's select callback only while equipment is stored; idx is not read. It
    /// passes false and CloseCallback to the panel's Hide, then moves the background to z -30.
    /// CloseCallback later sets z back to 10.
    /// </summary>
    void OnSelEquip(int idx)
    {
        if (_equipmentInfo != null)
        {
            EquipmentInfo info = _equipmentInfo;
            if (info != null)
            {

                itemInventoryInfo.Hide(false, CloseCallback);
                SetBackgroundZ(-30);

            }
        }
    }

    void CloseCallback(int idx)
    {
        SetBackgroundZ(10);
    }

    /// <summary>
    /// Only the z of the local position changes; x and y are kept. With no background it does
    /// nothing.
    /// </summary>
    void SetBackgroundZ(float z)
    {
        if (_background != null)
        {
            Vector3 localPos = _background.transform.localPosition;
            localPos.z = z;
            _background.transform.localPosition = localPos;
        }
    }

    /// <summary>
    /// idx indexes the hero's slot list. Only an unlocked slot whose equipped rune id is zero or
    /// more goes further, and a missing rune record or missing view ends the call with nothing
    /// opened.
    /// </summary>
    void OnSelRune(int idx)
    {
        Message.HeroSlotInfoMarco slotInfo = _selHero.heroSlotInfoList[idx];
        if (slotInfo.Unlocked && slotInfo.RuneIdEquiped >= 0)
        {
            RuneInfo info = RuneManager.GetRuneInfo(slotInfo.RuneIdEquiped);
            if (info == null)
            {
                return;
            }
            ViewRuneUpgradeResult view = UIManager.Instance.GetViewByType(typeof(ViewRuneUpgradeResult)) as ViewRuneUpgradeResult;
            if (view == null)
            {
                return;
            }
            view.OpenView(info,true);
        }
    }

    /// <summary>
    /// The defaults (type -1, icon "Inventory", no select callback) stay in place when no equipment
    /// is stored.
    /// </summary>
    void RefreshViewData()
    {
        if (_selHero == null)
            return;
        ItemHeroEquipSlotData data = new ItemHeroEquipSlotData();
        data.epuipType = -1;
        data.icon = "Inventory";
        if (_equipmentInfo != null)
        {
            data.delSel = OnSelEquip;
            itemInventoryInfo.FillData(_equipmentInfo);
            data.epuipType = (int)_equipmentInfo.EquipName;
            // The name is wrapped in an NGUI colour tag picked by quality and closed with "[-]".
            data.epuipName = string.Format("[{0}]{1}[-]", EquipmentInfo.GetEquipColorByQuanlity((EquipmentInfo.QualityType)_equipmentInfo.Quality), EquipmentInfo.GetEquipmentName((AutoGenerate.Type.EquipName)_equipmentInfo.EquipName));
            // An owner-bound item shows the localized owner hero name followed by the "only"
            // suffix. An empty owner gives an empty line.
            if (_equipmentInfo.EquipOwner != string.Empty)
            {
                data.epuipOnlyOwner = Localization.instance.Get("HERO_NAME_" + _equipmentInfo.EquipOwner) + Localization.instance.Get("EQUIP_TYPE_ONLY");
            }
            else
            {
                data.epuipOnlyOwner = string.Empty;
            }
            data.icon = EquipmentInfo.GetIconNameFromNameType((int)_equipmentInfo.EquipName);

            // Each stat line adds one entry to each of addedTitle, addedValue and addedPositive,
            // in the same order, so index i of the three lists describes the same line. A value of
            // exactly zero still counts as positive.
            if (_equipmentInfo.IsBelongFilter(InventoryFilterType.HeroHp))
            {
                data.addedTitle.Add(Localization.instance.Get("HEROS_HP"));
                // HeroLife is floored, so 12.7 shows "12" and -3.2 shows "-4".
                data.addedValue.Add(Mathf.FloorToInt(_equipmentInfo.HeroLife) + string.Empty);
                data.addedPositive.Add(_equipmentInfo.HeroLife >= 0);
            }
            if (_equipmentInfo.IsBelongFilter(InventoryFilterType.HeroDps))
            {
                data.addedTitle.Add(Localization.instance.Get("HEROS_DPS"));
                data.addedValue.Add(ItemProgressBar.ValueStrByType(_equipmentInfo.HeroDps, ItemProgressBar.ProgressType.Common));
                data.addedPositive.Add(_equipmentInfo.HeroDps >= 0);
            }
            if (_equipmentInfo.IsBelongFilter(InventoryFilterType.TroopHp))
            {
                data.addedTitle.Add(Localization.instance.Get("TROOPS_HP"));
                // Troop percentages are stored as fractions: 0.15 becomes 15 before formatting,
                // and "%" is appended.
                data.addedValue.Add(ItemProgressBar.ValueStrByType(_equipmentInfo.TroopLifePercent *100, ItemProgressBar.ProgressType.Common) + "%");
                data.addedPositive.Add(_equipmentInfo.TroopLifePercent >= 0);
            }
            if (_equipmentInfo.IsBelongFilter(InventoryFilterType.TroopDps))
            {
                data.addedTitle.Add(Localization.instance.Get("TROOPS_DPS"));
                data.addedValue.Add(ItemProgressBar.ValueStrByType(_equipmentInfo.TroopDpsPercent * 100, ItemProgressBar.ProgressType.Common) + "%");
                data.addedPositive.Add(_equipmentInfo.TroopDpsPercent >= 0);
            }
            // Luck does not depend on the filter checks and is shown only when nonzero.
            if (_equipmentInfo.AddLuck != 0)
            {
                data.addedTitle.Add(Localization.instance.Get("YOUR_LUCK"));
                data.addedValue.Add(ItemProgressBar.ValueStrByType(_equipmentInfo.AddLuck, ItemProgressBar.ProgressType.Common));
                data.addedPositive.Add(_equipmentInfo.AddLuck >= 0);
            }

            // Skill lines appear only for a skill id above zero. Each title is the localized skill
            // prefix, a space, then the localized stat word.
            if (_equipmentInfo.EquipAffectHeroSkill > 0)
            {
                AutoGenerate.Type.HeroSkill heroSkill = (AutoGenerate.Type.HeroSkill)_equipmentInfo.EquipAffectHeroSkill;
                string title = string.Empty;
                string value = string.Empty;
                // Damage, PetLife and PetDamage are hidden below a magnitude of 0.001, so 0.0005
                // is not shown. Number, Duration, CastDistance and Amount are hidden only when
                // exactly zero.
                if (System.Math.Abs(_equipmentInfo.Damage) > 0.001)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("DAMAGE");
                    value = ItemProgressBar.ValueStrByType(_equipmentInfo.Damage * 100, ItemProgressBar.ProgressType.Common) + "%";
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.Damage >= 0);
                }

                if (_equipmentInfo.Number != 0)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("QUANTITY");
                    // Number, Duration, CastDistance and Amount are shown as raw values with no
                    // formatting or percent sign.
                    value = _equipmentInfo.Number + string.Empty;
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.Number >= 0);
                }

                if (_equipmentInfo.Duration != 0)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("DURATION");
                    value = _equipmentInfo.Duration + string.Empty;
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.Duration >= 0);
                }

                if (_equipmentInfo.CastDistance != 0)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("RADIUS");
                    value = _equipmentInfo.CastDistance + string.Empty;
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.CastDistance >= 0);
                }

                if (_equipmentInfo.Amount != 0)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("AMOUNT");
                    value = _equipmentInfo.Amount + string.Empty;
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.Amount >= 0);
                }

                if (System.Math.Abs(_equipmentInfo.PetLife) > 0.001)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("PETHP");
                    value = ItemProgressBar.ValueStrByType(_equipmentInfo.PetLife * 100, ItemProgressBar.ProgressType.Common) + "%";
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.PetLife >= 0);
                }

                if (System.Math.Abs(_equipmentInfo.PetDamage) > 0.001)
                {
                    title = Localization.instance.Get("EQUIP_AFFECT_HERO_SKILL_" + heroSkill.ToString()) + " " + Localization.instance.Get("PETATK");
                    value = ItemProgressBar.ValueStrByType(_equipmentInfo.PetDamage * 100, ItemProgressBar.ProgressType.Common) + "%";
                    data.addedTitle.Add(title);
                    data.addedValue.Add(value);
                    data.addedPositive.Add(_equipmentInfo.PetDamage >= 0);
                }

            }

        }
        else
        {
            // Without equipment the slot gets no select callback, so OnSelEquip is never wired to
            // it.
            data.delSel = null;
        }
        // The slot is filled only after every stat line has been added. The rune list is refreshed
        // last, with OnSelRune as its callback.
        equipSlot.FillData(data);
        RuneSlotList.RefreshItemsByHero(_selHero,OnSelRune);

    }

}
