/*
 * Queues two kinds of deferred work for game units and runs them in batches, and replays recorded
 * unit operations. Drop requests collect in one list until ProcessDropUnitEvent invokes each
 * stored delegate with its position and empties the list. Controllers whose behaviour has ended
 * call RequestDoNextBehavior. ProcessRequest later lets a few of the oldest queued controllers
 * choose their next behaviour once the scene's navmesh is ready. The ReplayOp_ methods look up a
 * unit from the given id and push the recorded move, attack, heal or trap action into that unit's
 * behaviour or controller command.
 */
using System;
using System.Collections.Generic;
using MelnoRel.Replays;
using UnityEngine;

public class ControllerManager
{
    /// <summary>
    /// Pending drop requests in arrival order; only ProcessDropUnitEvent and ClearProcessRequest
    /// empty it.
    /// </summary>
    private readonly List<DropUnitEvent> _requestDropEvent = new List<DropUnitEvent>();
    /// <summary>
    /// First-in, first-out queue of controllers waiting for DoNextBehavior; RequestDoNextBehavior
    /// keeps at most one entry per controller.
    /// </summary>
    private readonly List<BehavirorRequestInfo> _requestInfos = new List<BehavirorRequestInfo>();

    public void RequestDropUnitEvent(DropUnitEvent e)
    {
        _requestDropEvent.Add(e);
    }

    /// <summary>
    /// The loop rereads Count on each pass, so a delegate that queues another drop has it invoked
    /// in this same call, before the Clear.
    /// </summary>
    public void ProcessDropUnitEvent()
    {
        for (int i = 0; i < _requestDropEvent.Count; i++)
        {
            _requestDropEvent[i].del.Invoke(_requestDropEvent[i].pos);
        }
        _requestDropEvent.Clear();
    }

    /// <summary>
    /// A controller already queued keeps its earlier place and is not added twice. Controllers call
    /// this on every Update while their behaviour is not running, and this check keeps them from
    /// filling the queue.
    /// </summary>
    public void RequestDoNextBehavior(ControllerBase controller)
    {
        int pos = -1;
        var count = _requestInfos.Count;
        for (int index = 0; index < count; index++)
        {
            var info = _requestInfos[index];
            if (info.controller == controller)
            {
                pos = index;
                break;
            }
        }
        if (pos >= 0)
        {
            return;
        }
        _requestInfos.Add(new BehavirorRequestInfo(controller));
    }

    /// <summary>
    /// Removes the first matching entry, which is the only one because RequestDoNextBehavior never
    /// adds duplicates.
    /// </summary>
    public void RemoveDoNextBehavior(ControllerBase controller)
    {
        var count = _requestInfos.Count;
        for (int index = 0; index < count; index++)
        {
            var info = _requestInfos[index];
            if (info.controller == controller)
            {
                _requestInfos.RemoveAt(index);
                break;
            }
        }
    }

    /// <summary>
    /// Discards all pending behaviour and drop requests without running them.
    /// </summary>
    public void ClearProcessRequest()
    {
        _requestInfos.Clear();
        _requestDropEvent.Clear();
    }

    /// <summary>
    /// Nothing runs, and the queue is kept whole, while wall-linked buildings are updating or while
    /// the navmesh is missing or its separation polys are incomplete.
    /// </summary>
    public void ProcessRequest()
    {
        if (Level.Instance.gameScene.bUpdateWallLinkedBuilding)
        {
            return;
        }

        if (Level.Instance.gameScene.GetNavMesh() == null
            || !Level.Instance.gameScene.GetNavMesh().IsSeparationPolyComplete())
        {
            return;
        }

        int total = _requestInfos.Count;
        if (total == 0)
        {
            return;
        }

        // _processCount is left over from the previous call, so it is clamped to the queue length
        // first; with 2 waiting and a limit of 5, both run and RemoveRange removes 2.
        if (_processCount > total)
        {
            _processCount = total;
        }

        // Entries are removed only after the loop, so indices stay stable while each controller
        // picks its next behaviour.
        for (int i = 0; i < _processCount; i++)
        {
            _requestInfos[i].controller.DoNextBehavior();
        }

        _requestInfos.RemoveRange (0, _processCount);

        // The batch size for the next call shrinks as the navmesh grows: 1200 divided by the poly
        // count, held between 1 and 5. For example, 300 polys gives 4, 1000 gives 1, and 100 gives
        // 12, which is capped to 5.
        int polyNumber = Level.Instance.gameScene.GetNavMesh().GetPolyListCount();
        int fastCound = 1200/polyNumber;

        _processCount = Math.Max(1, fastCound);
        _processCount = Math.Min(5, _processCount);
    }

    public bool HasRequestNotProcess()
    {
        return _requestInfos.Count > 0;
    }

    /// <summary>
    /// Batch size for ProcessRequest; it starts at 5 and is recomputed after each batch.
    /// </summary>
    private int _processCount = 5;

    public class BehavirorRequestInfo
    {
        public BehavirorRequestInfo(ControllerBase controller)
        {
            this.controller = controller;
        }

        public ControllerBase controller;
    }

    /// <summary>
    /// One deferred drop: the callback, and the world position it receives when
    /// ProcessDropUnitEvent runs.
    /// </summary>
    public class DropUnitEvent
    {
        public DelDropUnit del;
        public Vector3 pos;

        public DropUnitEvent(DelDropUnit del, Vector3 pos)
        {
            this.del = del;
            this.pos = pos;
        }
    }

    public delegate void DelDropUnit(Vector3 pos);

    public class HitParam
    {
        [Flags]
        public enum ParamFlag
        {
            CriticalHit = 1 << 0,
            FrozenHit = 1 << 1,
            SilenceHit = 1 << 2,
        }
        public ParamFlag paramFlag;

        public HitParam()
        {
        }

        /// <summary>
        /// Clears every flag so the same object can describe the next hit.
        /// </summary>
        public void Reset()
        {
            paramFlag = 0;
        }

        /// <summary>
        /// True when any bit of the given flag is also set. With paramFlag CriticalHit|SilenceHit
        /// (5), asking for FrozenHit (2) gives 5 &amp; 2 = 0, so false.
        /// </summary>
        public bool IsSpecialHit(ParamFlag flag)
        {
            return (paramFlag & flag) > 0;
        }
    }

    /// <summary>
    /// The low 16 bits of id pick the unit and the high 16 bits pick a building, with 0xffff
    /// meaning none. For id 0x0003002A, unit 42 moves with building 3 as its target.
    /// ControllerPet.AddMoveOp writes 0xffff in the high half, so recorded pet moves carry no
    /// building.
    /// </summary>
    public void ReplayOp_MoveTo(Vector3 targetPos, int id)
    {
        int buildingId = ((id >> 16) & 0xffff);
        int unitId = (id & 0xffff);
        var unit = Level.Instance.unitManager.GetUnit(unitId);
        if (unit != null)
        {
            BuildingBase building = null;
            if (buildingId != 0xffff)
            {
                building = Level.Instance.DefendRole.GetBuilding(buildingId);
                if (building != null)
                {
                    unit.SelTargetBuilding(building);
                }
            }
            // building stays null when the high half is 0xffff or the lookup fails, and that null
            // is what SetAttackBuildingTarget receives.
            var behavior = unit.controller.GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
            if (behavior != null)
            {
                behavior.SetTarget(targetPos, false);
                behavior.SetAttackBuildingTarget(building);
                unit.controller.DoBehavior(behavior);
            }
        }
    }

    /// <summary>
    /// Uses the same id packing as ReplayOp_MoveTo, except for towers, where the high half is
    /// treated as a unit id.
    /// </summary>
    public void ReplayOp_AttackBuilding(int id, Vector3 attackPos, HitParam hitParam)
    {
        int buildingId = ((id >> 16) & 0xffff);
        int unitId = (id & 0xffff);
        var unit = Level.Instance.unitManager.GetUnit(unitId);
        if (unit != null)
        {
            // The hit parameters are handed over before the type branch, so every unit that is
            // found gets them, towers included.
            unit.ParseAttackOpHitParam(hitParam);

            if (unit.GetUnitType == Unit.UnitType.Soldier 
                || unit.GetUnitType == Unit.UnitType.Hero
                || unit.GetUnitType == Unit.UnitType.Pet)
            {
                BuildingBase building = Level.Instance.DefendRole.GetBuilding(buildingId);
                // Only one behaviour, range or melee, receives the forced building and position,
                // depending on how the unit attacks.
                if (unit.RangeAttack())
                {
                    var behavior = unit.controller.GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                    if (behavior != null)
                    {
                        behavior.SetForceAttackBuilding(building, attackPos);
                    }
                }
                else
                {
                    var behavior = unit.controller.GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                    if (behavior != null)
                    {
                        behavior.SetForceAttackBuilding(building, attackPos);
                    }
                }
                // Each controller type keeps its attack target in a different field, and that
                // target must be set before its attack command.
                if (unit is Soldier)
                {
                    var myController = unit.controller as ControllerSoldier;
                    if (myController != null)
                    {
                        myController.SetAttackBuildingTarget(building);
                        myController.Command((int)ControllerSoldier.CommandType.AttackTarget);
                    }
                }
                else if (unit is HeroBase)
                {
                    var myController = unit.controller as ControllerHero;
                    if (myController != null)
                    {
                        myController.CurrentCommandParm.destBuilding = building;
                        myController.Command((int)ControllerHero.CommandType.AttackTarget);
                    }
                }
                else if (unit is PetBase)
                {
                    var myController = unit.controller as ControllerPet;
                    if (myController != null)
                    {
                        myController.commandContext.targetBuilding = building;
                        myController.Command((int)ControllerPet.CommandType.Attack);
                    }
                }
            }
            else if (unit.GetUnitType == Unit.UnitType.Tower)
            {
                // For a tower, the upper half names a unit, which is looked up in the unit manager
                // rather than among buildings.
                var attkedUnit = Level.Instance.unitManager.GetUnit(buildingId);
                if (attkedUnit != null)
                {
                    var myController = unit.controller as ControllerTower;
                    if (myController != null)
                    {
                        myController.ForceAttack(attkedUnit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike the move and attack ops, id here is the plain unit id with no building half.
    /// </summary>
    public void ReplayOp_RecoverUnitHp(int id, int recoverHp)
    {
        int unitId = (id);
        var unit = Level.Instance.unitManager.GetUnit(unitId);
        if (unit != null)
        {
            unit.RecoverHp(recoverHp);
        }
    }

    /// <summary>
    /// Trap ops also use the plain unit id; a unit whose controller is not a ControllerTrap is
    /// ignored.
    /// </summary>
    public void ReplayOp_TrapExplode(int id)
    {
        int unitId = id;
        var unit = Level.Instance.unitManager.GetUnit(unitId);
        if (unit != null)
        {
            var myController = unit.controller as ControllerTrap;
            if (myController != null)
            {
                myController.Command((int)ControllerTrap.CommandTrapType.Explode);
            }
        }
    }

    public void ReplayOp_TrapWait(int id)
    {
        int unitId = id;
        var unit = Level.Instance.unitManager.GetUnit(unitId);
        if (unit != null)
        {
            var myController = unit.controller as ControllerTrap;
            if (myController != null)
            {
                myController.Command((int)ControllerTrap.CommandTrapType.Wait);
            }
        }
    }
}
