/*
 * Rune use targets read into rune_property.UseTarget: Hero, Building and Tower.
 */
namespace AutoGenerate.Type
{
	public enum RuneUseTargetType
	{
		Hero = 1,
		Building = 2,
		Tower = 3,
	}
}
