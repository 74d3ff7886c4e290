/// <summary>
/// Inventory tabs, one per value, in this order.
/// </summary>
public enum InventoryFilterType
{
    All = 0,
    HeroHp,
    HeroDps,
    TroopHp,
    TroopDps,
    Special,
    AddLuck,
}
