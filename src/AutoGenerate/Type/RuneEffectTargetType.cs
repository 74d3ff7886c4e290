/*
 * Rune effect targets read into rune_property.EffectTarget, numbered 1 to 5.
 */
namespace AutoGenerate.Type
{
	public enum RuneEffectTargetType
	{
		Hero = 1,
		Soldier = 2,
		Pet = 3,
		Building = 4,
		Tower = 5,
	}
}
