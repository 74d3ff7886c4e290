/// <summary>
/// Supplies the shrine building's per-level stats from ShrinePropertyData and
/// ShrineSizePropertyData rows, which are looked up by level number, and keeps a timer for a
/// sub-state machine that has one state. Hit points, experience, scale, shadow and position offsets
/// read the BuildingLevelNoneZero row. Upgrade requirement, mana cost and time read the
/// BuildingLevel + 1 row. HeroCapacity and HealPerSecond read the BuildingLevel row. GotoSubState
/// resets the timer, and each SubUpdate call adds the frame's delta time to it.
/// </summary>
internal class BuildingShrine : BuildingBase
{
    protected enum BuildingShrineSubState
    {
        Common = 0,
    }

    /// <summary>
    /// Seconds spent in the current sub-state. GotoSubState zeroes it and SubUpdate grows it, so it
    /// reads as the time since the last transition.
    /// </summary>
    float _subStateTimer = 0.0f;
    protected BuildingShrineSubState substate = BuildingShrineSubState.Common;

    public BuildingShrine(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize) : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }

    /// <summary>
    /// Main-building level needed for the next upgrade, read from the BuildingLevel + 1 row: at
    /// BuildingLevel 3 it reads row 4.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    /// <summary>
    /// The level cap is the number of rows in the shrine property list, so adding a table row
    /// raises the cap.
    /// </summary>
    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.ShrinePropertyList.Count; }

    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }

    }

    /// <summary>
    /// Shrine upgrades charge no gold; UpgradingCostMana below is their only cost.
    /// </summary>
    public override int UpgradingCostGold
    {
        get
        {
            return 0;
        }
    }

    public override int UpgradingCostMana
    {
        get
        {
            return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana;
        }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    /// <summary>
    /// Reads the BuildingLevel row, while hit points and EXP read the BuildingLevelNoneZero row.
    /// </summary>
    public int HeroCapacity
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevel).HeroCapacity; }

    }

    public int HealPerSecond
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevel).HealPerSecond; }

    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }

    }

    /// <summary>
    /// A plain counter that is set from outside; this class neither updates it nor bounds it by
    /// HeroCapacity.
    /// </summary>
    public int CurrentHeroCount { get; set; }

    public AutoGenerate.Data.ShrineProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ShrinePropertyData.GetPropertyByKeyName(level);
    }

    public AutoGenerate.Data.ShrineSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ShrineSizePropertyData.GetPropertyByKeyName(level);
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
    /// The timer restarts even when sub equals the current state.
    /// </summary>
    protected void GotoSubState(BuildingShrineSubState sub)
    {
        substate = sub;
        _subStateTimer = 0.0f;
    }

    protected override void SubUpdate()
    {
        float dt = UnityEngine.Time.deltaTime;

        _subStateTimer += dt;
    }

    /// <summary>
    /// Returns true unconditionally, matching the single Common value of the sub-state enum.
    /// </summary>
    public bool isCommonState()
    {
        return true;
    }
}
