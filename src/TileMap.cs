/*
 * Holds the tiles that add themselves on construction and answers spatial queries over their
 * NavPolys: point picks, flag-filtered overlap and containment filtered by whether an owner is
 * destroyed. It also merges tile polys into one indexed triangle list. A separate protect-range
 * overlay combines a plane mesh taken from the nav mesh corners with a texture mask painted from
 * tile polys; Update fades that overlay out. InitRangeMap has to run before ShowHideProtectTiles,
 * and again after ClearTiles, because ClearTiles destroys the plane, mesh and texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolroVel;

public class TileMap
{	
	private readonly List<Tile> _tileList = new List<Tile>();

	/// <summary>
	/// Filled by reference in GetPolysMaskColor and reused across calls.
	/// </summary>
	private Color[] _colorBuffer;
	/// <summary>
	/// 存放地块顶点
	/// </summary>
	private List<Vector3> _vertices = new List<Vector3>();
	/// <summary>
	/// 存放三角形顶点
	/// </summary>
	private List<int> _triangles = new List<int>();
	/// <summary>
	/// 存放UV
	/// </summary>
	private List<Vector2> _uv = new List<Vector2>();
	
	
	//For Range Protection
	private float _bakProtectAlpha = 0;
	/// <summary>
	/// Starting alphas saved by ShowHideProtectTiles; Update lerps from these to zero.
	/// </summary>
	private float _bakProtectSideAlpha = 0;
	private bool _isFadingProtectPlat = false;
	private float _fadingTimeProtectPlat = 0;
	private float _totalFadingTimeProtectPlat = 0;
	private Mesh _protectMesh = null;
	private GameObject _protectPlat = null;
	/// <summary>
	/// 显示保护区域时用的绿色半透明显示平面顶点数量
	/// </summary>
	private int _proTexSize = SceneMapConfig.row;
	
	private Texture2D _proTex;
	
	/// <summary>
	/// Scratch list rebuilt on each CreatProtectMesh call.
	/// </summary>
	private List<NavPoly> _polyList = new List<NavPoly>();
	
	public TileMap()
	{
		
	}

	public void InitRangeMap()
	{
		_protectPlat = new GameObject("ProtectPlat");
		_protectPlat.AddComponent("MeshFilter");
		_protectPlat.AddComponent("MeshRenderer");
		_protectPlat.renderer.sharedMaterial = Resources.Load("Plat/tkData/Collection/ProtectPlat") as Material;
		_protectPlat.layer = LayerMask.NameToLayer("Game");
		// The overlay sits 50 units along the camera's forward axis and starts hidden.
		_protectPlat.transform.position = Camera.mainCamera.transform.forward * 50;
		_protectPlat.SetActiveRecursively(false);

		_proTex = new Texture2D(_proTexSize, _proTexSize, TextureFormat.RGBA32, false);
		// The texture is bound to the shared material, so colour and texture changes reach every
		// object using that material asset.
		_protectPlat.renderer.sharedMaterial.SetTexture("_MainTex", _proTex);
	}

	public void AddTile(Tile tile)
	{
		_tileList.Add(tile);
	}
	
	public void RemoveTile(Tile tile)
	{
		_tileList.Remove(tile);
		tile.DestroyMesh();
	}
	
	public void RemoveTileByOwner(ITileOwner owner)
	{
		// Only the first tile with this owner is removed and destroyed.
		Tile find = _tileList.Find(delegate(Tile tmp)
		{
			return tmp.Owner == owner;	
		});
		
		if (find != null)
		{
			_tileList.Remove(find);
			find.DestroyMesh();
		}
	}
	
	/// <summary>
	/// Returns the earliest-added tile whose poly contains the point, or null; where tiles overlap,
	/// insertion order decides.
	/// </summary>
	public Tile SelTile(Vector3 pos)
	{
		foreach (Tile tile in _tileList)
		{
			if (tile.IsInRange(pos))
			{
				return tile;	
			}
		}
		
		return null;
	}
	
	public void GetPolyList(List<NavPoly> polyList, bool bClear = true)
	{
		// Passing false appends, letting a caller gather polys from several maps into one list.
		if (bClear)
		{
			polyList.Clear();	
		}
		
		foreach (Tile tile in _tileList)
		{
			if (tile.GetPoly() == null)
			{
				continue;	
			}
			
			polyList.Add(tile.GetPoly());
		}
	}
	
	public List<Tile> tileList
	{
		get{ return _tileList; }	
	}
	
	/// <summary>
	/// 检测与除了自己以外的所有建筑有没有重叠
	/// </summary>
	/// <returns><c>true</c> if is intersect owner; otherwise, <c>false</c>.</returns>
	/// <param name='other'>检查的瓦片 不和自己检查相交 如果有的检查点在瓦片区域内会出范围相交</param>
	public bool IsIntersectOther(Tile other, int flag = -1)
	{
		foreach (Tile tile in _tileList)
		{
			if (tile == other)
			{
				continue;
			}

			// A flag of -1 tests every other tile; any other value tests only tiles carrying that
			// flag.
			if (flag == -1 || tile.IsFlag(flag))
			{
				if (tile.IsIntersectOther(other))
				{
					return true;	
				}
			}
		}
		return false;
	}
	
	public bool IsContained(Vector3 pos, bool bExceptDestroy = false)
	{
		foreach (Tile tile in _tileList)
		{
			if (bExceptDestroy && tile.Owner.IsDestroyed()) 
			{
				continue;
			}
			if (tile.IsInRange(pos))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsContainedInDestroyed(Vector3 pos)
	{
		foreach (Tile tile in _tileList)
		{
			if (!tile.Owner.IsDestroyed()) 
			{
				continue;
			}
			if (tile.IsInRange(pos))
			{
				return true;
			}
		}
		return false;
	}
	
	public void ClearTiles()
	{
		foreach (Tile tile in _tileList)
		{
			tile.DestroyMesh();	
		}
		
		_tileList.Clear();
		_isFadingProtectPlat = false;
		if (_protectPlat != null)
		{
			_protectPlat.SetActiveRecursively(false);
		}
		
		_vertices.Clear();
		_triangles.Clear();
		_uv.Clear();
		_polyList.Clear();
		
		if (_protectPlat != null)
		{
			UnityEngine.Object.Destroy(_protectPlat);
			_protectPlat = null;
		}

		if (_protectMesh != null)
		{
			UnityEngine.Object.Destroy(_protectMesh);
			_protectMesh = null;
		}

		if (_proTex != null)
		{
			UnityEngine.Object.Destroy(_proTex);
			_proTex = null;
		}
		
		return;
	}
	
	public void Update()
	{
		foreach (Tile tile in _tileList)
		{
			tile.Update();
		}
		
		// Progress is elapsed over total time: with total 1.5 and 0.5 left it is about 0.67, so an
		// alpha of 0.114 becomes about 0.038.
		if (_isFadingProtectPlat)
		{
			if (_fadingTimeProtectPlat < 0)
			{
				// The plane is hidden once the remaining time goes below zero.
				_isFadingProtectPlat = false;
				_protectPlat.SetActiveRecursively(false);
			}
			else
			{
				Color color = _protectPlat.renderer.sharedMaterial.GetColor("_Color");
				
				color.a = Mathf.Lerp(_bakProtectAlpha, 0, (_totalFadingTimeProtectPlat - _fadingTimeProtectPlat) / _totalFadingTimeProtectPlat);
				
				_protectPlat.renderer.sharedMaterial.SetColor("_Color", color);
				
				color = _protectPlat.renderer.sharedMaterial.GetColor("_SideColor");
				
				color.a = Mathf.Lerp(_bakProtectSideAlpha, 0, (_totalFadingTimeProtectPlat - _fadingTimeProtectPlat) / _totalFadingTimeProtectPlat);
				
				_protectPlat.renderer.sharedMaterial.SetColor("_SideColor", color);
				
				_fadingTimeProtectPlat -= Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Gets the meged poly vertices.
	/// 将所有的地块顶点添加到我们定义的顶点数组中
	/// </summary>
	/// <returns>The meged poly vertices.</returns>
	/// <param name='vertices'>
	/// Vertices.存放顶点位置
	/// </param>
	/// <param name='triangles'>
	/// Triangles.存放三角形
	/// </param>
	public void GetMegedPolyVertices(List<Vector3> vertices, List<int> triangles)
	{
		//清除传入参数
		vertices.Clear();
		triangles.Clear();
		if (_tileList.Count == 0)
		{
			return;
		}
		
		List<NavPoly> polyList = new List<NavPoly>();
		for (int i = 0; i < _tileList.Count; i++)
		{
			if (_tileList[i].GetPoly() == null)
			{
				continue;
			}
			NavPoly poly = _tileList[i].GetPoly();
			//将所有的地块添加到多边形列表
			polyList.Add(poly);
		}
		//所有地块相交的顶点信息;4个点一组,保存进顶点集合
		List<Vector3> points = new List<Vector3>();
		// Points come back in groups of four, each group one quad.
		Level.Instance.gameScene.GetNavMesh().MegedPolysFast(polyList, points);
		
		for (int i = 0; i < points.Count; i += 4)
		{
			Vector3 p1 = points[i];
			Vector3 p2 = points[i + 1];
			Vector3 p3 = points[i + 2];
			Vector3 p4 = points[i + 3];

			// Exact Vector3 equality joins shared corners, so two quads sharing an edge yield 6
			// vertices, not 8.
			int index1 = vertices.FindIndex(delegate(Vector3 tmp)
			{
				return p1.Equals(tmp);	
			});
			
			//在顶点信息中查找p1是否存在;
			if (index1 < 0)
			{
				vertices.Add(p1);
				index1 = vertices.Count - 1;
			}
			
			int index2 = vertices.FindIndex(delegate(Vector3 tmp)
			{
				return p2.Equals(tmp);	
			});
			
			if (index2 < 0)
			{
				vertices.Add(p2);
				index2 = vertices.Count - 1;
			}
			
			int index3 = vertices.FindIndex(delegate(Vector3 tmp)
			{
				return p3.Equals(tmp);	
			});
			
			if (index3 < 0)
			{
				vertices.Add(p3);
				index3 = vertices.Count - 1;
			}
			
			int index4 = vertices.FindIndex(delegate(Vector3 tmp)
			{
				return p4.Equals(tmp);	
			});
			
			if (index4 < 0)
			{
				vertices.Add(p4);
				index4 = vertices.Count - 1;
			}
			
			//给传入的triangles变量添加三角形的数据
			triangles.Add(index1);
			triangles.Add(index2);
			triangles.Add(index3);
			
			triangles.Add(index1);
			triangles.Add(index3);
			triangles.Add(index4);
		}
	}
	
	public void ShowHideTiles (bool show)
	{
		foreach (Tile tile in _tileList)
		{
			tile.ShowHideTile (show);
		}
	}

	public void ShowHideProtectTiles(bool show, Color color, Color sideColor, float timer = 0, bool bExceptDestroyed = true)
	{
		// The mask is rebuilt on every call, including calls that hide the overlay.
		CreatProtectMesh(bExceptDestroyed);//创建网格
		if (!show)
		{
			_protectPlat.SetActiveRecursively(false);
		}
		else
		{
			_protectPlat.SetActiveRecursively(true);

			_bakProtectAlpha = color.a;
			_bakProtectSideAlpha = sideColor.a;
			
			_protectPlat.renderer.sharedMaterial.SetColor("_Color", color);
			_protectPlat.renderer.sharedMaterial.SetColor("_SideColor", sideColor);
			
			// A timer of zero starts no fade, but it also leaves any fade already running in
			// place.
			if (timer > 0)
			{
				_isFadingProtectPlat = true;
				_fadingTimeProtectPlat = timer;
				_totalFadingTimeProtectPlat = timer;
			}
		}
	}
	
	/// <summary>
	/// 创建保护区域的材质
	/// </summary>
	/// <param name="bExceptDestroyed"></param>
	private void CreatProtectMesh(bool bExceptDestroyed)
	{
		//检测保护区域网格
		if (_protectMesh == null)
		{
			// The mesh is built once from the nav mesh corner vertices and then cached; the mask
			// below is repainted on every call.
			_protectMesh = new Mesh();
			//获取场景对应的navmesh地图多边形顶点信息
			Level.Instance.gameScene.GetNavMesh().GetCornerVertices(_vertices, _triangles, _uv);
			
			_protectMesh.vertices = _vertices.ToArray();
			_protectMesh.triangles = _triangles.ToArray();
			_protectMesh.uv = _uv.ToArray();
			
			_protectPlat.GetComponent<MeshFilter>().sharedMesh = _protectMesh;
		}
		
		_polyList.Clear();
		for (int i = 0; i < _tileList.Count; i++)
		{
			if (_tileList[i].GetPoly() == null)
			{
				continue;
			}
			
			// Tiles whose owner is destroyed can be left out, so the mask covers only live owners.
			if (bExceptDestroyed && _tileList[i].Owner.IsDestroyed())
			{
				continue;
			}
			
			NavPoly poly = _tileList[i].GetPoly();

			_polyList.Add(poly);
		}
		
		Level.Instance.gameScene.GetNavMesh().GetPolysMaskColor(_polyList, _proTexSize, _proTexSize, ref _colorBuffer);
		_proTex.SetPixels(0, 0, _proTexSize, _proTexSize, _colorBuffer);
		// Apply uploads the new pixels so the material shows them.
		_proTex.Apply();
	}
	
	
}
