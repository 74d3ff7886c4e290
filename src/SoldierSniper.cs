/*
 * Sniper and tank soldier types, which differ from the base Soldier by reading their stats from
 * their own property tables. Each stat is looked up on every read, keyed by the soldier's current
 * level, so a level change shows up at once. The sniper also throttles and randomises its attack
 * voice based on how many soldiers the attacking side has dropped. The tank inherits that sound
 * logic and the empty hit handler, and overrides only its attack command and stat sources.
 */
using UnityEngine;
using MelnoRel.Replays;
using AutoGenerate.Data;
using System;

public class SoldierSniper : Soldier
{
    /// <summary>
    /// Always passes Unit.UnitType.Soldier to the base constructor, whatever soldierType is given.
    /// </summary>
    public SoldierSniper(Role role, Vector3 pos, int row, int col, int soldierType, int level = 0) : base(role, pos, row, col, soldierType, level, Unit.UnitType.Soldier)
    {

    }

    /// <summary>
    /// Hands targeting to the soldier controller's auto-attack command rather than picking a target
    /// here.
    /// </summary>
    public override void AttackTarget()
    {
        _controllerSoldier.Command((int)ControllerSoldier.CommandType.AutoAttackTarget);
    }

    protected override int HpMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TroopSniperPropertyData.GetPropertyByKeyName(soldierLevel).Life;
        }
    }
    protected override float DamagePerAttack
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TroopSniperPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
        }
    }
    protected override float AttackPerSecond
    {
        get { return CharacterDefineData.Instance.Manager.TroopSniperPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond; }
    }

    /// <summary>
    /// Looks up any level in the sniper table, not just this soldier's own soldierLevel.
    /// </summary>
    public TroopSniperProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.TroopSniperPropertyData.GetPropertyByKeyName(level);
    }

    protected override void PlayStartAttackEffect()
    {
        float curtime = Level.Instance.levelTime;
        // Throttles the shared sniper sound. The elapsed levelTime is scaled by 1000 and compared
        // with a random threshold of 50 to 249 (the int Range excludes its maximum). For example,
        // a last sound at 10.0 and a current time of 10.1 give 100, so the sound plays only if the
        // roll is below 100.
        if ((curtime - AudioManager.Instance._soundLastSniper) * 1000 > UnityEngine.Random.Range(50, 250))
        {
            // voiceTemp is the chance of staying silent, and it rises with the attacking side's
            // total dropped count. For example, 30 dropped soldiers give 0.6, so about 40% of
            // eligible attacks play a clip.
            float voiceTemp;
            int dropedSoldierCount = Level.Instance.AttackRole.Troops.GetDropedSoldierNum();
            if (dropedSoldierCount < 10)
            {
                voiceTemp = 0.0f;
            }
            else if (dropedSoldierCount < 25)
            {
                voiceTemp = 0.3f;
            }
            else if (dropedSoldierCount < 40)
            {
                voiceTemp = 0.6f;
            }
            else
            {
                voiceTemp = 0.8f;
            }

            if (UnityEngine.Random.value > voiceTemp)
            {
                // Of the clips that do play, about 80% use attack1 and 20% use attack2.
                if (UnityEngine.Random.value > 0.2)
                {
                    AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack1", AudioManager.AudioType.sfx);
                }
                else
                {
                    AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack2", AudioManager.AudioType.sfx);
                }
            }
            // The timestamp updates even when the roll chose silence, so the throttle window
            // restarts on every eligible attack.
            AudioManager.Instance._soundLastSniper = curtime;
        }
    }

    /// <summary>
    /// Intentionally empty: hitting a building triggers no extra effect for this type or for
    /// SoldierTank.
    /// </summary>
    public override void OnAttackHit(BuildingBase target, Vector3 pos)
    {
    }
}

/// <summary>
/// Inherits SoldierSniper's attack-sound throttling and empty OnAttackHit, but every stat comes
/// from the tank property table.
/// </summary>
class SoldierTank : SoldierSniper
{
    public SoldierTank(Role role, Vector3 pos, int row, int col, int soldierType, int level = 0)
        : base(role, pos, row, col, soldierType, level)
    {

    }

    public override void AttackTarget()
    {
        _controllerSoldier.Command((int)ControllerSoldier.CommandType.AutoAttackTarget);
    }

    protected override int HpMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TroopTankPropertyData.GetPropertyByKeyName(soldierLevel).Life;
        }
    }

    protected override float DamagePerAttack
    {
        get
        {
            return CharacterDefineData.Instance.Manager.TroopTankPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
        }
    }
    protected override float AttackPerSecond
    {
        get { return CharacterDefineData.Instance.Manager.TroopTankPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond; }
    }

    /// <summary>
    /// Has the same name as SoldierSniper.GetPropertyData but a different return type, so it hides
    /// the base method. Which one runs depends on the static type of the reference.
    /// </summary>
    public TroopTankProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.TroopTankPropertyData.GetPropertyByKeyName(level);
    }
}
