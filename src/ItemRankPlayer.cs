/*
 * Fills one row of the player ranking list from a PlayerRankingsMacro and turns taps into rank UI
 * messages. FillData writes the titled name, the challenge-section sprite, the rank with a medal
 * for ranks 1 to 3, the optional alliance name and icon, a rank-change arrow, fame and win rate,
 * and tints the local player's row. OnClick asks the panel to open the player popup at this row's
 * vertical position, and UnSelect asks it to hide that menu.
 */
using AutoGenerate.Type;
using Message;
using UnityEngine;

/// <summary>
/// Item Rank Player.
/// </summary>
internal class ItemRankPlayer : ItemBase
{
    public UILabel PlayerName;
    public UILabel PlayerLv;
    public UILabel ClanName;
    public UILabel PlayerRank;
    public UILabel Fame;

    public UISprite SpriteEquel;
    public UISprite SpriteChanged;
    public UISprite SpriteChallengeSection;
    public UILabel LabelChange;
    public UISprite SpriteClan;

    public UISprite SpriteRankBg;
    public UISprite Background;

    public UILabel LabelWinRato;

    private PlayerRankingsMacro _data;

    private static readonly Color MyRankColor = new Color(190f / 255f, 243f / 255f, 247f / 255f);

    public void FillData(ItemDataBase baseData)
    {
        _data = baseData.objectData as PlayerRankingsMacro;

        PlayerName.text =  TitleManager.FillPlayerNameWithTitle(_data.Name , _data.CurrentTitle , TitleManager.FillStyle.OneLineWithAngleBrackets);

        ChallengeSectionType challengeType = (ChallengeSectionType)_data.CurrentChallageSection;
        SpriteChallengeSection.spriteName = challengeType.ToString();

        PlayerRank.text = _data.Ranking + "";

        // Compared with MapDataCollection.PlayerId so only the local player's row gets
        // MyRankColor.
        Background.color = _data.PlayerId == MapDataCollection.PlayerId ? MyRankColor : Color.white;

        if (_data.Ranking <= 3)
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, true);
            SpriteRankBg.spriteName = "Rank" + _data.Ranking;
        }
        else
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, false);
        }

        // The alliance label and icon are both hidden when the player has no alliance name.
        bool hasClan = !string.IsNullOrEmpty(_data.AllianceName);
        NGUITools.SetActive(ClanName.gameObject, hasClan);
        NGUITools.SetActive(SpriteClan.gameObject, hasClan);
        if (hasClan)
        {
            ClanName.text = _data.AllianceName;
            SpriteClan.spriteName = ClanManager.GetClanIconNameByType(_data.IconType);
        }

        // Positive delta means a climb: LastRanking 10 and Ranking 6 give 4, a green Up arrow with
        // "4"; the reverse gives -4, shown red and Down, with Mathf.Abs turning it into "4".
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

        Fame.text = _data.Fame + "";
        // WinRate is a fraction: 0.6237 times 100 formatted with "0.0" shows "62.4%" after the
        // localized label.
        LabelWinRato.text = string.Format("{0}:{1}%",Localization.instance.Get("INFO_WINRATE"), (_data.WinRate*100).ToString("0.0"));

        NGUITools.AddWidgetCollider(gameObject);
    }

    private void OnClick()
    {
        // MenuType is not set here, so the popup gets that field's default value, unlike the
        // activity row, which sends RankActivity.
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.PopupMenu, new UIRankMsg.PopupMenu()
            {               
                PlayerData = _data,                
                PositionY = this.transform.position.y
            }
        );
    }

    private void UnSelect()
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.HideMenu, new UIRankMsg.PopupMenu()
        {            
            PlayerData = _data
        });
    }
}
