/*
 * One skill bonus row for an equipment piece; ID is the single-row lookup key, and EquipName is
 * the field that groups rows in its manager.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_equip_skill_plus : db_base
    {
	    public EquipName EquipName;
	    public int ID;
	    public HeroSkill EquipAffectHeroSkill;
	    public float[] Damage;
	    public int Number;
	    public int Duration;
	    public int CastDistance;
	    public int Amount;
	    public float[] PetHp;
	    public float[] PetDamage;
    }
}
