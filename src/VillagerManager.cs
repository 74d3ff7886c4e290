using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// The villagers walking about a village: made at the main building's door, each picks a
/// building, decoration or obstacle no other villager is visiting.
/// </summary>
public class VillagerManager
{
    private const int VillagerCount = 4;

    private static VillagerManager _instance;

    public static VillagerManager Instance
    {
        get { return _instance ?? (_instance = new VillagerManager()); }
    }

    private readonly List<Villager> _villagerList = new List<Villager>();
    private readonly List<ActorBase> _selTargets = new List<ActorBase>();
    private Role _role;

    private VillagerManager()
    {
    }

    /// <summary>
    /// Needs the role's main building; a village without one gets no villagers.
    /// </summary>
    public void CreateVillager(Role role)
    {
        Clean();
        _role = role;
        if (role.BuildingMain == null)
        {
            return;
        }

        for (int i = 0; i < VillagerCount; i++)
        {
            Villager villager = new Villager(role, role.BuildingMain.DoorPosition, 1, 1, (int)TroopName.Worker);
            villager.Init((int)TroopName.Worker);
            villager.SetVisiable(true);
            villager.controllerVillager.Command((int)ControllerVillager.CommandType.Patrol);
            _villagerList.Add(villager);
        }
    }

    /// <summary>
    /// A random standing actor of the village not taken by another villager, or null.
    /// </summary>
    public ActorBase SelTarget()
    {
        if (_role == null)
        {
            return null;
        }

        List<ActorBase> actors = new List<ActorBase>();
        foreach (BuildingBase building in _role.BuildingList)
        {
            if (building.IsCreated() && !building.IsDestroyed() && !_selTargets.Contains(building))
            {
                actors.Add(building);
            }
        }
        foreach (AdorningBase adorning in _role.AdorningManager.AdorningList)
        {
            if (adorning.IsCreated() && !adorning.IsDestroyed() && !_selTargets.Contains(adorning))
            {
                actors.Add(adorning);
            }
        }
        foreach (SundryBase sundry in _role.SundriesManager.SundryList)
        {
            if (!sundry.IsDestroyed() && !_selTargets.Contains(sundry))
            {
                actors.Add(sundry);
            }
        }
        if (actors.Count == 0)
        {
            return null;
        }

        ActorBase target = actors[UnityEngine.Random.Range(0, actors.Count)];
        _selTargets.Add(target);
        return target;
    }

    public void BackTarget(ActorBase target)
    {
        if (target != null)
        {
            _selTargets.Remove(target);
        }
    }

    /// <summary>
    /// An actor leaving the map can no longer be visited.
    /// </summary>
    public void RemoveActor(ActorBase actor)
    {
        _selTargets.Remove(actor);
        foreach (Villager villager in _villagerList)
        {
            if (villager.SelTarget == actor)
            {
                villager.SetSelTarget(null);
            }
        }
    }

    /// <summary>
    /// Everyone runs home (a battle starts).
    /// </summary>
    public void CmdBackHome()
    {
        foreach (Villager villager in _villagerList)
        {
            villager.controllerVillager.Command((int)ControllerVillager.CommandType.Move2Home);
        }
    }

    public void Clean()
    {
        _villagerList.Clear();
        _selTargets.Clear();
        _role = null;
    }
}
