using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;
using SolroVel;
using UnityEngine;

/// <summary>
/// Base of every building, tower and trap: its tiles on the map, its level and the worker-built
/// construction and upgrades against server time, hit points and loot in battle, runes and buffs,
/// its record, and its sprite, shadow, hints and effects.
/// </summary>
public class BuildingBase : ActorBase, IActorMove
{
    /// <summary>
    /// The clip set a building plays; storages pick Quarter to Full from how full they are.
    /// </summary>
    public enum BuidingAnimationState
    {
        Idle,
        Ruin,
        Quarter,
        Half,
        ThreeQuarter,
        Full,
    }

    /// <summary>
    /// One-shot effects under Building/Fx/, named as the values.
    /// </summary>
    public enum BuildingFxState
    {
        Collect_gold,
        Collect_energy,
        Command_end,
        Energywave_end,
        Frost_end,
    }

    /// <summary>
    /// Tints laid over the sprite by hero skills and freezes; Default takes any tint off.
    /// </summary>
    public enum ShaderEffect
    {
        Default,
        Chosen,
        Blizzard,
        Frozen,
    }

    public enum LootEffect
    {
        gold,
        mana,
        both,
    }

    public int id = -1;                      //建筑的uid
    public BuildingRecord buildingRecord;    //地图文件中的记录
    public bool bBoughtByCrystal;            //用水晶购买
    public int buildItemId;                  //用道具建造时的道具id

    public UnitBuffManager unitBuffManager = new UnitBuffManager();
    public readonly RuneManager runeManager = new RuneManager();

    protected readonly int _buildingType;
    protected readonly int _blockSize;
    protected readonly float _buildingSize;
    protected int _level;
    protected BuildingState _state = BuildingState.Puting;
    protected BuidingAnimationState _animationState = BuidingAnimationState.Idle;
    protected bool _isSelected;
    protected Vector3 _lastPos = Vector3.zero;

    private bool _bCreated;
    private bool _bLoaded;

    /// <summary>
    /// Walkable pieces left around the block tile inside the building tile; indexed 3 to 5 for
    /// worker spots and 4 for the door, as obstacles and decorations do.
    /// </summary>
    private readonly List<NavPoly> _canWalkPolyList = new List<NavPoly>();
    private readonly int[] temp = new[] {3, 4, 5};

    #region 升级时间
    /// <summary>
    /// Seconds from TimerManager.GetSecondFromTodayDateTime; an end time above 0 means a
    /// construction or upgrade is running, and the left time is always end minus now.
    /// </summary>
    private long _upgradeNowTime;
    private long _upgradeStartTime;
    private long _upgradeEndTime;
    private int _upgradeLeftTime;
    private float _speededTime;
    private bool _bLocalUpgradePause;
    protected ItemProgressBar _upgradeProgressBar;
    #endregion

    #region 战斗
    private float _hp;
    protected float _accumulateDamage;          //未换成掠夺的伤害
    private float _totalAccumulationDamage;     //本场战斗受到的全部伤害
    protected float _avaiableLootGold;
    protected float _avaiableLootMana;
    protected int _avaiableLootGoldCeiling;
    protected int _avaiableLootManaCeiling;
    protected ItemProgressBar _hpProgressBar;
    private readonly List<Unit> _aimUnits = new List<Unit>();
    private readonly List<BuildingWall> _linkedWalls = new List<BuildingWall>();
    private ShaderEffect _shaderEffect = ShaderEffect.Default;
    private FxPair _attackTargetHint;
    #endregion

    private bool _bShowRuneInfo = true;
    private ItemSprite _runeInfo;

    public BuildingBase(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap)
    {
        _buildingType = buildingType;
        _blockSize = blockSize;
        _buildingSize = buildSize;
        CreateTile(_tileMap, pos, ((BuildingType)_buildingType).ToString(), buildSize, blockSize);
        runeManager.Init(this);
        // A building's one rune slot is never locked; CanEquipRune decides whether it is offered.
        runeManager.SetUnlockSlot(0);
    }

    /// <summary>
    /// The building tile carries the block tile and, on a tile map, the protect tile one build
    /// cell wider on each side, inside which attackers cannot drop troops.
    /// </summary>
    private void CreateTile(TileMap tilemap, Vector3 pos, string name, int buildSize, int blockSize)
    {
        if (tilemap != null)
        {
            _buildingTile = new Tile("Building_" + name, tilemap, this, TileType.Building, pos, buildSize, buildSize,
                "building", "grassPlat");
            _blockTile = new Tile("block", null, this, TileType.Block, pos, blockSize, blockSize, BlockFlagName,
                string.Empty);
            _buildingTile.AddChild(_blockTile);
            if (HasProtectTile())
            {
                int protectSize = buildSize + 2 * SceneMapConfig.buildCellSize;
                _protectTile = new Tile("protect", Level.Instance.ProtectRangeTileMap, this, TileType.Block, pos,
                    protectSize, protectSize, "building", string.Empty);
                _buildingTile.AddChild(_protectTile);
            }
        }
        else
        {
            _buildingTile = new Tile("Building_" + name, null, this, TileType.Block, pos, buildSize, buildSize,
                "building", string.Empty);
            _blockTile = new Tile("block", null, this, TileType.Block, pos, blockSize, blockSize, BlockFlagName,
                string.Empty);
            _buildingTile.AddChild(_blockTile);
        }

        SaveCurSelOriginalPos(true);
    }

    protected virtual bool HasProtectTile()
    {
        return true;
    }

    #region 属性

    public BuildingDefines GetBuildingDefines()
    {
        return BuildingFactory.GetBuildingDefines(_buildingType);
    }

    public int BuildingType
    {
        get { return _buildingType; }
    }

    public int BuildingLevel
    {
        get { return _level; }
    }

    /// <summary>
    /// Level 0 (under construction or a ruin) reads the level 1 rows.
    /// </summary>
    public int BuildingLevelNoneZero
    {
        get { return _level > 0 ? _level : 1; }
    }

    public int BuildingTargetType
    {
        get { return (int)GetBuildingDefines().Target; }
    }

    public CostType CostType
    {
        get { return GetBuildingDefines().CostType; }
    }

    public Role Role
    {
        get { return _role; }
    }

    public float BlockSize
    {
        get { return _blockSize * SceneMapConfig.cellSize; }
    }

    public Transform Root
    {
        get { return _buildingTile.Root; }
    }

    public Vector3 RootPostion
    {
        get { return _buildingTile.Root.position; }
    }

    public Vector3 CenterPostion
    {
        get { return animatedSprite != null ? animatedSprite.transform.position : RootPostion; }
    }

    public virtual Vector3 DoorPosition
    {
        get { return GetDoorPositon(); }
    }

    public Vector3 CurSelOriginalPos
    {
        get { return _curSelOriginalPos; }
    }

    public virtual int LevelMax
    {
        get { return 0; }
    }

    public virtual int UpgradeRequireMainLevel
    {
        get { return 0; }
    }

    protected virtual int GetHpMax
    {
        get { return 0; }
    }

    public int HpMax
    {
        get { return GetHpMax; }
    }

    /// <summary>
    /// Hit points with the building's AddHp buffs (runes): base * (1 + percent) + flat.
    /// </summary>
    public float BuffedHpMax
    {
        get
        {
            float add = unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.All);
            float addP = unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.All);
            return HpMax * (1.0f + addP) + add;
        }
    }

    /// <summary>
    /// Rounded up, so a building with any hit point left never reads 0.
    /// </summary>
    public int Hp
    {
        get { return Mathf.CeilToInt(_hp); }
    }

    public int TotalAccumulationDamage
    {
        get { return (int)_totalAccumulationDamage; }
    }

    public virtual int UpgradingCostGold
    {
        get { return 0; }
    }

    public virtual int UpgradingCostMana
    {
        get { return 0; }
    }

    public virtual int UpgradingTime
    {
        get { return 0; }
    }

    public virtual int EXP
    {
        get { return 0; }
    }

    public virtual float ScaleX { get { return 0; } }
    public virtual float ScaleY { get { return 0; } }
    public virtual float ShadowScaleX { get { return 0; } }
    public virtual float ShadowScaleY { get { return 0; } }
    public virtual float ShadowPosX { get { return 0; } }
    public virtual float ShadowPosY { get { return 0; } }
    public virtual float ShadowPosZ { get { return 0; } }
    public virtual float PosX { get { return 0; } }
    public virtual float PosY { get { return 0; } }
    public virtual float PosZ { get { return 0; } }

    public override string BuildingName
    {
        get { return Localization.instance.Get(((BuildingType)_buildingType).ToString() + "_NAME"); }
    }

    protected override string BuildingResourcePath
    {
        get
        {
            if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
            {
                return "Building/tkDataLow/Sprite/";
            }
            return "Building/tkData/Sprite/";
        }
    }

    protected override string BuildingResourceName
    {
        get { return GetBuildingDefines().AnimationBaseName; }
    }

    protected string BuildingFxPath
    {
        get { return "Building/Fx/"; }
    }

    public float avaiableLootGold
    {
        get { return _avaiableLootGold; }
    }

    public float avaiableLootMana
    {
        get { return _avaiableLootMana; }
    }

    public virtual GameBuff GetBuff()
    {
        return null;
    }

    public virtual string GetBuffSpeedDescription()
    {
        return string.Empty;
    }

    #endregion

    #region 状态

    public override bool IsCreated()
    {
        return _bCreated;
    }

    public override bool IsDestroyed()
    {
        return _state == BuildingState.Destroyed;
    }

    public bool IsDestroyedOrLevel0()
    {
        return IsDestroyed() || _level == 0;
    }

    public bool IsSelected()
    {
        return _isSelected;
    }

    public override bool IsMoved()
    {
        return _buildingTile != null && _buildingTile.IsMoved;
    }

    public bool IsUpgrading()
    {
        return _upgradeEndTime > 0;
    }

    /// <summary>
    /// A placed building that stands at level 1 or above and is not being upgraded does its job.
    /// </summary>
    public bool IsWorking()
    {
        return _bCreated && _level > 0 && !IsUpgrading() && !IsDestroyed();
    }

    /// <summary>
    /// In the village a building that came back from a defence below full hit points mends itself
    /// at its RepairSpeed per second.
    /// </summary>
    public bool IsRepairing()
    {
        return Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building
               && !IsDestroyed() && _level > 0 && _hp < HpMax;
    }

    public virtual bool CanMove()
    {
        return true;
    }

    public virtual bool CanRemove()
    {
        return true;
    }

    public bool CanUpgrade()
    {
        return !IsUpgrading() && _level < LevelMax;
    }

    public bool CanEquipRune()
    {
        return _level > 0 && GetBuildingDefines().RuneSlotCount > 0;
    }

    public int GetRuneEquipId()
    {
        RuneSlot slot = runeManager.GetSlotAtIdx(0);
        if (slot != null && slot.HasRuneInSlot())
        {
            return slot.RuneId;
        }
        return -1;
    }

    /// <summary>
    /// Favorite.Any matches every building; otherwise the building's table target must match.
    /// </summary>
    public bool IsMatchFavorite(int favorite)
    {
        return favorite == (int)Favorite.Any || favorite == BuildingTargetType;
    }

    #endregion

    #region 资源与精灵

    /// <summary>
    /// Creates the sprite, shadow and hints once; buildings made without a tile map get none.
    /// </summary>
    public virtual void LoadResource()
    {
        if (_bLoaded)
        {
            return;
        }
        _bLoaded = true;
        Init();
    }

    protected override void CreateSpriteAnimation()
    {
        base.CreateSpriteAnimation();
        ApplySpriteSize();

        float cellSize = SceneMapConfig.buildCellSize;
        _actorShadow = Resources.Load(ActorShadowPathName) as GameObject;
        _actorShadow = Object.Instantiate(_actorShadow) as GameObject;
        if (_actorShadow != null)
        {
            _actorShadowSprite = _actorShadow.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
            _actorShadow.transform.rotation = Quaternion.Euler(270, 0, 0);
            _actorShadow.transform.parent = _blockTile.Root.transform;
            _actorShadow.transform.localPosition = Vector3.zero;
            Vector3 shadowPos = _actorShadow.transform.position;
            shadowPos.x += ShadowPosX;
            shadowPos.y += ShadowPosY;
            shadowPos.z += ShadowPosZ;
            // Pushed along the camera's forward axis so the shadow draws behind the building.
            _actorShadow.transform.position = shadowPos + Camera.mainCamera.transform.forward * 5f;
            if (_actorShadowSprite != null)
            {
                _actorShadowSprite.scale = new Vector3(ShadowScaleX, ShadowScaleY);
                _actorShadowSprite.Play("shadow" + (int)(_blockSize / cellSize), 1f, false);
                _actorShadowSprite.RefreshGeometry();
            }
        }

        PlayClip();
    }

    /// <summary>
    /// Scale and offset come from the level's size row; a row of zeros (walls) keeps the default.
    /// </summary>
    private void ApplySpriteSize()
    {
        if (animatedSprite == null || _obj == null)
        {
            return;
        }
        if (ScaleX > 0 && ScaleY > 0)
        {
            animatedSprite.scale = new Vector3(ScaleX, ScaleY);
            animatedSprite.RefreshGeometry();
        }
        _obj.transform.position = _blockTile.GetPoly().Center + new Vector3(PosX, PosY, PosZ);
    }

    public virtual void RefreshBuilding()
    {
        ApplySpriteSize();
        PlayClip();
        ChangeShowRuneInfoStatus(_bShowRuneInfo);
    }

    public virtual void SetAnimationState(BuidingAnimationState state)
    {
        _animationState = state;
    }

    /// <summary>
    /// Clips are named state + "_" + level, e.g. Idle_3 or Ruin_3; level 0 is the building site.
    /// </summary>
    public virtual void PlayClip()
    {
        if (animatedSprite == null)
        {
            return;
        }
        AnimationManager.Instance.Play(this, _animationState.ToString() + "_" + _level.ToString());
    }

    public void PlayClip(BuidingAnimationState state)
    {
        SetAnimationState(state);
        PlayClip();
    }

    /// <summary>
    /// Records the state and shows its clip: a ruin when destroyed, the idle (or site) clip
    /// otherwise.
    /// </summary>
    protected virtual void SelAnimtion(BuildingState st)
    {
        _state = st;
        PlayClip(st == BuildingState.Destroyed ? BuidingAnimationState.Ruin : BuidingAnimationState.Idle);
    }

    public void PlayFx(BuildingFxState fxState, float count)
    {
        PlayFx(fxState, _buildingTile.Root.position);
    }

    public void PlayFx(BuildingFxState fxState, Vector3 pos)
    {
        GameObject effect = Resources.Load(BuildingFxPath + fxState) as GameObject;
        if (effect == null)
        {
            return;
        }
        effect = Object.Instantiate(effect) as GameObject;
        if (effect != null)
        {
            effect.transform.position = pos - Camera.mainCamera.transform.forward * 10;
            FxPool.Instance.AddFx(effect);
        }
    }

    public void PlayLootEffect(LootEffect lootEffect)
    {
        GameObject effect = Resources.Load(BuildingFxPath + "Loot_" + lootEffect) as GameObject;
        if (effect == null)
        {
            return;
        }
        effect = Object.Instantiate(effect) as GameObject;
        if (effect != null)
        {
            effect.transform.position = TopPosition;
            FxPool.Instance.AddFx(effect);
        }
    }

    /// <summary>
    /// A hit makes the building give a short bump.
    /// </summary>
    public void PlayAttackEffect(Unit source)
    {
        if (animatedSprite != null)
        {
            SetBump(5f, 0.05f);
        }
    }

    public void PlayShaderEffect(ShaderEffect effect)
    {
        _shaderEffect = effect;
        if (animatedSprite == null)
        {
            return;
        }
        switch (effect)
        {
            case ShaderEffect.Default:
                SetColor(_initColor);
                break;
            case ShaderEffect.Chosen:
                SetColor(FlashColor);
                break;
            case ShaderEffect.Blizzard:
            case ShaderEffect.Frozen:
                SetColor(new Color(0.55f, 0.8f, 1f, 1f));
                break;
        }
    }

    /// <summary>
    /// Only the tint that is on ends; ending another leaves the current tint.
    /// </summary>
    public void PlayShaderEffectEnd(ShaderEffect effect)
    {
        if (_shaderEffect == effect)
        {
            PlayShaderEffect(ShaderEffect.Default);
        }
    }

    #endregion

    #region 提示

    protected override void CreateUI()
    {
        base.CreateUI();
        ChangeShowRuneInfoStatus(_bShowRuneInfo);
    }

    protected virtual void HideAllTips()
    {
        if (_topHintManager != null)
        {
            _topHintManager.HideAll();
        }
    }

    public virtual void ShowBuildingInfo(bool bShow)
    {
        if (bShow)
        {
            ShowName();
            if (_buildingUILableName != null)
            {
                _buildingUILableName.FillData(BuildingName);
            }
        }
        else
        {
            HideName();
        }
    }

    public void ShowAttackTargetHint(bool show)
    {
        if (show)
        {
            if (_attackTargetHint == null || _attackTargetHint.effect == null || !_attackTargetHint.effect.activeSelf)
            {
                FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.Target, out _attackTargetHint);
            }
            if (_attackTargetHint != null && _attackTargetHint.effect != null)
            {
                _attackTargetHint.effect.transform.position = _buildingTile.Root.position - Camera.mainCamera.transform.forward * 10;
            }
        }
        else if (_attackTargetHint != null)
        {
            if (_attackTargetHint.effect != null)
            {
                _attackTargetHint.effect.SetActive(false);
            }
            _attackTargetHint = null;
        }
    }

    /// <summary>
    /// Shows the equipped rune's icon over the building while the role's option is on.
    /// </summary>
    public void ChangeShowRuneInfoStatus(bool show)
    {
        _bShowRuneInfo = show;
        if (_topHintManager == null)
        {
            return;
        }
        RuneInfo runeInfo = RuneManager.GetRuneInfo(GetRuneEquipId());
        if (show && runeInfo != null && !IsDestroyed())
        {
            if (_runeInfo == null)
            {
                GameObject obj = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
                Level.Instance.AttachGameUI(obj.transform);
                _runeInfo = obj.GetComponentInChildren<ItemSprite>();
                _topHintManager.Add(obj, TopHintType.BuildingLevel, 4);
                _topHintManager.Sort();
                _runeInfo.transform.localScale = Vector3.one;
            }
            _runeInfo.FillData(runeInfo.SpriteName);
            _topHintManager.Show(TopHintType.BuildingLevel);
            _topHintManager.RePosition();
        }
        else if (_runeInfo != null)
        {
            _topHintManager.Remove(_runeInfo.gameObject);
            ObjectPoolManager.Instance.RemoveObject("ui/FullStatus", _runeInfo.gameObject);
            _runeInfo = null;
        }
    }

    protected void ShowUpgradeProgressBar()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_upgradeProgressBar == null)
        {
            GameObject obj = ObjectPoolManager.Instance.CreateObject("ui/UpgradeProgressBar");
            obj.name = ((BuildingType)_buildingType).ToString() + "_upgradeProgressBar";
            _upgradeProgressBar = obj.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_upgradeProgressBar.transform);
            _upgradeProgressBar.DeActive();
            _topHintManager.Add(obj, TopHintType.ProcessBar, 4.8f);
        }

        _topHintManager.Show(TopHintType.ProcessBar);
        _topHintManager.RePosition();
        _upgradeProgressBar.transform.localScale = Vector3.one;
    }

    protected void HideUpgradeProgressBar()
    {
        if (_topHintManager == null || _upgradeProgressBar == null)
        {
            return;
        }

        _topHintManager.Remove(_upgradeProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/UpgradeProgressBar", _upgradeProgressBar.gameObject);
        _upgradeProgressBar = null;
    }

    private void ShowHpBar()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_hpProgressBar == null)
        {
            GameObject obj = ObjectPoolManager.Instance.CreateObject("ui/HpBar");
            _hpProgressBar = obj.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_hpProgressBar.transform);
            _topHintManager.Add(obj, TopHintType.ProcessBar, 4.8f);
        }

        _topHintManager.Show(TopHintType.ProcessBar);
        _topHintManager.RePosition();
        _hpProgressBar.transform.localScale = Vector3.one;
        _hpProgressBar.FillData("", null, BuffedHpMax, _hp, ItemProgressBar.ProgressType.HP, ItemProgressBar.TextSuffixFormat.Empty, false);
    }

    private void HideHpBar()
    {
        if (_topHintManager == null || _hpProgressBar == null)
        {
            return;
        }

        _topHintManager.Remove(_hpProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/HpBar", _hpProgressBar.gameObject);
        _hpProgressBar = null;
    }

    #endregion

    #region 放置与移动

    public override NavPoly GetBuildPoly()
    {
        return _buildingTile != null ? _buildingTile.GetPoly() : null;
    }

    public override bool CanPutDown()
    {
        if (_buildingTile != null)
        {
            return _buildingTile.CanPutDown();
        }
        return false;
    }

    public override void OnSelect()
    {
        if (IsDestroyed())
        {
            return;
        }
        _isSelected = true;

        if (_bCreated)
        {
            base.OnSelect();
            return;
        }

        // A building still waiting for the build menu's confirm gets no toolbar.
        SaveCurSelOriginalPos(false);
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
        {
            SetFlash(true, 1.5f, false);
            SetBump(20f, 0.08f);
            _buildingTile.OnSelect();
        }
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, (object)null));
    }

    public virtual void OnMove(Vector3 trans)
    {
        if (IsDestroyed())
        {
            return;
        }
        _buildingTile.OnMove(trans);
        if (_state != BuildingState.Moving)
        {
            SelAnimtion(BuildingState.Moving);
        }
        if (_topHintManager != null)
        {
            _topHintManager.startPosition = TopPosition;
            _topHintManager.RePosition();
        }
    }

    /// <summary>
    /// Put down at a free spot the building keeps its new place (and walk pieces); at a blocked
    /// spot it stays where the scene puts it back.
    /// </summary>
    public override void OnPullDown(bool onlyRelease)
    {
        if (IsDestroyed() || _buildingTile == null)
        {
            return;
        }
        _isSelected = false;

        if (!onlyRelease)
        {
            if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
            {
                SetFlash(false, 1.5f, false);
            }
            if (_topHintManager != null)
            {
                _topHintManager.Hide(TopHintType.BuildingName);
            }
        }

        if (_state == BuildingState.Moving)
        {
            SelAnimtion(_level == 0 ? BuildingState.Building : BuildingState.Puting);
        }

        if (CanPutDown())
        {
            if (!_bCreated)
            {
                OnRelease();
                return;
            }

            SaveCurSelOriginalPos(true);
            if (!_lastPos.Equals(_buildingTile.GetPoly().Center))
            {
                UpdateWalkPolyList();
            }

            if (onlyRelease)
            {
                _buildingTile.OnRelease(true, true);
                MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, this));
            }
            else
            {
                _buildingTile.OnPullDown(true, true);
                MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.PutingDown, this));
            }

            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
            {
                ActorBase actorBase = _role.CurPickActor();
                if (actorBase == null || actorBase == this)
                {
                    AudioManager.Instance.PlayClip("sfx_put", AudioManager.AudioType.sfx, false, false);
                }
            }
        }
        else
        {
            AudioManager.Instance.PlayClip("sfx_blocked", AudioManager.AudioType.sfx, false, false);
        }
    }

    private void UpdateWalkPolyList()
    {
        foreach (NavPoly p in _canWalkPolyList)
        {
            p.Destroy();
        }
        _canWalkPolyList.Clear();
        List<NavPoly> blocked = new List<NavPoly>();
        NavMesh.SeparationPolyByFlagPloy(_buildingTile.GetPoly(), _blockTile.GetPoly(), _canWalkPolyList, blocked);
        _lastPos = _buildingTile.GetPoly().Center;
    }

    private Vector3 GetWalkPosition(NavPoly navPoly, bool randomCol)
    {
        int randomRow = UnityEngine.Random.Range(0, navPoly.Row);
        int col = randomCol ? UnityEngine.Random.Range(0, navPoly.Col) : navPoly.Col - 1;
        NavCell cell = navPoly.FindCellByIdx(randomRow, col);
        return cell != null ? cell.Center : Position;
    }

    public override Vector3 GetCanWalkPositonRandom()
    {
        if (_canWalkPolyList.Count == 0)
        {
            return Position;
        }
        return GetWalkPosition(_canWalkPolyList[UnityEngine.Random.Range(0, _canWalkPolyList.Count)], true);
    }

    public override Vector3 GetWorkerCanWalkPositonRandom()
    {
        if (_canWalkPolyList.Count <= 5)
        {
            return Position;
        }
        return GetWalkPosition(_canWalkPolyList[temp[UnityEngine.Random.Range(0, temp.Length)]], false);
    }

    public override Vector3 GetDoorPositon()
    {
        if (_canWalkPolyList.Count <= 4)
        {
            return Position;
        }
        return GetWalkPosition(_canWalkPolyList[4], false);
    }

    #endregion

    #region 建造

    /// <summary>
    /// Confirms a building placed from the store: it gets a uid, cuts into the nav mesh and starts
    /// its construction, told to the server unless an event runs it.
    /// </summary>
    public virtual void Build()
    {
        _bCreated = true;
        id = ++UidTool.UIDInfo.buildUid;

        if (buildItemId > 0)
        {
            BuildByItem();
        }
        else if (bBoughtByCrystal)
        {
            BuildByCrystal();
        }
        else
        {
            StartConstruction();
            if (CanSendToServer())
            {
                Level.Instance.LevelSave2Server();
                NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillCreateBuildingMessage(this));
                NetMessageCenter.Instance.Flush();
            }
        }
        // Put down only once under construction: the nav mesh selects it again, and the tool bar
        // of a building that is not upgrading reads its level's row.
        SaveCurSelOriginalPos(true);
        _buildingTile.SetMoved();
        Level.Instance.gameScene.PutingTileOnNavMesh(_buildingTile);
        Level.Instance.gameScene.PutingTileOnNavMesh(_blockTile);
        UpdateWalkPolyList();

        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            Level.Instance.ChangeBuildLayout();
        }
    }

    /// <summary>
    /// Paid with crystals: the subclass tells the server itself.
    /// </summary>
    protected virtual void BuildByCrystal()
    {
        StartConstruction();
    }

    protected virtual void BuildByItem()
    {
        StartConstruction();
        if (CanSendToServer())
        {
            Level.Instance.LevelSave2Server();
            NetMessageCenter.Instance.AddMessage(new CgCreateBuildingByItem(MapDataCollection.PlayerId, buildItemId, GetBuildingInfoMacro()));
            NetMessageCenter.Instance.Flush();
        }
    }

    /// <summary>
    /// The price in crystals of a building bought with crystals instead of its resource.
    /// </summary>
    public virtual int BuildByCrystalCost()
    {
        return GameFuncTools.GetCrystalByResource(GetBuildingDefines().BuildingCost);
    }

    private void StartConstruction()
    {
        _level = 0;
        SelAnimtion(BuildingState.Building);
        StartUpgradeTime(GetBuildingDefines().BuildingTime);
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Upgrating, this));
    }

    /// <summary>
    /// Restores a building from its record: uid, level, upgrade window, rune and hit points.
    /// </summary>
    public virtual void BuildImmediate(RecordBuildingInfoMacro record, bool editor = false)
    {
        id = record.Uid;
        _level = record.Level;
        _upgradeStartTime = record.UpgradeStartTime;
        _upgradeEndTime = record.UpgradeEndTime;
        CheckUpgrade();

        LoadResource();
        SaveCurSelOriginalPos(true);
        UpdateWalkPolyList();

        // Each level is gone through as its upgrade would, so a level 3 worker shack brings its
        // three builders.
        int level = _level;
        for (int i = 1; i <= level; i++)
        {
            UpgradeLevel(i);
        }
        // Working only from here: the levels gone through must not write over the resource
        // records the building reads next.
        _bCreated = true;
        // Role.CreateBuilding offered it to the build menu as if placed from the store.
        Level.Instance.HideMenuBuild();
        SelAnimtion(_level == 0 ? BuildingState.Building : BuildingState.Puting);

        if (record.RuneIdEquiped > 0)
        {
            runeManager.AssembleRune(0, record.RuneIdEquiped);
        }
        ApplyBuff();
        // Only the village keeps damage from a defence; everywhere else a building starts whole.
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && record.Hp > 0 && record.Hp < HpMax)
        {
            _hp = record.Hp;
        }
    }

    public virtual void ApplyBuff()
    {
        _hp = BuffedHpMax;
    }

    /// <summary>
    /// Starts the upgrade to the next level once it is paid (the caller pays).
    /// </summary>
    public void UpgradeLevelUnsafe()
    {
        if (IsUpgrading())
        {
            return;
        }
        StartUpgradeTime(UpgradingTime);
        if (CanSendToServer())
        {
            Level.Instance.LevelSave2Server();
            NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillStartUpgradeBuildingMessage(this));
            NetMessageCenter.Instance.Flush();
        }
        SyncRecord();
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Upgrating, this));
    }

    /// <summary>
    /// Example: 60 seconds started at second 1000 gives start 1000 and end 1060.
    /// </summary>
    private void StartUpgradeTime(int time)
    {
        _upgradeNowTime = TimerManager.GetSecondFromTodayDateTime();
        _upgradeStartTime = _upgradeNowTime;
        _upgradeEndTime = _upgradeNowTime + time;
        _upgradeLeftTime = time;
    }

    /// <summary>
    /// Recomputes the left time; a clock that went back before the start moves the end back by the
    /// same amount, and a local pause (events) moves it forward.
    /// </summary>
    private void CheckUpgrade()
    {
        long oldTime = _upgradeNowTime;
        _upgradeNowTime = TimerManager.GetSecondFromTodayDateTime();
        if (oldTime > 0 && (_bLocalUpgradePause || _upgradeNowTime < _upgradeStartTime))
        {
            _upgradeEndTime += _upgradeNowTime - oldTime;
        }
        _upgradeLeftTime = (int)(_upgradeEndTime - _upgradeNowTime);
    }

    public void SetLocalUpgradePause(bool pause)
    {
        _bLocalUpgradePause = pause;
    }

    public int LeftUpgradeTime
    {
        get { return Mathf.Max(0, _upgradeLeftTime); }
    }

    public long UpgradeNowTime
    {
        get { return _upgradeNowTime; }
    }

    public long UpgradeStartTime
    {
        get { return _upgradeStartTime; }
    }

    public long UpgradeEndTime
    {
        get { return _upgradeEndTime; }
    }

    public override bool IsWorkerProcessing()
    {
        return IsUpgrading() && _upgradeLeftTime > 0;
    }

    public override float WorkerProcessLeftTime
    {
        get { return Mathf.Max(0, _upgradeLeftTime); }
    }

    public override bool WorkerSpeedProcess()
    {
        return SpeedUpgrade();
    }

    /// <summary>
    /// Buys the whole left time with crystals; the resource manager then sends the finish with the
    /// crystals spent.
    /// </summary>
    public bool SpeedUpgrade()
    {
        if (!IsUpgrading() || _upgradeLeftTime <= 0)
        {
            return false;
        }

        _speededTime = _upgradeLeftTime;
        int speedCost = ResourceManager.NeedCostCrystal2Speed(_speededTime);
        ResourceManager.costCrystalsContex.costEventType = RecordMessageEncoder.CostCrystalsEventType.speedupBuilding;
        ResourceManager.costCrystalsContex.costCrystalsbuildingInfo = GetBuildingInfoMacro();
        return _role.ResourceManager.CrystalCost(speedCost, DelOnSpeedUpgrade);
    }

    private void DelOnSpeedUpgrade()
    {
        _upgradeEndTime -= (long)_speededTime;
        _upgradeNowTime = TimerManager.GetSecondFromTodayDateTime();
        _upgradeLeftTime = (int)(_upgradeEndTime - _upgradeNowTime);
        if (_upgradeLeftTime <= 0)
        {
            FinishUpgrade(false);
        }
    }

    /// <summary>
    /// Gives back what the work cost: the building price for a construction (which then goes
    /// away, except the clan castle ruin; one bought with crystals gives its crystals back), else
    /// the upgrade price, in the building's currency.
    /// </summary>
    public void UpgradeCancel()
    {
        if (!IsUpgrading())
        {
            return;
        }

        bool construction = _level == 0 && _buildingType != (int)AutoGenerate.Type.BuildingType.AllianceCenter;
        CostType costType = CostType;
        int cost;
        if (construction)
        {
            cost = GetBuildingDefines().BuildingCost;
        }
        else
        {
            cost = costType == CostType.Gold ? UpgradingCostGold : UpgradingCostMana;
        }
        if (construction && bBoughtByCrystal)
        {
            _role.ResourceManager.AddCrystal(BuildByCrystalCost());
        }
        else if (costType == CostType.Gold)
        {
            _role.ResourceManager.AddGold(cost);
        }
        else
        {
            _role.ResourceManager.AddMana(cost);
        }

        _upgradeStartTime = 0;
        _upgradeEndTime = 0;
        _upgradeLeftTime = 0;
        HideUpgradeProgressBar();

        bool send = CanSendToServer();
        if (send)
        {
            Level.Instance.LevelSave2Server();
            NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillCancleUpgradeBuildingMessage(this));
        }
        SyncRecord();

        // A construction goes away (its dismantling closes the tool bar, which has no level-0 row
        // to show); an upgrade stays, its tool bar shown anew.
        if (construction)
        {
            if (send)
            {
                NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillRemoveBuildingMessage(this));
                RemoveRecord();
            }
            Dismantle();
        }
        else
        {
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.CancelUpgrating, this));
        }
        if (send)
        {
            NetMessageCenter.Instance.Flush();
        }
    }

    /// <summary>
    /// Ends the work at the next level; by time it tells the server, by crystals the resource
    /// manager does. Production paused for the work resumes from the end time.
    /// </summary>
    private void FinishUpgrade(bool byTime)
    {
        long endTime = _upgradeEndTime;
        _upgradeStartTime = 0;
        _upgradeEndTime = 0;
        _upgradeLeftTime = 0;
        HideUpgradeProgressBar();

        bool send = CanSendToServer();
        if (byTime && send)
        {
            NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillFinishBuildOrUpgradeBuildingMessage(id, 0, RecordMessageEncoder.FinishBuildType.byTime));
        }

        UpgradeLevel(_level + 1);
        OnPauseProcess(endTime * 1000L);
        ApplyBuff();
        if (_role == Level.Instance.PlayerRole)
        {
            _role.PlayerExp += EXP;
        }
        SyncRecord();
        AudioManager.Instance.PlayClip("sfx_work_done", AudioManager.AudioType.sfx, false, false);
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Upgrating, this));
        if (send)
        {
            Level.Instance.ChangeBuildLayout();
        }
    }

    /// <summary>
    /// Sets the level; the subclasses then reload their level's capacities and register.
    /// </summary>
    protected virtual void UpgradeLevel(int nextLevel)
    {
        _level = nextLevel;
        if (_state == BuildingState.Building)
        {
            SelAnimtion(BuildingState.Puting);
        }
        ApplySpriteSize();
        PlayClip();
    }

    /// <summary>
    /// Called with the end of a finished upgrade, in milliseconds.
    /// </summary>
    protected virtual void OnPauseProcess(long endTime)
    {
    }

    private bool CanSendToServer()
    {
        return !EventManage.Instance.GetEventRun && !EventState.Instance.GetEventBuildingPauseBuild
               && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building
               && _role == Level.Instance.PlayerRole;
    }

    #endregion

    #region 记录

    public RecordBuildingInfoMacro GetBuildingInfoMacro()
    {
        return new RecordBuildingInfoMacro(id, (byte)_buildingType, (short)_level, _curSelOriginalPos.x,
            _curSelOriginalPos.z, Hp, _upgradeStartTime, _upgradeEndTime, GetRuneEquipId());
    }

    public void RefreshBuildingInfoMacro(RecordBuildingInfoMacro macro)
    {
        macro.Uid = id;
        macro.BuildingType = (byte)_buildingType;
        macro.Level = (short)_level;
        macro.Position_x = _curSelOriginalPos.x;
        macro.Position_z = _curSelOriginalPos.z;
        macro.Hp = Hp;
        macro.UpgradeStartTime = _upgradeStartTime;
        macro.UpgradeEndTime = _upgradeEndTime;
        macro.RuneIdEquiped = GetRuneEquipId();
    }

    public virtual BuildingRecord CreateBuildingRecord()
    {
        return new BuildingRecord();
    }

    public virtual void ReadFuncRecord(AbstractMacro record)
    {
    }

    /// <summary>
    /// Keeps the player's local map record of this building in step with it.
    /// </summary>
    private void SyncRecord()
    {
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building || _role != Level.Instance.PlayerRole)
        {
            return;
        }
        foreach (RecordBuildingInfoMacro macro in RecordManager.Instance().CurrentMapData.buildingRecords)
        {
            if (macro.Uid == id)
            {
                RefreshBuildingInfoMacro(macro);
                return;
            }
        }
    }

    private void RemoveRecord()
    {
        List<RecordBuildingInfoMacro> records = RecordManager.Instance().CurrentMapData.buildingRecords;
        for (int i = 0; i < records.Count; i++)
        {
            if (records[i].Uid == id)
            {
                records.RemoveAt(i);
                break;
            }
        }
    }

    #endregion

    #region 更新

    public virtual void StartWork()
    {
    }

    public override void Run()
    {
        base.Run();
        Update();
    }

    /// <summary>
    /// In the village: counts down the work (sending a worker to it), mends hit points, then the
    /// subclass's own work.
    /// </summary>
    protected virtual void Update()
    {
        if (IsDestroyed() || Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building)
        {
            return;
        }

        if (IsUpgrading())
        {
            CheckUpgrade();
            if (_upgradeLeftTime > 0)
            {
                if (_upgradeProgressBar == null)
                {
                    ShowUpgradeProgressBar();
                }
                if (_upgradeProgressBar != null)
                {
                    _upgradeProgressBar.FillData("", null, (int)(_upgradeEndTime - _upgradeStartTime), _upgradeLeftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
                }
                if (_role == Level.Instance.PlayerRole)
                {
                    WorkerManage.Instance.SendWorker(this);
                }
            }
            else
            {
                FinishUpgrade(true);
            }
        }

        if (IsRepairing())
        {
            _hp = Mathf.Min(HpMax, _hp + GetBuildingDefines().RepairSpeed * Time.deltaTime);
        }

        SubUpdate();
    }

    protected virtual void SubUpdate()
    {
    }

    #endregion

    #region 战斗

    public void AddAim(Unit unit)
    {
        if (!_aimUnits.Contains(unit))
        {
            _aimUnits.Add(unit);
        }
    }

    public void CancelAim(Unit unit)
    {
        _aimUnits.Remove(unit);
    }

    public void AddLinkedWallInfo(BuildingWall wall, Vector3 pt, float distSqr)
    {
        if (!_linkedWalls.Contains(wall))
        {
            _linkedWalls.Add(wall);
        }
    }

    public void ClearLinkedInfos()
    {
        _linkedWalls.Clear();
    }

    /// <summary>
    /// Outside PvP the loot is the share of the stage's stock that the map record holds; PvP
    /// storages set their own ceilings before calling this.
    /// </summary>
    public virtual void InitLoot(int baseDiffLv)
    {
        _accumulateDamage = 0;
        _totalAccumulationDamage = 0;
        if (!LevelStageConfig.Pvp && buildingRecord != null)
        {
            _avaiableLootGoldCeiling = (int)buildingRecord.gold;
            _avaiableLootManaCeiling = (int)buildingRecord.mana;
            _avaiableLootGold = _avaiableLootGoldCeiling;
            _avaiableLootMana = _avaiableLootManaCeiling;
        }
    }

    /// <summary>
    /// Takes the damage (never more than the hit points left) and, outside PvP, drops the
    /// stage loot in steps of 1% of the buffed hit points; at 0 the building is destroyed.
    /// </summary>
    public virtual float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
    {
        if (IsDestroyed() || damage <= 0)
        {
            return 0;
        }

        if (damage > _hp)
        {
            damage = _hp;
        }
        _hp -= damage;
        _accumulateDamage += damage;
        _totalAccumulationDamage += damage;
        BattleLogManager.Instance.AddDamage(damage, source is HeroBase);

        if (!LevelStageConfig.Pvp)
        {
            DropStageLoot();
        }

        if (_hp <= 0)
        {
            Destroy();
        }
        else
        {
            ShowHpBar();
        }
        return damage;
    }

    private void DropStageLoot()
    {
        int hpMax = Mathf.FloorToInt(BuffedHpMax);
        if (hpMax <= 0 || (_avaiableLootGold <= 0 && _avaiableLootMana <= 0))
        {
            return;
        }
        float deltaRatio = _accumulateDamage / hpMax;
        if (deltaRatio < 0.01f && _hp > 0)
        {
            return;
        }

        float gold = DropLoot(ref _avaiableLootGold, _avaiableLootGoldCeiling, deltaRatio);
        float mana = DropLoot(ref _avaiableLootMana, _avaiableLootManaCeiling, deltaRatio);
        if (gold > 0)
        {
            _role.ResourceManager.AddLootGold(gold);
            if (buildingRecord != null)
            {
                buildingRecord.gold -= gold;
            }
        }
        if (mana > 0)
        {
            _role.ResourceManager.AddLootMana(mana);
            if (buildingRecord != null)
            {
                buildingRecord.mana -= mana;
            }
        }
        if (gold > 0 || mana > 0)
        {
            PlayLootEffect(gold > 0 && mana > 0 ? LootEffect.both : (gold > 0 ? LootEffect.gold : LootEffect.mana));
        }
        _accumulateDamage = 0;
    }

    /// <summary>
    /// Example: a ceiling of 1000 at a ratio of 0.025 drops 25; on destruction all that is left.
    /// </summary>
    private float DropLoot(ref float avaiable, int ceiling, float deltaRatio)
    {
        if (avaiable <= 0)
        {
            return 0;
        }
        float drop = (int)(deltaRatio * ceiling);
        if (_hp <= 0)
        {
            drop = Mathf.CeilToInt(avaiable);
        }
        if (drop > avaiable)
        {
            drop = avaiable;
        }
        avaiable -= drop;
        return drop;
    }

    public int RecoverHpByBasePercntage(float percntage)
    {
        if (IsDestroyed())
        {
            return 0;
        }
        float before = _hp;
        _hp = Mathf.Min(BuffedHpMax, _hp + HpMax * percntage);
        return (int)(_hp - before);
    }

    /// <summary>
    /// Shows the building's hit bar while an attack is in range of it, and takes it off after.
    /// </summary>
    public virtual void ProcessInDamageRange(bool show)
    {
        if (show && !IsDestroyed())
        {
            ShowHpBar();
        }
        else
        {
            HideHpBar();
        }
    }

    /// <summary>
    /// Puts the building in ruins: hit points 0, its walls unlinked, its place freed on the nav
    /// mesh (which lets the battle count it); in an attack, what it may drop falls.
    /// </summary>
    public virtual void Destroy()
    {
        if (IsDestroyed())
        {
            return;
        }
        _hp = 0;
        HideHpBar();
        ShowAttackTargetHint(false);
        HideAllTips();
        SelAnimtion(BuildingState.Destroyed);

        foreach (BuildingWall wall in _linkedWalls)
        {
            wall.RemoveLinkedBuilding(this);
        }
        _linkedWalls.Clear();
        _aimUnits.Clear();

        if (!(this is BuildingTrap) && _buildingTile != null)
        {
            FxPair pair;
            FxPool.Instance.RequestAPreloadFx(_buildingType == (int)AutoGenerate.Type.BuildingType.Wall ? FxPool.PreLoadFxName.destroyed_wall : FxPool.PreLoadFxName.destroyed, out pair);
            if (pair != null && pair.effect != null)
            {
                pair.effect.transform.position = _buildingTile.Root.position;
            }
        }

        if (_buildingTile != null)
        {
            Level.Instance.gameScene.RemoveTileOnNavMesh(_buildingTile);
        }
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            BattleLogManager.Instance.battleDropedManager.CheckBattleDrop(this);
        }
        MsgCenter.GamePlayCenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Destroyed, this));
    }

    public void DestroyBuilding()
    {
        Destroy();
    }

    /// <summary>
    /// Back to whole after a battle or replay: full hit points, no damage counted.
    /// </summary>
    public void Reset()
    {
        _accumulateDamage = 0;
        _totalAccumulationDamage = 0;
        _aimUnits.Clear();
        if (IsDestroyed())
        {
            SelAnimtion(_level == 0 ? BuildingState.Building : BuildingState.Puting);
            if (_buildingTile != null)
            {
                _buildingTile.Root.gameObject.SetActiveRecursively(true);
                Level.Instance.gameScene.PutingTileOnNavMesh(_blockTile);
            }
        }
        HideHpBar();
        ApplyBuff();
    }

    #endregion

    #region 拆除

    public override void Dismantle()
    {
        if (_buildingTile == null)
        {
            return;
        }
        DismantleNotClearList();
        _role.RemoveBuilding(this);
    }

    /// <summary>
    /// Frees the tiles, hints and nav mesh place but leaves the role's list to the caller.
    /// </summary>
    public void DismantleNotClearList()
    {
        if (_buildingTile == null)
        {
            return;
        }

        HideUpgradeProgressBar();
        HideHpBar();
        ShowAttackTargetHint(false);
        if (_topHintManager != null)
        {
            _topHintManager.Clear();
            _topHintManager = null;
        }
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));
        if (_editorMenuBuild != null)
        {
            Object.Destroy(_editorMenuBuild.gameObject);
        }
        _editorMenuBuild = null;

        VillagerManager.Instance.RemoveActor(this);
        if (IsCreated())
        {
            Level.Instance.gameScene.RemoveTileOnNavMesh(_buildingTile);
        }
        Level.Instance.ProtectRangeTileMap.RemoveTileByOwner(this);
        if (_tileMap != null)
        {
            _tileMap.RemoveTile(_buildingTile);
        }
        else
        {
            _buildingTile.DestroyMesh();
        }
        _buildingTile = null;
    }

    #endregion
}
