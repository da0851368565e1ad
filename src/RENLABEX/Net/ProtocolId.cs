/*
 * Maps a message class to the ushort protocol number that identifies it. A single static method
 * walks a long chain of exact type comparisons and returns the number paired with the first type
 * that matches. It keeps no state and needs no setup, so calls can happen at any time, in any
 * order, from any thread, without affecting one another. A type that is not listed, including null
 * or a subclass of a listed type, falls through every branch and gets 0, which no branch returns.
 * The numbers rise with gaps rather than running without breaks, and a few branches sit out of
 * ascending order.
 */
using System;
using System.Runtime.InteropServices;

namespace RENLABEX.Net
{
	public partial class ProtocolId
	{			
		/// <summary>
		/// Compares _Type against each message type in turn using Type equality, so a match needs
		/// the exact same type: a class derived from a listed message, an interface it implements
		/// or its base type does not match. Callers should pass the concrete runtime type, as
		/// object.GetType() gives, rather than the declared type of a variable. Nothing is cached,
		/// so every call starts again from the first branch, and the first equal type decides the
		/// result. A type loaded again from a different assembly is a different Type object and
		/// also falls through to 0.
		/// </summary>
		public static ushort Get(Type _Type)
		{			
			// typeof is on the left and _Type on the right, so a null argument is only compared
			// and never dereferenced. Type equality with null is false, so null passes every
			// branch and reaches the final return of 0 without throwing.
			if(typeof(message.CPreLogin1) == _Type)
			{				
				// 1 is the smallest id any branch returns. Since no branch returns 0, a result of
				// 0 can only come from the fall-through at the end of the method.
				return 1;
			}

			// Worked trace: for typeof(message.CLoginMsg10) the first comparison against
			// CPreLogin1 is false, this one is true, and Get returns 10 after two comparisons
			// without looking at anything further down.
			if(typeof(message.CLoginMsg10) == _Type)
			{				
				return 10;
			}

			if(typeof(message.CCreateRoleMsg12) == _Type)
			{				
				return 12;
			}

			if(typeof(message.CRequestEnterSceneMsg14) == _Type)
			{				
				return 14;
			}

			if(typeof(message.CRandomName16) == _Type)
			{				
				return 16;
			}

			// Ids 18 and 19 sit next to each other but belong to separate types, so each needs its
			// own branch. Two messages that share a base class still get different ids, because
			// only exact type equality is tested and inheritance is ignored.
			if(typeof(message.CMoveSynMsg18) == _Type)
			{				
				return 18;
			}

			if(typeof(message.CMoveStopMsg19) == _Type)
			{				
				return 19;
			}

			if(typeof(message.CFirstEnterOk22) == _Type)
			{				
				return 22;
			}

			if(typeof(message.CUseSkillMsg29) == _Type)
			{				
				return 29;
			}

			if(typeof(message.CRoleReliveMsg39) == _Type)
			{				
				return 39;
			}

			// The team branches return 52, 54, 56, 58, 59, 61, 63 and so on, stepping by one or
			// two. A skipped number such as 53 or 55 appears in no branch here, so Get never
			// returns it for any type.
			if(typeof(message.CCreateTeamMsg52) == _Type)
			{				
				return 52;
			}

			if(typeof(message.CCheckTeamInfoMsg54) == _Type)
			{				
				return 54;
			}

			if(typeof(message.CTeamInviteRoleMsg56) == _Type)
			{				
				return 56;
			}

			if(typeof(message.CInviteResultMsg58) == _Type)
			{				
				return 58;
			}

			if(typeof(message.CApplyJoinTeamMsg59) == _Type)
			{				
				return 59;
			}

			if(typeof(message.CApplyJoinResultMsg61) == _Type)
			{				
				return 61;
			}

			if(typeof(message.CQuitTeamMsg63) == _Type)
			{				
				return 63;
			}

			if(typeof(message.CReferenceNearRoleMsg65) == _Type)
			{				
				return 65;
			}

			if(typeof(message.CRequestTeamsInfo67) == _Type)
			{				
				return 67;
			}

			if(typeof(message.CChangeTeamBaseInfoMsg69) == _Type)
			{				
				return 69;
			}

			// Each type is named with typeof(message.X), which is resolved when the code is built.
			// Renaming or removing a message class therefore stops this file compiling until its
			// branch is updated, and a mistyped class name is caught at build time rather than at
			// lookup.
			if(typeof(message.CChangeTeamLeaderMsg71) == _Type)
			{				
				return 71;
			}

			if(typeof(message.CKickTeamMemberMsg73) == _Type)
			{				
				return 73;
			}

			if(typeof(message.CPrepareExploreMsg74) == _Type)
			{				
				return 74;
			}

			if(typeof(message.CMemberAgreeExploreResultMsg76) == _Type)
			{				
				return 76;
			}

			if(typeof(message.CCancelExploreMsg81) == _Type)
			{				
				return 81;
			}

			if(typeof(message.CChangeTeamTargetMsg82) == _Type)
			{				
				return 82;
			}

			if(typeof(message.CCancelMatchInvadeMsg86) == _Type)
			{				
				return 86;
			}

			if(typeof(message.CMoveToTeamLeaderMsg88) == _Type)
			{				
				return 88;
			}

			if(typeof(message.CEnterInstanceMsg92) == _Type)
			{				
				return 92;
			}

			if(typeof(message.CChangeSceneOkMsg94) == _Type)
			{				
				return 94;
			}

			if(typeof(message.CClearJoinApplyMsg99) == _Type)
			{				
				return 99;
			}

			if(typeof(message.CClearInviteApplyMsg100) == _Type)
			{				
				return 100;
			}

			if(typeof(message.CSuspendExploreMsg105) == _Type)
			{				
				return 105;
			}

			if(typeof(message.CKeepOnExploreMsg106) == _Type)
			{				
				return 106;
			}

			if(typeof(message.CCancelFollowLeaderMsg108) == _Type)
			{				
				return 108;
			}

			if(typeof(message.CBeginInvadeMsg110) == _Type)
			{				
				return 110;
			}

			// The sell, add and delete branches for normal and equipment items each return their
			// own id (113, 114, 115, 117, 120, 122). Nothing in Get links these pairs, so a new
			// item message needs a branch of its own rather than sharing one of these numbers.
			if(typeof(message.CSellNormalItem113) == _Type)
			{				
				return 113;
			}

			if(typeof(message.CSellEquipItem114) == _Type)
			{				
				return 114;
			}

			if(typeof(message.CAddNormalItem115) == _Type)
			{				
				return 115;
			}

			if(typeof(message.CAddEquipItem117) == _Type)
			{				
				return 117;
			}

			if(typeof(message.CDelNormalItem120) == _Type)
			{				
				return 120;
			}

			if(typeof(message.CDelEquipItem122) == _Type)
			{				
				return 122;
			}

			if(typeof(message.CAuthenticateEquip124) == _Type)
			{				
				return 124;
			}

			if(typeof(message.CPutOnEquipMsg125) == _Type)
			{				
				return 125;
			}

			if(typeof(message.CPutOffEquipMsg127) == _Type)
			{				
				return 127;
			}

			if(typeof(message.CRollMsg131) == _Type)
			{				
				return 131;
			}

			if(typeof(message.CPickItemMsg133) == _Type)
			{				
				return 133;
			}

			if(typeof(message.CSendToInstanceEntryMsg135) == _Type)
			{				
				return 135;
			}

			if(typeof(message.CAuthenticateMoreEquip139) == _Type)
			{				
				return 139;
			}

			if(typeof(message.CRoleUseItem142) == _Type)
			{				
				return 142;
			}

			if(typeof(message.CTriggerOrganMsg145) == _Type)
			{				
				return 145;
			}

			// Get maps only from type to id. Going from an incoming number back to a type is not
			// done by this method, so anything that needs that direction has to hold its own
			// pairing built from these same branches, and must be kept in step with them.
			if(typeof(message.CRequestDungeonInfoMsg156) == _Type)
			{				
				return 156;
			}

			if(typeof(message.CTransmitToDungeonEntryMsg158) == _Type)
			{				
				return 158;
			}

			if(typeof(message.COpenDungeonMsg159) == _Type)
			{				
				return 159;
			}

			if(typeof(message.CEnterDungeonMsg160) == _Type)
			{				
				return 160;
			}

			if(typeof(message.CRequestDungeonEntryPosMsg166) == _Type)
			{				
				return 166;
			}

			if(typeof(message.COperateMIOrganMsg173) == _Type)
			{				
				return 173;
			}

			if(typeof(message.CEquipRefiningMsg175) == _Type)
			{				
				return 175;
			}

			if(typeof(message.CEquipRefiningOperateMsg177) == _Type)
			{				
				return 177;
			}

			if(typeof(message.CEquipUpgradeMsg178) == _Type)
			{				
				return 178;
			}

			if(typeof(message.CRequestLastUpgradeItemsMsg181) == _Type)
			{				
				return 181;
			}

			if(typeof(message.CChangeCoinByTypeMsg186) == _Type)
			{				
				return 186;
			}

			if(typeof(message.CRequestDayCoinChangeNumMsg187) == _Type)
			{				
				return 187;
			}

			if(typeof(message.CGetBlackMarketInterestListMsg190) == _Type)
			{				
				return 190;
			}

			if(typeof(message.CGetBlackMarketItemListMsg192) == _Type)
			{				
				return 192;
			}

			if(typeof(message.CGetRecommendedPriceMsg194) == _Type)
			{				
				return 194;
			}

			if(typeof(message.CBlackMarketSellItemMsg195) == _Type)
			{				
				return 195;
			}

			if(typeof(message.CBlackMarketOfferPriceMsg196) == _Type)
			{				
				return 196;
			}

			if(typeof(message.CBlackMarketBuyWithFixedPriceMsg198) == _Type)
			{				
				return 198;
			}

			if(typeof(message.CBlackMarketGetOthersSellMsg201) == _Type)
			{				
				return 201;
			}

			if(typeof(message.CBlackMarketGetMySellsMsg202) == _Type)
			{				
				return 202;
			}

			if(typeof(message.CBlackMarketAddToFavoritesMsg203) == _Type)
			{				
				return 203;
			}

			if(typeof(message.CBlackMarketRemoveFavoritesMsg205) == _Type)
			{				
				return 205;
			}

			// To add a message type, add a branch like this one anywhere in the chain. Because
			// each branch tests a different type, its position does not change the result for
			// other types. Get does not check that numbers are unique, though, so reusing an id
			// already returned by another branch would make both types report the same number.
			if(typeof(message.CRequestShopListMsg207) == _Type)
			{				
				return 207;
			}

			if(typeof(message.CBuyShopItemSMsg209) == _Type)
			{				
				return 209;
			}

			if(typeof(message.CGetBlackMarketSellInfoMsg213) == _Type)
			{				
				return 213;
			}

			if(typeof(message.CRequestMallListMsg217) == _Type)
			{				
				return 217;
			}

			if(typeof(message.CBuyMallItemMsg219) == _Type)
			{				
				return 219;
			}

			if(typeof(message.CMallSellItemMsg221) == _Type)
			{				
				return 221;
			}

			if(typeof(message.CGetBlackMarketGetSaleItemBaseInfoMsg223) == _Type)
			{				
				return 223;
			}

			if(typeof(message.CGetRoleVisitingCardInfoMsg225) == _Type)
			{				
				return 225;
			}

			if(typeof(message.CGetRoleEquipsInfoMsg227) == _Type)
			{				
				return 227;
			}

			if(typeof(message.CGetRolePropsInfoMsg229) == _Type)
			{				
				return 229;
			}

			if(typeof(message.CTransmitToAnotherOneMsg231) == _Type)
			{				
				return 231;
			}

			if(typeof(message.CCallForTeamMemberTransmitHereMsg232) == _Type)
			{				
				return 232;
			}

			if(typeof(message.CGetBlackMarketPageCountMsg234) == _Type)
			{				
				return 234;
			}

			if(typeof(message.CFindTeamByNameMsg236) == _Type)
			{				
				return 236;
			}

			if(typeof(message.CRequestMallSellItemMsg237) == _Type)
			{				
				return 237;
			}

			if(typeof(message.CRequestInterestListMsg239) == _Type)
			{				
				return 239;
			}

			if(typeof(message.CInterestUpgradeMsg241) == _Type)
			{				
				return 241;
			}

			if(typeof(message.CRequestCombineListMsg246) == _Type)
			{				
				return 246;
			}

			if(typeof(message.CItemCombineMsg248) == _Type)
			{				
				return 248;
			}

			if(typeof(message.CBlackMarketSearchItemMsg250) == _Type)
			{				
				return 250;
			}

			if(typeof(message.CGetRoleAvatarMsg252) == _Type)
			{				
				return 252;
			}

			// The mail branches return 254, 257, 258 and 260. Like every branch, each returns a
			// literal, so changing an id here changes only the value callers get for that one
			// type.
			if(typeof(message.CRequestMailListMsg254) == _Type)
			{				
				return 254;
			}

			if(typeof(message.CReadOneMailMsg257) == _Type)
			{				
				return 257;
			}

			if(typeof(message.CPickOneMailMsg258) == _Type)
			{				
				return 258;
			}

			if(typeof(message.CRemoveOneMailMsg260) == _Type)
			{				
				return 260;
			}

			if(typeof(message.CBlackMarketWithdrawItemMsg262) == _Type)
			{				
				return 262;
			}

			if(typeof(message.CRequestFriendListMsg265) == _Type)
			{				
				return 265;
			}

			if(typeof(message.CRemoveFriendMsg267) == _Type)
			{				
				return 267;
			}

			if(typeof(message.CSendApplyFriendMsg269) == _Type)
			{				
				return 269;
			}

			if(typeof(message.CSendAllApplayMsg270) == _Type)
			{				
				return 270;
			}

			if(typeof(message.CHandleApplyMsg272) == _Type)
			{				
				return 272;
			}

			if(typeof(message.CAgreeAllFriendMsg273) == _Type)
			{				
				return 273;
			}

			if(typeof(message.CRequestBlackListMsg276) == _Type)
			{				
				return 276;
			}

			if(typeof(message.CRemoveBlackMsg278) == _Type)
			{				
				return 278;
			}

			if(typeof(message.CRequestRecommendListMsg280) == _Type)
			{				
				return 280;
			}

			if(typeof(message.CRueryFriendMsg282) == _Type)
			{				
				return 282;
			}

			if(typeof(message.CRreshenRecommendListMsg284) == _Type)
			{				
				return 284;
			}

			if(typeof(message.CRequestApplyListMsg285) == _Type)
			{				
				return 285;
			}

			if(typeof(message.CChatAddMsg287) == _Type)
			{				
				return 287;
			}

			if(typeof(message.CRequestPrivateChatHistoryMsg289) == _Type)
			{				
				return 289;
			}

			if(typeof(message.CChatSystemSetMsg291) == _Type)
			{				
				return 291;
			}

			if(typeof(message.CAddBlackListMsg293) == _Type)
			{				
				return 293;
			}

			// A lookup for a type near the middle of the chain, such as this one returning 300,
			// first fails every comparison above it. The cost of a call grows with a type's
			// position in the chain, not with the size of its id.
			if(typeof(message.CRequestDragonsStateMsg300) == _Type)
			{				
				return 300;
			}

			if(typeof(message.CRequestPointsListMsg304) == _Type)
			{				
				return 304;
			}

			if(typeof(message.CChoseRelivePostionMsg306) == _Type)
			{				
				return 306;
			}

			if(typeof(message.CGetBlackMarketHotItemMsg308) == _Type)
			{				
				return 308;
			}

			if(typeof(message.CClickDivinationMsg312) == _Type)
			{				
				return 312;
			}

			if(typeof(message.CGetTeamMembersPosMsg314) == _Type)
			{				
				return 314;
			}

			if(typeof(message.CGetEquipDetailInfo316) == _Type)
			{				
				return 316;
			}

			if(typeof(message.CRequestWorldSpriteInfoMsg318) == _Type)
			{				
				return 318;
			}

			if(typeof(message.CAcceptTaskMsg322) == _Type)
			{				
				return 322;
			}

			if(typeof(message.CGiveUpTaskMsg325) == _Type)
			{				
				return 325;
			}

			if(typeof(message.CCommitTaskMsg327) == _Type)
			{				
				return 327;
			}

			// Removing a branch like this does not raise an error at lookup. Get would then return
			// 0 for that type, the same as for any type it does not know, so callers relying on a
			// nonzero id would see the fall-through value instead.
			if(typeof(message.CReconnectServerMsg329) == _Type)
			{				
				return 329;
			}

			if(typeof(message.CGetTalentInfoMsg331) == _Type)
			{				
				return 331;
			}

			if(typeof(message.CTalentLevelUpMsg333) == _Type)
			{				
				return 333;
			}

			if(typeof(message.CTalentWashMsg335) == _Type)
			{				
				return 335;
			}

			if(typeof(message.CStopNPCMsg337) == _Type)
			{				
				return 337;
			}

			if(typeof(message.CPrivateChatPersonMsg341) == _Type)
			{				
				return 341;
			}

			if(typeof(message.CPrivateChatInfoMsg343) == _Type)
			{				
				return 343;
			}

			if(typeof(message.CCreateUnionMsg346) == _Type)
			{				
				return 346;
			}

			if(typeof(message.CRequestUnionDynamicInfoMsg348) == _Type)
			{				
				return 348;
			}

			if(typeof(message.CModifyUnionNoticeMsg350) == _Type)
			{				
				return 350;
			}

			if(typeof(message.CRequestUnionMemberListMsg352) == _Type)
			{				
				return 352;
			}

			if(typeof(message.CExitUnionMsg354) == _Type)
			{				
				return 354;
			}

			if(typeof(message.CKickoutUnionMsg356) == _Type)
			{				
				return 356;
			}

			if(typeof(message.CApplyAddUnionMsg359) == _Type)
			{				
				return 359;
			}

			if(typeof(message.CHandleUnionApplyMsg360) == _Type)
			{				
				return 360;
			}

			if(typeof(message.CSearchUnionMsg363) == _Type)
			{				
				return 363;
			}

			if(typeof(message.CRequestUnionListMsg364) == _Type)
			{				
				return 364;
			}

			if(typeof(message.CChangeUnionJobMsg369) == _Type)
			{				
				return 369;
			}

			if(typeof(message.CChangeUnionHeadInfoMsg370) == _Type)
			{				
				return 370;
			}

			if(typeof(message.CRequestUnionDetailInfo372) == _Type)
			{				
				return 372;
			}

			if(typeof(message.CRoleSkillUpLevelMsg375) == _Type)
			{				
				return 375;
			}

			if(typeof(message.CSkillUseArmMsg378) == _Type)
			{				
				return 378;
			}

			if(typeof(message.CSkillHexagramsUseMsg380) == _Type)
			{				
				return 380;
			}

			if(typeof(message.CSkillOpenHexagramMsg381) == _Type)
			{				
				return 381;
			}

			if(typeof(message.CInviteJoinUnionMsg383) == _Type)
			{				
				return 383;
			}

			if(typeof(message.CHandleInviteJoinUnionMsg385) == _Type)
			{				
				return 385;
			}

			// The branch returning 400 sits far down the chain, so Get reaches it only after every
			// earlier type has been compared and found unequal. Putting a type that is looked up
			// often nearer the top would cut its comparisons without changing any result.
			if(typeof(message.CHeartBeatMsg400) == _Type)
			{				
				return 400;
			}

			if(typeof(message.CStartExploreMsg402) == _Type)
			{				
				return 402;
			}

			if(typeof(message.CGetExploreAreaMsg404) == _Type)
			{				
				return 404;
			}

			if(typeof(message.CSelectExplreAreaMsg406) == _Type)
			{				
				return 406;
			}

			if(typeof(message.CEnterDragonTreasueMsg410) == _Type)
			{				
				return 410;
			}

			if(typeof(message.CStartMatchInstanceMsg412) == _Type)
			{				
				return 412;
			}

			if(typeof(message.CAgreeOrNotEnterInstanceMsg415) == _Type)
			{				
				return 415;
			}

			if(typeof(message.CCancelMatchMsg416) == _Type)
			{				
				return 416;
			}

			if(typeof(message.CStartMatchInvadeMsg419) == _Type)
			{				
				return 419;
			}

			if(typeof(message.CQuitInstanceMsg424) == _Type)
			{				
				return 424;
			}

			if(typeof(message.CGetOpenedInstanceGroupListMsg426) == _Type)
			{				
				return 426;
			}

			if(typeof(message.CGetTaskFinishCountMsg428) == _Type)
			{				
				return 428;
			}

			if(typeof(message.CTeamInviteMsg430) == _Type)
			{				
				return 430;
			}

			if(typeof(message.CTeamInviteMultiRoleMsg443) == _Type)
			{				
				return 443;
			}

			if(typeof(message.CRoleSelectCampMsg444) == _Type)
			{				
				return 444;
			}

			if(typeof(message.CTransmitToWorldMsg447) == _Type)
			{				
				return 447;
			}

			if(typeof(message.CGetOnCarSpriteMsg449) == _Type)
			{				
				return 449;
			}

			if(typeof(message.CCarSpriteMoveSynMsg451) == _Type)
			{				
				return 451;
			}

			if(typeof(message.CCarSpriteMoveStopMsg452) == _Type)
			{				
				return 452;
			}

			if(typeof(message.CGetOffCarSpriteMsg453) == _Type)
			{				
				return 453;
			}

			if(typeof(message.CGetConsignerListMsg455) == _Type)
			{				
				return 455;
			}

			if(typeof(message.CAddNPCToContactsMsg457) == _Type)
			{				
				return 457;
			}

			if(typeof(message.CAuthenticateAntiqueMsg467) == _Type)
			{				
				return 467;
			}

			if(typeof(message.CCollectAntiqueMsg469) == _Type)
			{				
				return 469;
			}

			if(typeof(message.CReleaseCollectionMsg471) == _Type)
			{				
				return 471;
			}

			if(typeof(message.CRequestAntiqueIndexMsg474) == _Type)
			{				
				return 474;
			}

			if(typeof(message.CDragonTranCallRoleMsg479) == _Type)
			{				
				return 479;
			}

			if(typeof(message.CSelectBornPointMsg482) == _Type)
			{				
				return 482;
			}

			if(typeof(message.CSelectDragonLeaderMsg485) == _Type)
			{				
				return 485;
			}

			if(typeof(message.CRequestLeaderSelectCountMsg487) == _Type)
			{				
				return 487;
			}

			if(typeof(message.CSelectChangeTargetMsg489) == _Type)
			{				
				return 489;
			}

			if(typeof(message.CRequestDragonMvpMsg492) == _Type)
			{				
				return 492;
			}

			// Type names here do not follow one pattern: some end in Msg plus a number, others in
			// the number alone, as CBattleServerLogin502 and CPreLogin1 do. The value returned is
			// what the method gives back, so an entry should be found by its return value and its
			// full type name, not by guessing the naming style.
			if(typeof(message.CBattleServerLogin502) == _Type)
			{				
				return 502;
			}

			if(typeof(message.COperateUIOrganMsg505) == _Type)
			{				
				return 505;
			}

			if(typeof(message.CLoginAfterLeaveBattleMsg507) == _Type)
			{				
				return 507;
			}

			if(typeof(message.CChangeSkillPositionMsg509) == _Type)
			{				
				return 509;
			}

			if(typeof(message.CTimeSyncMsg515) == _Type)
			{				
				return 515;
			}

			if(typeof(message.CFetchAchievementInfoMsg517) == _Type)
			{				
				return 517;
			}

			if(typeof(message.CSwitchPKStateMsg520) == _Type)
			{				
				return 520;
			}

			if(typeof(message.CUseThisMountMsg526) == _Type)
			{				
				return 526;
			}

			if(typeof(message.CRideOrNoMountMsg528) == _Type)
			{				
				return 528;
			}

			if(typeof(message.CUpgradeMountLevelMsg531) == _Type)
			{				
				return 531;
			}

			if(typeof(message.CPutOnOffMountEquipMsg533) == _Type)
			{				
				return 533;
			}

			if(typeof(message.CReformMountEquipMsg535) == _Type)
			{				
				return 535;
			}

			if(typeof(message.CStartersListMsg544) == _Type)
			{				
				return 544;
			}

			if(typeof(message.CMoversListMsg546) == _Type)
			{				
				return 546;
			}

			if(typeof(message.CRequestAchievementMsg548) == _Type)
			{				
				return 548;
			}

			if(typeof(message.CChangeUnionPositionMsg549) == _Type)
			{				
				return 549;
			}

			if(typeof(message.CFixUnionTicketMsg551) == _Type)
			{				
				return 551;
			}

			if(typeof(message.CRequestUnionPositionMsg554) == _Type)
			{				
				return 554;
			}

			if(typeof(message.CApplayRideMyMountResult557) == _Type)
			{				
				return 557;
			}

			if(typeof(message.CRequestUnionBaseMsg559) == _Type)
			{				
				return 559;
			}

			if(typeof(message.CReceiveUnionFCMsg561) == _Type)
			{				
				return 561;
			}

			if(typeof(message.CRequestStampsProgressMsg564) == _Type)
			{				
				return 564;
			}

			if(typeof(message.CRequestUnionLogMsg567) == _Type)
			{				
				return 567;
			}

			if(typeof(message.CRequestUnionVisitListMsg569) == _Type)
			{				
				return 569;
			}

			if(typeof(message.CClickNpcServiceMsg571) == _Type)
			{				
				return 571;
			}

			if(typeof(message.CSellNpcAntiqueMsg573) == _Type)
			{				
				return 573;
			}

			if(typeof(message.CRequestAntiqueSellMsg575) == _Type)
			{				
				return 575;
			}

			// Ids 578 and 579 are neighbours and 580 and 582 follow, but these branches are
			// independent. Putting them next to each other in the chain has no effect on what Get
			// returns.
			if(typeof(message.CRequestPackageMsg578) == _Type)
			{				
				return 578;
			}

			if(typeof(message.CTransmitToUnionBaseMsg579) == _Type)
			{				
				return 579;
			}

			if(typeof(message.CDirMoveSynMsg580) == _Type)
			{				
				return 580;
			}

			if(typeof(message.CDirMoveStopMsg582) == _Type)
			{				
				return 582;
			}

			if(typeof(message.CVisitUnionBaseMsg585) == _Type)
			{				
				return 585;
			}

			if(typeof(message.CNPCSellGoodsMsg588) == _Type)
			{				
				return 588;
			}

			if(typeof(message.CClickLanderMatchMsg595) == _Type)
			{				
				return 595;
			}

			if(typeof(message.CGetLanderCampRewardMsg598) == _Type)
			{				
				return 598;
			}

			if(typeof(message.CStartLanderMatchMsg600) == _Type)
			{				
				return 600;
			}

			if(typeof(message.CCancelLanderMatchMsg602) == _Type)
			{				
				return 602;
			}

			if(typeof(message.CAgreeLanderMatchMsg604) == _Type)
			{				
				return 604;
			}

			if(typeof(message.CQuitLoginQueueMsg610) == _Type)
			{				
				return 610;
			}

			if(typeof(message.CRequestLadderRanksMsg611) == _Type)
			{				
				return 611;
			}

			if(typeof(message.CRequestLadderHistoryBattleMsg613) == _Type)
			{				
				return 613;
			}

			if(typeof(message.CAutoSaveStateMsg615) == _Type)
			{				
				return 615;
			}

			if(typeof(message.CRepairAntiqueMsg618) == _Type)
			{				
				return 618;
			}

			if(typeof(message.CRequestLadderCampAllPointsMsg620) == _Type)
			{				
				return 620;
			}

			if(typeof(message.CReplaceBackWingMsg622) == _Type)
			{				
				return 622;
			}

			if(typeof(message.CRequestUnionActivityInfoMsg628) == _Type)
			{				
				return 628;
			}

			if(typeof(message.CTakeAwardMsg630) == _Type)
			{				
				return 630;
			}

			if(typeof(message.CSyncOnHookStateMsg633) == _Type)
			{				
				return 633;
			}

			if(typeof(message.CAutoSellStateMsg634) == _Type)
			{				
				return 634;
			}

			if(typeof(message.CBackToGameMsg636) == _Type)
			{				
				return 636;
			}

			if(typeof(message.CGetAwardStateMsg638) == _Type)
			{				
				return 638;
			}

			if(typeof(message.CrewardExperienceMsg641) == _Type)
			{				
				return 641;
			}

			if(typeof(message.CRequestFollowInfoMsg645) == _Type)
			{				
				return 645;
			}

			if(typeof(message.CRequestRankListMsg647) == _Type)
			{				
				return 647;
			}

			if(typeof(message.CMemberFollowStateMsg650) == _Type)
			{				
				return 650;
			}

			if(typeof(message.CQuickBuyItemMsg653) == _Type)
			{				
				return 653;
			}

			if(typeof(message.CRequestConstructionAdvance656) == _Type)
			{				
				return 656;
			}

			if(typeof(message.CRewardConstructionAdvanceMsg658) == _Type)
			{				
				return 658;
			}

			if(typeof(message.CInterestLevelUpMsg660) == _Type)
			{				
				return 660;
			}

			if(typeof(message.CRequestNPCPosMsg663) == _Type)
			{				
				return 663;
			}

			if(typeof(message.CSubmitAnswerMsg668) == _Type)
			{				
				return 668;
			}

			if(typeof(message.CRequestAllQuestionMsg670) == _Type)
			{				
				return 670;
			}

			if(typeof(message.CTeamMatchMsg671) == _Type)
			{				
				return 671;
			}

			if(typeof(message.CRequestTeamByTargetMsg673) == _Type)
			{				
				return 673;
			}

			if(typeof(message.CCheckInstanceGroupStateMsg681) == _Type)
			{				
				return 681;
			}

			if(typeof(message.CDottingMsg683) == _Type)
			{				
				return 683;
			}

			// This type name has no Msg suffix, yet the lookup works in the same way: only the
			// Type object is compared, so how a class is named has no bearing on matching, only on
			// which class the branch refers to.
			if(typeof(message.CGetMyPos685) == _Type)
			{				
				return 685;
			}

			if(typeof(message.CConfirmExChangeMapResultMsg688) == _Type)
			{				
				return 688;
			}

			if(typeof(message.CRequestShopTitleListMsg690) == _Type)
			{				
				return 690;
			}

			if(typeof(message.CRequestMallTitleListMsg692) == _Type)
			{				
				return 692;
			}

			if(typeof(message.CPathfindingTransmit698) == _Type)
			{				
				return 698;
			}

			if(typeof(message.COneKeyPickMail699) == _Type)
			{				
				return 699;
			}

			if(typeof(message.COneKeyDeleteMail700) == _Type)
			{				
				return 700;
			}

			if(typeof(message.CUseTrumpetMsg702) == _Type)
			{				
				return 702;
			}

			if(typeof(message.CReqGiveGiftMsg706) == _Type)
			{				
				return 706;
			}

			if(typeof(message.CInlayJewelMsg711) == _Type)
			{				
				return 711;
			}

			if(typeof(message.CPutOffJewelMsg713) == _Type)
			{				
				return 713;
			}

			if(typeof(message.CCombineJewelMsg715) == _Type)
			{				
				return 715;
			}

			if(typeof(message.CAllPosInlayInfoMsg717) == _Type)
			{				
				return 717;
			}

			if(typeof(message.CTitleListMsg721) == _Type)
			{				
				return 721;
			}

			if(typeof(message.CTitleEquipMsg723) == _Type)
			{				
				return 723;
			}

			if(typeof(message.CStrengthenEquipPosMsg727) == _Type)
			{				
				return 727;
			}

			if(typeof(message.CMountEquipCombineMsg731) == _Type)
			{				
				return 731;
			}

			if(typeof(message.CTitleRedInfoMsg735) == _Type)
			{				
				return 735;
			}

			if(typeof(message.CIsCanExchangeCampMsg738) == _Type)
			{				
				return 738;
			}

			if(typeof(message.CReqDeleteRoleMsg740) == _Type)
			{				
				return 740;
			}

			if(typeof(message.COpenDragonGroupUi743) == _Type)
			{				
				return 743;
			}

			if(typeof(message.CCreateDragonGroup746) == _Type)
			{				
				return 746;
			}

			if(typeof(message.CReqCanResponseList749) == _Type)
			{				
				return 749;
			}

			if(typeof(message.CInviteRespDragonGroup751) == _Type)
			{				
				return 751;
			}

			if(typeof(message.CAgreeSomeOneResp753) == _Type)
			{				
				return 753;
			}

			if(typeof(message.CCancelResp755) == _Type)
			{				
				return 755;
			}

			if(typeof(message.CCancelCreateDragonGroup757) == _Type)
			{				
				return 757;
			}

			if(typeof(message.CUrgeleader759) == _Type)
			{				
				return 759;
			}

			if(typeof(message.CConfirmCreateDragonGroup762) == _Type)
			{				
				return 762;
			}

			if(typeof(message.CReqOneGroupInfo766) == _Type)
			{				
				return 766;
			}

			if(typeof(message.CCreqDragonGroupOpenTime768) == _Type)
			{				
				return 768;
			}

			if(typeof(message.CUnionLimitInfo770) == _Type)
			{				
				return 770;
			}

			if(typeof(message.CUnionPublicityInfo772) == _Type)
			{				
				return 772;
			}

			if(typeof(message.CUnionTechnologyUpExp775) == _Type)
			{				
				return 775;
			}

			if(typeof(message.CUnionTechnologyRecommend777) == _Type)
			{				
				return 777;
			}

			if(typeof(message.CUnionBuildUpLevel780) == _Type)
			{				
				return 780;
			}

			if(typeof(message.CGetUnionRewardBox782) == _Type)
			{				
				return 782;
			}

			if(typeof(message.CEquipResolve786) == _Type)
			{				
				return 786;
			}

			if(typeof(message.CRequestChapterListMsg787) == _Type)
			{				
				return 787;
			}

			if(typeof(message.CChapterRewardMsg789) == _Type)
			{				
				return 789;
			}

			if(typeof(message.CModifyDragonGroupInfo793) == _Type)
			{				
				return 793;
			}

			if(typeof(message.CExitDragonGroup795) == _Type)
			{				
				return 795;
			}

			if(typeof(message.CReqDragonGroupInfo796) == _Type)
			{				
				return 796;
			}

			if(typeof(message.CKickDragonGroupSome797) == _Type)
			{				
				return 797;
			}

			if(typeof(message.CTransferDragonGroupLeader799) == _Type)
			{				
				return 799;
			}

			if(typeof(message.CReqDragonGroupApplyList801) == _Type)
			{				
				return 801;
			}

			if(typeof(message.CAcceptIsBeTranMsg806) == _Type)
			{				
				return 806;
			}

			if(typeof(message.CUnionPartyActiveListMsg816) == _Type)
			{				
				return 816;
			}

			if(typeof(message.CAdditionFireMsg818) == _Type)
			{				
				return 818;
			}

			// This branch returns 803, which sits between branches returning 818 and 824, out of
			// ascending order. The result is unaffected, because each type is tested on its own,
			// but anyone scanning for where an id lives should not assume the chain is sorted.
			if(typeof(message.CEmptyInviteList803) == _Type)
			{				
				return 803;
			}

			if(typeof(message.CInviteIsBeTranMsg824) == _Type)
			{				
				return 824;
			}

			if(typeof(message.COnekeyReqJoinTeamMsg825) == _Type)
			{				
				return 825;
			}

			if(typeof(message.COpenUnionBossMsg828) == _Type)
			{				
				return 828;
			}

			if(typeof(message.COpenUnionPartyMsg829) == _Type)
			{				
				return 829;
			}

			if(typeof(message.CApplyJoinDragonGroup831) == _Type)
			{				
				return 831;
			}

			if(typeof(message.CGetBossStaticInfoMsg836) == _Type)
			{				
				return 836;
			}

			if(typeof(message.CGetLastUnionHurtListMsg838) == _Type)
			{				
				return 838;
			}

			if(typeof(message.CEncouragementMsg840) == _Type)
			{				
				return 840;
			}

			if(typeof(message.CAgreeSomeOneJoinDragonGroup841) == _Type)
			{				
				return 841;
			}

			if(typeof(message.CClearTranListMsg844) == _Type)
			{				
				return 844;
			}

			if(typeof(message.CUnionBossRankMsg845) == _Type)
			{				
				return 845;
			}

			if(typeof(message.CClearAllJoinApply849) == _Type)
			{				
				return 849;
			}

			if(typeof(message.CReqDragonPlatFormGroupList850) == _Type)
			{				
				return 850;
			}

			if(typeof(message.CUpGradeBossMsg852) == _Type)
			{				
				return 852;
			}

			if(typeof(message.CLastPartyActiveListMsg853) == _Type)
			{				
				return 853;
			}

			if(typeof(message.CPartyInfoMsg856) == _Type)
			{				
				return 856;
			}

			if(typeof(message.CAcceptDragonGroupDailyTask857) == _Type)
			{				
				return 857;
			}

			if(typeof(message.CReceiveDragonGroupDailyTaskAward859) == _Type)
			{				
				return 859;
			}

			if(typeof(message.CReqDragonGroupTaskSituation861) == _Type)
			{				
				return 861;
			}

			if(typeof(message.CAntiqueSellMsg864) == _Type)
			{				
				return 864;
			}

			if(typeof(message.CServerAuctionItemListMsg867) == _Type)
			{				
				return 867;
			}

			if(typeof(message.CUnionAuctionItemListMsg879) == _Type)
			{				
				return 879;
			}

			// Here 870 follows 879, and just below 873 follows 877, so these auction branches run
			// 867, 879, 870, 877, 873. Any search or insertion step that assumes the branches are
			// in numeric order would put entries in the wrong place.
			if(typeof(message.CApplyUnionMsg870) == _Type)
			{				
				return 870;
			}

			if(typeof(message.CAuctionItemListMsg877) == _Type)
			{				
				return 877;
			}

			// Because branch order only sets how many comparisons happen before a match, moving
			// this branch above the one returning 877 would restore numeric order without changing
			// any returned value.
			if(typeof(message.CRefreshAuctionItemMsg873) == _Type)
			{				
				return 873;
			}

			if(typeof(message.CAuctionItemBiddingOrFixed881) == _Type)
			{				
				return 881;
			}

			if(typeof(message.CAuctionItemBiddingOrFixedRecord883) == _Type)
			{				
				return 883;
			}

			if(typeof(message.CRequestExploreInfoMsg885) == _Type)
			{				
				return 885;
			}

			if(typeof(message.CRequestFengShuiHelpMsg887) == _Type)
			{				
				return 887;
			}

			if(typeof(message.CSelectExploreBossMsg889) == _Type)
			{				
				return 889;
			}

			if(typeof(message.CReqCanInviteSwornMember894) == _Type)
			{				
				return 894;
			}

			if(typeof(message.CClickSwornUiButton895) == _Type)
			{				
				return 895;
			}

			if(typeof(message.CAgreeJoinSworn897) == _Type)
			{				
				return 897;
			}

			if(typeof(message.CStartSworn902) == _Type)
			{				
				return 902;
			}

			if(typeof(message.CSwornOrder904) == _Type)
			{				
				return 904;
			}

			if(typeof(message.CConfirmSwornOrder907) == _Type)
			{				
				return 907;
			}

			if(typeof(message.CConfirmSwornTitle909) == _Type)
			{				
				return 909;
			}

			if(typeof(message.CModifySwornTitle915) == _Type)
			{				
				return 915;
			}

			if(typeof(message.CReqSwornInviteUiInfo917) == _Type)
			{				
				return 917;
			}

			if(typeof(message.CSwornOrderBackToStep926) == _Type)
			{				
				return 926;
			}

			if(typeof(message.CInvitedSomeJoinSworn928) == _Type)
			{				
				return 928;
			}

			if(typeof(message.CKickSomeInSworn931) == _Type)
			{				
				return 931;
			}

			if(typeof(message.CApplyJoinSwornList935) == _Type)
			{				
				return 935;
			}

			if(typeof(message.CAgreeSomeJoinSworn937) == _Type)
			{				
				return 937;
			}

			if(typeof(message.CExitSworn939) == _Type)
			{				
				return 939;
			}

			if(typeof(message.CRequestInstanceRecordMsg941) == _Type)
			{				
				return 941;
			}

			if(typeof(message.CRequestRecordDetailMsg943) == _Type)
			{				
				return 943;
			}

			if(typeof(message.CGetAppointrRoleInfo952) == _Type)
			{				
				return 952;
			}

			if(typeof(message.CRequestMirrorInstanceMsg955) == _Type)
			{				
				return 955;
			}

			if(typeof(message.CRewardMirrorInstanceMsg957) == _Type)
			{				
				return 957;
			}

			if(typeof(message.CRefreshMirrorInstanceMsg959) == _Type)
			{				
				return 959;
			}

			if(typeof(message.CRequestDragonGroupHelpMsg961) == _Type)
			{				
				return 961;
			}

			if(typeof(message.CStartMirrorInstanceMsg963) == _Type)
			{				
				return 963;
			}

			if(typeof(message.CGetChairmanPositionMsg980) == _Type)
			{				
				return 980;
			}

			if(typeof(message.CGrabRedPacketMsg983) == _Type)
			{				
				return 983;
			}

			if(typeof(message.CReceiveRedPacketMsg985) == _Type)
			{				
				return 985;
			}

			if(typeof(message.CRedPacketRecordInfoMsg987) == _Type)
			{				
				return 987;
			}

			if(typeof(message.CRedPacketWareHouseMsg989) == _Type)
			{				
				return 989;
			}

			if(typeof(message.CSendOutRedPacketMsg991) == _Type)
			{				
				return 991;
			}

			if(typeof(message.CManualSysRedPacketMsg992) == _Type)
			{				
				return 992;
			}

			if(typeof(message.CActivateBackWing993) == _Type)
			{				
				return 993;
			}

			if(typeof(message.CReqAdventureSupportrInfo996) == _Type)
			{				
				return 996;
			}

			if(typeof(message.CReqAdvenTureSupportOrder999) == _Type)
			{				
				return 999;
			}

			if(typeof(message.CAcceptAdvenTureSupportOrder1001) == _Type)
			{				
				return 1001;
			}

			if(typeof(message.CGiveUpAdventureSupportOrder1003) == _Type)
			{				
				return 1003;
			}

			if(typeof(message.CImmediatelySupport1005) == _Type)
			{				
				return 1005;
			}

			if(typeof(message.CCompleteSupportOrder1007) == _Type)
			{				
				return 1007;
			}

			if(typeof(message.CQuickCompleteOrder1009) == _Type)
			{				
				return 1009;
			}

			if(typeof(message.CReveiveOrderFinalReward1011) == _Type)
			{				
				return 1011;
			}

			if(typeof(message.CReqAdvenTureSupportForHelpList1013) == _Type)
			{				
				return 1013;
			}

			if(typeof(message.CHelpSomeOneOrder1015) == _Type)
			{				
				return 1015;
			}

			if(typeof(message.CAdvenTureForHelp1019) == _Type)
			{				
				return 1019;
			}

			if(typeof(message.CStartTheDartMsg1023) == _Type)
			{				
				return 1023;
			}

			if(typeof(message.CPathfindingDartCarMsg1026) == _Type)
			{				
				return 1026;
			}

			if(typeof(message.CTheDartEndMsg1030) == _Type)
			{				
				return 1030;
			}

			// Ids pass 1000 here and are still plain literals in the ushort range. This shows that
			// the return type limits the maximum id, while the chain itself places no limit on how
			// many branches it holds.
			if(typeof(message.CHeadRankUpLevelMsg1051) == _Type)
			{				
				return 1051;
			}

			if(typeof(message.CRandomDartCarMsg1054) == _Type)
			{				
				return 1054;
			}

			if(typeof(message.CCancelFollowMsg1056) == _Type)
			{				
				return 1056;
			}

			if(typeof(message.CGoToHelpDartCarMsg1060) == _Type)
			{				
				return 1060;
			}

			if(typeof(message.CGetRoleInfoMsg1064) == _Type)
			{				
				return 1064;
			}

			if(typeof(message.CTranDungeonWolrdMsg1066) == _Type)
			{				
				return 1066;
			}

			if(typeof(message.CConveningMemberMsg1067) == _Type)
			{				
				return 1067;
			}

			if(typeof(message.CAccedeConveningMsg1070) == _Type)
			{				
				return 1070;
			}

			if(typeof(message.CPlayExchangeMapEffects1073) == _Type)
			{				
				return 1073;
			}

			if(typeof(message.CRoleRechargeMsg1075) == _Type)
			{				
				return 1075;
			}

			if(typeof(message.CActivityRewardRecoveryMsg1077) == _Type)
			{				
				return 1077;
			}

			if(typeof(message.CGetLadderTeamRewardMsg1079) == _Type)
			{				
				return 1079;
			}

			if(typeof(message.CToHelpMsg1083) == _Type)
			{				
				return 1083;
			}

			if(typeof(message.CGetTranerInfoListMsg1084) == _Type)
			{				
				return 1084;
			}

			if(typeof(message.CManualSendHelpUMsg1088) == _Type)
			{				
				return 1088;
			}

			if(typeof(message.CUnionRelationshipMsg1090) == _Type)
			{				
				return 1090;
			}

			// A type whose name starts with the same stem appears again further down, returning
			// 1222. The two are distinct types, so each keeps its own id, and an entry must be
			// matched on the full name, trailing number included.
			if(typeof(message.CReqGhostPetInfo1094) == _Type)
			{				
				return 1094;
			}

			if(typeof(message.CReqGhostPetSpecificInfo1096) == _Type)
			{				
				return 1096;
			}

			if(typeof(message.CModifyGhostPetName1098) == _Type)
			{				
				return 1098;
			}

			if(typeof(message.CFeedGhostPetExpItem1100) == _Type)
			{				
				return 1100;
			}

			if(typeof(message.CGhostReborn1103) == _Type)
			{				
				return 1103;
			}

			if(typeof(message.CGhostPetFuse1105) == _Type)
			{				
				return 1105;
			}

			if(typeof(message.CGhostPetCulTure1107) == _Type)
			{				
				return 1107;
			}

			if(typeof(message.CGhostPetBreach1109) == _Type)
			{				
				return 1109;
			}

			if(typeof(message.CActivationGhostPet1111) == _Type)
			{				
				return 1111;
			}

			if(typeof(message.CDemonTowerList1113) == _Type)
			{				
				return 1113;
			}

			if(typeof(message.CRoleCancelRechargeMsg1115) == _Type)
			{				
				return 1115;
			}

			if(typeof(message.CTakePeakAwardMsg1120) == _Type)
			{				
				return 1120;
			}

			if(typeof(message.CTraceToEnemyMsg1123) == _Type)
			{				
				return 1123;
			}

			if(typeof(message.COpenPeakUIMsg1124) == _Type)
			{				
				return 1124;
			}

			if(typeof(message.CResolveGhostPet1125) == _Type)
			{				
				return 1125;
			}

			if(typeof(message.CUpdateGhosetPetBattle1127) == _Type)
			{				
				return 1127;
			}

			if(typeof(message.CRequestUnionInfoByIdMsg1130) == _Type)
			{				
				return 1130;
			}

			if(typeof(message.CCreateFasionColorMsg1134) == _Type)
			{				
				return 1134;
			}

			if(typeof(message.CCutFasionColorMsg1136) == _Type)
			{				
				return 1136;
			}

			if(typeof(message.CDemonTowerKillList1139) == _Type)
			{				
				return 1139;
			}

			if(typeof(message.CEnterQRewardMsg1144) == _Type)
			{				
				return 1144;
			}

			if(typeof(message.CDartCarUpdateMsg1152) == _Type)
			{				
				return 1152;
			}

			if(typeof(message.CEnterTrialMsg1154) == _Type)
			{				
				return 1154;
			}

			if(typeof(message.CMemberAgreeMsg1172) == _Type)
			{				
				return 1172;
			}

			if(typeof(message.COpenRechargeUIMsg1177) == _Type)
			{				
				return 1177;
			}

			if(typeof(message.CBuyVIPPackageMsg1179) == _Type)
			{				
				return 1179;
			}

			if(typeof(message.CTakeVIPReward1183) == _Type)
			{				
				return 1183;
			}

			if(typeof(message.CWorldBossUnionHurtList1187) == _Type)
			{				
				return 1187;
			}

			if(typeof(message.CWorldBossListMsg1190) == _Type)
			{				
				return 1190;
			}

			if(typeof(message.CGetAchievementAwardMsg1193) == _Type)
			{				
				return 1193;
			}

			if(typeof(message.CRequestInvadeInfoMsg1198) == _Type)
			{				
				return 1198;
			}

			if(typeof(message.CExchangeInvadeItemMsg1200) == _Type)
			{				
				return 1200;
			}

			if(typeof(message.CLogReportMsg1202) == _Type)
			{				
				return 1202;
			}

			if(typeof(message.CTakeFirstRechargeAwardMsg1204) == _Type)
			{				
				return 1204;
			}

			if(typeof(message.CTakeMonthCardAwardMsg1209) == _Type)
			{				
				return 1209;
			}

			if(typeof(message.CGhostPetReRandomSkill1211) == _Type)
			{				
				return 1211;
			}

			if(typeof(message.CGhostPetReRandomSkillReplace1213) == _Type)
			{				
				return 1213;
			}

			if(typeof(message.CGhostPetLearnRandomSkill1215) == _Type)
			{				
				return 1215;
			}

			if(typeof(message.CReqPokedexInfo1218) == _Type)
			{				
				return 1218;
			}

			if(typeof(message.CComplexGhostPet1220) == _Type)
			{				
				return 1220;
			}

			// This branch and the one returning 1094 differ only in the number at the end of the
			// type name. Exact type equality keeps them apart, so passing either type gives that
			// type's own id and never the other's.
			if(typeof(message.CReqGhostPetInfo1222) == _Type)
			{				
				return 1222;
			}

			if(typeof(message.CIntoGhostPetDraw1224) == _Type)
			{				
				return 1224;
			}

			if(typeof(message.CGhostPetDraw1226) == _Type)
			{				
				return 1226;
			}

			if(typeof(message.CDragonWarLeaderCallGatherMsg1228) == _Type)
			{				
				return 1228;
			}

			if(typeof(message.CTakeFundAwardMsg1233) == _Type)
			{				
				return 1233;
			}

			if(typeof(message.CSecondProfessionStudyOrForgetMsg1253) == _Type)
			{				
				return 1253;
			}

			if(typeof(message.CSecondProfessionManufactureMsg1255) == _Type)
			{				
				return 1255;
			}

			if(typeof(message.CSecondProfessionUpLevelMsg1257) == _Type)
			{				
				return 1257;
			}

			if(typeof(message.CSecondProfessionListMsg1260) == _Type)
			{				
				return 1260;
			}

			if(typeof(message.CRequestOperation1261) == _Type)
			{				
				return 1261;
			}

			if(typeof(message.CReqOpReward1263) == _Type)
			{				
				return 1263;
			}

			if(typeof(message.CTakeEveryDayRechargeMsg1265) == _Type)
			{				
				return 1265;
			}

			if(typeof(message.CUseCDKMsg1267) == _Type)
			{				
				return 1267;
			}

			if(typeof(message.CBuyDraw1270) == _Type)
			{				
				return 1270;
			}

			if(typeof(message.CDoDraw1272) == _Type)
			{				
				return 1272;
			}

			if(typeof(message.CReceiveDrawDailyReward1274) == _Type)
			{				
				return 1274;
			}

			if(typeof(message.CLockAndUnLockRandomSkillPosition1278) == _Type)
			{				
				return 1278;
			}

			if(typeof(message.CRequestUnionDragonInfoMsg1280) == _Type)
			{				
				return 1280;
			}

			if(typeof(message.CAuctionDragonCaptureMsg1282) == _Type)
			{				
				return 1282;
			}

			if(typeof(message.CRequestCurrAuctionMoneyMsg1284) == _Type)
			{				
				return 1284;
			}

			if(typeof(message.CSignDragonBattleMsg1287) == _Type)
			{				
				return 1287;
			}

			if(typeof(message.CRequestDragonBattleDetailMsg1289) == _Type)
			{				
				return 1289;
			}

			if(typeof(message.CEnterDragonBattleMsg1291) == _Type)
			{				
				return 1291;
			}

			if(typeof(message.CGetDragonWarRewardMsg1292) == _Type)
			{				
				return 1292;
			}

			if(typeof(message.CRequestDragonAllInfoMsg1294) == _Type)
			{				
				return 1294;
			}

			if(typeof(message.CRequestPopUIMsg1296) == _Type)
			{				
				return 1296;
			}

			if(typeof(message.CSponsorUnionGoldMsg1298) == _Type)
			{				
				return 1298;
			}

			if(typeof(message.CRequestUnionSponsorRecordMsg1300) == _Type)
			{				
				return 1300;
			}

			if(typeof(message.CEditUnionFloorIconMsg1302) == _Type)
			{				
				return 1302;
			}

			if(typeof(message.CRequestUnionDragonHistoryMsg1304) == _Type)
			{				
				return 1304;
			}

			if(typeof(message.CRequestUnionBattlePointList1309) == _Type)
			{				
				return 1309;
			}

			if(typeof(message.CUnionLeaderUseBattleSkillMsg1314) == _Type)
			{				
				return 1314;
			}

			if(typeof(message.CGetVLineInfoMsg1316) == _Type)
			{				
				return 1316;
			}

			if(typeof(message.CSwitchVLineMsg1319) == _Type)
			{				
				return 1319;
			}

			if(typeof(message.CReqMedalMsg1321) == _Type)
			{				
				return 1321;
			}

			if(typeof(message.COpenMedalChestMsg1323) == _Type)
			{				
				return 1323;
			}

			if(typeof(message.CSuitMedalMsg1325) == _Type)
			{				
				return 1325;
			}

			if(typeof(message.CSellMedalMsg1327) == _Type)
			{				
				return 1327;
			}

			if(typeof(message.CStartFollowLeaderMsg1329) == _Type)
			{				
				return 1329;
			}

			// Types with very short names such as this one are compared just like the longer ones.
			// Get cares only about which class is meant, and the length of a name has no effect on
			// the cost of a comparison.
			if(typeof(message.CVoiceId1331) == _Type)
			{				
				return 1331;
			}

			if(typeof(message.CGetInstanceTokenStateMsg1333) == _Type)
			{				
				return 1333;
			}

			if(typeof(message.CGetInstanceTokenMsg1335) == _Type)
			{				
				return 1335;
			}

			if(typeof(message.CVoiceChannel1337) == _Type)
			{				
				return 1337;
			}

			if(typeof(message.CVoiceUnionMemberList1340) == _Type)
			{				
				return 1340;
			}

			if(typeof(message.CVoiceUnionMemberUp1342) == _Type)
			{				
				return 1342;
			}

			if(typeof(message.CVoiceUnionMemberInvitation1344) == _Type)
			{				
				return 1344;
			}

			if(typeof(message.CVoiceUnionMemberSpeaker1346) == _Type)
			{				
				return 1346;
			}

			if(typeof(message.CChangeTeamStateMsg1348) == _Type)
			{				
				return 1348;
			}

			if(typeof(message.CMirrorInstanceMopUpMsg1350) == _Type)
			{				
				return 1350;
			}

			if(typeof(message.CAddBattleRoleMapMarkMsg1352) == _Type)
			{				
				return 1352;
			}

			if(typeof(message.CUnionLeaderSignBattleMsg1356) == _Type)
			{				
				return 1356;
			}

			if(typeof(message.CPlayerEnterUnionBattleMsg1358) == _Type)
			{				
				return 1358;
			}

			if(typeof(message.CRequestUnionBattlePointRankMsg1360) == _Type)
			{				
				return 1360;
			}

			if(typeof(message.CRequestUnionBattleRolePointRankMsg1362) == _Type)
			{				
				return 1362;
			}

			if(typeof(message.CRequestUnionBattleCreateMsg1364) == _Type)
			{				
				return 1364;
			}

			if(typeof(message.CRequestOtherUnionInfoMsg1366) == _Type)
			{				
				return 1366;
			}

			if(typeof(message.CRequestUnionBattleHistoryInfoMsg1368) == _Type)
			{				
				return 1368;
			}

			if(typeof(message.CFirstEnterTrialMsg1370) == _Type)
			{				
				return 1370;
			}

			if(typeof(message.COpenDoubleRatioMsg1372) == _Type)
			{				
				return 1372;
			}

			if(typeof(message.CRequestUnionBattleInfoMsg1375) == _Type)
			{				
				return 1375;
			}

			if(typeof(message.CRequestSevenGoalMsg1378) == _Type)
			{				
				return 1378;
			}

			if(typeof(message.CUnionWarSeasonRewardMsg1380) == _Type)
			{				
				return 1380;
			}

			if(typeof(message.CTakeSvenGoalAwardMsg1387) == _Type)
			{				
				return 1387;
			}

			if(typeof(message.CBuySevenGoalGiftPackageMsg1389) == _Type)
			{				
				return 1389;
			}

			if(typeof(message.CGetCanSeeFashionIdsMsg1394) == _Type)
			{				
				return 1394;
			}

			if(typeof(message.CGetMountInfoMsg1396) == _Type)
			{				
				return 1396;
			}

			if(typeof(message.CDragongroupLadderMemberMsg1400) == _Type)
			{				
				return 1400;
			}

			if(typeof(message.CRequestUnionActiveStateMsg1411) == _Type)
			{				
				return 1411;
			}

			if(typeof(message.CGetJoinRewardMsg1413) == _Type)
			{				
				return 1413;
			}

			if(typeof(message.CBeforeJoinMsg1415) == _Type)
			{				
				return 1415;
			}

			if(typeof(message.CJoinInvadeMsg1417) == _Type)
			{				
				return 1417;
			}

			if(typeof(message.CInvadeSkillMsg1421) == _Type)
			{				
				return 1421;
			}

			if(typeof(message.CGuardSkillMsg1424) == _Type)
			{				
				return 1424;
			}

			if(typeof(message.CBeInvadeUnionInfoMsg1426) == _Type)
			{				
				return 1426;
			}

			if(typeof(message.CBossFightUpMsg1430) == _Type)
			{				
				return 1430;
			}

			if(typeof(message.CGoBossFightMsg1432) == _Type)
			{				
				return 1432;
			}

			if(typeof(message.CBossFightSkillMsg1435) == _Type)
			{				
				return 1435;
			}

			// 1402 appears after branches returning as high as 1435, and 1403, 1405 and 1409
			// follow it, another run out of ascending order. Worked case: for the type returning
			// 1402, Get first passes the branches for 1411 through 1435 before it gets here.
			if(typeof(message.CDragongroupLadderMemberInfoMsg1402) == _Type)
			{				
				return 1402;
			}

			if(typeof(message.CDragongroupLadderCreaterArgeeOrRefuseMsg1403) == _Type)
			{				
				return 1403;
			}

			if(typeof(message.CMyDragonGroupMajorInfoMsg1405) == _Type)
			{				
				return 1405;
			}

			if(typeof(message.CUnionPropUpLevelMsg1409) == _Type)
			{				
				return 1409;
			}

			if(typeof(message.CUnionVoiceInOrOut1441) == _Type)
			{				
				return 1441;
			}

			if(typeof(message.CDartTeamListMsg1446) == _Type)
			{				
				return 1446;
			}

			if(typeof(message.CTeamToDartMsg1448) == _Type)
			{				
				return 1448;
			}

			if(typeof(message.CDissolveDartTeamMsg1454) == _Type)
			{				
				return 1454;
			}

			if(typeof(message.CGetTeamDartInfoMsg1456) == _Type)
			{				
				return 1456;
			}

			if(typeof(message.CGetExpeditionRewardMsg1458) == _Type)
			{				
				return 1458;
			}

			if(typeof(message.CExpeditionInfoMsg1460) == _Type)
			{				
				return 1460;
			}

			if(typeof(message.CStartExpeditionMsg1464) == _Type)
			{				
				return 1464;
			}

			if(typeof(message.COpenWingMsg1468) == _Type)
			{				
				return 1468;
			}

			if(typeof(message.CUpLevelWingMsg1470) == _Type)
			{				
				return 1470;
			}

			if(typeof(message.CRefreshWingPropMsg1472) == _Type)
			{				
				return 1472;
			}

			if(typeof(message.CUseCurrWingMsg1474) == _Type)
			{				
				return 1474;
			}

			if(typeof(message.CRequestCurrWingListMsg1476) == _Type)
			{				
				return 1476;
			}

			if(typeof(message.CDartTeamIssueMsg1478) == _Type)
			{				
				return 1478;
			}

			if(typeof(message.CDungeonGetFirstRewardMsg1479) == _Type)
			{				
				return 1479;
			}

			if(typeof(message.CChangeDungeonGardeModelMsg1481) == _Type)
			{				
				return 1481;
			}

			if(typeof(message.CDungeonInfoMsg1484) == _Type)
			{				
				return 1484;
			}

			if(typeof(message.COpenPeakLevelMsg1488) == _Type)
			{				
				return 1488;
			}

			if(typeof(message.CGetFriendExpeditionListMsg1490) == _Type)
			{				
				return 1490;
			}

			if(typeof(message.CSkipExpeditionIndexNoMsg1492) == _Type)
			{				
				return 1492;
			}

			if(typeof(message.CFriendArgeeOrRefuseJoinExpeditionInfoMsg1495) == _Type)
			{				
				return 1495;
			}

			if(typeof(message.CInviteFriendJoinExpeditionInfoMsg1496) == _Type)
			{				
				return 1496;
			}

			if(typeof(message.CReqBattleView1498) == _Type)
			{				
				return 1498;
			}

			if(typeof(message.CRequestDragonGroupMemberListMsg1501) == _Type)
			{				
				return 1501;
			}

			if(typeof(message.CRequestPeakPointInfoMsg1503) == _Type)
			{				
				return 1503;
			}

			if(typeof(message.CAddPeakPointMsg1505) == _Type)
			{				
				return 1505;
			}

			if(typeof(message.CResetPeakPointMsg1507) == _Type)
			{				
				return 1507;
			}

			if(typeof(message.CReqTypeShopDataListMsg1509) == _Type)
			{				
				return 1509;
			}

			if(typeof(message.CReqNewShopTitleMsg1511) == _Type)
			{				
				return 1511;
			}

			if(typeof(message.CApplyBeLeaderMsg1513) == _Type)
			{				
				return 1513;
			}

			if(typeof(message.CBuyNumExpeditionMsg1516) == _Type)
			{				
				return 1516;
			}

			if(typeof(message.CGetWinExpeditionRewardMsg1520) == _Type)
			{				
				return 1520;
			}

			if(typeof(message.CBuyPhoneSellGift1523) == _Type)
			{				
				return 1523;
			}

			if(typeof(message.CReqUnionMedalMsg1525) == _Type)
			{				
				return 1525;
			}

			if(typeof(message.COpenUnionMedalChestMsg1527) == _Type)
			{				
				return 1527;
			}

			if(typeof(message.CSuitUnionMedalMsg1529) == _Type)
			{				
				return 1529;
			}

			if(typeof(message.CSellUnionMedalMsg1531) == _Type)
			{				
				return 1531;
			}

			if(typeof(message.CReqAdvertisingList1534) == _Type)
			{				
				return 1534;
			}

			if(typeof(message.CCreateDragonGroupTeamMsg1536) == _Type)
			{				
				return 1536;
			}

			if(typeof(message.CConfirmMergeTeamMsg1539) == _Type)
			{				
				return 1539;
			}

			if(typeof(message.CReqLuckDrawMsg1541) == _Type)
			{				
				return 1541;
			}

			if(typeof(message.CReqLuckDrawInitMsg1543) == _Type)
			{				
				return 1543;
			}

			if(typeof(message.CReqNowLuckDrawMsg1545) == _Type)
			{				
				return 1545;
			}

			if(typeof(message.CReceiveLuckDrawReward1547) == _Type)
			{				
				return 1547;
			}

			if(typeof(message.CReqDrawInfoMsg1549) == _Type)
			{				
				return 1549;
			}

			if(typeof(message.CGetRoleUpdateGameSourceGiftMsg1553) == _Type)
			{				
				return 1553;
			}

			if(typeof(message.CReqSuperVipGmInfoMsg1554) == _Type)
			{				
				return 1554;
			}

			if(typeof(message.CRoleChangeNameMsg1555) == _Type)
			{				
				return 1555;
			}

			if(typeof(message.CBigBossRoleListMsg1560) == _Type)
			{				
				return 1560;
			}

			if(typeof(message.CBigBossUnionListMsg1562) == _Type)
			{				
				return 1562;
			}

			if(typeof(message.CBigBossMainUiInfoMsg1564) == _Type)
			{				
				return 1564;
			}

			if(typeof(message.CBigBossJoinFightInfoMsg1566) == _Type)
			{				
				return 1566;
			}

			if(typeof(message.CBigBossEmboldenFightInfoMsg1568) == _Type)
			{				
				return 1568;
			}

			if(typeof(message.CSpiritualEquipStarUpMsg1573) == _Type)
			{				
				return 1573;
			}

			if(typeof(message.CSpiritualEquipRebuildMsg1575) == _Type)
			{				
				return 1575;
			}

			if(typeof(message.CRequestUnionDragonWarStateMsg1577) == _Type)
			{				
				return 1577;
			}

			if(typeof(message.CReqMasterInfoMsg1579) == _Type)
			{				
				return 1579;
			}

			if(typeof(message.CCutOffMasterRelationMsg1581) == _Type)
			{				
				return 1581;
			}

			if(typeof(message.CApplyBeApprenticeOrMasterMsg1583) == _Type)
			{				
				return 1583;
			}

			if(typeof(message.CReqMasterApplyListMsg1585) == _Type)
			{				
				return 1585;
			}

			if(typeof(message.CAgreeOrRefuseBeMasterMsg1588) == _Type)
			{				
				return 1588;
			}

			if(typeof(message.CSendRecruitMasterInfoMsg1590) == _Type)
			{				
				return 1590;
			}

			if(typeof(message.CReqGiftDetailMsg1593) == _Type)
			{				
				return 1593;
			}

			if(typeof(message.CGiveAsPresentMsg1595) == _Type)
			{				
				return 1595;
			}

			if(typeof(message.CTakeMasterProcessGiftMsg1598) == _Type)
			{				
				return 1598;
			}

			if(typeof(message.CReqSecretLoveMsg1600) == _Type)
			{				
				return 1600;
			}

			if(typeof(message.CReqCancelSecretLoveMsg1602) == _Type)
			{				
				return 1602;
			}

			if(typeof(message.CReqContactMsg1604) == _Type)
			{				
				return 1604;
			}

			if(typeof(message.CReqContactApplyListMsg1606) == _Type)
			{				
				return 1606;
			}

			if(typeof(message.CReqSecretLoveList1609) == _Type)
			{				
				return 1609;
			}

			if(typeof(message.CReqCanContactList1611) == _Type)
			{				
				return 1611;
			}

			if(typeof(message.CReqSecretLoveEachOtherList1614) == _Type)
			{				
				return 1614;
			}

			if(typeof(message.CReadSecretLoveEachOther1616) == _Type)
			{				
				return 1616;
			}

			if(typeof(message.CHandleContactMsg1617) == _Type)
			{				
				return 1617;
			}

			if(typeof(message.CReqMarryMainMsg1618) == _Type)
			{				
				return 1618;
			}

			if(typeof(message.CHandleMarryApply1620) == _Type)
			{				
				return 1620;
			}

			if(typeof(message.CReqLevelUpEquipSoulMsg1622) == _Type)
			{				
				return 1622;
			}

			if(typeof(message.CReqSellLimitPriceMsg1624) == _Type)
			{				
				return 1624;
			}

			if(typeof(message.CTakeMasterFinishAwardMsg1626) == _Type)
			{				
				return 1626;
			}

			if(typeof(message.COpenGiveAsPresentPanelMsg1630) == _Type)
			{				
				return 1630;
			}

			if(typeof(message.CGetInstanceBoxRewardMsg1633) == _Type)
			{				
				return 1633;
			}

			// Ids in this part of the chain climb in uneven steps (1633, 1651, 1653, 1656, 1658).
			// The missing numbers in between are not reserved by anything in Get; they simply
			// never come out of it.
			if(typeof(message.CAccumulativeRechageRewardMsg1651) == _Type)
			{				
				return 1651;
			}

			if(typeof(message.CMarryPartMsg1653) == _Type)
			{				
				return 1653;
			}

			if(typeof(message.CReqSecretLoveEachOtherNum1656) == _Type)
			{				
				return 1656;
			}

			if(typeof(message.CReqContactApplyNum1658) == _Type)
			{				
				return 1658;
			}

			if(typeof(message.CGetTimeLimitActivityRewardMsg1661) == _Type)
			{				
				return 1661;
			}

			if(typeof(message.CAdvanceTwometersMsg1670) == _Type)
			{				
				return 1670;
			}

			if(typeof(message.CSwallowJewelsMsg1672) == _Type)
			{				
				return 1672;
			}

			if(typeof(message.CSamsaraTwometersMsg1674) == _Type)
			{				
				return 1674;
			}

			if(typeof(message.CCheckReqContactValid1677) == _Type)
			{				
				return 1677;
			}

			if(typeof(message.CTakeGiftAndThanksMsg1680) == _Type)
			{				
				return 1680;
			}

			if(typeof(message.CReqTimeLimitActDataMsg1682) == _Type)
			{				
				return 1682;
			}

			if(typeof(message.COpenPhoneSellMsg1684) == _Type)
			{				
				return 1684;
			}

			if(typeof(message.CReqActivityRankRewardTab1687) == _Type)
			{				
				return 1687;
			}

			if(typeof(message.CReqActivityRankDetail1689) == _Type)
			{				
				return 1689;
			}

			if(typeof(message.CRequestUnionIconOpenListMsg1691) == _Type)
			{				
				return 1691;
			}

			if(typeof(message.CUnlockTreasureMsg1701) == _Type)
			{				
				return 1701;
			}

			if(typeof(message.CTreasureLevelUpMsg1703) == _Type)
			{				
				return 1703;
			}

			if(typeof(message.CTreasureGradeUpMsg1705) == _Type)
			{				
				return 1705;
			}

			if(typeof(message.CTreasureInlayMsg1707) == _Type)
			{				
				return 1707;
			}

			if(typeof(message.CTreasurePutoffMsg1709) == _Type)
			{				
				return 1709;
			}

			if(typeof(message.CCombineElementStoneMsg1711) == _Type)
			{				
				return 1711;
			}

			if(typeof(message.CUnlockTreasureChartHoleMsg1713) == _Type)
			{				
				return 1713;
			}

			if(typeof(message.CChangeChartHoleTypeMsg1715) == _Type)
			{				
				return 1715;
			}

			if(typeof(message.CTreasureChartLevelUpMsg1717) == _Type)
			{				
				return 1717;
			}

			if(typeof(message.CTreasureChartHoleLevelUpMsg1719) == _Type)
			{				
				return 1719;
			}

			if(typeof(message.CUseBattleSkillMsg1722) == _Type)
			{				
				return 1722;
			}

			if(typeof(message.CRequestDragonWarAuctionListMsg1724) == _Type)
			{				
				return 1724;
			}

			if(typeof(message.CSelectEnterDragonCaptureMsg1726) == _Type)
			{				
				return 1726;
			}

			if(typeof(message.CGetEnterDragonCaptureRewardMsg1728) == _Type)
			{				
				return 1728;
			}

			if(typeof(message.CGetEnterDragonCaptureListMsg1730) == _Type)
			{				
				return 1730;
			}

			if(typeof(message.CLeaderSetEnterDragonCaptureListMsg1732) == _Type)
			{				
				return 1732;
			}

			if(typeof(message.CLeaderSetSignDragonCaptureListMsg1734) == _Type)
			{				
				return 1734;
			}

			if(typeof(message.COpenDragonWarHelpUiMsg1736) == _Type)
			{				
				return 1736;
			}

			if(typeof(message.CRandomTreasureChartStuntStockMsg1740) == _Type)
			{				
				return 1740;
			}

			if(typeof(message.CUseTreasureMsg1742) == _Type)
			{				
				return 1742;
			}

			if(typeof(message.CStoreHouseItemsListMsg1750) == _Type)
			{				
				return 1750;
			}

			if(typeof(message.CBuyStoreHouseItemMsg1752) == _Type)
			{				
				return 1752;
			}

			if(typeof(message.CChangeUnionName1754) == _Type)
			{				
				return 1754;
			}

			if(typeof(message.CUpgradeSpriteMountLevelMsg1757) == _Type)
			{				
				return 1757;
			}

			if(typeof(message.CGhostPetAutoUpLevelMsg1760) == _Type)
			{				
				return 1760;
			}

			if(typeof(message.CReqNowGroupBuyList1761) == _Type)
			{				
				return 1761;
			}

			if(typeof(message.CReqGroupBuy1763) == _Type)
			{				
				return 1763;
			}

			if(typeof(message.CUpPositionGPMsg1765) == _Type)
			{				
				return 1765;
			}

			if(typeof(message.CDownPositionGPMsg1767) == _Type)
			{				
				return 1767;
			}

			if(typeof(message.CPositionUpLevelMsg1769) == _Type)
			{				
				return 1769;
			}

			if(typeof(message.CRewardCaptureDailyRewardMsg1773) == _Type)
			{				
				return 1773;
			}

			if(typeof(message.CGhostPetExtendsMsg1775) == _Type)
			{				
				return 1775;
			}

			if(typeof(message.CReqUpdateGuideInfo1777) == _Type)
			{				
				return 1777;
			}

			if(typeof(message.CRequestAddSlotPositionItemIdMsg1790) == _Type)
			{				
				return 1790;
			}

			if(typeof(message.CRequestUpLevelArmMsg1792) == _Type)
			{				
				return 1792;
			}

			if(typeof(message.CRequestFuseArmMsg1794) == _Type)
			{				
				return 1794;
			}

			if(typeof(message.CRequestLightUpByTypeMsg1796) == _Type)
			{				
				return 1796;
			}

			if(typeof(message.CRequestExchangeOfEssenceMsg1798) == _Type)
			{				
				return 1798;
			}

			if(typeof(message.CRequestEecomposeArmMsg1800) == _Type)
			{				
				return 1800;
			}

			// After 1804 the next branch returns 1898, a jump of 94. Gaps this size are normal in
			// this chain, so a number that is absent is no sign of a lookup failing, only of no
			// type mapping to it here.
			if(typeof(message.CClientModeChange1804) == _Type)
			{				
				return 1804;
			}

			if(typeof(message.CTurnJobMsg1898) == _Type)
			{				
				return 1898;
			}

			if(typeof(message.CChangeJobMsg1900) == _Type)
			{				
				return 1900;
			}

			if(typeof(message.CUpLvSkillHexMsg1902) == _Type)
			{				
				return 1902;
			}

			if(typeof(message.CRequestAmuletInfoMsg1908) == _Type)
			{				
				return 1908;
			}

			if(typeof(message.CUpgradeOrLevelAmuletMsg1910) == _Type)
			{				
				return 1910;
			}

			if(typeof(message.CRewardAmuletTaskMsg1912) == _Type)
			{				
				return 1912;
			}

			if(typeof(message.CReqUnionInstanceList1914) == _Type)
			{				
				return 1914;
			}

			if(typeof(message.CReqUnionInstanceDetail1916) == _Type)
			{				
				return 1916;
			}

			if(typeof(message.CReceiveUnionInstanceReward1918) == _Type)
			{				
				return 1918;
			}

			if(typeof(message.CUnionInstanceEmbolden1920) == _Type)
			{				
				return 1920;
			}

			if(typeof(message.CReqUnionInstanceProcessList1923) == _Type)
			{				
				return 1923;
			}

			if(typeof(message.CReqUnionInstanceHurtList1925) == _Type)
			{				
				return 1925;
			}

			if(typeof(message.CPullUnionTreasury1929) == _Type)
			{				
				return 1929;
			}

			if(typeof(message.CPutaway1931) == _Type)
			{				
				return 1931;
			}

			if(typeof(message.CExchange1933) == _Type)
			{				
				return 1933;
			}

			if(typeof(message.CRecall1935) == _Type)
			{				
				return 1935;
			}

			if(typeof(message.CMyselfRecord1937) == _Type)
			{				
				return 1937;
			}

			if(typeof(message.CUnionTreasuryLog1939) == _Type)
			{				
				return 1939;
			}

			if(typeof(message.CTreasuryTabType1941) == _Type)
			{				
				return 1941;
			}

			if(typeof(message.CMySelfPutInCount1943) == _Type)
			{				
				return 1943;
			}

			if(typeof(message.CReqStartUnionInstance1945) == _Type)
			{				
				return 1945;
			}

			if(typeof(message.CRequestTreasuryGoodsPrice1947) == _Type)
			{				
				return 1947;
			}

			if(typeof(message.CTodayUseDKPLimit1961) == _Type)
			{				
				return 1961;
			}

			// 1950 follows 1961 here, and the branches below return 1953, 1955, 1959 and 1963. The
			// chain order and the numeric order come apart again, with no effect on results.
			if(typeof(message.COpenOutlineOnHook1950) == _Type)
			{				
				return 1950;
			}

			if(typeof(message.CGiveBlessing1953) == _Type)
			{				
				return 1953;
			}

			if(typeof(message.CGetBlessing1955) == _Type)
			{				
				return 1955;
			}

			if(typeof(message.CAutoBuyHookCard1959) == _Type)
			{				
				return 1959;
			}

			if(typeof(message.COutlineOnHookRewardsMsg1963) == _Type)
			{				
				return 1963;
			}

			if(typeof(message.CTurnJobAcupointsMsg1980) == _Type)
			{				
				return 1980;
			}

			if(typeof(message.CTempletStrengthenOrGradeMsg2000) == _Type)
			{				
				return 2000;
			}

			if(typeof(message.CTempletSwallowMsg2002) == _Type)
			{				
				return 2002;
			}

			if(typeof(message.CTempletInlayMsg2004) == _Type)
			{				
				return 2004;
			}

			if(typeof(message.CTempletInlayUpGradeMsg2006) == _Type)
			{				
				return 2006;
			}

			if(typeof(message.CTempletSysInfoMsg2008) == _Type)
			{				
				return 2008;
			}

			if(typeof(message.CRequireZeroBuyInfo2011) == _Type)
			{				
				return 2011;
			}

			if(typeof(message.CRequireBuyZeroBuyItem2013) == _Type)
			{				
				return 2013;
			}

			if(typeof(message.CDragonDevourButton2015) == _Type)
			{				
				return 2015;
			}

			if(typeof(message.CDevourGem2017) == _Type)
			{				
				return 2017;
			}

			if(typeof(message.CGhostPetDispatchUI2019) == _Type)
			{				
				return 2019;
			}

			if(typeof(message.CBatchDispatch2021) == _Type)
			{				
				return 2021;
			}

			if(typeof(message.CAcceptDispatch2023) == _Type)
			{				
				return 2023;
			}

			if(typeof(message.CGetDispatchReward2025) == _Type)
			{				
				return 2025;
			}

			if(typeof(message.CDispatchWaive2027) == _Type)
			{				
				return 2027;
			}

			if(typeof(message.CRedPacketOneKeyMsg2028) == _Type)
			{				
				return 2028;
			}

			if(typeof(message.CReqBoxChainMainMsg2030) == _Type)
			{				
				return 2030;
			}

			if(typeof(message.COneKeyExploreMsg2032) == _Type)
			{				
				return 2032;
			}

			if(typeof(message.CRequestMirrorBossInstanceMsg2034) == _Type)
			{				
				return 2034;
			}

			if(typeof(message.CRewardMirrorBossInstanceMsg2036) == _Type)
			{				
				return 2036;
			}

			if(typeof(message.CStartMirrorBossInstanceMsg2038) == _Type)
			{				
				return 2038;
			}

			if(typeof(message.CGhostPetCompound2041) == _Type)
			{				
				return 2041;
			}

			if(typeof(message.CEnchant2044) == _Type)
			{				
				return 2044;
			}

			if(typeof(message.CAgreeEnchant2046) == _Type)
			{				
				return 2046;
			}

			if(typeof(message.CReqAmuletEquipList2049) == _Type)
			{				
				return 2049;
			}

			if(typeof(message.CReqAmuletEquipDetail2051) == _Type)
			{				
				return 2051;
			}

			if(typeof(message.CReqAmuletEquipLevelUp2053) == _Type)
			{				
				return 2053;
			}

			if(typeof(message.CReqAmuletEquipSkill2055) == _Type)
			{				
				return 2055;
			}

			if(typeof(message.CReceiveAmuletEquip2057) == _Type)
			{				
				return 2057;
			}

			if(typeof(message.CReqGrowthCardMainMsg2058) == _Type)
			{				
				return 2058;
			}

			if(typeof(message.CIsConfirmedEnchant2060) == _Type)
			{				
				return 2060;
			}

			if(typeof(message.CReqAmuletEquipInfo2064) == _Type)
			{				
				return 2064;
			}

			if(typeof(message.CRewardZeroBuyReturnItem2068) == _Type)
			{				
				return 2068;
			}

			if(typeof(message.CReqRefreshShopOperation2101) == _Type)
			{				
				return 2101;
			}

			// The ids jump from 2101 to 2202 between neighbouring branches. Whatever lies between
			// them, Get returns none of those numbers.
			if(typeof(message.CReqPolyspiritMsg2202) == _Type)
			{				
				return 2202;
			}

			if(typeof(message.CTakeFirstRechargeListMsg2204) == _Type)
			{				
				return 2204;
			}

			if(typeof(message.CPullUnionExchangeGoods2205) == _Type)
			{				
				return 2205;
			}

			if(typeof(message.CPullExchangeLog2207) == _Type)
			{				
				return 2207;
			}

			if(typeof(message.CPawnGoods2209) == _Type)
			{				
				return 2209;
			}

			if(typeof(message.CModifyRules2213) == _Type)
			{				
				return 2213;
			}

			if(typeof(message.CReqHieronInterface2215) == _Type)
			{				
				return 2215;
			}

			if(typeof(message.CReqEnterHieron2223) == _Type)
			{				
				return 2223;
			}

			if(typeof(message.CEquipDevourMsg2225) == _Type)
			{				
				return 2225;
			}

			if(typeof(message.CEquipBreakThoughMsg2227) == _Type)
			{				
				return 2227;
			}

			if(typeof(message.CReqHieronBossBlood2231) == _Type)
			{				
				return 2231;
			}

			if(typeof(message.CRequHieronGoodsLogs2233) == _Type)
			{				
				return 2233;
			}

			if(typeof(message.CSystemConditionOperation2237) == _Type)
			{				
				return 2237;
			}

			if(typeof(message.CRequestUnionBattleTowerPointList2240) == _Type)
			{				
				return 2240;
			}

			if(typeof(message.CReqContributionBattleMoneyMsg2246) == _Type)
			{				
				return 2246;
			}

			if(typeof(message.CRequestUnionBattleTowerInfoMsg2248) == _Type)
			{				
				return 2248;
			}

			if(typeof(message.CPlayerEnterUnionBattleTowerMsg2250) == _Type)
			{				
				return 2250;
			}

			if(typeof(message.CRequestUnionBattleTowerCreateMsg2251) == _Type)
			{				
				return 2251;
			}

			if(typeof(message.CReqBuyContributionBattleItemMsg2253) == _Type)
			{				
				return 2253;
			}

			if(typeof(message.CReqChangeUnionBattleTowerContentMsg2255) == _Type)
			{				
				return 2255;
			}

			if(typeof(message.CBSelectBoxMsg2257) == _Type)
			{				
				return 2257;
			}

			if(typeof(message.CPleaseLeaveMount2265) == _Type)
			{				
				return 2265;
			}

			if(typeof(message.CRequestUnionBattleTowerVoiceMsg2270) == _Type)
			{				
				return 2270;
			}

			if(typeof(message.CRequestEmboitementItems2301) == _Type)
			{				
				return 2301;
			}

			if(typeof(message.CEmboitementUpLevel2305) == _Type)
			{				
				return 2305;
			}

			if(typeof(message.CEmboitementDevour2309) == _Type)
			{				
				return 2309;
			}

			if(typeof(message.CActivateEmboitementProperty2311) == _Type)
			{				
				return 2311;
			}

			if(typeof(message.CRequestPetWarSpiritMsg2315) == _Type)
			{				
				return 2315;
			}

			if(typeof(message.CRequestAllHistoryPetWarMsg2317) == _Type)
			{				
				return 2317;
			}

			if(typeof(message.CCombinePetWarSpriteMsg2319) == _Type)
			{				
				return 2319;
			}

			if(typeof(message.CRequestPetWarSpriteBagMsg2321) == _Type)
			{				
				return 2321;
			}

			if(typeof(message.CPetWarSpritePutOnOrOffMsg2323) == _Type)
			{				
				return 2323;
			}

			if(typeof(message.CWarSpriteLevelUpMsg2325) == _Type)
			{				
				return 2325;
			}

			if(typeof(message.CGetNormalTranscriptMsg2328) == _Type)
			{				
				return 2328;
			}

			if(typeof(message.CSatrtNormalTranscriptMsg2330) == _Type)
			{				
				return 2330;
			}

			if(typeof(message.CBuyNormalTranscriptMsg2332) == _Type)
			{				
				return 2332;
			}

			if(typeof(message.CPetWarSpriteBackViewMsg2334) == _Type)
			{				
				return 2334;
			}

			if(typeof(message.CPetWarSpriteBackMsg2336) == _Type)
			{				
				return 2336;
			}

			if(typeof(message.COpenPetSoulHoleMsg2339) == _Type)
			{				
				return 2339;
			}

			if(typeof(message.CRequestSinglePetWarMsg2342) == _Type)
			{				
				return 2342;
			}

			// The 2 inside this type name is part of the class name, not its id. The id is only
			// the value the branch returns, here 2400, so numbers embedded in names should not be
			// read as protocol numbers.
			if(typeof(message.CExpedition2InfoMsg2400) == _Type)
			{				
				return 2400;
			}

			if(typeof(message.CRequestExpedition2RankListMsg2402) == _Type)
			{				
				return 2402;
			}

			if(typeof(message.CRequestExpedition2RecordListMsg2404) == _Type)
			{				
				return 2404;
			}

			if(typeof(message.CBuyNumExpedition2Msg2406) == _Type)
			{				
				return 2406;
			}

			if(typeof(message.CGetWinExpedition2RewardMsg2408) == _Type)
			{				
				return 2408;
			}

			if(typeof(message.CStartExpedition2Msg2410) == _Type)
			{				
				return 2410;
			}

			if(typeof(message.CUpTitleLvMsg2420) == _Type)
			{				
				return 2420;
			}

			if(typeof(message.CGetUnionBattleRewardMsg2422) == _Type)
			{				
				return 2422;
			}

			if(typeof(message.CRequestPlutusCatMsg2431) == _Type)
			{				
				return 2431;
			}

			if(typeof(message.CClickDoPlutusCatMsg2433) == _Type)
			{				
				return 2433;
			}

			if(typeof(message.CRewardPlutusCatMsg2435) == _Type)
			{				
				return 2435;
			}

			if(typeof(message.CEmboitementRecast2441) == _Type)
			{				
				return 2441;
			}

			if(typeof(message.CEquipAutoStrengthPartMsg2443) == _Type)
			{				
				return 2443;
			}

			if(typeof(message.CExtraGradeNum2450) == _Type)
			{				
				return 2450;
			}

			if(typeof(message.CGetLadder5v5Reward2453) == _Type)
			{				
				return 2453;
			}

			if(typeof(message.CRequestFashionBuyMsg2459) == _Type)
			{				
				return 2459;
			}

			if(typeof(message.CBuyFashionOnFashionBuyActMsg2461) == _Type)
			{				
				return 2461;
			}

			if(typeof(message.CFirstPassReward2465) == _Type)
			{				
				return 2465;
			}

			if(typeof(message.CRequestPulseBaseMsg2467) == _Type)
			{				
				return 2467;
			}

			if(typeof(message.CUpPulseBaseLevelMsg2469) == _Type)
			{				
				return 2469;
			}

			if(typeof(message.CActivatedTreasure2481) == _Type)
			{				
				return 2481;
			}

			// This branch and the next three return 2799, 2808, 2811 and 2814. The branch after
			// them drops back to 2483, and later branches for 2772 to 2789 and 2816 also fall
			// outside sorted order.
			if(typeof(message.CRequestBoxPreviewMsg2799) == _Type)
			{				
				return 2799;
			}

			if(typeof(message.CExpeditionQuickMsg2808) == _Type)
			{				
				return 2808;
			}

			if(typeof(message.CRequestAPFActivityInfoMsg2811) == _Type)
			{				
				return 2811;
			}

			if(typeof(message.CRequestTombOrderRewardMsg2814) == _Type)
			{				
				return 2814;
			}

			// 2483 follows 2814. A type listed this deep always costs all the comparisons above
			// it, however low its id is.
			if(typeof(message.CDevourTreasure2483) == _Type)
			{				
				return 2483;
			}

			if(typeof(message.CRecastTreasure2485) == _Type)
			{				
				return 2485;
			}

			if(typeof(message.CPutOnOffEightDiagramEquipMsg2488) == _Type)
			{				
				return 2488;
			}

			if(typeof(message.CRequestEightDiagramInfoMsg2490) == _Type)
			{				
				return 2490;
			}

			if(typeof(message.CStrengthenEightDiagramEquipMsg2492) == _Type)
			{				
				return 2492;
			}

			if(typeof(message.CRebuildEightDiagramEquipMsg2494) == _Type)
			{				
				return 2494;
			}

			if(typeof(message.CRequestBingYongInfoMsg2501) == _Type)
			{				
				return 2501;
			}

			if(typeof(message.CBingYongUnlockMsg2503) == _Type)
			{				
				return 2503;
			}

			if(typeof(message.CBingYongUpLevelMsg2505) == _Type)
			{				
				return 2505;
			}

			if(typeof(message.CBingYongEquipWearMsg2507) == _Type)
			{				
				return 2507;
			}

			if(typeof(message.CBingYongCombineEquipMsg2509) == _Type)
			{				
				return 2509;
			}

			if(typeof(message.CBingYongExpeditionMsg2511) == _Type)
			{				
				return 2511;
			}

			if(typeof(message.CBingYongPropMsg2513) == _Type)
			{				
				return 2513;
			}

			if(typeof(message.CBingYongEquipOffMsg2515) == _Type)
			{				
				return 2515;
			}

			if(typeof(message.CMyDragonPeakFightInfoMsg2535) == _Type)
			{				
				return 2535;
			}

			if(typeof(message.CStartPVPMatchMsg2537) == _Type)
			{				
				return 2537;
			}

			if(typeof(message.CAgreePVPLanderMatchMsg2539) == _Type)
			{				
				return 2539;
			}

			if(typeof(message.CExitPVPLanderMatchMsg2541) == _Type)
			{				
				return 2541;
			}

			if(typeof(message.CRequestPVPLadderRanksMsg2543) == _Type)
			{				
				return 2543;
			}

			if(typeof(message.CRequestPVPHistoryBattleMsg2545) == _Type)
			{				
				return 2545;
			}

			if(typeof(message.CPVPRewardsInfoMsg2547) == _Type)
			{				
				return 2547;
			}

			if(typeof(message.CGetPVPRewardsMsg2549) == _Type)
			{				
				return 2549;
			}

			if(typeof(message.CUseFootMarkMsg2563) == _Type)
			{				
				return 2563;
			}

			if(typeof(message.CUpLevelFootMarkMsg2565) == _Type)
			{				
				return 2565;
			}

			if(typeof(message.CRequestSaintbeastBaseInfoMsg2567) == _Type)
			{				
				return 2567;
			}

			if(typeof(message.CUpLevelSaintbeastMsg2568) == _Type)
			{				
				return 2568;
			}

			if(typeof(message.CSetSaintbeastSkillStateMsg2570) == _Type)
			{				
				return 2570;
			}

			if(typeof(message.CRunDial2577) == _Type)
			{				
				return 2577;
			}

			if(typeof(message.CRequestTreasureHuntInfoMsg2579) == _Type)
			{				
				return 2579;
			}

			if(typeof(message.CBeginTreasureHuntPlayMsg2581) == _Type)
			{				
				return 2581;
			}

			if(typeof(message.COpenTreasureHuntRewardMsg2583) == _Type)
			{				
				return 2583;
			}

			if(typeof(message.CUpdateTreasureHuntPosItemMsg2585) == _Type)
			{				
				return 2585;
			}

			if(typeof(message.CMarryRingExchange2591) == _Type)
			{				
				return 2591;
			}

			if(typeof(message.CMarryInstanceBuyTimes2596) == _Type)
			{				
				return 2596;
			}

			if(typeof(message.CMarryInstanceChangeType2598) == _Type)
			{				
				return 2598;
			}

			if(typeof(message.CEnterMarryInstance2600) == _Type)
			{				
				return 2600;
			}

			if(typeof(message.CMarrySkillInfoMsg2604) == _Type)
			{				
				return 2604;
			}

			if(typeof(message.CUnlockMarrySkillPositionMsg2606) == _Type)
			{				
				return 2606;
			}

			if(typeof(message.CUseMarrySkillMsg2608) == _Type)
			{				
				return 2608;
			}

			if(typeof(message.CMarrySouvenirDayGetGift2613) == _Type)
			{				
				return 2613;
			}

			if(typeof(message.CMarryEquipBoxStrengthen2617) == _Type)
			{				
				return 2617;
			}

			if(typeof(message.CMarryInstanceAgreeMsg2619) == _Type)
			{				
				return 2619;
			}

			if(typeof(message.CMultiplyActiveDay2622) == _Type)
			{				
				return 2622;
			}

			if(typeof(message.CMultiplyActiveDayBuyOrGet2624) == _Type)
			{				
				return 2624;
			}

			if(typeof(message.CMultiplyActiveDayVote2626) == _Type)
			{				
				return 2626;
			}

			if(typeof(message.CStartSignRaidersLostArkMsg2629) == _Type)
			{				
				return 2629;
			}

			if(typeof(message.CChangeRaidersLostArkWorldMsg2634) == _Type)
			{				
				return 2634;
			}

			if(typeof(message.CSacrificeInstrumentInfoMsg2636) == _Type)
			{				
				return 2636;
			}

			if(typeof(message.CStrengthenSacrificeMsg2638) == _Type)
			{				
				return 2638;
			}

			if(typeof(message.CSkillLeveUpMsg2640) == _Type)
			{				
				return 2640;
			}

			if(typeof(message.CWingSoulFeather2645) == _Type)
			{				
				return 2645;
			}

			if(typeof(message.CSoulFeatherSlotLevel2647) == _Type)
			{				
				return 2647;
			}

			if(typeof(message.CSoulFeatherSlotActivate2649) == _Type)
			{				
				return 2649;
			}

			if(typeof(message.CSoulFeatherStrengthen2651) == _Type)
			{				
				return 2651;
			}

			if(typeof(message.CSoulFeatherWake2653) == _Type)
			{				
				return 2653;
			}

			if(typeof(message.CSoulFeatherBagItemInfo2655) == _Type)
			{				
				return 2655;
			}

			if(typeof(message.CSoulFeatherBagResolveInfo2657) == _Type)
			{				
				return 2657;
			}

			if(typeof(message.CRequestRaidersLostArkActMsg2658) == _Type)
			{				
				return 2658;
			}

			if(typeof(message.CEnterRaidersLostArkWorldMsg2661) == _Type)
			{				
				return 2661;
			}

			if(typeof(message.CReqFuncPreheat2669) == _Type)
			{				
				return 2669;
			}

			if(typeof(message.CReqGetPreheatReward2671) == _Type)
			{				
				return 2671;
			}

			if(typeof(message.CGhostPetUpDiamondSkill2673) == _Type)
			{				
				return 2673;
			}

			if(typeof(message.CLieTipsReadMsg2692) == _Type)
			{				
				return 2692;
			}

			if(typeof(message.CUpJewwlMsg2693) == _Type)
			{				
				return 2693;
			}

			if(typeof(message.CUpgradeMonthCardMsg2694) == _Type)
			{				
				return 2694;
			}

			if(typeof(message.CCreateMonthCardHelpMsg2696) == _Type)
			{				
				return 2696;
			}

			if(typeof(message.CMonthCardHelpMsg2698) == _Type)
			{				
				return 2698;
			}

			if(typeof(message.CRequestMonthCardMsg2700) == _Type)
			{				
				return 2700;
			}

			if(typeof(message.CRequestMonthCardHelpListMsg2702) == _Type)
			{				
				return 2702;
			}

			if(typeof(message.CRequestMonthCardHelpInfoMsg2704) == _Type)
			{				
				return 2704;
			}

			if(typeof(message.CSubmitSnowMsg2706) == _Type)
			{				
				return 2706;
			}

			if(typeof(message.CRequestSnowmanMsg2708) == _Type)
			{				
				return 2708;
			}

			if(typeof(message.CCreateMonthCardHelpChatMsg2710) == _Type)
			{				
				return 2710;
			}

			if(typeof(message.CRequestHeadFrameList2715) == _Type)
			{				
				return 2715;
			}

			if(typeof(message.CHeadFrameReadMsg2717) == _Type)
			{				
				return 2717;
			}

			if(typeof(message.CRequestChatPopList2719) == _Type)
			{				
				return 2719;
			}

			if(typeof(message.CChatPopReadMsg2721) == _Type)
			{				
				return 2721;
			}

			if(typeof(message.CHeadFrameEquipMsg2722) == _Type)
			{				
				return 2722;
			}

			if(typeof(message.CChatPopEquipMsg2724) == _Type)
			{				
				return 2724;
			}

			if(typeof(message.CRequestAssignRoleList2726) == _Type)
			{				
				return 2726;
			}

			if(typeof(message.CUpdateSkillPlanMsg2728) == _Type)
			{				
				return 2728;
			}

			if(typeof(message.CChangeSkillPlanPositionMsg2730) == _Type)
			{				
				return 2730;
			}

			if(typeof(message.CSkillHexagramsPlanUseMsg2732) == _Type)
			{				
				return 2732;
			}

			if(typeof(message.CGetOtherHeadFrameAndChatPopMsg2735) == _Type)
			{				
				return 2735;
			}

			if(typeof(message.CRequestLookStarMsg2737) == _Type)
			{				
				return 2737;
			}

			if(typeof(message.CUpPulseLookStarMsg2739) == _Type)
			{				
				return 2739;
			}

			if(typeof(message.CAutoRaidersBattleOperateMsg2741) == _Type)
			{				
				return 2741;
			}

			if(typeof(message.CGetAutoRaidersBattleStateMsg2742) == _Type)
			{				
				return 2742;
			}

			if(typeof(message.CReqRoleBossInterface2744) == _Type)
			{				
				return 2744;
			}

			if(typeof(message.CEnterRoleBossMsg2746) == _Type)
			{				
				return 2746;
			}

			if(typeof(message.CBuyRoleBossKeyMsg2749) == _Type)
			{				
				return 2749;
			}

			if(typeof(message.CRequestNewPlayerRecruit2751) == _Type)
			{				
				return 2751;
			}

			if(typeof(message.CGetNewPlayerRecruitReward2753) == _Type)
			{				
				return 2753;
			}

			if(typeof(message.CUsePopularizeCode2754) == _Type)
			{				
				return 2754;
			}

			if(typeof(message.CRequestOldPlayerRecruit2756) == _Type)
			{				
				return 2756;
			}

			if(typeof(message.CGetOldPlayerRecruitReward2758) == _Type)
			{				
				return 2758;
			}

			if(typeof(message.CRequestBackRewardMsg2759) == _Type)
			{				
				return 2759;
			}

			if(typeof(message.CGetBackRewardMsg2761) == _Type)
			{				
				return 2761;
			}

			if(typeof(message.CStartSignSeizeFlagMsg2772) == _Type)
			{				
				return 2772;
			}

			if(typeof(message.CAutoSeizeFlagOperateMsg2774) == _Type)
			{				
				return 2774;
			}

			if(typeof(message.CRequestSeizeFlagActMsg2775) == _Type)
			{				
				return 2775;
			}

			if(typeof(message.CEnterSeizeFlagWorldMsg2778) == _Type)
			{				
				return 2778;
			}

			if(typeof(message.CTombOrderBuyLevelMsg2779) == _Type)
			{				
				return 2779;
			}

			if(typeof(message.CGetAutoSeizeFlagBattleStateMsg2781) == _Type)
			{				
				return 2781;
			}

			if(typeof(message.CRequestSeizeFlagPointList2783) == _Type)
			{				
				return 2783;
			}

			if(typeof(message.CUseSeizeFlagSupplyMsg2785) == _Type)
			{				
				return 2785;
			}

			if(typeof(message.CRequestSeizeFlagPointMsg2789) == _Type)
			{				
				return 2789;
			}

			if(typeof(message.CRequestUniversalActivationMsg2816) == _Type)
			{				
				return 2816;
			}

			// 2841 is the largest id below 10000 that this method returns. The next branch jumps
			// to 10000, so no type maps to a number in between.
			if(typeof(message.CTakeTombDailyReward2841) == _Type)
			{				
				return 2841;
			}

			// From here the ids restart at 10000 and run up to 10045 before the next jump.
			// Comparisons are unchanged, so a type in this range is found the same way as any
			// other, only later in the chain.
			if(typeof(message.CGetDirectSellInfoMsg10000) == _Type)
			{				
				return 10000;
			}

			if(typeof(message.CBuyDirectSellMsg10002) == _Type)
			{				
				return 10002;
			}

			if(typeof(message.CRequestCeleInfoMsg10005) == _Type)
			{				
				return 10005;
			}

			if(typeof(message.CGetCele1AwardMsg10007) == _Type)
			{				
				return 10007;
			}

			if(typeof(message.COpenFireWorksMsg10009) == _Type)
			{				
				return 10009;
			}

			// As with other names that contain digits, the 99 here is part of the class name and
			// plays no part in the id, which is the 10010 this branch returns.
			if(typeof(message.COpenFireWorks99Msg10010) == _Type)
			{				
				return 10010;
			}

			if(typeof(message.CRechargeRewardMsg10011) == _Type)
			{				
				return 10011;
			}

			if(typeof(message.CReqIntegralRewardMsg10013) == _Type)
			{				
				return 10013;
			}

			if(typeof(message.CBeInvitationMsg10022) == _Type)
			{				
				return 10022;
			}

			if(typeof(message.CGetInvitationRewardMsg10023) == _Type)
			{				
				return 10023;
			}

			if(typeof(message.COpenInviteBoxRewardMsg10025) == _Type)
			{				
				return 10025;
			}

			if(typeof(message.CGetLuckCarAllInfoMsg10028) == _Type)
			{				
				return 10028;
			}

			if(typeof(message.CUseLuckCarCardMsg10030) == _Type)
			{				
				return 10030;
			}

			if(typeof(message.CGetLuckCarRewardMsg10032) == _Type)
			{				
				return 10032;
			}

			if(typeof(message.CUpdateFortuneMsg10034) == _Type)
			{				
				return 10034;
			}

			if(typeof(message.CSendSelectFortuneMsg10036) == _Type)
			{				
				return 10036;
			}

			if(typeof(message.CRequestExplorationInfoMsg10038) == _Type)
			{				
				return 10038;
			}

			if(typeof(message.CStartExplorationInstanceMsg10040) == _Type)
			{				
				return 10040;
			}

			if(typeof(message.CMoppingUpMsg10045) == _Type)
			{				
				return 10045;
			}

			// The ids jump from 10045 to 20001 here and keep rising to the end of the chain. Each
			// value still fits in ushort, whose maximum is 65535.
			if(typeof(message.CGetTreasureAllInfoMsg20001) == _Type)
			{				
				return 20001;
			}

			if(typeof(message.CUsePuzzleDebrisMsg20003) == _Type)
			{				
				return 20003;
			}

			if(typeof(message.CGetLastRewardMsg20005) == _Type)
			{				
				return 20005;
			}

			if(typeof(message.CGetSmashEggAllInfoMsg20008) == _Type)
			{				
				return 20008;
			}

			if(typeof(message.CUseUpdateCardToEggMsg20012) == _Type)
			{				
				return 20012;
			}

			if(typeof(message.CSmashEggMsg20013) == _Type)
			{				
				return 20013;
			}

			if(typeof(message.CGetAllEggInfoMsg20017) == _Type)
			{				
				return 20017;
			}

			if(typeof(message.CReceiveEggPointReward20018) == _Type)
			{				
				return 20018;
			}

			if(typeof(message.CGetGodAmuletAllInfoMsg20019) == _Type)
			{				
				return 20019;
			}

			if(typeof(message.CGetRewardBoxMsg20021) == _Type)
			{				
				return 20021;
			}

			if(typeof(message.CGetSmashEggLogListMsg20023) == _Type)
			{				
				return 20023;
			}

			if(typeof(message.COpenPersonalDungeonMainMsg20025) == _Type)
			{				
				return 20025;
			}

			if(typeof(message.COpenPersonalDungeonModelMsg20027) == _Type)
			{				
				return 20027;
			}

			if(typeof(message.CGainPDFirestRewardMsg20030) == _Type)
			{				
				return 20030;
			}

			if(typeof(message.CResetPlayPDMsg20033) == _Type)
			{				
				return 20033;
			}

			if(typeof(message.CTranPersonalDungeonWolrdMsg20035) == _Type)
			{				
				return 20035;
			}

			if(typeof(message.CPreheatAppointmentMsg20036) == _Type)
			{				
				return 20036;
			}

			if(typeof(message.CGetPreviewInfoMsg20038) == _Type)
			{				
				return 20038;
			}

			if(typeof(message.CGetReturnInfoMsg20040) == _Type)
			{				
				return 20040;
			}

			if(typeof(message.CReceiveReturnRewardMsg20043) == _Type)
			{				
				return 20043;
			}

			if(typeof(message.CReceiveRTaskRewardMsg20045) == _Type)
			{				
				return 20045;
			}

			if(typeof(message.CUseOtherReturnCodeMsg20047) == _Type)
			{				
				return 20047;
			}

			if(typeof(message.CTombOrderInfoMsg20059) == _Type)
			{				
				return 20059;
			}

			if(typeof(message.CBuyTombOrderShopItemMsg20061) == _Type)
			{				
				return 20061;
			}

			if(typeof(message.CGetRewardMsg20063) == _Type)
			{				
				return 20063;
			}

			if(typeof(message.CActivityQuestionSubmitMsg20101) == _Type)
			{				
				return 20101;
			}

			if(typeof(message.CActivityQuestionReceiveRewardMsg20103) == _Type)
			{				
				return 20103;
			}

			if(typeof(message.CParkourInfoMsg20105) == _Type)
			{				
				return 20105;
			}

			if(typeof(message.CStartParkourInstanceMsg20107) == _Type)
			{				
				return 20107;
			}

			if(typeof(message.CRebuildSpiritStoneEquipMsg20115) == _Type)
			{				
				return 20115;
			}

			if(typeof(message.CComposeSpiritStoneEquipMsg20117) == _Type)
			{				
				return 20117;
			}

			if(typeof(message.CPutOnOffSpiritStoneEquipMsg20122) == _Type)
			{				
				return 20122;
			}

			if(typeof(message.CLoveWallDataMsg20124) == _Type)
			{				
				return 20124;
			}

			if(typeof(message.CLoveWallJoinMsg20126) == _Type)
			{				
				return 20126;
			}

			if(typeof(message.CLoveWallLikeMsg20128) == _Type)
			{				
				return 20128;
			}

			// This is the last branch and returns the largest id, 20130. Looking up this type, or
			// any type that is not listed, runs through every comparison in the method. A new id
			// above 65535 would not compile, because the constant cannot be converted to ushort.
			if(typeof(message.CLoveWallAssignRoleList20130) == _Type)
			{				
				return 20130;
			}

			
			// Reached only when no branch matched, which covers null, types that are not listed
			// and subclasses of listed types. Since every branch returns a nonzero number, callers
			// can test for 0 to detect an unknown type.
			return 0;
		}
	}
}
