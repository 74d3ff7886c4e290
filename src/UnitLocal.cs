/// <summary>
/// Where a unit comes from; passed to the factories as an int.
/// </summary>
public enum UnitLocal
{
    Troop,      //部队投放
    Skill,      //技能召唤
}
