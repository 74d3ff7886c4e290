/*
 * Fame kinds in lower case: attack is 1 and defend is 2.
 */
namespace AutoGenerate.Type
{
	public enum FameType
	{
		attack = 1,
		defend = 2,
	}
}
