/*
 * Gives the Wizzard hero its stats, skill cooldowns and skill casting. Every stat comes from the
 * HeroWizzardPropertyData row for a level. The per-level getters use the level they are passed,
 * while Speed and CuringSpeed use the current HeroLevel. Skill cooldowns come from separate
 * per-skill tables, looked up by HeroLevel. ExecuteSkill builds an ice armor, wires it to the
 * sprite's animation event and then starts the skill animation.
 */
using UnityEngine;

using Type = AutoGenerate.Type;

/// <summary>
/// Wizzard hero: the ice armor absorbs damage and resists freezing while it lasts.
/// </summary>
internal class HeroWizzard : HeroBase
{
    /// <summary>
    /// These values are the skill slot indices used by SkillBattleCollDownTotalTime and
    /// ExecuteSkill; iceArmor = 0 matches SkillIndexToType, which maps index 0 to IceArmor.
    /// </summary>
    private enum SillTypeList
    {
        iceArmor = 0,
        waterElemental,
    }

    public HeroWizzard(Role role, Vector3 pos) : base(role, pos)
    {
        DebugLog.Log("on create wizzard");
    }

    public override int GetLife(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(level).Life;
    }

    public override int GetHeroTitle(int level)
    {
        return (int)CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(level).HeroTitle;
    }

    public override float GetDamagePerAttack(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(level).DamagePerAttack;
    }

    public override float GetAttackPerSecond(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(level).AttackPerSecond;
    }

    public override int GetExp(int level)
    {
        // Only this getter checks the range 1..MaxLevel; with 10 table rows, GetExp(0) and
        // GetExp(11) both return 0 without a table lookup.
        if (level <= 0 || level > MaxLevel)
            return 0;
        return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(level).Exp;
    }

    public override int Speed
    {
        get { return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(HeroLevel).Speed; }
    }

    /// <summary>
    /// The number of rows in the property table sets the top level, which is the upper bound GetExp
    /// checks.
    /// </summary>
    public override int MaxLevel { get { return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.HeroWizzardPropertyList.Count; } }

    public override Type.HeroName HeroName { get { return Type.HeroName.Wizzard; } }

    /// <summary>
    /// Every index other than 0 maps to WaterElemental, so both 1 and 5 give WaterElemental.
    /// </summary>
    public override int SkillIndexToType(int index) { return index == 0 ? (int)Type.HeroSkill.IceArmor : (int)Type.HeroSkill.WaterElemental; }

    public override int TotalSkillTypeCount { get { return 2; } }

    public override float CuringSpeed { get { return CharacterDefineData.Instance.Manager.HeroWizzardPropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed; } }

    protected override long SkillBattleCollDownTotalTime(int index)
    {
        switch (index)
        {
            case (int)SillTypeList.iceArmor:
                return CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
            case (int)SillTypeList.waterElemental:
                return CharacterDefineData.Instance.Manager.WizzardSkillWaterElementalPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
        }
        // An index matching neither slot gets a cooldown of 0.
        return 0;
    }

    /// <summary>
    /// The ice armor forms on the cast clip's event frame. The water elemental has no skill of its
    /// own in this client, so that slot casts nothing.
    /// </summary>
    public override SkillBase ExecuteSkill(int typeIndex)
    {
        // The base class handles its part of the cast before the slot-specific work below.
        base.ExecuteSkill(typeIndex);

        switch (typeIndex)
        {
            case (int)SillTypeList.iceArmor:
            {
                SkillIceArmor armor = new SkillIceArmor(this);
                // The delegate is set before the animation command, so the event raised by the
                // cast clip calls this armor's DoExecCallback.
                animatedSprite.animationEventDelegate = armor.DoExecCallback;
                controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);
                return armor;
            }
        }
        return null;
    }
}
