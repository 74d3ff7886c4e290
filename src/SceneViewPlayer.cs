/*
 * View-mode scene that shows the defender's base from the battle log. Load initializes the battle
 * log manager and makes a fresh defender role, while the player stays the attacker. Init rebuilds
 * the defender's buildings, clan info, sundries, adornings and villagers from PlayerDetails, then
 * starts hero summoning and building work but leaves building run off. Taps select or deselect a
 * visible actor, and SaveRecord does nothing.
 */
using UnityEngine;
using System.Collections;
using SolroVel;

class SceneViewPlayer : SceneBase
{
    public SceneViewPlayer()
        : base()
    {
    }

    public override IEnumerator Load()
    {
        _bLoadComplete = false;

        BattleLogManager.Instance.Init();

        Level.Instance.DefendRole = new Role();
        Level.Instance.AttackRole = Level.Instance.PlayerRole;
        _bLoadComplete = true;
        yield return new WaitForSeconds(0.1f);
    }

    public override void Init()
    {
        base.Init();

        sceneMap.screenDrag.EnableDragCamera(true);
        _buildingTileMap = new TileMap();

        // load player details
        System.Collections.Generic.List<Message.RecordBuildingInfoMacro> buildingRecords = BattleLogManager.Instance.PlayerDetails.buildingRecords;
        // The record lists are read without null checks, so PlayerDetails must supply them; each
        // building processes the separation list as it is placed.
        if (buildingRecords.Count > 0)
        {
            foreach (Message.RecordBuildingInfoMacro buildingRecord in buildingRecords)
            {
                BuildABuilding(buildingRecord);
            }
        }

        Level.Instance.DefendRole.ReadFuncRecord(BattleLogManager.Instance.PlayerDetails);
        // Only the defender alliance uid, name and icon are filled; the other fields are zero or
        // empty. The flag passed to UpdateClanInfo is true only for a positive uid.
        Message.ClanInfoMacro clanInfo = new Message.ClanInfoMacro(
            BattleLogManager.Instance.DefenderAllianceUid, 
            BattleLogManager.Instance.DefenderAllianceName,
            BattleLogManager.Instance.DefenderAllianceIcon, 
            0, 0, 0, 0, 0, 0, string.Empty);
        Level.Instance.DefendRole.ClanManager.UpdateClanInfo(clanInfo, BattleLogManager.Instance.DefenderAllianceUid > 0L);

        System.Collections.Generic.List<Message.RecordSundryMacro> sundryRecords = BattleLogManager.Instance.PlayerDetails.sundryRecords;
        if (sundryRecords.Count > 0)
        {
            Level.Instance.DefendRole.SundriesManager.LoadSundry(Level.Instance.DefendRole, _buildingTileMap, sundryRecords);
        }

        System.Collections.Generic.List<Message.RecordAdorningMacro> adorningRecords = BattleLogManager.Instance.PlayerDetails.adorningRecords;
        if (adorningRecords.Count > 0)
        {
            Level.Instance.DefendRole.AdorningManager.LoadAdorning(Level.Instance.DefendRole, _buildingTileMap, adorningRecords);
        }

        // Processes the separation list once after sundries and adornings are loaded.
        _navMesh.ProcessCurrentSeparationList(true);

        // load next spawn villagers
        VillagerManager.Instance.CreateVillager(Level.Instance.DefendRole);

		Level.Instance.DefendRole.FillDataByRoleRecordMacro(BattleLogManager.Instance.PlayerDetails);

        Level.Instance.DefendRole.GetHeroSummonManager().OnStartWork();
        Level.Instance.DefendRole.StartBuildingWork();
        Level.Instance.DefendRole.buildingRun = false;
    }

    public override SceneBase.GameModeType GameMode
    {
        get
        {
            return GameModeType.View;
        }
    }

    public override void SaveRecord(bool ignoreEventRunCheck = false)
    {
    }

    public override BuildingBase BuildABuilding(Message.RecordBuildingInfoMacro buildingRecord)
    {
        return BuildABuilding(buildingRecord, Level.Instance.DefendRole, _buildingTileMap);
    }

    /// <summary>
    /// Unlike SceneReplay's version, the separation list is processed after every building, not
    /// once at the end.
    /// </summary>
    protected BuildingBase BuildABuilding(Message.RecordBuildingInfoMacro buildingRecord, Role role, TileMap tileMap)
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
            _navMesh.ProcessCurrentSeparationList(true);
        }

        return building;
    }


    #region Events
    /// <summary>
    /// _bDrag is reset on touch begin and set by any drag; _selBuilding is the actor currently
    /// shown as selected.
    /// </summary>
    bool _bDrag = false;
    bool _bHold = false;
    ActorBase _selBuilding = null;
    bool _bGameOver;

    protected override void OnTouchBeginEvent(Vector3 pos)
    {
        _bDrag = false;
        _bHold = false;

        sceneMap.screenDrag.EnableDragCamera(true);
    }

    /// <summary>
    /// Holding stops camera dragging until the next touch begin turns it back on.
    /// </summary>
    protected override void OnTouchHoldEvent(Vector3 pos)
    {
        _bHold = true;

        sceneMap.screenDrag.EnableDragCamera(false);
    }

    protected override void OnDragEvent(Vector3 pos)
    {
        _bDrag = true;
    }

    /// <summary>
    /// A tap selects the actor whose tile is under the point unless fog hides it or, for a
    /// building, the point is outside its block poly. A different selection is pulled down first,
    /// and an empty or rejected tap deselects. Tapping the selected actor again calls OnSelect
    /// again.
    /// </summary>
    protected override void OnTouchEndEvent(Vector3 pos)
    {
        if (_bDrag) // no drag event to this class
        { 
            return;
        }

        ActorBase actor = null;
        if (_navMesh.IsPickMesh(pos))
        {
            Tile tile = _buildingTileMap.SelTile(pos);
            if (null != tile)
            {
                actor = tile.Owner as ActorBase;
            }
            if (null != actor && actor.IsHideByFog())
            {
                actor = null;
            }
            if (null != actor)
            {
                BuildingBase building = actor as BuildingBase;
                if (null != building)
                {
                    if (!building.GetBlockPoly().IsInPoly(pos))
                    {
                        actor = null;
                    }
                }
            }
        }
        if (null != actor)
        {
            if (null != _selBuilding && actor != _selBuilding)
            {
                _selBuilding.OnPullDown(false);
                _selBuilding = null;
            }
            _selBuilding = actor;
            _selBuilding.OnSelect();
        }
        else if (null != _selBuilding)
        {
            _selBuilding.OnPullDown(false);
            _selBuilding = null;
        }
    }


    #endregion

}
