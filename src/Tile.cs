/*
 * Keeps one placeable footprint on the cell grid in step with its visuals: a NavPoly does hit
 * tests, overlap checks and flag tests, and a GameObject root holds a floor sprite positioned from
 * that poly's center. The constructor registers the tile in its TileMap, builds the poly from a
 * start position, row/col and cell size, then creates the mesh. Grid and arrow objects are static,
 * so a single set serves every tile and is reparented under whichever tile is displaying it. A
 * drag runs OnSelect, then OnMove repeatedly, which moves the poly, lifts the root and recolours
 * the grid on overlap. OnRelease or OnPullDown then drop the root back to the poly center.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolroVel;

public class Tile
{
	public readonly TileType tileType;
	
	protected readonly TileMap _tileMap;
	protected readonly ITileOwner _tileOwner;
	/// <summary>
	/// Its Center is the authoritative position: root, plat, grid and arrow positions are all
	/// derived from it.
	/// </summary>
	protected readonly NavPoly _navPoly;
	
	private bool _bSel = false; //是否选中
	protected GameObject _root;

	protected GameObject _plat = null; //地板
	/// <summary>
	/// Shared by all tiles; created by the first Building or Adorning tile whose plat loads, then
	/// moved between tiles by ResetGrid.
	/// </summary>
	protected static GameObject _grid = null; //网格
	/// <summary>
	/// Parent of _arrow1.._arrow3, so placing it carries the three copies; only the first tile
	/// built when arrows are allowed creates them.
	/// </summary>
	protected static GameObject _arrow = null; //箭头
	protected static GameObject _arrow1 = null; //箭头
	protected static GameObject _arrow2 = null; //箭头
	protected static GameObject _arrow3 = null; //箭头

	public readonly string name;
	public readonly int row;
	public readonly int col;
	/// <summary>
	/// ShowHideTile compares against this and does nothing when the requested state already
	/// matches.
	/// </summary>
	public bool isShow = true;
	/// <summary>
	/// Gates arrow display in OnSelect and in the hide branch of ShowGrid.
	/// </summary>
	public bool showArrow = true;
	
	/// <summary>
	/// Set true only for Building or Adorning tiles whose plat resource loaded; the grid code
	/// relies on that, so _plat is non-null whenever this is true.
	/// </summary>
	protected bool _hasGrid = false; //是否提供网格
	protected bool _hasArrow = false; //是否提供方向箭头

	private readonly string _tileResourceName;
	private Renderer _platRender;
	
	/// <summary>
	/// Children's roots are parented under this root, so their visuals follow; Trans moves their
	/// polys by the same delta.
	/// </summary>
	private readonly List<Tile> _childList = new List<Tile>();

    /// <summary>
    /// Order matters: the tile joins the map first, the poly must be initialised before CreateMesh
    /// reads its Center, and _tileResourceName must be set before CreateMesh uses it.
    /// </summary>
    public Tile(string name, TileMap map, ITileOwner tileOwner, TileType tileType, 
		Vector3 pos, int row, int col, string flagName, string tileResourceName)
	{
		this.row = row;
		this.col = col;
		this.name = name;

		_tileMap = map;
		_tileOwner = tileOwner;
		this.tileType = tileType;

		if (_tileMap != null)
		{
			_tileMap.AddTile(this);
		}

		_navPoly = NavPoly.CreateNavPoly();

		float cellSize = SceneMapConfig.cellSize;

		_navPoly.InitWithStartPos(pos, row, col, cellSize);

		
		int flag = Level.Instance.gameScene.GetFlagByName(flagName);
		_navPoly.SetFlag(flag, false);

		_tileResourceName = tileResourceName;

		CreateMesh();
	}

	private void CreateMesh()
	{
		// Types other than Building, Sundry and Adorning end up with this empty root only.
		_root = new GameObject(name);
		_hasGrid = false;
		_hasArrow = false;
		if (tileType == TileType.Building || 
				tileType == TileType.Sundry || 
				tileType == TileType.Adorning)
		{
			float CellSize = SceneMapConfig.cellSize;
			// grassPlat and sundryPlat get a suffix of row divided by buildCellSize, e.g. row 6
			// with buildCellSize 3 loads grassPlat2; other names load as given.
			if( _tileResourceName.CompareTo("grassPlat") != 0 &&
					_tileResourceName.CompareTo("sundryPlat") != 0 )
					_plat = Resources.Load(TileResourcePath + _tileResourceName) as GameObject;
			else 
					_plat = Resources.Load(TileResourcePath + _tileResourceName + (row/SceneMapConfig.buildCellSize).ToString() ) as GameObject;

			if (_plat != null)
			{
				_plat = UnityEngine.Object.Instantiate(_plat) as GameObject;
				_plat.transform.parent = _root.transform;
				_plat.transform.rotation = Camera.mainCamera.transform.rotation;
				Vector3 pos = _root.transform.position;
				_sprite = _plat.GetComponent("tk2dSprite") as tk2dSprite;
				_platRender = _plat.GetComponentInChildren<Renderer>();

				// sundryPlat also takes this branch and is scaled by row and col; only grassPlat
				// uses the fixed 7.5 times buildCellSize.
				if( _tileResourceName.CompareTo("grassPlat") != 0 )
				{
					_sprite.scale = new Vector3(SceneMapConfig.buildCellSize*row, SceneMapConfig.buildCellSize*col);	
				} else {
					float buildSize = SceneMapConfig.buildCellSize;
					_sprite.scale = new Vector3(buildSize * 7.5f, buildSize * 7.5f);	
				}
				_sprite.color = ConfigManager.Instance.NowSceneColor;
				_sprite.RefreshGeometry();
				
				if (tileType == TileType.Building ||
						tileType == TileType.Adorning)
				{
					_hasGrid = true;
					_hasArrow = true;
					// Only created once; later tiles reuse it, and it starts hidden under the
					// creating tile's root.
					if (_grid == null)
					{
						_grid = Resources.Load(TileResourcePath + "Grid") as GameObject;
						_grid = UnityEngine.Object.Instantiate(_grid) as GameObject;
						_grid.transform.parent = _root.transform;	
						_grid.SetActive(false);
					}
					
					// Each copy gets a different rotation about the up axis, so the four arrows
					// can sit on the four sides placed by ResetArrow.
					if(_arrow == null && !EventState.Instance.GetIsNotShowArrow)
					{
						_arrow = Resources.Load(TileResourcePath + "arrowPlat") as GameObject;
						_arrow = UnityEngine.Object.Instantiate(_arrow) as GameObject;
						_arrow.transform.parent = _root.transform;
						_arrow1 = UnityEngine.Object.Instantiate(_arrow) as GameObject;
						_arrow2 = UnityEngine.Object.Instantiate(_arrow) as GameObject;
						_arrow3 = UnityEngine.Object.Instantiate(_arrow) as GameObject;
						
						_arrow1.transform.parent = _arrow.transform;
						_arrow2.transform.parent = _arrow.transform;
						_arrow3.transform.parent = _arrow.transform;
						
						_arrow1.transform.RotateAround(Vector3.up, Mathf.PI);
						_arrow2.transform.RotateAround(Vector3.up, Mathf.PI/2);
						_arrow3.transform.RotateAround(Vector3.up, Mathf.PI * 1.5f);
						
						_arrow.SetActive(false);
					}
				}
			}
		}

		// The plat is set in world space 100 units further along the camera's forward axis from
		// the center.
		_root.transform.position = _navPoly.Center;
		if (_plat != null)
		{
			_plat.transform.position = _navPoly.Center + Camera.mainCamera.transform.forward * 100f;
		}
	}
	
	
	

	/// <summary>
	/// Reparents the shared grid here; x scale follows c and y follows r, each times 5 times
	/// cellSize, and localPosition is the offset from this poly's center to the given center.
	/// </summary>
	private void ResetGrid(float r, float c, Vector3 center)
	{
		if (!_hasGrid)
		{
			return;
		}
		_grid.transform.parent = _root.transform;
		_grid.transform.localScale = new Vector3(SceneMapConfig.cellSize * c * 5f, SceneMapConfig.cellSize * r * 5f);
		_grid.transform.localPosition = center - _navPoly.Center + Camera.mainCamera.transform.forward * 100f;
	}

	/// <summary>
	/// Integer division sizes the spread: with c 6, cols is 3+4=7, so _arrow sits 7 left of center,
	/// _arrow1 7 right, and _arrow2/_arrow3 at center x shifted by rows in z.
	/// </summary>
	private void ResetArrow(int r, int c, Vector3 center)
	{
		if (!_hasArrow || EventState.Instance.GetIsNotShowArrow)
		{
			return;
		}
		
		_arrow.transform.parent = _root.transform;

		//箭头动态大小
		int rows = r / 2 + 4; 
		int cols = c / 2 + 4;
		_arrow.transform.localPosition = center - _navPoly.Center + Camera.mainCamera.transform.forward * 30f;
		_arrow.transform.position = new Vector3(_arrow.transform.position.x - cols, _arrow.transform.position.y,_arrow.transform.position.z );
		// _arrow1.._arrow3 are placed from _arrow's new world position, so _arrow must be placed
		// first.
		_arrow1.transform.position = new Vector3(_arrow.transform.position.x + 2*cols, _arrow.transform.position.y,_arrow.transform.position.z );
		_arrow2.transform.position = new Vector3(_arrow.transform.position.x + cols, _arrow.transform.position.y,_arrow.transform.position.z + rows);
		_arrow3.transform.position = new Vector3(_arrow.transform.position.x + cols, _arrow.transform.position.y,_arrow.transform.position.z - rows );
	}

	public ITileOwner Owner
	{
		get
		{
			return _tileOwner;
		}
	}

	public Transform Root
	{
		get
		{
			return _root.transform;
		}
	}

	/// <summary>
	/// Offsets the root along the camera's up axis by cellSize times row; BottomPositoin is the
	/// mirror offset.
	/// </summary>
	public Vector3 TopPositoin
	{
		get
		{
			return _root.transform.position + Camera.mainCamera.transform.up * (float)SceneMapConfig.cellSize * row;	
		}
	}
	public Vector3 BottomPositoin
	{
		get
		{
			return _root.transform.position - Camera.mainCamera.transform.up * (float)SceneMapConfig.cellSize * row;	
		}
	}
	
	private void Attached(Transform node)
	{
		_root.transform.parent = node;
	}
	
	/// <summary>
	/// Duplicates are ignored; attaching parents the child's root under this root.
	/// </summary>
	public void AddChild(Tile tile)
	{
		if (_childList.Contains(tile))
		{
			return;	
		}
		
		tile.Attached(Root);
		
		_childList.Add(tile);
	}

	/// <summary>
	/// The shared grid and arrow are detached before the root is destroyed, since destroying the
	/// root would also destroy children other tiles reuse.
	/// </summary>
	public void DestroyMesh()
	{
		if (_hasGrid && _grid != null
			&& _root != null && _grid.transform.parent == _root.transform)
		{
			_grid.transform.parent = null;//把网格组件从父节点移到parentNull 并隐藏
			// This hide call can reparent the shared arrow under this root through ResetArrow, so
			// the arrow check below must come after it.
			ShowGrid(false, row, col, _navPoly.Center, false);
		}
		
		if (_hasArrow && _arrow != null
			&& _root != null && _arrow != null
			&& _arrow.transform.parent == _root.transform)
		{
			_arrow.transform.parent = null;//把箭头组件从父节点移到parentNull 并隐藏
			_arrow.SetActive(false);
		}
		
		GameObject.Destroy(_root);//删除整个建筑地块_root
		// With _root null, Trans and TransNotCheck return without doing anything.
		_root = null;
	}
	
	public NavPoly GetPoly()
	{
		return _navPoly;
	}

	public bool IsInRange(Vector3 pos)
	{
		return _navPoly.IsInPoly(pos);
	}

	public bool IsIntersectOther(Tile other)
	{
		return _navPoly.IsIntersectPoly(other._navPoly);
	}
	
	public bool IsFlag(int flag)
	{
		return _navPoly.IsFlag(flag);
	}
	
	
	public void ShowGrid(bool bShow, int r, int c, Vector3 center, bool showGrass = true)
	{
		if (bShow)
		{
			if (_plat != null)
			{
				_plat.SetActive(false);
			}
					
			// Texture tiling is col and row over this scale: c 6, r 4 and scale 2 repeat the
			// texture 3 by 2 times.
			int buristSizeScale = Level.Instance.gameScene.BulidSizeScale;
			if (_hasGrid)
			{
				ResetGrid(r, c, center);
						
				_grid.SetActive(true);
				_grid.gameObject.renderer.material.SetColor("_Color", new Color(0, 1, 0, 0));
				_grid.gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2((float)c/(float)buristSizeScale, (float)r/(float)buristSizeScale));
				// ResetGrid already pushed the grid 100 forward; this adds another 100.
				_grid.transform.localPosition += Camera.mainCamera.transform.forward * 100f;
			}
						
			if( _hasArrow)
			{
				// The arrow is only repositioned here, not activated.
				ResetArrow(r, c, center);
			}
		}
		else
		{
			if (_plat != null && showGrass)
			{
				_plat.SetActive(true);
			}
		
			if (showArrow && _hasArrow && !EventState.Instance.GetIsNotShowArrow)
			{
				ResetArrow(r, c, center);
				_arrow.SetActive(true);
			}	
			
			if(_hasGrid)
			{
				_grid.SetActive(false);
			}
		}
	}
	
	public void OnSelect()
	{
		if (_hasArrow && showArrow && !EventState.Instance.GetIsNotShowArrow)
		{
			ResetArrow(row, col, _navPoly.Center);
			_arrow.SetActive(true);
		}
		_bSel = true;
		// A fresh selection starts unmoved, so the first OnMove shows the grid.
		_bMoved = false;
	}
	public Vector3 Position
	{
		get
		{
			return _navPoly.Center;
		}
		set
		{
			Trans(value - _navPoly.Center, false);
		}
	}
	
	private bool _bMoved = false;
	
	public bool IsMoved
	{
		get
		{
			return _bMoved;
		}
	}
	
	public void SetMoved()
	{
		_bMoved = true;
	}
	
	public void OnPullDown(bool grassShow = true, bool protectRangeShow = true)
	{
		_bSel = false;
		if (_plat != null && grassShow)
		{
			// These four trap names keep their plat hidden after the drop.
			if (!name.Equals("Building_Trap") && !name.Equals("Building_HeavyTrap")
				&& !name.Equals("Building_FrostTrap") && !name.Equals("Building_FogTrap"))
			{
				_plat.SetActive(true);
			}
		}
		if (_hasGrid)
		{
			_grid.SetActive(false);
		}
		if (_hasArrow && _arrow != null)
		{
			_arrow.SetActive(false);
		}

		// Setting Position to the current center is a zero move: it drops the lifted root back and
		// reruns CheckIntersect.
		Position = _navPoly.Center;

        if (_bMoved && protectRangeShow)
        {
            Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(1, 1, 1, 0.114f), new Color(1, 1, 1, 0.288f), 1.5f);
				// _bMoved is cleared only when protectRangeShow is true, unlike OnRelease, which
				// clears it on any move.
				_bMoved = false;
        }
	}
	
	public void OnRelease(bool showGrass = true, bool protectRangeShow = true)
	{
		_bSel = false;
		Position = _navPoly.Center;

        if (_bMoved)
        {
            if (protectRangeShow)
            {
                Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(1, 1, 1, 0.114f), new Color(1, 1, 1, 0.288f), 1.5f);
            }
            _bMoved = false;
        }
        ShowGrid(false, row, col, _navPoly.Center, showGrass);
	}

	/// <summary>
	/// Only the first move in a drag shows the grid; later moves only translate.
	/// </summary>
	public void OnMove(Vector3 trans)
	{
		if (!_bMoved)
		{
			ShowGrid(true, row, col, _navPoly.Center);
		}
		_bMoved = true;
		Trans(trans, true);
	}
	
	/// <summary>
	/// The poly moves first, then the root is placed from its new center, lifted 500 units toward
	/// the camera while dragging; the plat is set in world space, so it stays at ground depth.
	/// </summary>
	protected virtual void Trans(Vector3 trans, bool bMove)
	{
		if (_root == null)
		{
			return;
		}
		
		TransPoly(trans);

		Vector3 pos = _navPoly.Center;
		if (bMove)
		{
			pos += -Camera.mainCamera.transform.forward * 500f;
		}
		_root.transform.position = pos;
		if (_plat != null)
		{
			_plat.transform.position = _navPoly.Center + Camera.mainCamera.transform.forward * 100f;
		}
		// Runs after the poly has moved, so the overlap test uses the new footprint.
		CheckIntersect();
		
		foreach (Tile tile in _childList)
		{
			tile.TransPoly(trans);	
		}
	}

    /// <summary>
    /// Same as Trans but skips CheckIntersect, so the grid colour and cached overlap state are not
    /// updated.
    /// </summary>
    public void TransNotCheck(Vector3 trans, bool bSel = false)
    {
        if (_root == null)
        {
            return;
        }

        TransPoly(trans);

        Vector3 pos = _navPoly.Center;
        if (bSel)
        {
            pos += -Camera.mainCamera.transform.forward * 500f;
        }
        _root.transform.position = pos;
        if (_plat != null)
        {
            _plat.transform.position = _navPoly.Center + Camera.mainCamera.transform.forward * 100f;
        }

        foreach (Tile tile in _childList)
        {
            tile.TransPoly(trans);
        }
    }

	/// <summary>
	/// New center is the current center plus the delta.
	/// </summary>
	protected void TransPoly(Vector3 trans)
	{
		Vector3 newPos = trans;
		newPos += _navPoly.Center;
		_navPoly.UpdatePos(newPos);
	}

	protected virtual string TileResourcePath
	{
		get
		{
		   return "Plat/tkData/Sprite/";
		}
	}

	public virtual bool CanPutDown()
	{
		// Blocked when the poly overlaps another tile carrying this poly's flag or lies outside
		// the nav mesh range; the result is cached for later calls.
		_bIntersectOtherBuilding = _tileMap.IsIntersectOther(this, _navPoly.Flag) || !Level.Instance.gameScene.InNavMeshRange(_navPoly);
		
		return !_bIntersectOtherBuilding;
	}

	public TileMap tileMap
	{
		get
		{
			return _tileMap;
		}
	}

	private bool _bIntersectOtherBuilding = false;

	public virtual bool CheckIntersect()
	{
		_bIntersectOtherBuilding = _tileMap.IsIntersectOther(this, _navPoly.Flag) || !Level.Instance.gameScene.InNavMeshRange(_navPoly);
		if (_hasGrid)
		{
			if (_bIntersectOtherBuilding)
			{
				// A tile not yet dragged shows the grid first; ShowGrid sets it green, and the red
				// set next overrides that.
				if(!_bMoved)
				{
					ShowGrid(true, row, col, _navPoly.Center);
				}
				_grid.gameObject.renderer.material.SetColor("_Color", new Color(1, 0, 0, 0));
			}
			else
			{
				_grid.gameObject.renderer.material.SetColor("_Color", new Color(0, 1, 0, 0));
			}
		}
		return _bIntersectOtherBuilding;
	}

	public void SetGridIntersect(bool bIntersect)
	{
		if (bIntersect)
		{
			_grid.gameObject.renderer.material.SetColor("_Color", new Color(1, 0, 0, 0));
		}
		else
		{
			_grid.gameObject.renderer.material.SetColor("_Color", new Color(0, 1, 0, 0));
		}
	}

	public void ShowHideTile(bool show)
	{
		// For grid-bearing tiles, showing first reparents the shared grid here; the plat is
		// toggled either way.
		if (show != isShow)
		{
			isShow = show;
			if (_hasGrid)
			{
				if (isShow)
				{
					ResetGrid(row, col, _navPoly.Center);
				}

				_plat.SetActive(show);
			}
		}
	}
	
	private tk2dSprite _sprite;
	
	private float _protectShowTimer;
	
	private float _alphaShowTime;
	
	private bool _changeColor = false;
	
	public void Update()
	{
	}

	public GameObject GetPlat
	{
		get
		{
			return _plat;
		}
	}
}
