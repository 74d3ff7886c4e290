/*
 * Row of four float values, keyed by BaseLVFormBase in its manager.
 */
namespace AutoGenerate.DbClass
{
    public class db_mBaseHero : db_base
    {
	    public float BaseLVFormBase;
	    public float mBase;
	    public float mHero;
	    public float HeroLVavg;
    }
}
