/*
 * Fills one row of the activity ranking list from an ActivityPlayerRankingsMacro and turns taps on
 * the row into rank UI messages. FillData writes the titled name, the challenge-section sprite,
 * the rank and medal, the alliance name and icon, a rank-change arrow and the value text, and
 * tints the local player's row. OnClick asks the owning panel to open the player popup menu at
 * this row's height, and UnSelect asks it to hide that menu.
 */
using AutoGenerate.Type;
using Message;
using UnityEngine;

internal class ItemRankActivity : ItemBase
{
    public UILabel PlayerName;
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

    /// <summary>
    /// Kept after FillData so both click handlers send this row's data.
    /// </summary>
    private ActivityPlayerRankingsMacro _data;

    /// <summary>
    /// Light cyan (190, 243, 247 out of 255) marking the local player's own row; every other row is
    /// set to white.
    /// </summary>
    private static readonly Color MyRankColor = new Color(190f / 255f, 243f / 255f, 247f / 255f);

    public void FillData(ItemDataBase baseData)
    {
        _data = baseData.objectData as ActivityPlayerRankingsMacro;

        PlayerName.text = TitleManager.FillPlayerNameWithTitle(_data.Name, _data.CurrentTitle, TitleManager.FillStyle.OneLineWithAngleBrackets);

        ChallengeSectionType challengeType = (ChallengeSectionType)_data.CurrentChallageSection;
        // The sprite name is the enum member's name, so each section shows the sprite whose name
        // matches it.
        SpriteChallengeSection.spriteName = challengeType.ToString();

        PlayerRank.text = _data.Ranking + "";

        Background.color = _data.PlayerId == MapDataCollection.PlayerId ? MyRankColor : Color.white;

        // Only ranks 1 to 3 get a medal sprite named "Rank1" to "Rank3"; other ranks hide it.
        if (_data.Ranking <= 3)
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, true);
            SpriteRankBg.spriteName = "Rank" + _data.Ranking;
        }
        else
        {
            NGUITools.SetActive(SpriteRankBg.gameObject, false);
        }

        bool hasClan = !string.IsNullOrEmpty(_data.AllianceName);
        NGUITools.SetActive(ClanName.gameObject, hasClan);
        NGUITools.SetActive(SpriteClan.gameObject, hasClan);
        if (hasClan)
        {
            ClanName.text = _data.AllianceName;
            SpriteClan.spriteName = ClanManager.GetClanIconNameByType(_data.IconType);
        }

        // Positive means the rank number fell, i.e. the player climbed: LastRanking 7 and Ranking
        // 4 give 3, shown as a green Up arrow with "3"; going from 4 to 7 gives -3, a red Down
        // arrow also labelled "3".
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

        Fame.text = _data.Value;

        // Adds a collider fitted to the row's widgets so NGUI can deliver OnClick to this row.
        NGUITools.AddWidgetCollider(gameObject);
    }

    private void OnClick()
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.PopupMenu, new UIRankMsg.PopupMenu()
            {
                MenuType = PanelRankPlayerPopupMenu.PopupMenuType.RankActivity,
                PlayerData = _data,            
                PositionY = this.transform.position.y         
            }
        );
    }

    private void UnSelect()
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.HideMenu, new UIRankMsg.PopupMenu()
        {
            MenuType = PanelRankPlayerPopupMenu.PopupMenuType.RankActivity, 
            PlayerData = _data
        });
    }
}
