/*
 * Token exchange resources: Gold is 1, Mana is 2 and Soul is 3.
 */
namespace AutoGenerate.Type
{
	public enum TokenExchangeType
	{
		Gold = 1,
		Mana = 2,
		Soul = 3,
	}
}
