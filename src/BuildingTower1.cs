/// <summary>
/// Runs a defensive tower whose attack behaviour lives in a BuildingTowerUnit that this building
/// creates, owns and forwards calls to. CreateSpriteAnimation builds the unit and a separate
/// shadow. After that, the animatedSprite property routes to the unit's sprite, and upgrades, buffs
/// and destruction are passed on to the unit. Freezing pauses the unit's AI: Frozen starts it, and
/// each Run calls SubUpdate, which polls the unit's remaining pause time, refreshes a countdown bar
/// and ends the effect when the time reaches zero. Level stats come from Tower1PropertyData and
/// Tower1SizePropertyData, while Dps and Range report the unit's live, buffed values.
/// </summary>
internal class BuildingTower1 : BuildingDefenseBase
{
    /// <summary>
    /// Null until CreateSpriteAnimation runs with a tile map. Dps, Range, ProcessInDamageRange,
    /// SubUpdate and the tower getters read it directly, so they need that to have happened.
    /// </summary>
    private BuildingTowerUnit _towerUnit;

    /// <summary>
    /// The pooled countdown UI shown while the tower is frozen. It is null whenever no bar is
    /// checked out, and ShowFrozenBar uses that to decide whether to create one.
    /// </summary>
    protected ItemLabel _frozenProgressBar = null;

    /// <summary>
    /// True from a successful Frozen call until SubUpdate sees the unit's pause time reach zero.
    /// </summary>
    private bool _bPauseAi = false;
    /// <summary>
    /// Length of the pause as read back from the unit when the freeze started.
    /// </summary>
    private float _pauseTotalTime;

    public BuildingTower1(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }
            
    protected override void CreateSpriteAnimation()
    {
        float size = SceneMapConfig.buildCellSize;

        UnityEngine.Transform root = _blockTile.Root;

        if (_tileMap != null)
        {
            // The unit gets this building's buff manager, so the building and the unit work from
            // the same buff set.
            _towerUnit = new BuildingTowerUnit(_role, _blockTile.Position, _blockSize, _blockSize, _buildingType, BuildingLevel, this);
            _towerUnit.Init(BuildingType);
            _towerUnit.unitBuffManager = unitBuffManager;
            _towerUnit.SetVisiable(true, true);
            _towerUnit.AssignBuilding(root, _blockTile);
            // The unit's own shadow is hidden because the building creates a separate shadow
            // object below.
            _towerUnit.ShowHideShadow(false);
        }

        // animatedSprite routes to the tower unit, so this block is skipped when no unit was
        // created.
        if (animatedSprite != null)
        {
            // ScaleX is used for both axes, so ScaleY has no effect on this sprite.
            animatedSprite.scale = new UnityEngine.Vector3(ScaleX, ScaleX);
            animatedSprite.color = ConfigManager.Instance.NowSceneColor;
            // Records the colour after the scene tint is applied, as the initial colour.
            _initColor = animatedSprite.color;
            animatedSprite.RefreshGeometry();
        }

        PlayClip(BuidingAnimationState.Idle);

        _actorShadow = UnityEngine.Resources.Load(ActorShadowPathName) as UnityEngine.GameObject;
        _actorShadow = UnityEngine.Object.Instantiate(_actorShadow) as UnityEngine.GameObject;

        tk2dAnimatedSprite shadowSprite = _actorShadow.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;

        _actorShadow.transform.rotation = UnityEngine.Quaternion.Euler(270, 0, 0);
        // Parenting to the root makes the shadow follow the building; its position is then offset
        // in world space from the root's origin.
        _actorShadow.transform.parent = root.transform;
        _actorShadow.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
        shadowSprite.scale = new UnityEngine.Vector3(ShadowScaleX, ShadowScaleY);

        UnityEngine.Vector3 shadowPos = _actorShadow.transform.position;
        shadowPos.y += ShadowPosY;
        shadowPos.x += ShadowPosX;
        shadowPos.z += ShadowPosZ;
        // Moving 5 units along the camera's forward axis places the shadow farther from the camera
        // than the offset point.
        _actorShadow.transform.position = shadowPos + UnityEngine.Camera.mainCamera.transform.forward * 5f;

        // The Tower5 and Tower7 building types use the shadow4 clip; every other type that reaches
        // this code uses shadow2.
        if (_buildingType == (int)AutoGenerate.Type.BuildingType.Tower5 || _buildingType == (int)AutoGenerate.Type.BuildingType.Tower7)
        {
            shadowSprite.Play("shadow4", 1f, false);
        } else
        { 
            shadowSprite.Play("shadow2", 1f, false);
        }

        shadowSprite.RefreshGeometry();
    }

    protected void ShowFrozenBar()
    {
        // Without a hint manager there is nowhere to place the bar, so nothing is created and
        // _frozenProgressBar stays null.
        if (_topHintManager == null)
        {
            return;
        }

        // A bar is taken from the pool only on the first call after the last HideFrozenBar; later
        // calls reuse it.
        if (_frozenProgressBar == null)
        {
            UnityEngine.GameObject obj = ObjectPoolManager.Instance.CreateObject("ui/FrozenProgress");
            _frozenProgressBar = obj.GetComponentInChildren<ItemLabel>();
            
            Level.Instance.AttachGameUI(_frozenProgressBar.transform);
            // The bar is registered under TopHintType.FrozenBar, then the hint list is re-sorted
            // so the new entry takes its place in order.
            _topHintManager.Add(_frozenProgressBar.gameObject, TopHintType.FrozenBar, 3f);
            _topHintManager.Sort();
        }
        _topHintManager.Show(TopHintType.BuildingLevel);
        _topHintManager.RePosition();

        // The scale is reset on every call, including when an existing bar is reused.
        _frozenProgressBar.transform.localScale = UnityEngine.Vector3.one;
    }

    public override void Destroy()
    {
        // The bar goes back to the pool before base teardown runs, so a destroyed tower keeps no
        // pooled UI object.
        HideFrozenBar();
        base.Destroy();
    }

    protected void HideFrozenBar()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_frozenProgressBar == null)
        {
            return;
        }

        _topHintManager.Remove(_frozenProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/FrozenProgress", _frozenProgressBar.gameObject);
        // Clearing the field lets the next ShowFrozenBar take a fresh bar; a second HideFrozenBar
        // call returns early because the field is null.
        _frozenProgressBar = null;
    }

    public BuildingTowerUnit TowerUnit
    {
        get { return _towerUnit; }
    }
    #region Get Property

    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower1PropertyData.Tower1PropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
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
        get { return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    public AutoGenerate.Data.Tower1Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(level);
    }

    public AutoGenerate.Data.Tower1SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower1SizePropertyData.GetPropertyByKeyName(level);
    }

    //縮放量
    public override float ScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX; }

    }
    public override float ScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleY; }

    }

    //陰影縮放量
    public override float ShadowScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX; }
    }
    public override float ShadowScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY; }
    }

    //陰影位移
    public override float ShadowPosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX; }
    }
    public override float ShadowPosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY; }
    }
    public override float ShadowPosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ; }
    }

    public override float PosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosX; }
    }

    public override float PosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosY; }
    }

    public override float PosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosZ; }
    }

    /// <summary>
    /// The building exposes the tower unit's sprite as its own: with no unit, the getter yields
    /// null and the setter does nothing.
    /// </summary>
    public override tk2dAnimatedSprite animatedSprite
    {
        get
        {
            return _towerUnit == null ? null : _towerUnit.animatedSprite;
        }
        set
        {
            if (_towerUnit != null)
            {
                _towerUnit.animatedSprite = value;
            }
        }
    }

    /// <summary>
    /// After the base level change, the unit's level and soldier stats are brought in line, and
    /// Idle is replayed on the unit's sprite.
    /// </summary>
    protected override void UpgradeLevel(int nextLevel)
    {
        base.UpgradeLevel(nextLevel);

        if (_towerUnit != null)
        {
            _towerUnit.TowerLevel = nextLevel;
            _towerUnit.UpdataSoldierProperty();
            PlayClip(BuidingAnimationState.Idle);
        }
    }
    #endregion

    #region Update System

    public override void ApplyBuff()
    {
        base.ApplyBuff();
        if (_towerUnit != null)
        {
            _towerUnit.ApplyBuff();
        }
    }


    public override void Run()
    {
        base.Run();

        // SubUpdate is called explicitly after base.Run, so the freeze countdown is checked once
        // per Run.
        SubUpdate();        
    }

    protected override void SubUpdate()
    {
        base.SubUpdate();

        if (_bPauseAi)
        {

            // Polls the unit: while the pause time stays positive the bar text is refreshed, and
            // on the first call where it is zero or less the freeze ends.
            _bPauseAi = _towerUnit.GetPauseTime > 0.0f;

            if (!_bPauseAi)
            {
                HideFrozenBar();
                PlayShaderEffectEnd(ShaderEffect.Frozen);

                // Restores the attack-target hint on a thawed tower when the HeroSkill selection
                // with argument 5 is on, unless the tower is destroyed.
                if (Level.Instance.unitManager.IsSelectOn(UnitManager.SelType.HeroSkill, 5)
                    && !IsDestroyed())
                {                    
                    ShowAttackTargetHint(true);
                }
            }
            else
            {
                if (_frozenProgressBar)
                {                    
                    // CeilToInt rounds the remaining time up, so 2.3 seconds shows as 3 and any
                    // positive fraction shows at least 1.
                    _frozenProgressBar.FillData(TimerManager.SecondFormatToString(UnityEngine.Mathf.CeilToInt(_towerUnit.GetPauseTime), 2, false));
                }
            }
        }

    }

    /// <summary>
    /// The controller is asked to freeze first; if it refuses, nothing changes here. The actual
    /// pause length is then read back from the unit and may differ from the argument. Only a
    /// positive value starts the AI pause, the bar and the Frozen shader.
    /// </summary>
    public void Frozen(float time)
    {
        if (_towerUnit == null || !_towerUnit.controller.Frozen(time, true))
        {
            return;
        }


        time = _towerUnit.GetPauseAITime();
        if (time > 0.0f)
        {
            _towerUnit.controller.PauseAI();
            _bPauseAi = true;
            _pauseTotalTime = time;

            ShowFrozenBar();
            if (_frozenProgressBar)
            {
                _frozenProgressBar.FillData(TimerManager.SecondFormatToString(UnityEngine.Mathf.CeilToInt(_towerUnit.GetPauseTime), 2, false));
            }

            PlayShaderEffect(ShaderEffect.Frozen);
        }
    }
    protected override void SelAnimtion(BuildingState st)
    {
        base.SelAnimtion(st);

        if (_towerUnit != null)
        {
            // A destroyed tower pauses its unit's AI so the unit stops acting once the building is
            // destroyed.
            if (st == BuildingState.Destroyed)
            {
                _towerUnit.controller.PauseAI();
            }
        }
    }

    public override void ProcessInDamageRange(bool show)
    {
        // While the unit is paused, calls that would hide the damage-range display are dropped;
        // calls that show it still reach the base class.
        if (_towerUnit.IsPause())
        {
            if (!show)
            {
                return;
            }
        }

        base.ProcessInDamageRange(show);
    }

    #endregion
    #region Public Function
    public AutoGenerate.Type.DamageType GetTowerDamageType
    {
        get { return _towerUnit.GetDamageType; }
    }

    public AutoGenerate.Type.TargetType GetTargetType
    {
        get
        {
            return _towerUnit.GetTargetType;
        }
    }
    /// <summary>
    /// This tower has no specific-ability text, so the property returns null.
    /// </summary>
    public string SpecificAbility
    {
        get 
        {
            return null;
        }
    }
    //DPS
    public override float DpsBase
    {
        get 
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel).Dps;
        }
    }

    /// <summary>
    /// The live value from the unit, including buffs; DpsBase is the unbuffed table value for
    /// BuildingLevel.
    /// </summary>
    public override float Dps { get { return _towerUnit.BuffedDps; } }

    /// <summary>
    /// Clamps only from above: with LevelMax 10, GetDps(12) reads row 10, while a level below 1 is
    /// passed through unchanged.
    /// </summary>
    public override float GetDps(int level)
    {
        int l = level;
        if (l > LevelMax)
            l = LevelMax;
        return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(l).Dps;
    }

    public override float RangeBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel).Range;
        }
    }

    public override float Range
    {
        get { return _towerUnit.Range; }
    }

    /// <summary>
    /// Clamps on both sides: level 0 reads row 1, and with LevelMax 10, level 12 reads row 10;
    /// negative levels are passed through.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0)
            level = 1;

        if (level > LevelMax)
            level = LevelMax;

        return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(level).Range;
    }

    public override AutoGenerate.Type.DamageType DamageType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel).DamageType;
        }
    }

    /// <summary>
    /// Clamps from above like GetDps: with LevelMax 10, level 15 reads row 10.
    /// </summary>
    public override AutoGenerate.Type.DamageType GetDamageType(int level)
    {
        int l = level;
        if (l > LevelMax)
            l = LevelMax;
        return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(l).DamageType;
    }

    public override AutoGenerate.Type.TargetType TargetType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
        }
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }
    #endregion
}
