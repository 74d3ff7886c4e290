/*
 * Moves the hero and every dropped soldier of the attacking role to a chosen point within one
 * tick. DoExec snaps the point to the center of a player-role building that contains it. The first
 * Update checks that a nav polygon holds the point, then spreads the units over ground or building
 * cells in growing square rings around it. It then notifies a priest hero and the attack view and
 * ends the skill. Each placed unit is shown, moved at once and given a Teleport command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoGenerate.Data;
using AutoGenerate.Type;
using SolroVel;
using SolroVel.Detour;
using UnityEngine;
using Math = System.Math;

class SkillTeleport : SkillBase
{
	public SkillTeleport(HeroBase source, Vector3 dest)
		: base(source)
	{
		DebugLog.Log("tel " + dest);
		destPoint = dest;
		// Ring spacing is one fifth of the map cell size times buildCellSize.
		cellSize = SceneMapConfig.cellSize * 0.2f * SceneMapConfig.buildCellSize;
	}
	
	public override AutoGenerate.Type.HeroSkill SkillType { get { return HeroSkill.Teleport; } }

	private Vector3 destPoint = Vector3.zero;
	private BuildingBase destBuilding;
	private readonly float cellSize;

	
	public override void DoExec()
	{
		base.DoExec();
	
		// The first building that is neither destroyed nor level 0 and whose block polygon holds
		// the point wins, and the point becomes that building's Position.
		foreach (BuildingBase bld in Level.Instance.GetTargetRole(Level.Instance.PlayerRole).BuildingList)
		{
			if(bld.IsDestroyedOrLevel0()) continue;
			if(bld.GetBlockPoly().IsInPoly(destPoint))
			{
				destBuilding = bld;
				destPoint = destBuilding.Position;
				break;
			}
		}
		
	}
	
	public override void Update(float dt)
	{
		base.Update(dt);

        // The units are moved and the skill ends within this same Update call.
        doTeleport(destPoint);

        HeroPriest priest = sourceHero as HeroPriest;
        if (priest != null)
        {
            priest.onTeleportEnd();
        }

        if (Level.Instance.interfaceView as AttackViewInterfaceBase)
        {
            (Level.Instance.interfaceView as AttackViewInterfaceBase).EnableAllBtnClick();
        }
		DoExecuteEnd();
	}

	/// <summary>
	/// Set by doTeleport and read by getPolyByPos, so the point checks depend on doTeleport having
	/// run first.
	/// </summary>
	private List<NavPoly> polys;
	
	private void doTeleport(Vector3 dest)
	{
		//仍然cache，避免flag更换
		polys = Level.Instance.gameScene.GetNavMesh().NavPolys;
		bool isOpenArea = true;
		NavPoly destPoly = null;
		if(polys != null)
		{
			foreach (NavPoly c in polys)
			{
				if (c.IsInPoly(dest))
				{
					destPoly = c;
					
					//如果点所在的pol周围有未联通的ground，则认为为封闭区域
					for (DtLinker linker = c.FirstLinker; linker != null; linker = linker.Next)
					{
						if (linker.linkPoly.IsFlag(Level.Instance.gameScene.GetFlagByName("ground")))
						{
							isOpenArea = false;
							break;
						}
					}
					
					break;
				}
			}
		}

		// If no nav polygon contains the point, no unit is moved.
		if(destPoly == null)
		{
			return;
		}
		
		
		doTeleportInOpenArea(dest);
	}

	private readonly List<Unit> _unitList = new List<Unit>();

	private void doTeleportInClosedArea(Vector3 dest, NavPoly poly)
	{
		List<Unit> list_unit = getAllUnit();
		
		List<Vector3> temp = new List<Vector3>();
		Vector3 top_left = poly.TopLeft;
		Vector3 bottom_right = poly.BottomRight;
		for (float dx = top_left.x; dx < bottom_right.x; dx += cellSize)
		{
			for (float dy = bottom_right.y; dy < top_left.y; dy += cellSize)
			{
				temp.Add(new Vector3(dx, dy, dest.y));
			}
		}
		
		temp.Sort(CompareDistanceToDest);
		
		int index = 0;
		foreach (Vector3 pos in temp)
		{
			if (isPointOk(pos))
			{
				setUnitPos(list_unit[index], pos);
				index++;
				if (index >= list_unit.Count)
				{
					break;
				}
			}
		}
	}
	
	private int CompareDistanceToDest(Vector3 a, Vector3 b)
	{
		float v1 = Vector3.SqrMagnitude(a - destPoint);
		float v2 = Vector3.SqrMagnitude(b - destPoint);
		
		if (Math.Abs(v1 - v2) < LeMath.floatEpsilon)
		{
			return 0;
		}
		return v1 < v2 ? -1 : 1;
	}

	private void doTeleportInOpenArea(Vector3 dest)
	{
		List<Unit> list_unit = getAllUnit();
		
		// Units are placed in list order: the hero first, then the soldiers. The first unit gets
		// the exact point if it passes isPointOk; otherwise the ring search starts with that unit.
		int count = list_unit.Count;
		int currentUnitIndex = 0;
		if(count == 0)
			return;
		
		{
			if (isPointOk(dest))
			{
				setUnitPos(list_unit[currentUnitIndex], dest);
				currentUnitIndex++;
			}
		}
		
		// The search tests cells on square rings of side 3, 5, 7 and so on around dest. It stops
		// once every unit is placed, when the side reaches 200, or after 4096 tries. A unit that
		// setUnitPos skips still uses up its cell.
		int sideLength = 3;
		int currentCellIndex = 0;
		int i = 0;
		while (currentUnitIndex < count && sideLength < 200 && i++ < 4096)
		{
			Vector3 current;
			bool bContinue = getCurrentPos(currentCellIndex, out current, sideLength, dest);
			if (!bContinue)
			{
				currentCellIndex = 0;
				sideLength += 2;
			}
			if (isPointOk(current))
			{
				setUnitPos(list_unit[currentUnitIndex], current);
                currentUnitIndex++;
                currentCellIndex++;
			}
			else
			{
				currentCellIndex++;
			}
		}
	}

	/// <summary>
	/// Maps a cell index to a point on a square ring of side s in the x–z plane, which holds n =
	/// s*s - (s-2)*(s-2) = 4s - 4 cells. For s = 3, half_edge is one cell. Indices 0–1 run along z
	/// = +h toward +x, 2–3 along x = +h toward -z, 4–5 along z = -h toward -x, and 6–7 along x = -h
	/// toward +z. Returns false when the index is the ring's last, n - 1.
	/// </summary>
	private bool getCurrentPos(int currentCellIndex, out Vector3 pos, int cubeSideLength, Vector3 center){
		float half_edge = Mathf.FloorToInt(cubeSideLength/2f)*cellSize;
		int n = cubeSideLength * cubeSideLength -  (cubeSideLength - 2) * (cubeSideLength - 2);
		if (currentCellIndex <= cubeSideLength - 1 - 1)
		{
			pos = center + new Vector3(-half_edge + cellSize * (currentCellIndex), 0, half_edge);
		}
		else if (currentCellIndex <= (cubeSideLength - 1) * 2 - 1)
		{
			pos = center + new Vector3(half_edge, 0, half_edge - cellSize * (currentCellIndex - (cubeSideLength - 1)));
		}
		else if (currentCellIndex <= (cubeSideLength - 1) * 3 - 1)
		{
			pos = center + new Vector3(half_edge - cellSize * (currentCellIndex - (cubeSideLength - 1) * 2), 0, -half_edge);
		}
		else
		{
			pos = center + new Vector3(-half_edge, 0, -half_edge + cellSize * (currentCellIndex - (cubeSideLength - 1) * 3));
		}
		
		currentCellIndex ++;
		
		if (currentCellIndex >= n)
		{
			return false;
		}
		return true;
	}

	private List<Unit> getAllUnit()
	{
		// The list is reused between calls, so it is cleared and rebuilt with the hero first, then
		// each dropped soldier of AttackRole.
		_unitList.Clear();
		_unitList.Add(sourceHero);
		
		List<Soldier> list = Level.Instance.AttackRole.Troops.dropedSoldiers;
		foreach (Soldier s in list)
		{
			_unitList.Add(s);
		}
		return _unitList;
	}

	private void setUnitPos(Unit unit, Vector3 pos)
	{
		// Null units, units without a controller and dead units are left where they are.
		if (unit == null || unit.controller == null || unit.IsDead())
			return;
		unit.SetVisiable(true);
		unit.SetPositionImmediate(pos);
		unit.StopTelport();
		DebugLog.Log("teleport at " + pos);
		AudioManager.Instance.PlayClip("sfx_priest_skill_2_appear", AudioManager.AudioType.sfx, false, true);
		unit.controller.Command((int)SpecialCommandType.Teleport);
		// A soldier drops its building target. Any other controller is treated as a
		// ControllerHero: its destBuilding is cleared, and the hero's second range viewer moves to
		// the new point pushed 25 units along the camera's forward. The controller must hold a
		// BehaviorTeleport, whose destPoint is set last.
		if (unit.controller is ControllerSoldier)
		{
			((ControllerSoldier)unit.controller).SetAttackBuildingTarget(null);
		}
		else
		{
			sourceHero.getRangeViewer2nd().gameObject.transform.position = pos + Camera.mainCamera.transform.forward * 25;
			((ControllerHero)unit.controller).CurrentCommandParm.destBuilding = null;
		}
		((BehaviorTeleport)unit.controller.GetBehavior(typeof(BehaviorTeleport))).destPoint = pos;
	}

	private NavPoly getPolyByPos(Vector3 pos)
	{
		foreach (NavPoly poly in polys)
		{
			if (poly.IsInPoly(pos))
			{
				return poly;
			}
		}
		
		return null;
	}

	private bool isPointGroundFlag(Vector3 pos)
	{
		NavPoly poly = getPolyByPos(pos);
		if (poly == null)
			return false;
		// A point passes only if the nav polygon under it carries the ground or building flag.
		if (poly.IsFlag(Level.Instance.gameScene.GetFlagByName("ground")) || poly.IsFlag(Level.Instance.gameScene.GetFlagByName("building")))
		{
			return true;
		}
		
		return false;
	}

	private bool checkPointWithOtherUnit(Vector3 pos)
	{
		return false;
	}

	private bool isPointOk(Vector3 pos)
	{
		return isPointGroundFlag(pos) && !checkPointWithOtherUnit(pos);
	}
}
