/*
 * Turns a numeric macro type code into a new object of the matching macro class. NewMacro has one
 * case for each code from 101 to 161, 61 in all, and any other value throws ArgumentException. The
 * codes are written as literals, so each must stay equal to the constant in MacroType and to the
 * value the built class's MacroType property returns; for example, 155 builds ItemMacro, whose
 * property returns MacroType.ITEM_MACRO, also 155.
 */
namespace Message
{
    /// <summary>
    /// <p> Instance Macro
    /// </summary>
    sealed class MacroFactory
    {
        /// <summary>
        /// Each call creates a new object with the class's parameterless constructor; nothing is
        /// cached or shared between calls.
        /// </summary>
        internal static AbstractMacro NewMacro(short type)
        {
            // Adding a macro class needs a case here as well as a constant in MacroType; a code
            // without a case falls through to default and throws.
            switch (type)
            {
                case 101:
                    return new RoleRecordMacro();
                case 102:
                    return new RecordHeroInfoMacro();
                case 103:
                    return new RecordEquipmentInfoMacro();
                case 104:
                    return new RecordStageLevelInfoMacro();
                case 105:
                    return new RecordBuildingInfoMacro();
                case 106:
                    return new RecordResourceProducingMacro();
                case 107:
                    return new RecordTroopProducingMacro();
                case 108:
                    return new RecordTroopProducedMacro();
                case 109:
                    return new RecordTroopTechnologyMacro();
                case 110:
                    return new RecordTroopInfoMacro();
                case 111:
                    return new HeroSkillInfoMacro();
                case 112:
                    return new RecordIntValueMacro();
                case 113:
                    return new DropedTroopInfoMacro();
                case 114:
                    return new DropedHeroInfoMacro();
                case 115:
                    return new BattleReportMacro();
                case 116:
                    return new BattleReportLogMacro();
                case 117:
                    return new PlayerInfoMacro();
                case 118:
                    return new RecordSundryMacro();
                case 119:
                    return new RecordStringValueMacro();
                case 120:
                    return new ClanInfoMacro();
                case 121:
                    return new ClanMessageChatMacro();
                case 122:
                    return new DonateMacro();
                // 123 and 130 build the two invitation macros; their MacroType properties return
                // INVITED_MESSAGE_MACRO and INVITED_PLAYER_MACRO, which have these same values.
                case 123:
                    return new InvitedMessageMacro();
                case 124:
                    return new EventMacro();
                case 125:
                    return new PlayerSelfInfoMacro();
                case 126:
                    return new AchievementDataMacro();
                case 127:
                    return new AchievementMacro();
                case 128:
                    return new PlayerRankingsMacro();
                case 129:
                    return new AllianceRankingsMacro();
                case 130:
                    return new InvitedPlayerMacro();
                case 131:
                    return new DamagedBuildingMacro();
                case 132:
                    return new AllianceTroopMacro();
                case 133:
                    return new EquipmentPropertyMacro();
                case 134:
                    return new ClanMessageEventMacro();
                case 135:
                    return new MoveBuildingMacro();
                case 136:
                    return new UntreatedEquipMacro();
                case 137:
                    return new QuestMacro();
                case 138:
                    return new ActivityQuestMacro();
                case 139:
                    return new NoticeMacro();
                case 140:
                    return new ActivityNoticeMacro();
                case 141:
                    return new ActivityBonusMacro();
                case 142:
                    return new ActivityPlayerRankingsMacro();
                case 143:
                    return new AdMacro();
                case 144:
                    return new BuffEffectorMacro();
                case 145:
                    return new BuffMacro();
                case 146:
                    return new CollectResourceMacro();
                case 147:
                    return new TroopInfoMacro();
                case 148:
                    return new TroopProducingListMacro();
                case 149:
                    return new RecordAdorningMacro();
                case 150:
                    return new TimeBuffEffectorMacro();
                case 151:
                    return new TimeBuffMacro();
                case 152:
                    return new RecordTrapInfoMacro();
                case 153:
                    return new RecoverHeroSkillMacro();
                case 154:
                    return new TroopUsedTimeMacro();
                case 155:
                    return new ItemMacro();
                // 156 builds the list wrapper, whose elements are themselves created here under
                // 155 when they are read.
                case 156:
                    return new ItemListMacro();
                case 157:
                    return new UntreatedItemListMacro();
                case 158:
                    return new ChallengeReportMacro();
                case 159:
                    return new ChallengeReportLogMacro();
                case 160:
                    return new DropEntityMacro();
                case 161:
                    return new HeroSlotInfoMarco();
                // Codes outside 101 to 161, such as 100, 162 or any negative value, reach here and
                // raise an ArgumentException that names the code, for example macro[162] does not
                // exist.
                default:
                    throw new System.ArgumentException("macro[" + type + "] does not exist");
            }
        }
    }
}
