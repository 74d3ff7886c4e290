/*
 * Drives a placeable trap building: it reads per-level stats from the trap property table, keeps a
 * count of remaining uses, and shows, refills and saves that count. Combat behaviour and the
 * sprite belong to a BuildingTrapUnit created in CreateSpriteAnimation. The animatedSprite, Dps
 * and Range members read from that unit. Building a trap with Build also places a second trap of
 * the same type next to it. The spot is chosen by looking at which sides already touch other traps
 * in the role's trapList. Refilling spends crystals first, and only the callback that runs after
 * the spend sends the refill message and updates the saved record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate;
using AutoGenerate.Data;
using AutoGenerate.Type;

class BuildingTrap : BuildingDefenseBase
{
    public const float BeatBackVelocity = -0.1f;

    /// <summary>
    /// Owns the sprite and combat state; null until CreateSpriteAnimation runs with a tile map, and
    /// animatedSprite returns null while it is unset.
    /// </summary>
    protected BuildingTrapUnit _trapUnit;
    private ItemLabel _trapUILableFillCount;
    /// <summary>
    /// Remaining uses; 1 until a build path, a saved record or a refill sets it.
    /// </summary>
    protected int _trapLeftCount = 1;
    /// <summary>
    /// Cleared by BuildByItem so Build no longer places a follow-on trap.
    /// </summary>
    private bool _willCreateWaitBuildTrap = true;
    /// <summary>
    /// Sides of this trap's nav poly that touch another trap, rebuilt by InitWallNeighbour; the
    /// same side can appear more than once.
    /// </summary>
    private readonly List<SolroVel.NavPoly.NeighbourType> _neighbourTypes = new List<SolroVel.NavPoly.NeighbourType>();

    public BuildingTrap(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
        DebugLog.Log("init BuildingTrap");
    }

    protected override void CreateSpriteAnimation()
    {
        float cellSize = SceneMapConfig.buildCellSize;
        Transform root = _blockTile.Root;
        if (_tileMap != null)
        {
            // The unit is built at the block tile with a square footprint of _blockSize on both
            // axes.
            _trapUnit = new BuildingTrapUnit(_role,
                                              _blockTile.Position,
                                              _blockSize, _blockSize,
                                              _buildingType, this.BuildingLevel, this);
            _trapUnit.Init(this.BuildingType);
            _trapUnit.SetVisiable(true,false);
            _trapUnit.AssignBuilding(root, _blockTile);
        }
		
        if (animatedSprite != null)
        {
            // The sprite is scaled to 4.5 build cells on each axis, and its starting tint is kept
            // in _initColor.
            animatedSprite.scale = new Vector3(4.5f * cellSize, 4.5f * cellSize);
            animatedSprite.color = ConfigManager.Instance.NowSceneColor;
			_initColor = animatedSprite.color;
			animatedSprite.RefreshGeometry();
        }

        this.PlayClip(BuildingBase.BuidingAnimationState.Idle);
        // animatedSprite is checked for null here, as in the block above.
        if (animatedSprite != null && animatedSprite.gameObject.transform.GetChildCount() > 0)
        {
            // The attachment is looked up by a child name made from the resource name plus
            // "Attachment", with its rotation reset to identity.
            Attachment = animatedSprite.gameObject.transform.Find(BuildingResourceName+"Attachment").gameObject;
            Attachment.transform.rotation = Quaternion.identity;

            isAttached = true;
        }

        // Outside Building and Editor modes, the sprite is hidden unless the scene is in View mode
        // with the view-layout flag set.
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building
            && Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            if (!(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.View
                && LevelStageConfig.bIsViewLayout))
            {
                if (animatedSprite != null) animatedSprite.gameObject.SetActiveRecursively(false);
            }
        }

        if (_buildingTile != null
            && _buildingTile.GetPlat != null)
        {
            _buildingTile.ShowHideTile(false);
        }

        if (isAttached)
        {
            // The attachment is pulled 1.5 units toward the main camera from the trigger position,
            // so it draws in front of the trap.
            Attachment.transform.position = GetTrigerrPos() - Camera.mainCamera.transform.forward * 1.5f;
        }
    }

    protected override bool HasProtectTile()
    {
        return false;
    }

    public override tk2dAnimatedSprite animatedSprite
    {
        get { return _trapUnit != null ? _trapUnit.animatedSprite : null; }
        set { if (_trapUnit != null) _trapUnit.animatedSprite = value; }
    }

    public BuildingTrapUnit GetTrapUnit
    {
        get { return _trapUnit; }
    }

    public override int LevelMax
    {
        // The highest level is the number of rows in the trap property list.
        get { return CharacterDefineData.Instance.Manager.TrapPropertyData.TrapPropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevelNoneZero).Hitpoints;
        }
    }

    public override int UpgradeRequireMainLevel
    {
        get
        {
            // Upgrade values read the next level's row, so at LevelMax they look up LevelMax + 1.
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel + 1).MainBuildingLv;
        }
    }

    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingCostMana
    {
        get
        {
            return 0;
        }
    }

    public override int UpgradingTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel + 1).UpgradingTime;
        }
    }

    public TrapProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(level);
    }

    public override int EXP
    {
        get
        {
            // Traps have no experience value; reading it logs an error and gives 0.
            DebugLog.LogError("none exp propertyData");
            return 0;
        }
    }

    #region animation

    /// <summary>
    /// Every layout and shadow offset is zero for traps; the sprite is placed by
    /// BuildingTrapUnit.AssignBuilding instead.
    /// </summary>
    public override float ScaleX
    {
        get
        {
            return 0;
        }
    }

    public override float ScaleY
    {
        get
        {
            return 0;
        }
    }

    public override float ShadowScaleX
    {
        get
        {
            return 0;
        }
    }

    public override float ShadowScaleY
    {
        get
        {
            return 0;
        }
    }
    public override float ShadowPosX
    {
        get
        {
            return 0;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            return 0;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            return 0;
        }
    }

    public override float PosX
    {
        get
        {
            return 0; 
        }
    }

    public override float PosY
    {
        get
        {
            return 0;
        }
    }

    public override float PosZ
    {
        get
        {
            return 0;
        }
    }
    #endregion

    public override float DpsBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevelNoneZero).Damage;
        }
    }

    public override float Dps
    {
        get
        {
            return _trapUnit.BuffedDps;
        }
    }

    public override float GetDps(int level)
    {
        int levelTemp = level;
        // Levels above LevelMax are clamped down; there is no lower clamp, unlike GetRange.
        if (levelTemp > this.LevelMax) levelTemp = this.LevelMax;
        return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(levelTemp).Damage;
    }

    public override float RangeBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel).Range;
        }
    }

    public override float Range
    {
        get
        {            
            return _trapUnit.Range;
        }
    }

    public override float GetRange(int level)
    {
        // Level 0 (not yet built) is read as level 1, then the level is clamped to LevelMax.
        if (level == 0) level = 1;
        if (level > this.LevelMax) level = this.LevelMax;
        return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(level).Range;
    }

    public override DamageType DamageType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel).DamageType;
        }
    }

    public override DamageType GetDamageType(int level)
    {
        int levelTemp = level;
        if (levelTemp > this.LevelMax) levelTemp = this.LevelMax;
        return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(levelTemp).DamageType;
    }

    public override TargetType TargetType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel).TargetType;
        }
    }

    /// <summary>
    /// 新建,建立建筑
    /// </summary>
    public override void Build()
    {
        base.Build();
        // A follow-on trap is placed only once the building exists and no item build has cleared
        // the flag; the fill label is then refreshed.
        if (this.IsCreated() && _willCreateWaitBuildTrap)
        {
            CreateWaitingTrap();
            CheckShowFillCount();
        } 
    }

    protected override void BuildByCrystal()
    {
        base.BuildByCrystal();

        Message.CgCreateTrapBuilding msg = new Message.CgCreateTrapBuilding(MapDataCollection.PlayerId, GetBuildingInfoMacro());
        NetMessageCenter.Instance.AddMessage(msg);
        // _level is set to 1 only while MaxFillCount is read, so a crystal-bought trap starts with
        // the level-1 maximum of uses. _level is then set back to 0.
        this._level = 1;
        _trapLeftCount = this.MaxFillCount;
        this._level = 0;
    }

    protected override void BuildByItem()
    {
        if (this.bBoughtByCrystal)
        {
            this.bBoughtByCrystal = false;
            this._level = 1;
            this._trapLeftCount = this.MaxFillCount;            
            this._level = 0;
        }
        base.BuildByItem();
        // Any later Build call will not place a follow-on trap.
        _willCreateWaitBuildTrap = false;
    }

    public override int BuildByCrystalCost()
    {
        // With _trapLeftCount forced to 0, FillCost prices every use at level 1. For example, a
        // per-use cost of 10 and a maximum of 5 give 50. The count is left at 0 afterwards.
        this._level = 1;
        _trapLeftCount = 0;
        int temp = this.FillCost;
        this._level = 0;

        return temp;
    }

    public override void ReadFuncRecord(Message.AbstractMacro record)
    {
        base.ReadFuncRecord(record);
        Message.RecordTrapInfoMacro temprecord = record as Message.RecordTrapInfoMacro;
        if (temprecord == null) return;
        // The saved number of uses replaces the count set at build time; a trap still being built
        // that holds uses was bought filled.
        _trapLeftCount = temprecord.Num;
        if (_level == 0 && _trapLeftCount > 0) bBoughtByCrystal = true;
    }

    public override void StartWork()
    {
        base.StartWork();
        CheckShowFillCount();
    }

    public void RefreshTrapInfoMacro(Message.RecordTrapInfoMacro macro)
    {
        macro.Uid = this.id;
        macro.Num = _trapLeftCount;
    }

    private void SyncRecord()
    {
        // Records are kept only for a working trap owned by the local player in Building mode.
        if (!IsWorking()) return;
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building) return;
        if (this._role != Level.Instance.PlayerRole) return;

        Message.RecordTrapInfoMacro machine = null;

        // The first record whose Uid matches this building is reused; otherwise a new one is
        // appended, so each trap has a single entry.
        foreach (Message.RecordTrapInfoMacro temp in RecordManager.Instance().CurrentMapData.trapInfoRecords)
        {
            if (temp.Uid == this.id)
            {
                machine = temp;
                break;
            }
        }
        if (machine == null)
        {
            machine = new Message.RecordTrapInfoMacro();
            RecordManager.Instance().CurrentMapData.trapInfoRecords.Add(machine);
        }

        RefreshTrapInfoMacro(machine);
    }

    #region refill

    public virtual int MaxFillCount { get { return
        CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel).AutoFillCountMax; } }

    public int TrapLeftCount { get { return _trapLeftCount; } }

    public virtual int FillPerCost
    { 
        get{
            return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this.BuildingLevel).FillOneCost;
        }
    }

    public int FillCost
    {
        get
        {
            // Price of the missing uses. For example, a per-use cost of 20, a maximum of 4 and 1
            // use left give 20 × 3 = 60.
            return FillPerCost*(MaxFillCount - TrapLeftCount);
        }
    }

    public void FillingTrap()
    {
        ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
        ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
        // Crystals are spent first; DelOnRefill runs as the callback of CrystalCost.
        Level.Instance.PlayerRole.ResourceManager.CrystalCost(FillCost, DelOnRefill);
    }

    private void DelOnRefill()
    {
        // The refilled amount must be worked out before _trapLeftCount is raised to the maximum;
        // in the other order it would always be 0.
        Message.CgRefillTrap msg = new Message.CgRefillTrap(MapDataCollection.PlayerId, id, MaxFillCount - TrapLeftCount);
        NetMessageCenter.Instance.AddMessage(msg);
        _trapLeftCount = MaxFillCount;
        SyncRecord();
        CheckShowFillCount();
    }

    protected void CheckShowFillCount()
    {
        // The label is managed only in Building mode; at 0 uses or fewer it is removed.
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building) return;
        if (_trapLeftCount >= 1)
        {
            this.ShowFillCount();
        }
        else
        {
            this.HideFillCount();
        }
    }

    protected void ShowFillCount()
    {
        if (_topHintManager == null) return;
        // The label is taken from the pool only once and registered with the top-hint manager;
        // later calls only update its text.
        if (_trapUILableFillCount == null)
        {
            GameObject trapFill = ObjectPoolManager.Instance.CreateObject("ui/TrapFill");
            _trapUILableFillCount = trapFill.GetComponentInChildren<ItemLabel>();
            Level.Instance.AttachGameUI(_trapUILableFillCount.transform);
            _topHintManager.Add(_trapUILableFillCount.gameObject, TopHintType.BuildingName, 3.4f);
            _topHintManager.Sort();
        }
        _topHintManager.Show(TopHintType.BuildingLevel);
        _topHintManager.RePosition();
        _trapUILableFillCount.transform.localScale = Vector3.one;
        _trapUILableFillCount.FillData(_trapLeftCount + string.Empty);
    }

    protected void HideFillCount()
    {
        if (_topHintManager == null) return;
        if (_trapUILableFillCount == null) return;
        _topHintManager.Remove(_trapUILableFillCount.gameObject);
        // The label goes back to the pool and the field is cleared, so the next ShowFillCount
        // fetches a new one.
        ObjectPoolManager.Instance.RemoveObject("ui/TrapFill", _trapUILableFillCount.gameObject);
        _trapUILableFillCount = null;
    }

    #endregion

    #region	   wall 
    
    private void UpdateWallNeighbour()
    {
        InitWallNeighbour();
    }

    private void InitWallNeighbour()
    {
        _neighbourTypes.Clear();
        List<BuildingBase> wallList = _role.trapList;

        SolroVel.NavPoly myNp = this.Tile.GetPoly();

        foreach(BuildingBase wall in wallList)
        {
            // Skips itself, destroyed traps and traps without a tile.
            if (wall == this || wall.IsDestroyed() || wall.Tile == null)
            {
                continue;
            }
            SolroVel.NavPoly wallNp = wall.Tile.GetPoly();

            SolroVel.NavPoly.NeighbourType nt = myNp.IsNeighbour(wallNp);
            if (nt != SolroVel.NavPoly.NeighbourType.None)
            {
                _neighbourTypes.Add(nt);
            }
        }
    }

    private void CreateWaitingTrap()
    {
        SolroVel.NavPoly myNp = this.Tile.GetPoly();

        UpdateWallNeighbour();

        Vector3 posWall = myNp.Center;
        bool bNearbyValid = false;

        SolroVel.NavMesh nm = Level.Instance.gameScene.GetNavMesh();
        float plateH = myNp.CellSize*myNp.Row;
        float plateW = myNp.CellSize*myNp.Col;
        // All bits start set; each side that already has a neighbouring trap has its bit cleared,
        // leaving only free sides as candidates.
        int wallDirFlag = -1;
        int iBegin = (int)SolroVel.NavPoly.NeighbourType.Right;

        if (_neighbourTypes.Count > 0)
        {
            foreach(SolroVel.NavPoly.NeighbourType nt in _neighbourTypes)
            {
                wallDirFlag &= (~(1 << ((int)nt)));
            }

            // With one neighbour, the search starts on the opposite side so the new trap carries
            // the line on. With two or more neighbours, it starts at Top.
            if (_neighbourTypes.Count == 1)
            {
                switch (_neighbourTypes[0])
                {
                    case SolroVel.NavPoly.NeighbourType.Left:
                        iBegin = (int)SolroVel.NavPoly.NeighbourType.Right;
                        break;
                    case SolroVel.NavPoly.NeighbourType.Right:
                        iBegin = (int)SolroVel.NavPoly.NeighbourType.Left;
                        break;
                    case SolroVel.NavPoly.NeighbourType.Top:
                        iBegin = (int)SolroVel.NavPoly.NeighbourType.Bottom;
                        break;
                    case SolroVel.NavPoly.NeighbourType.Bottom:
                        iBegin = (int)SolroVel.NavPoly.NeighbourType.Top;
                        break;
                }
            }
            else
            {
                iBegin = (int)SolroVel.NavPoly.NeighbourType.Top;
            }
        }
		

        //selecting pos
        int idirect = iBegin;

        while (!bNearbyValid)
        {
            // For each free side, the candidate spot is one plate width or height away from the
            // centre, and it is kept if the nav mesh accepts that field.
            if ((wallDirFlag & (1 << idirect)) > 0)
            {
                posWall = GetContinuePosByNeighbour(myNp, (SolroVel.NavPoly.NeighbourType)idirect, plateW, plateH);

                bNearbyValid = nm.IsValidBuildingField(posWall, myNp.Row, myNp.Col, Level.Instance.gameScene.BuildingFlag);
            }

            ++idirect;
            // The code treats Left as the first and Bottom as the last direction value. The walk
            // wraps from Bottom to Left and stops after one full turn back to iBegin.
            if (idirect > (int)SolroVel.NavPoly.NeighbourType.Bottom)
            {
                idirect = (int)SolroVel.NavPoly.NeighbourType.Left;
            }
            if (idirect == iBegin) break;
        }

        BuildingBase trap;

        if (bNearbyValid)
        {
            trap = Level.Instance.gameScene.BuildABuildingUnsafe(BuildingType, posWall);
        }
        else
        {
            // If no side was valid, posWall holds the last side tried, or the centre if no side
            // was free. BuildABuilding is used instead of the unsafe variant.
            trap = Level.Instance.gameScene.BuildABuilding(BuildingType, posWall);
        }
        
        if (trap != null
            && _trapLeftCount > 1)
        {
            // With more than one use left, the new building is flagged as crystal-bought. For a
            // BuildingTrap, that flag makes its BuildByItem fill it to the maximum.
            trap.bBoughtByCrystal = true;
        }
    }

    private Vector3 GetContinuePosByNeighbour(SolroVel.NavPoly np, SolroVel.NavPoly.NeighbourType nt, float w, float h)
    {
        Vector3 ret = Vector3.zero;
        switch(nt)
        {
            case SolroVel.NavPoly.NeighbourType.Left:
                // Left and Right move along x, Top and Bottom along z; any other value returns
                // Vector3.zero.
                ret = np.Center + new Vector3(-w, 0, 0);
                break;
            case SolroVel.NavPoly.NeighbourType.Right:
                ret = np.Center + new Vector3(w, 0, 0);
                break;
            case SolroVel.NavPoly.NeighbourType.Top:
                ret = np.Center + new Vector3(0, 0, h);
                break;
            case SolroVel.NavPoly.NeighbourType.Bottom:
                ret = np.Center + new Vector3(0, 0, -h);
                break;
            default:
                break;
        }

        return ret;
    }

    #endregion
}
