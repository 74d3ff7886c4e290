using Message;
using UnityEngine;

/// <summary>
/// The player's clan in the clan form: the leader changes its description, badge and how to join.
/// Leaving the editor saves the changes.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanEditor")]
class PanelClanEditor : PanelClanCreate
{
    /// <summary>
    /// Fills the form from the player's clan.
    /// </summary>
    public override void Refresh()
    {
        ClanInfoMacro clan = Level.Instance.PlayerRole.ClanManager.clanInfoData;
        inputName.text = clan.ClanName;
        inputDescription.text = clan.Description;
        inputFame.text = clan.FameToJoin.ToString();
        _iconType = clan.ClanIconType;
        _joinCondation = clan.JoinCondation;
        base.RefreshEdit();
    }

    /// <summary>
    /// Sends the edited clan when anything changed.
    /// </summary>
    public override void RefreshEdit()
    {
        base.RefreshEdit();
        ClanInfoMacro clan = Level.Instance.PlayerRole.ClanManager.clanInfoData;
        ClanInfoMacro edited = GetFormClan(clan.ClanId);
        if (edited.Description == clan.Description && edited.ClanIconType == clan.ClanIconType
            && edited.JoinCondation == clan.JoinCondation && edited.FameToJoin == clan.FameToJoin)
        {
            return;
        }
        edited.ClanName = clan.ClanName;
        NetMessageCenter.Instance.SendMessageImmediately(new CgModifyClan(MapDataCollection.PlayerId, edited));
    }

    protected override void OnSubmit(int idx)
    {
        RefreshEdit();
    }
}
