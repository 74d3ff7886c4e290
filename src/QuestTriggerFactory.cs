/*
 * Builds the QuestTrigger subclass for a trigger type. Each case passes the owner, id, type,
 * target text and target number unchanged to the subclass constructor. A type with no case logs a
 * warning and yields null. The trigger is only constructed here; Init, and with it ParseTarget, is
 * left to the caller, as is RegisterMsg.
 */
using AutoGenerate.Type;
using UnityEngine;

public class QuestTriggerFactory
{
    public static QuestTrigger CreateQuestTrigger(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
    {
        QuestTrigger questTrigger = null;
        // Each enum value maps to a subclass named after it, so a new trigger type needs both a
        // class and a case here, or this method returns null for it.
        switch (triggerType)
        {
            case QuestTriggerType.BuildBuilding:
                questTrigger = new QuestTrigger_BuildBuilding(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.UpgradeBuilding:
                questTrigger = new QuestTrigger_UpgradeBuilding(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.CollectResource:
                questTrigger = new QuestTrigger_CollectResource(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.LootResource:
                questTrigger = new QuestTrigger_LootResource(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.GetFame:
                questTrigger = new QuestTrigger_GetFame(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.LevelUpHero:
                questTrigger = new QuestTrigger_LevelUpHero(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.ProduceSoldier:
                questTrigger = new QuestTrigger_ProduceSoldier(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.UpgradeSoldier:
                questTrigger = new QuestTrigger_UpgradeSoldier(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.JoinClan:
                questTrigger = new QuestTrigger_JoinClan(owner, id, triggerType, target, targetNum);
                break;
            // The two assist types are the only enum values with a QuestTrigger prefix; their
            // classes drop it, as QuestTrigger_AssistTimes and QuestTrigger_AssistTroops.
            case QuestTriggerType.QuestTriggerAssistTimes:
                questTrigger = new QuestTrigger_AssistTimes(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.QuestTriggerAssistTroops:
                questTrigger = new QuestTrigger_AssistTroops(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.AttackerWinInPvp:
                questTrigger = new QuestTrigger_AttackerWinInPvp(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.GainItem:
                questTrigger = new QuestTrigger_GainItem(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.AttackerGainItemInPvp:
                questTrigger = new QuestTrigger_AttackerGainItemInPvp(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.HeroExploreTime:
                questTrigger = new QuestTrigger_HeroExploreTime(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.HeroDungeonTimes:
                questTrigger = new QuestTrigger_HeroDungeonTimes(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.SkillUsedTimes:
                questTrigger = new QuestTrigger_SkillUsedTimes(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.HeroBattleTimes:
                questTrigger = new QuestTrigger_HeroBattleTimes(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.RuneEnhance:
                questTrigger = new QuestTrigger_RuneEnhance(owner, id, triggerType, target, targetNum);
                break;
            case QuestTriggerType.SoulConsume:
                questTrigger = new QuestTrigger_SoulConsume(owner, id, triggerType, target, targetNum);
                break;
            // An unknown type is not treated as an error: the warning is logged and the null set
            // at the start is returned.
            default:
                Debug.LogWarning("Not fount triggerType " + triggerType);
                break;
        }
        return questTrigger;
    }
}
