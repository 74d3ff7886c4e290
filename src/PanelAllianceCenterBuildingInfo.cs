/*
 * Fills the alliance center's info panel from the building's owner: the clan badge and name, or a
 * placeholder when there is no clan, the donated count against the center's maximum, and the
 * donated troop list.
 */
using UnityEngine;

/// <summary>
/// Alliance center info: the description, the player's clan (or none) and the troops donated to
/// the player.
/// </summary>
[AddComponentMenu("UI/Panels/PanelAllianceCenterBuildingInfo")]
class PanelAllianceCenterBuildingInfo : PanelBuildingInfoBase
{
    public ItemClanInfo clanInfo;
    public UILabel donateCount;
    public PanelTroopDonatedSlotList donatedTroopList;

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);

        ClanManager clan = building.Role.ClanManager;
        if (clan.HasClan())
        {
            clanInfo.clanIcon.spriteName = clan.ClanIconSpriteName;
            clanInfo.clanName.text = clan.ClanName;
        }
        else
        {
            // With no clan the badge is cleared and a generic alliance text stands in for the
            // name.
            clanInfo.clanIcon.spriteName = string.Empty;
            clanInfo.clanName.text = Localization.instance.Get("MESSAGE_ALLIANCE");
        }

        BuildingAllianceCenter center = building as BuildingAllianceCenter;
        if (center != null)
        {
            donateCount.text = center.CurrentDonateCount + "/" + center.GetMaxDonateCount();
        }
        donatedTroopList.RefreshItemsByData();
    }
}
