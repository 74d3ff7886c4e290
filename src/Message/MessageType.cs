/*
 * Gives a named short constant for each message type code that MessageFactory.NewMessage accepts,
 * so other code can write a name such as CG_HEARTBEAT instead of the literal 132. The values are
 * compile-time constants only, and nothing links them to the factory's switch, which uses
 * literals. A code added or renumbered here therefore needs the same change in the factory's case
 * list, and the reverse. The blocks and gaps here match those in the factory: 101 to 182 without
 * 109, 201 to 244 without 217, and so on up to 1216.
 */
namespace Message {
    /// <summary>
    /// Public, unlike the internal factory, so code in other assemblies can use these names.
    /// Because the members are const, each value is copied into any assembly that references it
    /// when that assembly is compiled. Changing a value here has no effect on such an assembly
    /// until it is rebuilt.
    /// </summary>
    public sealed class MessageType {

        /// <summary>
        /// The constant names follow the factory's class names written in upper snake case. For
        /// example, CG_LOGIN_BY_TOKEN is 101, and NewMessage(101) returns a CgLoginByToken. A short
        /// is wide enough for every value here, since the largest is 1216 against a maximum of
        /// 32767.
        /// </summary>
        public const short CG_LOGIN_BY_TOKEN = 101;
        public const short GC_LOGIN_RESULT = 102;
        public const short CG_REQUEST_ALL_INFO = 103;
        public const short GC_ALL_INFO = 104;
        public const short CG_ALL_INFO = 105;
        public const short CG_CREATE_ADORNING = 106;
        public const short CG_RECOVER_HERO_SKILL = 107;
        public const short CG_BUY_HERO = 108;
        /// <summary>
        /// No constant has the value 109. The jump from 108 to 110 matches the factory, where a
        /// code of 109 has no case and throws.
        /// </summary>
        public const short CG_RECORD_STAGE_LEVEL_INFO = 110;
        public const short CG_MOVE_BUILDING = 111;
        public const short CG_RECORD_RESOURCE_PRODUCING = 112;
        public const short CG_BUY_HERO_HP = 113;
        public const short CG_SWITCH_HERO_EQUIP = 114;
        public const short CG_CHANGE_ACTIVE_HERO = 115;
        public const short CG_BUY_RESOURCE = 116;
        /// <summary>
        /// Constants 117 to 120 name four variants that differ only in their last word. Each has
        /// its own code, and the factory builds a different class for each one.
        /// </summary>
        public const short CG_COMMON_FILED_CHANGED_INT = 117;
        public const short CG_COMMON_FILED_CHANGED_SHORT = 118;
        public const short CG_COMMON_FILED_CHANGED_BYTE = 119;
        public const short CG_COMMON_FILED_CHANGED_INT_ARRAY = 120;
        public const short GC_SIMPLE_MESSAGE = 121;
        public const short CG_REMOVE_RECORD_DATA = 122;
        public const short CG_PLAYER_QUIT = 123;
        public const short GC_PLAYER_BE_ATTACKED = 124;
        public const short CG_COLLECT_RESOURCES = 125;
        public const short GC_KICK_OUT = 126;
        public const short CG_CHANGE_NICK_NAME = 127;
        public const short GC_RECORD_HERO_INFO = 128;
        public const short GC_TROOP_INFO = 129;
        public const short GC_RESOURCE_INFO = 130;
        public const short CG_ROLEMAX_EQUIPMENT_COUNT = 131;
        /// <summary>
        /// 132 names the heartbeat message. Code that uses this name gets the same value the
        /// factory's literal case 132 matches.
        /// </summary>
        public const short CG_HEARTBEAT = 132;
        public const short CG_PLAYER_EVENT_RECORD = 133;
        public const short CG_BIND_USER_PASSWORD = 134;
        public const short GC_BIND_USER_PASSWORD = 135;
        public const short CG_BIND_OLD_USER_PASSWORD = 136;
        public const short GC_BIND_OLD_USER_PASSWORD = 137;
        public const short CG_FINISH_RESEACH = 138;
        public const short CG_START_RESEACH = 139;
        public const short CG_CANCEL_RESEACH = 140;
        public const short CG_REMOVE_ADORNING = 141;
        public const short CG_SYNCHRONOUS_TRAIN = 142;
        public const short CG_CRYSTAL_COST = 143;
        public const short CG_FINISH_REMOVE_RECORD_SUNDRY = 144;
        public const short CG_CREATE_BUILDING = 145;
        public const short CG_REMOVE_BUILDING = 146;
        public const short CG_START_UPGRADE_BUILDING = 147;
        public const short CG_CANCEL_UPGRADE_BUILDING = 148;
        public const short CG_BUILD_OR_UPGRADE_FINISH = 149;
        public const short GC_NOTICE_PLAYER_EXP = 150;
        public const short CG_ACHIEVEMENT_DATA = 151;
        public const short CG_ACHIEVEMENT_CHANGE = 152;
        public const short CG_GET_NICK_NAME_NOT_LOGIN = 153;
        public const short GC_GET_NICK_NAME_NOT_LOGIN = 154;
        public const short CG_GET_PLAYER_RANKINGS = 155;
        public const short GC_PLAYER_RANKINGS = 156;
        public const short CG_HERO_ADD_EXP_COST = 157;
        public const short CG_BUY_SHIELD = 158;
        public const short CG_CANCEL_SHIELD = 159;
        public const short GC_SHILED_UPDATE = 160;
        public const short GC_BUY_SHIELD_RESULT = 161;
        public const short GC_ROLE_INFO_UPDATED = 162;
        public const short CG_ADD_RECORD_SUNDRY = 163;
        public const short CG_START_REMOVE_RECORD_SUNDRY = 164;
        public const short CG_CANCEL_REMOVE_RECORD_SUNDRY = 165;
        public const short CG_DEAL_WITH_NEW_EQUIPMENT = 166;
        public const short GC_UPDATE_UNTREATED_EQUIPMENT_BY_TYPE = 167;
        public const short GC_DEAL_WITH_NEW_EQUIPMENT_RESULT = 168;
        public const short CG_DEAL_WITH_EQUIPMENT_IN_BAG = 169;
        public const short GC_DELETE_EQUIPMENT_IN_BAG = 170;
        public const short GC_UPDATE_EQUIPMENT_IN_BAG = 171;
        public const short CG_CREATE_EQUIP_BY_NAME = 172;
        public const short CG_GET_ACTIVITY_PLAYER_RANKINGS = 173;
        public const short GC_ACTIVITY_PLAYER_RANKINGS = 174;
        public const short GC_VIP_INFO = 175;
        public const short CG_SKIP_TUTORIAL = 176;
        public const short GC_TITLE_INFO = 177;
        public const short CG_SET_CURRENT_TITLE = 178;
        public const short GC_SET_CURRENT_TITLE_RESULT = 179;
        public const short CG_MOVE_ADORNING = 180;
        public const short CG_REFILL_TRAP = 181;
        public const short CG_CREATE_TRAP_BUILDING = 182;
        /// <summary>
        /// Nothing in this class stops two constants from sharing a value. The factory's switch
        /// uses literals rather than these names, so a clash here would not show up there either.
        /// The next block starts at 201, after 182.
        /// </summary>
        public const short CG_REPORT_BATTLE = 201;
        public const short CG_REPORT_CHALLENGE = 202;
        public const short CG_CANCEL_CHALLENGE = 203;
        public const short GC_ATTACK_TARGET_INFO = 204;
        public const short CG_GET_EQUIPMENT = 205;
        public const short GC_GET_EQUIPMENT = 206;
        public const short GC_REFRESH_BATTLE_REPORT_LOG = 207;
        public const short CG_GET_BATTLE_REPLAY = 208;
        public const short GC_BATTLE_REPLAY = 209;
        public const short GC_NEW_EQUIPMENT_LIST = 210;
        public const short CG_MARCH_ATTACK_TARGET_BY_ID = 211;
        public const short CG_MARCH_ATTACK_TARGET_BY_NAME = 212;
        public const short GC_FIND_PLAYER_INFOS = 213;
        public const short CG_GET_PLAYER_DETAILS = 214;
        public const short GC_GET_PLAYER_DETAILS = 215;
        public const short CG_REQUEST_BATTLE_LOGS = 216;
        /// <summary>
        /// 217 is unassigned here, as it is in the factory, so CG_REVENGE at 218 directly follows
        /// 216.
        /// </summary>
        public const short CG_REVENGE = 218;
        public const short GC_TARGET_CAN_NOT_ATTACK_NOW = 219;
        public const short GC_REPORT_BATTLE_SUC = 220;
        public const short CG_CANCEL_BATTLE = 221;
        public const short CG_CONSOLE_GAME_BATTLE = 222;
        public const short CG_CLEAR_CLAN_TROOP = 223;
        public const short GC_REVENGE_RESULT = 224;
        public const short CG_ATTACK_APPOINT_TARGET = 225;
        public const short CG_BACKUP_COPY = 226;
        public const short CG_GET_COPY_INFO = 227;
        public const short GC_COPY_INFO = 228;
        public const short GC_BACKUP_COPY_RESULT = 229;
        public const short CG_MARCH_CHALLENGE_TARGET_BY_ID = 230;
        public const short GC_CHALLENGE_TARGET_INFO = 231;
        public const short CG_CHANGE_CHALLENGE_STATUS = 232;
        public const short GC_CHANGE_CHALLENGE_STATUS_RESULT = 233;
        public const short GC_REPORT_CHALLENGE_SUC = 234;
        public const short CG_LAYOUT_CHANGED = 235;
        public const short CG_BUY_CHALLENGE_COUNT = 236;
        public const short GC_BUY_CHALLENGE_COUNT_RESULT = 237;
        public const short CG_GET_CHALLENGE_REPLAY = 238;
        public const short GC_CHALLENGE_REPLAY = 239;
        public const short CG_GET_PLAYER_COPY_INFO = 240;
        public const short GC_GET_PLAYER_COPY_INFO = 241;
        public const short CG_GM_CHALLENGE_BY_ID = 242;
        public const short GC_NEW_BATTLE_REPORT = 243;
        public const short GC_REFRESH_CHALLENGE_COUNT = 244;
        /// <summary>
        /// Clan constants start at 301 and leave 304, 309, 315 to 317 and 320 unassigned. These are
        /// the same numbers that have no case in the factory.
        /// </summary>
        public const short CG_CLAN_OPERATION = 301;
        public const short GC_CLAN_OPERATION_RESULT = 302;
        public const short GC_CLAN_MESSAGE = 303;
        public const short GC_DONATE_STATE = 305;
        public const short CG_DONATE = 306;
        public const short GC_DONATE_RESULT = 307;
        public const short CG_INVITE_JOIN_CLAN = 308;
        public const short CG_CREATE_CLAN = 310;
        public const short CG_GET_CLAN_LIST = 311;
        public const short GC_CLAN_LIST = 312;
        public const short CG_GET_CLAN_MEMBER_LIST = 313;
        public const short GC_CLAN_MEMEBER_LIST = 314;
        public const short CG_MODIFY_CLAN = 318;
        public const short GC_BE_DONATED = 319;
        public const short GC_CLAN_MEMBER_INFO_UPDATED = 321;
        public const short GC_SELF_CLAN_INFO = 322;
        public const short GC_INVITED_MESSAGE_LIST = 323;
        public const short CG_GET_ALLIANCE_RANKINGS = 324;
        public const short GC_ALLIANCE_RANKINGS = 325;
        public const short CG_GET_CLAN_DETAIL_INFO_BY_PLAYER_ID = 326;
        public const short CG_GET_CLAN_DETAIL_INFO_BY_CLAN_ID = 327;
        public const short GC_CLAN_DETAIL_INFO = 328;
        public const short CG_GET_INVITED_PLAYER_LIST = 329;
        public const short GC_INVITED_PLAYER_LIST_RESULT = 330;
        /// <summary>
        /// 401 to 439 are the purchase-check codes. 406 is unassigned, so the group at 407 follows
        /// 405. Within each channel, the CG check constant comes first, then its GC result, and
        /// then a CG cancel constant where one exists.
        /// </summary>
        public const short CG_CHECK_IAP = 401;
        public const short GC_CHECK_IAP_RESULT = 402;
        public const short CG_FAKE_CHECK_IAP = 403;
        public const short CG_P_P_CHECK_IAP = 404;
        public const short GC_P_P_CHECK_IAP_RESULT = 405;
        public const short CG_UC_ANDROID_CHECK_IAP = 407;
        public const short GC_UC_ANDROID_CHECK_IAP_RESULT = 408;
        public const short CG_NINE_ONE_CHECK_IAP = 409;
        public const short GC_NINE_ONE_CHECK_IAP_RESULT = 410;
        public const short CG_NINE_ONE_CANCEL_IAP = 411;
        public const short CG_TBT_CHECK_IAP = 412;
        public const short GC_TBT_CHECK_IAP_RESULT = 413;
        public const short GC_CHARGE_COUNT = 414;
        public const short CG_LAOHU_CHECK_IAP = 415;
        public const short GC_LAOHU_CHECK_IAP_RESULT = 416;
        public const short CG_LAOHU_CANCEL_IAP = 417;
        public const short CG_QIHOO_CHECK_IAP = 418;
        public const short GC_QIHOO_CHECK_IAP_RESULT = 419;
        public const short CG_QIHOO_CANCEL_IAP = 420;
        public const short GC_QIHOO_REFRESH_ACCESS_TOKEN = 421;
        public const short CG_XIAOMI_CHECK_IAP = 422;
        public const short GC_XIAOMI_CHECK_IAP_RESULT = 423;
        public const short CG_XIAOMI_CANCEL_IAP = 424;
        public const short CG_NEAR_ME_CHECK_IAP = 425;
        public const short GC_NEAR_ME_CHECK_IAP_RESULT = 426;
        public const short CG_NEAR_ME_CANCEL_IAP = 427;
        public const short CG_MM_CHECK_IAP = 428;
        public const short GC_MM_CHECK_IAP_RESULT = 429;
        public const short CG_MM_CANCEL_IAP = 430;
        public const short CG_GOOGLE_IAP_CHECK_IAP = 431;
        public const short GC_GOOGLE_IAP_RESULT = 432;
        public const short CG_GOOGLE_IAP_CANCEL_IAP = 433;
        public const short CG_GOOGLE_IAP_VERIFY = 434;
        public const short GC_GOOGLE_IAP_VERIFY_RESULT = 435;
        public const short CG_GOOGLE_IAP_VERIFY_OTHER_PLAYER = 436;
        public const short CG_KUAIYONG_CHECK_IAP = 437;
        public const short GC_KUAIYONG_CHECK_IAP_RESULT = 438;
        public const short CG_KUAIYONG_CANCEL_IAP = 439;
        /// <summary>
        /// Only 501 and 502 are defined between 500 and 600.
        /// </summary>
        public const short GC_CRYSTAL_UPDATED = 501;
        public const short GC_SIMPLE_NOTIFICATION = 502;
        /// <summary>
        /// The quest codes at 601 and the activity quest codes at 651 use the same five-step
        /// layout: full list, updated list, update request, claim request and claim result. Keeping
        /// the same offsets means 604 and 654 are both claim requests.
        /// </summary>
        public const short GC_ALL_QUEST_LIST = 601;
        public const short GC_QUEST_UPDATED_LIST = 602;
        public const short CG_UPDATE_QUEST = 603;
        public const short CG_CLAIM_QUEST = 604;
        public const short GC_CLAIM_QUEST_RESULT = 605;
        public const short GC_ALL_ACTIVITY_QUEST_LIST = 651;
        public const short GC_ACTIVITY_QUEST_UPDATED_LIST = 652;
        public const short CG_UPDATE_ACTIVITY_QUEST = 653;
        public const short CG_CLAIM_ACTIVITY_QUEST = 654;
        public const short GC_CLAIM_ACTIVITY_QUEST_RESULT = 655;
        /// <summary>
        /// The notice codes from 701 and the activity notice codes from 801 share the list,
        /// updated-list and mark-read order. 704 has no counterpart in the 8xx block.
        /// </summary>
        public const short GC_ALL_NOTICE_LIST = 701;
        public const short GC_NOTICE_UPDATED_LIST = 702;
        public const short CG_MARK_NOTICE_READ = 703;
        public const short GC_POPUP_NOTICE = 704;
        public const short GC_ALL_ACTIVITY_NOTICE_LIST = 801;
        public const short GC_ACTIVITY_NOTICE_UPDATED_LIST = 802;
        public const short CG_MARK_ACTIVITY_NOTICE_READ = 803;
        /// <summary>
        /// 851 to 863 is a continuous run with no unassigned values.
        /// </summary>
        public const short GC_CONTINUOUS_LOGIN = 851;
        public const short CG_CLAIM_CONTINUOUS_LOGIN = 852;
        public const short GC_CLAIM_CONTINUOUS_LOGIN_RESULT = 853;
        public const short GC_ALL_ACTIVITY_BONUS_LIST = 854;
        public const short GC_ACTIVITY_BONUS_UPDATED_LIST = 855;
        public const short CG_CLAIM_ACTIVITY_BONUS = 856;
        public const short GC_CLAIM_ACTIVITY_BONUS_RESULT = 857;
        public const short GC_DYNAMIC_RANK_INFO = 858;
        public const short GC_UPDATE_SPECIAL_ACTIVITY1 = 859;
        public const short GC_REMOVE_SPECIAL_ACTIVITY1 = 860;
        public const short CG_CLAIM_SPECIAL_ACTIVITY1 = 861;
        public const short GC_CLAIM_SPECIAL_ACTIVITY1_RESULT = 862;
        public const short GC_CHALLENGE_RANK_INFO = 863;
        /// <summary>
        /// Only 901 and 902 are used in the 9xx range.
        /// </summary>
        public const short GC_ALL_AD_LIST = 901;
        public const short GC_AD_UPDATED_LIST = 902;
        /// <summary>
        /// In this block the buy request and its result, at 1003 and 1004, sit between the two
        /// pairs of buff list constants.
        /// </summary>
        public const short GC_ALL_BUFF_LIST = 1001;
        public const short GC_BUFF_UPDATED_LIST = 1002;
        public const short CG_BUY_PROPS = 1003;
        public const short GC_BUY_PROPS_RESULT = 1004;
        public const short GC_ALL_TIME_BUFF_LIST = 1005;
        public const short GC_TIME_BUFF_UPDATED_LIST = 1006;
        /// <summary>
        /// The item constants run from 1101 to 1110 without gaps. The create-by-item constant at
        /// 1109 shares its naming with the building constants in the first block.
        /// </summary>
        public const short GC_ITEM_LIST = 1101;
        public const short CG_DEAL_WITH_ITEM = 1102;
        public const short GC_ITEM_INFO = 1103;
        public const short CG_DEAL_WITH_NEW_ITEM = 1104;
        public const short CG_EXPAND_BAG = 1105;
        public const short GC_ITEM_BAG_SLOT_COUNT = 1106;
        public const short GC_UNTREATED_ITEM_LIST = 1107;
        public const short CG_GM_CREATE_ITEM = 1108;
        public const short CG_CREATE_BUILDING_BY_ITEM = 1109;
        public const short CG_DEAL_WITH_ALL_ITEM = 1110;
        /// <summary>
        /// From 1201 to 1212, each CG constant is directly followed by its GC result. 1213 breaks
        /// that alternation by being a GC constant on an odd value.
        /// </summary>
        public const short CG_UPGRADE_RUNE = 1201;
        public const short GC_UPGRADE_RUNE_RESULT = 1202;
        public const short CG_UNLOCK_HERO_RUNE_SLOT = 1203;
        public const short GC_UNLOCK_HERO_RUNE_SLOT_RESULT = 1204;
        public const short CG_EQUIP_RUNE_TO_HERO = 1205;
        public const short GC_EUIPT_RUNE_TO_HERO_RESULT = 1206;
        public const short CG_DISBOARD_RUNE_TO_HERO = 1207;
        public const short GC_DISBOARD_RUNE_TO_HERO_RESULT = 1208;
        public const short CG_EQUIP_RUNE_TO_BUILDING = 1209;
        public const short GC_EQUIP_RUNE_TO_BUILDING_RESULT = 1210;
        public const short CG_DISBOARD_RUNE_TO_BUILDING = 1211;
        public const short GC_DISBOARD_RUNE_TO_BUILDING_RESULT = 1212;
        public const short GC_BUILDING_RUNE_INFO = 1213;
        public const short CG_BUY_RUNE = 1214;
        public const short GC_BUY_RUNE_RESULT = 1215;
        /// <summary>
        /// 1216 is the highest value defined. A new code placed above it, or in any gap, needs both
        /// a constant here and a case in the factory. Otherwise NewMessage throws for that code
        /// even though the name exists.
        /// </summary>
        public const short CG_BUY_BATTLE_SOUL = 1216;

    }
}
