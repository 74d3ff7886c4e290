/*
 * Builds the row of action buttons and the title label for the actor currently selected, and
 * carries out the action of whichever button is clicked. RefreshItemsByData(actor) reads the
 * actor's kind, its state and the game mode, fills _datas with one FuncType entry per button, and
 * passes the list to the PanelGrid base to display. FillDataByItemData binds each button to
 * OnShowBuildingFunc and sets up its tip and event locking. A click dispatches on the entry's
 * FuncType to open a view, show a confirm box or act on the cached selection fields. Several of
 * these actions call the parameterless refresh to rebuild the bar. While the panel is active,
 * Update repaints the speed cost and the buff title every frame, so a refresh must have set the
 * selection fields first.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Adds the panel to Unity's Add Component menu under UI/Panels.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBuildingFuncToolBar")]
class PanelBuildingFuncToolBar : PanelGrid
{
    /// <summary>
    /// Action kinds a button can carry. Each value is stored as an int in ItemDataBase.type and
    /// cast back in the click, tip and event-lock handlers, so reordering members changes what
    /// stored values mean. The first member is zero and each following member is one higher.
    /// </summary>
    public enum FuncType
    {
        Info = 0,
        InfoRebuild,
        Rebuild,
        /// <summary>
        /// Labelled with FUNC_UPGRADE and opens ViewBuildingUpgrade; it has no link to the Unity
        /// Update method of this class.
        /// </summary>
        Update,
        Cancel,
        /// <summary>
        /// The only entry whose cost Update rebuilds every frame from the actor's remaining worker
        /// time.
        /// </summary>
        Speed,
        TrainingTroops,//训练部队
        ResearchTroops,//研究部队
        GoldCollect,
        ManaCollect,
        Remove,
		Donate,			//捐献
		ClanInfo,
        Gamble,			// 夺宝
        Heros,
        SelLine,
        RotLine,
		RemoveAdorning,
        ReFill,         // 补充弹药
        CheckOldCity,   // 查看上次防御建筑布局
        Challenge,      // 发起挑战
        RuneEquip,      // 符文装备
    }
    
    /// <summary>
    /// Written by RefreshItemsByData, and for every building except traps also rewritten every
    /// frame by Update.
    /// </summary>
    public UILabel title;

    /// <summary>
    /// Selection captured by the last refresh that passed the event check. The typed fields below
    /// hold the same actor cast to each kind, null where the cast fails, and the click handlers
    /// branch on which one is set.
    /// </summary>
    private ActorBase _selActor = null;
    private BuildingBase _selBuilding = null;
    private AdorningBase _selAdorning = null;
    private SundryBase _selSundry = null;

    /// <summary>
    /// Entries for the buttons currently shown, in display order. Update and FillItemData rely on
    /// index i here matching _buttons[i] in the base grid.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    /// <summary>
    /// Runs every frame and does nothing while the panel is inactive.
    /// </summary>
    void Update()
    {
        if (this.IsActive())
        {
            // Only Speed entries are rebuilt here, so the crystal cost follows the shrinking
            // remaining time; every other entry keeps the data from the last refresh.
            for (int i = 0; i < _datas.Count; ++i)
            {
                if (_datas[i].type == (int)PanelBuildingFuncToolBar.FuncType.Speed)
                {
                    ItemFuncToolData itemData = new ItemFuncToolData();
                    itemData.func = Localization.instance.Get("FUNC_SPEED");
                    itemData.type = (int)PanelBuildingFuncToolBar.FuncType.Speed;
                    itemData.icon = "Crystal";
                    // Uses the same NeedCostCrystal2Speed formula as the Speed click handler, so
                    // the button and the confirm box show the same price.
                    itemData.cost = ResourceManager.NeedCostCrystal2Speed(_selActor.WorkerProcessLeftTime);
                    // Rebinds the existing button at index i in place instead of rebuilding the
                    // whole grid.
                    FillItemData(i, itemData);
                }
            }

            // 更新倍数
            var useActor = _selActor as BuildingBase;
            // Traps are skipped because the refresh gives them a refill-count title, which this
            // per-frame title would otherwise overwrite.
            if (useActor != null && !(useActor is BuildingTrap))
            {
                var buff = useActor.GetBuff();
                if (buff != null)
                {
                    // The effect value counts as the extra fraction, and the multiplier shown is 1
                    // plus it. For example, 0.5 displays as x1.5.
                    float effValue = buff.GetTotalEffectValue(1f);
                    if (effValue > 0f)
                    {
                        long leftTime = buff.GetAffectLeftTime();
                        // With no remaining time, only the multiplier is shown. Otherwise
                        // SecondFormatToString adds the countdown after the dash. The [00ff00] and
                        // [-] markers are NGUI colour tags that paint the buff line green.
                        if (leftTime <= 0)
                        {
                            title.text = string.Format("{0} ({1}{2})\n[00ff00]{3}x{4}[-]", useActor.BuildingName, Localization.instance.Get("INFO_LEVEL"), useActor.BuildingLevel, useActor.GetBuffSpeedDescription(), 1f + buff.GetTotalEffectValue(1f));
                        }
                        else
                        {
                            title.text = string.Format("{0} ({1}{2})\n[00ff00]{3}x{4} ─ {5}[-]", useActor.BuildingName, Localization.instance.Get("INFO_LEVEL"), useActor.BuildingLevel, useActor.GetBuffSpeedDescription(), 1f + buff.GetTotalEffectValue(1f), TimerManager.SecondFormatToString(leftTime, 2));                            
                        }
                    }
                    else
                    {
                        // When there is no buff, or its effect is not positive, the title is just
                        // the name, the localized level prefix and the level number.
                        title.text = string.Format("{0} ({1}{2})", useActor.BuildingName, Localization.instance.Get("INFO_LEVEL"), useActor.BuildingLevel);
                    }
                }
                else
                {
                    title.text = string.Format("{0} ({1}{2})", useActor.BuildingName, Localization.instance.Get("INFO_LEVEL"), useActor.BuildingLevel);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the title and the button list for actor, and hides the panel when nothing is left
    /// to show. The title is written before the event check and before the selection update, so a
    /// panel that is then hidden can hold the new title while the selection fields still point at
    /// the previous actor.
    /// </summary>
    public void RefreshItemsByData(ActorBase actor)
    {
        // A null actor only hides the panel; the cached selection is left as it was.
        if (actor == null)
        {
            this.DeActive();
            return;
        }

        // Mirrors the title logic in Update, so the buff multiplier is already shown before the
        // next frame runs.
        BuildingBase tempBuilding = actor as BuildingBase;
        if (tempBuilding != null)
        {
            var buff = tempBuilding.GetBuff();
            if (buff != null)
            {
                float effValue = buff.GetTotalEffectValue(1f);
                if (effValue > 0f)
                {
                    long leftTime = buff.GetAffectLeftTime();
                    if (leftTime <= 0)
                    {
                        title.text = string.Format("{0} ({1}{2})\n[00ff00]{3}x{4}[-]", tempBuilding.BuildingName, Localization.instance.Get("INFO_LEVEL"), tempBuilding.BuildingLevel, tempBuilding.GetBuffSpeedDescription(), 1f + buff.GetTotalEffectValue(1f));
                    }
                    else
                    {
                        title.text = string.Format("{0} ({1}{2})\n[00ff00]{3}x{4} ─ {5}[-]", tempBuilding.BuildingName, Localization.instance.Get("INFO_LEVEL"), tempBuilding.BuildingLevel, tempBuilding.GetBuffSpeedDescription(), 1f + buff.GetTotalEffectValue(1f), TimerManager.SecondFormatToString(leftTime, 2));                        
                    }
                }
                else
                {
                    title.text = string.Format("{0} ({1}{2})", tempBuilding.BuildingName, Localization.instance.Get("INFO_LEVEL"), tempBuilding.BuildingLevel);
                }
            }
            else
            {
                title.text = string.Format("{0} ({1}{2})", tempBuilding.BuildingName, Localization.instance.Get("INFO_LEVEL"), tempBuilding.BuildingLevel);
            }
        }
        else if (actor is AdorningBase)
        {
            var adorning = actor as AdorningBase;
            // An adornment gets its effect description on a green second line whenever the store
            // panel returns a non-empty one.
            string effectDesc = PanelBuildingStore.GetAdorningEffectDesc((AdorningType)adorning.AdorningType);
            if (!string.IsNullOrEmpty(effectDesc))
            {
                title.text = string.Format("{0}\n[00ff00]{1}[-]", adorning.BuildingName, effectDesc);
            }
            else
            {
                title.text = adorning.BuildingName;
            }
        }
        else
        {
            // Any actor that is neither a building nor an adornment shows only its name.
            title.text = actor.BuildingName;
        }

        // When this check fails, the panel hides before the selection fields and _datas are
        // touched, so the earlier selection and list stay in place.
        if (!EventManage.Instance.SelectBuildingIsEventBuilding())
        {
            this.DeActive();
            return;
        }

        // The branches below test the building cast first, then the sundry cast, then the
        // adornment cast, and use only the first that is non-null.
        _selActor = actor;
        _selBuilding = actor as BuildingBase;
        _selSundry = actor as SundryBase;
		_selAdorning = actor as AdorningBase;
        // Cleared before filling, so entries from a previous actor never carry over.
        _datas.Clear();

        ItemFuncToolData tempData;
        // 建造/升级
        if (_selBuilding != null)
        {
            // A destroyed building gets no toolbar at all.
            if(_selBuilding.IsDestroyed())
            {
                this.DeActive();
                return ;
            }
            // 查看
            if (_selBuilding.BuildingLevel > 0)
            {
                // A building above level zero always gets Info as its first entry.
                tempData = new ItemFuncToolData();
                tempData.func = Localization.instance.Get("FUNC_INFO");
                tempData.icon = "Info";
                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Info;
                _datas.Add(tempData);
            }
            else if ((int)Level.Instance.gameScene.GameMode == 0 && _selBuilding.BuildingType == (int)BuildingType.AllianceCenter) // 被摧毁的联盟大厅
            {
				// In GameMode 0, a level-zero alliance center gets a ruin title and an
				// Info-labelled entry typed InfoRebuild, which opens the rebuild view instead of
				// the normal info view.
				title.text = Localization.instance.Get ("ALLIANCECENTER_RUIN");

				tempData = new ItemFuncToolData();
				tempData.func = Localization.instance.Get("FUNC_INFO");
				tempData.icon = "Info";
				tempData.type = (int)PanelBuildingFuncToolBar.FuncType.InfoRebuild;
				_datas.Add(tempData);
			}

            // Every further building action needs GameMode 0. In other modes a building keeps at
            // most its Info or InfoRebuild entry.
            if ((int)Level.Instance.gameScene.GameMode == 0)
            {
                // Upgrade is offered only for levels above zero that CanUpgrade allows. Its cost
                // is gold for a Gold CostType; any other CostType shows the mana cost with the
                // Energy icon.
                if (_selBuilding.BuildingLevel > 0 && _selBuilding.CanUpgrade())
                {
                    // 升级
                    tempData = new ItemFuncToolData();
                    tempData.func = Localization.instance.Get("FUNC_UPGRADE");
                    tempData.icon = "Upgrade";
                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Update;
                    if (_selBuilding.CostType == CostType.Gold)
                    {
                        tempData.cost = _selBuilding.UpgradingCostGold;
                        tempData.costIcon = "Gold";
                    }
                    else
                    {
                        tempData.cost = _selBuilding.UpgradingCostMana;
                        tempData.costIcon = "Energy";
                    }
                    _datas.Add(tempData);
                }

                // While the building is repairing, no cancel, speed, type-specific or rune entries
                // are added.
                if (!_selBuilding.IsRepairing())
                {
                    // An upgrading building gets Cancel and Speed in place of its type-specific
                    // actions; the rune entry below is still considered.
                    if (_selBuilding.IsUpgrading())
                    {
                        tempData = new ItemFuncToolData();
                        tempData.func = Localization.instance.Get("FUNC_CANCEL");
                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Cancel;
                        tempData.icon = "Cancel";
                        _datas.Add(tempData);

                        tempData = new ItemFuncToolData();
                        tempData.func = Localization.instance.Get("FUNC_SPEED");
                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Speed;
                        tempData.icon = "Crystal";
                        // This is the starting cost; Update keeps it current each frame while the
                        // panel is active.
                        tempData.cost = ResourceManager.NeedCostCrystal2Speed(_selActor.WorkerProcessLeftTime);
                        _datas.Add(tempData);
                    }
                    else
                    {
                        // Each building type adds its own actions, and cases that only break add
                        // nothing. Any type not listed throws ArgumentOutOfRangeException, so
                        // every BuildingType value that can reach here needs a case.
                        switch ((BuildingType)_selBuilding.BuildingType)
                        {
                            case BuildingType.Main:
                                break;
                            case BuildingType.ResearchCenter:
                                tempData = new ItemFuncToolData();
                                tempData.func = Localization.instance.Get("RESEARCHCENTER_OPEN");
                                tempData.icon = "ReSearchOpen";
                                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.ResearchTroops;
                                _datas.Add(tempData);
                                break;
                            case BuildingType.AllianceCenter:
                                // At level zero the center is a ruin and offers Rebuild, priced
                                // like an upgrade in gold or mana by CostType.
                                if (_selBuilding.BuildingLevel == 0)
                                {
                                    if (!_selBuilding.IsUpgrading())
                                    {
                                        tempData = new ItemFuncToolData();
                                        tempData.func = Localization.instance.Get("FUNC_REBUILD");
                                        tempData.icon = "Upgrade";
                                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Rebuild;
                                        if (_selBuilding.CostType == CostType.Gold)
                                        {
                                            tempData.cost = _selBuilding.UpgradingCostGold;
                                            tempData.costIcon = "Gold";
                                        }
                                        else
                                        {
                                            tempData.cost = _selBuilding.UpgradingCostMana;
                                            tempData.costIcon = "Energy";
                                        }
                                        _datas.Add(tempData);
                                    }
                                }
                                else
                                {
                                    // A built center always offers clan info. Donate is added only
                                    // for a player in a clan; it is enabled by CanRequestDonate
                                    // and given a count of -1.
                                    tempData = new ItemFuncToolData();
                                    tempData.func = Localization.instance.Get("MESSAGE_ALLIANCE");
                                    tempData.icon = "Allies";
                                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.ClanInfo;
                                    _datas.Add(tempData);
                                    if (Level.Instance.PlayerRole.ClanManager.HasClan())
                                    {
                                        tempData = new ItemFuncToolData();
                                        tempData.func = Localization.instance.Get("ALLIANCECENTER_DONATE");
                                        tempData.icon = "Request";
                                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Donate;
                                        tempData.bEnable = Level.Instance.PlayerRole.ClanManager.CanRequestDonate();
                                        tempData.count = -1;
                                        _datas.Add(tempData);
                                    }
                                }
                                break;
                            case BuildingType.GoldMine:
                                BuildingGoldMine goldMine = _selBuilding as BuildingGoldMine;
                                // Collect appears only while the mine's Resource is above zero.
                                if (goldMine != null && goldMine.Resource > 0)
                                {
                                    tempData = new ItemFuncToolData();
                                    tempData.func = Localization.instance.Get("FUNC_COLLECT");
                                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.GoldCollect;
                                    tempData.icon = "Gold";
                                    _datas.Add(tempData);
                                }
                                break;
                            case BuildingType.ManaSource:
                                BuildingManaSource manaSource = _selBuilding as BuildingManaSource;
                                // Same rule as the gold mine, for mana.
                                if (manaSource != null && manaSource.Resource > 0)
                                {
                                    tempData = new ItemFuncToolData();
                                    tempData.func = Localization.instance.Get("FUNC_COLLECT");
                                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.ManaCollect;
                                    tempData.icon = "Energy";
                                    _datas.Add(tempData);
                                }
                                break;
                            case BuildingType.GoldStorage:
                                break;
                            case BuildingType.ManaStorage:
                                break;
                            case BuildingType.Barracks:
                                // Barracks always offer the training view.
                                tempData = new ItemFuncToolData();
                                tempData.func = Localization.instance.Get("BARRACKS_OPEN");
                                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.TrainingTroops;
                                tempData.icon = "Train";
                                _datas.Add(tempData);
                                break;
                            case BuildingType.Camp:
                                break;
                            case BuildingType.Shrine:
                                tempData = new ItemFuncToolData();
                                tempData.func = Localization.instance.Get("HEROS");
                                tempData.icon = "Heroes";
                                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Heros;
                                _datas.Add(tempData);
                                break;
                            case BuildingType.Wall:
                                BuildingWall wall = _selBuilding as BuildingWall;
                                // A wall that can select a line gets SelLine. Once a line is
                                // selected, _datas is cleared so that RotLine is the only button,
                                // which drops the Info and Upgrade entries added above.
                                if (wall != null && wall.CanSelLienWalls())
                                {
                                    if (!wall.HasSelLineWalls())
                                    {
                                        tempData = new ItemFuncToolData();
                                        tempData.func = Localization.instance.Get("SELECT_LINE");
                                        tempData.icon = "SelRow";
                                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.SelLine;
                                        _datas.Add(tempData);
                                    }
                                    else
                                    {
                                        _datas.Clear();
                                        tempData = new ItemFuncToolData();
                                        tempData.func = Localization.instance.Get("ROT_LINE");
                                        tempData.icon = "RoWall";
                                        tempData.type = (int)PanelBuildingFuncToolBar.FuncType.RotLine;
                                        _datas.Add(tempData);
                                    }
                                }
                                break;
                            case BuildingType.Tower1:
                                break;
                            case BuildingType.Tower2:
                                break;
                            case BuildingType.Tower3:
                                break;
                            case BuildingType.Tower4:
                                break;
                            case BuildingType.Tower5:
                                break;
                            case BuildingType.Tower6:
                                break;
                            case BuildingType.Tower7:
                                break;
                            case BuildingType.Trap:
                            case BuildingType.HeavyTrap:
                            case BuildingType.FogTrap:
                            case BuildingType.FrostTrap:
                                if ((int)Level.Instance.gameScene.GameMode == 0)
                                {
                                    // The title shows the refill label and the left and maximum
                                    // counts. For example, with 3 left out of 5 it reads the name,
                                    // then a line with the label and 3/5. Refill is offered only
                                    // when FillCost is above zero.
                                    var trap = _selBuilding as BuildingTrap;
                                    if (trap != null)
                                    {
                                        title.text = string.Format("{0}\n({1}{2}/{3})", trap.BuildingName, Localization.instance.Get("INFO_REFILL"), trap.TrapLeftCount, trap.MaxFillCount);
                                        if (trap.FillCost > 0)
                                        {
                                            ItemFuncToolData itemData = new ItemFuncToolData();
                                            itemData.func = Localization.instance.Get("FUNC_REFILL");
                                            itemData.type = (int)PanelBuildingFuncToolBar.FuncType.ReFill;
                                            itemData.icon = "Refill";
                                            itemData.costIcon = "Crystal";
                                            itemData.cost = trap.FillCost;
                                            _datas.Add(itemData);
                                        }
                                    }
                                }
                                break;
                            case BuildingType.WorkerShack:
                                break;
                            case BuildingType.Arena:
                                // An arena always gets these two entries. The challenge button
                                // carries the player's current ChallengeCount as its count.
                                ItemFuncToolData checkOldCityData = new ItemFuncToolData();
                                checkOldCityData.func = Localization.instance.Get("CHECK_OLD_CITY");
                                checkOldCityData.type = (int)FuncType.CheckOldCity;
                                checkOldCityData.icon = "CheckOldCity";
                                _datas.Add(checkOldCityData);
                                ItemFuncToolData itemData2 = new ItemFuncToolData();
                                itemData2.func = Localization.instance.Get("CHALLENGE_START");
                                itemData2.type = (int)FuncType.Challenge;
                                itemData2.icon = "Challenge";
                                itemData2.count = Level.Instance.PlayerRole.ChallengeCount;
                                _datas.Add(itemData2);
                                break;
                            case BuildingType.LuckyHouse:
                                tempData = new ItemFuncToolData();
                                tempData.func = Localization.instance.Get("GAMBLE");
                                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Gamble;
                                tempData.icon = "Gamble";
                                _datas.Add(tempData);
                                break;
                            default:
                                throw new System.ArgumentOutOfRangeException();
                        }
                    }

                    // Shows the sprite of the equipped rune from the rune atlas. When GetRuneInfo
                    // returns null for the equipped id, a RuneNotEquip placeholder from the view
                    // atlas is shown instead.
                    if (_selBuilding.CanEquipRune())
                    {
                        ItemFuncToolData itemData = new ItemFuncToolData();
                        int runeID = _selBuilding.GetRuneEquipId();
                        var runeInfo = RuneManager.GetRuneInfo(runeID);
                        if (runeInfo != null)
                        {
                            itemData.atlas = ConfigManager.Instance.GetRuneAtlas();
                            itemData.icon = runeInfo.SpriteName;
                        }
                        else
                        {
                            itemData.atlas = ConfigManager.Instance.GetViewAtlas();
                            itemData.icon = "RuneNotEquip";
                        }
                        itemData.func = Localization.instance.Get("ITEM_RUNE");
                        itemData.type = (int)FuncType.RuneEquip;
                        _datas.Add(itemData);
                    }
                }
            }
        }
        // 拆除/交付
        else if (_selSundry != null)
        {
            // Sundries get actions only in GameMode 0. While a worker is processing one it gets
            // Cancel; otherwise it gets Remove, with RemoveCost truncated to int and its icon
            // taken from CostType.
            if ((int)Level.Instance.gameScene.GameMode == 0)
            {
                if (_selSundry.IsWorkerProcessing())
                {
                    tempData = new ItemFuncToolData();
                    tempData.func = Localization.instance.Get("FUNC_CANCEL");
                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Cancel;
                    tempData.icon = "Builder";
                    _datas.Add(tempData);
                }
                else
                {
                    tempData = new ItemFuncToolData();
                    tempData.func = Localization.instance.Get("FUNC_REMOVE");
                    tempData.type = (int)PanelBuildingFuncToolBar.FuncType.Remove;
                    tempData.cost = (int)_selSundry.RemoveCost;
                    tempData.icon = ResourceManager.GetCostTypeIcon(_selSundry.CostType);
                    _datas.Add(tempData);
                }
            }
        }
        else if (_selAdorning != null)
        {
            // In GameMode 0 an adornment gets a single remove entry, priced only later in the
            // confirm box.
            if ((int)Level.Instance.gameScene.GameMode == 0)
            {
                tempData = new ItemFuncToolData();
                tempData.func = Localization.instance.Get("FUNC_REMOVE");
                tempData.type = (int)PanelBuildingFuncToolBar.FuncType.RemoveAdorning;
                tempData.icon = "Builder";
                _datas.Add(tempData);
            }
        }

        // An empty list hides the panel instead of showing an empty grid. For example, a
        // level-zero building other than the alliance center, in a GameMode other than 0, collects
        // no entries.
        if (_datas.Count <= 0)
        {
            this.DeActive();
            return;
        }

        // Passes the finished list to the base-class overload that displays it.
        RefreshItemsByData(_datas, false);
    }

    /// <summary>
    /// Re-runs the refresh for the cached selection after actions that change the actor. If the
    /// scene is a SceneBuilding whose current selection differs, the cache is dropped first, so the
    /// refresh receives null and hides the panel.
    /// </summary>
    public void RefreshItemsByData()
    {
        var sceneBuilding = Level.Instance.gameScene as SceneBuilding;
        if (sceneBuilding != null && _selActor != sceneBuilding.GetCurSelActor())
        {
            _selActor = null;
        }
        RefreshItemsByData(_selActor);
    }

    /// <summary>
    /// Clears only _selActor; the typed fields keep their references until the next refresh.
    /// </summary>
    public void ClearSelBuilding()
    {
        _selActor = null;
    }
	
    //建造/升级
    void DelOnUpgrade()
    {
        // Completion callback of the resource Cost call: calls UpgradeLevelUnsafe on the selected
        // building, then switches to ViewInterface.
        _selBuilding.UpgradeLevelUnsafe();
        UIManager.Instance.GotoView(typeof(ViewInterface), false);
    }
    
    void DelWorkerDoUpgrade()
    {
        // Follow-up handed to the missing-worker popup. It charges gold or mana by CostType, the
        // same way as the Rebuild click, and then runs DelOnUpgrade.
        Level.Instance.PlayerRole.ResourceManager.Cost(_selBuilding.CostType, _selBuilding.CostType == CostType.Gold ? _selBuilding.UpgradingCostGold: _selBuilding.UpgradingCostMana, true, DelOnUpgrade);
    }

    /// <summary>
    /// Click handler bound to every button, where type is the entry's FuncType as an int. The
    /// handlers use the selection fields captured at the last refresh, not the scene's current
    /// selection.
    /// </summary>
    void OnShowBuildingFunc(int type)
    {
        FuncType funcType = (FuncType) type;
        switch (funcType)
        {
            case FuncType.Info:
                ViewBuildingInfo viewBuildingInfo = UIManager.Instance.GetViewByType(typeof(ViewBuildingInfo)) as ViewBuildingInfo;
                if(viewBuildingInfo != null)
                {
                    viewBuildingInfo.OpenView(_selBuilding);
                }
                break;
            case FuncType.InfoRebuild:
                ViewClanRebuild viewClanRebuild = UIManager.Instance.GetViewByType(typeof(ViewClanRebuild)) as ViewClanRebuild;
                if (viewClanRebuild != null)
                {
                    viewClanRebuild.OpenView(_selBuilding);
                }
                break;
            case FuncType.Rebuild:
				// With an idle worker, the cost is charged right away with DelOnUpgrade as the
				// callback. Otherwise the missing-worker popup opens with DelWorkerDoUpgrade as
				// its follow-up.
				if( WorkerManage.Instance.IsHaveLeisureWorker )
				{	
					Level.Instance.PlayerRole.ResourceManager.Cost(_selBuilding.CostType, _selBuilding.CostType == CostType.Gold?_selBuilding.UpgradingCostGold:_selBuilding.UpgradingCostMana, true, DelOnUpgrade);
				}else {
					WorkerManage.Instance.WorkerLackPopWindow(DelWorkerDoUpgrade);
				}
                break;
            // For a building, the confirm text names it through the localization key made of its
            // BuildingType enum name plus _NAME. A null building takes the sundry path, which uses
            // the obstacle text and the sundry's name. Both boxes confirm into OnCancelUpgrading.
            case FuncType.Cancel:
                //确认放弃升级
                if (_selBuilding != null)
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("STOP_UPGRADE"), UtilityEx.TranTextBySymbol(Localization.instance.Get("STOP_UPGRADE_CONTENT"), "&b&", Localization.instance.Get( ((BuildingType)_selBuilding.BuildingType) + "_NAME")), Localization.instance.Get("OKAY"), Localization.instance.Get("CANCEL"), OnCancelUpgrading);
                }
                else
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("STOP_REMOVE"), UtilityEx.TranTextBySymbol(Localization.instance.Get("STOP_REMOVE_CONTENT_OBSTACLES"), "&b&", _selSundry.BuildingName), Localization.instance.Get("OKAY"), Localization.instance.Get("CANCEL"), OnCancelUpgrading);
                }
                break;
            case FuncType.Update:
                // Opens the upgrade view for the selected building when that view exists.
                ViewBuildingUpgrade viewBuildingUpgrade = UIManager.Instance.GetViewByType(typeof(ViewBuildingUpgrade)) as ViewBuildingUpgrade;
                if(viewBuildingUpgrade != null)
                {
                    viewBuildingUpgrade.OpenView(_selBuilding);
                }
                break;
            case FuncType.Speed:
                // The price is computed once when the box opens, and RefreshSpeedUpgradingMsg
                // recomputes it while the box stays open. Only buildings open a box here: level
                // zero uses the construction wording and higher levels the upgrade wording.
                int speedCost = ResourceManager.NeedCostCrystal2Speed(_selActor.WorkerProcessLeftTime);
                if (_selBuilding != null)
                {
                    if (_selBuilding.BuildingLevel == 0)
                    {
                        //确认加速建造
                        MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("POP_SPEED_BUILD"), UtilityEx.TranTextBySymbol(Localization.instance.Get("DO_YOU_WANT_FINISH_CONSTRUCTION"),"&n&", speedCost + ""), speedCost + "", "Crystal", OnSpeedUpgrading, speedCost, RefreshSpeedUpgradingMsg);
                    }
                    else
                    {
                        //确认加速升级
                        MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("POP_SPEED_UPGRADE"), UtilityEx.TranTextBySymbol(Localization.instance.Get("DO_YOU_WANT_FINISH_UPGRADE"), "&n&", speedCost + ""), speedCost + "", "Crystal", OnSpeedUpgrading, speedCost, RefreshSpeedUpgradingMsg);
                    }
                }
                break;
            case FuncType.TrainingTroops:
                ViewTrainingTroops viewTrainingTroops = UIManager.Instance.GetViewByType(typeof (ViewTrainingTroops)) as ViewTrainingTroops;
                if (viewTrainingTroops != null) {
                    // Passes null when the selection is not a BuildingBarracks.
                    viewTrainingTroops.OpenView(_selBuilding as BuildingBarracks);
                }
                break;
            case FuncType.ResearchTroops://研究部队
                ViewResearchTroops viewResearchTroops = UIManager.Instance.GetViewByType(typeof(ViewResearchTroops)) as ViewResearchTroops;
                if (viewResearchTroops != null)
                {
                    viewResearchTroops.OpenView(_selBuilding as BuildingResearchCenter);
                }
                break;
            case FuncType.GoldCollect:
                BuildingGoldMine goldMine = _selBuilding as BuildingGoldMine;
                if (goldMine != null)
                {
                    // After collecting, the bar is rebuilt so that the entry follows the new
                    // Resource value; it disappears once Resource is no longer above zero.
                    goldMine.OnCollect(0);
                }
                RefreshItemsByData();
                break;
            case FuncType.ManaCollect:
                BuildingManaSource manaSource = _selBuilding as BuildingManaSource;
                if (manaSource != null)
                {
                    manaSource.OnCollect(0);
                }
                RefreshItemsByData();
                break;
            case FuncType.Remove:
                // Removal starts at once, without a confirm box.
                _selSundry.StartRemove();
                break;
            case FuncType.ClanInfo:
                // Opens the clan details view for a player in a clan, and the clan creation view
                // otherwise.
                if (Level.Instance.PlayerRole.ClanManager.HasClan())
                {
                    ViewClanDetails viewClanDetails = UIManager.Instance.GetViewByType(typeof(ViewClanDetails)) as ViewClanDetails;
                    if (viewClanDetails != null)
                    {
                        viewClanDetails.OpenView();
                    }
                }
                else
                {
                    ViewClanCreate viewClanCreate = UIManager.Instance.GetViewByType(typeof(ViewClanCreate)) as ViewClanCreate;
                    if (viewClanCreate != null)
                    {
                        viewClanCreate.OpenView();
                    }
                }
                break;
		    case FuncType.Donate:
                // The request goes out only outside the donate cooldown. The refresh then
                // re-evaluates CanRequestDonate for the button's enabled state.
                if (Level.Instance.PlayerRole.ClanManager.IsDonateNotInCd())
			    {
				    MailBoxManager.Instance.RequistDonate();
                    RefreshItemsByData();
                }
			    break;
            case FuncType.Gamble:
                {
                    ViewGamble viewGamble = UIManager.Instance.GetViewByType(typeof(ViewGamble)) as ViewGamble;
                    if (viewGamble != null)
                    {
                        viewGamble.OpenView(null, ViewGamble.OpenType.Open4Gamble);
                    }
                }
                break;
            case FuncType.Heros:
                // Acts only when the cached building is a shrine.
                if (_selBuilding != null && _selBuilding is BuildingShrine)
                {
                    ViewHeroHire viewHeroHire = UIManager.Instance.GetViewByType(typeof(ViewHeroHire)) as ViewHeroHire;
                    if (viewHeroHire != null)
                    {
                        viewHeroHire.OpenView(_selBuilding as BuildingShrine, -1);
                    }
                }
                break;
            case FuncType.SelLine:
                BuildingWall wall = _selBuilding as BuildingWall;
                if (wall != null)
                {
                    // Selecting the line makes HasSelLineWalls true, so the refresh swaps the bar
                    // to the single RotLine entry.
                    wall.SelLineWalls();
                    RefreshItemsByData();
                }
                break;
            case FuncType.RotLine:
                BuildingWall wall1 = _selBuilding as BuildingWall;
                if (wall1 != null)
                {
                    // Unlike SelLine, no refresh follows, so the bar keeps its RotLine button for
                    // more rotations.
                    wall1.RotLineWalls();
                }
                break;
			case FuncType.RemoveAdorning:
                if (_selAdorning != null)
                {
                    // The price shown is 10% of the adornment's Cost rounded up; for example, Cost
                    // 95 shows 10. OnRemoveAdorningConfirm pays back that same fraction.
                    MessageBoxManager.Instance.OpenMessageBoxOkCancelPrice(
                        Localization.instance.Get("REMOVE_ADORNING_TITLE"),
                        Localization.instance.Get("REMOVE_ADORNING_NOTICE"),
                        string.Format("{0}", Mathf.CeilToInt(_selAdorning.Cost * 0.1f)),
                        ResourceManager.GetCostTypeIcon(_selAdorning.CostType),
                        Localization.instance.Get("OKAY"), 
						Localization.instance.Get("CANCEL"),
                        OnRemoveAdorningConfirm);
                }
				break;
            case FuncType.ReFill:
                if (_selBuilding != null)
                {
                    var trap = _selBuilding as BuildingTrap;
                    if (trap != null)
                    {
                        int fillCost = trap.FillCost;
                        // The note is built from the trap's name and MaxFillCount joined by a
                        // comma. Confirming runs OnReFill, with FillCost as the crystal price.
                        MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("FUNC_REFILL"),
                            UtilityEx.TranTextBySymbol(
                            Localization.instance.Get("FUNC_REFILL_NOTE"),
                            "{0},{1}",
                            trap.BuildingName + "," + trap.MaxFillCount), fillCost.ToString(), "Crystal", OnReFill, fillCost);
                    }
                }
                break;
            case FuncType.CheckOldCity:
                // Shows the saved layout kept by PlayerRole.
                Level.Instance.PlayerRole.ViewBackupBuildLayout();
                break;
            case FuncType.Challenge:
                // A player without an army gets a red screen message instead of a challenge.
                if (!Level.Instance.PlayerRole.HasArmy())
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_TRAIN_UNIT_FIRST"), LeTextAnimatorManager.Red);
                }
                else
                {
                    // Passes 0, and OnChallengeClicked does not read that argument.
                    OnChallengeClicked(0);
                }
                break;
            case FuncType.RuneEquip:
                if (_selBuilding != null)
                {
                    RuneMsg.SendMsg(MsgRuneDefine.OpenRuneEquipViewByBuilding, _selBuilding, -1);
                }
                break;
        }
    }

    /// <summary>
    /// With challenges left, this starts matchmaking. With none left, it offers to buy a full set
    /// of MaxChallengCount challenges at the crystal price given by ChallengeCountCost.
    /// </summary>
    void OnChallengeClicked(int idx)
    {
        if (Level.Instance.PlayerRole.ChallengeCount > 0)
        {
            BattleLogManager.Instance.MatchChallengePlayer();
        }
        else
        {
            int cost = Level.Instance.PlayerRole.ChallengeCountCost(Level.Instance.PlayerRole.MaxChallengCount);
            string goldDesString = string.Format(Localization.instance.Get("CHALLENGE_CHANCE_RELOAD_TIP"), Level.Instance.PlayerRole.MaxChallengCount);
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("CHALLENGE_CHANCE_RELOAD"), goldDesString, cost.ToString(), "Crystal", OnAddChallengeCountConfirm);
        }
    }

    void OnAddChallengeCountConfirm(int idx)
    {
        // Buys the gap up to the maximum. When opened from OnChallengeClicked the count is at most
        // zero: for example, with a maximum of 5 and a count of 0 it buys 5, matching the price
        // quoted for 5.
        Level.Instance.PlayerRole.BuyChallengeCount(Level.Instance.PlayerRole.MaxChallengCount - Level.Instance.PlayerRole.ChallengeCount);
    }

    /// <summary>
    /// Binds each entry to the button at the same index. _buttons must have at least datas.Count
    /// elements, and buttons that are not ItemFuncToolBtn are skipped.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for(int i = 0; i < datas.Count; ++i)
        {
            var btn = _buttons[i] as ItemFuncToolBtn;
            if(btn == null)
            {
                continue;
            }
            // Entries that are not ItemFuncToolData leave their button unbound.
            ItemFuncToolData itemData = datas[i] as ItemFuncToolData;
            if (itemData != null)
            {
                btn.FillData(itemData, OnShowBuildingFunc);
                RegiestTipEvent(btn, itemData.type);
            }
        }
    }

    /// <summary>
    /// Single-button form used by Update. Unlike the loop above, it checks the index against
    /// _buttons.Count and does nothing when the index is out of range.
    /// </summary>
    private void FillItemData(int i, ItemDataBase data)
    {
        if (_buttons.Count > i)
        {
            var btn = _buttons[i] as ItemFuncToolBtn;
            if (btn != null)
            {
                ItemFuncToolData itemData = data as ItemFuncToolData;
                if (itemData != null)
                {
                    btn.FillData(itemData, OnShowBuildingFunc);
                    RegiestTipEvent(btn, itemData.type);
                }
            }
        }
    }

    /// <summary>
    /// First sets the button's locked state for event mode. Then, only for Update, Speed,
    /// TrainingTroops and Heros, it attaches an EventButton with the matching tip type and gives
    /// the button an EventMenuItem listing every button of the bar.
    /// </summary>
    protected void RegiestTipEvent(ItemFuncToolBtn btn, int type)
    {
        FuncType funcType = (FuncType) type;
        this.SetEventToolBaeClick(btn, funcType);
        switch (funcType)
        {
            case FuncType.Info:
                break;
            case FuncType.Update:
                EventButton btnUpgrade = GetBtnComponent(btn);
                btnUpgrade.RegiestTipEvent(TipButtonType.BtnUpgrade);
                // The EventMenuItem is created once per button and reused; its ItemList is pointed
                // at the shared _buttons list on every fill.
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                break;
            case FuncType.Cancel:
                break;
            case FuncType.Speed:
                EventButton btnSpeed = GetBtnComponent(btn);
                btnSpeed.RegiestTipEvent(TipButtonType.BtnSpeed);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                break;
            case FuncType.TrainingTroops:
                EventButton btnTrain = GetBtnComponent(btn);
                btnTrain.RegiestTipEvent(TipButtonType.BtnTrain);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                break;
            case FuncType.Heros:
                EventButton btnShrineHero = GetBtnComponent(btn);
                btnShrineHero.RegiestTipEvent(TipButtonType.BtnShrineHero);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                break;
            case FuncType.ResearchTroops:
                break;
            case FuncType.GoldCollect:
                break;
            case FuncType.ManaCollect:
                break;
            case FuncType.Remove:
                break;
        }
    }

    /// <summary>
    /// Returns the button's EventButton, adding one to its GameObject the first time, so later
    /// fills reuse the same component.
    /// </summary>
    protected EventButton GetBtnComponent(ItemFuncToolBtn btn)
    {
        EventButton btnTemp = btn.GetComponent<EventButton>();
        if (btnTemp == null)
        {
            btnTemp = btn.gameObject.AddComponent<EventButton>();
        }
        return btnTemp;
    }

    /// <summary>
    /// Decides whether a button is locked while an event runs, with isSetButton marking buttons to
    /// lock. The mark is cleared for the button matching the current tip type, so that button stays
    /// clickable. GoldCollect, ManaCollect and Remove are never marked.
    /// </summary>
    private void SetEventToolBaeClick(ItemFuncToolBtn btn, FuncType funcType)
    {
        bool isSetButton = true;
        switch (funcType)
        {
            case FuncType.Info:
                break;
            case FuncType.Update:
                if (EventState.Instance.GetNowTipButtonType == TipButtonType.BtnUpgrade)
                {
                    isSetButton = false;
                }
                break;
            case FuncType.Cancel:
                break;
            case FuncType.Speed:
                if (EventState.Instance.GetNowTipButtonType == TipButtonType.BtnSpeed)
                {
                    isSetButton = false;
                }
                break;
            case FuncType.TrainingTroops:
                if (EventState.Instance.GetNowTipButtonType == TipButtonType.BtnTrain)
                {
                    isSetButton = false;
                }
                break;
            case FuncType.Heros:
                if(EventState.Instance.GetNowTipButtonType == TipButtonType.BtnShrineHero)
                {
                    isSetButton = false;
                }
                break;
            case FuncType.ResearchTroops:
                break;
            case FuncType.GoldCollect:
                isSetButton = false;
                break;
            case FuncType.ManaCollect:
                isSetButton = false;
                break;
            case FuncType.Remove:
                isSetButton = false;
                break;
            case FuncType.Donate:
                break;
            case FuncType.ClanInfo:
                break;
        }
        // The button is disabled only when an event is running, the button is marked, and the
        // event state is not loosened. Otherwise a button that is not clickable is re-enabled,
        // which also restores it once the event stops.
        if ((EventManage.Instance.GetEventRun && isSetButton) && !EventState.Instance.GetIsLoosen)
        {
            btn.SetBtnEnable(false);
        }
        else if(!btn.btn.GetEnableClick)
        {
            btn.SetBtnEnable(true);
        }
    }

    /// <summary>
    /// Speeds up the building when one is selected, and otherwise the selected sundry.
    /// </summary>
    void OnSpeedUpgrading(int costCrystals)
    {
        if (_selBuilding != null)
        {
            _selBuilding.SpeedUpgrade();
        }
        else if (_selSundry != null)
        {
            _selSundry.SpeedRemove();
        }
    }

    /// <summary>
    /// Called by the cost box to redraw its text and price from the current remaining time, so the
    /// price follows the timer while the box is open. It does nothing when no building is selected.
    /// </summary>
    void RefreshSpeedUpgradingMsg(MessageBoxCost messageBox)
    {
        if (_selBuilding != null)
        {
            int speedCost = ResourceManager.NeedCostCrystal2Speed(_selBuilding.WorkerProcessLeftTime);
            if (_selBuilding.BuildingLevel == 0)
            {
                //确认加速建造
                messageBox.Refresh(Localization.instance.Get("POP_SPEED_BUILD"), UtilityEx.TranTextBySymbol(Localization.instance.Get("DO_YOU_WANT_FINISH_CONSTRUCTION"), "&n&", speedCost + ""), speedCost + "");
            }
            else
            {
                //确认加速升级
                messageBox.Refresh(Localization.instance.Get("POP_SPEED_UPGRADE"), UtilityEx.TranTextBySymbol(Localization.instance.Get("DO_YOU_WANT_FINISH_UPGRADE"), "&n&", speedCost + ""), speedCost + "");
            }
        }
    }

    /// <summary>
    /// A null building means a sundry is selected, matching the Cancel branch that opened the
    /// confirm box.
    /// </summary>
    void OnCancelUpgrading(int idx)
    {
        if (_selBuilding != null)
        {
            _selBuilding.UpgradeCancel();
        }
        else
        {
            _selSundry.RemoveCancel();
        }
    }

	/// <summary>
	/// Refunds 10% of the adornment's Cost in its own currency, then removes it. Gold and mana
	/// receive the unrounded float and crystal the rounded-up int; for example, Cost 95 returns 9.5
	/// gold or 10 crystal. Any other CostType refunds nothing but still removes.
	/// </summary>
	void OnRemoveAdorningConfirm(int idx)
	{
        if (_selAdorning != null)
        {
            if (_selAdorning.CostType == CostType.Gold)
            {
                Level.Instance.PlayerRole.ResourceManager.AddGold(_selAdorning.Cost * 0.1f);
            }
            else if (_selAdorning.CostType == CostType.Mana)
            {
                Level.Instance.PlayerRole.ResourceManager.AddMana(_selAdorning.Cost * 0.1f);
            }
            else if (_selAdorning.CostType == CostType.Crystal)
            {
                Level.Instance.PlayerRole.ResourceManager.AddCrystal((int)Mathf.CeilToInt(_selAdorning.Cost * 0.1f));
            }
            Level.Instance.PlayerRole.AdorningManager.RemoveAdorning(_selAdorning);
        }
    }

    /// <summary>
    /// Fills the selected trap, then always rebuilds the bar so the title count and the Refill
    /// entry are current.
    /// </summary>
    void OnReFill(int cost)
    {
        if (_selBuilding != null)
        {
            var trap = _selBuilding as BuildingTrap;
            if (trap != null)
            {
                trap.FillingTrap();
            }
        }
        RefreshItemsByData();
    }

    /// <summary>
    /// Acts only when actor is the cached selection. It then closes the waiting confirm boxes bound
    /// to OnCancelUpgrading and OnSpeedUpgrading, so neither callback runs on that actor later.
    /// </summary>
    public void CloseOnCancelUpgrading(ActorBase actor)
    {
        if (_selActor == actor)
        {
            MessageBoxManager.Instance.CloseWaitDelBox(OnCancelUpgrading);
            MessageBoxManager.Instance.CloseWaitDelBox(OnSpeedUpgrading);
        }
    }
}
