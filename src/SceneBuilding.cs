/*
 * Shows and edits the player's own base. Load is a coroutine that, once logged in with an existing
 * player and no event running, resends battle reports stored locally from an earlier session and
 * asks the server for full info. It then waits for every pending network message and fills the
 * player role from the received map data. Init rebuilds buildings, adornings and sundries from
 * that map data, processes the nav mesh once, then creates villagers. The touch handlers share
 * _curPicBuilding, _curSelBuilding, _curSelPoly, _bDrag and _selLastPos: touch begin picks an
 * actor, hold or a tap selects it, drag moves the selected actor in whole cells, and touch end
 * releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message;
using SolroVel;

class SceneBuilding : SceneBase
{
    /// <summary>
    /// Touch position that drag offsets are measured from. It advances only by whole-cell steps, so
    /// movement smaller than a cell builds up across drag events instead of being lost.
    /// </summary>
    private Vector3 _selLastPos;
    /// <summary>
    /// Actor selected for moving. SelBuilding sets it; ReleaseBuilding clears it unless called with
    /// onlyRelease.
    /// </summary>
    private ActorBase _curSelBuilding;
    /// <summary>
    /// Copy of the selected actor's build polygon with flag 0 set, taken at selection time. When
    /// the actor is put down somewhere else, this old footprint is separated into the nav mesh
    /// again before the new one.
    /// </summary>
    private NavPoly _curSelPoly;
    /// <summary>
    /// Actor under the finger at touch begin; cleared at every touch end.
    /// </summary>
    private ActorBase _curPicBuilding;
    /// <summary>
    /// Set by any drag between touch begin and end; it decides whether touch end selects, releases
    /// or finishes a move.
    /// </summary>
    private bool _bDrag;

    public SceneBuilding()
    {
    }

    /// <summary>
    /// Sets _bLoadComplete to false at the start and to true at the end. The lost-connection path
    /// leaves it false. When the player is not logged in, is a new player or an event is running,
    /// the whole sync is skipped and loading completes at once.
    /// </summary>
    public override IEnumerator Load()
    {
        Level.Instance.AttackRole = new Role();

        _bLoadComplete = false;

        if (PlayerNetStateManager.getInstance().IsLoginInSuccess)
        {
            BattleLogManager.Instance.Init();

            BattleLogManager.Instance.Clean();

            if (!RecordManager.IsNewPlayerData() && !EventManage.Instance.GetEventRun)
            {
                LocalDataMap localMap = RMS.Instance.GetRecord(RecordDataType.MapLocalData) as LocalDataMap;

                bool bHasLog = false;

                // An id above zero means a report from an earlier session was never sent. It is
                // resent and its ids set to -1, so the next load does not send it again.
                if (localMap.lastBattleLogData.BattleId > 0)
                {
                    DebugLog.Log("localMap.lastBattleLogData.BattleId" + localMap.lastBattleLogData.BattleId);

                    BattleLogManager.Instance.SendReportBattle(localMap.GetLastBattleReport(), null, localMap.lastBattleLogData.PlayerId, localMap.lastBattleLogData.LastBattleDefenderId, localMap.lastBattleLogData.BattleId, false);

                    localMap.lastBattleLogData.BattleId = -1;

                    localMap.lastBattleLogData.LastBattleDefenderId = -1;

                    bHasLog = true;
                }

                // Same resend-and-clear step for the challenge battle report, which is kept apart
                // from the normal one.
                if (localMap.lastBattleLogData.ChallengeBattleId > 0)
                {
                    DebugLog.Log("localMap.lastBattleLogData.ChallengeBattleId" + localMap.lastBattleLogData.ChallengeBattleId);

                    BattleLogManager.Instance.SendReportBattle(localMap.GetLastChallengeBattleReport(), null, localMap.lastBattleLogData.PlayerId, localMap.lastBattleLogData.ChallengeLastBattleDefenderId, localMap.lastBattleLogData.ChallengeBattleId, false);

                    localMap.lastBattleLogData.ChallengeBattleId = -1;

                    localMap.lastBattleLogData.ChallengeLastBattleDefenderId = -1;

                    bHasLog = true;
                }

                // Saving straight away persists the -1 ids. Full info is requested only after a
                // report was sent, so server state can include it.
                if (bHasLog)
                {
                    RMS.Instance.SaveRecord(RecordDataType.MapLocalData);

                    CgRequestAllInfo requestAllInfo = MessageFactory.NewMessage(MessageType.CG_REQUEST_ALL_INFO) as CgRequestAllInfo;

                    requestAllInfo.PlayerId = MapDataCollection.PlayerId;

                    NetMessageCenter.Instance.SendMessageImmediately(requestAllInfo);
                }

                DebugLog.Log("localMap.lastBattleLogData.BattleId" + localMap.lastBattleLogData.BattleId + ", localMap.lastBattleLogData.ChallengeBattleId" + localMap.lastBattleLogData.ChallengeBattleId);

                LoadManager.Instance.SetLoadingProcess(0.4f);

                // On a broken connection the load stops: the Level's CheckLoadComplete coroutine
                // is halted by name, and a dialog whose callback is Level.ShutDownCallBack is
                // shown instead of finishing the load.
                if (!NetMessageCenter.Instance.IsOK())
                {
                    DebugLog.LogError("should quit game or notice player here");

                    Level.Instance.StopCoroutine("CheckLoadComplete");

                    MessageBoxManager.Instance.OpenMessageBoxOkCancel(
                        Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_TITLE"),
                        Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_CONTENT"),
                        "OK", string.Empty,
                        Level.ShutDownCallBack, 1,
                        MessageBoxManager.MessageBoxType.OkCancel);

                    yield break;
                }

                DebugLog.Log("recevied data from server");
                if (!RecordManager.Instance().IsInitDataPrepare)
                    DebugLog.LogWarning("new player");

                BattleLogManager.Instance.RequestBattleLogs();

                // Polls every 0.1 seconds until all messages have arrived. The only other exit is
                // the connection failing.
                while (NetMessageCenter.Instance.IsOK() && !NetMessageCenter.Instance.IsAllMsgReceived())
                {
                    yield return new WaitForSeconds(0.1f);
                }

                if (Level.Instance.PlayerRole != null)
                {
                    Level.Instance.PlayerRole.FillDataByRoleRecordMacro(RecordManager.Instance().CurrentMapData);
                    // Donated soldiers are cleared before alliance troops are added again from the
                    // map data, so a repeated load does not count them twice.
                    Level.Instance.PlayerRole.ClanManager.CleanDonatedSoldiers();
                    foreach (AllianceTroopMacro allianceTroopMacro in RecordManager.Instance().CurrentMapData.allianceTroop)
                    {
                        Level.Instance.PlayerRole.ClanManager.AddSoldierByMail(allianceTroopMacro);
                    }
                }
            }
        }

        _bLoadComplete = true;

        PlayerNetStateManager.RecordTime();
    }

    public void StartCheckPopupViews()
    {
        StartCoroutine(CheckPopupViews());
    }

    /// <summary>
    /// Opens popups one at a time. Before moving on, each step polls every 0.5 seconds until its
    /// view's gameObject is inactive. The auto notice, raid and drop-list views are skipped while
    /// an event runs. The login notice and special activity checks run either way.
    /// </summary>
    public System.Collections.IEnumerator CheckPopupViews()
    {
        float checkIntervel = 0.5f;
        //check AutoPopNotice is avalid
        if (!EventManage.Instance.GetEventRun)
        {
            if (AutoPopNoticeManager.Instance.IsValidate)
            {
                ViewAutoPopNotice viewAutoPopNotice = UIManager.Instance.GetViewByType(typeof(ViewAutoPopNotice)) as ViewAutoPopNotice;

                if (viewAutoPopNotice != null)
                {
                    viewAutoPopNotice.OpenView(AutoPopNoticeManager.Instance.Title, AutoPopNoticeManager.Instance.Content);

                    // Reset right after opening, so the same notice is not shown on the next
                    // check.
                    AutoPopNoticeManager.Instance.Reset();

                    while (viewAutoPopNotice.gameObject.activeSelf)
                    {
                        yield return new WaitForSeconds(checkIntervel);
                    }
                }
            }

            // The raid view is offered only when battle logs exist, such as those requested in
            // Load.
            if (BattleLogManager.Instance.TotalBattleLogCount > 0)
            {
                ViewEnemyRaid viewRaid = UIManager.Instance.GetViewByType(typeof(ViewEnemyRaid)) as ViewEnemyRaid;

                if (viewRaid != null)
                {
                    viewRaid.OpenView();

                    while (viewRaid.gameObject.activeSelf)
                    {
                        yield return new WaitForSeconds(checkIntervel);
                    }
                }
            }

            List<BattleDropedManager.DropItemProperty> dropList = BattleLogManager.Instance.battleDropedManager.GetDropedItems();
            if (dropList != null && dropList.Count > 0)
            {
                UnityEngine.Debug.LogWarning("view open");
                ViewDropList viewDropList = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;

                if (viewDropList != null)
                {
                    viewDropList.OpenView(dropList);
                    while (viewDropList.gameObject.activeSelf)
                    {
                        yield return new WaitForSeconds(checkIntervel);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("the drop list is null or empty");
            }
        }

        //check notice login view
        if (NoticeDataManager.Instance.ContinuousLoginRecord != null && NoticeDataManager.Instance.ContinuousLoginRecord.NeedPopup)
        {
            // NeedPopup is cleared before the view lookup, so the notice pops at most once even if
            // the view is not found.
            NoticeDataManager.Instance.ContinuousLoginRecord.NeedPopup = false;
            ViewNotice viewNotice = UIManager.Instance.GetViewByType(typeof(ViewNotice)) as ViewNotice;

            if (viewNotice != null)
            {
                viewNotice.OpenView(false);

                while (viewNotice.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(checkIntervel);
                }
            }
        }

        // Last step, and nothing waits on it: the special activity is opened through the interface
        // view's click handler.
        if (SpecialActivity.Instance.IsAvalible && SpecialActivity.Instance.AutoPopup)
        {
            ViewInterface viewInterface = UIManager.Instance.GetViewByType(typeof(ViewInterface)) as ViewInterface;

            if (viewInterface != null)
            {
                viewInterface.OnSpecialActivityClick(0);
            }
        }
    }

    /// <summary>
    /// The order matters. Building polygons are queued for nav mesh separation as each building is
    /// created, sundries and adornings are placed on the same tile map, and then all separations
    /// are processed once before villagers are created. An empty building list logs an error and
    /// returns early.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _buildingTileMap = new TileMap();

        _curSelBuilding = null;
        _curPicBuilding = null;

        // In this scene the player defends their own base.
        Level.Instance.DefendRole = Level.Instance.PlayerRole;

        Level.Instance.PlayerRole.buildingRun = true;

        List<RecordBuildingInfoMacro> bList = RecordManager.Instance().CurrentMapData.buildingRecords;

        Level.Instance.PlayerRole.RemoveAllBuilding();

        UtilityEx.StartCount();

        if (bList.Count > 0)
        {
            foreach (RecordBuildingInfoMacro box in bList)
            {
                BuildABuilding(box);
            }
        }
        else
        {
            // Returning here leaves out adornings, sundries, nav mesh processing, villagers and
            // the later loading progress steps.
            DebugLog.LogError("error ! not new player and now buildings! " + MapDataCollection.PlayerId + " , pgid: " + LoginHelper.UserLoginData.Pgid);
            return;
        }

        UtilityEx.EndCount("CreateBuilding");

        LoadManager.Instance.SetLoadingProcess(0.6f);

        Level.Instance.PlayerRole.ReadFuncRecord(RecordManager.Instance().CurrentMapData);

        LoadManager.Instance.SetLoadingProcess(0.7f);

        Level.Instance.PlayerRole.StartBuildingWork();

        //create adoring
        List<RecordAdorningMacro> aList = RecordManager.Instance().CurrentMapData.adorningRecords;

        Level.Instance.PlayerRole.AdorningManager.RemoveAllAdorning();

        UtilityEx.StartCount();

        if (aList.Count > 0)
        {
            Level.Instance.PlayerRole.AdorningManager.LoadAdorning(Level.Instance.PlayerRole, _buildingTileMap, aList);
        }

        UtilityEx.EndCount("Create adorning");

        UtilityEx.StartCount();

        List<RecordSundryMacro> sList = RecordManager.Instance().CurrentMapData.sundryRecords;

        RMS.Instance.LoadRecord(RecordDataType.MapLocalData);
        // For a new player, or when the barrier flag in local data is not yet set, a fixed 25 new
        // sundries are created and the flag is saved. Otherwise the stored sundries are loaded and
        // MapDataCollection.CreateNewSundries extra ones are added.
        if (RecordManager.IsNewPlayerData()
            || !StageLevelSaveData.Instance.GetCreatedBarrier)
        {
            Level.Instance.PlayerRole.SundriesManager.CreateNewSundry(25, Level.Instance.PlayerRole, _buildingTileMap);
            StageLevelSaveData.Instance.SetCreatedBarrier = true;
            RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
        }
        else
        {
            if (sList.Count > 0)
            {
                Level.Instance.PlayerRole.SundriesManager.LoadSundry(Level.Instance.PlayerRole, _buildingTileMap, sList);
            }
            Debug.Log("CreateNewSundries current:" + sList.Count + ", newAdd:" + MapDataCollection.CreateNewSundries);
            Level.Instance.PlayerRole.SundriesManager.CreateNewSundry(MapDataCollection.CreateNewSundries, Level.Instance.PlayerRole, _buildingTileMap);
        }
        
        // Reset so the pending extra sundry count is used only once.
        MapDataCollection.CreateNewSundries = 0;

        UtilityEx.EndCount("Create sundries");

        UtilityEx.StartCount();

        // Processes, in one pass, every separation queued by BuildABuilding(record) during the
        // building loop above.
        _navMesh.ProcessCurrentSeparationList(true);

        UtilityEx.EndCount("ProcessCurrentSeparationList");

        LoadManager.Instance.SetLoadingProcess(0.8f);

        UtilityEx.StartCount();

        VillagerManager.Instance.CreateVillager(Level.Instance.PlayerRole);

        UtilityEx.EndCount("CreateVillager");

        LoadManager.Instance.SetLoadingProcess(0.9f);

        Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(false, new Color(1.0f, 1.0f, 1.0f, 0.114f), new Color(1.0f, 1.0f, 1.0f, 0.288f), 0.0f, true);
    }

    /// <summary>
    /// Releases with onlyRelease, which keeps the selection inside ReleaseBuilding, so the
    /// selection is cleared here by hand afterwards.
    /// </summary>
    public override void Clean()
    {
        _curPicBuilding = null;

        if (_curSelBuilding != null)
        {
            ReleaseBuilding(true);
            _curSelBuilding = null;
        }

        _curSelPoly = null;

        base.Clean();
    }

    /// <summary>
    /// During a tutorial only the Uid record is saved, unless ignoreEventRunCheck is set.
    /// Otherwise, when init data is ready, map data goes to RMS and the changesets are flushed. The
    /// RMS is then written to disk in every non-tutorial call.
    /// </summary>
    public override void SaveRecord(bool ignoreEventRunCheck = false)
    {
        if (EventManage.Instance.IsTutorial && !ignoreEventRunCheck)
        {
            //save uid
            RMS.Instance.SaveRecord(RecordDataType.Uid);

            return;
        }

        if (RecordManager.Instance().IsInitDataPrepare)
        {
            RecordManager.Instance().CurrentMapData.SaveRms();

            MapChangesetCollection.Instance().Flush2();

            // With the debug flag set, the outgoing queue is emptied and a single remove-record
            // message is queued for this player.
            if (MapDataCollection.debug_will_delete_rms)
            {
                NetMessageCenter.Instance.DebugDeleteAllMessage();

                CgRemoveRecordData ss = (CgRemoveRecordData)MessageFactory.NewMessage(MessageType.CG_REMOVE_RECORD_DATA);
                ss.PlayerId = MapDataCollection.PlayerId;
                NetMessageCenter.Instance.AddMessage(ss);
            }
        }

        RMS.Instance.SaveToDisk();
    }

	/// <summary>
	/// Places a new building near the screen centre. Viewport points are projected at a distance
	/// equal to the negated camera z. The nearest free field found there is kept only if the
	/// building's whole footprint fits inside the visible rectangle.
	/// </summary>
	public override BuildingBase BuildABuilding(int type)
	{
		float dist = -Camera.mainCamera.transform.position.z;
		Vector3 center = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, dist));
        int blockSize = BuildingFactory.GetBuildingSize(type);
        Vector3 pos;
        _navMesh.GetNearestFreeBuildingFieldCenter(center, null, blockSize, blockSize, out pos, Level.Instance.gameScene.BuildingFlag);

        Vector3 topLeft = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0f, 1f, dist));
        Vector3 topRight = Camera.mainCamera.ViewportToWorldPoint(new Vector3(1f, 1f, dist));
        Vector3 btmRight = Camera.mainCamera.ViewportToWorldPoint(new Vector3(1f, 0f, dist));
        // Half width and half height of the view, taken from the corner distances. The rectangle
        // is rebuilt axis-aligned in x/z around the centre.
        float xHalfDist = Vector3.Distance(topRight, topLeft) * 0.5f;
        float zHalfDist = Vector3.Distance(topRight, btmRight) * 0.5f;

        topLeft = center;
        topLeft.x -= xHalfDist;
        topLeft.z += zHalfDist;

        btmRight = center;
        btmRight.x += xHalfDist;
        btmRight.z -= zHalfDist;

        // Footprint corners: btmLeft holds min x and max z, and topRight2 holds max x and min z,
        // matching topLeft and btmRight of the view.
        Vector3 btmLeft = pos;
        btmLeft.x += -blockSize * 0.5f;
        btmLeft.z += blockSize * 0.5f;

        Vector3 topRight2 = pos;
        topRight2.x += blockSize * 0.5f;
        topRight2.z += -blockSize * 0.5f;

        // Example: centre x=0, xHalfDist=10, blockSize 4, free spot x=9. This gives a footprint
        // from x=7 to x=11. Since 11 > 10, the view-aligned centre is used instead.
        if (btmLeft.x < topLeft.x || topRight2.x > btmRight.x || btmLeft.z > topLeft.z || topRight2.z < btmRight.z)
        {
            pos = _navMesh.GetViewAlignedCenter(center, blockSize, blockSize);
        }

        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, type, pos);
        if (building != null)
        {
            // bCreateNew skips the old-footprint snapshot, because a new building has no earlier
            // placement. The zero translate followed by CheckIntersect refreshes its overlap
            // state.
            SelBuilding(building, true);
            building.Tile.TransNotCheck(Vector3.zero, true);
            building.Tile.CheckIntersect();
        }

        return building;
    }

    /// <summary>
    /// Snaps the requested position to the nearest free field for this size, with no check against
    /// the visible area.
    /// </summary>
    public override BuildingBase BuildABuilding(int type, Vector3 pos)
    {
        int blockSize = BuildingFactory.GetBuildingSize(type);
        Vector3 outPos;
        bool result = _navMesh.GetNearestFreeBuildingFieldCenter(pos, null, blockSize, blockSize, out outPos, Level.Instance.gameScene.BuildingFlag);

        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, type, outPos);
        if (building != null)
        {
            SelBuilding(building, true);
            building.Tile.TransNotCheck(Vector3.zero, true);
            building.Tile.CheckIntersect();
        }

        return building;
    }

    /// <summary>
    /// Uses pos exactly as given: no free-field search and no intersection refresh. Only selection
    /// follows.
    /// </summary>
    public override BuildingBase BuildABuildingUnsafe(int type, Vector3 pos)
    {
        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, type, pos);
        if (building != null)
        {
            SelBuilding(building, true);
        }

        return building;
    }


    /// <summary>
    /// Creates with the false flag and does not select the building or touch the nav mesh.
    /// </summary>
    public BuildingBase DefaultBuild(int type, Vector3 pos)
    {
        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, type, pos, false);

        return building;
    }

    /// <summary>
    /// Rebuilds a saved building at the record's x/z with y = 0, restores its state through
    /// BuildImmediate, and queues its build and block polygons for separation. Processing is left
    /// to the caller.
    /// </summary>
    public override BuildingBase BuildABuilding(RecordBuildingInfoMacro buildingRecord)
    {
        Vector3 pos = Vector3.zero;
        pos.x = buildingRecord.Position_x;
        pos.z = buildingRecord.Position_z;
        BuildingBase building = Level.Instance.PlayerRole.CreateBuilding(_buildingTileMap, buildingRecord.BuildingType, pos, false, true);

        if (building == null)
            return null;

        building.BuildImmediate(buildingRecord);

        _navMesh.SeparationPolyByFlagPloy(building.GetBuildPoly());
        _navMesh.SeparationPolyByFlagPloy(building.GetBlockPoly());

        return building;
    }

    /// <summary>
    /// Same placement rules as BuildABuilding(int), using the adorning size for the footprint.
    /// </summary>
    public override AdorningBase BuildAAdorningg(int type)
    {
        float dist = -Camera.mainCamera.transform.position.z;
        Vector3 center = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, dist));
        int blockSize = AdorningManager.GetAdorningSize(type);
        Vector3 pos;
        _navMesh.GetNearestFreeBuildingFieldCenter(center, null, blockSize, blockSize, out pos, Level.Instance.gameScene.BuildingFlag);

        Vector3 topLeft = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0f, 1f, dist));
        Vector3 topRight = Camera.mainCamera.ViewportToWorldPoint(new Vector3(1f, 1f, dist));
        Vector3 btmRight = Camera.mainCamera.ViewportToWorldPoint(new Vector3(1f, 0f, dist));
        float xHalfDist = Vector3.Distance(topRight, topLeft) * 0.5f;
        float zHalfDist = Vector3.Distance(topRight, btmRight) * 0.5f;

        topLeft = center;
        topLeft.x -= xHalfDist;
        topLeft.z += zHalfDist;

        btmRight = center;
        btmRight.x += xHalfDist;
        btmRight.z -= zHalfDist;

        Vector3 btmLeft = pos;
        btmLeft.x += -blockSize * 0.5f;
        btmLeft.z += blockSize * 0.5f;

        Vector3 topRight2 = pos;
        topRight2.x += blockSize * 0.5f;
        topRight2.z += -blockSize * 0.5f;

        if (btmLeft.x < topLeft.x || topRight2.x > btmRight.x || btmLeft.z > topLeft.z || topRight2.z < btmRight.z)
        {
            pos = _navMesh.GetViewAlignedCenter(center, blockSize, blockSize);
        }

        AdorningBase adorning = Level.Instance.PlayerRole.AdorningManager.CreateAdorning(type, Level.Instance.PlayerRole, pos, _buildingTileMap);
        if (adorning != null)
        {
            SelBuilding(adorning, true);
            adorning.Tile.TransNotCheck(Vector3.zero, true);
            adorning.Tile.CheckIntersect();
        }

        return adorning;
    }

    /// <summary>
    /// Snaps pos to the nearest free field before creating and selecting the adorning.
    /// </summary>
    public override AdorningBase BuildAAdorningg(int type, Vector3 pos)
    {
        int blockSize = BuildingFactory.GetBuildingSize(type);
        Vector3 outPos;
        bool result = _navMesh.GetNearestFreeBuildingFieldCenter(pos, null, blockSize, blockSize, out outPos, Level.Instance.gameScene.BuildingFlag);
        AdorningBase adorning = Level.Instance.PlayerRole.AdorningManager.CreateAdorning(type, Level.Instance.PlayerRole, outPos, _buildingTileMap);
        if (adorning != null)
        {
            SelBuilding(adorning, true);
            adorning.Tile.TransNotCheck(Vector3.zero, true);
            adorning.Tile.CheckIntersect();
        }

        return adorning;
    }

    /// <summary>
    /// Creates at pos as given and selects it, with no free-field search or intersection refresh.
    /// </summary>
    public override AdorningBase BuildAAdorninggUnsafe(int type, Vector3 pos)
    {
        AdorningBase adorning = Level.Instance.PlayerRole.AdorningManager.CreateAdorning(type, Level.Instance.PlayerRole, pos, _buildingTileMap);
        if (adorning != null)
        {
            SelBuilding(adorning, true);
        }

        return adorning;
    }

    /// <summary>
    /// Building and adorning tiles are handled by this scene's selection logic; any other tile type
    /// goes to the base handling.
    /// </summary>
    public override void RemoveTileOnNavMesh(Tile tile)
    {
        if (tile.tileType == TileType.Building || tile.tileType == TileType.Adorning)
        {
            ActorBase building = tile.Owner as ActorBase;
            if (building != null)
            {
                RemoveBuilding(building);
            }
        }
        else
        {
            base.RemoveTileOnNavMesh(tile);
        }
    }

    public override void PutingTileOnNavMesh(Tile tile)
    {
        if (tile.tileType == TileType.Building || tile.tileType == TileType.Adorning)
        {
            ActorBase building = tile.Owner as ActorBase;
            if (building != null)
            {
                PutingBuilding(building);
            }
        }
        else
        {
            base.PutingTileOnNavMesh(tile);
        }
    }

    /// <summary>
    /// Drops the selection if it is this actor, then queues a copy of its build polygon, with flag
    /// 0 set, for separation. The queue is not processed here.
    /// </summary>
    void RemoveBuilding(ActorBase building)
    {
        if (_curSelBuilding == building)
        {
            _curSelBuilding = null;
        }

        if (building.GetBuildPoly() != null)
        {
            NavPoly poly = NavPoly.CreatePolyByPoly(building.GetBuildPoly());
            if (poly != null)
            {
                poly.SetFlag(0, true);
                _navMesh.SeparationPolyByFlagPloy(poly);
            }
        }
    }

    /// <summary>
    /// Fully releases whatever is selected, putting it down or snapping it back, before selecting
    /// the new actor.
    /// </summary>
    void PutingBuilding(ActorBase building)
    {
        if (_curSelBuilding != null)
        {
            ReleaseBuilding(false);
        }
        SelBuilding(building);
    }

    /// <summary>
    /// While the selected building is neither created nor destroyed, a placement is pending, so
    /// selection refuses to change. Otherwise the old selection is released, the actor gets
    /// OnSelect, its footprint is snapshotted unless it is new, and camera dragging is turned off.
    /// </summary>
    void SelBuilding(ActorBase actor, bool bCreateNew = false)
    {
        //hide arrow
        QuestGotoHelp.HideArrow();

        if (_curSelBuilding != null)
        {
            if (_curSelBuilding != null && !_curSelBuilding.IsCreated() && !_curSelBuilding.IsDestroyed())
            {
                return;
            }

            // Reselecting the same actor passes onlyRelease, so its polygon snapshot is kept
            // rather than destroyed.
            ReleaseBuilding(_curSelBuilding == actor);
        }
        _curSelBuilding = actor;

        if (_curSelBuilding == null)
            return;

        _curSelBuilding.OnSelect();

        if (actor != null && !bCreateNew)
        {
            _curSelPoly = NavPoly.CreatePolyByPoly(actor.GetBuildPoly());
            if (_curSelPoly != null)
            {
                _curSelPoly.SetFlag(0, true);
            }
        }

        sceneMap.screenDrag.EnableDragCamera(false);
    }

    /// <summary>
    /// With onlyRelease the actor is put down but stays selected. Sundries only snap back when they
    /// can't be put down. A building that is not yet created always keeps its selection. On a valid
    /// spot, a moved building rebuilds the nav mesh and resets paths. On an invalid spot it is left
    /// as is while still picked or dragged; otherwise it snaps back.
    /// </summary>
    void ReleaseBuilding(bool onlyRelease = false)
    {
        if (_curSelBuilding == null)
            return;

        if (_curSelBuilding.Tile == null)
        {
            _curSelBuilding = null;
            if (_curSelPoly != null)
            {
                _curSelPoly.Destroy();
            }
            _curSelPoly = null;
            return;
        }

		if (_curSelBuilding == null || _curSelBuilding._buildingTile.tileType == TileType.Sundry)
        {
        	if (!_curSelBuilding.CanPutDown())
            {
                _curSelBuilding.Position = _curSelBuilding.curSelOriginalPos;
            }
        }
        else
        {
            // A new building stays selected until its creation is committed.
            if (!_curSelBuilding.IsCreated())
            {
                onlyRelease = true;
            }

            if (_curSelBuilding.CanPutDown())
            {
                if (_curSelBuilding.IsCreated() && _curSelBuilding.IsMoved())
                {
                    if (_curSelBuilding.NeedReBuildNavMesh())
                    {
                        if (_curSelPoly != null)
                        {
                            // The old footprint is separated first so the space it left is marked
                            // again, then the new build and block polygons are added and processed
                            // at once.
                            _navMesh.SeparationPolyByFlagPloy(_curSelPoly);
                        }
                        _navMesh.SeparationPolyByFlagPloy(_curSelBuilding.GetBuildPoly());
                        _navMesh.SeparationPolyByFlagPloy(_curSelBuilding.GetBlockPoly());
                        _navMesh.ProcessCurrentSeparationList(true);
                    }

                    MsgCenter.GamePlayCenter.SendMsg(new MsgUnit(MsgUnitDefine.onResetPath));

                    // While the actor stays selected, the snapshot is moved to the new position so
                    // the next move separates the right area.
                    if (onlyRelease)
                    {
                        if (_curSelPoly == null)
                        {
                            _curSelPoly = NavPoly.CreatePolyByPoly(_curSelBuilding.GetBuildPoly());
                            if (_curSelPoly != null)
                            {
                                _curSelPoly.SetFlag(0, true);
                            }
                        }
                        else
                        {
                            _curSelPoly.UpdatePos(_curSelBuilding.Position);
                        }
                    }
                }
                // The new spot becomes the snap-back position for later invalid moves.
                _curSelBuilding.SaveCurSelOriginalPos(true);
            }
            else
            {
                // Evaluated as (picked and picked == selected) or _bDrag. While the finger still
                // holds or drags the actor, it stays at the invalid spot. Returning here skips
                // OnPullDown and keeps the selection.
                if (_curPicBuilding != null && _curPicBuilding == _curSelBuilding || _bDrag)
                {
                    BuildingWall wall = _curSelBuilding as BuildingWall;
                    if (wall != null)
                    {
                        if (wall.HasSelLineWalls())
                        {
                            MsgCenter.GUICenter.SendMsg( new MsgBuilding(MsgBuildingDefine.LineWallBlocking, _curSelBuilding) );
                        }
                    }

                    return;
                }

                if (!onlyRelease)
                {
                    // Not held any more, so an invalid spot reverts to the position saved at the
                    // last valid put-down.
                    _curSelBuilding.Position = _curSelBuilding.curSelOriginalPos;
                }
            }
        }

        _curSelBuilding.OnPullDown(onlyRelease);

        if (!onlyRelease)
        {
            _curSelBuilding = null;
            if (_curSelPoly != null)
            {
                _curSelPoly.Destroy();
            }
            _curSelPoly = null;
        }
    }

    /// <summary>
    /// Picking order: the selected actor's build polygon, then the tile map, then, for a selected
    /// polygon with Row &lt;= 4, a hit test with a 4.0 tolerance argument. While a building awaits
    /// commit, only that building can be picked.
    /// </summary>
    protected override void OnTouchBeginEvent(Vector3 pos)
    {
        if (_navMesh == null)
            return;

        _bDrag = false;
        _curPicBuilding = null;
        Tile tile = null;
        if (_curSelBuilding != null && _curSelBuilding.Tile != null && _curSelBuilding.GetBuildPoly().IsInPoly(pos))
        {
            tile = _curSelBuilding.Tile;
        }
        if (tile == null)
        {
            tile = _buildingTileMap.SelTile(pos);
        }

        if (tile == null && _curSelBuilding != null && _curSelBuilding.GetBuildPoly() != null && _curSelBuilding.GetBuildPoly().Row <= 4 && _curSelBuilding.GetBuildPoly().IsInPoly(pos, 4.0f))
        {
            tile = _curSelBuilding.Tile;
        }

        if (tile != null)
        {
            _curPicBuilding = (tile.Owner as ActorBase);
        }

        if (_curPicBuilding != null)
        {
            BuildingBase bb = _curPicBuilding as BuildingBase;

			if (_curPicBuilding != null && Level.Instance.PlayerRole.HasBuildingWaitingCommitCreate() && bb != Level.Instance.PlayerRole.CurCreateBuilding)
            {
                _curPicBuilding = null;
            }
        }

        
        // Equivalent to _curPicBuilding == null or _curPicBuilding != _curSelBuilding. The camera
        // pans unless the touch began on the selected actor.
        sceneMap.screenDrag.EnableDragCamera(_curPicBuilding == null || !(_curPicBuilding != null && _curSelBuilding == _curPicBuilding));

        _selLastPos = pos;
    }

    protected override void OnTouchHoldEvent(Vector3 pos)
    {
        if (_navMesh == null)
            return;

        _selLastPos = pos;

        // Holding on another actor selects it, and touch end then sees it as already selected.
        if (_curPicBuilding != null && _curPicBuilding != _curSelBuilding)
        {
            SelBuilding(_curPicBuilding);
        }
    }

    /// <summary>
    /// Moves only the selected actor, and only when the touch began on it and it can move.
    /// </summary>
    protected override void OnDragEvent(Vector3 pos)
    {
        if (_navMesh == null)
            return;

        _bDrag = true;

        if (_curPicBuilding != null && _curPicBuilding == _curSelBuilding)
        {
            IActorMove curRole = _curPicBuilding as IActorMove;
            if (curRole != null && curRole.CanMove())
            {
                Vector3 lastPos = _selLastPos;
                Vector3 currPos = pos;
                Vector3 offset = currPos - lastPos;
				// FloorToInt snaps down toward negative infinity. With cell size 1, an offset of
				// 1.7 becomes 1 and -0.3 becomes -1, so small negative moves step a cell at once.
				offset.x = Mathf.FloorToInt(offset.x / SceneMapConfig.buildCellSize)*SceneMapConfig.buildCellSize;
				offset.z = Mathf.FloorToInt(offset.z / SceneMapConfig.buildCellSize)*SceneMapConfig.buildCellSize;
				if (Mathf.Abs(offset.x) >= SceneMapConfig.buildCellSize
				    || Mathf.Abs(offset.z) >= SceneMapConfig.buildCellSize)
                {
                    // Adds only the snapped offset to the last position, so the unused part
                    // carries into the next drag event.
                    _selLastPos = lastPos + offset;
                    curRole.OnMove(offset);			
					
					if(Level.Instance.PlayerRole != null)
					{
						Level.Instance.PlayerRole.ChangeBuildLayout();
					}
                    AudioManager.Instance.PlayClip("sfx_move", AudioManager.AudioType.sfx);

                    MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Moving, curRole));
                }
            }
        }
    }

    /// <summary>
    /// A tap on another actor selects it; any other tap fully releases the selection. A drag that
    /// moved the selected actor puts it down but keeps it selected. Pick and drag state are reset
    /// in every case.
    /// </summary>
    protected override void OnTouchEndEvent(Vector3 pos)
    {
        if (_navMesh == null)
            return;

        if (!_bDrag)
        {
            if (_curPicBuilding != null && _curSelBuilding != _curPicBuilding)
            {
                SelBuilding(_curPicBuilding);
            }
            else
            {
                ReleaseBuilding(false);
            }
        }
        else
        {
            if (_curPicBuilding != null && _curSelBuilding == _curPicBuilding)
            {
                ReleaseBuilding(true);
            }
        }

        _curPicBuilding = null;
        _bDrag = false;
    }

    /// <summary>
    /// Replays touch end with the current pick and drag state. The position argument is not read by
    /// OnTouchEndEvent.
    /// </summary>
    public void ReleaseCurrentBuilding()
    {
        OnTouchEndEvent(Vector3.zero);
    }

    /// <summary>
    /// Clearing pick and drag first stops ReleaseBuilding from keeping an invalid spot, so the
    /// actor is either put down or snapped back and then deselected.
    /// </summary>
    public void PutDownCurrentBuilding()
    {
        _curPicBuilding = null;
        _bDrag = false;
        ReleaseBuilding(false);
    }

    public ActorBase GetCurSelActor()
    {
        return _curSelBuilding;
    }

    public ActorBase GetCurPickActor()
    {
        return _curPicBuilding;
    }
}
