/*
 * Fills one challenge-section row from item data whose type holds a ChallengeSectionType. It
 * widens the background according to the section and takes the icon, name, fame range and reward
 * from RankManager. It tints the row when that section is the player's current one.
 */
using System;
using UnityEngine;
/// <summary>
/// challenge the section panel
/// </summary>
public class ItemChallengeSection : ItemBase
{
    public UISprite SpriteSection;
    public UISprite SpriteBackground;
    public UILabel LabelSectionTitle;
    public UILabel LabelRankRange;
    public UILabel LabelWinReward;
    
    const int BG_MAX_LENGTH = 810;
    const int BG_MIN_LEGNTH = 600;

    public void FillData(ItemDataBase data)
    {

        
        AutoGenerate.Type.ChallengeSectionType section = (AutoGenerate.Type.ChallengeSectionType)data.type;

        // Width grows from 600 by 210 times (section value minus 3), divided by the number of enum
        // values. The product is an int but the divisor is a float, so the fraction is kept.
        // Example: value 5 with 7 enum values gives 600 + 420/7 = 660.
        float width = BG_MIN_LEGNTH + (BG_MAX_LENGTH - BG_MIN_LEGNTH)*((int) section - 3)/
                      (Enum.GetValues(typeof (AutoGenerate.Type.ChallengeSectionType)).Length*1f);
        Vector3 scale = SpriteBackground.transform.localScale;
        scale.x = width;
        SpriteBackground.transform.localScale = scale;
        SpriteSection.spriteName = RankManager.GetChallengGroupSpriteNameBySection(section);
        LabelSectionTitle.text = RankManager.GetChallengeGroupNameBySection(section);
        LabelRankRange.text = RankManager.Instance.GetFameRangeTextByChallengeGroup(section);
        LabelWinReward.text = RankManager.Instance.GetRewardByChallengeGroup(section).ToString();

        //do not show white bg if current level is working on.
        SpriteBackground.color = section == Level.Instance.PlayerRole.PlayerChallengeSectionType
            ? MyRankColor
            : Color.white;
    }

    private static readonly Color MyRankColor = new Color(190f / 255f, 243f / 255f, 247f / 255f);

}
