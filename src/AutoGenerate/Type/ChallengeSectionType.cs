/*
 * Challenge sections: Bronze_1 is 1 and King is 2.
 */
namespace AutoGenerate.Type
{
	public enum ChallengeSectionType
	{
		Bronze_1 = 1,
		King = 2,
	}
}
