/*
 * Holds the running tutorial step's flags in one shared, lazily made instance. The step's own
 * settings sit in the first group of fields, the player's actions in the second, and the Get* and
 * Set* properties read and write those same fields. Clear drops the instance, so the next read of
 * Instance builds a fresh one with the field defaults (IsDropTroops, IsShowAttackHelp and
 * CardEventFinish true, the rest false, zero or null). The lengths of ClickRange and
 * BuildingCreatPos decide whether the step limits where a tap or a building may go.
 */
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// 引导状态: what the running tutorial step allows, asks for or has seen. EventManage sets the
/// step's part from the GameEventEditor tables; the game sets the rest as the player acts
/// (Set*), and the step reads them back.
/// </summary>
public class EventState
{
    private static EventState _instance;

    public static EventState Instance
    {
        // Builds the instance on the first read and returns that same object on every later read
        // until Clear runs.
        get { return _instance ?? (_instance = new EventState()); }
    }

    /// <summary>
    /// Forgets every flag, as the tutorial is left.
    /// </summary>
    public static void Clear()
    {
        // Code that kept a reference to the old instance still sees its old values; only reads
        // through Instance get the reset.
        _instance = null;
    }

    /// <summary>
    /// The private constructor leaves Instance as the only way to get an object.
    /// </summary>
    private EventState() { }

    #region 当前步骤 (EventManage)
    //提示按钮
    public TipButtonType NowTipButtonType = TipButtonType.None;
    //指定点击位置 (x, z, 半径)
    public float[] ClickRange;
    //指定建造位置
    public float[] BuildingCreatPos;
    public bool IsEventDialoging;
    public bool IsLoosen;
    public bool IsNotShowArrow;
    /// <summary>
    /// These start true, so a fresh instance allows troop drops and shows attack help until a step
    /// turns them off.
    /// </summary>
    public bool IsDropTroops = true;
    public bool IsShowAttackHelp = true;
    public bool NotMakeFootMan;
    public bool EventBuildingPauseBuild;
    public bool EventHeroLevelUp;
    public bool IsAddHeroExp;
    public bool IsEventDropHero;
    public int TowerPauseTimeWait;
    public bool IsGetEquipment;
    public EquipName HaveEquipName;
    #endregion

    #region 玩家行为 (game)
    public bool IsStartBuilding;
    public bool IsEventDropHeroFinish;
    public bool IsClickPause;
    public bool IsMessageBoxPop;
    public bool SeleteBuildingManaMineGet;
    public bool HideTipText;
    public bool IsGetEquipmentView;
    public bool IsLoadTeachingAttackInfo;
    public bool CardEventFinish = true;
    #endregion

    public TipButtonType GetNowTipButtonType { get { return NowTipButtonType; } }
    /// <summary>
    /// Two values (x and z) are enough to limit taps; a third, the radius, is optional.
    /// </summary>
    public bool GetIsAppointClickPos { get { return ClickRange != null && ClickRange.Length >= 2; } }
    /// <summary>
    /// All three coordinates are needed; a shorter array leaves the build position free.
    /// </summary>
    public bool GetIsControlBuildingCreatPos { get { return BuildingCreatPos != null && BuildingCreatPos.Length >= 3; } }

    public Vector3 GetBuildingCreatPos
    {
        get
        {
            // An uncontrolled position gives zero, which looks the same as a real origin, so check
            // GetIsControlBuildingCreatPos first.
            return GetIsControlBuildingCreatPos ? new Vector3(BuildingCreatPos[0], BuildingCreatPos[1], BuildingCreatPos[2]) : Vector3.zero;
        }
    }

    public bool GetIsEventDialoging { get { return IsEventDialoging; } }
    public bool GetIsLoosen { get { return IsLoosen; } }
    public bool GetIsNotShowArrow { get { return IsNotShowArrow; } }
    public bool GetIsDropTroops { get { return IsDropTroops; } }
    public bool GetIsShowAttackHelp { get { return IsShowAttackHelp; } }
    public bool GetNotMakeFootMan { get { return NotMakeFootMan; } }
    public bool GetEventBuildingPauseBuild { get { return EventBuildingPauseBuild; } }
    public bool GetEventHeroLevelUp { get { return EventHeroLevelUp; } }
    public bool GetIsAddHeroExp { get { return IsAddHeroExp; } }
    public bool GetisEventDropHero { get { return IsEventDropHero; } }
    public int GetTowerPauseTimeWait { get { return TowerPauseTimeWait; } }
    public bool GetIsGetEquipment { get { return IsGetEquipment; } }
    public EquipName GetHaveEquipName { get { return HaveEquipName; } }
    public bool GetisStartBuilding { get { return IsStartBuilding; } }
    public bool GetisEventDropHeroFinish { get { return IsEventDropHeroFinish; } }

    /// <summary>
    /// These properties only write; the game reads the values through the public fields.
    /// </summary>
    public bool SetisStartBuilding { set { IsStartBuilding = value; } }
    public bool SetisEventDropHeroFinish { set { IsEventDropHeroFinish = value; } }
    public bool SetisClickPause { set { IsClickPause = value; } }
    public bool SetIsMessageBoxPop { set { IsMessageBoxPop = value; } }
    public bool SetSeleteBuildingManaMineGet { set { SeleteBuildingManaMineGet = value; } }
    public bool SetHideTipText { set { HideTipText = value; } }
    public bool SetIsGetEquipment { set { IsGetEquipment = value; } }
    public bool SetIsGetEquipmentView { set { IsGetEquipmentView = value; } }
    public bool SetIsLoadTeachingAttackInfo { set { IsLoadTeachingAttackInfo = value; } }
    public bool SetCardEventFinish { set { CardEventFinish = value; } }

    /// <summary>
    /// Whether the battlefield tap (OperationAction.ClickPos) falls within the step's click range:
    /// x and z of its centre and a radius, 1 when the table gives none.
    /// </summary>
    public bool EventClickRange()
    {
        // With no range set, every tap counts as inside.
        if (!GetIsAppointClickPos)
        {
            return true;
        }
        float radius = ClickRange.Length >= 3 ? ClickRange[2] : 1f;
        float dx = OperationAction.ClickPos.x - ClickRange[0];
        float dz = OperationAction.ClickPos.z - ClickRange[1];
        // Tests the distance on the x-z plane only and ignores height; the edge counts as inside.
        // For a centre at (2, 3) with radius 1, a tap at x 2.6, z 3.8 gives 0.36 + 0.64 = 1 ≤ 1,
        // so it passes.
        return dx * dx + dz * dz <= radius * radius;
    }
}
