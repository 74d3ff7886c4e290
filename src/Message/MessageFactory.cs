/*
 * Turns a numeric message type code into a new instance of the matching message class, so code
 * that holds only a short type value gets an object typed as AbstractNetMessage. NewMessage is a
 * single switch whose case labels are plain literals that equal the constants in MessageType;
 * nothing in the code ties the two lists together, so they have to be kept in step by hand. Codes
 * are grouped in blocks by hundreds, with unassigned numbers inside and between the blocks. Any
 * code without a case, including those gaps, makes the method throw ArgumentException; it never
 * returns null.
 */
using System;

namespace Message {
    /// <summary>
    /// The class has no access modifier, so it defaults to internal and, unlike the public
    /// MessageType, is visible only inside its own assembly. It declares no fields, so calls to
    /// NewMessage share no state of this class.
    /// </summary>
    sealed class MessageFactory {
        /// <summary>
        /// Returns a freshly constructed object on every call, even when the same code is passed
        /// twice, so each caller gets its own instance to fill or change. For example,
        /// NewMessage(102) returns a new GcLoginResult and NewMessage(121) a new GcSimpleMessage.
        /// Every class named in a case must derive from AbstractNetMessage, or its return statement
        /// would not compile.
        /// </summary>
        internal static AbstractNetMessage NewMessage(short type) {
            // Matching is on exact value only, and nothing checks the range before the switch.
            // Negative numbers, zero, values between blocks and values above the highest case all
            // fall through to the default branch.
            switch (type) {
                // The first block runs from 101 to 182, and each code in it maps to exactly one
                // class. The class names in this block start with either Cg or Gc, and
                // neighbouring codes often pair a Cg request with a Gc result, as 101 and 102 do.
                case 101:
                    return new CgLoginByToken();
                case 102:
                    return new GcLoginResult();
                case 103:
                    return new CgRequestAllInfo();
                case 104:
                    return new GcAllInfo();
                case 105:
                    return new CgAllInfo();
                case 106:
                    return new CgCreateAdorning();
                case 107:
                    return new CgRecoverHeroSkill();
                case 108:
                    return new CgBuyHero();
                // The case for 110 follows the one for 108 because 109 has no case. A code of 109
                // therefore ends in the ArgumentException at the bottom rather than in either
                // neighbouring class.
                case 110:
                    return new CgRecordStageLevelInfo();
                case 111:
                    return new CgMoveBuilding();
                case 112:
                    return new CgRecordResourceProducing();
                case 113:
                    return new CgBuyHeroHp();
                case 114:
                    return new CgSwitchHeroEquip();
                case 115:
                    return new CgChangeActiveHero();
                case 116:
                    return new CgBuyResource();
                // Codes 117 to 120 each map to a different class whose name ends in Int, Short,
                // Byte or IntArray. The code alone decides which of these four the caller
                // receives, so the type code must be known before the message body can be handled.
                case 117:
                    return new CgCommonFiledChangedInt();
                case 118:
                    return new CgCommonFiledChangedShort();
                case 119:
                    return new CgCommonFiledChangedByte();
                case 120:
                    return new CgCommonFiledChangedIntArray();
                case 121:
                    return new GcSimpleMessage();
                case 122:
                    return new CgRemoveRecordData();
                case 123:
                    return new CgPlayerQuit();
                case 124:
                    return new GcPlayerBeAttacked();
                case 125:
                    return new CgCollectResources();
                case 126:
                    return new GcKickOut();
                case 127:
                    return new CgChangeNickName();
                case 128:
                    return new GcRecordHeroInfo();
                case 129:
                    return new GcTroopInfo();
                case 130:
                    return new GcResourceInfo();
                case 131:
                    return new CgRolemaxEquipmentCount();
                case 132:
                    return new CgHeartbeat();
                case 133:
                    return new CgPlayerEventRecord();
                case 134:
                    return new CgBindUserPassword();
                case 135:
                    return new GcBindUserPassword();
                case 136:
                    return new CgBindOldUserPassword();
                case 137:
                    return new GcBindOldUserPassword();
                case 138:
                    return new CgFinishReseach();
                case 139:
                    return new CgStartReseach();
                case 140:
                    return new CgCancelReseach();
                case 141:
                    return new CgRemoveAdorning();
                case 142:
                    return new CgSynchronousTrain();
                case 143:
                    return new CgCrystalCost();
                case 144:
                    return new CgFinishRemoveRecordSundry();
                case 145:
                    return new CgCreateBuilding();
                case 146:
                    return new CgRemoveBuilding();
                case 147:
                    return new CgStartUpgradeBuilding();
                case 148:
                    return new CgCancelUpgradeBuilding();
                case 149:
                    return new CgBuildOrUpgradeFinish();
                case 150:
                    return new GcNoticePlayerExp();
                case 151:
                    return new CgAchievementData();
                case 152:
                    return new CgAchievementChange();
                case 153:
                    return new CgGetNickNameNotLogin();
                case 154:
                    return new GcGetNickNameNotLogin();
                case 155:
                    return new CgGetPlayerRankings();
                case 156:
                    return new GcPlayerRankings();
                case 157:
                    return new CgHeroAddExpCost();
                case 158:
                    return new CgBuyShield();
                case 159:
                    return new CgCancelShield();
                case 160:
                    return new GcShiledUpdate();
                case 161:
                    return new GcBuyShieldResult();
                case 162:
                    return new GcRoleInfoUpdated();
                case 163:
                    return new CgAddRecordSundry();
                case 164:
                    return new CgStartRemoveRecordSundry();
                case 165:
                    return new CgCancelRemoveRecordSundry();
                case 166:
                    return new CgDealWithNewEquipment();
                case 167:
                    return new GcUpdateUntreatedEquipmentByType();
                case 168:
                    return new GcDealWithNewEquipmentResult();
                case 169:
                    return new CgDealWithEquipmentInBag();
                case 170:
                    return new GcDeleteEquipmentInBag();
                case 171:
                    return new GcUpdateEquipmentInBag();
                case 172:
                    return new CgCreateEquipByName();
                case 173:
                    return new CgGetActivityPlayerRankings();
                case 174:
                    return new GcActivityPlayerRankings();
                case 175:
                    return new GcVipInfo();
                case 176:
                    return new CgSkipTutorial();
                case 177:
                    return new GcTitleInfo();
                case 178:
                    return new CgSetCurrentTitle();
                case 179:
                    return new GcSetCurrentTitleResult();
                case 180:
                    return new CgMoveAdorning();
                case 181:
                    return new CgRefillTrap();
                case 182:
                    return new CgCreateTrapBuilding();
                // After 182 the next case is 201, so every code from 183 to 200 throws. The block
                // from 201 to 244 holds battle, challenge, copy and replay classes, judged by
                // their names.
                case 201:
                    return new CgReportBattle();
                case 202:
                    return new CgReportChallenge();
                case 203:
                    return new CgCancelChallenge();
                case 204:
                    return new GcAttackTargetInfo();
                case 205:
                    return new CgGetEquipment();
                case 206:
                    return new GcGetEquipment();
                case 207:
                    return new GcRefreshBattleReportLog();
                case 208:
                    return new CgGetBattleReplay();
                case 209:
                    return new GcBattleReplay();
                case 210:
                    return new GcNewEquipmentList();
                case 211:
                    return new CgMarchAttackTargetById();
                case 212:
                    return new CgMarchAttackTargetByName();
                case 213:
                    return new GcFindPlayerInfos();
                case 214:
                    return new CgGetPlayerDetails();
                case 215:
                    return new GcGetPlayerDetails();
                case 216:
                    return new CgRequestBattleLogs();
                // The case for 218 follows the one for 216 because 217 has no case, so a code of
                // 217 throws.
                case 218:
                    return new CgRevenge();
                case 219:
                    return new GcTargetCanNotAttackNow();
                case 220:
                    return new GcReportBattleSuc();
                case 221:
                    return new CgCancelBattle();
                case 222:
                    return new CgConsoleGameBattle();
                case 223:
                    return new CgClearClanTroop();
                case 224:
                    return new GcRevengeResult();
                case 225:
                    return new CgAttackAppointTarget();
                case 226:
                    return new CgBackupCopy();
                case 227:
                    return new CgGetCopyInfo();
                case 228:
                    return new GcCopyInfo();
                case 229:
                    return new GcBackupCopyResult();
                case 230:
                    return new CgMarchChallengeTargetById();
                case 231:
                    return new GcChallengeTargetInfo();
                case 232:
                    return new CgChangeChallengeStatus();
                case 233:
                    return new GcChangeChallengeStatusResult();
                case 234:
                    return new GcReportChallengeSuc();
                case 235:
                    return new CgLayoutChanged();
                case 236:
                    return new CgBuyChallengeCount();
                case 237:
                    return new GcBuyChallengeCountResult();
                case 238:
                    return new CgGetChallengeReplay();
                case 239:
                    return new GcChallengeReplay();
                case 240:
                    return new CgGetPlayerCopyInfo();
                case 241:
                    return new GcGetPlayerCopyInfo();
                case 242:
                    return new CgGmChallengeById();
                case 243:
                    return new GcNewBattleReport();
                case 244:
                    return new GcRefreshChallengeCount();
                // Clan classes start at 301. Inside this block 304, 309, 315 to 317 and 320 have
                // no case, and each of them reaches the default branch.
                case 301:
                    return new CgClanOperation();
                case 302:
                    return new GcClanOperationResult();
                case 303:
                    return new GcClanMessage();
                // 304 has no case, so the sequence moves from 303 straight to 305.
                case 305:
                    return new GcDonateState();
                case 306:
                    return new CgDonate();
                case 307:
                    return new GcDonateResult();
                case 308:
                    return new CgInviteJoinClan();
                // 309 has no case, so 310 follows 308.
                case 310:
                    return new CgCreateClan();
                case 311:
                    return new CgGetClanList();
                case 312:
                    return new GcClanList();
                case 313:
                    return new CgGetClanMemberList();
                case 314:
                    return new GcClanMemeberList();
                // 315, 316 and 317 have no cases, so 318 follows 314.
                case 318:
                    return new CgModifyClan();
                case 319:
                    return new GcBeDonated();
                // 320 has no case, so 321 follows 319.
                case 321:
                    return new GcClanMemberInfoUpdated();
                case 322:
                    return new GcSelfClanInfo();
                case 323:
                    return new GcInvitedMessageList();
                case 324:
                    return new CgGetAllianceRankings();
                case 325:
                    return new GcAllianceRankings();
                case 326:
                    return new CgGetClanDetailInfoByPlayerId();
                case 327:
                    return new CgGetClanDetailInfoByClanId();
                case 328:
                    return new GcClanDetailInfo();
                case 329:
                    return new CgGetInvitedPlayerList();
                case 330:
                    return new GcInvitedPlayerListResult();
                // Codes 401 to 439 are grouped into check, result and cancel classes for several
                // purchase channels, and 406 has no case. The channels do not all have the same
                // set. Some, such as the pair at 404 and 405, have only a check class and a result
                // class. Others, such as 409 to 411, have all three, and the group starting at 418
                // adds a fourth class at 421.
                case 401:
                    return new CgCheckIap();
                case 402:
                    return new GcCheckIapResult();
                case 403:
                    return new CgFakeCheckIap();
                case 404:
                    return new CgPPCheckIap();
                case 405:
                    return new GcPPCheckIapResult();
                // 406 has no case, so the pair at 407 and 408 comes directly after 405.
                case 407:
                    return new CgUcAndroidCheckIap();
                case 408:
                    return new GcUcAndroidCheckIapResult();
                case 409:
                    return new CgNineOneCheckIap();
                case 410:
                    return new GcNineOneCheckIapResult();
                case 411:
                    return new CgNineOneCancelIap();
                case 412:
                    return new CgTbtCheckIap();
                case 413:
                    return new GcTbtCheckIapResult();
                case 414:
                    return new GcChargeCount();
                case 415:
                    return new CgLaohuCheckIap();
                case 416:
                    return new GcLaohuCheckIapResult();
                case 417:
                    return new CgLaohuCancelIap();
                case 418:
                    return new CgQihooCheckIap();
                case 419:
                    return new GcQihooCheckIapResult();
                case 420:
                    return new CgQihooCancelIap();
                case 421:
                    return new GcQihooRefreshAccessToken();
                case 422:
                    return new CgXiaomiCheckIap();
                case 423:
                    return new GcXiaomiCheckIapResult();
                case 424:
                    return new CgXiaomiCancelIap();
                case 425:
                    return new CgNearMeCheckIap();
                case 426:
                    return new GcNearMeCheckIapResult();
                case 427:
                    return new CgNearMeCancelIap();
                case 428:
                    return new CgMmCheckIap();
                case 429:
                    return new GcMmCheckIapResult();
                case 430:
                    return new CgMmCancelIap();
                case 431:
                    return new CgGoogleIapCheckIap();
                case 432:
                    return new GcGoogleIapResult();
                case 433:
                    return new CgGoogleIapCancelIap();
                case 434:
                    return new CgGoogleIapVerify();
                case 435:
                    return new GcGoogleIapVerifyResult();
                case 436:
                    return new CgGoogleIapVerifyOtherPlayer();
                case 437:
                    return new CgKuaiyongCheckIap();
                case 438:
                    return new GcKuaiyongCheckIapResult();
                case 439:
                    return new CgKuaiyongCancelIap();
                // The 5xx range has only two cases, 501 and 502. Every other value from 503 to 600
                // throws.
                case 501:
                    return new GcCrystalUpdated();
                case 502:
                    return new GcSimpleNotification();
                // The quest codes from 601 to 605 and the activity quest codes from 651 to 655
                // follow the same order. Each group starts with a full list and an updated list,
                // then has an update request, a claim request and a claim result.
                case 601:
                    return new GcAllQuestList();
                case 602:
                    return new GcQuestUpdatedList();
                case 603:
                    return new CgUpdateQuest();
                case 604:
                    return new CgClaimQuest();
                case 605:
                    return new GcClaimQuestResult();
                case 651:
                    return new GcAllActivityQuestList();
                case 652:
                    return new GcActivityQuestUpdatedList();
                case 653:
                    return new CgUpdateActivityQuest();
                case 654:
                    return new CgClaimActivityQuest();
                case 655:
                    return new GcClaimActivityQuestResult();
                // Notice codes from 701 to 703 follow the same list, updated list and mark-read
                // order as the activity notice codes from 801 to 803. The popup class at 704 has
                // no counterpart in the 8xx block.
                case 701:
                    return new GcAllNoticeList();
                case 702:
                    return new GcNoticeUpdatedList();
                case 703:
                    return new CgMarkNoticeRead();
                case 704:
                    return new GcPopupNotice();
                case 801:
                    return new GcAllActivityNoticeList();
                case 802:
                    return new GcActivityNoticeUpdatedList();
                case 803:
                    return new CgMarkActivityNoticeRead();
                // The block from 851 to 863 has no gaps. It mixes claim requests and their results
                // with several Gc update and rank classes.
                case 851:
                    return new GcContinuousLogin();
                case 852:
                    return new CgClaimContinuousLogin();
                case 853:
                    return new GcClaimContinuousLoginResult();
                case 854:
                    return new GcAllActivityBonusList();
                case 855:
                    return new GcActivityBonusUpdatedList();
                case 856:
                    return new CgClaimActivityBonus();
                case 857:
                    return new GcClaimActivityBonusResult();
                case 858:
                    return new GcDynamicRankInfo();
                case 859:
                    return new GcUpdateSpecialActivity1();
                case 860:
                    return new GcRemoveSpecialActivity1();
                case 861:
                    return new CgClaimSpecialActivity1();
                case 862:
                    return new GcClaimSpecialActivity1Result();
                case 863:
                    return new GcChallengeRankInfo();
                // Only 901 and 902 are used in the 9xx range. Both map to Gc classes, and there is
                // no Cg class in this block.
                case 901:
                    return new GcAllAdList();
                case 902:
                    return new GcAdUpdatedList();
                // The block from 1001 to 1006 holds two list and updated-list pairs of Gc classes.
                // A buy request and its result sit between them, at 1003 and 1004.
                case 1001:
                    return new GcAllBuffList();
                case 1002:
                    return new GcBuffUpdatedList();
                case 1003:
                    return new CgBuyProps();
                case 1004:
                    return new GcBuyPropsResult();
                case 1005:
                    return new GcAllTimeBuffList();
                case 1006:
                    return new GcTimeBuffUpdatedList();
                // The item block runs from 1101 to 1110 without gaps.
                case 1101:
                    return new GcItemList();
                case 1102:
                    return new CgDealWithItem();
                case 1103:
                    return new GcItemInfo();
                case 1104:
                    return new CgDealWithNewItem();
                case 1105:
                    return new CgExpandBag();
                case 1106:
                    return new GcItemBagSlotCount();
                case 1107:
                    return new GcUntreatedItemList();
                case 1108:
                    return new CgGmCreateItem();
                case 1109:
                    return new CgCreateBuildingByItem();
                case 1110:
                    return new CgDealWithAllItem();
                // From 1201 to 1212, odd codes map to Cg classes and even codes to the Gc result
                // classes that follow them. 1213 is a Gc class on an odd code, which shifts the
                // pattern, and the last code, 1216, has no result class after it.
                case 1201:
                    return new CgUpgradeRune();
                case 1202:
                    return new GcUpgradeRuneResult();
                case 1203:
                    return new CgUnlockHeroRuneSlot();
                case 1204:
                    return new GcUnlockHeroRuneSlotResult();
                case 1205:
                    return new CgEquipRuneToHero();
                case 1206:
                    return new GcEuiptRuneToHeroResult();
                case 1207:
                    return new CgDisboardRuneToHero();
                case 1208:
                    return new GcDisboardRuneToHeroResult();
                case 1209:
                    return new CgEquipRuneToBuilding();
                case 1210:
                    return new GcEquipRuneToBuildingResult();
                case 1211:
                    return new CgDisboardRuneToBuilding();
                case 1212:
                    return new GcDisboardRuneToBuildingResult();
                case 1213:
                    return new GcBuildingRuneInfo();
                case 1214:
                    return new CgBuyRune();
                case 1215:
                    return new GcBuyRuneResult();
                // 1216 is the highest code with a case. Any larger value, up to the short maximum
                // of 32767, throws.
                case 1216:
                    return new CgBuyBattleSoul();
                // Reached for every code not listed above, including the gaps inside blocks and
                // any value sent by a peer that this switch does not know.
                default:
                    // The exception text embeds the decimal code. For example, NewMessage(109)
                    // throws with the text message[109] does not exist, so the offending value can
                    // be read from the exception itself. Nothing here returns a fallback object,
                    // so the exception propagates to whoever called NewMessage unless that caller
                    // catches it.
                    throw new ArgumentException("message["+type+"] does not exist");
            }
        }

    }
}
