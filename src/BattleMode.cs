/// <summary>
/// Names of the scene modes a battle-time check compares with SceneBase.GameMode.
/// </summary>
public static class BattleMode
{
    /// <summary>
    /// The player's own village.
    /// </summary>
    public const SceneBase.GameModeType BM_NORMAL = SceneBase.GameModeType.Building;
}
