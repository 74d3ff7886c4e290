/// <summary>
/// Rows of the treasure store: the purchase items, then the resource refills by amount.
/// </summary>
public enum TreasureType
{
    IAP_Items = 0,
    Gold_10,
    Gold_half,
    Gold_full,
    Energy_10,
    Energy_half,
    Energy_full,
    Soul_10,
    Soul_half,
    Soul_full,
}
