/*
 * Static settings for the current stage and PvP attack. Setting Pvp also sets bCanGetExp to the
 * same value, so any separate assignment to bCanGetExp must come after it. InitFromTable copies
 * the PvP search costs from role property row 1.
 */
using AutoGenerate.Data;

internal class LevelStageConfig
{
	public enum PvpMode
	{
		Loot,
		Challenge
	}

	private static bool _pvp;
	public static bool Pvp { get{ return _pvp; }
	    set
	    {
	        _pvp = value;
	        bCanGetExp = _pvp;
	    } }
	public static LevelStageConfig.PvpMode pvpMode;
	public static bool bIsViewLayout;
	public static bool bCanGetExp;
	public static int AttackMapID;
	public static string AttackMapName = string.Empty;
	public static int StageLevelEventID;
	
	public static int PVPSearchCostInitial;
	public static int PVPSearchCostDelta;
	public static void InitFromTable()
	{
	    RoleProperty roleProperty = CharacterDefineData.Instance.Manager.RolePropertyData.GetPropertyByKeyName(1);
	    PVPSearchCostInitial = roleProperty.PVPSearchCostInitial;
	    PVPSearchCostDelta = roleProperty.PVPSearchCostDelta;
	}

}
