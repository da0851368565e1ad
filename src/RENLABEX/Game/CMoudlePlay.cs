/*
 * Gathers the player module's shared state: the parkour logic lifecycle, a dispatcher for
 * operate-activity windows, cached world and role references, many UI panel logic fields and
 * feature logic fields, and the public delegate fields that other code subscribes to.
 * CreateOverseas, UpdateOverseas and ReleaseOverseas form a lifecycle around LogicParkour: create
 * builds and initializes it once, update ticks it only while it exists, and release tears it down
 * and clears the reference so it can be built again. OpenUiForTypeOverseas maps a UI type to a
 * window held by LogicOperateActivity, opens it and hands it back, or returns null for types it
 * has no case for. Several panel logics are reached through properties that build them on first
 * read with this module as owner and then cache them. The remaining members are plain fields and
 * delegate fields with no logic of their own.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using System.Diagnostics;
using RENLABEX.Net;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Game
{
    // 玩家控制器类 
    public partial class CMoudlePlay : IMoudle
    {
        #region OverSea
        /// <summary>
        /// A public field with no initializer, so it reads null until some code assigns it, and
        /// callers must check it before use. The same holds for m_ChangeNameLogic on the next line.
        /// </summary>
        public RENLABEX.Ui.UiOperateLuckWheelLogic m_LuckWheelLogic;
        public RENLABEX.Ui.UiChangeNameLogic m_ChangeNameLogic;

        /// <summary>
        /// Creates the parkour logic only when none exists, so repeated calls keep one instance and
        /// call Create once. Pair it with ReleaseOverseas before creating again.
        /// </summary>
        void CreateOverseas()
        {                          
            if (LogicParkour == null)
            {
                // The property is assigned before Create runs, so LogicParkour already returns
                // this instance during Create. A call to CreateOverseas made from inside Create
                // would therefore see it as non-null and do nothing.
                LogicParkour = new CLogicParkour(this);
                // If Create throws, LogicParkour is already set, so a later CreateOverseas will
                // not retry and UpdateOverseas will tick the partly created instance.
                LogicParkour.Create();
            }

        }

        /// <summary>
        /// Calls Release and then clears the reference. This lets UpdateOverseas stop ticking it
        /// and lets CreateOverseas build a new instance later. Calling it twice does nothing the
        /// second time.
        /// </summary>
        void ReleaseOverseas()
        { 
            if (LogicParkour != null)
            {
                // Release runs while LogicParkour still points at the instance, so teardown can
                // still reach it through this module, and the reference is cleared only after
                // Release returns. If Release throws, the reference stays set and the next
                // ReleaseOverseas will call Release on the same instance again.
                LogicParkour.Release();
                LogicParkour = null;
            }
  
        }
        /// <summary>
        /// Ticks the parkour logic only while it exists, so this is safe to call before
        /// CreateOverseas or after ReleaseOverseas.
        /// </summary>
        void UpdateOverseas(float fDeltaTime)
        {
            // The null test runs on every tick, so in a frame where ReleaseOverseas has already
            // run, the parkour logic gets no Update for that frame.
            if (LogicParkour != null)
                LogicParkour.Update(fDeltaTime);
     
        }


        /// <summary>
        /// Holds at most one main frame per UI type, because dictionary keys are unique.
        /// </summary>
        Dictionary<E_UIForType, RENLABEX.Ui.UiMainFrameLogic> m_dicMainFrameList;

        /// <summary>
        /// Opens one of the operate-activity windows and returns its logic so the caller can work
        /// with the open window. Open runs before the return, so the window is already open when
        /// the caller gets it. Any type not listed here returns null, so callers must treat null as
        /// "not handled here". The extra parameters are not read in this switch.
        /// </summary>
        RENLABEX.Ui.BomberUiLogicBase OpenUiForTypeOverseas(E_UIForType eUiType, int nPar1 = 0, int nPar2 = 0, string guide = "", params object[] objs)
        {
            // Each case reads the same LogicOperateActivity property twice, once to open and once
            // to return, so the window handed back is the one opened only if that property yields
            // the same object on both reads. For example, UI_ConfessionWall opens and returns
            // ConfessionWallUiLogic, while UI_Parkour opens and returns ParkourMainUiLogic.
            switch (eUiType)
            {
                case E_UIForType.UI_Parkour:
                    {
                        LogicOperateActivity.ParkourMainUiLogic.Open();
                        return LogicOperateActivity.ParkourMainUiLogic;
                    }
                case E_UIForType.UI_GeneralActivity:
                    {
                        LogicOperateActivity.GeneralActivityUiLogic.Open();
                        return LogicOperateActivity.GeneralActivityUiLogic;
                    }
                case E_UIForType.UI_ConfessionWall:
                    {
                        LogicOperateActivity.ConfessionWallUiLogic.Open();
                        return LogicOperateActivity.ConfessionWallUiLogic;
                    }

            }
            // No window is opened on this path, so a null result also means this method had no UI
            // side effect, and the caller can try other handling without closing anything.
            return null;
        }

        #endregion

        #region 缓存一个世界

        /// <summary>
        /// Has no initializer, so it is null until a world is assigned; code that reads it must
        /// allow for null before the first world is cached.
        /// </summary>
        CWorldPlay m_iWorld;

        /// <summary>
        /// Only this class can assign it. It is non-null between CreateOverseas and
        /// ReleaseOverseas.
        /// </summary>
        public CLogicParkour LogicParkour
        {
            // Among the methods here, only CreateOverseas and ReleaseOverseas write it, and they
            // always set and clear it as a pair.
            get; private set;
        }
        /// <summary>
        /// Sets the public field directly; this method adds no other side effect.
        /// </summary>
        public void SetIsFirstEnterScene(bool value)
        {
            this.IsFirstEnterScene = value;
        }


        /// <summary>
        /// Private and starts false. It is a separate flag from the public IsFirstEnterScene, so
        /// the two can hold different values.
        /// </summary>
        private bool _isFirstWorld = false;
        /// <summary>
        /// A public field, so outside code can write it directly and bypass SetIsFirstEnterScene.
        /// Both routes give the same result because the setter adds nothing.
        /// </summary>
        public bool IsFirstEnterScene = false;
        private bool m_bLoadingEmpty;

        /// <summary>
        /// No initializer, so CurWorldId reads 0 until a world id is assigned; treat 0 as the value
        /// before any world is set.
        /// </summary>
        private int m_nCurWorldId;
        /// <summary>
        /// The setter is private, so only this class's parts can change the current world id.
        /// </summary>
        public int CurWorldId
        {
            get { return m_nCurWorldId; }
            private set { m_nCurWorldId = value; }
        }

        /// <summary>
        /// Defaults to false, so bInBattleServer reports false until SetInBattleServer(true) is
        /// called.
        /// </summary>
        private bool _bInBattleServer;

        /// <summary>
        /// Public and uninitialized, so it is false until some code sets it, and any code can
        /// change it without going through a method.
        /// </summary>
        public bool m_bDelayShowLebian;
        #endregion

        // 游戏大脑
        private CGameMaster m_aGameMaster;

        #region 角色属性
        /// <summary>
        /// Has no initializer, so it is null until role info is assigned, and readers must expect
        /// null before then.
        /// </summary>
        private CRoleInfo m_iRoleInfo;
        #endregion

		/// <summary>
		/// Shares the UiOrganOpratingLogic type with m_uiMainWndTransmitButton. They are distinct
		/// fields, so each reference is set and checked on its own.
		/// </summary>
		private RENLABEX.Ui.UiOrganOpratingLogic m_uiMainWndButton;//UiOrganOpratingLogic
        
		/// <summary>
		/// 切换地图成功回调
		/// </summary>
        public DelegateChangeMapSuccess EventChangingMap;
		/// <summary>
		/// 点别人回调
		/// </summary>
        public DelegateTapPlayer EventTapPlayer;
        /// <summary>
        /// 切换地图完成回调
        /// </summary>
        public DelegateChangeMapFinish EventChangingMapFinish;

        /// <summary>
        /// Like the other Event fields here, this is a plain public delegate field, not a C# event.
        /// Any code can invoke it, or replace every subscriber with a single assignment, so
        /// subscribe with += to keep the others.
        /// </summary>
        public DelegateClickBlank EventClickBlank;
        
        /// <summary>
        /// Opening and activating have separate delegates, so a listener that needs both must
        /// subscribe to each one.
        /// </summary>
        public DelegateSkillHxagramsOpen EventSkillHxagramsOpen;
        public DelegateSkillHxagramsActive EventSkillHxagramsActive;

        /// <summary>
        /// Each arm-related change below has its own delegate field, and raising one does not raise
        /// the others; a listener registers on each one it needs.
        /// </summary>
        public DelegateArmChangeOrInlayUpdate EventArmChangeOrInlayUpdate;
        public DelegateArmInfoUpdate EventArmInfoUpdate;
        public DelegateArmLevelUpUpdate EventArmLevelUp;
        public DelegateArmDespose EventArmDespose;
        public DelegateArmFuseSuccess EventArmFuseSuccess;
        public DelegateLightStarTrayUpdate EventLightStarTray;
        public DelegateStarTrayInfoUpdate EventStarTrayInfoUpdate;
        public DelegateArmBagInfoUpdate EventArmBagInfoUpdate;
        public DelegateArmRedPointUpdate EventArmRedPointUpdate;


        /// <summary>
        /// Pick-up and one-key skill upgrade notifications are separate delegate fields, so raising
        /// one does not reach listeners of the other.
        /// </summary>
        public DelegatePickUpItem EventPickUpItem;
        public DelegateAkeyUpgradeSkill EventAkeyUpgradeSkill;

        public DelegateBattleServer EventBattleServer;
        /// <summary>
        /// A plain Action field that stays null until someone subscribes. Invoking it without the
        /// kind of null check AddChatBubble uses for its event would throw a
        /// NullReferenceException.
        /// </summary>
        public Action RefreshOneKeyExploreEvent;

        private RENLABEX.Ui.UiJigsawLogic m_uiJigsaw;
        private RENLABEX.Ui.UiLoginNoticeLogic m_uiLoginNotice;
        /// <summary>
        /// Lacks the m_ prefix used by most fields here, but it is an ordinary private field like
        /// its neighbours.
        /// </summary>
        private RENLABEX.Ui.UIAnswerLogic AnswerLogic;
        private RENLABEX.Ui.ModelAppearanceLogic ModelAppraceLogic;
        private RENLABEX.Ui.UiLowHPWarningLogic _LowHPWarningLogic;
        private RENLABEX.Ui.UiTeamListLogic _aUiTeamList;
        /// <summary>
        /// 刷新自己的帮派龙脉
        /// </summary>
        public DelegateRefreshMyDragonGroupMajorInfo EventRefreshMyDragonGroupMajorInfo;
        /// <summary>
        /// 显示巅峰技能
        /// </summary>
        public DelegateRefreshPeakLevelAddProperty EventRefreshPeakLevelAddProperty;
	    private RENLABEX.Ui.UiUnionTeachApplyListLogic m_uiTeachApplyListLogic;
	    private RENLABEX.Ui.UiInviteTeamLogic m_UiInviteTeamLogic;
		/// <summary>
		/// boss信息
		/// </summary>
        private RENLABEX.Ui.UiBossFilmLogic m_UiBossFilmLogic;


        /// <summary>
        /// 镶嵌宝石
        /// </summary>
        private RENLABEX.Ui.UIJewelCombineLogic m_UIJewelCombineLogic;

        /// <summary>
        /// GS变化提示
        /// </summary>
        private RENLABEX.Ui.UiGsChangeLogic m_uiGsChangeLogic;

        private RENLABEX.Ui.UiUnionTeachMemberListLogic m_uiUnionTeachMemberListLogic;

        private RENLABEX.Ui.UiUnionRelationshipDetailLogic m_uiUiUnionRelationshipDetailLogic;

        private RENLABEX.Ui.UiUnionRelationshipListLogic m_uiUnionRelationshipListLogic;

        private RENLABEX.Ui.UiBecomeStrongerLogic m_uiBecomeStrongLogic;

        private RENLABEX.Ui.UiUnionTeachingLogic m_uiUiUnionTeachingLogic;
        private UiTalentLogic m_uiTalentLogic;

        // 主界面
        #region 界面类
        private RENLABEX.Ui.UiAheadDownloadLogic m_uiAheadDownloadLogic;
        /// <summary>
        /// These UI fields have no initializers, so each is null until assigned, and code that
        /// shows or hides a panel must check the field first.
        /// </summary>
        private RENLABEX.Ui.UiJoyStickLogic m_uiJoyStick; // 操纵杆界面
	    private RENLABEX.Ui.UiMainWndLogic m_uiMainWnd;  // 主界面
	    private RENLABEX.Ui.UIRoamHeadInfoExLogic m_uiRoamHeadInfo;
		private RENLABEX.Ui.UiMainSkillLogic m_uiMainSkill;  // 技能界面
        private RENLABEX.Ui.UiSpriteStatusTipsLogic m_uiSpriteStatusTips; // 角色状态界面
	    private RENLABEX.Ui.UiComboLogic m_uiCombo;  // 角色连击数界面
	    private RENLABEX.Ui.UiStreetEffectLogic m_uiStreetEffect; //副本中他人进入特效
        private RENLABEX.Ui.UiSpecialItemLogic m_uiSpecialItem;
        private RENLABEX.Ui.UiLevelAniLogic m_uiLevelAniLogic;
        /// <summary>
        /// Holds one main frame on its own, apart from m_dicMainFrameList, which keeps one
        /// UiMainFrameLogic per UI type; setting one does not change the other.
        /// </summary>
        private RENLABEX.Ui.UiMainFrameLogic m_uiMainFrameLogic; // 主菜单界面
	    private RENLABEX.Ui.UiMessageBoxWithItemLogic m_uiMessageBoxWithItemLogic;    //消息确认框界面
	    private RENLABEX.Ui.UiMonsterInfoTipLogic m_uiMonsterTipLogic;
        private RENLABEX.Ui.UiMiniChatLogic m_uiMiniChat; // 聊天界面
		private RENLABEX.Ui.UiChatVoiceRecordLogic m_uiVoiceRecordLogic; // 聊天语音界面
	    private RENLABEX.Ui.UiInstanceInfoLogic m_uiInstanceInfoLogic;   // 副本信息界面
		private RENLABEX.Ui.UiInstanceMatchCDConfirmLogic m_uiInstanceMatchCDConfirmLogic; // 副本CD界面
	    private RENLABEX.Ui.UiMailLogic m_uiMailLogic; // 邮件界面
        private RENLABEX.Ui.UiSuperVipLogic m_uiSuperVipLogic; // SVIP界面
	    /// <summary>
	    /// Carries the same trailing label as m_uiMainFrameLogic but has a different type,
	    /// UiMenuLogic, so choose between them by type rather than by the label.
	    /// </summary>
	    private RENLABEX.Ui.UiMenuLogic m_uiMenuLogic; // 主菜单界面
        private RENLABEX.Ui.UiRefiningLogic m_uiUiRefiningLogic; 
        private RENLABEX.Ui.UiFunctiontableWindowLogic m_uiUiFunctiontableWindow; // 功能菜单表界面
        private RENLABEX.Ui.UiDragonVeinDetailRewardLogic m_uiDragonVeinDetailRewardLogic; // 龙脉排行信息界面
        private RENLABEX.Ui.UiDragonVeinRankListLogic m_uiDragonVeinRankLogic; // 龙脉排行界面
	    private RENLABEX.Ui.UiAllAppraisaLogic m_uiUiAllAppraisaLogic; // 一键洗练鉴定界面
        private RENLABEX.Ui.UiAllIdentifyLogic m_uiUiAllIdentifyLogic; // 全部鉴定界面
        private RENLABEX.Ui.UiAppraisalTispLogic m_uiAppraisalTispLogic; // 鉴定音效界面
		private UiMyTeamPopUpButtonListLogic m_uiMyTeamPopUpButtonListLogic;
        private RENLABEX.Ui.UiBagLogic m_uiBagLogicLogic; // 背包界面
		private RENLABEX.Ui.UiMapLogic m_uiMapLogic; // 地图界面
        private RENLABEX.Ui.UiQuickUseLogic m_uiQuickUseLoic; // 快捷使用界面
		private RENLABEX.Ui.UiMainSmallMapLogic m_uiMainSmallMapLogic; // 小地图界面
		private RENLABEX.Ui.UiMainMapDetialLogic m_uiMainDetialMapLogic; // 地图详情界面
		private RENLABEX.Ui.UiPvpAimListLogic m_uiPvpAimListLogic;
		private RENLABEX.Ui.UiInstanceRecordNoticeLogic m_uiUiInstanceRecordNoticeLogic;
		private RENLABEX.Ui.UiDivinationLogic m_uiDivinationLogic; // 卜卦界面
		private RENLABEX.Ui.UiReBirthCDLabelLogic m_uiReBirthCDLogic; // 复活CD界面
		private RENLABEX.Ui.UiShopLogic m_uiUiShopLogic; // 商店界面
		private UiMenuListLogic m_uiMenuListLogic; // 界面菜单列表
		private RENLABEX.Ui.UiCommonMainFrameLogic m_uiCommonMainFrameLogic; // 通用界面
		private RENLABEX.Ui.UiUnionListLogic m_uiUnionListLogic; // 帮派列表界面
		private RENLABEX.Ui.UiUnionSelectIconLogic m_uiUnionSelectIconLogic; // 帮派图标界面
		private RENLABEX.Ui.UiUnionMemberListLogic m_uiUnionMemberListLogic; // 帮派成员列表
	    private RENLABEX.Ui.UiUnionNoticeInputLogic m_uiUnionNoticeLogic;	// 帮派通知界面
		private UiUnionApplyListLogic m_uiUnionMemberApplyListLogic; // 帮派成员获取
	    private RENLABEX.Ui.UiUnionOtherMainFrameLogic m_uiUnionMainFrameLogic;	// 帮派主界面
	    private UiUnionInvitationListLogic m_uiUnionInvitationListLogic;	// 帮派邀请
		private RENLABEX.Ui.UiUnionWelcomeLogic m_uiUnionWelcomeLogic;
		private RENLABEX.Ui.UiUnionEscortingLogic m_uiUnionEscortingLogic;
		private RENLABEX.Ui.UiCommonTipPricingWindowLogic m_uiCommonTipPricingWindowLogic;
	    /// <summary>
	    /// A single message box field of this class; each module instance has its own reference,
	    /// however widely the label describes it.
	    /// </summary>
	    private RENLABEX.Ui.UiMessageBoxLogic m_uiMessageBoxLogic; // 全局的消息框
        private RENLABEX.Ui.UiNoticeWindowRoleHeadLogic m_uiUiNoticeWindowRoleHeadLogic;
        private RENLABEX.Ui.UiEquipStrengthenLogic m_uiUiEquipStrengthenLogic;
		private RENLABEX.Ui.UiMainNoticeLogic m_uiMainNoticeLogic;
		private RENLABEX.Ui.UiUnionCreateLogic m_uiUnionCreateLogic;
        private RENLABEX.Ui.UiCommonSelectWindowLogic m_uiCommonSelectWindowLogic;
		private RENLABEX.Ui.UiCommonExplainLogic m_uiCommonExplainLogic;
        private RENLABEX.Ui.UiCommonResultEffectLogic m_uiCommonResultEffectLogic;
        private RENLABEX.Ui.UiSelectModelLogic m_uiInvadeSelectModelLogic;
        private RENLABEX.Ui.UiDungeonSelectLogic m_uiDungeonSelectLogic;
	    private RENLABEX.Ui.UiCurrencyTipLogic m_uiCurrencyTipLogic;
		private RENLABEX.Ui.UiTaskListLogic m_uiTaskListLogic; // 任务列表

	    private RENLABEX.Ui.UiQuickItemOriginLogic m_uiQuickItemOriginLogic;
        private RENLABEX.Ui.UiQuickAntiqueShowLogic m_uiQuickAntiqueShowLogic;

        /// <summary>
        /// The big, big-two and small NPC talk panels are three fields of three different types, so
        /// each reference is set independently.
        /// </summary>
        private RENLABEX.Ui.UiNpcTalkBigLogic m_aNpcTalkBigUi;
        private RENLABEX.Ui.UiNpcTalkBigTwoLogic m_aNpcTalkBigTwoUi;
        private RENLABEX.Ui.UiNpcTalkSmallLogic m_aNpcTalkSmallUi;
	    private RENLABEX.Ui.UiNpcTalkBlockerLogic m_aNpcTalkBlockerLogic;
	    private RENLABEX.Ui.UiPanoramaMapLogic m_aUiPanoramaMapLogic;
        private RENLABEX.Ui.UiNpcTaskListLogic m_aNpcTaskListLogic;
        private RENLABEX.Ui.UiMainOperaBtnLogic m_aUiMainOperaBtnLogic;
        private RENLABEX.Ui.UiAntiqueCollectLogic m_aAntiqueCollectLogic;

        private RENLABEX.Ui.UiAuthenticateSelectLogic m_aAuthenticateSelectLogic;

        private RENLABEX.Ui.UiCommonListWindowLogic m_aCommonListWindowLogic;

        private RENLABEX.Ui.UiDetailHeraldryWindowLogic m_aDetailHeraldryWindowLogic;

        private RENLABEX.Ui.UiLadderSportsLogic m_aLadderSportsLogic;

        private RENLABEX.Ui.UiUnionVoiceSettingLogic m_aUnionVoiceSettingLogic;

        private RENLABEX.Ui.UiDemonTowerLogic m_aDemonTowerLogic;

        private RENLABEX.Ui.UiDemonTowerResultLogic m_aDemonTowerResultLogic;
        private RENLABEX.Ui.UiDemonTowerPopTipsLogic m_aDemonTowerPopTipsLogic;
        private RENLABEX.Ui.UiTeamObjectivesLogic m_aTeamObjectivesLogic;
        private RENLABEX.Ui.UiMainMotoringWindowLogic m_aUiMainMotoringWindowLogic;

        private RENLABEX.Ui.UiCommonNoticeEffectLogic m_aUiCommonNoticeEffectLogic;

        private RENLABEX.Ui.UiPhotoLogic m_aUiPhotoLogic;
        private RENLABEX.Ui.UiVideoLogic m_aUiVideoLogic;
        /// <summary>
        /// Named for an effect manager but typed as UiGuideLogic; the type decides what this field
        /// can hold and what can be called on it.
        /// </summary>
        private RENLABEX.Ui.UiGuideLogic m_aUiEffectManagerLogic;

	    private RENLABEX.Ui.UiCommonTalkNoticeLogic m_aUiCommonTalkNoticeLogic;

        private RENLABEX.Ui.UiChapterStartLogic  m_aUiChapterStartLogic;
        private RENLABEX.Ui.UiCommonRankListLogic m_uiCommonRankListLogic;
        private RENLABEX.Ui.UiRankExplainWindowLogic m_uiRankExplainWindowLogic;

        private RENLABEX.Ui.UiNpcArchiveLogic m_uiNpcArchiveLogic;

        private RENLABEX.Ui.UiWelfareLogic m_uiUiWelfareLogic;

        private RENLABEX.Ui.UiQTEbuttonWindowLogic m_uiQTEbuttonWindowLogic;
        private RENLABEX.Ui.UiJumpOverLogic m_uiJumpOverLogic;
        private RENLABEX.Ui.UIPartJewelLogic m_uiUIPartJewelLogic;

        private RENLABEX.Ui.UiDungeonFirstOpenLogic m_uiUiDungeonFirstOpenLogic;
        private RENLABEX.Ui.UiActivityLogic m_uiActivityLogic;
        private RENLABEX.Ui.UiQuickBuyItemLogic m_uiQuickBuyItemLogic;
        private RENLABEX.Ui.UiCountDownLogic m_uiCountDownLogic;
        private RENLABEX.Ui.UiSamsaraBossLogic m_uiSamsaraBossLogic;
        /// <summary>
        /// The name says win or lose result, while the type is UiDragonVeinResultLogic; go by the
        /// type when looking for its behaviour.
        /// </summary>
        private RENLABEX.Ui.UiDragonVeinResultLogic m_uiWinOrLoseResultLogic;
        private RENLABEX.Ui.UiMallLogic m_uiMallLogic;
        private RENLABEX.Ui.UiPeakLevelAddPointLogic m_uiPeakLevelAddPointLogic;


        private RENLABEX.Ui.UiSkillArmFuseLogic m_uiSkillArmFuseLogic;
        private RENLABEX.Ui.UiSkillArmChangeLogic m_uiSkillArmChangeLogic;
        private RENLABEX.Ui.UiSkillArmStarPayLightUpLogic m_uiSkillArmStarPayLightUpLogic;
        private RENLABEX.Ui.UiSkillArmFuseSuccessLogic m_uiUiSkillArmFuseSuccessLogic;

        private RENLABEX.Ui.UiUnionWarDeclareLogic m_uiUnionWarDeclareLogic;

        private RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic m_uiUnionDragonVeinDeclareWarListLogic;//宣战菜单，帮战

        private RENLABEX.Ui.UiUnionDragonVeinTerritoryTrusteeshipLogic m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic;//宣战菜单，龙脉

        private RENLABEX.Ui.UiUnionDragonVeinSignUpInfoLogic m_uiUiUnionDragonVeinSignUpInfoLogic;

        private RENLABEX.Ui.UiGMPartyMainLogic m_uiGMPartyMainLogic;

        private RENLABEX.Ui.UiSkillUpgradeLogic m_UiSkillUpgradeLogic;

        private RENLABEX.Ui.UiSkillHexagramsLogic m_UiSkillHexagramsLogic;

        private RENLABEX.Ui.UiOrganOpratingLogic m_uiMainWndTransmitButton;

        /// <summary>
        /// The global:: qualifier resolves UiFunctionNoticeLogic from the global namespace, so it
        /// cannot bind to a same-named type under RENLABEX.
        /// </summary>
        private global::UiFunctionNoticeLogic m_UiFunctionNoticeLogic;
        private RENLABEX.Ui.UiItemCompareDiffBackgroundLogic m_UiItemCompareDiffBackgroundLogic;

		private RENLABEX.Ui.UiFriendMainLogic m_UiFriendMainLogic;
		private RENLABEX.Ui.UiFriendListLogic m_FriendListLogic;
        private RENLABEX.Ui.UiPersonalInfoLogic m_PersonalInfoLogic;
        private RENLABEX.Ui.UiPlayerObtainGiftDetailsLogic m_PlayerObtainGiftDetailsLogic;
        private RENLABEX.Ui.UiSellAntiqueLogic m_UiSellAntiqueLogic;
        private UiSelfLevelUpLogic m_UiSelfLevelUpLogic;
		private RENLABEX.Ui.UiTopGradeTipsLogic m_UiTopGradeTipsLogic;
		private RENLABEX.Ui.UiHornChatLogic m_uiHornChatLogic;
		private RENLABEX.Ui.UiHornChatNoticeLogic m_uiHornChatNoticeLogic;
	    private RENLABEX.Ui.UiGiveGiftLogic m_UiGiveGiftLogic;
	    private RENLABEX.Ui.UiFriendShipLogic m_UiFriendShipLogic;
        private UiCreateRoleSelectCampLogic m_UiCreateRoleSelectCampLogic;
        private RENLABEX.Ui.UiUnionBuildingIntroduceLogic m_UiUnionBuildingIntroduceLogic;
        private RENLABEX.Ui.UiUnionTechnologyLogic m_UiUnionTechnologyLogic;

		private RENLABEX.Ui.UiChapterProgressMainLogic m_UiChapterProgressMainLogic;
        private RENLABEX.Ui.UiUnionPartyInfoLogic m_UnionPartyMainInfoLogic;
        private RENLABEX.Ui.UiUnionSalaryLogic m_UnionSalaryLogic;

        private RENLABEX.Ui.UiUnionBossDetilInfoLogic m_UnionBossDetilInfoLogic;
	    private RENLABEX.Ui.UiunionbossFightLogic m_unionbossFightLogic;
		private RENLABEX.Ui.UiUnionbossResultLogic m_UnionbossResultLogic;

		private RENLABEX.Ui.UiUnionBossRewardLogic m_UnionBossRewardLogic;
		private RENLABEX.Ui.UiUnionBossRankListLogic m_UnionBossRankListLogic;
		private RENLABEX.Ui.UiUnionHurtListRankLogic m_UnionHurtListRankLogic;
		private RENLABEX.Ui.UiUnionNoticeBossStarLogic m_UiUnionNoticeBossStarLogic;

		private RENLABEX.Ui.UiUnionEscortEffectLogic m_UiUnionEscortEffectLogic;
		private RENLABEX.Ui.UiGetMulit_ItemLogic m_GetMulit_ItemLogic;
	    private RENLABEX.Ui.UiBagQuickDecomposeLogic m_UiQuickDecomposeLogic;

        /// <summary>
        /// The appraisal and sell fields share the UiAntiqueAllDoLogic type but are separate
        /// fields, so each keeps its own reference.
        /// </summary>
        private RENLABEX.Ui.UiAntiqueAllDoLogic m_uiAntiqueAllDoAppraisalLogic;
        private RENLABEX.Ui.UiAntiqueAllDoLogic m_uiAntiqueAllDoSellLogic;
        private RENLABEX.Ui.UiAntiqueAllDoAppraisalResultLogic m_uiAntiqueAllDoAppraisalResultLogic;

		private RENLABEX.Ui.UiTitleMainLogic m_uiTitleMainLogic;
		private RENLABEX.Ui.UIDoubleExpLogic m_uiDoubleExpLogic;

		private RENLABEX.Ui.UiMountsRefitComponentWindowLogic m_uiMountsRefitComponentWindowLogic;

	    private RENLABEX.Ui.UiLadderTeamMatchLoadingLogic m_uiLadderTeamMatchLoadingLogic;
        private RENLABEX.Ui.UiQuestionnaireLogic m_UiQuestionnaire;
        private RENLABEX.Ui.UiPayMoneyLogic m_UiPayMoneyLogic;

        private RENLABEX.Ui.UiUnionOperationActivityLogic m_UiUnionOperationActivityLogic;

        private RENLABEX.Ui.UiOperateActivityLogic m_UiOperateActivityLogic;


        private RENLABEX.Ui.UiUnionWarMVPWndLogic         m_UiUnionWarMvpWndLogic;
        private RENLABEX.Ui.UiBattlefieldMVPTipsWindowLogic m_UiBattlefieldMVPTipsWindowLogic;


        private RENLABEX.Ui.UiUnionWarVisitOtherUnionLogic m_UiUnionWarVisitOtherUnionLogic;
        private RENLABEX.Ui.UiUnionJobDescriptionLogic m_UiUnionJobDescriptionLogic;
        private RENLABEX.Ui.UiUnionBigActiviteLogic m_UiUnionBigActiviteLogic;

        private RENLABEX.Ui.UiUnionMainLogic m_UiUnionMainLogic;

        private RENLABEX.Ui.UiPeakNewFuncWndLogic m_UiPeakNewFuncWndLogic;
        private RENLABEX.Ui.UiTempSystemEnterLogic m_UiTempSystemEnterLogic;
        private RENLABEX.Ui.UiBuriedTreasureLogic m_UiBuriedTreasureLogic;
        private RENLABEX.Ui.UiBuriedTreasureChooseAntiqueLogic m_uiBuriedTreasureChooseAntiqueLogic;

        private RENLABEX.Ui.UiVipDayGiftLogic m_UiVipDayGiftLogic;


        /// <summary>
        /// The feature logic fields start here. Those written without an access modifier are
        /// private by C# default, exactly like the ones marked private.
        /// </summary>
        CLogicMove m_iLogicMove;
        CLogicFight m_iLogicFight;
        CLogicInteractionAim m_iLogicInteractionAim;
        CLogicTeam m_iLogicTeam;
        CLogicFindAcupoint m_iLogicFindAcupoint;
        CLogicInstance m_iLogicInstance;
        CLogicItem m_iLogicItem;
        CLogicUi m_iLogicUi;
        CLogicAutoFight m_iLogicAutoFight;
        CLogicSocial m_iLogicSocial;
        CLogicDragonVein m_iLogicDragonVein;
        CLogicUnionWar m_iLogicUnionWar;
        CLogicExpedition m_iLogicExpedition;
        CLogicMail m_iLogicMail;
        CLogicTask m_iLogicTask;
        CLogicNpc m_iLogicNpc;
        CLogicQuickUse m_iLogicQuickUse;
        CLogicUnion m_iLogicUnion;
        /// <summary>
        /// From here most fields use the m_a prefix and the explicit private keyword; the prefix
        /// has no effect on access.
        /// </summary>
        private CLogicDelegation m_aLogicDelegation;
        private CLogicDungeon m_aLogicDungeon;
        private CLogicAntique m_aLogicAntique;
        private CLogicScript m_aLogicScript;
        private CLogicAchievement m_aLogicAchievement;
        private CLogicMount m_aLogicMount;
        private CLogicStamp m_aLogicStamp;
        private CLogicLadder m_aLogicLadder;
        private CLogicWelfare m_aLogicWelfare;
        private CLogicBackWing m_aLogicBackWing;
        private CLogicActivity m_aLogicActivity;
        private CLogicTimer m_aLogicTimer;
        private CLogicRedPoint m_aLogicRedPoint;
        CLogicDragonTeamManager m_DragonLogic;
        private CLogicSamsara m_aSamsara;
        private CLogicTransmigration m_aTransmigration;
        private CLogicExploration m_LogicExploration;
        private CLogicRedBag m_iLogicRedBag;
        private CLogicFieldBoss m_iLogicFieldBoss;

        private CLogicHonor m_aLogicHornor;
        private CLogicFollow m_aLogicFollow;
        private CLogicPet   m_aLogicPet;

        private CLogicTopGrade m_aLogicTopGrade;
        private CLogicTrial m_aLogicTrial;
		private CLogicProfession m_aLogicProfession; // 天职玩法
		private CLogicUnionDragonVein m_aLogicUnionDragonVein; // 帮派龙脉
		/// <summary>
		/// Separate from the public m_nVLineID field declared further down: this field holds a
		/// logic object, while that one holds an int.
		/// </summary>
		private CLogicVLine m_aLogicVLine;
		private CLogicTreasure m_aLogicTreasure; // 秘宝
		private CLogicWing m_aLogicWing;
		private CLogicWorldBoss m_aLogicWorldBoss;
	    private CLogicCommercialize m_aLogicCommercialize;
        private CLogicGift m_aLogicGift;
	    private CLogicAstrotech m_aAstrotech;
        private CLogicSaintbeast m_aSaintbeast;
        private CLogicNationalTreasure m_aLogicNationalTreasure;
        private CLogicOffLineGame m_aLogicOffLineGame;
	    private CLogicRoleChangeCareer m_aLogicRoleChangeCareer;
        private CLogicTemplateSystem m_aLogicTemplateSys;
        private CLogicCrossBattle m_aLogicCrossBattle;
        private CLogicEquipBreakThrough m_aLogicEquipBreakThrough;
	    private CLogicNewUnionWar m_aLogicNewUnionWar;
        private CLogicCollectionSystem m_aLogicCollectionSystem;
        private CLogicEightDiagram m_aLogicEightDiagram;
        private CLogicNewTrial m_aLogicNewTrial;
        private CLogicBuriedTreasure m_aLogicBuriedTreasure;
		private CLogicGMParty m_aLoginGMParty;
        private CLogicBingYong m_LogicBingYong;
		private CLogicSoloWar m_LogicSoloWar;
		private CLogicPersonalDungeon m_aLogicPersonalDungeon;
        private CLogicOperateExtend m_LogicOperateExtend;
        private CLogicFootMark m_LogicFootMark;
        private CLogicActivityFestival m_LogicActivityFestival;
        private CLogicFaQi m_LogicFaQi;
        private CLogicRaidersLostArk m_LogicRaidersLostArk;
        private CLogicAdverisement m_LogicAdverisement;
        private CLogicSnowMan m_snowMan;
        private CLogicFollowPet m_followPet;
        private CLogicSoloBoss m_soloBoss;

        private CLogicPopularize m_Popularize;
        private CLogicNewMouthCard m_NewMouthCard;

        private CLogicFlagCapture m_FlagCapture;
        private CLogicRankActivity m_RnakActivity;
        private CLogicOperateActivity m_LogicOperateActivity;
        private CLogicMedal m_LogicMedal;
        private ClogicUnionMedal m_LogicUnionMedal;
        /// <summary>
        /// A UI logic field kept among the feature logic fields; its type is a UI class, not one of
        /// the CLogic types around it.
        /// </summary>
        private RENLABEX.Ui.UiFirstRechargeLogic m_FirstRechargeLogic;

        #endregion

        /// <summary>
        /// Both the current and previous states start at ForbiddenAll, so before the first change
        /// they compare equal.
        /// </summary>
        private E_MainCenterBtnState m_theCurShowState = E_MainCenterBtnState.ForbiddenAll;
        private E_MainCenterBtnState m_last_theCurShowState = E_MainCenterBtnState.ForbiddenAll;

        /// <summary>
        /// These three Actions start null, and a call with no subscriber would throw, so raise them
        /// through a null check.
        /// </summary>
        public System.Action OnValueChangeTo_The_Compass;
        public System.Action OnValueChangeTo_Talk_Handel_show;
        public System.Action OnValueChangeTo_Loading_show;


        /// <summary>
        /// Created on first access and cached after that, so every caller shares one instance built
        /// with this module as owner. The same pattern holds for the skill-weapon and guild-war
        /// panels below.
        /// </summary>
        public RENLABEX.Ui.UiUnionWarDeclareLogic UiUnionWarDeclareLogic
        {
            get
            {
                if (m_uiUnionWarDeclareLogic == null)
                {
                    // The module passes itself as the constructor argument, so the panel is built
                    // against this owner. Nothing here resets the field, so construction happens
                    // at most once per module instance.
                    m_uiUnionWarDeclareLogic = new RENLABEX.Ui.UiUnionWarDeclareLogic(this);
                }
                
                return m_uiUnionWarDeclareLogic;
            }
        }

        /// <summary>
        /// Lazily created on first read and cached afterwards. Callers always get the same
        /// instance.
        /// </summary>
        public RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic UiUnionDragonVeinDeclareWarListLogic
        {
            // Same lazy pattern as UiUnionWarDeclareLogic. The first reader pays for construction,
            // and reading the property only to inspect it also creates the panel.
            get
            {
                if (m_uiUnionDragonVeinDeclareWarListLogic == null)
                {
                    m_uiUnionDragonVeinDeclareWarListLogic = new RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic(this);
                }

                return m_uiUnionDragonVeinDeclareWarListLogic;
            }
        }


        /// <summary>
        /// Lazily created on first read. All later reads return the cached instance.
        /// </summary>
        public RENLABEX.Ui.UiSkillArmFuseSuccessLogic UiSkillArmFuseSuccessLogic
        {
            // Reading this property just to test whether the panel exists always returns non-null,
            // because the getter creates it. Inside this class, test the backing field instead.
            get
            {
                if (m_uiUiSkillArmFuseSuccessLogic == null)
                {
                    m_uiUiSkillArmFuseSuccessLogic = new RENLABEX.Ui.UiSkillArmFuseSuccessLogic(this);
                }

                return m_uiUiSkillArmFuseSuccessLogic;
            }
        }

        /// <summary>
        /// Lazily created on first read. All later reads return the cached instance.
        /// </summary>
        public RENLABEX.Ui.UiSkillArmStarPayLightUpLogic UiSkillArmStarPayLightUpLogic
        {
            get
            {
                if (m_uiSkillArmStarPayLightUpLogic == null)
                {
                    m_uiSkillArmStarPayLightUpLogic = new RENLABEX.Ui.UiSkillArmStarPayLightUpLogic(this);
                }

                return m_uiSkillArmStarPayLightUpLogic;
            }
        }

        /// <summary>
        /// Lazily created on first read. All later reads return the cached instance.
        /// </summary>
        public RENLABEX.Ui.UiSkillArmChangeLogic UiSkillArmChangeLogic
        {
            // Setting the backing field back to null inside this class would make the next read
            // build a fresh instance with this module as owner.
            get
            {
                if (m_uiSkillArmChangeLogic == null)
                {
                    m_uiSkillArmChangeLogic = new RENLABEX.Ui.UiSkillArmChangeLogic(this);
                }
                return m_uiSkillArmChangeLogic;
            }
        }

        /// <summary>
        /// Lazily created on first read. All later reads return the cached instance.
        /// </summary>
        public RENLABEX.Ui.UiSkillArmFuseLogic UiSkillArmFuseLogic
        {
            get
            {
                if (m_uiSkillArmFuseLogic == null)
                {
                    m_uiSkillArmFuseLogic = new RENLABEX.Ui.UiSkillArmFuseLogic(this);
                }
                return m_uiSkillArmFuseLogic;
            }
        }

        /// <summary>
        /// Typed as plain Delegate arrays, the shape Delegate.GetInvocationList returns, so each
        /// can hold a list of handlers rather than one combined delegate.
        /// </summary>
        System.Delegate[] m_arrEventCoinNumChanged;
        System.Delegate[] m_arrEventUpdateMaterial;

        /// <summary>
        /// 货币刷新回调
        /// </summary>
        public System.Action<E_CoinType, int, int> EventCoinNumChanged;

        /// <summary>
        /// 货币刷新回调（开启新增帮战界面专用，其他都用上面货币刷新回调）
        /// </summary>
        public DelegateCoinNumChangedInNewUnionWar EventCoinNumChangedInNewUnionWar;

        public System.Action EventChangeSelfNewName;

        /// <summary>
        /// The two touch helpers and the zoom and debug values below have no initializers, so touch
        /// state starts null and the floats start at 0.
        /// </summary>
        private CTouchHelper m_aTouch1;
        private CTouchHelper m_aTouch2;
        private float m_fZoomDistance;
        private float m_fDebugOpen;
        /// <summary>
        /// A const, so it is fixed and shared by every instance; it is the only constant among
        /// these touch fields.
        /// </summary>
        private const float m_fDebugOpenMax = 2f;
        /// <summary>
        /// Starts false, so no touch counts as active until it is set.
        /// </summary>
        private bool bTouching;

        /// <summary>
        /// 技能冷却缩短回调
        /// </summary>
        public DelegateLessSkillCD EventLessSkillCD;

        /// <summary>
        /// 创建头顶聊天气泡
        /// </summary>
        public System.Action<string, int> EventChatBubble;
        /// <summary>
        /// The event takes the text first and the sprite id second, the reverse of this method's
        /// parameters, so the arguments are swapped on purpose when it is raised. With no
        /// subscriber, nothing happens.
        /// </summary>
        public void AddChatBubble(int spriteId, string strText)
        {
            if (EventChatBubble != null)
            {
                EventChatBubble(strText, spriteId);
            }
        }


        /// <summary>
        /// 战斗服务器对战地图
        /// </summary>
        Client m_aBattleServer;
        int d;

        #region 摄像机表现相关变量
        private bool m_bRedident;
        #endregion

        #region 物品获取

        /// <summary>
        /// Parameterless, so listeners learn only that the notification fired and must read any
        /// details from other state.
        /// </summary>
        public System.Action EventGetMulityItemNotify;

        
        #endregion


        /// <summary>
        /// Public and defaults to 0, so it reads 0 until some code assigns it.
        /// </summary>
        public int m_nVLineID;

#region 开启和隐藏手机
        
        /// <summary>
        /// Passes a single bool to its listeners, the same shape as EventChangeExpressSellState
        /// below, so one handler that needs only the flag can serve both.
        /// </summary>
        public System.Action<bool> EventChangePhoneSellState;
        private RENLABEX.Ui.UiPhoneSellGiftBoxLogic m_PhoneSellLogic;
        private long lastMS;
        /// <summary>
        /// PhoneSellInfo and ExpressSellInfo share the CPhoneSellInfo type but are separate fields,
        /// so assigning one leaves the other unchanged. PhoneSellInfo has no initializer and
        /// ExpressSellInfo is set to null explicitly, so both start null.
        /// </summary>
        public CPhoneSellInfo PhoneSellInfo;

        #endregion

#region 主界面快速送货
        /// <summary>
        /// 快递卖界面状态改变回调
        /// </summary>
        public System.Action<bool> EventChangeExpressSellState;
        /// <summary>
        /// Null until sell info has been received.
        /// </summary>
        public CPhoneSellInfo ExpressSellInfo = null;
        /// <summary>
        /// The explicit 0 equals the default for long; lastMS above also starts at 0 without an
        /// initializer.
        /// </summary>
        private long lastExpressMS = 0;
#endregion

        /// <summary>
        /// 阵营改变
        /// </summary>
        public System.Action ChangeCampSucceed;

        /// <summary>
        /// A parameterless Action, so listeners get no remaining time with the call and must read
        /// it from state such as the end-time field below.
        /// </summary>
        public System.Action EventRefreshFirstRechargeCountDown;
        /// <summary>
        /// 首充倒计时
        /// </summary>
        int m_nFirstRechargeCountDownEndTime = 0;

        /// <summary>
        /// 对于购买VIP相关的物品，响应回调！！
        /// </summary>
        public System.Action theVIPMsgRefresh;
        public System.Action OnRefreshFirstRechargeNotiy;

        /// <summary>
        /// 元宝变化通知
        /// </summary>
        public System.Action<int> EventRechargeSuccess;

        /// <summary>
        /// Starts null; code that reads it must expect null before a value is stored.
        /// </summary>
        private COpenPayVIP mCurPayVIP = null;

        /// <summary>
        /// A Texture2D created at run time keeps its native memory until Object.Destroy or an asset
        /// unload, so replacing this reference alone does not free the old texture.
        /// </summary>
        Texture2D picture = null;

		 /// <summary>
		/// 屏幕截图回调
		/// </summary>
        public System.Action EventScreenCaptureCallBack;


        public System.Action EventShowUpdateAppStateNotify;
        private RENLABEX.Ui.UiUpdateToNewAppLogic UiUpdateAppLogic;


        /// <summary>
        /// Private, unlike the public delegate fields above, so only this class can subscribe to or
        /// invoke it.
        /// </summary>
        private DelegateAssetLoaded EventAssetLoaded;
        /// <summary>
        /// Both loading flags start false, so the scene counts as neither loaded nor preloaded
        /// until they are set.
        /// </summary>
        private bool m_bSceneLoaded = false;
        private bool m_bPreLoad = false;

        /// <summary>
        /// Starts at -1 rather than 0, so it cannot equal any non-negative id before the first run
        /// is recorded.
        /// </summary>
        private int nLastRunWorldScript = -1;

        /// <summary>
        /// Read-only view. SetInBattleServer is the only writer shown.
        /// </summary>
        public bool bInBattleServer
        {
            get { return _bInBattleServer; }
        }

        /// <summary>
        /// Stores the flag as given. No event is raised here, so listeners such as
        /// EventBattleServer must be notified separately.
        /// </summary>
        public void SetInBattleServer(bool m_bInBattleServer)
        {
            _bInBattleServer = m_bInBattleServer;
        }

        #region 刷新角色
        // 玩家属性初始化
        public System.Action EventRoleInfoInit;
        #endregion
        // 刷新礼包使用返回
        public RefreshUseResultHanlde RefreshUseResult;
        #region 转职界面
        /// <summary>
        /// 刷新转职等级信息
        /// </summary>
        public DelegateRefreshRoleTurnJobGradeHandle RefreshRoleTurnJobGrade;
        /// <summary>
        /// 刷新转职等级职业信息
        /// </summary>
        public DelegateExchangeCurrTurnJobInfoHandle ExchangeTurnJobInfo;
        /// <summary>
        /// 刷新转职等级职业称号
        /// </summary>
        public DelegateExchangeCurrTurnJobGradeTittleHandle ExchangeTurnJobGradeGetTittle;
        #endregion


        /// <summary>
        /// 黑屏效果
        /// </summary>
		public delegateBlackBG EventBlackBG = null;


        /// <summary>
        /// Another plain public delegate field; it is null until a handler is assigned and must be
        /// checked before it is invoked.
        /// </summary>
        public AddNewSecondJobHanle AddNewSecondJob;
    }
}
