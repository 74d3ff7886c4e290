/// <summary>
/// The player's progress on one campaign stage: stars, finished, played, and the gold and mana
/// left in its buildings.
/// </summary>
public class StageLevelInfo
{
    public int LevelID;
    public int StarNumber;
    public bool IsFinish;
    public bool IsPlay;
    public float Gole;
    public float Mana;
    /// <summary>
    /// 3 once the stage's event equipment was given.
    /// </summary>
    public int LevelEventIsGetEquip;

    public StageLevelInfo()
    {
    }
}
