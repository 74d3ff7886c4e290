/*
 * Teleports the ninja to a point. DoExec sets the state to WaitToWarp and plays the start effect.
 * Each Update then waits while the hero's BehaviorPlayAnimationOnce is running. Warp then moves
 * the hero, plays the end effect and sound, and gives an attack command before the skill ends in
 * that same call.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 瞬移: once the ninja's warp clip has played, it vanishes and appears at the chosen point, and
/// attacks the building it was cast on.
/// </summary>
class SkillWarp : SkillBase
{
    public enum StateType
    {
        WaitToWarp,     //等待瞬移
        Warped,         //已瞬移
    }

    private readonly Vector3 _destPos;
    private readonly BuildingBase _destBuilding;
    /// <summary>
    /// Starting at Warped keeps Update idle until DoExec runs, and IsState also requires IsRun, so
    /// it is false before and after a cast.
    /// </summary>
    private StateType _state = StateType.Warped;

    public SkillWarp(HeroBase source, Vector3 destPos, BuildingBase destBuilding)
        : base(source)
    {
        _destPos = destPos;
        _destBuilding = destBuilding;
    }

    public override HeroSkill SkillType
    {
        get { return HeroSkill.Warp; }
    }

    public bool IsState(StateType state)
    {
        return IsRun() && _state == state;
    }

    public override void DoExec()
    {
        base.DoExec();
        _state = StateType.WaitToWarp;
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Wrap_start, 0);
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (_state != StateType.WaitToWarp)
        {
            return;
        }
        // If the hero has no such behavior, the warp happens on the first Update.
        BehaviorPlayAnimationOnce cast = sourceHero.controllerHero.GetBehavior(typeof(BehaviorPlayAnimationOnce)) as BehaviorPlayAnimationOnce;
        if (cast != null && cast.IsRun())
        {
            return;
        }
        Warp();
    }

    private void Warp()
    {
        // The state is set first, so that later Updates do nothing even when the hero turns out to
        // be dead.
        _state = StateType.Warped;
        if (sourceHero.IsDead())
        {
            DoExecuteEnd();
            return;
        }

        sourceHero.SetPositionImmediate(_destPos);
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Wrap_end, 0);
        AudioManager.Instance.PlayClip("vfx_ninja_skill_1_end");

        // If the target is gone or at level 0, the hero falls back to attacking whatever it finds.
        if (_destBuilding != null && !_destBuilding.IsDestroyedOrLevel0())
        {
            sourceHero.controllerHero.CurrentCommandParm.destBuilding = _destBuilding;
            sourceHero.controllerHero.Command((int)ControllerHero.CommandType.AttackTarget);
        }
        else
        {
            sourceHero.controllerHero.Command((int)ControllerHero.CommandType.AutoAttackTarget);
        }
        DoExecuteEnd();
    }
}
