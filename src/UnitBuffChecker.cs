using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides for one buff type whether it takes part in the current hit. The plain checker fires
/// whenever a buff of its type is on the manager and adds the summed percentage (at most 1);
/// chance-based checkers roll with the replay random source so a recorded battle repeats.
/// </summary>
public abstract class UnitBuffChecker
{
    protected readonly UnitBuffManager _buffManager;
    private bool _checked;

    protected UnitBuffChecker(UnitBuffManager buffManager)
    {
        _buffManager = buffManager;
    }

    public abstract UnitBuff.BuffType BuffType { get; }

    public bool IsChecked
    {
        get { return _checked; }
    }

    public void Check()
    {
        _checked = Roll();
    }

    public void SetCheck()
    {
        _checked = true;
    }

    public void CheckOver()
    {
        _checked = false;
    }

    protected virtual bool Roll()
    {
        return _buffManager.HasBuff(BuffType);
    }

    public virtual float AddedValue
    {
        get { return Mathf.Min(1f, _buffManager.GetBuffValueP(BuffType, UnitBuffAffectSource.BuffTarget.All)); }
    }

    /// <summary>
    /// The first buff of the type, whose rune parameters the checker reads.
    /// </summary>
    protected UnitBuff FirstBuff
    {
        get
        {
            List<UnitBuff> buffs = _buffManager.GetBuffs(BuffType);
            return buffs.Count > 0 ? buffs[0] : null;
        }
    }

    protected float Parameter(int idx, float defaultValue)
    {
        UnitBuff buff = FirstBuff;
        return buff == null ? defaultValue : buff.GetParameter(idx, defaultValue);
    }

    /// <summary>
    /// Fires with the chance in parameter chanceIdx (0.25 is 25%).
    /// </summary>
    protected bool RollChance(int chanceIdx)
    {
        if (!_buffManager.HasBuff(BuffType))
        {
            return false;
        }
        return MelnoRel.Replays.Random.value < Parameter(chanceIdx, 0f);
    }
}
