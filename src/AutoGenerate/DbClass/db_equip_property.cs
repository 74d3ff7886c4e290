/*
 * One equipment row: hero and troop life and damage values, level bounds, quality and weight.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_equip_property : db_base
    {
	    /// <summary>
	    /// This is the lookup key in db_equip_property_manager; with repeated names only the first
	    /// added row is found.
	    /// </summary>
	    public EquipName EquipName;
	    public string IconName;
	    public EquipType EquipType;
	    public float HeroLife;
	    public float HeroLifeP;
	    public float HeroDps;
	    public float HeroDpsP;
	    public float TroopLife;
	    public float TroopLifeP;
	    public float TroopDps;
	    public float TroopDpsP;
	    public int HaloRange;
	    public int[] AddLuck;
	    public int Weight;
	    public int RequiredLevel;
	    public int LevelMin;
	    public int LevelMax;
	    public int Quality;
    }
}
