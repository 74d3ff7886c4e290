/*
 * One row of quality settings: a Quality key and one float per hero and troop stat.
 */
namespace AutoGenerate.DbClass
{
    public class db_equip_quality_setting : db_base
    {
	    public int Quality;
	    public float xHeroLife;
	    public float xHeroLifeP;
	    public float xHeroDps;
	    public float xHeroDpsP;
	    public float xTroopLife;
	    public float xTroopLifeP;
	    public float xTroopDps;
	    public float xTroopDpsP;
    }
}
