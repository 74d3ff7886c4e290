/*
 * Quest target row keyed by Id, pairing a trigger type with a target string and a count.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_commonQuestTarget_define : db_base
    {
	    public int Id;
	    public QuestTriggerType QuestTriggerType;
	    public string Target;
	    public int TargetNum;
    }
}
