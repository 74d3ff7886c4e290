/*
 * Shows a seven-day login bonus strip. Each of the seven slots gets its day label and crystal
 * amount from BonusMap keys 1 to 7, and the slot for the current day is highlighted. The summary
 * labels show the day count and today's reward.
 */
using UnityEngine;

internal class NoticeLoginReward : MonoBehaviour 
{
	public NoticeLoginRewardItem NoticeLoginRewardItem1	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem2	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem3	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem4	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem5	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem6	= null;
	public NoticeLoginRewardItem NoticeLoginRewardItem7	= null;
	
	public UILabel	DayCountLabel		= null;
	public UILabel 	CurrentRewardLabel	= null;
	
	public void FillData(ContinuousLoginRecord record)
	{
		int day = 1;
		// The highlighted day is clamped to the number of bonus entries: with 7 entries,
		// CurrentDay 10 highlights day 7 and CurrentDay 3 highlights day 3.
		if(record.CurrentDay >= record.BonusMap.Keys.Count)
		{
			day = record.BonusMap.Keys.Count;
		}
		else
		{
			day = record.CurrentDay;
		}
		
		NoticeLoginRewardItem1.FillData(1 == day, "1" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[1].CommonCrystal.ToString(string.Empty));
		NoticeLoginRewardItem2.FillData(2 == day, "2" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[2].CommonCrystal.ToString(string.Empty));
		NoticeLoginRewardItem3.FillData(3 == day, "3" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[3].CommonCrystal.ToString(string.Empty));
		NoticeLoginRewardItem4.FillData(4 == day, "4" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[4].CommonCrystal.ToString(string.Empty));
		NoticeLoginRewardItem5.FillData(5 == day, "5" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[5].CommonCrystal.ToString(string.Empty));
		NoticeLoginRewardItem6.FillData(6 == day, "6" + Localization.instance.Get("INFO_LOGINTIME_DAYS"), record.BonusMap[6].CommonCrystal.ToString(string.Empty));
		// The seventh label gets a trailing plus. When CurrentDay reaches the entry count, the
		// reward below is read from key 7.
		NoticeLoginRewardItem7.FillData(7 == day, "7" + Localization.instance.Get("INFO_LOGINTIME_DAYS") + "+", record.BonusMap[7].CommonCrystal.ToString(string.Empty));
		
		// The day count shows the unclamped CurrentDay, so on day 10 it reads 10 days while slot 7
		// is lit.
		DayCountLabel.text = record.CurrentDay + Localization.instance.Get("INFO_LOGINTIME_DAYS");
		if(record.CurrentDay >= record.BonusMap.Keys.Count)
		{
			CurrentRewardLabel.text = "X" + record.BonusMap[7].CommonCrystal;
		}
		else
		{
			CurrentRewardLabel.text = "X" + record.BonusMap[record.CurrentDay].CommonCrystal;
		}
	}
}
