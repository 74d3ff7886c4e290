/// <summary>
/// The attacker's side of a battle report.
/// </summary>
public class BattleRole
{
    /// <summary>
    /// Why the attacker attacked; sent as CgReportBattle.BattleType.
    /// </summary>
    public enum AggressorType
    {
        Loot = 0,       //掠夺
        Revenge = 1,    //复仇
    }
}
