/*
 * Damage spread kinds: Single is 1 and Aoe is 2.
 */
namespace AutoGenerate.Type
{
	public enum DamageType
	{
		Single = 1,
		Aoe = 2,
	}
}
