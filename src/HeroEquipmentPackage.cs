/*
 * Manages the single item a hero wears and the buffs it spreads. The hero gets flat and percent hp
 * and dps buffs, the hero's live pet gets pet buffs, and the attacking role's dropped soldiers
 * within the item's HaloRange get troop buffs. Setting EquipmentIndex is the normal way to equip:
 * it looks the item up in the hero's inventory, checks it with CanSetEquipment, removes the old
 * item and adds the new one. Update reapplies troop and pet buffs every half second of game time.
 * Each item's three buff source objects are the keys used to remove its buffs.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Data;
using Message;
using SolroVel;

public class HeroEquipmentPackage  //装备的buff管理类，在这个类里面有英雄、佣兵车、宠物的装备buff设置
{
    //constants
    private const float _updateDiffer = 0.5f;

    //members
    private readonly HeroBase sourceHero;
    /// <summary>
    /// Holds the equipped items; never more than MaxPackageSize entries, because AddEquipment
    /// checks currentPackageSize first.
    /// </summary>
    private readonly List<EquipmentInfo> InfoList = new List<EquipmentInfo>();
    private int currentPackageSize;
    /// <summary>
    /// Countdown to the next troop and pet refresh in Update; 0 forces a refresh on the next call.
    /// </summary>
    private float _lastUpdateTime;
    /// <summary>
    /// Inventory index of the worn item; -1 means none.
    /// </summary>
    private int _equipmentIndex = -1;
    /// <summary>
    /// Set to 1, so equipping always means replacing the current item.
    /// </summary>
    public readonly int MaxPackageSize = 1;

    public HeroEquipmentPackage(HeroBase hero)
    {
        sourceHero = hero;
        _lastUpdateTime = 0;
    }

    //dbg props
    public static bool dbgShowRange = false;

    //methods
    public void SetInitEquipmentState()
    {

    }

    public int EquipmentIndex
    {
        get
        {
            return _equipmentIndex;
        }
        set
        {
            // Setting the same index does nothing, so buffs aren't removed and reapplied.
            if (value == _equipmentIndex)
            {
                return;
            }

            int previousIndex = _equipmentIndex;
            _equipmentIndex = value;

            //clear equip
            if (_equipmentIndex < 0)
            {
                // Any negative index unequips; ApplyEquipmentBuf then runs on the hero with no
                // items.
                RemoveAllEquipment();
                sourceHero.ApplyEquipmentBuf();
            }
            else//set a new one
            {
                EquipmentInfo info = sourceHero.Role.InvetoryManager.GetEquipmentInfo(_equipmentIndex);
                // If the inventory has no item at this index, the index goes back to its previous
                // value and the item already worn is kept.
                if (info == null)
                {
                    //if equipment info is null
                    _equipmentIndex = previousIndex;
                    return;
                }

                // If the hero can't use the item, the index goes back to its previous value and the
                // old item stays on.
                if (!sourceHero.CanSetEquipment(info))
                {
                    // DebugLog.Assert(false, ...) reports the rejected item's name and the hero's
                    // level before the rollback.
                    DebugLog.Assert(false, "warning , can't set " + sourceHero.Role.InvetoryManager.GetEquipmentInfo(_equipmentIndex).EquipName
                        + " to hero " + sourceHero.HeroName + " with level "+sourceHero.HeroLevel);
                    _equipmentIndex = previousIndex;
                    return;
                }

                // Removal must come first: with MaxPackageSize 1, AddEquipment ignores the new
                // item while the old one is still counted.
                RemoveAllEquipment();
                AddEquipment(info);
            }
        }
    }

	public void ChangeEquip(int heroName, int equipId ,bool bInit = false)
	{
		// Goes through the EquipmentIndex setter, so a rejected index leaves the previous one in
		// place.
		EquipmentIndex = equipId;
		
		// Only the local player's hero reports the change, and not during init or while an event
		// runs. The message carries EquipmentIndex after the setter ran: if index 7 was rejected
		// while 2 was worn, 2 is sent.
		if (Level.Instance.PlayerRole == sourceHero.Role && (!bInit) && (!EventManage.Instance.GetEventRun))
		{
			Message.CgSwitchHeroEquip msg = new CgSwitchHeroEquip(MapDataCollection.PlayerId, heroName, EquipmentIndex);
			NetMessageCenter.Instance.SendMessageImmediately(msg);
		}
	}

    /// <summary>
    /// Adds the item without the inventory lookup or the CanSetEquipment check. The size cap still
    /// applies, and EquipmentIndex isn't changed.
    /// </summary>
    public void SetEquipmentForReplay(EquipmentInfo info)
    {
        AddEquipment(info);
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<EquipmentInfo> GetInfoList()
    {
        return InfoList;
    }

    /// <summary>
    /// Builds the item from the table alone, so the hero and troop stat fields stay zero and only
    /// the skill-plus sums and the halo range are set.
    /// </summary>
    public void AddEquipment(int equipName)
    {
        EquipmentInfo info = new EquipmentInfo();
        info.FillByName(equipName);
        AddEquipment(info);
    }

    public void AddEquipment(EquipmentInfo info)
    {
        // A full package drops the item silently.
        if (currentPackageSize >= MaxPackageSize)
        {
            return;
        }

        // Zeroing the timer makes the next Update refresh troops and pets at once.
        _lastUpdateTime = 0;

        //get equip info
        InfoList.Add(info);
        currentPackageSize++;
        RefeshBuffByEquipment();
        //refesh self buff
        sourceHero.ApplyEquipmentBuf();
    }

    private void RemoveEquipment(int equipName)
    {
        foreach (var equipment in InfoList)
        {
            if (equipment.EquipName == equipName)
            {
                //refesh buff
                sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToHero);
                sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToTroops);
                sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToPets);
                //remove equipment
                InfoList.Remove(equipment);
                currentPackageSize--;
                RefeshBuffByEquipment();
                break;
            }
        }
    }

    /// <summary>
    /// Buffs are removed while InfoList still holds the items, since every removal loop walks that
    /// list; clearing it first would leave the buffs on the units.
    /// </summary>
    private void RemoveAllEquipment()
    {
        foreach (var equipment in InfoList)
        {
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToHero);
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToTroops);
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToPets);
        }

        // Soldiers are only touched when the attacking role and its troops exist, because
        // RemoveTroopsBuff reads Level.Instance.AttackRole.Troops directly.
        if (Level.Instance.AttackRole != null && Level.Instance.AttackRole.Troops != null)
        {
            RemoveTroopsBuff();
        }
        RemovePetsBuff();

        InfoList.Clear();
        // With the list now empty, this refresh adds nothing.
        RefeshBuffByEquipment();

        currentPackageSize = 0;
    }

    /// <summary>
    /// For each item, the hero's source is removed, and then the AddHp and AddDps buffs are added
    /// again under that same source with their flat and percent values. Pet and troop buffs are
    /// refreshed afterwards.
    /// </summary>
    public void RefeshBuffByEquipment()
    {

        foreach (var equipment in InfoList)
        {
            //hero
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToHero);

            sourceHero.unitBuffManager.AddBuff(equipment.equipmentBuffToHero,
                UnitBuff.BuffType.AddHp, equipment.HeroLife, equipment.HeroLifePercent, 0);

            sourceHero.unitBuffManager.AddBuff(equipment.equipmentBuffToHero,
                UnitBuff.BuffType.AddDps, equipment.HeroDps, equipment.HeroDpsPercent, 0);
        }


        RefeshPetsBuff();
        RefeshTroopsBuff();
    }

    /// <summary>
    /// Pet buffs pass 0 in the flat slot and PetLife or PetDamage in the slot where hero buffs get
    /// their percent values.
    /// </summary>
    private void RefeshBuffByEquipment(PetBase pet)
    {
        foreach (var equipment in InfoList)
        {
            //pet
            pet.unitBuffManager.RemoveBuff(equipment.equipmentBuffToPets);
            pet.unitBuffManager.AddBuff(equipment.equipmentBuffToPets,
                UnitBuff.BuffType.AddHp, 0, equipment.PetLife, 0);

            pet.unitBuffManager.AddBuff(equipment.equipmentBuffToPets,
                UnitBuff.BuffType.AddDps, 0, equipment.PetDamage, 0);
        }
    }
    /// <summary>
    /// For each item, the soldier gets the troop buffs while the hero exists, is alive and
    /// LeMath.NearEnoughWith2D accepts the two positions with HaloRange. Otherwise the troop source
    /// is removed from the soldier.
    /// </summary>
    public void RefeshBuffByEquipmentByRange(Soldier soldier)
    {
        foreach (var equipment in InfoList)
        {
            //troop
            if (sourceHero != null && !sourceHero.IsDead() &&
                LeMath.NearEnoughWith2D(sourceHero.Position, soldier.Position, equipment.HaloRange))
            {
                soldier.unitBuffManager.AddBuff(equipment.equipmentBuffToTroops,
                    UnitBuff.BuffType.AddHp, equipment.TroopLife, equipment.TroopLifePercent, 0);

                soldier.unitBuffManager.AddBuff(equipment.equipmentBuffToTroops,
                    UnitBuff.BuffType.AddDps, equipment.TroopDps, equipment.TroopDpsPercent, 0);
            }
            else
            {
                soldier.unitBuffManager.RemoveBuff(equipment.equipmentBuffToTroops);
            }
        }
    }

    /// <summary>
    /// Does nothing without an attacking role that has troops. Items whose HaloRange is 0 or less
    /// are skipped, so they never give troop buffs.
    /// </summary>
    public void RefeshTroopsBuff()
    {
        if (Level.Instance.AttackRole != null && Level.Instance.AttackRole.Troops != null)
        {
            List<Soldier> soldiers = Level.Instance.AttackRole.Troops.dropedSoldiers;
            foreach (var equipment in InfoList)
            {
                if (equipment.HaloRange <= 0)
                {
                    continue;
                }

                foreach (var soldier in soldiers)
                {
                    RefeshBuffByEquipmentByRange(soldier);
                }

                // When the static dbgShowRange is on, the hero's second range viewer is shown at
                // the hero with near range 0 and far range HaloRange.
                if (dbgShowRange)
                {
                    sourceHero.getRangeViewer2nd().Show();
                    sourceHero.getRangeViewer2nd().SetNearRange(0);
                    sourceHero.getRangeViewer2nd().SetFarRange((float)equipment.HaloRange);
                    sourceHero.getRangeViewer2nd().gameObject.transform.position = sourceHero.Position;
                }
            }
        }

    }

    public void RemoveTroopsBuff()
    {
        List<Soldier> soldiers = Level.Instance.AttackRole.Troops.dropedSoldiers;
        foreach (var equipment in InfoList)
        {
            foreach (var soldier in soldiers)
            {
                soldier.unitBuffManager.RemoveBuff(equipment.equipmentBuffToTroops);
            }
        }
    }

    public void RefeshPetsBuff()
    {
        // A missing or dead pet gets nothing.
        if (sourceHero.pet != null && !sourceHero.pet.IsDead())
        {
            RefeshBuffByEquipment(sourceHero.pet);
        }
    }

    public void RemovePetsBuff()
    {
        if (sourceHero.pet != null && !sourceHero.pet.IsDead())
        {
            foreach (var equipment in InfoList)
            {
                //pet
                sourceHero.pet.unitBuffManager.RemoveBuff(equipment.equipmentBuffToPets);
            }
        }
    }

    /// <summary>
    /// Countdown example: starting at 0, the first call refreshes and sets 0.5. With dt 0.2 the
    /// timer then goes 0.3, 0.1, -0.1, so the fourth call refreshes again. Without a level or an
    /// attacking role the timer doesn't run.
    /// </summary>
    public void Update(float dt)
    {

        if (Level.Instance == null || Level.Instance.AttackRole == null)
        {
            return;
        }

        if (_lastUpdateTime > 0)
        {
            _lastUpdateTime -= dt;
        }

        if (_lastUpdateTime <= 0)
        {
            _lastUpdateTime = _updateDiffer;
            RefeshTroopsBuff();
            RefeshPetsBuff();
        }
    }

    /// <summary>
    /// Takes all buffs off without changing InfoList or currentPackageSize, so the worn item stays
    /// recorded.
    /// </summary>
    public void RemoveAllBuff()
    {
        foreach (var equipment in InfoList)
        {
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToHero);
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToTroops);
            sourceHero.unitBuffManager.RemoveBuff(equipment.equipmentBuffToPets);
        }

        RemoveTroopsBuff();
        RemovePetsBuff();
    }

    /// <summary>
    /// Sum of TroopLifePercent over the worn items; 0 when nothing is worn.
    /// </summary>
    public float AddLifeBuff
    {
        get
        {
            float addLifeBuff = 0f;

            foreach (var equipment in InfoList)
            {
                addLifeBuff += equipment.TroopLifePercent;
            }

            return addLifeBuff;
        }
    }

    /// <summary>
    /// Sum of TroopDpsPercent over the worn items; 0 when nothing is worn.
    /// </summary>
    public float AddDpsBuff
    {
        get
        {
            float addDpsBuff = 0f;

            foreach (var equipment in InfoList)
            {
                addDpsBuff += equipment.TroopDpsPercent;
            }

            return addDpsBuff;
        }
    }
}
