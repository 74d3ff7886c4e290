/*
 * Represents an obstacle actor on the tile map that the player pays to clear over time. The
 * constructor builds a building tile with a child block tile and reads the cost from obstacle
 * definitions. PutOnNavMesh separates both tiles in the nav mesh and keeps the walkable pieces for
 * worker positions. StartRemove charges the cost and enters Remove, which stamps start and end
 * seconds. Run then calls Update each frame, which recomputes the time left and sends workers
 * until it reaches zero, then reports completion and calls Dismantle. The timer fields round-trip
 * through RecordSundryMacro, and LoadFromRecord resumes a pending removal.
 */
using UnityEngine;
using SolroVel;

/// <summary>
/// 障碍物
/// </summary>
public class SundryBase : ActorBase
{
    /// <summary>
    /// Matched against sundryRecords Uid; released to UidTool on dismantle when not negative.
    /// </summary>
    public int id;                  //的id

    /// <summary>
    /// Holds an ObstacleType value, cast back for tile names, sprite and shadow names, localization
    /// keys and definition lookups.
    /// </summary>
    private readonly int _sundryType;//类型ID
    private readonly float _removeCost;

    private readonly AutoGenerate.Type.CostType _costType;

    private readonly System.Collections.Generic.List<SolroVel.NavPoly> _canWalkPolyList =
		new System.Collections.Generic.List<SolroVel.NavPoly>();
	
    private Vector3 _lastPos = Vector3.zero;
    protected ItemProgressBar _removeProgressBar;          //清除进度条
    /// <summary>
    /// Seconds bought by the current crystal speed-up, set in SpeedRemove and consumed by
    /// DelOnSpeedRemove.
    /// </summary>
    private float _speededTime;
    /// <summary>
    /// All remove times are seconds from TimerManager.GetSecondFromTodayDateTime; start and end
    /// both above zero mark a pending removal.
    /// </summary>
    private long _removeNowTime = 0;      //当前记录的时间
    private long _removeStartTime = 0;    //开始清除时的时间
    private long _removeEndTime = 0;      //清除完成时的时间
    /// <summary>
    /// End minus now, so zero or less means finished or not started.
    /// </summary>
    private int _removeLeftTime = 0;      //清除的剩余时间

    private StateType _state = StateType.Common;

    // 行人取值的路
    private readonly int[] temp = new int[] { 3, 4, 5 };
	
	/// <summary>
	/// CreateTile runs before the definition lookup and GotoState. On a fresh obstacle,
	/// GotoState(Common) finds no remove times and only sets the state.
	/// </summary>
	public SundryBase( Role role, TileMap tilemap, Vector3 pos, int sundryType, int buildSize, int blockSize ) : base( role, tilemap ) 
	{
        _sundryType = sundryType;

        this.CreateTile(_tileMap, pos, ((AutoGenerate.Type.ObstacleType)_sundryType).ToString(), buildSize, blockSize);

        AutoGenerate.Type.ObstacleType obstacleType = (AutoGenerate.Type.ObstacleType)_sundryType;
        // The same definition entry supplies RemoveTime later through the RemoveTime property.
        AutoGenerate.Data.ObstacleDefines ob = CharacterDefineData.Instance.Manager.ObstacleDefinesData.GetPropertyByKeyName(obstacleType);
        _costType = ob.CostType;
        _removeCost = ob.Cost;
        GotoState(StateType.Common);
    }
	
	//创建tile
	private void CreateTile( TileMap tilemap, Vector3 pos, string name, int buildSize, int blockSize )
	{
		// With a null tilemap no tiles are made and later tile calls would fail.
		if ( tilemap != null )
		{
		    // The sundry tile is buildSize cells square and owns the block tile, which is created
		    // without a tilemap and attached as a child.
		    _buildingTile = new Tile("Sundry_" + name, tilemap, this, TileType.Sundry, pos, buildSize, buildSize, "building", "sundryPlat");
		    _blockTile = new Tile("block", null, this, TileType.Block, pos, blockSize, blockSize, BlockFlagName, string.Empty);
		    _buildingTile.AddChild(_blockTile);
		}
		this.SaveCurSelOriginalPos( true );
	}
	
	/// <summary>
	/// 有的障碍物需要添加影子纹理，在需要添加的子类中重写此方法
	/// </summary>
    protected override void CreateSpriteAnimation()
	{
        base.CreateSpriteAnimation();

        float scale = SceneMapConfig.buildCellSize;

        // Only Obstacle_3, 4 and 5 get a shadow, loaded by obstacle name, scaled by five build
        // cells and parented to the block tile. For example, buildCellSize 2 gives scale (10, 10).
        if (SundryType == (int)AutoGenerate.Type.ObstacleType.Obstacle_5 || SundryType == (int)AutoGenerate.Type.ObstacleType.Obstacle_4
            || SundryType == (int)AutoGenerate.Type.ObstacleType.Obstacle_3)
        {
            string actorShadowName = ((AutoGenerate.Type.ObstacleType)SundryType).ToString();
            _actorShadow = Resources.Load(ActorShadowPathName + actorShadowName) as GameObject;
            _actorShadow = Object.Instantiate(_actorShadow) as GameObject;
            tk2dSprite sprite = _actorShadow.GetComponent("tk2dSprite") as tk2dSprite;
            sprite.scale = new Vector3(5f * scale, 5f * scale);
            _actorShadow.transform.rotation = Quaternion.Euler(270f, 0f, 0f);

            _actorShadow.transform.parent = _blockTile.Root.transform;
            _actorShadow.transform.position = _blockTile.Root.transform.position;
            Vector3 temp = _actorShadow.transform.position;
            // Pushes the shadow 1.5 units along the camera's forward direction from the block
            // tile's position.
            _actorShadow.transform.position = temp + Camera.mainCamera.transform.forward * 1.5f;
        }
    }

    protected void ShowRemoveProgressBar()
    {
        // Without a hint manager no bar is created, and _removeProgressBar stays null.
        if (_topHintManager == null)
            return;

        if (_removeProgressBar == null)
        {
            // The bar comes from the object pool once and is reused until HideRemoveProgressBar
            // returns it.
            GameObject removeProgressBarObj = ObjectPoolManager.Instance.CreateObject("ui/UpgradeProgressBar");
            removeProgressBarObj.name = ((AutoGenerate.Type.BuildingType)_sundryType).ToString() + "_removeProgressBar";
            _removeProgressBar = removeProgressBarObj.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_removeProgressBar.transform);
            _removeProgressBar.DeActive();
            _topHintManager.Add(removeProgressBarObj, TopHintType.ProcessBar, 4.8f);
        }

        _topHintManager.Show(TopHintType.ProcessBar);
        _topHintManager.RePosition();
        _removeProgressBar.transform.localScale = Vector3.one;
    }

    protected void HideRemoveProgressBar()
    {
        if (_topHintManager == null)
            return;

        if (_removeProgressBar == null)
            return;

        // Returns the bar under the same pool key and clears the field, so the next Show takes a
        // fresh one.
        _topHintManager.Remove(_removeProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/UpgradeProgressBar", _removeProgressBar.gameObject);
        _removeProgressBar = null;
    }

    public override NavPoly GetBuildPoly()
    {
        // Null once DismantleNotClearList has dropped the tiles.
        return _buildingTile != null ? _buildingTile.GetPoly() : null;
    }
    
    private enum StateType
	{
		Common = 0,       //普通状态
		Remove = 1,       //清除中
		Destroyed = 2,    //已清除
	}

    public int SundryType
    {
        get { return _sundryType; }
    }

    protected override string ActorShadowPathName
    {
        get { return "Plat/tkData/Sprite/sundryShadow"; }
    }


    public override string BuildingName
    {
        get { return Localization.instance.Get(((AutoGenerate.Type.ObstacleType)_sundryType).ToString()); }
    }

    public float RemoveCost
    {
        get { return _removeCost; }
    }

    public AutoGenerate.Type.CostType CostType
    {
        get { return _costType; }
    }
    
    public void PutOnNavMesh(SolroVel.NavMesh navMesh)
    {
        // The building tile's polygon is separated only in Building mode; the block tile's always
        // is. The walkable pieces are then rebuilt around them.
        if( Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
            navMesh.SeparationPolyByFlagPloy(_buildingTile.GetPoly());
        navMesh.SeparationPolyByFlagPloy(_blockTile.GetPoly());
        UpdateWalkPolyList();
    }
	
	public override bool IsCreated()
	{
		return true;
	}
    
    public override void Dismantle()
	{
        // Once the tiles are gone a repeat call does nothing, so effects, achievements and record
        // removal happen once.
        if ( _buildingTile == null ) return;

        AudioManager.Instance.PlayClip("sfx_Remove_finished", AudioManager.AudioType.sfx, false, false);

        #region 清理粒子效果
        GameObject effect = Resources.Load("Building/Fx/ClearDust") as GameObject;
        if (effect != null)
        {
            effect = Object.Instantiate(effect) as GameObject;
            FxPool.Instance.AddFx(effect);
            if (effect != null)
            {
                effect.transform.position = _buildingTile.Root.transform.position;
            }
        }
        #endregion

        // Tiles, uid and state are cleared before the achievement counter and the actor lists are
        // updated.
        DismantleNotClearList();

        LocalDataMap localRecord = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        // Each cleared obstacle raises the stored counter and passes the new total to the trigger.
        localRecord.achievementData.CleanObstacles++;
        AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.CleanObstacles, localRecord.achievementData.CleanObstacles, "Obstacles", true);

        _role.SundriesManager.RemoveSundry(this);
        VillagerManager.Instance.RemoveActor( this );
        // Only the player's own map in Building mode keeps sundryRecords; the first entry with
        // this id is removed.
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            for (int i = 0; i < RecordManager.Instance().CurrentMapData.sundryRecords.Count; i++)
            {
                if (RecordManager.Instance().CurrentMapData.sundryRecords[i].Uid == id)
                {
                    RecordManager.Instance().CurrentMapData.sundryRecords.RemoveAt(i);
                    break;
                }
            }
        }
    }
	
	/// <summary>
	/// Removes the obstacle from the nav mesh, protect-range map and tile map, and frees its uid.
	/// It does not edit sundryRecords; Dismantle does that afterwards.
	/// </summary>
	public void DismantleNotClearList()
	{
        #region 清理收益
        if ( _buildingTile == null ) return;
		
		// Destroyed makes Update skip the obstacle and OnPullDown ignore input.
		_state = StateType.Destroyed;
		
		Level.Instance.gameScene.RemoveTileOnNavMesh( _buildingTile );
		Level.Instance.ProtectRangeTileMap.RemoveTileByOwner( this );
		_tileMap.RemoveTile( _buildingTile );
		_buildingTile = null;
		_blockTile = null;
		
		_protectTile = null;
		
		_topHintManager.Clear();
		
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));
        // Negative ids have no uid to release.
        if (id >= 0)
        {
            UidTool.Instance.GetUIDInfo(UidTool.UIDType.sundry).RemoveBuildingUid(id);
        }
		#endregion
    }
    
    /// <summary>
    /// 保存到记录
    /// </summary>
    public void SaveToRecord(Message.RecordSundryMacro record)
    {
        // Only the ground-plane x and z of Position are stored.
        record.Uid = id;
        record.SundryType = (byte)SundryType;
        record.Position_x = Position.x;
        record.Position_z = Position.z;
        record.RemoveNowTime = _removeNowTime;
        record.RemoveStartTime = _removeStartTime;
        record.RemoveEndTime = _removeEndTime;
    }
    /// <summary>
    /// 得到相应的Record
    /// </summary>
    /// <returns></returns>
    public Message.RecordSundryMacro GetSundryRecord()
    {
        Message.RecordSundryMacro record = new Message.RecordSundryMacro(id, SundryType, Position.x, Position.z, _removeNowTime, _removeStartTime,_removeEndTime);
        return record;
    }
    /// <summary>
    /// 从记录回复
    /// </summary>
    public void LoadFromRecord(Message.RecordSundryMacro record)
    {
        id = record.Uid;
        _removeNowTime = record.RemoveNowTime;
        _removeStartTime = record.RemoveStartTime;
        _removeEndTime = record.RemoveEndTime;
        // Left time comes from the saved stamps, e.g. end 1300 and now 1000 give 300.
        // GotoState(Common) then resumes Remove in Building mode if start and end are set.
        _removeLeftTime = (int)(_removeEndTime - _removeNowTime);
        GotoState(StateType.Common);
    }

    protected override string BuildingResourcePath
    {
        get { return "Sundries/tkData/Sprite/"; }
    }

    protected override string BuildingResourceName
    {
        get { return ((AutoGenerate.Type.ObstacleType)_sundryType).ToString(); }
    }

    /// <summary>
	/// 重新计算可行走区域
	/// </summary>
	private void UpdateWalkPolyList()
	{
		// Old pieces are destroyed first, so repeated calls leave one set.
		foreach( NavPoly poly in _canWalkPolyList )
		{
			poly.Destroy();
		}
		
		_canWalkPolyList.Clear();
		System.Collections.Generic.List< NavPoly > cantempList = new System.Collections.Generic.List< NavPoly >();
		// Splits the building polygon around the block polygon. The pieces fill _canWalkPolyList
		// and the second list is discarded.
		SolroVel.NavMesh.SeparationPolyByFlagPloy( _buildingTile.GetPoly(), _blockTile.GetPoly(), _canWalkPolyList, cantempList );
		
		_lastPos = _buildingTile.GetPoly().Center;
	}
	
	// 获取行人的位置
	public override Vector3 GetWorkerCanWalkPositonRandom()
	{
	    // Index 5 is the largest value in temp, so at least six pieces are required; with five or
	    // fewer the obstacle's own position is used.
	    if (_canWalkPolyList.Count <= 5)
	    {
	        return Position;
	    }

		// Picks piece 3, 4 or 5, then a random row in its last column; e.g. Row 3, Col 2 yields
		// cell (0..2, 1).
		NavPoly poly = _canWalkPolyList[ temp[ UnityEngine.Random.Range( 0, temp.Length ) ] ];
		
		int idxRow = UnityEngine.Random.Range( 0, poly.Row );
		int idxCol = poly.Col - 1;
		
		NavCell walkCell = poly.FindCellByIdx( idxRow, idxCol );
		if ( walkCell != null )
		{
			Vector3 newPos = walkCell.Center;
			
			return newPos;
		}
	    
		return Position;
    }
	public override Vector3 GetCanWalkPositonRandom()
	{
		if ( _canWalkPolyList.Count == 0 )
			return Position;
		
		// Unlike the worker variant, any piece and any cell are eligible.
		NavPoly poly = _canWalkPolyList[ UnityEngine.Random.Range( 0, _canWalkPolyList.Count ) ];
		
		int idxRow = UnityEngine.Random.Range( 0, poly.Row );
		int idxCol = UnityEngine.Random.Range( 0, poly.Col );
		
		NavCell walkCell = poly.FindCellByIdx( idxRow, idxCol );
		if ( walkCell != null )
		{
			Vector3 newPos = walkCell.Center;
			
			return newPos;
		}
		
		return Position;
	}

    //小人可走城门位置
    public override Vector3 GetDoorPositon()
    { 
        // Uses piece 4 with a random row in its last column, so at least five pieces are needed.
        if (_canWalkPolyList.Count <= 4)
	    {
	        return Position;
	    }

		NavPoly poly = _canWalkPolyList[ 4 ];
		
		int idxRow = UnityEngine.Random.Range( 0, poly.Row );
		int idxCol = poly.Col - 1;
		
		NavCell walkCell = poly.FindCellByIdx( idxRow, idxCol );
		if ( walkCell != null )
		{
			Vector3 newPos = walkCell.Center;
			
			return newPos;
		}
		
		return Position;
    }

    public override bool IsWorkerProcessing()
    {
        // Recomputed by CheckRemove only in Remove state.
        return (_removeLeftTime > 0);
    }

    public override float WorkerProcessLeftTime
    {
        get 
        {
            // Clamped so an overrun timer reports 0, not a negative.
            return Mathf.Max(0, _removeLeftTime);
        }
    }

    public override bool WorkerSpeedProcess()
    {
        return SpeedRemove();
    }
    #region 清理
    public bool SpeedRemove()
    {
        if (_removeLeftTime <= 0)
        {
            return false;
        }

        // The whole remaining time is bought at ResourceManager's crystal price for that many
        // seconds. The cost context is set before CrystalCost, which receives DelOnSpeedRemove as
        // its callback.
        _speededTime = _removeLeftTime;
        int speedCost = ResourceManager.NeedCostCrystal2Speed(_speededTime);
        ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
        ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
        return _role.ResourceManager.CrystalCost(speedCost, DelOnSpeedRemove);
    }

    private void DelOnSpeedRemove()
    {
        // Shifts the end back by the bought seconds, e.g. end 1300, now 1100, speeded 200 give end
        // 1100 and left 0, so the obstacle is dismantled at once.
        _removeEndTime -= (int)_speededTime;
        _removeNowTime = TimerManager.GetSecondFromTodayDateTime();
        _removeLeftTime = (int)(_removeEndTime - _removeNowTime);

        if (_removeLeftTime <= 0)
        {
            _topHintManager.HideAll();
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
            {
                // The price is recomputed from the same seconds. The finish flag here is 2, where
                // Update sends 1.
                int speedCost = ResourceManager.NeedCostCrystal2Speed(_speededTime);
                Message.CgFinishRemoveRecordSundry cfg = new Message.CgFinishRemoveRecordSundry(MapDataCollection.PlayerId, id, (byte)2, speedCost, TimerManager.GetSecondFromTodayDateTime());
                NetMessageCenter.Instance.AddMessage(cfg);
            }
            Dismantle();
        }
    }

    /// <summary>
    /// 清除开始
    /// </summary>
    public void StartRemove()
    {
        // With a free worker the cost is charged directly; otherwise the busy-worker window's
        // callback charges it. In both cases DelOnRemove enters Remove.
        if (WorkerManage.Instance.IsHaveLeisureWorker)
        {
            _role.ResourceManager.Cost(_costType, (int)_removeCost, true, DelOnRemove);
        }
        else
        {
            WorkerManage.Instance.WorkerLackPopWindow(DelWorkerLackPopWindow);
        }
    }

    /// <summary>
    /// 玩家在弹出的工人队列全忙窗口中点击加速工人
    /// </summary>
    void DelWorkerLackPopWindow()
    {
        _role.ResourceManager.Cost(_costType, (int)_removeCost, true, DelOnRemove);
    }

    private void DelOnRemove()
    {
        GotoState(StateType.Remove);
    }

    /// <summary>
    /// 清理中取消
    /// </summary>
    public void RemoveCancel()
    {
        // Refunds RemoveCost as gold, or as mana for any other cost type. It then zeroes the times
        // so the obstacle no longer counts as pending.
        if (_costType == AutoGenerate.Type.CostType.Gold)
        {
            _role.ResourceManager.AddGold(RemoveCost);
        }
        else
        {
            _role.ResourceManager.AddMana(RemoveCost);
        }
        _removeStartTime = 0;
        _removeEndTime = 0;
        _removeLeftTime = 0;
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            Message.CgCancelRemoveRecordSundry build = new Message.CgCancelRemoveRecordSundry(MapDataCollection.PlayerId, id);
            NetMessageCenter.Instance.AddMessage(build);
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
            {
                for (int i = 0; i < RecordManager.Instance().CurrentMapData.sundryRecords.Count; i++)
                {
                    if (RecordManager.Instance().CurrentMapData.sundryRecords[i].Uid == id)
                    {
                        // The local record keeps the zeroed start and end, so a reload does not
                        // resume the removal.
                        RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveNowTime = _removeNowTime;
                        RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveStartTime = _removeStartTime;
                        RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveEndTime = _removeEndTime;
                        break;
                    }
                }
            }
        }
        // With zeroed times GotoState keeps Common and shows no bar; the bar then returns to the
        // pool.
        GotoState(StateType.Common);
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.CancelUpgrating, this));
        HideRemoveProgressBar();
    }
    #endregion
    #region 分离出来的通用部分

    protected int RemoveTime
    {
        // Read from the obstacle definitions on every access, including each Update while
        // removing.
        get { return CharacterDefineData.Instance.Manager.ObstacleDefinesData.GetPropertyByKeyName(((AutoGenerate.Type.ObstacleType)_sundryType)).RemoveTime; }
    }
    /// <summary>
    /// 重置清除时间
    /// 障碍物开始清除
    /// </summary>
    protected void ResetRemoveTime()
    {
        // Starts the timer at the current second, e.g. now 1000 and RemoveTime 300 give start
        // 1000, end 1300 and a full bar.
        var cost = RemoveTime;
        _removeNowTime = TimerManager.GetSecondFromTodayDateTime();
        _removeStartTime = _removeNowTime;
        _removeEndTime = _removeNowTime + cost;
        ShowRemoveProgressBar();
        // Expects ShowRemoveProgressBar to have found a hint manager and created the bar.
        _removeProgressBar.FillData("", null, cost, cost, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, true);
        //这个地方检查一下清除是为了解决时间回退的问题
        CheckRemove();
    }

    private void CheckRemove()
    {
        // If the clock reads earlier than the start, the end moves back by the same amount. For
        // example, start 1000, end 1300, previous 1000 and clock 900 give end 1200 and left 300.
        long oldTime = _removeNowTime;
        _removeNowTime = TimerManager.GetSecondFromTodayDateTime();
        if (_removeNowTime < _removeStartTime)
        {
            _removeEndTime += (_removeNowTime - oldTime);
        }
        _removeLeftTime = (int)(_removeEndTime - _removeNowTime);
    }

    void GotoState(StateType st)
    {
        switch (st)
        {
            case StateType.Common:
                // In Building mode with both stamps set, a loaded removal resumes: the bar shows
                // the saved left time clamped to 0, and the state becomes Remove without
                // restarting the timer or charging.
                if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
                {
                    bool b = _removeStartTime > 0 && _removeEndTime > 0;
                    if (b)
                    {
                        if (_removeLeftTime < 0)
                        {
                            _removeLeftTime = 0;
                        }
                        ShowRemoveProgressBar();
                        if (_removeProgressBar)
                        {
                            _removeProgressBar.FillData("",null,RemoveTime, _removeLeftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
                        }
                        st = StateType.Remove;
                    }
                }
                break;
            case StateType.Remove:
                // Entering Remove restarts the timer. For the player's own Building-mode map, it
                // also saves the level, sends the start message and copies the times into the
                // matching sundryRecords entry.
                ResetRemoveTime();
                if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
                {
                    Level.Instance.LevelSave2Server();
                    Message.CgStartRemoveRecordSundry cfg = new Message.CgStartRemoveRecordSundry(MapDataCollection.PlayerId, id, _removeNowTime, _removeStartTime,
                        _removeEndTime);
                    NetMessageCenter.Instance.AddMessage(cfg);
                    if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
                    {
                         for (int i = 0; i < RecordManager.Instance().CurrentMapData.sundryRecords.Count; i++)
                         {
                             if (RecordManager.Instance().CurrentMapData.sundryRecords[i].Uid == id)
                             {
                                 RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveNowTime = _removeNowTime;
                                 RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveStartTime = _removeStartTime;
                                 RecordManager.Instance().CurrentMapData.sundryRecords[i].RemoveEndTime = _removeEndTime;
                                 break;
                             }
                         }
                    }
                }
                MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Upgrating, this));
                break;
        }
        // Assigned last, so the Common branch can switch a resumed removal to Remove.
        _state = st;
    }

    public override void Run()
    {
        // Update does nothing outside Remove state.
        base.Run();
        Update();
    }

    protected virtual void Update()
    {
        switch (_state)
        {
            case StateType.Remove:
                CheckRemove();
                if (_removeLeftTime > 0)
                {
                    if (_removeProgressBar != null)
                    {
                        _removeProgressBar.FillData("", null, RemoveTime, _removeLeftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
                    }
                    // Workers are requested every frame while time remains.
                    WorkerManage.Instance.SendWorker(this);
                }
                else
                {
                    // Only the player's own Building-mode map reports completion and changes the
                    // layout; Dismantle runs for every role.
                    if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
                    {
                        Message.CgFinishRemoveRecordSundry cfg = new Message.CgFinishRemoveRecordSundry(MapDataCollection.PlayerId, id, (byte)1, 0, TimerManager.GetSecondFromTodayDateTime());
                        NetMessageCenter.Instance.AddMessage(cfg);
                        Level.Instance.ChangeBuildLayout();
                    }
                    _topHintManager.HideAll();
                    Dismantle();
                }
                break;
        }
    }

    #endregion

    public override void OnPullDown(bool onlyRelease)
    {
        // Destroyed obstacles have no tiles, so the base handler is skipped.
        if (_state == StateType.Destroyed) return;

        base.OnPullDown(onlyRelease);
    }
}
