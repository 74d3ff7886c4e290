/*
 * Builds rune objects from ids. The id selects a row in the rune property table, the row's
 * EffectType selects the RuneInfo type to create, and the new rune is initialized with the same id
 * before it is returned.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using System;
using UnityEngine;

public class RuneFactory
{
    public RuneFactory()
    {
    }

    /// <summary>
    /// Returns null for an id of 0 or below and for an id with no property row, logging only the
    /// second case. Example: id 7 with EffectType Frozen yields a RuneFrozen after Init(7).
    /// </summary>
    public static RuneInfo CreateRune(int id)
    {
        if (id <= 0)
        {
            return null;
        }

        RuneProperty prop = CharacterDefineData.Instance.Manager.RunePropertyData.GetPropertyByKeyName(id);
        RuneInfo runeInfo = null;
        if (prop == null)
        {
            Debug.Log("Cant find runeinfo, id:" + id);
            return null;
        }
        // Each listed RuneEffectType value maps to exactly one rune class. An effect type with no
        // case here makes CreateRune throw ArgumentOutOfRangeException rather than return null.
        switch(prop.EffectType)
        {
            case RuneEffectType.CriticalHit:
                runeInfo = new RuneCriticalHit();
                break;
            case RuneEffectType.DecreaseHurt:
                runeInfo = new RuneDecreaseHurt();
                break;
            case RuneEffectType.HeroSelfExplosive:
                runeInfo = new RuneHeroSelfExplosive();
                break;
            case RuneEffectType.BuildingSelfExplosive:
                runeInfo = new RuneBuildingSelfExplosive();
                break;
            case RuneEffectType.ResistFrozen:
                runeInfo = new RuneResistFrozen();
                break;
            case RuneEffectType.ResistSilence:
                runeInfo = new RuneResistSilence();
                break;
            case RuneEffectType.DpsBuff:
                runeInfo = new RuneDpsBuff();
                break;
            case RuneEffectType.HpBuff:
                runeInfo = new RuneHpBuff();
                break;
            case RuneEffectType.LasthitRecoverHp:
                runeInfo = new RuneLasthitRecoverHp();
                break;
            case RuneEffectType.PowerPet:
                runeInfo = new RunePowerPet();
                break;
            case RuneEffectType.RecoverHp:
                runeInfo = new RuneRecoverHp();
                break;
            case RuneEffectType.ReflectHurt:
                runeInfo = new RuneReflectHurt();
                break;
            case RuneEffectType.DpsHpBuff:
                runeInfo = new RuneDpsHpBuff();
                break;
            case RuneEffectType.ExtraHurtToHero:
                runeInfo = new RuneExtraHurtToHero();
                break;
            case RuneEffectType.ExtraHurtToSoldier:
                runeInfo = new RuneExtraHurtToSoldier();
                break;
            case RuneEffectType.Aoe:
                runeInfo = new RuneAoe();
                break;
            case RuneEffectType.Frozen:
                runeInfo = new RuneFrozen();
                break;
            case RuneEffectType.Silence:
                runeInfo = new RuneSilence();
                break;
            case RuneEffectType.AdjustAttack:
                runeInfo = new RuneAdjustAttack();
                break;
            case RuneEffectType.Repair:
                runeInfo = new RuneRepair();
                break;
        default:
                throw new ArgumentOutOfRangeException();
        }
        // Init receives the same id used for the table lookup, and the caller gets the rune only
        // after Init has run.
        runeInfo.Init(id);
        return runeInfo;
    }
}
