using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// The role's army camps taken together: their housing space, the troops in them, and which camp
/// a new or returning soldier goes to (the first with room).
/// </summary>
public class CampManager
{
    private readonly List<BuildingCamp> _campList = new List<BuildingCamp>();

    public void AddCamp(BuildingCamp camp)
    {
        if (camp != null && !_campList.Contains(camp))
        {
            _campList.Add(camp);
        }
    }

    public void Remove(BuildingCamp camp)
    {
        _campList.Remove(camp);
    }

    public void Clean()
    {
        _campList.Clear();
    }

    private static int HousingSpace(int soldierType)
    {
        return CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
    }

    /// <summary>
    /// level -1 counts each camp at its own level; another level counts every camp at that one.
    /// </summary>
    public int GetMaxHouseSpace(int level = -1)
    {
        int space = 0;
        foreach (BuildingCamp camp in _campList)
        {
            space += camp.GetMaxCapacity(level);
        }
        return space;
    }

    public int GetUsedHouseSpace()
    {
        int space = 0;
        foreach (BuildingCamp camp in _campList)
        {
            space += camp.capacity;
        }
        return space;
    }

    public int GetLeftHouseSpace()
    {
        return Mathf.Max(0, GetMaxHouseSpace() - GetUsedHouseSpace());
    }

    private BuildingCamp GetCampWithSpace(int space)
    {
        foreach (BuildingCamp camp in _campList)
        {
            if (camp.GetLeftCapacity() >= space)
            {
                return camp;
            }
        }
        return null;
    }

    /// <summary>
    /// Whether some camp still has room for one soldier of the type.
    /// </summary>
    public bool CheckSoldier(int soldierType)
    {
        return GetCampWithSpace(HousingSpace(soldierType)) != null;
    }

    /// <summary>
    /// Whether one more soldier of the type fits once the soldiers already waiting in
    /// producedList have taken their camps.
    /// </summary>
    public bool CheckSoldier(List<int> producedList, int soldierType)
    {
        List<int> left = new List<int>();
        foreach (BuildingCamp camp in _campList)
        {
            left.Add(camp.GetLeftCapacity());
        }
        foreach (int type in producedList)
        {
            TakeSpace(left, HousingSpace(type));
        }
        return TakeSpace(left, HousingSpace(soldierType));
    }

    private static bool TakeSpace(List<int> left, int space)
    {
        for (int i = 0; i < left.Count; i++)
        {
            if (left[i] >= space)
            {
                left[i] -= space;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends the newly trained soldiers from pos (the barracks door) to camps with room; a soldier
    /// with no room is not housed.
    /// </summary>
    public void AddSoldier(List<int> producedList, Vector3 pos)
    {
        foreach (int soldierType in producedList)
        {
            BuildingCamp camp = GetCampWithSpace(HousingSpace(soldierType));
            if (camp != null)
            {
                camp.AddSoldierListUnsafe(soldierType, pos);
            }
        }
    }

    /// <summary>
    /// Houses a soldier walking back from the field, in a camp with room or else the first camp.
    /// </summary>
    public void AddSoldierUnsafe(Soldier soldier)
    {
        BuildingCamp camp = GetCampWithSpace(HousingSpace(soldier.soldierType));
        if (camp == null && _campList.Count > 0)
        {
            camp = _campList[0];
        }
        if (camp != null)
        {
            camp.AddSoldierUnsafe(soldier);
        }
    }

    /// <summary>
    /// Takes one soldier of the type out of the first camp that has one (a troop deployed in
    /// battle).
    /// </summary>
    public void RemoveSoldier(int soldierType)
    {
        foreach (BuildingCamp camp in _campList)
        {
            if (camp.GetSoldierNum(soldierType) > 0)
            {
                camp.RemoveSoldierUnsafe(soldierType);
                return;
            }
        }
    }

    /// <summary>
    /// The troops of every camp summed by type, in the order they first appear.
    /// </summary>
    public void GetTroops(out List<int> troopType, out List<int> countList)
    {
        troopType = new List<int>();
        countList = new List<int>();
        foreach (BuildingCamp camp in _campList)
        {
            for (int i = 0; i < camp.SoldierType.Count; i++)
            {
                int index = troopType.IndexOf(camp.SoldierType[i]);
                if (index < 0)
                {
                    troopType.Add(camp.SoldierType[i]);
                    countList.Add(camp.SoldierNum[i]);
                }
                else
                {
                    countList[index] += camp.SoldierNum[i];
                }
            }
        }
    }
}
