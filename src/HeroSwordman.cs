using UnityEngine;

using Type = AutoGenerate.Type;

/// <summary>
/// Swordman hero: the energy wave cuts through the buildings on its way; the command sends every troop at one building and heals them while it lasts.
/// </summary>
internal class HeroSwordman : HeroBase
{
    /// <summary>
    /// These are skill indexes (0 and 1), not HeroSkill type ids.
    /// </summary>
    private enum SillTypeList
    {
        energyWave = 0,
        command,
    }

    private BuildingBase _commandBuilding;

    public HeroSwordman(Role role, Vector3 pos) : base(role, pos)
    {
        DebugLog.Log("on create swordman");
    }

    public override int GetLife(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(level).Life;
    }

    public override int GetHeroTitle(int level)
    {
        return (int)CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(level).HeroTitle;
    }

    public override float GetDamagePerAttack(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(level).DamagePerAttack;
    }

    public override float GetAttackPerSecond(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(level).AttackPerSecond;
    }

    public override int GetExp(int level)
    {
        if (level <= 0 || level > MaxLevel)
            return 0;
        return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(level).Exp;
    }

    public override int Speed
    {
        get { return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(HeroLevel).Speed; }
    }

    public override int MaxLevel { get { return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.HeroSwordmanPropertyList.Count; } }

    public override Type.HeroName HeroName { get { return Type.HeroName.Swordman; } }

    public override int SkillIndexToType(int index) { return index == 0 ? (int)Type.HeroSkill.EnergyWave : (int)Type.HeroSkill.Command; }

    public override int TotalSkillTypeCount { get { return 2; } }

    public override float CuringSpeed { get { return CharacterDefineData.Instance.Manager.HeroSwordmanPropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed; } }

    protected override long SkillBattleCollDownTotalTime(int index)
    {
        switch (index)
        {
            case (int)SillTypeList.energyWave:
                return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
            case (int)SillTypeList.command:
                return CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
        }
        return 0;
    }

    /// <summary>
    /// The energy wave leaves on the cast clip's event frame; the command marks its building at
    /// once and rallies the troops to it.
    /// </summary>
    public override SkillBase ExecuteSkill(int typeIndex)
    {
        base.ExecuteSkill(typeIndex);

        switch (typeIndex)
        {
            case (int)SillTypeList.energyWave:
            {
                SkillEnergyWave wave = new SkillEnergyWave(this, skillDestPoint);
                SetFaceDir(skillDestPoint - Position);
                animatedSprite.animationEventDelegate = wave.DoExecCallback;
                controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);
                return wave;
            }
            case (int)SillTypeList.command:
            {
                _commandBuilding = skillDestBuilding;
                animatedSprite.animationEventDelegate = null;
                controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim2);
                SkillCommand command = new SkillCommand(this, skillDestBuilding);
                command.DoExec();
                command.ForceAttack();
                return command;
            }
        }
        return null;
    }

    /// <summary>
    /// A building's fall orders the command's troops again; the fall of its own building ends it.
    /// </summary>
    public override void OnBuildingMsg(MsgBase note)
    {
        MsgBuilding msg = note as MsgBuilding;
        SkillCommand command = skillUpdateManager.GetSkill(Type.HeroSkill.Command) as SkillCommand;
        if (msg != null && msg.msgType == MsgBuildingDefine.Destroyed && command != null && command.IsRun())
        {
            command.ForceAttack();
        }
    }

    /// <summary>
    /// Takes the command's mark off its building when the command ends.
    /// </summary>
    public void StopDestBuildingPs()
    {
        if (_commandBuilding != null && !_commandBuilding.IsDestroyedOrLevel0())
        {
            _commandBuilding.ShowAttackTargetHint(false);
        }
        _commandBuilding = null;
    }

    /// <summary>
    /// select skill: both skills wait for the tap that aims them.
    /// </summary>
    public override bool OnSelectSkill(SkillInfo info, out string hintText)
    {
        base.OnSelectSkill(info, out hintText);
        return true;
    }
}
