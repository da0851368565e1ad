// The player's part: the views the panels load, in the plainest form the engine stand-in reads (ViewRules names them;
// Views lists what no rule finds).
// A view prefab is its view script on the root and, for each widget the script keeps, a blank child object
// with that widget (missing art), named as the script's field; each method the script offers to the prefab's
// events ([BomberUiMethodEditor], no parameters) gets a child named as the method whose click calls it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class ViewPrefabs
    {
        /// <summary>Prefab file name (as the logic names it) to the view script on its root, where no rule names it.</summary>
        public static readonly Dictionary<string, string> Views = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ui_loadingwindow", "UiLodingDesigner" },
            { "ui_commonNoticeWindow", "UiCommonNoticeDesigner" },
            { "ui_commonNoticeEffectWindow", "NGUIDesignerBase" },
            // The combo window's own view is not in the source: the plain designer base.
            { "ui_multiHitWindow", "NGUIDesignerBase" },
            { "commonNoticeWindow_SMAear_systyeNoticeMode", "UiCommonNoticeSMAreaPanel" },
            { "commonNoticeWindow_AArea_normalModel", "UiCommonNoticeAAreaPanel" },
            { "commonNoticeWindow_BArea_itemtips", "UiCommonNoticeFAreaPanel" },
            { "ui_DisconnectionReconnectionWindow", "UiDisConnectReConnectDesigner" },
            // UiMainFrameLogic opens its window through a field that holds the path.
            { "ui_CommonBigBGWindow", "UiMainFrameDesigner" },
            { "ui_Welfare_WelfareMainWindow", "UiWelfareMianWindowDesigner" },
            { "EmailWindow_itemModel", "UiMailAttachmentPanel" },
            // UiUnionMainLogic's window: the view that takes it as its logic (UiUnionMainDesigner is empty).
            { "ui_Union_MainWindow", "UiUnionMainWindowDesigner" },
            // The multi-seat mount's window (UiMiniChatLogic opens it as a UiSimpleOpenLogic) and its seats' rows.
            { "ui_littleChat_CarWindow", "UiMountDriverControlDesigner" },
            { "littleChatWindow_PeopleListModel", "UiMountDriverControlItemPanel" },
            // The task talk windows' logics (UiNpcTalkBigLogic, UiNpcTalkSmallLogic) share the talk view.
            { "ui_TaskDialogue_BelowWindow", "UiNpcTalkDesigner" },
            // The dungeon list takes its item's path through a property (StrInstanceItem).
            { "CopySelectWindow_CopyModel", "UiInstanceGroupItemPanel" },
            // The dragon vein rank list takes its row's path through a property (strItemPanelPath).
            { "DragonVein_RankListWindow_RankListModel", "UiDragonVeinRankItemPanel" },
            // The dragon vein territory's members staying (UiUnionDragonVeinEnterPeopleLogic's window) take the view named apart.
            { "ui_Union_SettledMemberWindow", "UiUnionEnterPeopleManageDesigner" },
            // The dragon vein battle's rules (UiDragonVeinRuleWndLogic's window) take the view named apart.
            { "ui_Union_TerritoryRuleWindow", "UiDragonVeinRuleDesigner" },
            // The dragon vein battle's leader's window (UiDragonVeinProgressLogic's) takes the view named apart.
            { "ui_DragonVein_CourseWindow", "UiDragonVeinBattleProgressDesigner" },
            // The ladder ranking's rows, which its window loads by a path it keeps and takes as their base
            // UiLadderRankingModelParent.
            { "FriendsRankingWindow_FriendsRankingModel", "UiLadderFriendsRankingModelPanle" },
            { "FriendsRankingWindow_CampRankingModel", "UiLadderRankingCampModelPanel" },
            // The confession wall's @ window: the view that takes its logic UiConfessionWallAtFriendLogic.
            { "ui_ConfessionWall_CheckWindow", "UiConfessionAtFriendDesigner" },
            // The camp battle's rewards: the view named apart from its logic UiLadderCampArenaAwardLogic, and its goals' rows.
            { "ui_Rank_CampArenaAwardWindow", "UiLadderCampArenaAwardWindowDesigner" },
            { "awardlist_Model", "UiLadderAwardlistPanel" },
            // The chat window's view is named apart from its logic UiChatMainLogic.
            { "ui_BigChatWindow", "UiMainChatDesigner" },
            // The adventure picker: the view that lays out the cards of its logic's panel (UiCommonSelectWindowLogic's).
            { "ui_AdventureSelectWindow", "UiAdventureSelectWindowDesigner" },
            // The new trials' window: the view that takes UiNewTrialLogic as its logic (its panels take it too).
            { "ui_BrokenArrayWindowNew", "UiNewTrialListDesigner" },
            // The trials' left panels, which the main window's left list loads by its page type from a path of its own table and
            // takes as their base (UiMainWndLeftSubPanel).
            { "mainLeftListwindow_BrokenArrayGrottoes", "UiTrialGrottoesPanel" },
            { "mainLeftListwindow_BrokenArrayArmory", "UiTrialArmoryPanel" },
            { "mainLeftListwindow_BrokenArrayPool", "UiTrialPoolPanel" },
            { "mainLeftListwindow_BrokenArrayHiddenRat", "UiTrialHiddenRatPanel" },
            // The ladder's (and the union boss's) rank list on the same left list, and its rows; the camp points' window's rows.
            { "mainLeftListwindow_RankArena", "UiMainLeft_BossHurtRankPanel" },
            { "mainLeftListwindow_RankArena_scoreModel", "UiUnionHurtForBossItemPanel" },
            { "LeaderboardWindow_LeaderboardModel", "UiLeaderboardModelPanle" },
            // The union invasion's ranks on the same left list, and its rows.
            { "mainLeftListwindow_unionIntrusion", "UiUnionInvadeLeftRankListPanel" },
            { "mainLeftListwindow_unionIntrusionList_model", "UiUnionInvadeRankListItem" },
            // The demon tower's kill list on the same left list, and its rows.
            { "mainLeftListwindow_demonTower", "UiMainDemonTowerRankListPanel" },
            { "mainLeftListwindow_demonTower_listModle", "UiMainDemonTowerRankListItem" },
            // The union war's battle ranks on the same left list, and its rows.
            { "mainLeftListwindow_UnionFightList", "UiUnionWarRankListPanel" },
            { "mainLeftListwindow_UnionFightList_model", "UiUnionWarRankListItem" },
            // The cross-server union war's battle ranks on the same left list.
            { "mainLeftListwindow_UnionGuildBattleList", "UiMainWndLeftNewUnionWarPanel" },
            // The couple dungeon's kills on the same left list.
            { "mainLeftListwindow_MarryCopyWindow", "UiMarriageCopyLeftTipPanel" },
            // The welfare invite tab's task rows, and the code's window that UiWelfareGetInviteRewardLogic opens.
            { "WelfareWindow_InvitationCodeLlistModel", "UiInviteFriendsTaskItemPanel" },
            { "ui_Welfare_InvitationCodeItemWindow", "UiGetInviteRewardDesigner" },
            // The one-key exploring and digging window (UiTreasurOneKeyFindAcupointShovelLogic's), whose map rows cast to its logic too.
            { "ui_DianxueOneKeyWindow", "UiTreasureOneKeyFindAcupointShoveDesigner" },
            // The jigsaw's puzzle (the jigsaw table's prefab): the view of its pieces.
            { "Jigsaw1", "UiJigsawItem" },
            // The emblem window, which three logics name: only UiSkillArmChangeLogic opens it (the skill window's emblem slots).
            { "ui_DetailHeraldryWindow", "UiSkillArmChangeDesigner" },
            // UiRefiningLogic's window: the view that takes it as its logic (UiRefiningDesigner is empty), whose list's cell
            // is the refining equipment item.
            { "ui_Equipment_RefiningWindow", "UiEquipRefiningDesigner" },
            { "Equipment_RefiningWindow_equipmentModel", "UiEquipRefiningEquipItem" },
            // The mercenary equipment's list window: the view that takes UiBingYongEquipListlLogic as its logic.
            { "ui_BingYong_InlayWindow", "UiBingYongEquipListDesigner" },
            // The bag's bulk sale window: the view that takes UiBagQuickSellLogic as its logic.
            { "ui_Backpack_QuickSellWindow", "UiBagEquipQuickSellDesigner" },
            // UIPartJewelLogic's window: the view that takes it as its logic.
            { "ui_Jewel_SystemWindow_New", "UIJewelDesigner" },
            // The dragon team's create window is the view its logic UIDragonTeamCreateLogic registers a team with.
            { "ui_GoldTeam_CreatWindow", "UIDragonTeamRegisterDesigner" },
            // The daily charge window's logic UiCommercializeDailyCharge is cast to by its view and its list's panel.
            { "ui_DailyChargeWindow", "UiCommercializeDailyChargeDesigner" },
            // The expedition's reward window (UiNewExpeditionRewardWndLogic) and its rows are named apart from their views.
            { "ui_Ghost_RewardWindow", "UiNewExpeditionAwardWndDesigner" },
            { "GhostRewardWindow_Model", "UiNewExpeditionAwardListPanel" },
            // The expedition's rank window (UiNewExpeditionRankWndLogic), whose logic its rows cast to as well.
            { "ui_Ghost_RankWindow", "UiNewExpeditionRankWindowDesigner" },
            // The first recharge window's own view is not in the source: the plain designer base.
            { "ui_RechargeFirstWindow", "NGUIDesignerBase" },
            // The appraisal result's rows are loaded by a path that its logic keeps in a property.
            { "IdentifySpendSuccess_Appraisal", "UiAllEquipIdentifyPanel" },
            // The role attribute groups take their rows' paths through RoleAttrPanelInfo (StrAttrItem, StrSkillItem).
            { "Role_attribute_MODEL", "UiRoleAttrItem" },
            { "RoleAttribut_Skill_Model", "UiRoleAttrItem" },
            // The returning days' view is spelt apart from its logic UiRegressionMainLogic, and its day cell casts to it too.
            { "ui_BackWindow", "UIRegressionMainDesigner" },
            // The message box with items: UiCommonTooltipItemWindowLogic, which no code opens, loads the same prefab.
            { "ui_commonTooltipItemWindow", "UiMessageBoxWithItemDesigner" },
            // The role details window's attribute groups take theirs the same way (UiPersonalInfoLogic's m_strAttrItem, m_strSkillItem).
            { "PlayerInfo_propertyModel", "UiRoleAttrItem" },
            { "PlayerInfo_skillpropertyModel", "UiRoleAttrItem" },
            // The property details window's groups take theirs the same way (UiRolePropertyMoreLogic's const_strAttrItem, const_strSkillItem).
            { "AttributDetails_attributeModel", "UiRoleAttrItem" },
            { "AttributDetails_skillModel", "UiRoleAttrItem" },
            // A panel's backdrop (BomberUiLogicBase.GetBlurBackGround), whose view NGUIPanelBase takes apart from the load.
            { "ui_CommonBlackBGWindow", "UiBlurBackGroundPanel" },
            // The achievement page's sub-menu button, whose path the page hands to its menu button.
            { "AchievementWindow_Classify2Model", "UiAchievementTitlePanel" },
            // The stamp page's stamps, whose path (by the album's type) the page hands to its album panel.
            { "PhilatelyWindow_Stamp1Model", "UiStampParamPanel" },
            { "PhilatelyWindow_Stamp2Model", "UiStampParamPanel" },
            // The notice of a stamp got, which the notice window adds by its path and reads as UiStampFinshPanel.
            { "ui_Achievement_PhilatelyTipsWindow", "UiStampFinshPanel" },
            // The fashion window's view is named apart from its logic ModelAppearanceLogic.
            { "ui_Surface_MainWindow2_New", "ModeAppearanceDesigner" },
            // The become-stronger window's view is named apart from its logic UiBecomeStrongerLogic.
            { "ui_Strong_StrongMainWindow", "UiBecomeStrongDesigner" },
            // The footmark level-up window's view is spelled apart from its logic UiFootMarkUpgradeLogic.
            { "ui_Foot_StrengthenWindow", "UiFootMarkUpGradeDesigner" },
            // The solo war's reward window's view is named apart from its logic UiSoloWarRewardWndLogic.
            { "ui_1V1_RewardWindow", "UiSoloWarAwardDesigner" },
            // The talent window's trees, conditions and their lines take their paths through its logic's fields (m_strItemUiPath …).
            { "talentwindow_Model", "UiTalentItemPanel" },
            { "talentwindow_requestLabelModel", "UiTalentConditionDesPanel" },
            { "talentwindow_arrowMode", "UiTalentLinePanel" },
            // The equipment collection's devour bag takes its cells' path through its logic's field (strItemPanelPath).
            { "Collect_DevourBag_ItemModel", "UiEquipCollectionSystemBagSelectItemPanel" },
            // The pet formation window's view is named apart from its logic UiPetTacticalFormationLogic.
            { "ui_Pet_ArrayWindow", "UiPetFormationDesigner" },
            // The pet dispatch window's view is spelled apart from its logic UiPetDispatchMainLogic.
            { "ui_PetDispatchWindow", "UIPetDispatchMainDesigner" },
            // Its panels, added with AddPanelWithPathAndLoacalData and taken by GetComponent.
            { "PetDispatchWindow_TaskListModel", "UiPetDispatchMain_ListItemPanel" },
            { "PetDispatchWindow_IconModel", "UiCommonSmallItemPanel" },
            { "PetDispatchWindow_PetModel", "UiPetDispatch_ChoosedPetItemPanel" },
            // Six union logics load this path; the view named after its logic is the tech study's.
            { "ui_Union_ExplainWindow", "UiUnionTechStudyDesigner" },
            // The union activity tab's view is named apart from its logic UiUnionBigActiviteLogic; its code takes its detail
            // panels as their abstract base, each prefab carries its own kind.
            { "ui_Union_ActivityWindow", "UiUnionBigActivityDesigner" },
            { "ActivityWindow_WuZi", "UiUnionBigActivityNormalDetailPanel" },
            { "ActivityWindow_UnionBoss", "UiUnionBigActivityBossDetailPanel" },
            { "ActivityWindow_Shenmu", "UiUnionBigActivityDungeonDetailPanel" },
            // The union warehouse's view is spelled apart from its logic (UiUnionWareHouseDesiger).
            { "ui_AuctionWarehouseWindow", "UiUnionWareHouseDesiger" },
            // The escort's cart window: UiUnionStartEscortLogic's view (the territory's UiUnionChangeAddressLogic, which no code
            // opens, names the same path).
            { "UI_Union_EscortWindow", "UiUnionChangeEscortDesigner" },
            // The union teaching's teachers: its window and rows both take its logic UiUnionTeachMemberListLogic.
            { "ui_GuildTeach_MemberlistWindow", "UiUnionTeachMemberListWindowDesigner" },
            { "GuildTeach_MemberListModel", "UiunionTeachMemberItemPanel" },
            // The union instance's members' progress: its view is named apart from its logic UiUnionInstanceMemberProcessLogic.
            { "ui_unioncopy_SpeedWindow", "UiUnionInstanceMemberProgressDesigner" },
            // The union wars' views are spelled apart from their logics (…DisplayDetailsLogic).
            { "ui_UnionBattlefieldBattleWindow", "UiUnionWarDisplayDetailDesigner" },
            { "ui_UnionBattlefieldBattleWindow2", "UiNewUnionWarDisplayDetailDesigner" },
            // The cross-server war's battle frame (UiNewUnionWarMainFramLogic's window) is named apart from its logic.
            { "ui_UnionGuildBattleWindow", "UiNewUnionMainFramDesigner" },
            // The union war's battle records: the view that takes its logic UiUnionWarDisplayVsRecordLogic (its rows take it too).
            { "ui_UnionBattlefieldSurfaceWindow", "UiUnionWarVsRecordDesigner" },
            // The union war's rank window takes its rows' paths through a field (m_strPanelPath, one a tab).
            { "BattleFieldRank_listmodel", "UiUnionWarUnionRankItemPanel" },
            { "BattleFieldRank_Bestlistmodel", "UiUnionWarUnionRankItemPanel" },
            // The operate-activity window's pages are taken as their common base (UiOperaActivityPanelBase).
            { "CumulativeRechargeWindow", "UiOperateActivityCommonPanel" },
            { "DrawWindow", "UiDrawPanel" },
            // The draw's result window (UiDrawResultLogic's) carries the view named apart.
            { "ui_DrawTipsWindow", "UiDrawResultTipDesigner" },
            { "Operate_SevenDayWindow", "UiSevenDayMainPanel" },
            { "OperateSlogan", "UiOperateActivitySloganPanel" },
            { "Operate_XunlongTaskWindow", "UiOperateActivityChaseDragonTaskPanel" },
            { "Operate_rankbattleWindow", "UiOperateActivityRankBattlePanel" },
            { "Operate_GroupShopWindow", "UiOperateActivityGroupBuyPanel" },
            { "CumulativeRechargeWindow2", "UiOperateActivityCommonPanel" },
            { "DirectPurchasingWindow", "UiOperateActivityDirectPurchasingPanel" },
            { "CumulativeRechargeWindow3", "UiOperateActivityCommonPanel" },
            { "Operate_CycleActivityWindow", "UiPeriodicityMainPanel" },
            // The template functions' entry window's view is named apart from its logic UiTempSystemEnterLogic.
            { "ui_GrowingUpMainWindow", "UiTempFunctionMainDesigner" },
            // The template functions' windows and panels: their paths are the temp_system row's ui_path.
            { "ui_TemplateStrengthenWindow", "UiStrengthFuncTemplateDesigner" },
            { "TemplateWindow_StrengthenCompModel", "UiStrengthCompPanel" },
            { "TemplateWindow_PropertyModel", "UiFuncTemplatePropertyModelPanel" },
            { "TemplateWindow_SkillModel", "UiFuncTemplateSkillModelPanel" },
            { "ui_TemplateDevourWindow", "UiDevourFuncTemplateDesigner" },
            { "ui_TemplateDevourSelectWindow", "UiDevourSelectWndDesigner" },
            { "TemplateWindow_SelectItemModel", "UiTempSelectItemPanel" },
            { "ui_TemplateInlayWindow", "UiInlayFuncTemplateDesigner" },
            { "TemplateWindow_InlayHoleModel", "UiInlayHoleCompPanel" },
            { "ui_TemplateInlaySelectWindow", "UiInlayTempSelectItemDesigner" },
            // The union party's lists of members take their rows by the path their panel keeps (strPanelPath).
            { "testandfire_listModel", "UiVitalityInfoPanel" },
            { "activity_listModel", "UiVitalityInfoPanel" },
        };

        /// <summary>A kept array ("View.field") that the view's code indexes up to a count its prefab holds, and that count.</summary>
        static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
        {
            // The chat's attachment tabs, one for each kind (UiMainChatAttachmentChoosePanel.E_AttachementType: faces, equipment,
            // items, history).
            { "UiMainChatAttachmentChoosePanel.m_arrToggleList", 4 },
            // An attribute row shows two properties (UiRoleAttrItem.Init).
            { "UiRoleAttrItem.m_arrAttrContent", 2 },
            // The dragon vein map's territories other than the union's own land: one, dragonwar_territory's (UnionViews sets its id).
            { "UiUnionDragonVeinTerritoryMapDesigner.m_uiTerritoryItemObj", 1 },
            // The dragon vein battle's leader vote: a card a candidate (the server's three, its king and two guards).
            { "UiDragonVeinSelectLeaderDesigner.m_lDragonVeinSelectLeaderPanelList", 3 },
            // The dragon vein battle's result, a side's best: a slot for each of its honours (493's most kills, longest streak, most
            // assists, most points).
            { "UiDragonVeinMvpListPanel.m_ltDragonVeinOurMvpPanelList", 4 },
            { "UiDragonVeinMvpListPanel.m_ltDragonVeinEnemyMvpPanelList", 4 },
            // The periodic goals' period buttons: one, for the operator's one period.
            { "UiPeriodicityMainPanel.m_AllBtns", 1 },
            // The treasure map's pieces, a slot for each piece of the map (TreasureMapInfo.LtAllDebrisList): three.
            { "UiTreasureMapDesigner.m_arrDebris", 3 },
            // The forging frame lists each worn equipment (CellList) in a panel of its own: the ten positions of a set.
            { "UiEquipStrengthenDesigner.equipItemPanels", 10 },
            // The daily gift's pack slots, one for each of the welfare state's packs (UiDailyBuyPanel.SetDailyBuyUIInfo).
            { "UiDailyBuyPanel.UIInfo", 3 },
            // The welfare window's eight days, a panel a day (UiWelfareEightDayBoard.RefreshEightAwardInfos: eightbox's eight rows).
            { "UiWelfareEightDayBoard.m_aEightDayItemsPanel", 8 },
            // The advertisement's collection tasks, one a position of the server's list (UiAdvertisementTaskDesigner.ShowItem).
            { "UiAdvertisementTaskDesigner.m_ltItemPanel", 3 },
            // The festival's vote choices, one a festival of the server's list (UiActivityFestivalVoteDesigner.ShowUI).
            { "UiActivityFestivalVoteDesigner.uiActivityFestivalItemPanels", 3 },
            // The confession's themes, one a subject of the wall's row (UiConfessionDesigner's m_uiArrThemeType): one.
            { "UiConfessionDesigner.m_uiArrThemeType", 1 },
            // The pet battle tab's teammates, a panel a place of the team past its leader (CPetBattleInfo.arrPetBattleParam: four).
            { "UiPetSetUpBattleDesigner.m_uiPetTeammate", 4 },
            // The soul feather window's ring of slots, one a slot of the feather (CSoulFeatherInfo.ltParts: back_decoration_hy_sz's one).
            { "UiWingHunYuPartDesigner.m_ltPartItems", 1 },
            // Another role's card shows the pets of its battle team, a panel a place of the team (its leader and four more).
            { "UiPersonalInfoDesigner.m_arrPetModelPanel", 5 },
            // Another role's worn equipment, in the check information's equipment tab and on its card, a slot a place of
            // the ten that their EquipSort fills by the equipment's type (six parts worn once, rings and talismans twice).
            { "UiPersonalInfoDesigner.m_aryEquipedItems", 10 },
            { "UiCheckInfoEquipDesigner.m_ltOtherEquipItems", 10 },
            { "UiCheckInfoEquipDesigner.m_ltSelfEquipItems", 10 },
            // The pet formation's eyes, five places a formation (UiPetFormationDesigner.InitPetModel, pet_formation's blocks).
            { "UiPetFormationDesigner.m_uiPetFormationEyesList", 5 },
            // The chapter window's entrances are the chapter table's rows, which the player's part adds (PrefabLists).
            { "UiChapterProgressMainDesigner.entrancePanels", 0 },
            // The jigsaw's pieces (the puzzle's FragmentItem each): two.
            { "UiJigsawItem.m_aFragments", 2 },
            // The mount refit's places, a panel a row of mountbase_hole (two).
            { "UiMountRefitDashboardPanel.m_arrHoles", 2 },
            // The spirit stones' places, a panel a row of spirit_stone_hole (one).
            { "UiMountSpiritStoneDashboardPanel.m_arrHoles", 1 },
            // The jade puzzle's jades (the organ's five, BOrganEnterMsg90's normalJade) and its three rounds
            // (UiDecryptionLogic's game states).
            { "UiDecryptionDesigner.m_ltDecrytionObject", 5 },
            { "UiDecryptionDesigner.m_ltDecrytionResult", 3 },
            // The smash-eggs window's eggs, one a place of the server's six (UiSmashEggsDesigner.ShowEggs).
            { "UiSmashEggsDesigner.m_arrEggs", 6 },
            // The mount combine's two materials (UiMountCombineDesigner indexes 0 and 1).
            { "UiMountCombineDesigner.m_arrMountCombineMaterials", 2 },
            // The item chooser's tabs, one a list its logic is opened with (the mount refit's blueprints: one).
            { "UiChooseMaterialDesigner.m_arrToggleList", 1 },
            // The eight diagrams' board: a centre icon a place (CEightDiagramInfo's eight places).
            { "UiEightDiagramMainDesigner.ED_EightDiagramList", 8 },
            // The luck wheel's cells, which its spin walks round (UiOperateLuckWheelDesigner.CircleCount): sixteen.
            { "UiOperateLuckWheelDesigner.arrItem", 16 },
            // The select wheel's places, one a place of the server's wheel (their positions 1 to 8).
            { "UiSelfSelectWheelDesigner.awards", 8 },
            // The prize wheel's places, clockwise, which its spin turns to by place (UiPropWheelRollPanel.percentDegree: eight).
            { "UiPropWheelRollPanel.awards", 8 },
            // The strengthen template's part slots, one a module of its temp_system row's module_id_group (one).
            { "UiStrengthFuncTemplateDesigner.m_ltObjCompAttachement", 1 },
            { "UiInlayFuncTemplateDesigner.m_ltObjCompAttachement", 1 },
            // The change-career window's grades, three shown at a time (UiChangeCareerMainLogic.const_ShowIdNum), and a
            // grade's conditions with their icons: one (its labels are filled only when they are as many as the conditions).
            { "UiChangeCareerMainDesigner.m_ltCareerItems", 3 },
            { "UiChangeCareerMainDesigner.m_uiReqLabelOne", 1 },
            { "UiChangeCareerMainDesigner.m_reqIconList", 1 },
            // The hexagrams window's rune places, one a hexagrams_pos of a skill's hexagrams (two), and the four points of
            // its skill column's curve (UiCurveSkill.GetBezier).
            { "UiSkillHexagramsDesigner.m_arrHexas", 2 },
            // A rune's unlock requirements, one a levelup_req of its hexagramslv row (the role's level and a task: two).
            { "UiSkillHexagramsDesigner.m_arrLevelupReq", 2 },
            { "UiCurveSkill.BezierPoint", 4 },
            // The invasion's attacking unions, a label an invader that unionattack_config's limit_num allows (three), in its
            // window and in the boss fight's match.
            { "UiUnionInvadeOpenDesigner.m_ltUiAttackLabels", 3 },
            { "UiUnionInvadeMatchResultDesigner.m_ltUiAttackLabels", 3 },
            // The skill set panel's places, the skill bar's four (UiSetSkill.InitSetSkill takes 0 to 3, positions 10001-10004).
            { "UiSetSkill.m_aArrSkillIcon", 4 },
            // The skill window's emblem slots, one a skill_gad_slot of the career skill (its z_skillmodel skillArms: two).
            { "UiSkillUpgradeDesigner.m_ltArmSlots", 2 },
            // The emblem fuse window's star trays, one a skill_gad_astrolabe row (three).
            { "UiSkillArmFuseDesigner.m_ltStarTrays", 3 },
            // Its decompose part's qualities, a toggle a quality from white to orange (E_Quality 1 to 5).
            { "UiSkillArmFuseDesigner.m_ltQualityToggles", 5 },
            // The equipment collection's piece places, one a suit_equip piece of the chosen suit (equip_suitset: three).
            { "UiEquipCollectionFieldGuideDesigner.collectionItemPoint", 3 },
            // The race's reward boxes, one a personal_reward tier of its activity_run row (UiParkourInCombatDesigner.InitUi): two.
            { "UiParkourInCombatDesigner.m_uiArrBox", 2 },
            // The race's ranking, a row a place that its rewards reach (activity_run's rank_reward: ranks 1 to 3).
            { "UiParkourMainDesigner.m_arrParkourRankItemPanel", 3 },
            // An escort team's member icons in its list row, one a member of a team of five (the escort list's "n/5").
            { "UiUnionEscortTeamItemPanel.m_MemIcon", 5 },
            // The escort's carts, a slot a cart's icon position (union_escort_tabel's escort_icon_position: two).
            { "UiUnionChangeEscortDesigner.DartCarItemPanels", 2 },
            // The trades tab's level-up costs, one a cost_pertime entry of the trade's interest row (UISecondJobDesigner.UpdateMoney
            // takes its second-job experience at place 0, its silver at place 1): two.
            { "UpGradeInfo.m_UpGradeMoney", 2 },
            // The dragon team's members once it started: its leader and the two that responded (the window's "n/2").
            { "UIDragonTeamRegisterDesigner.m_ltCreateFinshPlayer", 3 },
            // The sworn brothers' page: a place a brother (those of a ceremony's page of five), an empty one inviting.
            { "UiSwornMianPanel.m_ltSmallPlayerModels", 5 },
            // The solo war ranking's first three (UiSoloWarRankDesigner.SetShow takes exactly three).
            { "UiSoloWarRankDesigner.m_ShowItemPanels", 3 },
            // The union party's bonfires, a time a bonfire of its party (CUnionPartyBuildInfo's three).
            { "UiUnionPartyMainWndDesigner.m_arrBonfiresTimePanels", 3 },
            // The tomb orders' levels to buy, one an entry of the season's levelRecharge (two).
            { "UiTombOrderPanel.payLevelItems", 2 },
            { "UiSuperTombOrderPanel.payLevelItems", 2 },
            // The fashion window's dye schemes, slots 1 to 3, and the two recommended ones (UiModelAppranceColorPanel.SetColorState).
            { "UiModelAppranceColorPanel.m_ltColorMatct", 3 },
            { "UiModelAppranceColorPanel.m_ltRecommendColorMatct", 2 },
            // A treasure's stars, a star a level of ten (UiBuriedTreasureDesigner.SetStar indexes up to the ninth).
            { "UiBuriedTreasureDesigner.m_arrStars", 9 },
            // The samsara window's pooled layer of mirrors (its list's one cell a layer, UiSamsaraMainDesigner.SetUpObj), and a
            // layer's places, one a mirror of a layer (SamsaraLevelData.nSamsaraGroupLayerMaxLevel: ten).
            { "UiSamsaraMainDesigner.m_arrSamsaraGroup", 1 },
            { "UiSamsaraGroupPanel.m_uiSamsaraLevelTra", 10 },
            // The ladder's season window: a tab and its panel (ElementViews), the grade rewards.
            { "UiLadderSeasonInfoWindowDesigner.m_uiLadderSeasonTab", 1 },
            { "UiLadderSeasonInfoWindowDesigner.m_uiLadderSeasonAwardPanel", 1 },
            // The union war's season rewards: its two tabs and their panels (ElementViews), the season's and the week's.
            { "UiUnionWarSeasonRewardDesigner.m_uiUnionWarSeasonTab", 2 },
            { "UiUnionWarSeasonRewardDesigner.m_uiUnionWarSeasonAwardPanel", 2 },
            // The saint beasts' panels, one a beast of the server's list (saintbeast's one row): a count that differs skips
            // their refresh (UiSaintbeastMainDesigner.SetSaintbeastItem).
            { "UiSaintbeastMainDesigner.m_uiSaintbeastItemList", 1 },
        };

        /// <summary>A view's public field ("View.field") that its code sets as the window runs (a choice made), which the prefab leaves empty.</summary>
        static readonly HashSet<string> Unset = new HashSet<string>
        {
            "UiInlayTempSelectItemDesigner.CurrentSelectItemPanel",
        };

        /// <summary>View script to the methods its prefab's buttons call that no [BomberUiMethodEditor] marks.</summary>
        public static readonly Dictionary<string, string[]> Clicks = new Dictionary<string, string[]>
        {
            { "UiMailPanel", new[] { "RemoveMail" } },
            // A forging frame's equipment panel is a widget of the frame; its click picks the equipment.
            { "UiEquipStrengthenItemPanel", new[] { "OnClickItem" } },
        };

        /// <summary>A view's kept object that the code copies as a template of a widget ("Type.field"), and that widget.</summary>
        public static readonly Dictionary<string, Type> Templates = new Dictionary<string, Type>
        {
            { "ChatItem.Label", typeof(UILabel) },
            { "UiSmashEggsDesigner.m_uiLogLabel", typeof(UILabel) },
        };

        /// <summary>A kept list of a panel base class ("View.field") whose prefab holds panels of a class made from it: that class
        /// (one a place, where they differ).</summary>
        static readonly Dictionary<string, string> ElementViews = new Dictionary<string, string>
        {
            // The ladder's season window: its one tab's panel is the grade rewards' (the window's code sets up each as its base).
            { "UiLadderSeasonInfoWindowDesigner.m_uiLadderSeasonAwardPanel", "RENLABEX.Ui.UiLadderSeasonPartAwardPanel" },
            // The union war's season rewards: the season tab's panel (unionwarseason's rank_reward), the week tab's (week_reward).
            { "UiUnionWarSeasonRewardDesigner.m_uiUnionWarSeasonAwardPanel", "RENLABEX.Ui.UiUnionWarSeasonRewardSeasonPartPanel,RENLABEX.Ui.UiUnionWarSeasonRewardWeekPartPanel" },
        };

        /// <summary>A kept widget ("View.field"; "View.*" every other of the view's own) inside another kept object (the field named):
        /// its view's code reaches it as that object's child, or shows and hides it with that object.</summary>
        static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
        {
            // UiMapPanel takes the map under its host as the host's first child.
            { "UiMapPanel.m_uiTextureMap", "m_objHost" },
            // The reconnect window shows its countdown or its confirm, each text inside its part.
            { "UiDisConnectReConnectDesigner.m_aReConnectTxt", "m_aReConnectCDObj" },
            { "UiDisConnectReConnectDesigner.m_aReConnectConfirmTxt", "m_aReConnectConfirmObj" },
            // A day of the welfare window's eight days: its claim and the claim's effect are inside the claimable part, its
            // taken and tomorrow marks inside the part that can't be claimed (the fields' tooltips: each part's parent).
            { "UiWelfareEightDayItemPanel.m_aObjCanReceive", "m_aCanReceiveObj" },
            { "UiWelfareEightDayItemPanel.m_aClickSignEffect", "m_aCanReceiveObj" },
            { "UiWelfareEightDayItemPanel.m_aCannotReceiveBG", "m_aCanNotReceiveObj" },
            { "UiWelfareEightDayItemPanel.m_aObjReceiveFinish", "m_aCanNotReceiveObj" },
            { "UiWelfareEightDayItemPanel.m_aObjTomorrowReceive", "m_aCanNotReceiveObj" },
            // The fashion buy's button, its cost and its coin's icon are inside the buy state's root, which a bought good
            // hides; the days counted are on the receive button, which only a bought good shows.
            { "UiFashionBuyDesigner.obj_BuyBtn", "obj_BuyRoot" },
            { "UiFashionBuyDesigner.Label_BuyCostNum", "obj_BuyRoot" },
            { "UiFashionBuyDesigner.Sprite_BuyCostIcon", "obj_BuyRoot" },
            { "UiFashionBuyDesigner.Label_TimeCounting", "m_ObjItemReceiveBtn" },
            // A medal's details (the inset window's worn one and chosen one) are inside their root, which an empty hole hides.
            { "CMedalDetailUI.mMedalName", "mHaveRoot" },
            { "CMedalDetailUI.mPropertyTable", "mHaveRoot" },
            { "CMedalDetailUI.mScrollView", "mHaveRoot" },
            // A treasure's unlock conditions, activation, devouring and recast are each inside their state's root, which the
            // window shows for the treasure's state alone.
            { "UiBuriedTreasureDesigner.m_aDeblockingConditionsTable", "m_aDeblockingRoot" },
            { "UiBuriedTreasureDesigner.m_aActivateTable", "m_aActivRoot" },
            { "UiBuriedTreasureDesigner.m_aActivatedBtn", "m_aActivRoot" },
            { "UiBuriedTreasureDesigner.m_aActivatedRedPoint", "m_aActivRoot" },
            { "UiBuriedTreasureDesigner.m_aDevourBtn", "m_aDevourRoot" },
            { "UiBuriedTreasureDesigner.m_aDevourRedPoint", "m_aDevourRoot" },
            { "UiBuriedTreasureDesigner.m_aDevourProgressLabel", "m_aDevourRoot" },
            { "UiBuriedTreasureDesigner.m_aDevourProgressBar", "m_aDevourRoot" },
            { "UiBuriedTreasureDesigner.m_aRecastConsumItemTable", "m_aRecastConsumRoot" },
            { "UiBuriedTreasureDesigner.m_aRecastBtn", "m_aRecastConsumRoot" },
            { "UiBuriedTreasureDesigner.m_aRecastRedPoint", "m_aRecastConsumRoot" },
            // The smash-eggs window's better eggs' smash of all and its cost are inside the better mode's root, which the normal
            // mode hides.
            { "UiSmashEggsDesigner.m_uiBtnSmashAllEgg", "m_uiAdvanceSmashRoot" },
            { "UiSmashEggsDesigner.m_uiAdvanceSmashAllEggConsume", "m_uiAdvanceSmashRoot" },
            // The instrument skill's stage not reached is told inside its note, which the window shows in place of the button.
            { "UiFaQiSkillUpgradePanel.m_LabUnUpdate", "m_objUnUpdate" },
            // A wing's refining page shows its costs, the lock's cost and the refine button inside its cost root, and the level
            // that opens refining inside the root that an open page hides; a property row its name and value inside its
            // open root, the level that opens it inside its locked root, and its lock button inside its lockable root.
            { "UiWingFunctionLianhuaPanel.m_tableCost", "m_objCostRoot" },
            { "UiWingFunctionLianhuaPanel.m_spriteLockCost", "m_objCostRoot" },
            { "UiWingFunctionLianhuaPanel.m_labelLockCost", "m_objCostRoot" },
            { "UiWingFunctionLianhuaPanel.m_objLianhua", "m_objCostRoot" },
            { "UiWingFunctionLianhuaPanel.m_labelUnlock", "m_objUnActiveRoot" },
            { "UiWingLianhuaPropPanel.m_uiLabelName", "m_objUnLockRoot" },
            { "UiWingLianhuaPropPanel.m_uiLabelValue", "m_objUnLockRoot" },
            { "UiWingLianhuaPropPanel.m_labelUnlock", "m_objLockRoot" },
            { "UiWingLianhuaPropPanel.m_objLockBtn", "m_objXilianLockRoot" },
            // A wing cell's level and worn mark are inside its open state's root, which a wing not opened hides.
            { "UiWingPanel.m_labelLevel", "m_rootOpenState" },
            { "UiWingPanel.m_objUse", "m_rootOpenState" },
            // A pet's soul hole shows its soul's name and description inside its properties' root, which an emptied hole hides.
            { "UiPetWarSoulXiangQianListModePanel.m_uiSoulName", "m_uiShuXingRoot" },
            { "UiPetWarSoulXiangQianListModePanel.m_uiSoulDesc", "m_uiShuXingRoot" },
            // A pet's jewel skill, its button and its level are inside their part, which a pet without one hides.
            { "UiPetDetailsInfoPanel.m_objJewelSkill", "m_objJewel" },
            { "UiPetDetailsInfoPanel.m_sprJewelSkillIcon", "m_objJewel" },
            { "UiPetDetailsInfoPanel.m_LabJewelSkillLevel", "m_objJewel" },
            { "UiPetDetailsInfoPanel.m_sprJewelSkillQualityIcon", "m_objJewel" },
            // The dye tab's words for a fashion that takes no dye are inside their part, which a dyeable fashion hides.
            { "UiModelAppranceColorPanel.noColors_notice", "noColors_parent" },
            // An honor article's locked text is inside its locked state's switch, which an open article hides.
            { "UiHonorNeedArticlePanel.m_uiUnOpenText", "m_UnOpenSwitch" },
            // The dragon team's create window shows the started team's name, button and members inside its join part, which
            // a team in preparation hides.
            { "UIDragonTeamRegisterDesigner.m_JoinNameLabel", "m_JoinDragonTeamObj" },
            { "UIDragonTeamRegisterDesigner.m_JoinDragonTeamBtn", "m_JoinDragonTeamObj" },
            { "UIDragonTeamRegisterDesigner.m_ltCreateFinshPlayer0", "m_JoinDragonTeamObj" },
            { "UIDragonTeamRegisterDesigner.m_ltCreateFinshPlayer1", "m_JoinDragonTeamObj" },
            { "UIDragonTeamRegisterDesigner.m_ltCreateFinshPlayer2", "m_JoinDragonTeamObj" },
            // A platform row's count is inside the switch of its team's state (in preparation or started), which the row shows
            // for its team; the started team's window shows its experience inside the switch that its top level hides.
            { "UIDragonPlatformItemPanel.m_MemberPrepareNumLabel", "m_uiPrepareSwitch" },
            { "UIDragonPlatformItemPanel.m_MemberNumLabel", "m_uiUnPrepareSwitch" },
            { "UiMyDragonTeamDetailsPanel.m_uiTeamExp", "m_uiExpSwitch" },
            { "UiMyDragonTeamDetailsPanel.m_uibarTeamExp", "m_uiExpSwitch" },
            // The sworn ceremony's steps each show their widgets inside their switch, which the other steps hide; the sworn
            // list's empty text is inside the switch that a list with rows hides.
            { "SwornFirstStep.*", "uiSwitch" },
            { "SwornSecondStep.*", "uiSwitch" },
            { "SwornThirdlyStep.*", "uiSwitch" },
            { "UiSwornApplyDesigner.m_uiNoHasApplyLabel", "m_uiNoHasApplySwitch" },
            // The marriage window's single and couple layouts each show their widgets inside their root, which the window
            // shows for the role's state alone.
            { "SingleUI.*", "RootObj" },
            { "LoveUI.*", "RootObj" },
            // A brother's place shows its name, level and title or rank inside the switch of a place taken, and the invite
            // inside that of an empty place; the title's cost is inside the switch that a free change hides.
            { "UiSwornCreatePlayerModelPanel.m_uiPlayerName", "m_uiPlayerInfoSwitch" },
            { "UiSwornCreatePlayerModelPanel.m_uiPlayerLevel", "m_uiPlayerInfoSwitch" },
            { "UiSwornCreatePlayerModelPanel.m_uiPlayerState", "m_uiPlayerInfoSwitch" },
            { "UiSwornCreatePlayerModelPanel.m_uiPlayerStatus", "m_uiPlayerStatusSwitch" },
            { "UiSwornCreatePlayerModelPanel.m_uiBtnInvite", "m_uiInviteBtnSwitch" },
            { "UiSwornSmallPlayerModelPanel.m_uiPlayerName", "m_uiPlayerInfoSwitch" },
            { "UiSwornSmallPlayerModelPanel.m_uiPlayerStatus", "m_uiPlayerInfoSwitch" },
            { "UiSwornSmallPlayerModelPanel.m_uiInviteBtn", "m_uiNotHasPlayerSwitch" },
            { "UiSetSwornTitleNameDesigner.m_uiUseMoneyIcon", "m_uiUseItemSetTitleSwitch" },
            { "UiSetSwornTitleNameDesigner.m_uiUseMoneyNum", "m_uiUseItemSetTitleSwitch" },
            // The questionnaire's question, its options, rewards won and next button are inside the question stage's root,
            // which the code hides for the join stage after the last answer.
            { "UiQuestionnaireDesigner.mTitle", "mTrsQues" },
            { "UiQuestionnaireDesigner.mContent", "mTrsQues" },
            { "UiQuestionnaireDesigner.mType", "mTrsQues" },
            { "UiQuestionnaireDesigner.mQuesList", "mTrsQues" },
            { "UiQuestionnaireDesigner.mReward1Sp", "mTrsQues" },
            { "UiQuestionnaireDesigner.mReward2Sp", "mTrsQues" },
            { "UiQuestionnaireDesigner.mReward1", "mTrsQues" },
            { "UiQuestionnaireDesigner.mReward2", "mTrsQues" },
            { "UiQuestionnaireDesigner.mNextQues", "mTrsQues" },
            // The growth card's buy window shows its days before the purchase inside its buy state, and the days left inside
            // its sold-out state, each of which the card's purchase hides or shows.
            { "UIWelfareGrowthMonthCard_BuyPopupDesigner.m_tipsLabel", "m_buyStateGo" },
            { "UIWelfareGrowthMonthCard_BuyPopupDesigner.m_remainLabel", "m_selloutStateGo" },
            // A group buy's row shows its discounted price inside its part that no discount hides, and its row and buy window
            // their discount inside the sale mark.
            { "UiOperateActivityGroupBuyListItemPanel.NowCurrencyIcon", "NowPriceRoot" },
            { "UiOperateActivityGroupBuyListItemPanel.NowPriceLable", "NowPriceRoot" },
            { "UiOperateActivityGroupBuyListItemPanel.ItemOnSaleNumLable", "ItemOnSaleMarkRoot" },
            { "UiOperateActivityGroupBuyBuyDesigner.ItemOnSaleNumLable", "ItemOnSaleMarkRoot" },
            // The HUD's operating questionnaire button is inside its entrance, which the code hides with no questionnaire.
            { "UiMainWndLeftDesigner.m_uiBtnOperateQuestionnaire", "m_uiOperateQuestionnaireRoot" },
            // An operate page's row shows its prices inside its buy root, which a row that is not bought hides, and its old price
            // inside that price's root.
            { "UiOperaActivityCommonItemPanel.OrgionPriceRoot", "BuyRoot" },
            { "UiOperaActivityCommonItemPanel.OrgionPriceLabel", "OrgionPriceRoot" },
            { "UiOperaActivityCommonItemPanel.OrgionPriceIcon", "OrgionPriceRoot" },
            { "UiOperaActivityCommonItemPanel.CurPriceLabel", "BuyRoot" },
            { "UiOperaActivityCommonItemPanel.CurPriceIcon", "BuyRoot" },
            // The task talk's buttons are inside their root, which the talk hides while its story goes on.
            { "UiNpcTalkDesigner.m_uiTbaleBtnDialog", "m_objBtnDialogRoot" },
            // The dragon vein's war history and battle rewards show their empty text inside the object that a list with rows hides.
            { "UiUnionDragonVeinDeclareWarListDesigner.m_uiEmptyListCharacter", "m_uiEmptyListDisplay" },
            { "UiUnionDragonVeinBattleReportDesigner.m_uiNoneLabel", "m_objNone" },
            // The panorama map's list of lines is inside its root, which the line switch shows and hides.
            { "UiPanoramaMapDesigner.m_uiTableLine", "m_objLineList" },
            // The add-friend window's no-data text is inside its notice, which a list with rows hides.
            { "UiFriendListDesigner.nothingShow_label", "nothingShow" },
            // The party's fire list's no-data text is inside its notice, which the code hides once a fire is lit.
            { "UiUnionPartyBonfireDesigner.theNotice_label", "theNoticeObj" },
            // The party window's question count (its title and time) is inside its root, which the code shows while a question
            // runs or the next comes.
            { "UiUnionPartyMainWndDesigner.m_uiLabelQuesetionTimeType", "m_objQuesetionTime" },
            { "UiUnionPartyMainWndDesigner.m_uiLabelQuesetionTime", "m_objQuesetionTime" },
            // The union orders' window: the count to the next order (its text, time and their table) inside its root, which the
            // code shows while the count runs; an offered order's free refreshes left and a refresh's price inside their roots,
            // which it shows by whether a refresh is free; a taken order's expedition count (its bar and time) inside its root,
            // which the expedition's end hides.
            { "UiUnionAdventureDesigner.m_uiLabelDownCount", "m_traDownCountRoot" },
            { "UiUnionAdventureDesigner.m_uiLabelCoolCount", "m_traDownCountRoot" },
            { "UiUnionAdventureDesigner.m_uiTableDownCount", "m_traDownCountRoot" },
            { "UiUnionOrderDesigner.m_uiLabelLastTime", "m_traRefreshTimeRoot" },
            { "UiUnionOrderDesigner.m_uiLabelRefreshMoney", "m_traRefreshMoneyRoot" },
            // An offered order's sheet (its texts, cargo, reward, refresh and accept) is inside the contract's root, which a
            // taken order's detail hides.
            { "UiUnionOrderDesigner.m_uiLabelPartAName", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiLabelPartBName", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiLabelContent", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiTableNeedMateial", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiTabelReward", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_traRefreshTimeRoot", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_traRefreshMoneyRoot", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiBtnRefreshOrder", "m_traUnionOrderContract" },
            { "UiUnionOrderDesigner.m_uiBtnAcceptOrder", "m_traUnionOrderContract" },
            { "UiUnionOrderDetailPanel.m_uiProgressTreasureDownCount", "m_traTreasureDownCount" },
            { "UiUnionOrderDetailPanel.m_uiLabelTreasureDownCount", "m_traTreasureDownCount" },
            // The trades tab's level-up (the book uses left, the experience a time, the books and the costs) is inside the level-up
            // state's root, which the upgrade state hides (its grade upgrade goes in the upgrade state's root: SkillViews).
            { "UpGradeInfo.m_TodayTime", "m_UpLevelObj" },
            { "UpGradeInfo.m_IncreasedExp", "m_UpLevelObj" },
            { "UpGradeInfo.m_ExpBookTable", "m_UpLevelObj" },
            { "UpGradeInfo.m_UpGradeMoney0", "m_UpLevelObj" },
            { "UpGradeInfo.m_UpGradeMoney1", "m_UpLevelObj" },
            // The treasures' check panel shows its treasure's general information (name, power, properties, unlock) inside its
            // root, which it hides when it leaves the check; the inlay its current element inside the element's root; the chart
            // all of itself inside the chart's root, which it shows once in the chart and hides when it leaves.
            { "UiNationalTreasureCheckPanel.m_objGSRoot", "m_objInfo" },
            { "UiNationalTreasureCheckPanel.m_iGsPanel", "m_objInfo" },
            { "UiNationalTreasureCheckPanel.m_objProps", "m_objInfo" },
            { "UiNationalTreasureCheckPanel.m_lblTreasureName", "m_objInfo" },
            { "UiNationalTreasureCheckPanel.m_objUnLock", "m_objInfo" },
            { "UiNationalTreasureCheckPanel.m_iRPUnlockPanel", "m_objInfo" },
            { "UiNationalTreasureInlayPanel.m_sprCurrFiveElement", "m_objFiveElementRoot" },
            { "UiNationalTreasureChartPanel.*", "m_objChartRoot" },
            // The profession's detail page (its row, text, learn and back buttons) is inside the page's root, which the list
            // hides.
            { "UiProfessionListDesigner.infoPanel", "detailPage" },
            { "UiProfessionListDesigner.detailLearnCount", "detailPage" },
            { "UiProfessionListDesigner.detailSkillIcon", "detailPage" },
            { "UiProfessionListDesigner.detailExplain1", "detailPage" },
            { "UiProfessionListDesigner.detailExplain2", "detailPage" },
            { "UiProfessionListDesigner.detailExplain3", "detailPage" },
            { "UiProfessionListDesigner.studyBtnLabel", "detailPage" },
            { "UiProfessionListDesigner.studyBtn", "detailPage" },
            { "UiProfessionListDesigner.backBtn", "detailPage" },
            // Its list page (the places left, their hint and the list of professions) is inside the list's root, which a row's
            // page hides.
            { "UiProfessionListDesigner.nextLearnLabel", "listPage" },
            { "UiProfessionListDesigner.lastLearnCount", "listPage" },
            { "UiProfessionListDesigner.scrollView", "listPage" },
            { "UiProfessionListDesigner.professionsTable", "listPage" },
        };

        /// <summary>A kept root ("View.field") that is the object holding the view's own widgets, which its code shows and hides
        /// with it: each of the market's modules (its buy tab's lists, its tabs), each of the operate window's pages (its tab's
        /// switch hides the page).</summary>
        static readonly string[] Roots = { "BlackMarketMoudleBase.m_trsMoudleRoot", "UiOperaActivityPanelBase.m_trsRoot" };

        /// <summary>View script to the label its code finds under the prefab's root by path.</summary>
        static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
        {
            { "UiUnionCreateDesigner", "Anchor/Offset/windowBG/notice" },
        };

        /// <summary>
        /// A view's button ("View.field") whose prefab event calls a method of the window's view with fields of this view
        /// as its parameters: the window's view, the method, the fields.
        /// </summary>
        static readonly Dictionary<string, string[]> ParamClicks = new Dictionary<string, string[]>
        {
            { "UiInviteTeamItemPanel.m_inviteBtn", new[] { "RENLABEX.Ui.UiInviteTeamDesigner", "Invite", "m_nSpriteId" } },
        };

        /// <summary>The views' bases, whose own arrays (the enter effects, child panels and lights) a prefab leaves empty.</summary>
        static readonly string[] Bases = { "NGUIPanelBase", "BomberUIDesignerBase" };

        /// <summary>Windows with no close button of their own, whose prefab closes them on a touch of their backdrop
        /// (m_eBackgroundType Color: NGUIPanelBase.SetBackgroundType): the star tray's light-up, the ranks, a role's card, the
        /// title window's property tips, the union list of a role in no union (its OnClickCloseBtn has no caller), the invasion boss's lobby,
        /// the started dragon team's window, the emblem fuse window, the cross-server war's result (whose touch opens its settlement).</summary>
        static readonly string[] Backdrops = { "UiSkillArmStarPayLightUpDesigner", "UiCommonRankListDesigner", "UiPersonalInfoDesigner", "UiTitleTipDesigner", "UiUnionListDesigner",
            "UiUnionInvadeBossDesigner", "UiMyDragonTeamDetailsDesigner", "UiSkillArmFuseDesigner", "UiNewUnionWarResultDesigner" };

        const int MaxDepth = 3;
        const float CellSize = 100f;

        public static void Register()
        {
            PrefabContent.fill = Fill;
        }

        static void Fill(GameObject prefab, string path)
        {
            string view;
            string name = System.IO.Path.GetFileNameWithoutExtension(path);
            if (name == "ShadowCamera")
            {
                // The shadow camera prefab holds the camera ShadowManager takes.
                prefab.AddComponent<Camera>();
                return;
            }
            if (name == "3dTo2dCullCamera")
            {
                // The camera that draws a window's 3D model (Melratra3dTo2dModelCullCamera), which holds the model under its first child.
                prefab.AddComponent<Camera>();
                PrefabContent.NewChild(prefab, "Node");
                return;
            }
            // The devour function's skill title: the skills' table under it (UiDevourFuncTemplateDesigner finds its "Table").
            if (string.Equals(name, "TemplateWindow_SkillTitleModel", StringComparison.OrdinalIgnoreCase))
            {
                PrefabContent.NewChild(prefab, "Table").AddComponent<UITable>();
                return;
            }
            // The talent window's condition rows: a bare label (UiTalentConditionDesPanel takes the UILabel on its root).
            if (string.Equals(name, "talentwindow_LabelModel", StringComparison.OrdinalIgnoreCase))
            {
                prefab.AddComponent<UILabel>();
                return;
            }
            Type type = Views.TryGetValue(name, out view) ? FindView(view) : ViewRules.Find(path);
            if (type != null)
            {
                Component script = prefab.AddComponent(type);
                if (typeof(RENLABEX.Ui.NGUIDesignerBase).IsAssignableFrom(type) && prefab.GetComponent<UIPanel>() == null)
                {
                    // A window's root is its NGUI panel (NGUIDesignerBase takes its depth from it).
                    prefab.AddComponent<UIPanel>();
                }
                AddWidgets(prefab, script, 0, PrefabContent.NewChild);
                if (Array.IndexOf(Backdrops, type.Name) >= 0)
                {
                    ((RENLABEX.Ui.BomberUIDesignerBase)script).m_eBackgroundType = RENLABEX.Ui.BomberUiLogicBase.E_BackGroundType.Color;
                }
                AddClickEvents(prefab, script);
                foreach (KeyValuePair<string, string[]> click in ParamClicks)
                {
                    if (click.Key.StartsWith(type.Name + "."))
                    {
                        AddParamClick(PrefabLists.Field<GameObject>(script, click.Key.Substring(type.Name.Length + 1)), script, click.Value);
                    }
                }
                string label;
                if (Labels.TryGetValue(type.Name, out label))
                {
                    GameObject node = prefab;
                    foreach (string part in label.Split('/'))
                    {
                        node = PrefabContent.NewChild(node, part);
                    }
                    node.AddComponent<UILabel>();
                }
                if (type.Name == "UiCreateRoleDesigner")
                {
                    AddJobButtons(prefab, script);
                }
                if (type.Name == "UiSettingDesigner")
                {
                    AddSettingTabs(prefab, script);
                }
                if (type.Name == "UiRoleInfoDesigner")
                {
                    EquipSlots.Add(prefab, (RENLABEX.Ui.UiRoleInfoDesigner)script);
                }
                if (type.Name == "UiMainChatDesigner")
                {
                    ChatChannels.Add(prefab, (RENLABEX.Ui.UiMainChatDesigner)script);
                }
                PrefabLists.Fill(prefab, script);
                SkillViews.Add(prefab, script);
                EquipmentViews.Add(prefab, script);
                PvpViews.Add(prefab, script);
                UnionViews.Add(prefab, script);
                DragonTeamViews.Add(prefab, script);
            }
        }

        /// <summary>The button's event: the method of the view named, with the host's fields as its parameters.</summary>
        public static void AddParamClick(GameObject button, Component host, string[] call)
        {
            Type clickEvent = Scripts.Find("BomberUiClickEvent");
            Type paramInfo = clickEvent.BaseType.GetNestedType("BomberUiParamInfo");
            Component click = button.AddComponent(clickEvent);
            clickEvent.GetField("strTypeName").SetValue(click, call[0]);
            clickEvent.GetField("strFuncName").SetValue(click, call[1]);
            clickEvent.GetField("prePanelHost").SetValue(click, host);
            Array param = Array.CreateInstance(paramInfo, call.Length - 2);
            for (int i = 2; i < call.Length; i++)
            {
                object info = Activator.CreateInstance(paramInfo);
                paramInfo.GetField("strTypeName").SetValue(info, host.GetType().FullName);
                paramInfo.GetField("strFieldName").SetValue(info, call[i]);
                param.SetValue(info, i - 2);
            }
            clickEvent.GetField("arrParam").SetValue(click, param);
        }

        static Type FindView(string name)
        {
            foreach (Type type in Scripts.Game.GetTypes())
            {
                if (type.Name == name)
                {
                    return type;
                }
            }
            Debug.LogError("no view script " + name);
            return null;
        }

        /// <summary>A BomberUiClickEvent child for each parameterless method marked for the prefab's events, or listed in Clicks.</summary>
        static void AddClickEvents(GameObject prefab, Component script)
        {
            Type clickEvent = Scripts.Find("BomberUiClickEvent");
            string[] listed;
            Clicks.TryGetValue(script.GetType().Name, out listed);
            for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = false;
                    foreach (object attribute in method.GetCustomAttributes(true))
                    {
                        marked |= attribute.GetType().Name == "BomberUiMethodEditor";
                    }
                    marked |= listed != null && Array.IndexOf(listed, method.Name) >= 0;
                    // A method named twice (the reward pop-up's OnClickClose) no prefab event calls: BomberUiEventBase's GetMethod
                    // can't choose between them; the code registers its button itself.
                    if (!marked || method.GetParameters().Length > 0 || prefab.transform.Find(method.Name) != null || script.GetType().GetMember(method.Name,
                        MemberTypes.Method, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Length > 1)
                    {
                        continue;
                    }
                    Component click = PrefabContent.NewChild(prefab, method.Name).AddComponent(clickEvent);
                    clickEvent.GetField("strTypeName").SetValue(click, script.GetType().FullName);
                    clickEvent.GetField("strFuncName").SetValue(click, method.Name);
                    clickEvent.GetField("prePanelHost").SetValue(click, script);
                }
            }
        }

        /// <summary>The careers of the create-role window's job list (the rows of RoleBase).</summary>
        public static readonly int[] Careers = { 10000001, 10000002, 10000003, 10000004 };

        /// <summary>
        /// The create-role window's job list: for each career a button "Job&lt;career&gt;" with its toggle and
        /// job panel, whose click calls SelectJob with the panel's nJobSn, as the prefab's event does.
        /// </summary>
        static void AddJobButtons(GameObject prefab, Component script)
        {
            Type jobPanel = Scripts.Game.GetType("RENLABEX.Ui.UiCreateRoleJobPanel");
            FieldInfo list = script.GetType().GetField("m_arrSelectJobList");
            Type entryType = list.FieldType.GetElementType();
            Array entries = Array.CreateInstance(entryType, Careers.Length);
            for (int i = 0; i < Careers.Length; i++)
            {
                GameObject button = PrefabContent.NewChild(prefab, "Job" + Careers[i]);
                Component panel = button.AddComponent(jobPanel);
                jobPanel.GetField("nJobSn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, Careers[i]);
                object entry = Activator.CreateInstance(entryType);
                entryType.GetField("aSelectBtn").SetValue(entry, button.AddComponent<UIToggle>());
                entryType.GetField("aJobPanel").SetValue(entry, panel);
                entries.SetValue(entry, i);
                AddParamClick(button, panel, new[] { script.GetType().FullName, "SelectJob", "nJobSn" });
            }
            list.SetValue(script, entries);
        }

        /// <summary>The settings window's boards, one tab a board ChooseType shows (a child named after its type).</summary>
        public static readonly string[] SettingTabs = { "ChatSetting", "FightSetting", "VideoSetting", "SocializingSetting", "SystemSetting" };

        /// <summary>
        /// The settings window's tab list (each tab's toggle, clicked to show its board), each board's root (the object
        /// that holds its widgets, shown with its tab), the video board's three picture qualities, which its Init tells
        /// apart by place (high, general, low), and the fight board's two skill plans: each list a toggle group.
        /// </summary>
        static void AddSettingTabs(GameObject prefab, Component script)
        {
            foreach (FieldInfo board in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (board.FieldType.BaseType.Name == "UiSettingBoardBase")
                {
                    board.FieldType.GetField("m_trsRoot").SetValue(board.GetValue(script), prefab.transform.Find(board.Name));
                }
            }
            AddChoices(prefab, script, "m_arrToggleList", "m_uiToggleChoose", 0, SettingTabs, "m_eSettingType", SettingTabs);
            AddBoardChoices(prefab, script, "m_aVideoSetting", "m_arrGraphicsItem", 1, new[] { "m_arrGraphicsItem0", "m_arrGraphicsItem1", "m_arrGraphicsItem2" }, null, null);
            AddBoardChoices(prefab, script, "m_aFightSetting", "m_arrSetUseSkillPlan", 2, new[] { "m_arrSetUseSkillPlan0", "m_arrSetUseSkillPlan1" },
                "m_ePlanCheckType", new[] { "E_CheckPlan_One", "E_CheckPlan_Two" });
        }

        /// <summary>A list of choices on one of the settings window's boards (see AddChoices below).</summary>
        static void AddBoardChoices(GameObject prefab, Component script, string board, string name, int group, string[] names, string valueField, string[] values)
        {
            object boardScript = script.GetType().GetField(board, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
            AddChoices(prefab.transform.Find(board).gameObject, boardScript, name, "m_uiToggleCheck", group, names, valueField, values);
        }

        /// <summary>
        /// A kept array of [Serializable] choices, one a name, each with its widgets under a child of that name, its
        /// toggle in the group given (none for 0) and its enum field set to the value given.
        /// </summary>
        static void AddChoices(GameObject owner, object script, string name, string toggle, int group, string[] names, string valueField, string[] values)
        {
            FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type elementType = field.FieldType.GetElementType();
            Array elements = Array.CreateInstance(elementType, names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                object element = Activator.CreateInstance(elementType);
                AddWidgets(PrefabContent.NewChild(owner, names[i]), element, 1, PrefabContent.NewChild);
                ((UIToggle)elementType.GetField(toggle).GetValue(element)).group = group;
                if (valueField != null)
                {
                    FieldInfo value = elementType.GetField(valueField);
                    value.SetValue(element, Enum.Parse(value.FieldType, values[i]));
                }
                elements.SetValue(element, i);
            }
            field.SetValue(script, elements);
        }

        /// <summary>Each GameObject or widget field the script keeps gets a blank child holding it.</summary>
        public static void AddWidgets(GameObject owner, object script, int depth, Func<GameObject, string, GameObject> newChild)
        {
            for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true) || Unset.Contains(type.Name + "." + field.Name))
                    {
                        continue;
                    }
                    object value = field.GetValue(script);
                    if (value as UnityEngine.Object != null)
                    {
                        continue;
                    }
                    // Unity's serializer never leaves a kept array or list null: the prefab holds one, with as many widgets as
                    // its code uses (an array: one where it goes through them all; Counts where it takes them by place).
                    int count;
                    if (value == null && field.FieldType.IsArray)
                    {
                        Type element = field.FieldType.GetElementType();
                        if (!Counts.TryGetValue(type.Name + "." + field.Name, out count))
                        {
                            count = (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element) && !element.IsAbstract) && Array.IndexOf(Bases, type.Name) < 0 ? 1 : 0;
                        }
                        value = Array.CreateInstance(element, count);
                        field.SetValue(script, value);
                    }
                    else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && (value == null || ((System.Collections.IList)value).Count == 0))
                    {
                        value = Activator.CreateInstance(field.FieldType);
                        field.SetValue(script, value);
                        Type elementType = field.FieldType.GetGenericArguments()[0];
                        string elementView;
                        ElementViews.TryGetValue(type.Name + "." + field.Name, out elementView);
                        for (int i = 0; Counts.TryGetValue(type.Name + "." + field.Name, out count) && i < count; i++)
                        {
                            if (elementView != null)
                            {
                                string[] views = elementView.Split(',');
                                elementType = Scripts.Find(views[Math.Min(i, views.Length - 1)]);
                            }
                            // An element of the game's [Serializable] classes keeps its own fields under a child of the list's name and place.
                            object element = IsSerializable(elementType) ? Activator.CreateInstance(elementType) : Widget(owner, script, type, field.Name + i, elementType, depth, newChild);
                            if (IsSerializable(elementType))
                            {
                                AddWidgets(newChild(Host(owner, script, type, field.Name + i, depth, newChild), field.Name + i), element, depth + 1, newChild);
                            }
                            ((System.Collections.IList)value).Add(element);
                        }
                    }
                    object widget = Widget(owner, script, type, field.Name, field.FieldType, depth, newChild);
                    if (widget != null)
                    {
                        field.SetValue(script, widget);
                    }
                    else if (IsSerializable(field.FieldType) && depth < MaxDepth)
                    {
                        // A kept field of a [Serializable] class holds an object, whose own fields are kept too.
                        object element = value ?? Activator.CreateInstance(field.FieldType);
                        AddWidgets(newChild(Host(owner, script, type, field.Name, depth, newChild), field.Name), element, depth + 1, newChild);
                        field.SetValue(script, element);
                    }
                    else if (field.FieldType.IsArray && depth < MaxDepth)
                    {
                        // The elements of a kept array: widgets, or objects of the game's [Serializable] classes whose own
                        // fields are kept too; each under a child named after the array and its place.
                        Type elementType = field.FieldType.GetElementType();
                        Array elements = (Array)value;
                        for (int i = 0; i < elements.Length; i++)
                        {
                            object element = elements.GetValue(i);
                            if (IsSerializable(elementType))
                            {
                                element = element ?? Activator.CreateInstance(elementType);
                                AddWidgets(newChild(Host(owner, script, type, field.Name + i, depth, newChild), field.Name + i), element, depth + 1, newChild);
                            }
                            else if (element as UnityEngine.Object == null)
                            {
                                element = Widget(owner, script, type, field.Name + i, elementType, depth, newChild);
                            }
                            elements.SetValue(element, i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A blank child named as the kept field (or array element) that holds its widget: the child itself for a
        /// GameObject, its transform, or the component (with what the views' code reads of it); null for other types.
        /// </summary>
        static object Widget(GameObject owner, object script, Type type, string name, Type fieldType, int depth, Func<GameObject, string, GameObject> newChild)
        {
            GameObject host = Host(owner, script, type, name, depth, newChild);
            if (fieldType == typeof(GameObject))
            {
                // A kept object is the view's button where its code makes it one (AddClickEvent): NGUI touches it
                // through its collider, which the code turns off to grey it (ToolsForUI.SetBtnGray).
                GameObject child = newChild(host, name);
                child.AddComponent<BoxCollider>();
                Type template;
                if (Templates.TryGetValue(type.Name + "." + name, out template))
                {
                    child.AddComponent(template);
                }
                return child;
            }
            if (typeof(Transform).IsAssignableFrom(fieldType))
            {
                return (Array.IndexOf(Roots, type.Name + "." + name) >= 0 ? owner : newChild(host, name)).transform;
            }
            if (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract || depth >= MaxDepth)
            {
                return null;
            }
            GameObject holder = newChild(host, name);
            Component widget = holder.AddComponent(fieldType);
            // A kept scroll view has its scroll bar and a toggle its check mark, which the views' code sets
            // (verticalScrollBar.value, activeSprite.alpha).
            UIScrollView scroll = widget as UIScrollView;
            if (scroll != null)
            {
                scroll.verticalScrollBar = newChild(holder, "verticalScrollBar").AddComponent<UIScrollBar>();
            }
            UIToggle toggle = widget as UIToggle;
            if (toggle != null)
            {
                toggle.activeSprite = newChild(holder, "activeSprite").AddComponent<UISprite>();
            }
            if (widget is UIInput || widget is UIButton || widget is UIDragScrollView)
            {
                // An input or a button takes its clicks on its collider, which the code turns off to grey a button (a drag of
                // a scroll view, its drags, which the territory map's zoom turns off and on).
                holder.AddComponent<BoxCollider>();
            }
            if (fieldType.Name == "RENLABEXListControl")
            {
                // The prefab's layout values of a list: its cell's size (the blank renderer draws nothing).
                fieldType.GetField("m_fCellHeight").SetValue(widget, CellSize);
                fieldType.GetField("m_fCellWidth").SetValue(widget, CellSize);
            }
            if (fieldType.Assembly == Scripts.Game)
            {
                AddWidgets(holder, widget, depth + 1, newChild);
                if (Clicks.ContainsKey(fieldType.Name))
                {
                    AddClickEvents(holder, widget);
                }
            }
            return widget;
        }

        /// <summary>The object that holds a kept widget ("View.field"): its host (Parents), made first where the view keeps it
        /// after the widget, else the owner.</summary>
        static GameObject Host(GameObject owner, object script, Type type, string name, int depth, Func<GameObject, string, GameObject> newChild)
        {
            string parent;
            FieldInfo hostField = Parents.TryGetValue(type.Name + "." + name, out parent) || Parents.TryGetValue(type.Name + ".*", out parent) && parent != name
                ? type.GetField(parent, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            if (hostField == null)
            {
                return owner;
            }
            if (hostField.GetValue(script) as UnityEngine.Object == null)
            {
                // A host kept after the widget is made first; the fields' pass then leaves it as it is.
                hostField.SetValue(script, Widget(owner, script, type, parent, hostField.FieldType, depth, newChild));
            }
            object hostValue = hostField.GetValue(script);
            return (hostValue is Transform ? ((Transform)hostValue).gameObject : hostValue as GameObject) ?? owner;
        }

        static bool IsSerializable(Type type)
        {
            return type.Assembly == Scripts.Game && type.IsClass && type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
        }
    }
}
