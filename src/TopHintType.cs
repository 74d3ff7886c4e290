/// <summary>
/// Kinds of hint stacked above a unit or building; TopHintManager.Sort puts them in this order,
/// the first nearest the owner.
/// </summary>
public enum TopHintType
{
    ProcessBar,
    FrozenBar,
    BuildingLevel,
    BuildingName,
    BuildingStatus,
    BtnResourceCollect,
    SilenceSataus,
    SkillSel,
    SkillFX,
}
