/// <summary>
/// One buff on a UnitBuffManager: a flat value and a percentage (0.2 is +20%), or the parameter
/// strings of a rune for buffs a checker reads, for a time in seconds (0 lasts until removed).
/// </summary>
public class UnitBuff
{
    public enum BuffType
    {
        None,                   //无, 删除时表示所有类型
        AddHp,                  //加血量上限
        AddDamage,              //加每次攻击伤害
        AddDps,                 //加秒伤
        AddAttackSpeed,         //加攻速
        AddAttackRange,         //加攻击范围
        Aoe,                    //溅射
        CriticalHit,            //暴击
        Frozen,                 //攻击冰冻目标
        Silence,                //攻击沉默目标
        DecreaseHurt,           //减伤
        DecreaseMeleeHurt,      //减近战伤害
        DecreaseRangeHurt,      //减远程伤害
        ExtraHurtToHero,        //对英雄加伤
        ExtraHurtToSoldier,     //对士兵加伤
        ReflectHurt,            //反伤
        ReflectMeleeHurt,       //反近战伤害
        ReflectRangeHurt,       //反远程伤害
        ResistFrozen,           //抗冰冻
        ResistSilence,          //抗沉默
        NoFrozen,               //免疫冰冻
        NoSilence,              //免疫沉默
        NoHitBack,              //免疫击退
        NoDamage,               //无敌
        RecoverHp,              //持续回血
        LastHitRecoverHp,       //击杀回血
        Repair,                 //修理
        Refraction,             //折射护盾
        HeroSelfExplosive,      //英雄死亡自爆
        BuildingSelfExplosive,  //建筑被毁自爆
    }

    public readonly UnitBuffAffectSource source;
    public readonly BuffType buffType;
    public float value;
    public float valueP;
    public string[] parameters;

    private float _lastTime;
    private float _runTime;
    private UnitBuffEffect _effect;

    public UnitBuff(UnitBuffAffectSource source, BuffType buffType)
    {
        this.source = source;
        this.buffType = buffType;
    }

    /// <summary>
    /// Sets the values again and restarts the time, as when the same source adds the same buff.
    /// </summary>
    public void Reset(float value, float valueP, float lastTime)
    {
        this.value = value;
        this.valueP = valueP;
        _lastTime = lastTime;
        _runTime = 0f;
    }

    public int GetValue()
    {
        return (int)value;
    }

    public void RefreshValue(float newValue)
    {
        value = newValue;
    }

    public float LeftTime
    {
        get { return _lastTime > 0f ? _lastTime - _runTime : float.MaxValue; }
    }

    /// <summary>
    /// The effect shows until the buff ends or is removed; showing the one already shown does
    /// nothing.
    /// </summary>
    public void ShowBuffEffect(UnitBuffEffect effect)
    {
        if (_effect == effect)
        {
            return;
        }
        if (_effect != null)
        {
            _effect.Hide();
        }
        _effect = effect;
        if (_effect != null)
        {
            _effect.Show();
        }
    }

    /// <summary>
    /// Returns false once a timed buff has run out.
    /// </summary>
    public bool Update(float dt)
    {
        if (_lastTime <= 0f)
        {
            return true;
        }
        _runTime += dt;
        return _runTime < _lastTime;
    }

    public void OnRemove()
    {
        if (_effect != null)
        {
            _effect.Hide();
            _effect = null;
        }
    }

    /// <summary>
    /// A rune parameter as a number; a missing one reads as defaultValue.
    /// </summary>
    public float GetParameter(int idx, float defaultValue)
    {
        if (parameters == null || idx >= parameters.Length)
        {
            return defaultValue;
        }
        float result;
        return float.TryParse(parameters[idx], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defaultValue;
    }
}
