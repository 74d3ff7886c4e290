/*
 * Draws one login reward slot. The selected slot gets the Rank1 background and its day text
 * wrapped in an NGUI red color tag.
 */
using UnityEngine;

public class NoticeLoginRewardItem : ItemBase
{
	public UISprite	BG			= null;
	public UILabel	DayLabel	= null;
	public UILabel	NumLabel	= null;
	
	public void FillData(bool isSelected, string day, string num)
	{
		if(isSelected)
		{
			BG.spriteName = "Rank1";
			DayLabel.text = "[ff0000]" + day + "[-]";
			NumLabel.text = num;
		}
		else
		{
			BG.spriteName = "ItemClassDisable";
			DayLabel.text = day;
			NumLabel.text = num;
		}
	}
}
