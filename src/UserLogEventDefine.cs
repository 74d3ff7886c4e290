/// <summary>
/// Event names of the analytics log (NativeBridges.LogEvent).
/// </summary>
public class UserLogEventDefine
{
    /// <summary>
    /// Each value is the event name as it is logged, spelled like its constant; a constant can be
    /// renamed freely, but changing a value changes the name the analytics log receives.
    /// </summary>
    public const string LOGIN = "LOGIN";
    public const string PLAYER_LEVEL = "PLAYER_LEVEL";
    public const string FAME_CHANGE = "FAME_CHANGE";
    public const string HIRED = "HIRED";
    public const string HERO_LEVELUP = "HERO_LEVELUP";
    public const string SKILL_RECHARGE = "SKILL_RECHARGE";
    public const string SPEED_UNIT = "SPEED_UNIT";
    public const string STORE_EXP = "STORE_EXP";
    public const string STORE_RESOURCE = "STORE_RESOURCE";
    public const string STORE_WORKER = "STORE_WORKER";
    public const string ITEM_BUY_SLOT = "ITEM_BUY_SLOT";
    public const string ITEM_EQUIP = "ITEM_EQUIP";
    public const string ITEM_GAMBLE = "ITEM_GAMBLE";
    public const string ITEM_SALE = "ITEM_SALE";
    public const string PVE_CLEAR_STAGE = "PVE_CLEAR_STAGE";
    public const string PVE_FAIL_STAGE = "PVE_FAIL_STAGE";
    public const string PVE_HERO_DEPLOY = "PVE_HERO_DEPLOY";
    public const string PVP_HERO_DEPLOY = "PVP_HERO_DEPLOY";
    public const string PVP_RESULT = "PVP_RESULT";
    public const string PVP_SEARCH = "PVP_SEARCH";
    public const string PVP_SKILL_USE = "PVP_SKILL_USE";
    public const string PVP_UNIT_TYPE = "PVP_UNIT_TYPE";
    /// <summary>
    /// The constant is spelled TUTORIAL_FISRT_FIGHT, but the name logged is its value,
    /// TUTORIAL_FIRST_FIGHT; callers use the constant as spelled.
    /// </summary>
    public const string TUTORIAL_FISRT_FIGHT = "TUTORIAL_FIRST_FIGHT";
    public const string TUTORIAL_SECOND_FIGHT = "TUTORIAL_SECOND_FIGHT";
    /// <summary>
    /// The upgrade events follow one pattern, one constant for each unit kind, each value being the
    /// kind's name followed by _UPGRADE.
    /// </summary>
    public const string FOOTMAN_UPGRADE = "FOOTMAN_UPGRADE";
    public const string GOLEM_UPGRADE = "GOLEM_UPGRADE";
    public const string BOMB_UPGRADE = "BOMB_UPGRADE";
    public const string TANK_UPGRADE = "TANK_UPGRADE";
    public const string AIRCRAFT_UPGRADE = "AIRCRAFT_UPGRADE";
    public const string DRAGON_UPGRADE = "DRAGON_UPGRADE";
    public const string SNIPER_UPGRADE = "SNIPER_UPGRADE";
    public const string GREED_UPGRADE = "GREED_UPGRADE";
}
