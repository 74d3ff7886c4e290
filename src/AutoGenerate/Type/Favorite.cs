/*
 * Favorite kinds; Empty is 0, the default, followed by Any through Wall.
 */
namespace AutoGenerate.Type
{
	public enum Favorite
	{
		Empty = 0,
		Any = 1,
		Resource = 2,
		Defense = 3,
		Wall = 4,
	}
}
