/*
 * Item kinds read into item_property.Type and item_drop_rule.Type.
 */
namespace AutoGenerate.Type
{
	public enum ItemType
	{
		Consumable = 1,
		Material = 2,
	}
}
