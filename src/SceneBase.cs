using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelnoRel.Replays;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// Scene base.
/// </summary>
public class SceneBase : MonoBehaviour{
	/// <summary>
	/// The scene map.
	/// </summary>
	public SceneMap sceneMap;
	
	/// <summary>
	/// Game type.
	/// </summary>
	public enum GameModeType{
		Building,
		Attack,
		View,
		ViewLayout,
		Event,
		Editor,
	}
	// The tile map.
	protected TileMap _buildingTileMap = null;
	
	// the nav mesh.
	protected SolroVel.NavMesh _navMesh = null;

	public bool bUpdateWallLinkedBuilding;

	private void Start(){
	}

	/// <summary>
	/// Gets the game mode.
	/// </summary>
	/// <value>The game mode.</value>
	public virtual GameModeType GameMode{get{
		return GameModeType.Building;
	}}

	/// <summary>
	/// Determines whether this instance can drop in the specified pos.
	/// </summary>
	/// <returns><c>true</c> if this instance can drop in the specified pos; otherwise, <c>false</c>.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="dropPos">Drop position.</param>
	/// <param name="bExceptDestroy">Except destroy.</param>
	public virtual bool CanDropIn(Vector3 pos, out Vector3 dropPos, bool bExceptDestroy = false){
		dropPos = pos;
		return true;
	}

	/// <summary>
	/// Run the specified dt.
	/// </summary>
	/// <param name="dt">Dt.</param>
	public virtual void Run(float dt){

		// Does nothing before Init, after Clean, or while the main camera renders no layers. In
		// those cases no picking happens and the debug flags below are left unchanged.
		if(null == _navMesh || 0 == Camera.mainCamera.cullingMask) return;
		
		// process the touch
		if(RuntimePlatform.Android != Application.platform && RuntimePlatform.IPhonePlayer != Application.platform){
			if(Input.GetMouseButton(0))
			{
				Vector3 screenPos = Input.mousePosition;
				
				Ray uiRay = Camera.mainCamera.ScreenPointToRay(screenPos);
				// Solves origin.y + direction.y * t = 0, so the mouse ray is cut with the y = 0
				// ground plane. For example, origin.y 10 and direction.y -0.5 give t = 20.
				float t = -uiRay.origin.y / uiRay.direction.y;
				screenPos = uiRay.origin + uiRay.direction * t;
				_pickPos = screenPos;
				_navMesh.PickMesh(screenPos);
			}
		}
		else if(0 < Input.touchCount){
			Touch tc = Input.GetTouch(0);
			if(TouchPhase.Began == tc.phase){
				Vector3 screenPos = tc.position;
				// The touch ray is cut with the y = 0 ground plane, as on the mouse path, so the
				// touch lands on the same plane the mouse picks on.
				Ray uiRay = Camera.mainCamera.ScreenPointToRay(screenPos);
				float t = -uiRay.origin.y / uiRay.direction.y;
				Vector3 worldPos = uiRay.origin + uiRay.direction * t;
				_pickPos = worldPos;
				_navMesh.PickMesh(worldPos);
			}
		}
		// These are global settings for the nav library. They are copied from this scene's toggles
		// on every Run that gets past the early return.
		SolroVel.NavGlobalConfigs.bDebugDrawPoly = drawPoly;
		SolroVel.NavGlobalConfigs.bDebugDrawNavEdge = drawEdge;
		SolroVel.NavGlobalConfigs.bDebugDrawLinker = drawLinker;
	}
	
	public bool drawPoly = true;
	public bool drawEdge = true;
	public bool drawLinker = true;
	
	
	public void MeshUpdate() {
		if(null != _navMesh) {
			bool bSeparationComplete = _navMesh.IsSeparationPolyComplete();
			
			// Wall-linked buildings are refreshed only once the mesh has finished separating. The
			// flag is cleared first, so the refresh runs once for each request.
			if(bUpdateWallLinkedBuilding && bSeparationComplete){
				bUpdateWallLinkedBuilding = false;
				if(null != Level.Instance.DefendRole){
					Level.Instance.DefendRole.UpdateWallLinkedBuilding();
				}
			}
			
			if(!bSeparationComplete)
			{
				// While separation is pending, each MeshUpdate call works on the current list with
				// false. PutingTileOnNavMesh instead processes it straight away with true.
				_navMesh.ProcessCurrentSeparationList(false);
			}
		}
	}

	/// <summary>
	/// Gets the jumping flag.
	/// </summary>
	/// <value>The jumping flag.</value>
	public int JumpingFlag{get{
		// Jumpers may cross ground, building and wall cells. Walkers, below, leave out wall.
		return GetFlagByName("ground") | GetFlagByName("building") | GetFlagByName("wall");
	}}
	/// <summary>
	/// Gets the walking flag.
	/// </summary>
	/// <value>The walking flag.</value>
	public int WalkingFlag{get{
		return GetFlagByName("ground") | GetFlagByName("building");
	}}
	/// <summary>
	/// Gets the building flag.
	/// </summary>
	/// <value>The building flag.</value>
	public int BuildingFlag{get{
		// Cells that take part in building placement are building, wall and block. Ground is
		// excluded.
		return GetFlagByName("building") | GetFlagByName("wall") | GetFlagByName("block");
	}}
	/// <summary>
	/// Gets the block flag.
	/// </summary>
	/// <value>The block flag.</value>
	public int BlockFlag{get{
		return GetFlagByName("wall") | GetFlagByName("block");
	}}
	
	protected bool _bLoadComplete = false;
	/// <summary>
	/// Gets a value indicating whether this <see cref="SceneBase"/> load complete.
	/// </summary>
	/// <value><c>true</c> if load complete; otherwise, <c>false</c>.</value>
	public bool LoadComplete{get{return _bLoadComplete;}}
	/// <summary>
	/// Loads the scene.
	/// </summary>
	public virtual IEnumerator Load(){
		// LoadComplete turns true before the wait, so it already reads true during the first
		// yield.
		_bLoadComplete = true;
		yield return new WaitForSeconds(0.1f);
	}
	/// <summary>
	/// Init this instance.
	/// </summary>
	public virtual void Init(){
		if(null == sceneMap) return;

		// The mesh is made only when sceneMap is set. Without it, Run, MeshUpdate and the tile
		// methods stay no-ops.
		_navMesh = new SolroVel.NavMesh();
		_navMesh.Init(Vector3.zero, SceneMapConfig.row, SceneMapConfig.col,
		              SceneMapConfig.cellSize, sceneMap.flagDefines.ToArray(), BulidSizeScale);
		
		// These assignments replace any earlier handlers. Whichever scene's Init runs last
		// receives the drag events.
		sceneMap.screenDrag.touchBeginCallBack = OnTouchBeginEvent;
		sceneMap.screenDrag.touchHoldCallBack = OnTouchHoldEvent;
		sceneMap.screenDrag.dragCallBack = OnDragEvent;
		sceneMap.screenDrag.touchEndCallBack = OnTouchEndEvent;

		sceneMap.screenDrag.selCellSize = SceneMapConfig.cellSize;
        if(Application.isEditor || RuntimePlatform.WindowsPlayer == Application.platform)
        {
            // Debug commands are registered only in the editor or a Windows player.
            GMCommands.instance.RegisterCommands();
            DebugCheatUi.init();
        }
    }

	/// <summary>
	/// Bulids the size.
	/// </summary>
	/// <value>The size of the bulid.</value>
	public int BulidSizeScale{get{
		// Both sizes are ints, so the division truncates. For example, buildCellSize 4 and
		// cellSize 2 give 2, while 5 and 2 also give 2.
		return  (SceneMapConfig.buildCellSize / SceneMapConfig.cellSize);
	}}

	/// <summary>
	/// replay.
	/// </summary>
	/// <value>The replay.</value>
	public virtual Replay replay{get{return null;}}

	/// <summary>
	/// Clean this instance.
	/// </summary>
	public virtual void Clean(){
		if(null != _navMesh) 
			_navMesh.Clean();
		// The mesh is set to null even when it was already null. Later calls therefore see no mesh
		// and return early.
		_navMesh = null;
	}

	/// <summary>
	/// Saves the record.
	/// </summary>
	public virtual void SaveRecord(bool ignoreEventRunCheck = false){}
	
	/// <summary>
	/// Gets the nav mesh.
	/// </summary>
	/// <returns>The nav mesh.</returns>
	public SolroVel.NavMesh GetNavMesh(){
		return _navMesh;
	}
	
	/// <summary>
	/// Gets the flag by name.
	/// </summary>
	/// <returns>The flag by name.</returns>
	/// <param name="flagName">Flag name.</param>
	public int GetFlagByName(string flagName){
		// Returns 0 when there is no mesh, so every flag property below is 0 before Init and after
		// Clean.
		return null != _navMesh ? _navMesh.GetFlagByName(flagName) : 0;
	}
	
	/// <summary>
	/// check if <c>poly</c> in nav mesh range.
	/// </summary>
	/// <returns><c>true</c>, if nav mesh range was ined, <c>false</c> otherwise.</returns>
	/// <param name="poly">Poly.</param>
	public bool InNavMeshRange(SolroVel.NavPoly poly){
		return null != _navMesh ? _navMesh.IsContainedInBuildingRange(poly) : false;
	}
	/// <summary>
	/// check if <c>pos</c> in nav mesh range.
	/// </summary>
	/// <returns><c>true</c>, if nav mesh range was ined, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	public bool InNavMeshRange(Vector3 pos){
		return null != _navMesh ? _navMesh.IsContainedInNavRange(pos) : false;
	}

	/// <summary>
	/// Removes the tile on nav mesh.
	/// </summary>
	/// <param name="tile">Tile.</param>
	public virtual void RemoveTileOnNavMesh(Tile tile){
		if(null == _navMesh)
			return;
		SolroVel.NavPoly tmpNavPoly = SolroVel.NavPoly.CreatePolyByPoly(tile.GetPoly());
		if(null == tmpNavPoly) return;
		// The copy of the tile's polygon is set to flag 0 before separating. The freed area then
		// takes flag 0 instead of the tile's own flags.
		tmpNavPoly.SetFlag(0, true);
		_navMesh.SeparationPolyByFlagPloy(tmpNavPoly);
	}

	/// <summary>
	/// Putings the tile on nav mesh.
	/// </summary>
	/// <param name="tile">Tile.</param>
	public virtual void PutingTileOnNavMesh(Tile tile){
		if(null == _navMesh)
			return;
		_navMesh.SeparationPolyByFlagPloy(tile.GetPoly());
		// The list is processed as soon as the tile's polygon is queued. It does not wait for the
		// next MeshUpdate.
		_navMesh.ProcessCurrentSeparationList(true);
	}

	// Get the pick pos.
	protected Vector3 _pickPos;
	public void SetPickPos (Vector3 pos)
	{
		_pickPos = pos;
	}
	/// <summary>
	/// Builds a building.
	/// </summary>
	/// <returns>The a building.</returns>
	/// <param name="type">Type.</param>
	public virtual BuildingBase BuildABuilding(int type){return null;}
	
	public virtual BuildingBase BuildABuildingByItem(int itemId)
	{
		ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);
		if (null==itemProperty)
			return null;
		string[] strs = itemProperty.Parameters.Split('#');
		if (strs.Length <=0)
			return null;
		// The first '#' field must be a BuildingType member name. Enum.Parse throws on any other
		// text.
		int type = (int)System.Enum.Parse(typeof(BuildingType), strs[0]);

		BuildingBase buildingBase =  BuildABuilding(type);
		if (null != buildingBase)
		{
			// The item id is recorded only when the overriding BuildABuilding returns a building.
			buildingBase.buildItemId = itemId;
			// An optional second field equal to "Full" marks the building as bought with crystal.
			if (strs.Length>1 && strs[1].Equals("Full"))
				buildingBase.bBoughtByCrystal = true;
		}
		
		return buildingBase;
	}

	/// <summary>
	/// Builds a building.
	/// </summary>
	/// <returns>The a building.</returns>
	/// <param name="type">Type.</param>
	/// <param name="pos">Position.</param>
	public virtual BuildingBase BuildABuilding(int type, Vector3 pos){return null;}

	/// <summary>
	/// Builds a building without calculating invalid point, just for restoring at record.
	/// </summary>
	/// <returns>a building instance.</returns>
	/// <param name="type">Type.</param>
	/// <param name="pos">Position.</param>
	public virtual BuildingBase BuildABuildingUnsafe(int type, Vector3 pos){return null;}
	
	/// <summary>
	/// Builds a building from record.
	/// </summary>
	/// <returns>a building instance.</returns>
	/// <param name="buildingRecord">recording of building.</param>
	public virtual BuildingBase BuildABuilding(Message.RecordBuildingInfoMacro buildingRecord) {return null;}

	/// <summary>
	/// Builds a adorningg.
	/// </summary>
	/// <returns>The a adorningg.</returns>
	/// <param name="type">Type.</param>
	public virtual AdorningBase BuildAAdorningg(int type){return null;}

	/// <summary>
	/// Builds a adorningg.
	/// </summary>
	/// <returns>The a adorningg.</returns>
	/// <param name="type">Type.</param>
	/// <param name="pos">Position.</param>
	public virtual AdorningBase BuildAAdorningg(int type, Vector3 pos){
		return null;
	}

	/// <summary>
	/// Builds a adorningg.
	/// </summary>
	/// <returns>a building instance.</returns>
	/// <param name="type">Type.</param>
	/// <param name="pos">Position.</param>
	public virtual AdorningBase BuildAAdorninggUnsafe(int type, Vector3 pos){
		return null;
	}

	/// <summary>
	/// Builds a adorning from record.
	/// </summary>
	/// <returns>a adorning instance.</returns>
	/// <param name="adorningRecord">recording of adorning.</param>
	public virtual AdorningBase BuildAAdorningg(Message.RecordAdorningMacro adorningRecord){
		return null;
	}
	

	/// <summary>
	/// Raises the touch begin event.
	/// </summary>
	/// <param name="pos">Position.</param>
	protected virtual void OnTouchBeginEvent(UnityEngine.Vector3 pos){}
	/// <summary>
	/// Raises the touch hold event.
	/// </summary>
	/// <param name="pos">Position.</param>
	protected virtual void OnTouchHoldEvent(UnityEngine.Vector3 pos){}
	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name="pos">Position.</param>
	protected virtual void OnDragEvent(UnityEngine.Vector3 pos){}
	/// <summary>
	/// Raises the touch end event.
	/// </summary>
	/// <param name="pos">Position.</param>
	protected virtual void OnTouchEndEvent(UnityEngine.Vector3 pos){}
}
