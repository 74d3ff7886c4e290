/// <summary>
/// How a skill info says whether the hero is selected again after the cast.
/// </summary>
public static class GetHeroSellectionType
{
    public const SkillInfo.SellectionType YesAfterSkill = SkillInfo.SellectionType.Auto;
    public const SkillInfo.SellectionType NoAfterSkill = SkillInfo.SellectionType.Manual;
}
