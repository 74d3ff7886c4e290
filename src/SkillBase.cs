using AutoGenerate.Type;

/// <summary>
/// A hero skill while it runs. DoExec starts it and puts it on the hero's SkillUpdateManager,
/// which calls Update until DoExecuteEnd; the time it has run counts toward its total time.
/// </summary>
public abstract class SkillBase
{
    public readonly HeroBase sourceHero;

    /// <summary>
    /// The source of the buffs this skill adds, so they can be removed when it ends.
    /// </summary>
    public readonly UnitBuffAffectSource unitBuffAffectSource = new UnitBuffAffectSource();

    private bool _run;
    private float _runTime;

    protected SkillBase(HeroBase source)
    {
        sourceHero = source;
    }

    public abstract HeroSkill SkillType { get; }

    public bool IsRun()
    {
        return _run;
    }

    /// <summary>
    /// Seconds the skill lasts; 0 for one that acts at once.
    /// </summary>
    public virtual float GetSkillTotalTime()
    {
        return 0f;
    }

    public float GetSkillRestTime()
    {
        return GetSkillTotalTime() - _runTime;
    }

    /// <summary>
    /// The hero's animation event that casts the skill; the callback is taken off the sprite so
    /// it casts once.
    /// </summary>
    public virtual void DoExecCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (sprite != null)
        {
            sprite.animationEventDelegate = null;
        }
        if (sourceHero.IsDead())
        {
            return;
        }
        DoExec();
    }

    public virtual void DoExec()
    {
        _run = true;
        _runTime = 0f;
        sourceHero.skillUpdateManager.registInupdateManager(this);
    }

    public virtual void DoExecuteEnd(bool bRemove = true)
    {
        _run = false;
        if (bRemove)
        {
            sourceHero.skillUpdateManager.removeInupdateManager(this);
        }
    }

    public virtual void Update(float dt)
    {
        _runTime += dt;
    }

    public virtual void OnGizmos()
    {
    }
}
