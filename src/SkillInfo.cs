using AutoGenerate.Type;

/// <summary>
/// What a hero skill is at a hero level: its input, range, damage shown, cooldowns and uses, and
/// the per-battle counters. Each skill fills it from its own table through a subclass.
/// </summary>
public class SkillInfo
{
    /// <summary>
    /// What the player must point at to cast the skill.
    /// </summary>
    public enum WantedInputType
    {
        none,                   //无需目标, 立即释放
        destPoint,              //目标点
        destGroundPoint,        //地面上的目标点
        destPointWithCallBack,  //可投放区域的目标点
        destBuilding,           //目标建筑
        DestDefenseBuilding,    //目标防御建筑
    }

    /// <summary>
    /// Whether the hero is selected again once the skill is cast (Auto) or the skill stays
    /// selected for the next cast (Manual).
    /// </summary>
    public enum SellectionType
    {
        Auto,
        Manual,
    }

    public int heroSkillType;
    public WantedInputType inputType = WantedInputType.none;
    public SellectionType sellectionType = SellectionType.Auto;
    public int range;
    public float damage;
    /// <summary>
    /// Seconds before the skill may be cast again in the same battle.
    /// </summary>
    public int battleCD;

    public int skillAvailableCount;
    public int skillMaxCount;
    public int skillExecuteCount;
    /// <summary>
    /// Milliseconds (TimerManager.GetMillisecondFromNow) when the current recharge started.
    /// </summary>
    public long skillCollDownStartTimer;
    /// <summary>
    /// Set while the skill is cast but its use is not yet spent.
    /// </summary>
    public bool SkillWaitDroped;

    public SkillInfo()
    {
    }

    public virtual void Fill(int heroLevel)
    {
    }

    /// <summary>
    /// Seconds one use takes to recharge.
    /// </summary>
    public virtual int GetSkillRechargeTime(int heroLevel)
    {
        return 0;
    }

    public virtual int GetSkillMaxvAilableCount(int heroLevel)
    {
        return 0;
    }

    /// <summary>
    /// The first hero level with a use of the skill.
    /// </summary>
    public virtual int GetSkillUnlockLevel()
    {
        return 0;
    }

    /// <summary>
    /// Seconds the skill's effect lasts; 0 for a skill that acts at once.
    /// </summary>
    public virtual float GetSkillLastTime(int heroLevel)
    {
        return 0f;
    }

    /// <summary>
    /// The skill a hero has in slot idx (0 or 1).
    /// </summary>
    public static HeroSkill GetHeroSkill(HeroName heroName, int idx)
    {
        switch (heroName)
        {
            case HeroName.Swordman:
                return idx == 0 ? HeroSkill.EnergyWave : HeroSkill.Command;
            case HeroName.Priest:
                return idx == 0 ? HeroSkill.Guardian : HeroSkill.Teleport;
            case HeroName.Mage:
                return idx == 0 ? HeroSkill.Frost : HeroSkill.Blizzard;
            case HeroName.Ninja:
                return idx == 0 ? HeroSkill.Warp : HeroSkill.Refraction;
            case HeroName.Hunter:
                return idx == 0 ? HeroSkill.SummonPet : HeroSkill.Wild;
            case HeroName.Wizzard:
                return idx == 0 ? HeroSkill.IceArmor : HeroSkill.WaterElemental;
        }
        return HeroSkill.Empty;
    }

    /// <summary>
    /// The filled info of a hero's skill slot at a hero level, with its uses full.
    /// </summary>
    public static SkillInfo CreateSkillInfo(int heroName, int idx, int heroLevel)
    {
        SkillInfo info;
        switch (GetHeroSkill((HeroName)heroName, idx))
        {
            case HeroSkill.EnergyWave:
                info = new SkillEnergyWaveInfo();
                break;
            case HeroSkill.Command:
                info = new SkillCommandInfo();
                break;
            case HeroSkill.Guardian:
                info = new SkillGuardianInfo();
                break;
            case HeroSkill.Teleport:
                info = new SkillTeleportInfo();
                break;
            case HeroSkill.Frost:
                info = new SkillFrostInfo();
                break;
            case HeroSkill.Blizzard:
                info = new SkillBlizzardInfo();
                break;
            case HeroSkill.Warp:
                info = new SkillWarpInfo();
                break;
            case HeroSkill.Refraction:
                info = new SkillRefactionInfo();
                break;
            case HeroSkill.SummonPet:
                info = new SkillSummonPetInfo();
                break;
            case HeroSkill.Wild:
                info = new SkillWildInfo();
                break;
            case HeroSkill.IceArmor:
                info = new SkillIceArmorInfo();
                break;
            default:
                info = new SkillInfo();
                info.heroSkillType = (int)GetHeroSkill((HeroName)heroName, idx);
                break;
        }
        info.Fill(heroLevel);
        info.skillMaxCount = info.GetSkillMaxvAilableCount(heroLevel);
        info.skillAvailableCount = info.skillMaxCount;
        return info;
    }
}
