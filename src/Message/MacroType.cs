/*
 * Gives every macro class a short type code as a named constant, one per class, running without
 * gaps from 101 to 161. Each macro's MacroType property returns its constant.
 * MacroFactory.NewMacro switches on the same numbers written as literals, so a value changed here
 * must also change in the factory, or decoding builds the wrong class or throws.
 */
namespace Message
{
    /// <summary>
    /// <p> Instance Macro type
    /// </summary>
    sealed class MacroType
    {
        /// <summary>
        /// The codes start at 101 and rise by one per class; a new code needs a matching case in
        /// MacroFactory.NewMacro, or that type cannot be built from its number.
        /// </summary>
        public const short ROLE_RECORD_MACRO = 101;
        public const short RECORD_HERO_INFO_MACRO = 102;
        public const short RECORD_EQUIPMENT_INFO_MACRO = 103;
        public const short RECORD_STAGE_LEVEL_INFO_MACRO = 104;
        public const short RECORD_BUILDING_INFO_MACRO = 105;
        public const short RECORD_RESOURCE_PRODUCING_MACRO = 106;
        public const short RECORD_TROOP_PRODUCING_MACRO = 107;
        public const short RECORD_TROOP_PRODUCED_MACRO = 108;
        public const short RECORD_TROOP_TECHNOLOGY_MACRO = 109;
        public const short RECORD_TROOP_INFO_MACRO = 110;
        public const short HERO_SKILL_INFO_MACRO = 111;
        public const short RECORD_INT_VALUE_MACRO = 112;
        public const short DROPED_TROOP_INFO_MACRO = 113;
        public const short DROPED_HERO_INFO_MACRO = 114;
        public const short BATTLE_REPORT_MACRO = 115;
        public const short BATTLE_REPORT_LOG_MACRO = 116;
        public const short PLAYER_INFO_MACRO = 117;
        public const short RECORD_SUNDRY_MACRO = 118;
        public const short RECORD_STRING_VALUE_MACRO = 119;
        public const short CLAN_INFO_MACRO = 120;
        public const short CLAN_MESSAGE_CHAT_MACRO = 121;
        public const short DONATE_MACRO = 122;
        public const short INVITED_MESSAGE_MACRO = 123;
        public const short EVENT_MACRO = 124;
        public const short PLAYER_SELF_INFO_MACRO = 125;
        public const short ACHIEVEMENT_DATA_MACRO = 126;
        public const short ACHIEVEMENT_MACRO = 127;
        public const short PLAYER_RANKINGS_MACRO = 128;
        public const short ALLIANCE_RANKINGS_MACRO = 129;
        /// <summary>
        /// These are const fields, so C# copies their values into the code that uses them at
        /// compile time; code in other assemblies keeps the old number until it is rebuilt.
        /// </summary>
        public const short INVITED_PLAYER_MACRO = 130;
        public const short DAMAGED_BUILDING_MACRO = 131;
        public const short ALLIANCE_TROOP_MACRO = 132;
        public const short EQUIPMENT_PROPERTY_MACRO = 133;
        public const short CLAN_MESSAGE_EVENT_MACRO = 134;
        public const short MOVE_BUILDING_MACRO = 135;
        public const short UNTREATED_EQUIP_MACRO = 136;
        public const short QUEST_MACRO = 137;
        public const short ACTIVITY_QUEST_MACRO = 138;
        public const short NOTICE_MACRO = 139;
        public const short ACTIVITY_NOTICE_MACRO = 140;
        public const short ACTIVITY_BONUS_MACRO = 141;
        public const short ACTIVITY_PLAYER_RANKINGS_MACRO = 142;
        public const short AD_MACRO = 143;
        public const short BUFF_EFFECTOR_MACRO = 144;
        public const short BUFF_MACRO = 145;
        public const short COLLECT_RESOURCE_MACRO = 146;
        public const short TROOP_INFO_MACRO = 147;
        public const short TROOP_PRODUCING_LIST_MACRO = 148;
        public const short RECORD_ADORNING_MACRO = 149;
        public const short TIME_BUFF_EFFECTOR_MACRO = 150;
        public const short TIME_BUFF_MACRO = 151;
        public const short RECORD_TRAP_INFO_MACRO = 152;
        public const short RECOVER_HERO_SKILL_MACRO = 153;
        public const short TROOP_USED_TIME_MACRO = 154;
        /// <summary>
        /// ITEM_MACRO and ITEM_LIST_MACRO are adjacent; a list macro's elements are macros of code
        /// 155.
        /// </summary>
        public const short ITEM_MACRO = 155;
        public const short ITEM_LIST_MACRO = 156;
        public const short UNTREATED_ITEM_LIST_MACRO = 157;
        public const short CHALLENGE_REPORT_MACRO = 158;
        public const short CHALLENGE_REPORT_LOG_MACRO = 159;
        public const short DROP_ENTITY_MACRO = 160;
        /// <summary>
        /// The highest code in use, 161; the factory throws for anything above it.
        /// </summary>
        public const short HERO_SLOT_INFO_MARCO = 161;
    }
}
