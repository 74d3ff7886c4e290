using UnityEngine;

/// <summary>
/// The clan's badge and name over the alliance center; the building fills both.
/// </summary>
[AddComponentMenu("UI/Items/ItemClanInfo")]
public class ItemClanInfo : ItemBase
{
    public UISprite clanIcon;
    public UILabel clanName;
}
