/*
 * Building categories with values 1, 2 and 5. No member is 3 or 4.
 */
namespace AutoGenerate.Type
{
	public enum BuildingSort
	{
		Resource = 1,
		Military = 2,
		Defense = 5,
	}
}
