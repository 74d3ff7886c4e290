/*
 * Base for defense buildings: subclasses supply damage per second, range, damage type and
 * targeting per level. Outside attack mode, initializing shows a range ring for the current level,
 * an immediate build hides it, and dismantling unparents the range viewer before base teardown.
 */
using System;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

abstract class BuildingDefenseBase : BuildingBase
{
    #region 属性

    public abstract float Dps { get; }
    public abstract float DpsBase { get; }
    public abstract float GetDps(int level);
    public abstract float Range { get; }
    public abstract float RangeBase { get; }
    public abstract float GetRange(int level);
    public abstract DamageType DamageType { get; }
    public abstract DamageType GetDamageType(int level);
    public abstract TargetType TargetType { get; }

    #endregion

    public BuildingDefenseBase(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }

    public override void Init()
    {
        base.Init();
        // Building types 19, 20 and 24 show no ring; the far range is this level's range and the
        // near range is 0.
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack &&
            _buildingType != 19 && _buildingType != 20 && _buildingType != 24)
        {
            Level.Instance.rangeViewer.SetFarRange(GetRange(this.BuildingLevel));
            Level.Instance.rangeViewer.SetNearRange(0);
            Level.Instance.rangeViewer.Show(this.Root, true);
        }
    }

    public override void BuildImmediate(RecordBuildingInfoMacro record, bool editor)
    {
        base.BuildImmediate(record, editor);
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
        {
            Level.Instance.rangeViewer.Hide();
        }
    }

    public override void Dismantle()
    {
        // Unparents the shared range viewer before base teardown, so it does not go with this
        // building's objects if it was attached under them.
        Level.Instance.rangeViewer.transform.parent = null;
        base.Dismantle();
    }
}
