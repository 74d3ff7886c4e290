/*
 * Editor-mode scene for placing, selecting and moving buildings and sundries on a tile map backed
 * by the nav mesh. Placement methods snap a point to the nearest free field that fits the object's
 * footprint and create the object there; new buildings are also selected. A touch begin either
 * opens the property editor (Ctrl/Alt), Shift-builds the last type, or toggles selection. While a
 * tile is selected and Shift is up, Run moves it in whole build-cell steps after the mouse, and
 * Shift-drag stamps copies beside it. ReleaseTile commits the new spot to the nav mesh or restores
 * the spot saved by SelectTile.
 */
using UnityEngine;
using SolroVel;

class SceneEdit : SceneBase
{
    public override SceneBase.GameModeType GameMode
    {
        get
        {
            return GameModeType.Editor;
        }
    }

    /// <summary>
    /// Returns the map that Init replaces with a fresh, empty one.
    /// </summary>
    public TileMap TileMap
    {
        get
        {
            return _buildingTileMap;
        }
    }

    /// <summary>
    /// Reference point for grid-stepped movement: Run and OnDragEvent measure pointer travel from
    /// it and advance it by whole build cells, and the build methods reset it to the center of the
    /// nearest view cell.
    /// </summary>
    private Vector3 _selLastPos;
    private bool _bDrag;

    /// <summary>
    /// Type from the last BuildABuilding(int) call, reused by Shift-click and Shift-drag; -1 until
    /// that call has run.
    /// </summary>
    private int _lastBuildType = -1;
    /// <summary>
    /// Unit direction from the selected tile's center along which Shift-drag places the next copy;
    /// zero forces a new direction to be computed.
    /// </summary>
    private Vector3 _lastShiftDir = Vector3.zero;
    #region SceneBase override

    public override void Init()
    {
        base.Init();

        // Editing starts with an empty tile map, building run off for the player role and camera
        // dragging on; touch begin turns dragging off again.
        Level.Instance.PlayerRole.buildingRun = false;
        _buildingTileMap = new TileMap();

        sceneMap.screenDrag.EnableDragCamera(true);
    }

    /// <summary>
    /// Builds at the last pick position: it records the type for Shift repeats, searches near the
    /// picked cell for a free field, and creates the building through BuildABuildingUnsafe. It
    /// returns null when no free field is found.
    /// </summary>
    public override BuildingBase BuildABuilding(int type)
    {
        _lastBuildType = type;

        Vector3 pos = _pickPos;
        NavCell pickCell = _navMesh.GetNearestViewCellByPos(pos);
        if (null != pickCell)
        {
            _selLastPos = pickCell.Center;
        }

        // Footprints are square, so the same size is passed for rows and columns.
        int buildingSize = BuildingFactory.GetBuildingSize(type);
        NavCell selCell = _navMesh.GetPickCell();

        bool getSucceed = _navMesh.GetNearestFreeBuildingFieldCenter(pos, selCell, buildingSize, buildingSize, out pos, Level.Instance.gameScene.GetFlagByName("building"));
        if (getSucceed)
        {
            return BuildABuildingUnsafe(type, pos);
        }
        return null;
    }

    /// <summary>
    /// Uses the same search as BuildABuilding(int), but the size comes from the sundry's obstacle
    /// definition and the player's sundries manager creates the object. The sundry gets an editor
    /// build menu and is not selected, and _lastBuildType stays unchanged.
    /// </summary>
    public SundryBase BuildASundry(int type)
    {
        Vector3 pos = _pickPos;
        NavCell pickCell = _navMesh.GetNearestViewCellByPos(pos);
        if (null != pickCell)
        {
            _selLastPos = pickCell.Center;
        }

		int buildingSize = Level.Instance.PlayerRole.SundriesManager.GetObstacleDefines(type).ObstacleSize;
        NavCell selCell = _navMesh.GetPickCell();

        bool getSucceed = _navMesh.GetNearestFreeBuildingFieldCenter(pos, selCell, buildingSize, buildingSize, out pos, Level.Instance.gameScene.GetFlagByName("building"));
        if (getSucceed)
        {
			SundryBase sundry = Level.Instance.PlayerRole.SundriesManager.CreateSundry(Level.Instance.PlayerRole, _buildingTileMap, pos, type);
			if (null != sundry)
			{
				sundry.CreateEditorBuildMenu();
			}
			return sundry;
        }
        return null;
    }

    /// <summary>
    /// Overload for an explicit point, used by Shift-click and Shift-drag; no picked cell is passed
    /// to the search, and _lastBuildType is not updated.
    /// </summary>
    public override BuildingBase BuildABuilding(int type, Vector3 pos)
    {
        NavCell pickCell = _navMesh.GetNearestViewCellByPos(pos);
        if (null != pickCell)
        {
            _selLastPos = pickCell.Center;
        }

        int buildingSize = BuildingFactory.GetBuildingSize(type);

        bool getSucceed = _navMesh.GetNearestFreeBuildingFieldCenter(pos, null, buildingSize, buildingSize, out pos, Level.Instance.gameScene.GetFlagByName("building"));
        if (getSucceed)
        {
            return BuildABuildingUnsafe(type, pos);
        }
        return null;
    }

    /// <summary>
    /// Used by Shift-drag: it rejects a point already covered by a tile, then asks whether the
    /// footprint fits exactly at pos, without searching nearby. It also moves _selLastPos as a side
    /// effect.
    /// </summary>
    private bool CanBuild(int type, Vector3 pos)
    {
        if (_buildingTileMap.IsContained(pos))
        {
            return false;
        }

        NavCell pickCell = _navMesh.GetNearestViewCellByPos(pos);
        if (null != pickCell)
        {
            _selLastPos = pickCell.Center;
        }

        int buildingSize = BuildingFactory.GetBuildingSize(type);
        return _navMesh.CanPutdown(pos, null, buildingSize, buildingSize, Level.Instance.gameScene.GetFlagByName("building"));
    }

    /// <summary>
    /// Creates with no placement check and forces level 1 into the info record. A fresh
    /// BuildingRecord read from that info is what the Ctrl/Alt property editor receives, and
    /// selecting the tile lets it be moved at once.
    /// </summary>
    public override BuildingBase BuildABuildingUnsafe(int type, Vector3 pos)
    {
        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, type, pos, false, true);
        Message.RecordBuildingInfoMacro buildingInfo = building.GetBuildingInfoMacro();
        buildingInfo.Level = 1;
        building.BuildImmediate(buildingInfo, true);
        building.buildingRecord = new BuildingRecord();
        building.buildingRecord.ReadRecord(buildingInfo);
        SelectTile(building.Tile);

        return building;
    }

    /// <summary>
    /// Rebuilds a saved building at its recorded x/z (y = 0) with the record's own level and
    /// registers its tile on the nav mesh instead of selecting it; its buildingRecord is left
    /// empty.
    /// </summary>
    public override BuildingBase BuildABuilding(Message.RecordBuildingInfoMacro buildingRecord)
    {
        Vector3 pos = Vector3.zero;
        pos.x = buildingRecord.Position_x;
        pos.z = buildingRecord.Position_z;
        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, buildingRecord.BuildingType, pos, false, true);
        building.BuildImmediate(buildingRecord, true);
        building.buildingRecord = new BuildingRecord();
        PutingTileOnNavMesh(building.Tile);

        return building;
    }
    #endregion

    #region Events

    /// <summary>
    /// Camera drag is turned off so the touch can move tiles; Ctrl/Alt on a tile opens the property
    /// editor (Alt passed as a flag) and returns before any selection change.
    /// </summary>
    protected override void OnTouchBeginEvent(Vector3 pos)
    {
        sceneMap.screenDrag.EnableDragCamera(false);

        _curPicTile = null;
        if (_navMesh.IsPickMesh(pos))
        {
            // Tiles are only picked on the pickable mesh; elsewhere _curPicTile stays null and the
            // Shift-build branch can apply.
            _curPicTile = _buildingTileMap.SelTile(pos);
        }

        EditorViewInterface eview = UIManager.Instance.GetViewByType(typeof(EditorViewInterface)) as EditorViewInterface;
        if (null != _curPicTile)
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftAlt))
            {
                BuildingBase building = _curPicTile.Owner as BuildingBase;
                if (null != building && null != eview)
                {
                    eview.OnEditBuildingProperty(building.buildingRecord, Input.GetKey(KeyCode.LeftAlt));
                }
                return;
            }
        }
        else if (Input.GetKey(KeyCode.LeftShift))
        {
            // The new building is selected by BuildABuildingUnsafe, so the release below puts it
            // straight down.
            BuildABuilding(_lastBuildType, pos);
        }

        if(null != eview)
        {
            eview.OnHideEditBuildingProperty();
        }

        // Selection toggles: while a tile is selected, any touch puts it down instead of selecting
        // another.
        if (null != _curSelTile)
        {
            ReleaseTile();
        }
        else if (null != _curPicTile)
        {
            // Resetting to the touch point makes Run measure from here, so the tile does not jump.
            _selLastPos = pos;
            SelectTile(_curPicTile);
        }
    }

    protected override void OnTouchEndEvent(Vector3 pos)
    {
    }

    protected override void OnTouchHoldEvent(Vector3 pos)
    {
    }

    /// <summary>
    /// With Shift held, once the pointer is at least one build cell from _selLastPos, a copy of the
    /// last type goes beside the selected tile (or at the pointer if nothing is selected). Without
    /// Shift, camera dragging is re-enabled.
    /// </summary>
    protected override void OnDragEvent(Vector3 pos)
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            Vector3 lastPos = _selLastPos;
            Vector3 curPos = pos;
            Vector3 diff = curPos - lastPos;
            // Floors each axis to a multiple of buildCellSize (4): dx = 9.5 gives floor(2.375) =
            // 2, so 8; dx = -1 gives floor(-0.25) = -1, so -4, already a full cell.
            diff.x = (Mathf.FloorToInt(diff.x / SceneMapConfig.buildCellSize)) * SceneMapConfig.buildCellSize;
            diff.z = (Mathf.FloorToInt(diff.z / SceneMapConfig.buildCellSize)) * SceneMapConfig.buildCellSize;
            if (Mathf.Abs(diff.x) >= SceneMapConfig.buildCellSize || Mathf.Abs(diff.z) >= SceneMapConfig.buildCellSize)
            {
                if (_buildingTileMap.IsContained(pos))
                {
                    return;
                }

                Vector3 buildPos = pos;

                if (null != _curSelTile)
                {
                    // Tile width (cell size times column count), so copies land one footprint from
                    // the center.
                    float basemove = _curSelTile.GetPoly().CellSize * _curSelTile.GetPoly().Col;
                    Vector3 curDir = diff.normalized;

                    // A new direction is chosen when none exists or the drag turns away from it
                    // (dot at most 0.2, about 78 degrees); otherwise a straight stroke keeps one
                    // line.
                    if (_lastShiftDir.Equals(Vector3.zero) || Vector3.Dot(curDir, _lastShiftDir) <= 0.2f)
                    {
                        // A direction is only chosen after at least 5 units of snapped travel;
                        // shorter moves do nothing.
                        if (diff.magnitude < 5f)
                        {
                            return;
                        }

                        // The pointer direction is pushed one width out, intersected with the
                        // tile's polygon edge, and the midpoint of the two returned points gives
                        // the outward side direction.
                        curDir = buildPos - _curSelTile.GetPoly().Center;
                        curDir.y = 0;
                        curDir.Normalize();

                        Vector3 curPos2 = _curSelTile.GetPoly().Center + (curDir * basemove);

                        Vector3 r1;
                        Vector3 r2;
                        _curSelTile.GetPoly().GetIntersectEdge(curPos2, out r1, out r2);

                        Vector3 intersect = (r1 + r2) * 0.5f;
                        curDir = intersect - _curSelTile.GetPoly().Center;
                        curDir.Normalize();
                        _lastShiftDir = curDir;
                    }
                    // The new copy becomes selected, so the next step measures from it and copies
                    // chain along _lastShiftDir.
                    buildPos = _curSelTile.GetPoly().Center + (_lastShiftDir * basemove);
                }


                if (CanBuild(_lastBuildType, buildPos))
                {
                    BuildABuilding(_lastBuildType, buildPos);
                }

                // This advances even when building is refused, so the pointer must move another
                // cell before retrying.
                _selLastPos = buildPos;
            }
        }
        else
        {
            sceneMap.screenDrag.EnableDragCamera(true);
        }
    }
    #endregion

    #region Run

    /// <summary>
    /// Moves the selected tile after the mouse's ground point with the same floor snapping;
    /// _selLastPos advances by exactly the snapped amount. Example: last x = 0, mouse x = 5 moves 4
    /// and keeps 1 for later frames.
    /// </summary>
    public override void Run(float dt)
    {
        base.Run(dt);

        if (null != _curSelTile && !Input.GetKey(KeyCode.LeftShift))
        {
            Vector3 lastPos = _selLastPos;
            Vector3 curPos = ScreenDrag.GetPickPos(Input.mousePosition);
            Vector3 diff = curPos - lastPos;
            diff.x = (Mathf.FloorToInt(diff.x / SceneMapConfig.buildCellSize)) * SceneMapConfig.buildCellSize;
            diff.z = (Mathf.FloorToInt(diff.z / SceneMapConfig.buildCellSize)) * SceneMapConfig.buildCellSize;
            if (Mathf.Abs(diff.x) >= SceneMapConfig.buildCellSize || Mathf.Abs(diff.z) >= SceneMapConfig.buildCellSize)
            {
                _selLastPos = lastPos + diff;
                _curSelTile.OnMove(diff);
            }
        }
    }
    #endregion

    #region Tile

    private Vector3 _curSelTileOriginalPos;

    /// <summary>
    /// Puts the selected tile down, or back at its original spot if it cannot be put down.
    /// Buildings then get OnPullDown(false), other tiles OnPullDown(true, true), and the selection
    /// is cleared; null does nothing.
    /// </summary>
    private void ReleaseTile()
    {
        if (null == _curSelTile)
        {
            return;
        }
        if (_curSelTile.CanPutDown())
        {
            if (null != _curSelPoly)
            {
                // The poly copied in SelectTile (the old footprint) is handed over first, then the
                // tile's poly at the new spot, and the list is processed together.
                _navMesh.SeparationPolyByFlagPloy(_curSelPoly);
                _curSelPoly = null;
            }
            // Runs the Position setter again at the current spot before its poly is used.
            _curSelTile.Position = _curSelTile.Position;
            _navMesh.SeparationPolyByFlagPloy(_curSelTile.GetPoly());
            _navMesh.ProcessCurrentSeparationList(true);
        }
        else
        {
            _curSelTile.Position = _curSelTileOriginalPos;
        }
        BuildingBase building = _curSelTile.Owner as BuildingBase;
        if (null != building)
        {
            building.OnPullDown(false);
        }
        else
        {
            _curSelTile.OnPullDown(true, true);
        }
        _curSelTile = null;
    }

    #endregion

    #region SelectTile

    /// <summary>
    /// The tile being moved, and the tile under the latest touch.
    /// </summary>
    private Tile _curSelTile;
    private Tile _curPicTile;

    /// <summary>
    /// Copy of the selected tile's poly taken at selection time with flag 0 set; ReleaseTile passes
    /// it to the nav mesh.
    /// </summary>
    NavPoly _curSelPoly = null;
    /// <summary>
    /// Releases any previous selection first, saves the start position for a failed drop, calls
    /// OnSelect and copies the poly; null does nothing.
    /// </summary>
    private void SelectTile(Tile curPicTile)
    {
        if (null == curPicTile)
        {
            return;
        }
        if (null != _curSelTile)
        {
            ReleaseTile();
        }
        _curSelTile = curPicTile;
        _curSelTileOriginalPos = _curSelTile.Position;
        _curSelTile.OnSelect();
        _curSelPoly = NavPoly.CreatePolyByPoly(_curSelTile.GetPoly());
        if (null != _curSelPoly)
        {
            _curSelPoly.SetFlag(0, true);
        }
    }

    #endregion
}
