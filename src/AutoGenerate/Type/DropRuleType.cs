/*
 * Drop rule kinds read into drop_rules.Type: Equip, Item and Rune, numbered 1 to 3.
 */
namespace AutoGenerate.Type
{
	public enum DropRuleType
	{
		Equip = 1,
		Item = 2,
		Rune = 3,
	}
}
