/*
 * Equipment names: IronSword is 1 and LuckyCharm is 2.
 */
namespace AutoGenerate.Type
{
	public enum EquipName
	{
		IronSword = 1,
		LuckyCharm = 2,
	}
}
