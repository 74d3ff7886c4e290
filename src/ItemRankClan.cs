/*
 * Fills one row of the alliance ranking list from an AllianceRankingsMacro: icon, name, total
 * fame, rank with a medal sprite for the top three, member count and an arrow showing rank change.
 * Tapping the row sends a ViewClanDetail message carrying the row's data.
 */
using Message;
using UnityEngine;

/// <summary>
/// 联盟排名
/// </summary>
internal class ItemRankClan : ItemBase
{
    public UILabel LabelRank;
    public UISprite ClanIcon;
    public UILabel ClanName;
    public UILabel ClanTotalFame;

    public UISprite SpriteEquel;
    public UISprite SpriteChanged;
    public UILabel LabelChange;
    public UISprite SpriteRankBg;
    public UISprite Background;
    public UILabel LabelMember;

    private AllianceRankingsMacro _data;

    private static readonly Color MyRankColor = new Color(190f / 255f, 243f / 255f, 247f / 255f);

    public void FillData(ItemDataBase data)
    {
        _data = data.objectData as AllianceRankingsMacro;
        DebugLog.Assert(_data != null);

        ClanIcon.spriteName = ClanManager.GetClanIconNameByType(_data.IconType);
        ClanName.text = _data.AllianceName;
        ClanTotalFame.text = _data.Fame.ToString();
        LabelRank.text = _data.Ranking.ToString();
        // Shows the localized label, the member count and a fixed 50, e.g. 23 members gives
        // "<label>:23/50".
        LabelMember.text = string.Format("{0}:{1}/50", Localization.instance.Get("ALLIANCE_INFO_MEMBERS"), _data.PlayerCount);
        // The row colour changes only when Background is assigned and the local player is in a
        // clan; otherwise it keeps its current colour.
        if (Background != null && Level.Instance.PlayerRole.ClanManager.HasClan())
        {
            Background.color = Level.Instance.PlayerRole.ClanManager.ClanId == _data.AllianceId ? MyRankColor : Color.white;
        }

        if (_data.Ranking <= 3)
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, true);
            SpriteRankBg.spriteName = "Rank" + _data.Ranking;
        }
        else
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, false);
        }

        // LastRanking minus Ranking: positive is a climb, so moving from 5 to 2 gives 3, a green
        // Up arrow labelled 3, while 2 to 5 gives a red Down arrow labelled 3.
        int deltaRank = _data.LastRanking - _data.Ranking;
        bool equel = deltaRank == 0;
        NGUITools.SetActive(SpriteEquel.gameObject, equel);
        NGUITools.SetActive(SpriteChanged.gameObject, !equel);
        NGUITools.SetActive(LabelChange.gameObject, !equel);

        if (!equel)
        {
            bool upArrow = deltaRank > 0;

            SpriteChanged.spriteName = upArrow ? "Up" : "Down";
            LabelChange.text = Mathf.Abs(deltaRank).ToString();
            LabelChange.color = upArrow ? Color.green : Color.red;
        }

        NGUITools.AddWidgetCollider(gameObject);
    }

    private void OnClick()
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.ViewClanDetail, _data);
    }
}
