/*
 * Pet names: Boar is 1 and Water is 2.
 */
namespace AutoGenerate.Type
{
	public enum PetName
	{
		Boar = 1,
		Water = 2,
	}
}
