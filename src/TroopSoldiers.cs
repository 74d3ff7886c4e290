/*
 * A per-type pool of soldiers that can still be deployed, holding type, level and owning role.
 * CreateSoldier spends one from the remaining count and keeps every soldier it creates, dead ones
 * included. GetSoldiers adds only the living ones to a caller-supplied list.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using MelnoRel.Replays;
using Message;
using UnityEngine;

class TroopSoldiers
{
    public int soldierType;
    byte[] _soldierNumbytes;
    public int lv;
    readonly List<Soldier> _unitList = new List<Soldier>();
    public Role role;
    /// <summary>
    /// Stored through BufferBite.Bite and read back with DebiteInt; before any assignment, the null
    /// buffer reads as 0.
    /// </summary>
    public int soldierNum
    {
        get
        {
            return _soldierNumbytes == null ? 0 : BufferBite.DebiteInt(_soldierNumbytes);
        }
        set
        {
            _soldierNumbytes = BufferBite.Bite(value);
        }
    }

    /// <summary>
    /// Returns null once the count reaches zero or below. Otherwise it decrements the count before
    /// creating the soldier, so each call uses up exactly one.
    /// </summary>
    public Soldier CreateSoldier(Vector3 pos)
    {
        if (soldierNum <= 0)
        {
            return null;
        }
        soldierNum--;

        Soldier unit = SoldierFactory.CreateTroop(role, pos, soldierType, lv);
        unit.SetVisiable(true, false);
        _unitList.Add(unit);

        return unit;
    }

    /// <summary>
    /// Appends to the caller's list without clearing it, so calling this for several pools builds
    /// one combined list.
    /// </summary>
    public void GetSoldiers(List<Soldier> soldierList)
    {
        foreach (Soldier unit in _unitList)
        {
            if (unit.IsDead())
            {
                continue;
            }
            soldierList.Add(unit);
        }
    }

    public TroopSoldiers()
    {

    }
}
