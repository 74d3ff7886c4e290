using System.Collections.Generic;

/// <summary>
/// Who added a unit buff (a rune, an equipment piece, a skill) and whom it is meant for. Buffs are
/// found and removed by this source, so each owner keeps one instance.
/// </summary>
public class UnitBuffAffectSource
{
    public enum BuffTarget
    {
        All,        //所有单位
        Hero,       //英雄
        Troops,     //士兵
        Pets,       //宠物
        AllTroops,  //士兵和宠物
    }

    public BuffTarget buffTarget = BuffTarget.All;

    /// <summary>
    /// Troop or pet types the buff is limited to; empty means every type of the target.
    /// </summary>
    public readonly List<int> subTargetTypes = new List<int>();

    public UnitBuffAffectSource()
    {
    }

    /// <summary>
    /// A query for All takes every buff, and a buff meant for All reaches every query. AllTroops
    /// covers troops and pets.
    /// </summary>
    public bool IsAffect(BuffTarget target, int subType)
    {
        bool targetMatch = target == BuffTarget.All
            || buffTarget == BuffTarget.All
            || buffTarget == target
            || (buffTarget == BuffTarget.AllTroops && (target == BuffTarget.Troops || target == BuffTarget.Pets));
        if (!targetMatch)
        {
            return false;
        }
        return subType < 0 || subTargetTypes.Count == 0 || subTargetTypes.Contains(subType);
    }
}
