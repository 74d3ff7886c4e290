/*
 * Keeps the list of adornings placed on the map and tracks at most one pending placement.
 * CreateAdorning cancels any unfinished pending placement and checks the per-type Limit from the
 * AdorningDefines table. It then creates and inits a new AdorningBase, adds it to the list and
 * opens the build menu. LoadAdorning rebuilds saved adornings as already built. Per-type counts
 * come from scanning the list, so a pending placement counts toward the limit. Update and
 * UpdateAnim forward each call to every item in the list.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

public class AdorningManager
{
	/// <summary>
	/// Set to the placement most recently started by CreateAdorning. It sits in _adorningList
	/// before it is built, and it is cancelled when a new placement starts or when
	/// ClearNoBuildAdorning runs while IsCreated is false.
	/// </summary>
	private AdorningBase _curWaitBuild;
	private readonly List<AdorningBase> _adorningList = new List<AdorningBase>();

	public AdorningBase CreateAdorning(int type, Role role, Vector3 pos, TileMap tileMap)
	{
        if ((this._curWaitBuild != null) && !this._curWaitBuild.IsCreated())
        {
            this.CancelAdorning(this._curWaitBuild);
        }
        role.ClearNoBuildBuilding();
        this._curWaitBuild = null;
        int adorningNumber = this.GetAdorningNumber(type);
        // Example: with Limit 2 and two of this type already in the list, the method returns null
        // and no placement starts. The old pending placement was cancelled and removed just above,
        // so it no longer counts.
        if (adorningNumber >= this.GetAdorningDefines(type).Limit)
        {
            return null;
        }
        this._curWaitBuild = new AdorningBase(role, tileMap, pos, type, this.GetAdorningDefines(type).BuildingSize, this.GetAdorningDefines(type).BlockSize);
        this._curWaitBuild.Init();
        this._adorningList.Add(this._curWaitBuild);
        Level.Instance.ShowMenuBuild(this._curWaitBuild);
        return this._curWaitBuild;
	}

	public void ClearNoBuildAdorning()
	{
        if ((this._curWaitBuild != null) && !this._curWaitBuild.IsCreated())
        {
            this.CancelAdorning(this._curWaitBuild);
        }
	}

	public void LoadAdorning(Role role, TileMap tileMap, List<RecordAdorningMacro> recordAdornings)
	{
        SolroVel.NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
        foreach (RecordAdorningMacro adorning in recordAdornings)
        {
            // Saved records hold only x and z, so y stays 0.
            Vector3 zero = Vector3.zero;
            zero.x = adorning.Position_x;
            zero.z = adorning.Position_z;
            AdorningBase item = new AdorningBase(role, tileMap, zero, adorning.AdorningType, this.GetAdorningDefines(adorning.AdorningType).BuildingSize, this.GetAdorningDefines(adorning.AdorningType).BlockSize);
            item.Init();
            item.BuildImmediate();
            item.LoadFromRecord(adorning);
            item.PutOnNavMesh(navMesh);
            this._adorningList.Add(item);
        }
	}

	public int GetAdorningNumber(int type)
	{
		int num = 0;
		for (int i = 0; i < this._adorningList.Count; i++)
		{
			AdorningBase adorning = this._adorningList[i];
			if (adorning.AdorningType != type)
			{
				continue;
			}
			num++;
		}
		return num;
	}

	public int GetValidateConstructCount(int type)
	{
		AdorningDefines data = GetAdorningDefines(type);
		int currentAdorningCount = this.GetAdorningNumber(type);
		// Example: Limit 3 with one of this type in the list gives 2. An unbuilt pending placement
		// is included in that count.
		return data.Limit - currentAdorningCount;
	}

	public List<AdorningBase> AdorningList
	{
		get
		{
			return this._adorningList;
		}
	}

	public static int GetAdorningSize(int adorningType)
	{
		AdorningDefines data = CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName((AdorningType)adorningType);
		if (data != null)
		{
			return data.BuildingSize;
		}
		return 0;
	}

	public void CancelAdorning(AdorningBase adorning)
	{
		adorning.CancelBuild();
		this._adorningList.Remove(adorning);
	}

	public void RemoveAdorning(AdorningBase adorning)
	{
		adorning.Dismantle();
		this._adorningList.Remove(adorning);
	}

	public void RemoveAllAdorning()
	{
		// Each item uses the dismantle variant that leaves the list alone, because the list must
		// not change while foreach walks it. The list is emptied once afterwards.
		foreach (AdorningBase adorning in this._adorningList)
		{
			adorning.DismantleNotClearList();
		}
		this._adorningList.Clear();
	}

	public AdorningDefines GetAdorningDefines(int adorningType)
	{
		return CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName((AdorningType)adorningType);
	}

	public void Update()
	{
		for (int i = 0; i < this._adorningList.Count; i++)
		{
			this._adorningList[i].Run();
		}
	}
	
	public void UpdateAnim()
	{
		for (int i = 0; i < this._adorningList.Count; i++)
		{
            this._adorningList[i].UpdateAnim();
		}
	}
	
}
