/*
 * Implements a placeable decoration actor that sits on a tile map as a building tile with a child
 * block tile. The constructor creates the tiles. Init caches the cost type and, when a tile map
 * exists, builds the sprite, shadow, light and UI. Build assigns a uid, may notify the server, and
 * registers the tile on the nav mesh. It then splits the building poly around the block poly into
 * walkable polys, which the random-walk and door position methods sample. Select, pull-down and
 * move handlers drive the tile and GUI messages, and CancelBuild or Dismantle tear down the tiles,
 * nav mesh entries and saved record.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using SolroVel;
using Message;
using UnityEngine;
using NavPoly = SolroVel.NavPoly;
using NavMesh = SolroVel.NavMesh;

public class AdorningBase : ActorBase, IActorMove
{
    /// <summary>
    /// GotoState only stores the value, since its cases are empty. Only Destroyed is read, through
    /// IsDestroyed, which makes OnSelect and OnMove return early.
    /// </summary>
    private enum StateType
    {
        Common,
        Destroyed,
        Move,
    }

    public int id;
    private readonly int _adorningType;
    private bool _bCreated;
    private CostType _costType;
    private StateType _state;
    /// <summary>
    /// Center of the building tile poly when the walk list was last rebuilt; OnPullDown compares
    /// against it so an unmoved put-down skips the rebuild.
    /// </summary>
    private Vector3 _lastPos = Vector3.zero;
    /// <summary>
    /// Walkable polys split off around the block poly; this class destroys them before every
    /// rebuild in UpdateWalkPolyList.
    /// </summary>
    private readonly List<NavPoly> _canWalkPolyList = new List<NavPoly>();
    /// <summary>
    /// Indices into _canWalkPolyList from which GetCanWalkPositonRandom picks one at random.
    /// </summary>
    private readonly int[] temp = new[] {3, 4, 5};

	/// <summary>
	/// The adorning type's enum name becomes the tile name suffix, and the tiles are created here
	/// so they already exist when Init builds visuals on the block tile root.
	/// </summary>
	public AdorningBase(Role role,TileMap tilemap,Vector3 pos,int adorningType,int buildSize,int blockSize) : base(role,tilemap)
	{
		_adorningType = adorningType;
		CreateTile(_tileMap,pos,((AdorningType)_adorningType).ToString(),buildSize,blockSize);
	}
	
	/// <summary>
	/// With a tile map the building tile is an Adorning tile placed on that map with the grassPlat
	/// layer. Without one, both tiles are Block tiles with no map. In both cases the block tile is
	/// a child of the building tile, and the starting position is saved for records.
	/// </summary>
	private void CreateTile(TileMap tilemap,Vector3 pos,string name, int buildSize,int blockSize)
	{
		if (tilemap != null) 
		{
			_buildingTile = new Tile("Adorning_" + name, tilemap, this, TileType.Adorning, pos, buildSize, buildSize,
			                                 "building", "grassPlat");
			_blockTile = new Tile("block", null, this, TileType.Block, pos, blockSize, blockSize, BlockFlagName,
			                      string.Empty);
			_buildingTile.AddChild(_blockTile);
		} 
		else

		{
			_buildingTile = new Tile("Building_" + name, null, this, TileType.Block, pos, buildSize, buildSize, "building",
			                                 string.Empty);
			_blockTile = new Tile("block", null, this, TileType.Block, pos, blockSize, blockSize, BlockFlagName,
			                      string.Empty);
			_buildingTile.AddChild(_blockTile);
		
		}
		
		SaveCurSelOriginalPos(true);
	}
	
	/// <summary>
	/// Clears the created flag and caches CostType from the define row keyed by the adorning type.
	/// Sprite, bump and UI setup run only with a tile map, matching the placed branch of
	/// CreateTile.
	/// </summary>
	public override void Init()
	{
		_bCreated     = false;
		AdorningDefines adorningdefine = CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName((AdorningType)_adorningType);
		_costType     = adorningdefine.CostType;

		if(_tileMap != null)
		{
			CreateSpriteAnimation();
			InitBump();
			CreateUI();	
		}
	}

	/// <summary>
	/// Only marks the actor created, with no uid, nav mesh placement, walk list rebuild or server
	/// message, unlike Build.
	/// </summary>
	public virtual void BuildImmediate()
	{
		_bCreated = true;
	}
	
	public virtual void Build()
	{
		_bCreated = true;
		
		// Takes the current adorning uid and marks it used so the next adorning gets a different
		// one.
		id = UidTool.Instance.GetUIDInfo(UidTool.UIDType.adorning).curadorningUidUid;
		UidTool.Instance.GetUIDInfo(UidTool.UIDType.adorning).UseBuildingUid(id);
		
		// The server save and create message go out only when no event is running, event building
		// is not paused, the scene is in Building mode and this is the player's role.
		if((!EventManage.Instance.GetEventRun)&&(!EventState.Instance.GetEventBuildingPauseBuild))
		{
			if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
			{
				if(_role == Level.Instance.PlayerRole)
				{
					Level.Instance.LevelSave2Server();
					NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillCreateAdorningMessage(this));
					NetMessageCenter.Instance.Flush();
				}
			}
		}
		
		// The position is saved before the tile is marked moved and put on the nav mesh. The walk
		// list is rebuilt afterward so door and wander positions follow the new geometry.
		SaveCurSelOriginalPos(true);
		_buildingTile.SetMoved();
		Level.Instance.gameScene.PutingTileOnNavMesh(_buildingTile);
		UpdateWalkPolyList();

		// The layout change depends only on Building mode and the player's role, not on the event
		// checks above.
		if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
		{
			if (Level.Instance.PlayerRole == _role)
			{
				Level.Instance.ChangeBuildLayout();
			}
		}
    }

	/// <summary>
	/// Parents the shadow at the block tile root's origin, then shifts it by per-type offsets and
	/// chooses the clip and scale.
	/// </summary>
	protected override void CreateSpriteAnimation()
	{
		base.CreateSpriteAnimation();
	    float fcellsize = SceneMapConfig.buildCellSize;
		_actorShadow   = Resources.Load(ActorShadowPathName) as GameObject;
		_actorShadow   = Object.Instantiate(_actorShadow) as GameObject;
		tk2dAnimatedSprite sprite = _actorShadow.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
		sprite.scale = new Vector3(5 * fcellsize,5 * fcellsize);
		_actorShadow.transform.rotation = Quaternion.Euler(270,0,0);
		_actorShadow.transform.parent          = _blockTile.Root.transform;
		_actorShadow.transform.localPosition   = new Vector3(0,0,0);
		Vector3 pos                  = _actorShadow.transform.position;

		// Types 3 and 4 use shadow3 at the default 5-cell scale. Type 6 uses 4 cells, types 5 and
		// 11 use 6 cells, and the rest use shadow2 at 5 cells. For example, type 6 with a shadow
		// at (10, 0, 10) moves to (9.6, 0, 10.09).
		if((_adorningType == 4)||(_adorningType == 3)) {
			pos.x -= 1;
			pos.z -= 1;
			sprite.Play("shadow3",1f,false);
		} else if(_adorningType == 6) {
			pos.x -= 0.4f;
			pos.z += 0.09f;
			sprite.Play("shadow2",1f,false);
		    sprite.scale = new Vector3(4 * fcellsize, 4 * fcellsize);
		} else if((_adorningType == 5)||(_adorningType == 11)) {
			pos.x -= 0.2f;
			pos.z -= 0.24f;
			sprite.Play("shadow2",1f,false);
		    sprite.scale = new Vector3(6 * fcellsize, 6 * fcellsize);
		}else if(_adorningType == 1) {
			pos.x -= 0.07f;
			pos.z -= 0.04f;
			sprite.Play("shadow2",1f,false);
		}else {
			pos.x -= 0.34f;
			pos.z -= 0.24f;
			sprite.Play("shadow2",1f,false);
		}
		// Moves the offset shadow 5 units along the main camera's forward direction.
		_actorShadow.transform.position = pos + Camera.mainCamera.transform.forward * 5;
		sprite.RefreshGeometry();

		// Lights exist only in non-Day scenes for the listed types. The main sprite is tinted per
		// time of day, and _initColor keeps the tinted color. A non-Day scene other than Night,
		// Nightfall or Dawn keeps the current color.
		if (ConfigManager.Instance.NowScene != ConfigManager.TimeScene.Day)
		{
		    if (_adorningType == 6 || _adorningType == 7 || _adorningType == 9 ||
		        _adorningType == 10 || _adorningType == 8 || _adorningType == 12 ||
		        _adorningType == 13 || _adorningType == 1 || _adorningType == 2)
			{
				_light = Resources.Load(BuildingResourcePath + BuildingResourceName + "_light") as GameObject;
				_light = Object.Instantiate(_light, Vector3.zero, Camera.mainCamera.transform.rotation) as GameObject;
				_light.transform.parent = _blockTile.Root.transform;
				_lightAnimatedSprite = _light.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
				_light.AddComponent<LightAnimation>();
				LightAnimation script = _light.GetComponent<LightAnimation>();
				script.animatedSprite = _lightAnimatedSprite;
				script.DarkDegree = 0.7f;
				_lightAnimatedSprite.scale = new Vector3(5 * fcellsize * ConfigManager.Instance.LightScale, 5 * fcellsize * ConfigManager.Instance.LightScale);
				_lightAnimatedSprite.RefreshGeometry();
				// Places the light at the block poly center, pulled 10 units back toward the
				// camera.
				_light.transform.position = _blockTile.GetPoly().Center - Camera.mainCamera.transform.forward * 10;

				if (ConfigManager.Instance.NowScene == ConfigManager.TimeScene.Night)
				{
					animatedSprite.color = new Color(0.8f, 0.85f, 0.992f);
				}
				else if (ConfigManager.Instance.NowScene == ConfigManager.TimeScene.Nightfall)
				{
					animatedSprite.color = new Color(1, 0.914f, 0.769f);
				}
				else if (ConfigManager.Instance.NowScene == ConfigManager.TimeScene.Dawn)
				{
					animatedSprite.color = new Color(0.878f, 0.925f, 1f);
				}
				
				_initColor = animatedSprite.color;
			}
		}
	}
	
	/// <summary>
	/// Tears down without removing the actor from VillagerManager, freeing the uid or messaging the
	/// server. The state is set to Destroyed before the null check, so a second call returns early
	/// once _buildingTile is null.
	/// </summary>
	public void CancelBuild()
	{
		GotoState(StateType.Destroyed);
		if(_buildingTile == null)
		{
			return;
		}
		_topHintManager.Clear();
		_topHintManager = null;
		MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));
		if(_editorMenuBuild != null)
			GameObject.Destroy(_editorMenuBuild.gameObject);
		_editorMenuBuild = null;
		// Only a created adorning was put on the nav mesh, so only then is its tile removed from
		// it.
		if(IsCreated())
			Level.Instance.gameScene.RemoveTileOnNavMesh(_buildingTile);

		Level.Instance.ProtectRangeTileMap.RemoveTileByOwner(this);
		_tileMap.RemoveTile(_buildingTile);
		_buildingTile = null;

		if((Level.Instance.gameScene.GameMode==SceneBase.GameModeType.Building))
		{
			if(_role == Level.Instance.PlayerRole)
			{
				// Removes only the first record whose Uid matches this id.
				for(int i=0;i<RecordManager.Instance().CurrentMapData.adorningRecords.Count;++i)
				{
					if(RecordManager.Instance().CurrentMapData.adorningRecords[i].Uid==this.id)
					{
						RecordManager.Instance().CurrentMapData.adorningRecords.RemoveAt(i);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the shared teardown, drops the saved record, then sends the remove message and changes
	/// the layout under the same conditions Build uses.
	/// </summary>
	public override void Dismantle()
	{
		GotoState(StateType.Destroyed);
		if(_buildingTile == null)
		{
			return;
		}
	
		DismantleNotClearList();
	
	
		if((Level.Instance.gameScene.GameMode==SceneBase.GameModeType.Building))
		{
			if(_role == Level.Instance.PlayerRole)
			{
				for(int i=0;i<RecordManager.Instance().CurrentMapData.adorningRecords.Count;++i)
				{
					if(RecordManager.Instance().CurrentMapData.adorningRecords[i].Uid==this.id)
					{
						RecordManager.Instance().CurrentMapData.adorningRecords.RemoveAt(i);
						break;
					}
				}
			}
		}
		
		if((!EventManage.Instance.GetEventRun)&&(!EventState.Instance.GetEventBuildingPauseBuild))
		{
			if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
			{
				if(_role == Level.Instance.PlayerRole)
				{
					Level.Instance.LevelSave2Server();
					NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillRemoveAdorningMessage(this));
					NetMessageCenter.Instance.Flush();

					Level.Instance.ChangeBuildLayout();
				}
			}
		}
	}
	
	/// <summary>
	/// Shared teardown that leaves the record list untouched. The uid is released only when id is 0
	/// or more.
	/// </summary>
	public void DismantleNotClearList()
	{
		_topHintManager.Clear();
		_topHintManager = null;
		MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));
		if(_editorMenuBuild != null)
			GameObject.Destroy(_editorMenuBuild.gameObject);
		_editorMenuBuild = null;

		VillagerManager.Instance.RemoveActor(this);
		if(IsCreated())
			Level.Instance.gameScene.RemoveTileOnNavMesh(_buildingTile);
		Level.Instance.ProtectRangeTileMap.RemoveTileByOwner(this);
		_tileMap.RemoveTile(_buildingTile);
		_buildingTile = null;
		if(id >= 0)
			UidTool.Instance.GetUIDInfo(UidTool.UIDType.adorning).RemoveBuildingUid(id);
		
	}
	
	private void GotoState(StateType st)
	{
		switch (st)
		{
			case StateType.Common:
				break;
			case StateType.Move:
				break;
			case StateType.Destroyed:
				break;
		}
		_state = st;
	}

	/// <summary>
	/// Base update first, then this class's Update, whose state cases are currently empty.
	/// </summary>
	public override void Run()
	{
		base.Run();
		Update();
	}

	/// <summary>
	/// Saves the original position with false, unlike put-down and build. Outside Attack mode it
	/// plays the select sound, flashes and bumps. The GUI receives this actor only when created,
	/// otherwise null.
	/// </summary>
	public override void OnSelect()
	{
		if(IsDestroyed())
		{
			return;
		}
		SaveCurSelOriginalPos(false);
		if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
		{
			AudioManager.Instance.PlayClip("sfx_Obstacles_select", AudioManager.AudioType.sfx, false, false);
			SetFlash(true, 1.5f, false);

			SetBump(20f, 0.08f);
			if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _buildingTile != null)
			{
				_buildingTile.OnSelect();
			}
		}

		if(_bCreated)
		{

			ShowName();
			_buildingUILableName.FillData(BuildingName);
			MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, this));
        }
		else
        {
			MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, (object)null));
		}
	}

	/// <summary>
	/// When onlyRelease is true, the flash and name hint are left alone. A valid spot on an
	/// uncreated adorning goes to OnRelease and returns, skipping the save and walk list work.
	/// </summary>
	public override void OnPullDown(bool onlyRelease)
	{
		if (!onlyRelease)
		{
			if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
			{
				SetFlash(false, 1.5f, false);
			}
            _topHintManager.Hide(TopHintType.BuildingName);
		}


		if(CanPutDown())
		{
			if(!IsCreated())
			{
				OnRelease();
				return;
			}

			SaveCurSelOriginalPos(true);
			Vector3 pos = _buildingTile.GetPoly().Center;
			// Rebuilds walkable polys only when the building poly center differs from the one
			// stored at the last rebuild.
			if(!_lastPos.Equals(pos))
			{
				UpdateWalkPolyList();	
			}
						
			if(onlyRelease)
			{
				_buildingTile.OnRelease(true,false);
			}
			else
			{
				_buildingTile.OnPullDown(true,false);
			}
			
			if(_bCreated)
			{
				if(!onlyRelease)
				{
                    MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.PutingDown, this));
				}
				else
				{
					MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, this));
				}
			}

			// The dust effect plays only on release in Building mode. The put sound plays only
			// when no other actor is picked.
			if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
			{
				if(onlyRelease)
				{
					FxPair pair;
					FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.dust,out pair);
					if(pair!=null && pair.effect != null)
					{
						pair.effect.transform.position = _buildingTile.Root.transform.position;
					}
				}
				ActorBase actorBase = _role.CurPickActor();
				if (actorBase == null || actorBase == this)
				{
					AudioManager.Instance.PlayClip("sfx_put",AudioManager.AudioType.sfx,false,false);	
				}
			}


		}else{

			// An invalid spot plays the blocked sound and saves no position.
			AudioManager.Instance.PlayClip("sfx_blocked",AudioManager.AudioType.sfx,false,false);
		}
	}

	public override bool IsCreated()
	{
		return _bCreated;
	}

	public override bool IsDestroyed()
	{
		return (_state == StateType.Destroyed);
	}

	protected virtual void Update()
	{
		switch (_state)
		{

			case StateType.Common:
				break;

			case StateType.Destroyed:
				break;
		}
	}
	
	/// <summary>
	/// Returns false once the building tile has been removed by a teardown.
	/// </summary>
	public override bool CanPutDown()
	{
		if(_buildingTile != null)
		{
			return _buildingTile.CanPutDown();
		}
		return false;
	}

	public override bool IsMoved()
	{
		return _buildingTile.IsMoved;
	}

	public override NavPoly GetBuildPoly()
	{
		return _buildingTile != null ? _buildingTile.GetPoly() : null;
	}
    #region 属性
	public int AdorningType
	{
		get{return _adorningType;}
	}
	
	protected override string ActorShadowPathName
	{
		get{return "Plat/tkData/Sprite/buildingShadow";}
	}

	/// <summary>
	/// Low quality settings load sprites from the low-resolution folder, and every other setting
	/// uses the normal one.
	/// </summary>
	protected override string BuildingResourcePath
	{
		get 
		{
			if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
			{
				return "Adorning/tkDataLow/Sprite/";
			}
			return "Adorning/tkData/Sprite/";
		}
	}

	protected override string BuildingResourceName
	{
		get
		{  
			return ((AdorningType)_adorningType).ToString();
		}
	}

	public override string BuildingName
	{
		get
		{
			// The localization key is the adorning type's enum name plus "_NAME".
			return Localization.instance.Get(((AdorningType)_adorningType).ToString()+"_NAME");
		}
	}
    #endregion
	
	#region IActorMove
	
	/// <summary>
	/// The building poly is cut out of the nav mesh only in Building mode, while the block poly is
	/// always cut out. The walk list is then rebuilt.
	/// </summary>
	public void PutOnNavMesh(NavMesh navMesh)
	{
		if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
		{
			navMesh.SeparationPolyByFlagPloy(_buildingTile.GetPoly());
		}
		navMesh.SeparationPolyByFlagPloy(_blockTile.GetPoly());
		UpdateWalkPolyList();
	}

	/// <summary>
	/// Destroys the previous polys, then fills _canWalkPolyList from splitting the building poly by
	/// the block poly. The second output list is discarded, and the center used for change
	/// detection is stored.
	/// </summary>
	private void UpdateWalkPolyList()
	{
		foreach(NavPoly p in _canWalkPolyList)
		{
			p.Destroy();
		}
		_canWalkPolyList.Clear();
		List<NavPoly> v = new List<NavPoly>();
		NavMesh.SeparationPolyByFlagPloy(_buildingTile.GetPoly(), _blockTile.GetPoly(), _canWalkPolyList, v);
		_lastPos = _buildingTile.GetPoly().Center;
	}

	#endregion
   
	#region 记录
	/// <summary>
	/// Writes the saved original position, not the live one, along with id and the type narrowed to
	/// a byte.
	/// </summary>
	public void RefreshAdorningInfoMacro(RecordAdorningMacro macro)
	{
		macro.Uid                  = id;
		macro.AdorningType         = (byte)AdorningType;
		macro.Position_x           = _curSelOriginalPos.x;
		macro.Position_z           = _curSelOriginalPos.z;
	}

	public RecordAdorningMacro GetAdorningInfoMacro()
	{
		RecordAdorningMacro macro = new RecordAdorningMacro(id, (byte)AdorningType, _curSelOriginalPos.x, _curSelOriginalPos.z);
		return macro;
	}
	#endregion

	public Vector3 CurSelOriginalPos{get{return _curSelOriginalPos;}}
	/// <summary>
	/// Needs more than 4 walkable polys or returns Position. It picks poly 3, 4 or 5, a random row
	/// from 0 to Row - 1 and always the last column, then returns that cell's center. A missing
	/// cell falls back to Position.
	/// </summary>
	public override Vector3	GetCanWalkPositonRandom()
	{
		if (_canWalkPolyList.Count <= 4)
		{
			return Position;
		}
		NavPoly navPoly  = _canWalkPolyList[temp[UnityEngine.Random.Range(0, temp.Length)]];
		int     randomRow = UnityEngine.Random.Range(0, navPoly.Row);
		int     randomCol = navPoly.Col - 1;
		NavCell cell      = navPoly.FindCellByIdx(randomRow, randomCol);
		if (cell != null)
		{
			Vector3 pos = cell.Center;
			return pos;
		}
		return Position;
	}

	/// <summary>
	/// Same as the random walk position but always uses poly index 4, still with a random row in
	/// its last column.
	/// </summary>
	public override Vector3 GetDoorPositon()
	{
		if (_canWalkPolyList.Count <= 4)
		{
			return Position;
		}
		NavPoly navPoly   = _canWalkPolyList[4];
		int     randomRow = UnityEngine.Random.Range(0, navPoly.Row);
		int     randomCol = navPoly.Col-1;
		NavCell cell      = navPoly.FindCellByIdx(randomRow, randomCol);
		if (cell != null)
		{
			Vector3 pos = cell.Center;
			return pos;
		}
		return Position;
	}

	/// <summary>
	/// Adorning actors never report worker processing, and workers wander like other visitors.
	/// </summary>
	public override Vector3 GetWorkerCanWalkPositonRandom(){return GetCanWalkPositonRandom();}
	public override bool IsWorkerProcessing(){return false;}
	public override float WorkerProcessLeftTime{get{return 0f;}}
	public override bool WorkerSpeedProcess(){return false;}

	public virtual bool CanMove(){return true;}

	public CostType CostType{get{return _costType;}}

	/// <summary>
	/// Looked up from the define data on every access, while CostType is cached once in Init.
	/// </summary>
	public int Cost
	{
		get
		{
			AdorningDefines adorningdefine = CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName((AdorningType)_adorningType);
			return adorningdefine.Cost; 
		}
	} 

	/// <summary>
	/// Moves the tile, enters the Move state and repositions the top hints to the new TopPosition.
	/// </summary>
	public virtual void OnMove(Vector3 trans)
	{
		if(IsDestroyed())
		{
			return;
		}
		_buildingTile.OnMove(trans);
		GotoState(StateType.Move);
		_topHintManager.startPosition = TopPosition;
		_topHintManager.RePosition();
	}
	/// <summary>
	/// Restores only the uid and the Common state; position is not read from the record here.
	/// </summary>
	public void LoadFromRecord(RecordAdorningMacro record)
	{
		id = record.Uid;
		GotoState(StateType.Common);
	}
}
