using Message;
using UnityEngine;

/// <summary>
/// A clan's badge and name: over the alliance center (the building fills both), and as a row of
/// the clan lists, where it also shows members, fame and how to join, and a click opens the
/// clan's details.
/// </summary>
[AddComponentMenu("UI/Items/ItemClanInfo")]
public class ItemClanInfo : ItemBase
{
    public UISprite clanIcon;
    public UILabel clanName;
    public UILabel memberCount;
    public UILabel totalFame;
    public UILabel joinType;

    private ClanInfoMacro _clan;

    public void FillData(ItemDataBase data)
    {
        _clan = data.objectData as ClanInfoMacro;
        clanIcon.spriteName = ClanManager.GetClanIconNameByType(_clan.ClanIconType);
        clanName.text = _clan.ClanName;
        memberCount.text = _clan.PlayerCount + "/" + ClanManager.MaxPlayerCount;
        totalFame.text = _clan.TotalFame.ToString();
        joinType.text = ClanManager.GetJoinTypeString(_clan.JoinCondation);
        NGUITools.AddWidgetCollider(gameObject);
    }

    void OnClick()
    {
        if (_clan != null)
        {
            UIClanMsg.SendViewClanDetail(_clan);
        }
    }
}
