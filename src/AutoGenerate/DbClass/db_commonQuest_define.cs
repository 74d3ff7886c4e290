/*
 * One quest definition row keyed by Id, with activation and skip flags, integer arrays of targets
 * and next quests, and bonus amounts.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_commonQuest_define : db_base
    {
	    public int Id;
	    public bool Activation;
	    public bool Skip;
	    public QuestSortType QuestSortType;
	    public int[] Targets;
	    public int[] NextQuests;
	    public int BonusGold;
	    public int BonusEnergy;
	    public int BonusCrystal;
	    public int[] BonusSoldierTypes;
	    public int[] BonusSoldierNums;
	    public string TitleId;
	    public string DescriptionId;
    }
}
