/*
 * Holds scratch targeting results for a tower, refreshed in a set order.
 * UpdateSoldierBigestTargetValue must run first. It fills two parallel lists with the live,
 * matching soldiers in range and their squared horizontal distances, and records their highest
 * TargetValue. UpdateClosestSoldier and UpdateSoldierClump then read only those lists.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate;

class TowerAttackHelper
{
    public Soldier closestSoldier = null;
    public Soldier maxClumpSoldier = null;
    public int soldierBigestTargetValue = -1;
    /// <summary>
    /// Index i here pairs with index i of rangedSoldierRangeList.
    /// </summary>
    public List<Soldier> rangedSoldierList = new List<Soldier>();
    public List<float> rangedSoldierRangeList = new List<float>();
    public float minSoldierDist = -1.0f;
    public int maxClumpNum = -1;

    public TowerAttackHelper ()
    {}

    /// <summary>
    /// Resets the lists and closestSoldier only; the clump results and the other values keep their
    /// last values.
    /// </summary>
    public void Clean()
    {
        rangedSoldierList.Clear();
        rangedSoldierRangeList.Clear();
        closestSoldier = null;
    }

    public void UpdateSoldierBigestTargetValue(BuildingTowerUnit tower)
    {
        rangedSoldierList.Clear();
        rangedSoldierRangeList.Clear();
        List<Soldier> soldierDropList = Level.Instance.AttackRole.Troops.dropedSoldiers;
        float rangeSqr = tower.Range;
        rangeSqr*=rangeSqr;
        soldierBigestTargetValue = -1;
        foreach(var soldier in soldierDropList)
        {
            // A soldier is skipped if it is dead, inactive, or not the tower's target type, unless
            // that type is Both.
            if(soldier.IsDead() || 
               !soldier.GetIsActive() ||
               tower.TargetType != AutoGenerate.Type.TargetType.Both && tower.TargetType != soldier.TroopSelfType)
                continue;
            Vector3 diff = soldier.Position - tower.Position;
            // Height is ignored, so range is a flat circle.
            diff.y = 0;
            if(diff.sqrMagnitude <= rangeSqr)
            {
                rangedSoldierList.Add(soldier);
                rangedSoldierRangeList.Add(diff.sqrMagnitude);
                if(soldier.TargetValue > soldierBigestTargetValue)
                {
                    soldierBigestTargetValue = soldier.TargetValue;
                }
            }
        }
    }

    public void UpdateClosestSoldier(BuildingTowerUnit tower)
    {
        minSoldierDist = -1;
        closestSoldier = null;
        for (int i=0;i<rangedSoldierList.Count;++i)
        {
            // Only soldiers with the highest target value compete; among them, the nearest wins.
            if(soldierBigestTargetValue != rangedSoldierList[i].TargetValue)
            {
                continue;
            }
            if(minSoldierDist<0 || minSoldierDist>rangedSoldierRangeList[i])
            {
                minSoldierDist = rangedSoldierRangeList[i];
                closestSoldier = rangedSoldierList[i];
            }
        }
    }

    public void UpdateSoldierClump(BuildingTowerUnit tower)
    {
        maxClumpNum = -1;
        float radSqr = tower.Radius;
        radSqr*=radSqr;
        for(int st=0;st<rangedSoldierList.Count;++st)
        {
            int clumpN = 0;
            Soldier st1 = rangedSoldierList[st];
            // Every other soldier within the radius counts toward a soldier's total; with three
            // soldiers all close together, each scores 2.
            for(int nd=0;nd<rangedSoldierList.Count;++nd)
            {
                if(nd == st)
                    continue;
                Soldier nd1 = rangedSoldierList[nd];
                Vector3 diff = nd1.Position - st1.Position;
                diff.y = 0;
                if(diff.sqrMagnitude <= radSqr)
                {
                    clumpN ++;
                }
            }
            // Ties keep the earlier soldier, because only a strictly higher total replaces it.
            if(clumpN > maxClumpNum)
            {
                maxClumpNum = clumpN;
                maxClumpSoldier = st1;
            }
        }
    }
}
