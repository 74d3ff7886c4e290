/*
 * Runs the hunter skill that puts the hero's pet into its wild state. DoExec plays the start
 * effect and calls EnterWild on a living pet. Update ends the skill once its rest time is used up
 * or the pet is missing or dead, and DoExecuteEnd calls OutWild and plays the end effect. The
 * duration comes from the table row for the hero's level.
 */
using AutoGenerate.Type;

/// <summary>
/// 狂野: the hunter's pet grows stronger and faster for a while. A pet summoned while it lasts
/// turns wild too.
/// </summary>
class SkillWild : SkillBase
{
    public SkillWild(HeroBase source)
        : base(source)
    {
    }

    public override HeroSkill SkillType
    {
        get { return HeroSkill.Wild; }
    }

    public override float GetSkillTotalTime()
    {
        return CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime;
    }

    public override void DoExec()
    {
        base.DoExec();
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Wild_start, 0);
        if (sourceHero.pet != null && !sourceHero.pet.IsDead())
        {
            sourceHero.pet.EnterWild();
        }
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (GetSkillRestTime() <= 0f || sourceHero.pet == null || sourceHero.pet.IsDead())
        {
            DoExecuteEnd();
        }
    }

    public override void DoExecuteEnd(bool bRemove = true)
    {
        base.DoExecuteEnd(bRemove);
        // The pet may be gone by the end, so OutWild is called only on one that exists; unlike in
        // DoExec, a dead pet is still told to leave.
        if (sourceHero.pet != null)
        {
            sourceHero.pet.OutWild();
        }
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Wild_end, 0);
    }
}
