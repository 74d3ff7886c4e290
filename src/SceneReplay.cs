/*
 * Attack-mode scene that replays a recorded battle. Load creates fresh defender and attacker
 * roles, the attacker also becoming the player role. Init builds a Replay from the battle log's
 * operation data and hands it this scene; the public Create methods lay out the defender's
 * buildings, adornings and sundries. Run waits for the camera animation, starts the replay,
 * advances it each frame and tells the replay view when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using MelnoRel.Replays;
using SolroVel;
using UnityEngine;
using Message;

public class SceneReplay : SceneBase
{
    #region SceneBase override

    public short battleId = 0;
    public override IEnumerator Load()
    {
        _bLoadComplete = false;
        Level.Instance.DefendRole = new Role();
        Level.Instance.AttackRole = Level.Instance.PlayerRole = new Role();

        yield return new WaitForSeconds(0.1f);

        _bLoadComplete = true;
    }

    /// <summary>
    /// Polygon centered on the nav mesh and larger by four cell scales in rows and columns, letting
    /// CanDropIn accept points just outside the nav range.
    /// </summary>
    NavPoly _dropCheckPoly = null;
    public override void Init()
    {
        base.Init();

        _dropCheckPoly = new NavPoly();
        _dropCheckPoly.InitWithStartPos(_navMesh.Center, (int)(_navMesh.Row + 4 * _navMesh.CellScale), (int)(_navMesh.Col + 4 * _navMesh.CellScale), _navMesh.CellSize);
        sceneMap.screenDrag.EnableDragCamera(true);
        _buildingTileMap = new TileMap();
        Level.Instance.DefendRole.RemoveAllBuilding();
        Level.Instance.AttackRole.buildingRun = false;

        _replay = new Replay(Level.Instance.AttackRole, Level.Instance.DefendRole);
        _replay.LoadReplayOpDatas(this, BattleLogManager.Instance.GetBattleOpInfo());

        // These make Run hold the replay until the camera animation finishes.
        _bStart = true;
        _bWait = true;
    }

    /// <summary>
    /// Points inside the nav range are used as-is. Points outside must lie in the enlarged poly and
    /// are clamped to the nearest view cell, with the result returned in dropPos. In both cases the
    /// point must not be in the protect-range tile map, and bExceptDestroy is passed on to that
    /// test.
    /// </summary>
    public override bool CanDropIn(Vector3 pos, out Vector3 dropPos, bool bExceptDestroy = false)
    {
        dropPos = pos;
        if (!_navMesh.IsContainedInNavRange(pos))
        {
            if (!_dropCheckPoly.IsInPoly(pos))
            {
                return false;
            }
            NavCell cell = _navMesh.GetNearestViewCellByPos(pos);
            if (null == cell)
            {
                return false;
            }
            dropPos = pos = cell.NearestPoint(pos);
        }
        TileMap tm = Level.Instance.ProtectRangeTileMap;
        return !tm.IsContained(pos, bExceptDestroy);
    }

    /// <summary>
    /// Replaces all defender buildings; each one only queues its block poly, so the separation list
    /// is processed once after the loop, then building run is enabled. Null leaves everything
    /// untouched.
    /// </summary>
    public void CreateBuildings(List<RecordBuildingInfoMacro> buildingRecords)
    {
        if (null == buildingRecords)
            return;

        Level.Instance.DefendRole.RemoveAllBuilding();

        foreach (RecordBuildingInfoMacro buildingMacro in buildingRecords)
        {
            BuildABuilding(buildingMacro, Level.Instance.DefendRole, _buildingTileMap);
        }
        _navMesh.ProcessCurrentSeparationList(true);
        Level.Instance.DefendRole.buildingRun = true;
    }

    public void CreateAdornings(List<RecordAdorningMacro> adorningRecords)
    {
        if (null == adorningRecords)
            return;

        // An empty list skips loading but still processes the separation list.
        if (adorningRecords.Count > 0)
        {
            Level.Instance.DefendRole.AdorningManager.LoadAdorning(Level.Instance.DefendRole,
                _buildingTileMap, adorningRecords);
        }

        _navMesh.ProcessCurrentSeparationList(true);
    }

	public void CreateSundrys(List<RecordSundryMacro> sundryRecords)
	{
		if (null == sundryRecords)
			return;

		if (sundryRecords.Count > 0)
		{
			Level.Instance.DefendRole.SundriesManager.LoadSundry(Level.Instance.DefendRole, this._buildingTileMap, sundryRecords);
		}

		_navMesh.ProcessCurrentSeparationList(true);
	}

    public override SceneBase.GameModeType GameMode
    {
        get
        {
            return GameModeType.Attack;
        }
    }

    Replay _replay = null;
    public Replay Replay
    {
        get
        {
            return _replay;
        }
    }

    bool _bStart = false;
    bool _bWait = false;
    /// <summary>
    /// Does nothing until Init sets _bStart. While waiting, it polls the camera animation and calls
    /// Play once it ends. Afterwards it advances the replay by dt, or clears _bStart and calls
    /// OnEnd when playing stops, so OnEnd fires once.
    /// </summary>
    public override void Run(float dt)
    {
        base.Run(dt);

        if (! _bStart)
        { 
            return;
        }

        if (_bWait)
        {
            _bWait = Level.Instance.gameScene.sceneMap.screenDrag.IsPlayCameraAnim();
            if (_bWait)
            {
                return;
            }
            _replay.Play();
        }
        if (null != _replay)
        {
            if (!_replay.IsPlay())
            {
                _bStart = false;
                ReplayViewInterface view = Level.Instance.interfaceView as ReplayViewInterface;
                if (null != view)
                {
                    view.OnEnd();
                }
                return;
            }
            _replay.Run(dt);
        }
    }

	void DelBackHome(int idx)
	{
        Level.OnBackHome(false);
	}

    void DelReplay(int idx)
    {
        Level.OnReplay();
    }

    bool _bDrag = false;
    bool _bHold = false;
    BuildingBase _selBuilding = null;

    #endregion

    #region Building Util

    /// <summary>
    /// This overload builds for the player role, which Load made the attacker; CreateBuildings uses
    /// the defender.
    /// </summary>
    public override BuildingBase BuildABuilding(Message.RecordBuildingInfoMacro buildingRecord)
    {
        return BuildABuilding(buildingRecord, Level.Instance.PlayerRole, _buildingTileMap);
    }

    /// <summary>
    /// Places the building at the record's x/z (y = 0) and builds it from the record. Its block
    /// poly is only queued when a tile map is given, so callers process the list; null is returned
    /// if creation fails.
    /// </summary>
    protected BuildingBase BuildABuilding(RecordBuildingInfoMacro buildingRecord, Role role, TileMap tileMap)
    {
        Vector3 pos = Vector3.zero;
        pos.x = buildingRecord.Position_x;
        pos.z = buildingRecord.Position_z;
        BuildingBase building = role.CreateBuilding(tileMap, buildingRecord.BuildingType, pos, false, true);
        if (null == building)
            return null;
        building.BuildImmediate(buildingRecord, false);
        if (null != tileMap)
        {
            _navMesh.SeparationPolyByFlagPloy(building.GetBlockPoly());
        }
        return building;
    }
    #endregion
}
