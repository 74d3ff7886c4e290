/*
 * Counts uses of a hero skill toward _targetNum. The whole target string is one HeroSkill name,
 * parsed into _skillType. Each SkillUsed message whose body equals that skill adds one, and -1
 * accepts any skill. Check clamps the count and marks completion. Goto either sends the player to
 * the hero list for the hero owning the skill or opens the attack view. CompleteNum is saved and
 * restored.
 */
using AutoGenerate;
using AutoGenerate.Data;
using AutoGenerate.Type;
using LeLocalization;
using System;
using System.IO;

public class QuestTrigger_SkillUsedTimes : QuestTrigger
{
    protected int _skillType;

    public QuestTrigger_SkillUsedTimes(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
        if (isTriggered)
        {
            return;
        }

        if (CompleteNum >= _targetNum)
        {
            CompleteNum = _targetNum;
            isTriggered = true;
            QuestManager.DebugLog("skill " + (HeroSkill)_skillType + "num" + _targetNum);
        }
    }

    protected override void OnUIMsg(MsgBase note)
    {
        if (this == null) { return; }
        if (isTriggered)
        {
            return;
        }
        MsgQuest msgQuest = note as MsgQuest;
        if (null != msgQuest)
        {
            switch (msgQuest.msgType)
            {
                case MsgQuestDefine.SkillUsed:
                    // The message body is the used skill as a number. It is compared with the
                    // parsed HeroSkill value.
                    if (_skillType == -1 || _skillType == Convert.ToInt32(msgQuest.msgBody))
                    {
                        CompleteNum++;
                    }
                    break;
            }
        }
    }

    public override void Goto()
    {
        if (isTriggered)
        {
            return;
        }
        //跳转到技能装备界面 或 跳转到主动技能界面 或 固定需求
        if (_skillType > 0)
        {
            int heroType = -1;
            // Maps each listed skill to one of hero types 1 through 6, two skills per hero. An
            // unlisted skill leaves heroType at -1 and also ends in the attack view.
            switch ((HeroSkill)_skillType)
            {
                case HeroSkill.Command:
                case HeroSkill.EnergyWave:
                    heroType = 1;
                    break;

                case HeroSkill.Guardian:
                case HeroSkill.Teleport:
                    heroType = 2;
                    break;
                case HeroSkill.Blizzard:
                case HeroSkill.Frost:
                    heroType = 3;
                    break;
                case HeroSkill.Refraction:
                case HeroSkill.Warp:
                    heroType = 4;
                    break;
                case HeroSkill.SummonPet:
                case HeroSkill.Wild:
                    heroType = 5;
                    break;
                case HeroSkill.IceArmor:
                case HeroSkill.WaterElemental:
                    heroType = 6;
                    break;
            }
            // Switches hero only when the owner is not already active. For example, Frost maps to
            // 3; if the active hero is 3, the attack view opens directly.
            if (heroType > 0 && Level.Instance.PlayerRole.currentActiveHeroName != heroType)
            {
                QuestGotoHelp.GotoHeroListView(heroType);
            }
            else
            {
                QuestGotoHelp.GotoAttackView(true);
            }
        }
        else
        {
            QuestGotoHelp.GotoAttackView(true);
        }
    }

    #region Save&Load

    protected override int Version
    {
        get
        {
            return 1;
        }
    }

    protected override void ParseTarget()
    {
        // The target is not split. An unknown name makes Enum.Parse throw an ArgumentException.
        _skillType = (int)Enum.Parse(typeof(HeroSkill), _target);
    }

    public override string AnalyzeQuestString(string str)
    {
        //使用$Target技能$TargetNum次

        string result;
        // Quests for any skill (-1) use the "3" text variant; all others use the plain key.
        if (_skillType == -1)
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
        }
        else
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        }
        result = result.Replace("$TargetNum", _targetNum.ToString());
        // Skill names are localized under "HERO_SKILLS_" plus the upper-cased enum name. This runs
        // after $TargetNum because "$Target" is a prefix of it.
        result = result.Replace("$Target", Localization.instance.Get("HERO_SKILLS_" + ((HeroSkill)_skillType).ToString().ToUpper()));
        return result;
    }

    protected override void ReadData(MemoryStream stream)
    {
        // Only the use count is stored. The skill comes from the target string.
        CompleteNum = RecordHelper.ReadInt(stream);
    }

    protected override void WriteData(MemoryStream stream)
    {
        RecordHelper.WriteInt(stream, CompleteNum);
    }

    #endregion
}
