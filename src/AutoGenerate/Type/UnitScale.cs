/*
 * Unit scales: Small is 1 and Large is 2.
 */
namespace AutoGenerate.Type
{
	public enum UnitScale
	{
		Small = 1,
		Large = 2,
	}
}
