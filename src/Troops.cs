/*
 * Tracks the attacking side's deployable forces for one battle: per-type soldier pools, an
 * optional hero with two skill slots, and optional clan reinforcements. An Init method fills the
 * pools, and InitHeroInfo sets up the hero; both must run before PreLoad and any drop.
 * DropASoldier, DropHero, DropSkill, DropClan and the per-frame UpdateDropEvent create units and
 * place them in dropedSoldiers or dropedHero. Meanwhile _dropedSoldierNums, kept parallel to
 * _troopInfos, and the total count record what was deployed for reports. Reset rebuilds the pools
 * from _troopInfos so a battle can restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Type;
using MelnoRel.Replays;
using Message;
using UnityEngine;
using System.Linq;

public class Troops
{
    /// <summary>
    /// Keyed by soldier type. If the input repeats a type, the later entry overwrites the earlier
    /// one here, while _troopInfos keeps both.
    /// </summary>
    private Dictionary<int, TroopSoldiers> _troopSoldiersMap = new Dictionary<int, TroopSoldiers>();
    /// <summary>
    /// Keeps input order; positions in this list index _dropedSoldierNums in DropASoldier and
    /// GetDropedSoliderNums.
    /// </summary>
    List<DropedTroopInfo> _troopInfos = new List<DropedTroopInfo>();
    List<int> _dropedSoldierNums = new List<int>();

    private readonly Role _role;

    HeroInfo _heroInfo;
    EquipmentInfo _equipmentInfo;
    SkillInfo[] _skillInfos;

    /// <summary>
    /// Set by the first soldier or hero drop so that the music switch in SetFirstDrop runs only
    /// once.
    /// </summary>
    bool _bFirstDrop = false;
    byte[] _dropedSoldierCountBytes;
    /// <summary>
    /// Null means there are no clan troops or they have all been dropped; DropClanTask sets it to
    /// null when it finishes.
    /// </summary>
    List<DropedTroopInfo> _clanTroopInfos = null;
    public readonly List<Soldier> dropedSoldiers = new List<Soldier>();
    public HeroBase dropedHero;

    List<BuildingType> _hasDestroyedBuilding  = new List<BuildingType>();
    public Troops(Role role)
    {
        _role = role;
        _bFirstDrop = false;
        _clanTroopInfos = null;
    }

    /// <summary>
    /// Counts own and clan soldiers dropped; UpdateDropEvent does not add to it. SoldierSniper
    /// reads it through GetDropedSoldierNum to scale how often its voice plays.
    /// </summary>
    int _dropedSoldierCount
    {
        get
        {
            return _dropedSoldierCountBytes == null ? 0 : BufferBite.DebiteInt(_dropedSoldierCountBytes);
        }
        set
        {
            _dropedSoldierCountBytes = BufferBite.Bite(value);
        }
    }

    /// <summary>
    /// Adds or replaces pools by type without clearing _troopSoldiersMap. Zero-count report entries
    /// are kept, unlike in InitSoldierTroops.
    /// </summary>
    public void InitTroops(BattleReport battleReport, List<DropedTroopInfo> clanTroopList)
    {
        // An empty clan list is stored as null, so HasTroopCanDroop and DropClan treat it as
        // having no clan troops.
        _clanTroopInfos = null;
        if (clanTroopList != null && clanTroopList.Count > 0)
        {
            _clanTroopInfos = clanTroopList;
        }

        _troopInfos.Clear();
        _dropedSoldierNums.Clear();
        for (int i = 0; i < battleReport.dropedTroopInfo.Count; i++)
        {
            _troopInfos.Add(battleReport.dropedTroopInfo[i]);
            TroopSoldiers info = new TroopSoldiers();
            info.soldierType = battleReport.dropedTroopInfo[i].type;
            info.soldierNum = battleReport.dropedTroopInfo[i].number;
            info.lv = battleReport.dropedTroopInfo[i].lv;
            info.role = _role;
            _troopSoldiersMap[info.soldierType] = info;
            _dropedSoldierNums.Add(0);
        }
        _dropedSoldierCount = 0;
    }

    /// <summary>
    /// Same setup as the BattleReport overload, reading from a ChallengeReport.
    /// </summary>
    public void InitTroops(ChallengeReport battleReport, List<DropedTroopInfo> clanTroopList)
    {
        _clanTroopInfos = null;
        if (clanTroopList != null && clanTroopList.Count > 0)
        {
            _clanTroopInfos = clanTroopList;
        }

        _troopInfos.Clear();
        _dropedSoldierNums.Clear();
        for (int i = 0; i < battleReport.dropedTroopInfo.Count; i++)
        {
            _troopInfos.Add(battleReport.dropedTroopInfo[i]);
            TroopSoldiers info = new TroopSoldiers();
            info.soldierType = battleReport.dropedTroopInfo[i].type;
            info.soldierNum = battleReport.dropedTroopInfo[i].number;
            info.lv = battleReport.dropedTroopInfo[i].lv;
            info.role = _role;
            _troopSoldiersMap[info.soldierType] = info;
            _dropedSoldierNums.Add(0);
        }
        _dropedSoldierCount = 0;
    }

    /// <summary>
    /// Skips entries whose number is 0, so only types with soldiers enter _troopInfos and the
    /// parallel count list. A null list leaves both empty.
    /// </summary>
    public void InitSoldierTroops(List<DropedTroopInfo> dropedTroopInfos, List<DropedTroopInfo> clanTroopInfos)
    {
        _clanTroopInfos = null;
        if (clanTroopInfos != null && clanTroopInfos.Count > 0)
        {
            _clanTroopInfos = clanTroopInfos;
        }

        _troopInfos.Clear();
        _dropedSoldierNums.Clear();
        if (dropedTroopInfos != null)
        {
            for (int i = 0; i < dropedTroopInfos.Count; i++)
            {
                if (dropedTroopInfos[i].number == 0)
                {
                    continue;
                }
                _troopInfos.Add(dropedTroopInfos[i]);
                TroopSoldiers info = new TroopSoldiers();
                info.soldierType = dropedTroopInfos[i].type;
                info.soldierNum = dropedTroopInfos[i].number;
                info.lv = dropedTroopInfos[i].lv;
                info.role = _role;
                _troopSoldiersMap[dropedTroopInfos[i].type] = info;
                _dropedSoldierNums.Add(0);
            }
        }

        _dropedSoldierCount = 0;
    }

    /// <summary>
    /// Reads _troopInfos, _clanTroopInfos and _heroInfo, so it only preloads what the Init and
    /// InitHeroInfo calls set beforehand.
    /// </summary>
    public void PreLoad()
    {
        foreach (DropedTroopInfo troopInfo in _troopInfos)
        {
            Soldier.PreLoadFromFile(troopInfo.type);
        }

        if (_clanTroopInfos != null)
        {
            foreach (DropedTroopInfo troopInfo in _clanTroopInfos)
            {
                Soldier.PreLoadFromFile(troopInfo.type);
            }           
        }

        if (_heroInfo != null)
        {
            HeroBase.PreLoadFromFile(_heroInfo.HeroName);
        }
    }

    /// <summary>
    /// Restores every pool to its full count from _troopInfos and drops all deployed units. It also
    /// rebuilds the hero's skill slots so their counts start fresh. Clan state (_clanTroopInfos,
    /// _startDropClan), the destroyed-building list and _bFirstDrop are left as they are.
    /// </summary>
    public void Reset()
    {
        _troopSoldiersMap.Clear();
        _dropedSoldierNums.Clear();
        dropedSoldiers.Clear();
        HeroManager.Clear();
        dropedHero = null;

        if (_heroInfo != null)
        {
            InitSkillInfo(_heroInfo);
        }

        for (int i = 0; i < _troopInfos.Count; i++)
        {
            // Zero-count types are skipped here, but still get a count entry so _dropedSoldierNums
            // stays parallel with _troopInfos.
            if (_troopInfos[i].number == 0)
            {
                _dropedSoldierNums.Add(0);
                continue;
            }
            TroopSoldiers info = new TroopSoldiers();
            info.soldierType = _troopInfos[i].type;
            info.soldierNum = _troopInfos[i].number;
            info.lv = _troopInfos[i].lv;
            info.role = _role;
            _troopSoldiersMap[_troopInfos[i].type] = info;
            _dropedSoldierNums.Add(0);
        }

        _dropedSoldierCount = 0;
    }

    /// <summary>
    /// A null info leaves any earlier hero state unchanged. Equipment is looked up in the role's
    /// inventory by the hero's EquipmentIndex.
    /// </summary>
    public void InitHeroInfo(HeroInfo info)
    {
        if (info == null)
        {
            return;
        }

        _heroInfo = new HeroInfo();
        _heroInfo.HeroName = info.HeroName;
        info.CopyTo(_heroInfo);

        InitSkillInfo(_heroInfo);
        _equipmentInfo = _role.InvetoryManager.GetEquipmentInfo(_heroInfo.EquipmentIndex);
    }

    /// <summary>
    /// Uses the given equipment directly instead of looking it up, and has no null check on info.
    /// </summary>
    public void InitHeroInfo(HeroInfo info, EquipmentInfo equipmentInfo)
    {
        _heroInfo = new HeroInfo();
        _heroInfo.HeroName = info.HeroName;
        info.CopyTo(_heroInfo);

        InitSkillInfo(_heroInfo);
        _equipmentInfo = equipmentInfo;
    }

    /// <summary>
    /// Always exactly two slots, built for indices 0 and 1 from the hero's name and level.
    /// </summary>
    void InitSkillInfo(HeroInfo attackHeroInfo)
    {
        _skillInfos = new SkillInfo[2];
        for (int i = 0; i < _skillInfos.Length; i++)
        {
            _skillInfos[i] = SkillInfo.CreateSkillInfo(attackHeroInfo.HeroName, i, attackHeroInfo.Level);
        }
    }

    /// <summary>
    /// Used count is maximum minus still available; for example, max 3 and available 1 gives 2.
    /// Returns 0 before the hero is dropped or for an out-of-range idx.
    /// </summary>
    public int GetUsedSkillNum(int idx)
    {
        if (_heroInfo == null || dropedHero == null || idx < 0 || idx >= dropedHero.TotalSkillTypeCount)
        {
            return 0;
        }

        int availableCount = dropedHero.GetSkillAvailableCount(idx);
        int maxAvailableCount = dropedHero.GetSkillMaxvAilableCount(idx);
        return maxAvailableCount - availableCount;
    }

    /// <summary>
    /// A dead hero still counts as present until its death animation ends. With no hero and no
    /// dropped soldiers this returns true, and clan troops not yet spawned are not considered.
    /// </summary>
    public bool AllTroopsDead()
    {
        if (dropedHero != null && !dropedHero.isDeadInTroop)
        {
            return false;
        }

        if (dropedHero != null && dropedHero.isDeadInTroop)
        {
            BehaviorDeath behavior = dropedHero.controllerHero.GetBehavior(typeof(BehaviorDeath)) as BehaviorDeath;
            if (!behavior.IsAnimEnd())
            {
                return false;
            }
        }

        foreach (Soldier unit in dropedSoldiers)
        {
            if (!unit.IsDead())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Ignores the hero; with nothing dropped it returns true.
    /// </summary>
    public bool AllSoldierDead()
    {
        foreach (Soldier unit in dropedSoldiers)
        {
            if (!unit.IsDead())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each dead soldier is dismantled and then removed; i-- makes sure the element that shifts
    /// into slot i is checked too.
    /// </summary>
    public void ClearDeadedSoldier()
    {
        for (int i = 0; i < dropedSoldiers.Count; i++)
        {
            if (dropedSoldiers[i].IsDead())
            {
                dropedSoldiers[i].Dismantle();
                dropedSoldiers.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Living soldiers are killed but stay in dropedSoldiers, and the hero is only hidden, not
    /// killed.
    /// </summary>
    public void ClearTroops()
    {
        for (int i = 0; i < dropedSoldiers.Count; i++)
        {
            if (!dropedSoldiers[i].IsDead())
            {
                dropedSoldiers[i].Kill(false);
            }
        }

        if (dropedHero != null)
        {
            dropedHero.SetVisiable(false, false);
        }

        Level.Instance.unitManager.ClearBullet();
    }

    /// <summary>
    /// Checked in order: a hero not yet dropped; a live dropped hero with any skill use left; any
    /// own pool with soldiers left; clan troops not yet dropped. The skill counts are the cached
    /// values in _skillInfos, which GetSkillInfos refreshes from the hero.
    /// </summary>
    public bool HasTroopCanDroop()
    {
        if (_heroInfo != null && dropedHero == null)
        {
            return true;
        }

        if (dropedHero != null && dropedHero.HP > 0)
        {
            foreach (SkillInfo skillInfo in _skillInfos)
            {
                if (skillInfo.skillAvailableCount > 0)
                {
                    return true;
                }
            }
        }

        foreach (KeyValuePair<int, TroopSoldiers> pair in _troopSoldiersMap)
        {
            if (pair.Value.soldierNum > 0)
            {
                return true;
            }
        }

        if (_clanTroopInfos != null)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The same building type can be added more than once.
    /// </summary>
    public void AddDestroyedBuilding(BuildingType buildingType)
    {
        _hasDestroyedBuilding.Add(buildingType);
    }

    /// <summary>
    /// Returns the stored list itself, so changes by the caller affect this object.
    /// </summary>
    public List<BuildingType> GetDestroyedBuildings()
    {
        return _hasDestroyedBuilding;
    }

    public bool HasDropedInBattle()
    {
        return dropedHero != null || dropedSoldiers.Count > 0;
    }

    /// <summary>
    /// Returns the stored list, not a copy.
    /// </summary>
    public List<DropedTroopInfo> GetTroopInfos()
    {
        return _troopInfos;
    }

    public List<DropedTroopInfo> GetClanTroopInfos()
    {
        return _clanTroopInfos;
    }

    /// <summary>
    /// Expects a known type; the Dictionary indexer throws KeyNotFoundException otherwise. Check
    /// first with HasSoldier.
    /// </summary>
    public int GetSoldierNum(int soldierType)
    {
        return _troopSoldiersMap[soldierType].soldierNum;
    }

    public int GetDropedSoldierNum()
    {
        return _dropedSoldierCount;
    }

    public bool HasSoldier(int soldierType)
    {
        return _troopSoldiersMap.ContainsKey(soldierType);
    }

    public HeroInfo GetHeroInfo()
    {
        return _heroInfo;
    }

    public EquipmentInfo GetEquipmentInfo()
    {
        return _equipmentInfo;
    }

    /// <summary>
    /// Refreshes the cached counts from the dropped hero if there is one, otherwise from the
    /// HeroInfo's skill data. Returns null if no hero info was ever set.
    /// </summary>
    public SkillInfo[] GetSkillInfos()
    {
        if (dropedHero != null)
        {
            for (int i = 0; i < _skillInfos.Length; i++)
            {
                _skillInfos[i].skillAvailableCount = dropedHero.GetSkillAvailableCount(i);
            }
        }
        else if (_heroInfo != null)
        {
            for (int i = 0; i < _skillInfos.Length; i++)
            {
                HeroSkillInfoMacro info = _heroInfo.GetSkillInfo(i);
                if (info != null)
                {
                    _skillInfos[i].skillAvailableCount = info.SkillCount;
                }
            }
        }
        return _skillInfos;
    }

    /// <summary>
    /// Returns the first slot with a matching type, or null.
    /// </summary>
    public SkillInfo GetSkillInfo(int skillType)
    {
        for (int i = 0; i < _skillInfos.Length; i++)
        {
            if (_skillInfos[i].heroSkillType == skillType)
            {
                return _skillInfos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the slot index for use with the hero's per-index skill calls, or -1 when absent.
    /// </summary>
    public int GetSkillIdx(int skillType)
    {
        for (int i = 0; i < _skillInfos.Length; i++)
        {
            if (_skillInfos[i].heroSkillType == skillType)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Stops the pre-fight track and starts the fight track looping.
    /// </summary>
    void SetFirstDrop()
    {
        _bFirstDrop = true;
        AudioManager.Instance.StopClip("bg_pre_fight");
        AudioManager.Instance.PlayClip("bg_fight", AudioManager.AudioType.bg, true);
    }

    /// <summary>
    /// An unknown type returns null without feedback. An empty pool shows the all-deployed hint and
    /// returns null. A successful drop scatters the soldier up to 2.5 units in a random direction,
    /// bumps the per-entry and total counts, and removes one soldier from the camp.
    /// </summary>
    public Soldier DropASoldier(int soldierType, Vector3 pos)
    {
        if (!_troopSoldiersMap.ContainsKey(soldierType))
        {
            return null;
        }

        if (_troopSoldiersMap[soldierType].soldierNum <= 0)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_COMBAT_DEPLOY_ALL"), LeTextAnimatorManager.Red, false, 0f);
            return null;
        }

        Soldier soldierUnit = _troopSoldiersMap[soldierType].CreateSoldier(pos);
        if (soldierUnit != null)
        {
            if (!_bFirstDrop)
            {
                SetFirstDrop();
            }

            Vector3 offsetDir = Quaternion.Euler(new Vector3(0, MelnoRel.Replays.Random.Range(-180.0f, 180.0f), 0)) * Vector3.forward;
            soldierUnit.SetPositionImmediate(soldierUnit.Position + offsetDir * MelnoRel.Replays.Random.Range(0.0f, 2.5f));

            dropedSoldiers.Add(soldierUnit);
            // FindIndex returns the first matching entry, so if a type appears twice the count
            // goes to the first one.
            int idx = _troopInfos.FindIndex(delegate(DropedTroopInfo tmp)
            {
                return tmp.type == soldierType;
            });
            if (idx >= 0)
            {
                _dropedSoldierNums[idx] += 1;
            }
            _dropedSoldierCount++;
            _role.CampManager.RemoveSoldier(soldierType);

            soldierUnit.SetDrop(new Vector3(-30.0f, 45.0f, 0.0f), 6.0f, 0.15f);
            soldierUnit.PlayPreLoadFx(FxPool.PreLoadFxName.dropSoldier);

            AudioManager.Instance.PlayClip("sfx_" + soldierUnit.UnitName.ToLower() + "_deployed", AudioManager.AudioType.sfx);
            if (soldierUnit.soldierType == 4)
            {
                CameraShakeManager.Instance.playShake(CameraShakeManager.ShakeLevel.medium, 1.0f, 5);
            }
        }

        return soldierUnit;
    }

    /// <summary>
    /// Works at most once per battle: _startDropClan stays true after the first call. The actual
    /// spawning runs over time in DropClanTask, which Level hosts as a coroutine.
    /// </summary>
    public bool DropClan(Vector3 pos)
    {
        if (_startDropClan || _clanTroopInfos == null)
        {
            return false;
        }
        _startDropClan = true;
        _dropClanPos = pos;

        AttackViewInterfaceBase interfaceBase = Level.Instance.interfaceView as AttackViewInterfaceBase;
        if (interfaceBase != null)
        {
            interfaceBase.IsClanDroped = true;
        }
        Level.Instance.StartCoroutine(DropClanTask());
        return true;
    }

    /// <summary>
    /// Recreates a single recorded clan drop at the exact recorded position, with no random offset
    /// or drop animation. It uses the first clan entry of that type and does not reduce any clan
    /// count. Expects _clanTroopInfos to still be set.
    /// </summary>
    public void DropClanInReplay(int soldierType, Vector3 pos)
    {
        foreach (DropedTroopInfo troopInfo in _clanTroopInfos)
        {
            if (troopInfo.type != soldierType)
            {
                continue;
            }
            

            Soldier soldier = SoldierFactory.CreateTroop(_role, pos, troopInfo.type, troopInfo.lv);
            soldier.SetVisiable(true, false);

            soldier.PlayPreLoadFx(FxPool.PreLoadFxName.dropSoldier);

            _dropedSoldierCount++;
            dropedSoldiers.Add(soldier);
            soldier.AttackTarget();

            MsgCenter.GamePlayCenter.SendMsg(new MsgUnit(MsgUnitDefine.onDrop, soldier));
            break;
        }
    }

    private bool _startDropClan = false;
    float _dropClanTimer = 0.0f;
    Vector3 _dropClanPos = Vector3.zero;
    #region dropClanTask
    /// <summary>
    /// Spawns each clan entry's number of soldiers one by one, 0.05 s apart, all around
    /// _dropClanPos. For example, entries of 5 and 3 give 8 soldiers over about 0.4 s. Clearing the
    /// list at the end turns off the clan branch in HasTroopCanDroop.
    /// </summary>
    IEnumerator DropClanTask()
    {
        foreach (DropedTroopInfo troopInfo in _clanTroopInfos)
        {
            int index = 0;
            while (index < troopInfo.number)
            {
                Soldier soldier = SoldierFactory.CreateTroop(_role, _dropClanPos, troopInfo.type, troopInfo.lv);
                soldier.SetVisiable(true, false);

                soldier.SetDrop(new Vector3(-30.0f, 45.0f, 0.0f), 6.0f, 0.15f);
                soldier.PlayPreLoadFx(FxPool.PreLoadFxName.dropSoldier);

                Vector3 offsetDir = Quaternion.Euler(
                     new Vector3(0, MelnoRel.Replays.Random.Range(-180.0f, 180.0f), 0)) * Vector3.forward;
                soldier.SetPositionImmediate(soldier.Position + offsetDir * MelnoRel.Replays.Random.Range(0.0f, 2.5f));
                _dropedSoldierCount++;
                dropedSoldiers.Add(soldier);

                soldier.AttackTarget();
                // Recorded only outside replay and after the scatter offset is applied, so the
                // stored position is where the soldier actually landed. DropClanInReplay then
                // recreates it there.
                if (!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
                {
                    Level.Instance.gameScene.replay.AddOp(new ReplayOp(OpType.DropClanTroop, soldier.Position,
                        Level.Instance.levelTime, soldier.soldierType, 0));
                }
                MsgCenter.GamePlayCenter.SendMsg(new MsgUnit(MsgUnitDefine.onDrop, soldier));
                yield return new WaitForSeconds(0.05f);

                index++;
            }
        }
        _clanTroopInfos = null;
    }
    #endregion

    /// <summary>
    /// State for a scripted drop event, advanced by UpdateDropEvent; _dropEventCurSoldierIdx walks
    /// both lists in step.
    /// </summary>
    bool _bDropEvent = false;
    List<int> _dropEventSoldierTypes;
    List<int> _dropEventSoldiersNum;
    int _dropEventCurSoldierIdx = 0;
    float _dropSoldierEventInterval = 0.0f;
    ControllerSoldier.CommandType _dropSoldierCmd = ControllerSoldier.CommandType.Move2Camp;
    Vector3 _dropDoldierPos = Vector3.zero;
    float _dropEventTimer = 0.0f;

    public bool IsDropEvent()
    {
        return _bDropEvent;
    }

    public void DropAllSoldiersAttackBuilding(List<int> soldierTypes, List<int> soldiersNum, float IntervalTime, Vector3 pos)
    {
        DropAllSoldiersEvent(soldierTypes, soldiersNum, IntervalTime, pos, ControllerSoldier.CommandType.AutoAttackTarget);
    }

    public void DropAllSoldiersReinforce(List<int> soldierTypes, List<int> soldiersNum, float IntervalTime, Vector3 pos)
    {
        DropAllSoldiersEvent(soldierTypes, soldiersNum, IntervalTime, pos, ControllerSoldier.CommandType.Move2Camp);
    }

    /// <summary>
    /// Stores the caller's lists by reference, and UpdateDropEvent decrements soldiersNum in place.
    /// The drop position is flattened to y = 0. Only a non-empty type list starts the event, and
    /// the zero timer makes the first soldier drop on the next update.
    /// </summary>
    void DropAllSoldiersEvent(List<int> soldierTypes, List<int> soldiersNum, float IntervalTime, Vector3 pos, ControllerSoldier.CommandType cmd)
    {
        _dropEventSoldierTypes = soldierTypes;
        _dropEventSoldiersNum = soldiersNum;
        _dropSoldierEventInterval = IntervalTime;
        _dropSoldierCmd = cmd;
        _dropDoldierPos = pos;
        _dropDoldierPos.y = 0;
        _dropEventTimer = 0.0f;
        _dropEventCurSoldierIdx = 0;
        if (_dropEventSoldierTypes != null && _dropEventSoldierTypes.Count > 0)
        {
            _bDropEvent = true;
        }
    }

    /// <summary>
    /// Drops one soldier per interval, skipping types whose count has reached zero, and stops once
    /// the index passes the end. For example, with interval 0.2 and counts [2,0,1], drops happen at
    /// about 0, 0.2 and 0.4 s and the event ends at 0.6 s. Soldiers are created at level 0 and not
    /// added to the dropped counts.
    /// </summary>
    public void UpdateDropEvent(float dt)
    {
        if (!_bDropEvent)
        {
            return;
        }

        if (_dropEventTimer > 0)
        {
            _dropEventTimer -= dt;
        }
        if (_dropEventTimer <= 0)
        {
            _dropEventTimer = _dropSoldierEventInterval;

            // Bounds use the count list's length, so the type list must be at least as long.
            if (_dropEventCurSoldierIdx >= _dropEventSoldiersNum.Count)
            {
                _bDropEvent = false;
                return;
            }

            while (_dropEventSoldiersNum[_dropEventCurSoldierIdx] <= 0)
            {
                _dropEventCurSoldierIdx++;
                if (_dropEventCurSoldierIdx >= _dropEventSoldiersNum.Count)
                {
                    _bDropEvent = false;
                    return;
                }
            }

            int soldierType = _dropEventSoldierTypes[_dropEventCurSoldierIdx];
            _dropEventSoldiersNum[_dropEventCurSoldierIdx]--;
            Soldier soldierUnit = SoldierFactory.CreateTroop(_role, _dropDoldierPos, soldierType, 0);
            soldierUnit.SetVisiable(true, false);
            
            soldierUnit.SetDrop(new Vector3(-30.0f, 45.0f, 0.0f), 6.0f, 0.15f);
            soldierUnit.PlayPreLoadFx(FxPool.PreLoadFxName.dropSoldier);

            Vector3 offsetDir = Quaternion.Euler(
                 new Vector3(0, MelnoRel.Replays.Random.Range(-180.0f, 180.0f), 0)) * Vector3.forward;
            soldierUnit.SetPositionImmediate(soldierUnit.Position + offsetDir * MelnoRel.Replays.Random.Range(0.0f, 2.5f));
            
            dropedSoldiers.Add(soldierUnit);

            // Move2Camp adds the soldier to the camp manager, and AutoAttackTarget sends it to
            // attack; any other command leaves it idle.
            switch(_dropSoldierCmd)
            {
                case ControllerSoldier.CommandType.Move2Camp:
                    _role.CampManager.AddSoldierUnsafe(soldierUnit);
                    break;
                case ControllerSoldier.CommandType.AutoAttackTarget:
                    soldierUnit.AttackTarget();
                    break;
            }
        }
    }

    /// <summary>
    /// Clears and refills the caller's list with only the types that had at least one drop from own
    /// pools, each count narrowed to short. Clan and event drops are not included.
    /// </summary>
    public void GetDropedSoliderNums(List<DropedTroopInfo> dropedTroopInfos)
    {
        dropedTroopInfos.Clear();
        for (int i = 0; i < _troopInfos.Count; i++)
        {
            if (_dropedSoldierNums[i] <= 0)
            {
                continue;
            }
            DropedTroopInfo dropedTroopInfo = new DropedTroopInfo(_troopInfos[i].type, (short)_dropedSoldierNums[i], _troopInfos[i].lv);
            dropedTroopInfos.Add(dropedTroopInfo);
        }
    }

    /// <summary>
    /// Requires a dropped hero. The type, level and exp are narrowed to byte and UInt16, and each
    /// skill's cooldown start is divided by 1000.
    /// </summary>
    public DropedHeroInfo GetDropedHeroInfo()
    {
        DropedHeroInfo dropedHeroInfo = new DropedHeroInfo();
        dropedHeroInfo.type = (byte)dropedHero.HeroName;
        dropedHeroInfo.lv = (byte)dropedHero.HeroLevel;
        dropedHeroInfo.exp = (UInt16)dropedHero.CurrentExp;
        dropedHeroInfo.life = dropedHero.HP;
        Message.HeroSkillInfoMacro[] tmp = new HeroSkillInfoMacro[dropedHero.skillInfoList.Length];
        for (int i = 0; i < dropedHero.skillInfoList.Length; i++)
        {
            tmp[i] = new HeroSkillInfoMacro(dropedHero.skillInfoList[i].heroSkillType,
                dropedHero.skillInfoList[i].skillAvailableCount,
                dropedHero.skillInfoList[i].skillCollDownStartTimer / 1000);
        }
        dropedHeroInfo.skillInfos = tmp;

        return dropedHeroInfo;
    }

    /// <summary>
    /// Allowed once per battle and only after InitHeroInfo. The stored HeroInfo is copied onto the
    /// new hero, then the equipment is added.
    /// </summary>
    public HeroBase DropHero(int soldierType, Vector3 pos)
    {
        if (dropedHero != null)
        {
            DebugLog.LogWarning("hero has droped.");
            return null;
        }

        if (_heroInfo == null)
        {
            DebugLog.LogWarning("no hero");
            return null;
        }

        if (!_bFirstDrop)
        {
            SetFirstDrop();
        }

        dropedHero = HeroFactory.CreateHero(_role, _heroInfo.HeroName, pos);
        dropedHero.SetVisiable(true, false);
        _heroInfo.CopyTo(dropedHero);
        if (_equipmentInfo != null)
        {
            dropedHero.EquipmentPackage.AddEquipment(_equipmentInfo);
        }

        dropedHero.PlayFx("DropHero");
        AudioManager.Instance.PlayClip("sfx_hero_deployed", AudioManager.AudioType.sfx, false, true);
        AudioManager.Instance.PlayClip("vfx_" + dropedHero.HeroName.ToString().ToLower() + "_deployed", AudioManager.AudioType.vfx, false, true);

        return dropedHero;
    }

    /// <summary>
    /// Finds the skill slot by type, then checks pos according to the slot's input type. In a live
    /// game, a point outside the nav mesh is rejected for any skill that needs a target. A valid
    /// point, or any point during replay, sets the target and fires the skill. An invalid
    /// destPointWithCallBack point shows the deploy-limit hint. Any other invalid point makes the
    /// hero move toward pos to cast, and the method returns false.
    /// </summary>
    public bool DropSkill(int skillType, Vector3 pos)
    {
        if (dropedHero == null)
        {
            return false;
        }

        if (_skillInfos == null)
        {
            return false;
        }

        int index = -1;
        for (int i = 0; i < _skillInfos.Length; i++)
        {
            if (_skillInfos[i].heroSkillType == skillType)
            {
                index = i;
                break;
            }
        }

        BuildingBase destBuilding = null;
        bool bPointIsValid = false;
        switch (_skillInfos[index].inputType)
        {
            case SkillInfo.WantedInputType.none:
                bPointIsValid = true;
                break;
            case SkillInfo.WantedInputType.destPoint:
                bPointIsValid = true;
                break;
            case SkillInfo.WantedInputType.destPointWithCallBack:

                Vector3 tmpPos = Vector3.zero;
                bPointIsValid = Level.Instance.gameScene.CanDropIn(pos, out tmpPos, true);
                break;
            case SkillInfo.WantedInputType.destGroundPoint:
                // Does not stop at the first match, so when polygons overlap, the last one
                // containing pos decides whether it is ground.
                List<SolroVel.NavPoly> navPolys = Level.Instance.gameScene.GetNavMesh().NavPolys;
                if (navPolys != null)
                {
                    foreach (SolroVel.NavPoly poly in navPolys)
                    {
                        if (poly.IsInPoly(pos))
                        {
                            bPointIsValid = poly.IsFlag(Level.Instance.gameScene.GetFlagByName("ground"));
                        }
                    }
                }
                break;
            case SkillInfo.WantedInputType.destBuilding:
            case SkillInfo.WantedInputType.DestDefenseBuilding:
                dropedHero.getBeSelectedBuildings((int)_skillInfos[index].inputType, ref destBuilding, ref bPointIsValid, pos);
                break;
        }

        if (!Level.Instance.IsReplay() && !Level.Instance.gameScene.InNavMeshRange(pos))
        {
            if (_skillInfos[index].inputType != SkillInfo.WantedInputType.none)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_SKILL_IS_POINT_NOT_IN_MAP"), LeTextAnimatorManager.Red, true);
                return false;
            }            
        }
        if (bPointIsValid || Level.Instance.IsReplay())
        {
            if (_skillInfos[index].inputType != SkillInfo.WantedInputType.none)
            {
                dropedHero.setSkillDestPoint(pos);
            }
            dropedHero.setSkillDestBuilding(destBuilding);
            return dropedHero.UseSkill(index);
        }
        if (_skillInfos[index].inputType == SkillInfo.WantedInputType.destPointWithCallBack)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_COMBAT_DEPLOY_LIMITATION"), LeTextAnimatorManager.Red, false, 0.0f);
            return false;
        }
        
        // Reaches the hero through Level.Instance.AttackRole rather than this object's dropedHero,
        // then issues MoveToExecSkill toward pos.
        Level.Instance.AttackRole.Troops.dropedHero.controllerHero.CurrentCommandParm.destPoint = pos;
        Level.Instance.AttackRole.Troops.dropedHero.controller.Command((int)ControllerHero.CommandType.MoveToExecSkill);
        return false;
    }
}
