using System.Collections.Generic;

/// <summary>
/// The buffs on one unit or building (or, on UnitManager, the buffs meant for a whole side), and
/// the checkers that decide each hit whether a chance-based buff fires.
/// </summary>
public class UnitBuffManager
{
    private readonly List<UnitBuff> _buffList = new List<UnitBuff>();
    private readonly Dictionary<UnitBuff.BuffType, UnitBuffChecker> _checkers = new Dictionary<UnitBuff.BuffType, UnitBuffChecker>();

    public UnitBuffManager()
    {
    }

    /// <summary>
    /// The same source adding the same type again refreshes that buff instead of stacking it.
    /// </summary>
    public UnitBuff AddBuff(UnitBuffAffectSource source, UnitBuff.BuffType buffType, float value, float valueP, float lastTime = 0f)
    {
        UnitBuff buff = GetBuff(source, buffType);
        if (buff == null)
        {
            buff = new UnitBuff(source, buffType);
            _buffList.Add(buff);
        }
        buff.Reset(value, valueP, lastTime);
        return buff;
    }

    /// <summary>
    /// A buff whose checker reads the rune's parameters itself.
    /// </summary>
    public UnitBuff AddBuff(UnitBuffAffectSource source, UnitBuff.BuffType buffType, string[] parameters)
    {
        UnitBuff buff = AddBuff(source, buffType, 0f, 0f, 0f);
        buff.parameters = parameters;
        return buff;
    }

    public UnitBuff GetBuff(UnitBuffAffectSource source, UnitBuff.BuffType buffType)
    {
        for (int i = 0; i < _buffList.Count; i++)
        {
            if (_buffList[i].source == source && _buffList[i].buffType == buffType)
            {
                return _buffList[i];
            }
        }
        return null;
    }

    public bool HasBuff(UnitBuff.BuffType buffType)
    {
        for (int i = 0; i < _buffList.Count; i++)
        {
            if (_buffList[i].buffType == buffType)
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveBuff(UnitBuffAffectSource source)
    {
        RemoveBuff(source, UnitBuff.BuffType.None);
    }

    /// <summary>
    /// BuffType.None removes every buff of the source.
    /// </summary>
    public void RemoveBuff(UnitBuffAffectSource source, UnitBuff.BuffType buffType)
    {
        for (int i = _buffList.Count - 1; i >= 0; i--)
        {
            UnitBuff buff = _buffList[i];
            if (buff.source == source && (buffType == UnitBuff.BuffType.None || buff.buffType == buffType))
            {
                _buffList.RemoveAt(i);
                buff.OnRemove();
            }
        }
    }

    public List<UnitBuff> GetBuffs(UnitBuff.BuffType buffType)
    {
        List<UnitBuff> result = new List<UnitBuff>();
        for (int i = 0; i < _buffList.Count; i++)
        {
            if (_buffList[i].buffType == buffType)
            {
                result.Add(_buffList[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// Sum of the flat values of the buffs of a type meant for target (and, when given, for that
    /// troop or pet type).
    /// </summary>
    public float GetBuffValue(UnitBuff.BuffType buffType, UnitBuffAffectSource.BuffTarget target, int subType = -1)
    {
        return Sum(null, buffType, target, subType, false);
    }

    public float GetBuffValue(UnitBuffAffectSource source, UnitBuff.BuffType buffType, UnitBuffAffectSource.BuffTarget target, int subType)
    {
        return Sum(source, buffType, target, subType, false);
    }

    /// <summary>
    /// Sum of the percentages, e.g. two +10% buffs give 0.2.
    /// </summary>
    public float GetBuffValueP(UnitBuff.BuffType buffType, UnitBuffAffectSource.BuffTarget target, int subType = -1)
    {
        return Sum(null, buffType, target, subType, true);
    }

    public float GetBuffValueP(UnitBuffAffectSource source, UnitBuff.BuffType buffType, UnitBuffAffectSource.BuffTarget target, int subType)
    {
        return Sum(source, buffType, target, subType, true);
    }

    private float Sum(UnitBuffAffectSource source, UnitBuff.BuffType buffType, UnitBuffAffectSource.BuffTarget target, int subType, bool percentage)
    {
        float result = 0f;
        for (int i = 0; i < _buffList.Count; i++)
        {
            UnitBuff buff = _buffList[i];
            if (buff.buffType != buffType || (source != null && buff.source != source))
            {
                continue;
            }
            if (!buff.source.IsAffect(target, subType))
            {
                continue;
            }
            result += percentage ? buff.valueP : buff.value;
        }
        return result;
    }

    /// <summary>
    /// One checker a buff type; adding a second for the same type keeps the first.
    /// </summary>
    public void AddBuffChecker(UnitBuffChecker checker)
    {
        if (!_checkers.ContainsKey(checker.BuffType))
        {
            _checkers.Add(checker.BuffType, checker);
        }
    }

    public UnitBuffChecker GetBuffChecker(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker;
        _checkers.TryGetValue(buffType, out checker);
        return checker;
    }

    /// <summary>
    /// Decides whether the buff fires for this hit; the result holds until CheckOver.
    /// </summary>
    public void CheckBuff(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker = GetBuffChecker(buffType);
        if (checker != null)
        {
            checker.Check();
        }
    }

    /// <summary>
    /// Marks the buff as fired without rolling, as a replay does with the recorded result.
    /// </summary>
    public void SetCheckerCheck(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker = GetBuffChecker(buffType);
        if (checker != null)
        {
            checker.SetCheck();
        }
    }

    public bool IsChecked(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker = GetBuffChecker(buffType);
        return checker != null && checker.IsChecked;
    }

    public void CheckOver(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker = GetBuffChecker(buffType);
        if (checker != null)
        {
            checker.CheckOver();
        }
    }

    /// <summary>
    /// What the fired buff adds (a damage share, a resistance, a time); 0 when it did not fire.
    /// </summary>
    public float GetBuffAddedValueFromChecker(UnitBuff.BuffType buffType)
    {
        UnitBuffChecker checker = GetBuffChecker(buffType);
        if (checker == null || !checker.IsChecked)
        {
            return 0f;
        }
        return checker.AddedValue;
    }

    /// <summary>
    /// Timed buffs that run out are removed and their effects hidden.
    /// </summary>
    public void Update(float dt)
    {
        for (int i = _buffList.Count - 1; i >= 0; i--)
        {
            if (i >= _buffList.Count)
            {
                continue;
            }
            UnitBuff buff = _buffList[i];
            if (!buff.Update(dt))
            {
                _buffList.Remove(buff);
                buff.OnRemove();
            }
        }
    }

    public void Clean()
    {
        for (int i = 0; i < _buffList.Count; i++)
        {
            _buffList[i].OnRemove();
        }
        _buffList.Clear();
        _checkers.Clear();
    }
}
