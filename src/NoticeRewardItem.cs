/*
 * Holds references to a reward entry's title label and button.
 */
using UnityEngine;

public class NoticeRewardItem : ItemBase
{
	public UILabel			TitleLabel		= null;
	public ItemButton		RewardButton	= null;
	
}
