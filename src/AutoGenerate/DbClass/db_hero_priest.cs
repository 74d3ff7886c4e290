/*
 * One level row for the priest hero, with title, life, attack, experience and speed values.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_hero_priest : db_base
    {
	    public int Level;
	    public HeroTitle HeroTitle;
	    public int Life;
	    public int DamagePerAttack;
	    public float AttackPerSecond;
	    public int Exp;
	    public int Speed;
	    public float CuringSpeed;
    }
}
