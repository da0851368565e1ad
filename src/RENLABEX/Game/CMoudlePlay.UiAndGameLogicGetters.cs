/*
 * Gives the rest of the game one access point for the screen handlers and gameplay subsystems that
 * this module holds. In the first region, each screen handler is built on its first read and
 * stored in a backing field, and every later read returns that same object. Most handlers are
 * built with this module as their constructor argument. Some take no argument, one takes the game
 * master singleton, and one takes the master's module. The second region mostly returns subsystem
 * fields as they stand, so those reads give null until the fields are assigned. The
 * operation-activity getter and the first-recharge handler are the two there that build their
 * object on demand.
 */
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {        
        #region Ui逻辑处理类
        /// <summary>
        /// 主界面
        /// </summary>
		/// <summary>
		/// Each screen handler here is created on the first read of its getter and kept for the
		/// module's lifetime. Later reads return the same object. The check and the assignment are
		/// not locked, so these getters are meant to be read from one thread.
		/// </summary>
		public RENLABEX.Ui.UiPanoramaMapLogic UiPanoramaMapLogic
        {            
			// The first read pays the constructor cost, so a handler whose getter is never read is
			// never allocated.
			get
            {
				// Null is the only "not built yet" signal. Nothing in this getter sets the field
				// back to null, so once built the handler stays for as long as the field holds it.
				if (m_aUiPanoramaMapLogic == null)
                {
					// Passing this binds the handler to this module instance rather than to
					// whatever module the master singleton reports.
					m_aUiPanoramaMapLogic = new RENLABEX.Ui.UiPanoramaMapLogic(this);
                }
				// Example: the first read finds null, builds object A, stores it and returns A. A
				// second read skips the branch and returns A again, so the two results are
				// reference-equal.
				return m_aUiPanoramaMapLogic;
            }
        }

        /// <summary>
        /// 运镖处理类
        /// </summary>
        public RENLABEX.Ui.UiMainOperaBtnLogic UiMainOperaBtnLogic
		{
			// The property has only a getter, so callers can reach the handler but cannot replace
			// it through this property.
			get
			{
				// If the constructor throws, the assignment never runs and the field stays null.
				// The next read then tries construction again.
				if(m_aUiMainOperaBtnLogic == null)
				{
					// Like the panorama map handler, this one is built with this module as its
					// owner.
					m_aUiMainOperaBtnLogic = new RENLABEX.Ui.UiMainOperaBtnLogic(this);
				}
				// Returns the cached reference. Any state the handler keeps internally lives as
				// long as the field holds it.
				return m_aUiMainOperaBtnLogic;
			}
		}

        /// <summary>
        /// 古玩鉴宝处理类
        /// </summary>
        public RENLABEX.Ui.UiAntiqueCollectLogic UiAntiqueCollectLogic
        {
            // The property name and the backing field name differ (m_aAntiqueCollectLogic). Follow
            // the field when tracing where the handler is stored.
            get
            {
                if (m_aAntiqueCollectLogic == null)
                {
                    // Construction happens only inside this branch, so the handler exists only
                    // after some code has read this property.
                    m_aAntiqueCollectLogic = new RENLABEX.Ui.UiAntiqueCollectLogic(this);
                }
                // Every read after the first returns the object built in the branch above.
                return m_aAntiqueCollectLogic;
            }
        }

        /// <summary>
        /// 古玩鉴宝 - 鉴定选择界面 处理类
        /// </summary>
        public RENLABEX.Ui.UiAuthenticateSelectLogic UiAuthenticateSelectLogic
        {
            // Same create-once pattern as the other handlers in this region, with its own backing
            // field.
            get
            {
                if (m_aAuthenticateSelectLogic == null)
                {
                    // Built with this module. Reading this getter does not build the antique
                    // collect handler, and reading that one does not build this.
                    m_aAuthenticateSelectLogic = new RENLABEX.Ui.UiAuthenticateSelectLogic(this);
                }
                // Returns the single stored instance.
                return m_aAuthenticateSelectLogic;
            }
        }

        /// <summary>
        /// 照片
        /// </summary>
        public RENLABEX.Ui.UiPhotoLogic UiPhoto
        {
            // The property is named UiPhoto, but what it returns is a UiPhotoLogic instance held
            // in m_aUiPhotoLogic.
            get
            {
                if (m_aUiPhotoLogic == null)
                {
                    // The photo handler receives this module as its constructor argument.
                    m_aUiPhotoLogic = new RENLABEX.Ui.UiPhotoLogic(this);
                }
                // Later reads of UiPhoto return this same object.
                return m_aUiPhotoLogic;
            }
        }

        /// <summary>
        /// 视频
        /// </summary>
        public RENLABEX.Ui.UiVideoLogic UiVideo
        {
            // Named UiVideo but returns a UiVideoLogic instance, stored in m_aUiVideoLogic.
            get
            {
                if (m_aUiVideoLogic == null)
                {
                    // Built once with this module. Any work done in the constructor happens on the
                    // first read, not when the module is created.
                    m_aUiVideoLogic = new RENLABEX.Ui.UiVideoLogic(this);
                }
                // Returns the stored handler.
                return m_aUiVideoLogic;
            }
        }
        
      

        /// <summary>
        /// 通用Tips 业务逻辑处理
        /// </summary>
        public RENLABEX.Ui.UiCommonTalkNoticeLogic UiCommonTalkNoticeLogic
        {
            get
            {
                // The null-first comparison behaves exactly like m_aUiCommonTalkNoticeLogic ==
                // null.
                if (null == m_aUiCommonTalkNoticeLogic)
                {
                    // Constructed with this module on the first read only.
                    m_aUiCommonTalkNoticeLogic = new RENLABEX.Ui.UiCommonTalkNoticeLogic(this);
                }

                // Returns the same notice handler on every read once it is built.
                return m_aUiCommonTalkNoticeLogic;
            }
        }
        
        /// <summary>
        /// 按钮
        /// </summary>
        /// <summary>
        /// This instance is separate from UIMainWndTransmitButton, although both are
        /// UiOrganOpratingLogic.
        /// </summary>
        public RENLABEX.Ui.UiOrganOpratingLogic UIMainWndButton
        {
            get
            {
                if (m_uiMainWndButton == null)
                {
                    // The main window buttons are built with this module as owner, and the result
                    // goes only into m_uiMainWndButton.
                    m_uiMainWndButton = new RENLABEX.Ui.UiOrganOpratingLogic(this);
                }
                return m_uiMainWndButton;
            }
        }
        /// <summary>
        /// 传送按钮
        /// </summary>
        /// <summary>
        /// This property has the same type as UIMainWndButton but its own instance. Each button set
        /// keeps its own state.
        /// </summary>
        public RENLABEX.Ui.UiOrganOpratingLogic UIMainWndTransmitButton
        {
            get
            {
                if (m_uiMainWndTransmitButton == null)
                {
                    // Stores into m_uiMainWndTransmitButton. Writing to the wrong field here would
                    // merge the two button sets into one object.
                    m_uiMainWndTransmitButton = new RENLABEX.Ui.UiOrganOpratingLogic(this);
                }
                // Returns the transmit button handler.
                return m_uiMainWndTransmitButton;
            }
        }

        /// <summary>
        /// Npc对话窗口
        /// </summary>
        public RENLABEX.Ui.UiNpcArchiveLogic UiNpcArchiveLogic
        {
            get
            {
                if (m_uiNpcArchiveLogic == null)
                {
                    // The NPC archive handler receives this module.
                    m_uiNpcArchiveLogic = new RENLABEX.Ui.UiNpcArchiveLogic(this);
                }
                // Returns the cached NPC handler.
                return m_uiNpcArchiveLogic;
            }
        }


        /// <summary>
        /// 福利界面
        /// </summary>
        public RENLABEX.Ui.UiWelfareLogic UiWelfareWndLogic        
        {
            get
            {
                // The backing field is named m_uiUiWelfareLogic, with a doubled Ui, while the
                // property is UiWelfareWndLogic.
                if (m_uiUiWelfareLogic == null)
                {
                    // Built with this module on first read.
                    m_uiUiWelfareLogic = new RENLABEX.Ui.UiWelfareLogic(this);
                }
                return m_uiUiWelfareLogic;
            }        
        }
     
        /// <summary>
        /// 系统活动
        /// </summary>
        public RENLABEX.Ui.UiActivityLogic UIActivityLogic
        {
            get
            {
                // The activity handler follows the same lazy pattern as the others.
                if (m_uiActivityLogic == null)
                {
                    m_uiActivityLogic = new RENLABEX.Ui.UiActivityLogic(this);
                }
                // Returns the stored activity handler.
                return m_uiActivityLogic;
            }
        }
        
        /// <summary>
        /// 功能通知处理类
        /// </summary>
        public UiFunctionNoticeLogic FunctionNoticeLogic
        {
            get
            {
                if (m_UiFunctionNoticeLogic == null)
                {
                    // This handler takes no owner in its constructor, unlike most handlers here,
                    // so it is not given this module.
                    m_UiFunctionNoticeLogic = new UiFunctionNoticeLogic();
                }
                // Returns the handler that was built without an owner.
                return m_UiFunctionNoticeLogic;
            }
        }

        /// <summary>
        /// 装备对比视觉差预处理界面，背景
        /// </summary>
        public RENLABEX.Ui.UiItemCompareDiffBackgroundLogic ItemCompareDiffBackgroundLogic
        {
            get
            {
                if (m_UiItemCompareDiffBackgroundLogic == null)
                {
                    // This handler is built with CGameMaster.Instance.MoudlePlay, not with this.
                    // If a second CMoudlePlay existed, the handler would be tied to the master's
                    // module, not to the one that created it.
                    m_UiItemCompareDiffBackgroundLogic = new RENLABEX.Ui.UiItemCompareDiffBackgroundLogic(CGameMaster.Instance.MoudlePlay);
                }
                // The handler stays bound to whatever CGameMaster.Instance.MoudlePlay returned on
                // the first read. If that value changes later, the handler is not rebuilt.
                return m_UiItemCompareDiffBackgroundLogic;
            }
        }


        /// <summary>
        /// 好友主界面
        /// </summary>
        public RENLABEX.Ui.UiFriendMainLogic FriendMainLogic
        {
            get
            {
                if (m_UiFriendMainLogic == null)
                {
                    // The friend main handler is built with this module. The friend list handler
                    // below is built without one.
                    m_UiFriendMainLogic = new RENLABEX.Ui.UiFriendMainLogic(this);
                }
                // Returns the cached friend main handler.
                return m_UiFriendMainLogic;
            }
        }


        /// <summary>
        /// 好友列表
        /// </summary>
        public RENLABEX.Ui.UiFriendListLogic FriendListLogic
        {
            get
            {
                if (m_FriendListLogic == null )
                {
                    // This handler is constructed without the module reference.
                    m_FriendListLogic = new RENLABEX.Ui.UiFriendListLogic();
                }
                // Returns the ownerless friend list handler built on the first read.
                return m_FriendListLogic;
            }
        }

        
        /// <summary>
        /// 个人信息
        /// </summary>
        public RENLABEX.Ui.UiPersonalInfoLogic PersonalInfoLogic
        {
            get
            {
                if(m_PersonalInfoLogic==null)
                {
                    // This handler is constructed without the module reference.
                    m_PersonalInfoLogic = new RENLABEX.Ui.UiPersonalInfoLogic();
                }
                // Returns the cached personal info handler.
                return m_PersonalInfoLogic;
            }
        }

        /// <summary>
        /// 33贺礼领取详情界面
        /// </summary>
        public RENLABEX.Ui.UiPlayerObtainGiftDetailsLogic PlayerObtainGiftDetailsLogic
        {
            get
            {
                if (m_PlayerObtainGiftDetailsLogic == null)
                {
                    // Built with this module on first read.
                    m_PlayerObtainGiftDetailsLogic = new RENLABEX.Ui.UiPlayerObtainGiftDetailsLogic(this);
                }
                // Returns the gift details handler.
                return m_PlayerObtainGiftDetailsLogic;
            }
        }

        /// <summary>
        /// 出售古玩界面
        /// </summary>
        public RENLABEX.Ui.UiSellAntiqueLogic SellAntiqueLogic
        {
            get
            {
                if (m_UiSellAntiqueLogic == null)
                {
                    // The sell-antique handler is built with this module. It is a different type
                    // and field from the antique collect and all-do handlers.
                    m_UiSellAntiqueLogic = new RENLABEX.Ui.UiSellAntiqueLogic(this);
                }
                // Returns the single sell-antique handler.
                return m_UiSellAntiqueLogic;
            }
        }

        /// <summary>
        /// 潜能评分界面
        /// </summary>
        public UiSelfLevelUpLogic SelfLevelUpLogic
        {
            get
            {
                if (m_UiSelfLevelUpLogic == null)
                {
                    // Built with no constructor argument, like the friend list handler.
                    m_UiSelfLevelUpLogic = new UiSelfLevelUpLogic();
                }
                return m_UiSelfLevelUpLogic;
            }
        }

        /// <summary>
        /// A lazily built tips handler that takes no owner argument.
        /// </summary>
        public RENLABEX.Ui.UiTopGradeTipsLogic TopGradeTipsLogic
        {
            get
            {
                if (m_UiTopGradeTipsLogic == null)
                {
                    // Construction runs only when m_UiTopGradeTipsLogic is null.
                    m_UiTopGradeTipsLogic = new RENLABEX.Ui.UiTopGradeTipsLogic();
                }
                return m_UiTopGradeTipsLogic;
            }
        }
        /// <summary>
        /// A lazily built horn chat handler that receives this module.
        /// </summary>
        public RENLABEX.Ui.UiHornChatLogic UIHornChatLogic
        {
            get
            {
                if (m_uiHornChatLogic == null)
                {
                    m_uiHornChatLogic = new RENLABEX.Ui.UiHornChatLogic(this);
                }
                return m_uiHornChatLogic;
            }
        }

        /// <summary>
        /// Uses its own type and field, separate from UIHornChatLogic, so reading one getter never
        /// builds the other.
        /// </summary>
        public RENLABEX.Ui.UiHornChatNoticeLogic UIHornChatNoticeLogic
        {
            get
            {
                if (m_uiHornChatNoticeLogic == null)
                {
                    // Built with this module on first read.
                    m_uiHornChatNoticeLogic = new RENLABEX.Ui.UiHornChatNoticeLogic(this);
                }
                return m_uiHornChatNoticeLogic;
            }
        }

        /// <summary>
        /// 赠送礼物界面
        /// </summary>
        public RENLABEX.Ui.UiGiveGiftLogic GiveGiftLogic
        {
            get
            {
                if (m_UiGiveGiftLogic == null)
                {
                    // The give-gift handler takes no owner argument.
                    m_UiGiveGiftLogic = new RENLABEX.Ui.UiGiveGiftLogic();
                }
                return m_UiGiveGiftLogic;
            }
        }

        /// <summary>
        /// The friendship handler is built lazily with no constructor argument.
        /// </summary>
        public RENLABEX.Ui.UiFriendShipLogic FriendShipLogic
        {
            get
            {
                if (m_UiFriendShipLogic == null)
                {
                    // This object is separate from the friend list and friend main handlers; each
                    // has its own field.
                    m_UiFriendShipLogic = new RENLABEX.Ui.UiFriendShipLogic();
                }
                return m_UiFriendShipLogic;
            }
        }

        /// <summary>
        /// 低血量预警
        /// </summary>
        /// <summary>
        /// The public property has the m_ prefix, and the backing field is _LowHPWarningLogic.
        /// </summary>
        public RENLABEX.Ui.UiLowHPWarningLogic m_LowHPWarningLogic
        {
            get
            {
                // Any assignment must target _LowHPWarningLogic, because the property has no
                // setter.
                if (_LowHPWarningLogic == null)
                {
                    // Built with no constructor argument on the first read.
                    _LowHPWarningLogic = new RENLABEX.Ui.UiLowHPWarningLogic();
                }
                return _LowHPWarningLogic;
            }
        }
        /// <summary>
        /// 创角界面——选择阵营
        /// </summary>
        public UiCreateRoleSelectCampLogic CreateRoleSelectCampLogic
        {
            get
            {
                if (m_UiCreateRoleSelectCampLogic == null)
                {
                    // This handler is built with the CGameMaster singleton, not with this module.
                    // Its constructor takes the master, unlike the handlers that take the module.
                    m_UiCreateRoleSelectCampLogic = new UiCreateRoleSelectCampLogic(CGameMaster.Instance);
                }
                // Once built, this handler keeps the master reference it was given and is returned
                // unchanged on later reads.
                return m_UiCreateRoleSelectCampLogic;
            }
        }

        /// <summary>
        /// 帮派建筑介绍界面
        /// </summary>
        public RENLABEX.Ui.UiUnionBuildingIntroduceLogic UnionBuildingIntroduceLogic
        {
            get
            {
                if (m_UiUnionBuildingIntroduceLogic == null)
                {
                    // The union building introduction handler takes no owner argument.
                    m_UiUnionBuildingIntroduceLogic = new RENLABEX.Ui.UiUnionBuildingIntroduceLogic();
                }
                return m_UiUnionBuildingIntroduceLogic;
            }
        }

       /// <summary>
        /// 帮派科技界面
        /// </summary>
        public RENLABEX.Ui.UiUnionTechnologyLogic UnionTechnologyLogic
        {
            get
            {
                if (m_UiUnionTechnologyLogic == null)
                {
                    // The union technology handler takes this module, unlike the building
                    // introduction handler just above.
                    m_UiUnionTechnologyLogic = new RENLABEX.Ui.UiUnionTechnologyLogic(this);
                }
                return m_UiUnionTechnologyLogic;
            }
        }

	    /// <summary>
	    /// 章节进度界面逻辑
	    /// </summary>
        public RENLABEX.Ui.UiChapterProgressMainLogic ChapterProgressMainLogic
        {
            get
            {
                if (m_UiChapterProgressMainLogic == null)
                {
                    // Built with this module on the first read.
                    m_UiChapterProgressMainLogic = new RENLABEX.Ui.UiChapterProgressMainLogic(this);
                }
                return m_UiChapterProgressMainLogic;
            }
        }

        /// <summary>
        /// 向附近玩家组队界面
        /// </summary>
        public RENLABEX.Ui.UiInviteTeamLogic InviteTeamLogic
        {
            get
            {
                if (m_UiInviteTeamLogic == null)
                {
                    // The invite-team handler receives this module.
                    m_UiInviteTeamLogic = new RENLABEX.Ui.UiInviteTeamLogic(this);
                }
                return m_UiInviteTeamLogic;
            }
        }

        /// <summary>
        /// 帮派宴会
        /// </summary>
        public RENLABEX.Ui.UiUnionPartyInfoLogic UnionPartyMainInfoLogic
        {
            get
            {
                if (m_UnionPartyMainInfoLogic == null)
                {
                    // The property is named UnionPartyMainInfoLogic, but the type is
                    // UiUnionPartyInfoLogic. Both refer to the one object held in
                    // m_UnionPartyMainInfoLogic.
                    m_UnionPartyMainInfoLogic = new RENLABEX.Ui.UiUnionPartyInfoLogic(this);
                }
                return m_UnionPartyMainInfoLogic;
            }
        }

        /// <summary>
        /// 帮派工资界面
        /// </summary>
        public RENLABEX.Ui.UiUnionSalaryLogic UnionSalaryLogic
        {
            get
            {
                if (m_UnionSalaryLogic == null)
                {
                    // The salary handler is built with this module.
                    m_UnionSalaryLogic = new RENLABEX.Ui.UiUnionSalaryLogic(this);
                }
                return m_UnionSalaryLogic;
            }
        }

        /// <summary>
        /// 帮派Boss详细信息
        /// </summary>

        public RENLABEX.Ui.UiUnionBossDetilInfoLogic UnionBossDetilInfoLogic
        {
            get
            {
                if (m_UnionBossDetilInfoLogic == null)
                {
                    // The boss detail handler takes no owner argument; names such as Detil are
                    // used as they stand.
                    m_UnionBossDetilInfoLogic = new RENLABEX.Ui.UiUnionBossDetilInfoLogic();
                }
                return m_UnionBossDetilInfoLogic;
            }
        }



        /// <summary>
        /// A lazily built boss fight handler with no owner argument. The type name begins
        /// Uiunionboss in lower case.
        /// </summary>
        public RENLABEX.Ui.UiunionbossFightLogic UnionbossFightLogic
        {
            get
            {
                if (m_unionbossFightLogic == null)
                {
                    // Construction happens only when the field is still null.
                    m_unionbossFightLogic = new RENLABEX.Ui.UiunionbossFightLogic();
                }
                return m_unionbossFightLogic;
            }
        }

        /// <summary>
        /// 帮派副本战斗结算界面
        /// </summary>
        public RENLABEX.Ui.UiUnionbossResultLogic UnionbossResultLogic
        {
            get
            {
                if (m_UnionbossResultLogic == null)
                {
                    // The boss result handler is built with no argument.
                    m_UnionbossResultLogic = new RENLABEX.Ui.UiUnionbossResultLogic();
                }
                return m_UnionbossResultLogic;
            }
        }

        /// <summary>
        /// 帮派BOSS 总伤害榜
        /// </summary>
        public RENLABEX.Ui.UiUnionBossRewardLogic UnionBossRewardLogic
        {
            get
            {
                if (m_UnionBossRewardLogic == null)
                {
                    // The reward handler takes no argument and is kept for later reads.
                    m_UnionBossRewardLogic = new RENLABEX.Ui.UiUnionBossRewardLogic();
                }
                return m_UnionBossRewardLogic;
            }
        }

        //帮派Boss击杀排行榜
        public RENLABEX.Ui.UiUnionBossRankListLogic UnionBossRankListLogic
        {
            get
            {
                if(m_UnionBossRankListLogic == null)
                {
                    // The kill ranking handler is built on first read, with no owner argument.
                    m_UnionBossRankListLogic = new RENLABEX.Ui.UiUnionBossRankListLogic();
                }
                return m_UnionBossRankListLogic;
            }
        }

        /// <summary>
        /// 帮派Boss山贼窝积分榜
        /// </summary>

        public RENLABEX.Ui.UiUnionHurtListRankLogic UnionHurtListRankLogic
        {
            get
            {
                if (m_UnionHurtListRankLogic == null)
                {
                    // The hurt-list rank handler is a separate object from the kill ranking
                    // handler above.
                    m_UnionHurtListRankLogic = new RENLABEX.Ui.UiUnionHurtListRankLogic();
                }
                return m_UnionHurtListRankLogic;
            }
        }

        /// <summary>
        /// 帮派BOss奖励预告界面
        /// </summary>
        public RENLABEX.Ui.UiUnionNoticeBossStarLogic UnionNoticeBossStarLogic
        {
            get
            {
                if (m_UiUnionNoticeBossStarLogic == null)
                {
                    // The boss notice handler takes no owner argument.
                    m_UiUnionNoticeBossStarLogic = new RENLABEX.Ui.UiUnionNoticeBossStarLogic();
                }
                return m_UiUnionNoticeBossStarLogic;
            }
        }

        /// <summary>
        /// 帮派护送奖励面板
        /// </summary>
        public RENLABEX.Ui.UiUnionEscortEffectLogic UnionEscortEffectLogic
        {
            get
            {
                if (m_UiUnionEscortEffectLogic == null)
                {
                    // Unlike most union boss handlers, the escort effect handler is built with
                    // this module.
                    m_UiUnionEscortEffectLogic = new RENLABEX.Ui.UiUnionEscortEffectLogic(this);
                }
                return m_UiUnionEscortEffectLogic;
            }
        }


        /// <summary>
        /// 获取获得多个物品的处理类
        /// </summary>
        public RENLABEX.Ui.UiGetMulit_ItemLogic GetMulit_ItemLogic
        {
            get
            {
                if (m_GetMulit_ItemLogic == null)
                {
                    // The property and type names spell Mulit as they stand. The handler takes no
                    // owner argument.
                    m_GetMulit_ItemLogic = new RENLABEX.Ui.UiGetMulit_ItemLogic();
                }
                return m_GetMulit_ItemLogic;
            }
        }
        /// <summary>
        /// 背包 快速分解处理类
        /// </summary>
        public RENLABEX.Ui.UiBagQuickDecomposeLogic UiQuickDecomposeLogic
        {
            get
            {
                if (m_UiQuickDecomposeLogic == null)
                {
                    // The property is UiQuickDecomposeLogic, while the type is
                    // UiBagQuickDecomposeLogic. It is built with this module.
                    m_UiQuickDecomposeLogic = new RENLABEX.Ui.UiBagQuickDecomposeLogic(this);
                }
                return m_UiQuickDecomposeLogic;
            }
        }

        /// <summary>
        /// This instance is separate from UiAntiqueAllDoSellLogic, although both are
        /// UiAntiqueAllDoLogic.
        /// </summary>
        public RENLABEX.Ui.UiAntiqueAllDoLogic UiAntiqueAllDoAppraisalLogic
        {
            get
            {
                if (m_uiAntiqueAllDoAppraisalLogic == null)
                {
                    // Built with this module and stored only in the appraisal field.
                    m_uiAntiqueAllDoAppraisalLogic = new RENLABEX.Ui.UiAntiqueAllDoLogic(this);
                }
                // Returns the appraisal instance, never the sell instance.
                return m_uiAntiqueAllDoAppraisalLogic;
            }
        }
        /// <summary>
        /// This property has the same type as UiAntiqueAllDoAppraisalLogic but its own field and
        /// instance. Sell state and appraisal state therefore never share one object.
        /// </summary>
        public RENLABEX.Ui.UiAntiqueAllDoLogic UiAntiqueAllDoSellLogic
        {
            get
            {
                if (m_uiAntiqueAllDoSellLogic == null)
                {
                    // Built with the same constructor as the appraisal handler, but stored in
                    // m_uiAntiqueAllDoSellLogic.
                    m_uiAntiqueAllDoSellLogic = new RENLABEX.Ui.UiAntiqueAllDoLogic(this);
                }
                return m_uiAntiqueAllDoSellLogic;
            }
        }
        /// <summary>
        /// A lazily built handler for appraisal results, separate from both all-do handlers.
        /// </summary>
        public RENLABEX.Ui.UiAntiqueAllDoAppraisalResultLogic UiAntiqueAllDoAppraisalResultLogic
        {
            get
            {
                if (m_uiAntiqueAllDoAppraisalResultLogic == null)
                {
                    // Receives this module on first read.
                    m_uiAntiqueAllDoAppraisalResultLogic = new RENLABEX.Ui.UiAntiqueAllDoAppraisalResultLogic(this);
                }
                return m_uiAntiqueAllDoAppraisalResultLogic;
            }
        }

        /// <summary>
        /// A lazily built title handler that receives this module.
        /// </summary>
        public RENLABEX.Ui.UiTitleMainLogic UITitleMainLogic
        {
            get
            {
                if (m_uiTitleMainLogic == null)
                {
                    m_uiTitleMainLogic = new RENLABEX.Ui.UiTitleMainLogic(this);
                }
                return m_uiTitleMainLogic;
            }
        }

        /// <summary>
        /// The type is spelled UIDoubleExpLogic, while the property uses UiDoubleExpLogic.
        /// </summary>
        public RENLABEX.Ui.UIDoubleExpLogic UiDoubleExpLogic
        {
            get
            {
                if (m_uiDoubleExpLogic == null)
                {
                    // Built with this module on first read.
                    m_uiDoubleExpLogic = new RENLABEX.Ui.UIDoubleExpLogic(this);
                }
                return m_uiDoubleExpLogic;
            }
        }
        ///炼化
        public RENLABEX.Ui.UiMountsRefitComponentWindowLogic MountsRefitComponentWindowLogic
        {
            // Creates the mount refit component handler on first read.
            get
            {
                if (m_uiMountsRefitComponentWindowLogic == null)
                {
                    // Receives this module, like most handlers in this region.
                    m_uiMountsRefitComponentWindowLogic = new RENLABEX.Ui.UiMountsRefitComponentWindowLogic(this);

                }
                return m_uiMountsRefitComponentWindowLogic;
            }
        }
        ///天梯组队匹配loading界面
        public RENLABEX.Ui.UiLadderTeamMatchLoadingLogic LadderTeamMatchLoadingLogic
        {
            // Creates the ladder team match loading handler on first read and keeps it.
            get
            {
                if (m_uiLadderTeamMatchLoadingLogic == null)
                {
                    // Built with this module.
                    m_uiLadderTeamMatchLoadingLogic = new RENLABEX.Ui.UiLadderTeamMatchLoadingLogic(this);

                }
                return m_uiLadderTeamMatchLoadingLogic;
            }
        }

        /// <summary>
        /// GS切换界面
        /// </summary>

        public RENLABEX.Ui.UiGsChangeLogic UiGsChangeLogic
        {
            // A lazily built handler for the GS change screen.
            get
            {
                if(m_uiGsChangeLogic == null)
                {
                    // Receives this module; later reads skip this branch.
                    m_uiGsChangeLogic = new RENLABEX.Ui.UiGsChangeLogic(this);
                }
                return m_uiGsChangeLogic;
            }
        }

        /// <summary>
        /// 拼图系统
        /// </summary>
        public RENLABEX.Ui.UiJigsawLogic UIJigsaw
        {
            get
            {
                // The jigsaw handler takes no owner argument.
                if (m_uiJigsaw == null)
                {
                    m_uiJigsaw = new RENLABEX.Ui.UiJigsawLogic();
                }
                return m_uiJigsaw;
            }
        }



        /// <summary>
        /// A lazily built questionnaire handler with no owner argument.
        /// </summary>
        public RENLABEX.Ui.UiQuestionnaireLogic UIQuestionnaire
        {
            get {
                if (m_UiQuestionnaire == null)
                {
                    // Construction runs once, when m_UiQuestionnaire is null.
                    m_UiQuestionnaire = new RENLABEX.Ui.UiQuestionnaireLogic();
                }
                return m_UiQuestionnaire;
            }
            
        }
        /// <summary>
        /// 传功界面
        /// </summary>
        public RENLABEX.Ui.UiUnionTeachMemberListLogic UiUnionTeachMemberLogic
        {
            get
            {
                if (m_uiUnionTeachMemberListLogic == null)
                {
                    // The property name drops "List", but the type and field keep it.
                    m_uiUnionTeachMemberListLogic = new RENLABEX.Ui.UiUnionTeachMemberListLogic(this);
                }
                return m_uiUnionTeachMemberListLogic;
            }
        }

        /// <summary>
        /// 帮派关系详情
        /// </summary>
        public RENLABEX.Ui.UiUnionRelationshipDetailLogic UiUnionRelationshipDetailsLogic
        {
            get
            {
                if (m_uiUiUnionRelationshipDetailLogic == null)
                {
                    // The field name has a doubled Ui (m_uiUiUnionRelationshipDetailLogic).
                    m_uiUiUnionRelationshipDetailLogic = new RENLABEX.Ui.UiUnionRelationshipDetailLogic(this);
                }
                return m_uiUiUnionRelationshipDetailLogic;
            }
        }

        /// <summary>
        /// 帮派关系列表
        /// </summary>
        public RENLABEX.Ui.UiUnionRelationshipListLogic UiUnionRelationshipListViewLogic
        {
            get
            {
                if (m_uiUnionRelationshipListLogic == null)
                {
                    // The property adds "View", but the field and type are the relationship list
                    // handler.
                    m_uiUnionRelationshipListLogic = new RENLABEX.Ui.UiUnionRelationshipListLogic(this);
                }
                return m_uiUnionRelationshipListLogic;
            }
        }

        /// <summary>
        /// 搜索直购商品界面
        /// </summary>
        public RENLABEX.Ui.UiPayMoneyLogic PayMoneyLogic
        {
            get
            {
                if (m_UiPayMoneyLogic == null)
                {
                    // The pay-money handler is built with this module.
                    m_UiPayMoneyLogic = new RENLABEX.Ui.UiPayMoneyLogic(this);
                }
                return m_UiPayMoneyLogic;
            }
        }

        /// <summary>
        /// 帮派活动
        /// </summary>
        public RENLABEX.Ui.UiUnionOperationActivityLogic UnionOperationActivityLogic
        {
            get
            {
                if (m_UiUnionOperationActivityLogic == null)
                {
                    // The union operation activity handler is built with this module.
                    m_UiUnionOperationActivityLogic = new RENLABEX.Ui.UiUnionOperationActivityLogic(this);
                }
                return m_UiUnionOperationActivityLogic;
            }
        }

        /// <summary>
        /// 运营活动_周运营活动
        /// </summary>
        public RENLABEX.Ui.UiOperateActivityLogic OperateActivityLogic
        {
            get
            {
                if (m_UiOperateActivityLogic == null)
                {
                    // This UI handler takes no argument. It is distinct from the
                    // LogicOperateActivity subsystem lower down, which has its own field and type.
                    m_UiOperateActivityLogic = new RENLABEX.Ui.UiOperateActivityLogic();
                }
                return m_UiOperateActivityLogic;
            }
        }

        /// <summary>
        /// 帮战MVP界面
        /// </summary>
        public RENLABEX.Ui.UiUnionWarMVPWndLogic UnionWarMVPWndLogic
        {
            get
            {
                if (m_UiUnionWarMvpWndLogic == null)
                {
                    // The field uses Mvp, while the type uses MVP. It is built with this module.
                    m_UiUnionWarMvpWndLogic = new RENLABEX.Ui.UiUnionWarMVPWndLogic(this);
                }
                return m_UiUnionWarMvpWndLogic;
            }
        }

        /// <summary>
        /// 战场MVP界面
        /// </summary>
        public RENLABEX.Ui.UiBattlefieldMVPTipsWindowLogic UnionBattlefieldMVPTipsWindowLogic
        {
            get
            {
                if (m_UiBattlefieldMVPTipsWindowLogic == null)
                {
                    // The property says Union, but the type is UiBattlefieldMVPTipsWindowLogic. It
                    // is built with this module.
                    m_UiBattlefieldMVPTipsWindowLogic = new RENLABEX.Ui.UiBattlefieldMVPTipsWindowLogic(this);
                }
                return m_UiBattlefieldMVPTipsWindowLogic;
            }
        }

        /// <summary>
        /// 帮战进入其他帮派界面
        /// </summary>
        public RENLABEX.Ui.UiUnionWarVisitOtherUnionLogic UnionWarVisitOtherUnionLogic
        {
            get
            {
                if (m_UiUnionWarVisitOtherUnionLogic == null)
                {
                    // The visit-other-union handler receives this module.
                    m_UiUnionWarVisitOtherUnionLogic = new RENLABEX.Ui.UiUnionWarVisitOtherUnionLogic(this);
                }
                return m_UiUnionWarVisitOtherUnionLogic;
            }
        }

        /// <summary>
        /// 转盘活动界面
        /// </summary>
        public RENLABEX.Ui.UiOperateLuckWheelLogic LuckWheelLogic
        {
            get
            {
                if (m_LuckWheelLogic == null)
                {
                    // The luck wheel handler is stored in m_LuckWheelLogic and built with this
                    // module.
                    m_LuckWheelLogic = new RENLABEX.Ui.UiOperateLuckWheelLogic(this);
                }
                return m_LuckWheelLogic;
            }
        }

        /// <summary>
        /// 角色改名界面
        /// </summary>
        public RENLABEX.Ui.UiChangeNameLogic ChangeNameLogic
        {
            get
            {
                if (m_ChangeNameLogic == null)
                {
                    // The change-name handler takes no owner argument.
                    m_ChangeNameLogic = new RENLABEX.Ui.UiChangeNameLogic();
                }
                return m_ChangeNameLogic;
            }
        }
      
        /// <summary>
        /// 帮派新职位界面
        /// </summary>
        public RENLABEX.Ui.UiUnionJobDescriptionLogic UnionJobDescriptionLogic
        {
            get
            {
                if (m_UiUnionJobDescriptionLogic == null)
                {
                    // The job description handler receives this module.
                    m_UiUnionJobDescriptionLogic = new RENLABEX.Ui.UiUnionJobDescriptionLogic(this);
                }
                return m_UiUnionJobDescriptionLogic;
            }
        }
        /// <summary>
        /// 帮派界面
        /// </summary>
        public RENLABEX.Ui.UiUnionMainLogic UnionMainLogic
        {
            get
            {
                if (m_UiUnionMainLogic == null)
                {
                    // The union main handler receives this module. It is separate from every other
                    // union handler field in this region.
                    m_UiUnionMainLogic = new RENLABEX.Ui.UiUnionMainLogic(this);
                }
                return m_UiUnionMainLogic;
            }
        }

        /// <summary>
        /// 显示帮派大活动列表和时间Logic
        /// </summary>
        public RENLABEX.Ui.UiUnionBigActiviteLogic UnionBigActiviteLogic
        {
            get
            {
                if (m_UiUnionBigActiviteLogic == null)
                {
                    // The big-activity handler is built with this module; names are used as they
                    // stand.
                    m_UiUnionBigActiviteLogic = new RENLABEX.Ui.UiUnionBigActiviteLogic(this);
                }
                return m_UiUnionBigActiviteLogic;
            }
        }

        /// <summary>
        /// 颠峰新功能资讯
        /// </summary>
        public RENLABEX.Ui.UiPeakNewFuncWndLogic PeakNewFuncWndLogic
        {
            get
            {
                if (m_UiPeakNewFuncWndLogic == null)
                {
                    // The peak new-function handler is built with this module.
                    m_UiPeakNewFuncWndLogic = new RENLABEX.Ui.UiPeakNewFuncWndLogic(this);
                }
                return m_UiPeakNewFuncWndLogic;
            }
        }
        /// <summary>
        /// 临时系统入口容器界面
        /// </summary>
        public RENLABEX.Ui.UiTempSystemEnterLogic TempSystemEnterLogic
        {
            get
            {
                if (m_UiTempSystemEnterLogic == null)
                {
                    // The temporary system entry handler is built with this module on first read.
                    m_UiTempSystemEnterLogic = new RENLABEX.Ui.UiTempSystemEnterLogic(this);
                }
                return m_UiTempSystemEnterLogic;
            }
        }

        /// <summary>
        /// GM派对界面
        /// </summary>
        public RENLABEX.Ui.UiGMPartyMainLogic UiGMPartyMainLogic
        {
            get
            {
                if (m_uiGMPartyMainLogic == null)
                {
                    // The GM party UI handler is separate from the LogicGMParty subsystem below,
                    // which is only read from its field and never built here.
                    m_uiGMPartyMainLogic = new RENLABEX.Ui.UiGMPartyMainLogic(this);
                }
                return m_uiGMPartyMainLogic;
            }
        }

        /// <summary>
        /// 埋藏宝藏界面
        /// </summary>
        public RENLABEX.Ui.UiBuriedTreasureLogic BuriedTreasureLogic
        {
            get
            {
                if (m_UiBuriedTreasureLogic == null)
                {
                    // The buried treasure UI handler is separate from the BuriedTreasure subsystem
                    // property, which returns its own field.
                    m_UiBuriedTreasureLogic = new RENLABEX.Ui.UiBuriedTreasureLogic(this);
                }
                return m_UiBuriedTreasureLogic;
            }
        }

        /// <summary>
        /// 宝藏选道具界面
        /// </summary>
        public RENLABEX.Ui.UiBuriedTreasureChooseAntiqueLogic UiBuriedTreasureChooseAntiqueLogic
        {
            get
            {
                if (m_uiBuriedTreasureChooseAntiqueLogic == null)
                {
                    // The choose-antique handler for buried treasure is built with this module.
                    m_uiBuriedTreasureChooseAntiqueLogic = new RENLABEX.Ui.UiBuriedTreasureChooseAntiqueLogic(this);
                }
                return m_uiBuriedTreasureChooseAntiqueLogic;
            }
        }

        /// <summary>
        /// VIP每日赠礼界面
        /// </summary>
        public RENLABEX.Ui.UiVipDayGiftLogic UiVipDayGiftLogic
        {
            get
            {
                if (m_UiVipDayGiftLogic == null)
                {
                    // The VIP daily gift handler is built with this module on first read.
                    m_UiVipDayGiftLogic = new RENLABEX.Ui.UiVipDayGiftLogic(this);
                }
                return m_UiVipDayGiftLogic;
            }
        }

        #endregion
        /// <summary>
        /// Only this partial class can assign this property, because the setter is private. Until
        /// it is assigned, it reads as null.
        /// </summary>
        public RENLABEX.Game.CLogicLuckCat LogicLuckCat { get; private set; }

        /// <summary>
        /// Only this partial class can assign this property, because the setter is private. Until
        /// it is assigned, it reads as null.
        /// </summary>
        public RENLABEX.Game.CLogic16Word Logic16Word { get; private set; }  // 16人物图词
        #region

        /// <summary>
        /// The getters in this region return fields assigned elsewhere in this partial class. They
        /// create nothing, so a read before initialization yields null.
        /// </summary>
        public CGameMaster Master
        {
            // Returns this module's own stored master field. It does not read CGameMaster.Instance
            // as the two handlers above do.
            get { return m_aGameMaster; }
        }

       

		/// <summary>
		/// A plain pass-through of the stored field, with no null check and no construction.
		/// </summary>
		public CLogicCommercialize LogicCommercialize
        {
            get { return m_aLogicCommercialize; }
        }

		/// <summary>
		/// Returns m_iRoleInfo as stored. A read before assignment gives null.
		/// </summary>
		public CRoleInfo RoleInfo
        {
            get { return m_iRoleInfo;  }
        }

		/// <summary>
		/// Pass-through of the VLine subsystem field.
		/// </summary>
		public CLogicVLine LogicVLine
        {
            get { return m_aLogicVLine; }
        }

		/// <summary>
		/// Pass-through. Reading this does not create or start the treasure subsystem.
		/// </summary>
		public CLogicTreasure LogicTreasure
        {
            get { return m_aLogicTreasure; }
        }

		/// <summary>
		/// Returns the stored world object. Code that reads it before assignment must handle null.
		/// </summary>
		public CWorldPlay World
        {
            get { return m_iWorld; }
        }

		
        public CLogicFieldBoss LogicFieldBoss
        {
            get
            {
                // Returns the field unchanged. The getter cannot build the field bo)ss subsystem.
                return m_iLogicFieldBoss;
            }
        }

       
        public CLogicRedBag LogicRedBag
        {
            get
            {
                // Returns the red bag subsystem field as it stands.
                return m_iLogicRedBag;
            }
        }

        /// <summary>
        /// 移动逻辑
        /// </summary>
		public CLogicMove MoveLoigc
        {
            get
            {
                // The property name MoveLoigc is used as it stands. Renaming it would change every
                // call site that reads it.
                return m_iLogicMove;
            }
        }

        /// <summary>
        /// 战斗逻辑
        /// </summary>
		public CLogicFight FightLogic
        {
            get
            {
                // Returns the fight subsystem field without checking for null.
                return m_iLogicFight;
            }
        }

        /// <summary>
        /// 交互目标逻辑
        /// </summary>
		public CLogicInteractionAim InteractionAimLogic
        {
            get
            {
                // Pass-through of the interaction aim field.
                return m_iLogicInteractionAim;
            }
        }

        /// <summary>
        /// 组队逻辑
        /// </summary>
		public CLogicTeam TeamLogic
        {
            get
            {
                // Returns the team subsystem field as stored.
                return m_iLogicTeam;
            }
        }

        /// <summary>
        /// 寻路逻辑
        /// </summary>
		public CLogicFindAcupoint FindAcupointLogic
        {
            get
            {
                // Returns the stored acupoint-finding field.
                return m_iLogicFindAcupoint;
            }
        }

        /// <summary>
        /// 副本逻辑
        /// </summary>
		public CLogicInstance InstanceLogic
        {
            get
            {
                // CLogicInstance is a separate type and field from CLogicDungeon further down.
                return m_iLogicInstance;
            }
        }

        /// <summary>
        /// 道具逻辑
        /// </summary>
        public CLogicItem ItemLogic
        {
            get
            {
                // Returns the item subsystem field.
                return m_iLogicItem;
            }
        }

        /// <summary>
        /// 游戏Ui逻辑
        /// </summary>
        public CLogicUi LogicUi
        {
            get
            {
                // Returns the UI subsystem field. It is distinct from the screen handlers in the
                // first region, which this getter neither builds nor returns.
                return m_iLogicUi;
            }
        }

        /// <summary>
        /// 自动战斗逻辑
        /// </summary>
        public CLogicAutoFight LogicAutoFight
        {
            get
            {
                // Pass-through of the auto-fight field.
                return m_iLogicAutoFight;
            }
        }

        /// <summary>
        /// 社交逻辑
        /// </summary>
        public CLogicSocial SocialLogic
        {
            get
            {
                // Returns the social subsystem field as stored.
                return m_iLogicSocial;
            }
        }


        /// <summary>
        /// 龙脉逻辑
        /// </summary>
        public CLogicDragonVein LogicDragonVein
        {
            get
            {
                // CLogicDragonVein is a different type and field from CLogicUnionDragonVein below.
                return m_iLogicDragonVein;
            }
        }

        /// <summary>
        /// 帮派战逻辑
        /// </summary>
        public CLogicUnionWar LogicUnionWar
        {
            get
            {
                // Returns the union war field. The new union war subsystem is held in a separate
                // field.
                return m_iLogicUnionWar;
            }
        }

        /// <summary>
        /// Pass-through of m_aLogicNewUnionWar.
        /// </summary>
        public CLogicNewUnionWar LogicNewUnionWar
        {
            get { return m_aLogicNewUnionWar; }
        }
        /// <summary>
        /// Returns the collection system field.
        /// </summary>
        public CLogicCollectionSystem LogicCollectionSystem
        {
            get { return m_aLogicCollectionSystem; }
        }
        /// <summary>
        /// Returns the eight diagram field.
        /// </summary>
        public CLogicEightDiagram LogicEightDiagram
        {
            get { return m_aLogicEightDiagram; }
        }
        /// <summary>
        /// 远征逻辑
        /// </summary>
        public CLogicExpedition LogicExpedition
        {
            get
            {
                // Returns the expedition field as stored.
                return m_iLogicExpedition;
            }
        }


        /// <summary>
        /// 邮件逻辑
        /// </summary>
        public CLogicMail LogicMail
        {
            get
            {
                // Returns the mail subsystem field without building it.
                return m_iLogicMail;
            }
        }


        /// <summary>
        /// 任务逻辑
        /// </summary>
        public CLogicTask LogicTask
        {
            get
            {
                // Returns the task subsystem field.
                return m_iLogicTask;
            }
        }

        /// <summary>
        /// Npc逻辑
        /// </summary>
        public CLogicNpc LogicNpc
        {
            get
            {
                // Returns the NPC subsystem field.
                return m_iLogicNpc;
            }
        }

        /// <summary>
        /// 工会逻辑
        /// </summary>
        public CLogicUnion LogicUnion
        {
            get
            {
                // Returns the union subsystem field.
                return m_iLogicUnion;
            }
        }


        /// <summary>
        /// 获取运营派对逻辑
        /// </summary>
        public CLogicGMParty LogicGMParty
        {
            get
            {
                // The field name m_aLoginGMParty reads Login rather than Logic; it is used here as
                // it stands.
                return m_aLoginGMParty;
            }
        }

        /// <summary>
        /// 委托逻辑
        /// </summary>
        public CLogicDelegation LogicDelegation
        {
            get
            {
                // Returns the delegation field.
                return m_aLogicDelegation;
            }
        }
        /// <summary>
        /// 副本逻辑
        /// </summary>
        public CLogicDungeon LogicDungeon
        {
            get
            {
                // Returns the dungeon field, which is kept apart from InstanceLogic.
                return m_aLogicDungeon;
            }
        }
        /// <summary>
        /// 古玩逻辑
        /// </summary>
        public CLogicAntique LogicAntique
        {
            get
            {
                // Returns the antique subsystem field. The antique UI handlers above hold their
                // own objects.
                return m_aLogicAntique;
            }
        }


        /// <summary>
        /// 成就逻辑
        /// </summary>
        public CLogicAchievement LogicAchievement
        {
            get
            {
                // Returns the achievement field.
                return m_aLogicAchievement;
            }
        }

        /// <summary>
        /// 道具快捷键
        /// </summary>
        public CLogicQuickUse LogicQuickUse
        {
            get
            {
                // Returns the quick-use field.
                return m_iLogicQuickUse;
            }
        }

        /// <summary>
        /// 脚本逻辑
        /// </summary>
        public CLogicScript LogicScript
        {
            get
            {
                // Returns the script subsystem field.
                return m_aLogicScript;
            }
        }

        /// <summary>
        /// 坐骑逻辑
        /// </summary>
        public CLogicMount LogicMount
        {
            get
            {
                // Returns the mount subsystem field.
                return m_aLogicMount;
            }
        }


        /// <summary>
        /// Pass-through of the stamp field.
        /// </summary>
        public CLogicStamp LogicStamp
        {
            get
            {
                return m_aLogicStamp;
            }
        }

        /// <summary>
        /// 天梯逻辑
        /// </summary>
        public CLogicLadder LogicLadder
        {
            get
            {
                // Returns the ladder field.
                return m_aLogicLadder;
            }
        }

        /// <summary>
        /// 福利
        /// </summary>
        public CLogicWelfare LogicWelfare
        {
            get
            {
                // Returns the welfare subsystem field. UiWelfareWndLogic above is a separate
                // object.
                return m_aLogicWelfare;
            }
        }

        /// <summary>
        /// 背饰逻辑
        /// </summary>
        public CLogicBackWing LogicBackWing
        {
            get
            {
                // Returns m_aLogicBackWing, which is a different field and type from LogicWing
                // below.
                return m_aLogicBackWing;
            }
        }

        /// <summary>
        /// 活动
        /// </summary>
        public CLogicActivity LogicActivity
        {
            get
            {
                // Returns the activity subsystem field, separate from UIActivityLogic.
                return m_aLogicActivity;
            }
        }

        /// <summary>
        /// 红点逻辑
        /// </summary>
        public CLogicRedPoint LogicRedPoint
        {
            get
            {
                // Returns the red point field.
                return m_aLogicRedPoint;
            }
        }

        /// <summary>
        /// Pass-through of the timer field.
        /// </summary>
        public CLogicTimer LogicTimer
        {
            get
            {
                return m_aLogicTimer;
            }
        }

        /// <summary>
        /// The field lacks the a/i prefix used by most fields here; the getter returns it
        /// unchanged.
        /// </summary>
        public CLogicExploration ExplorationLogic
        {
            get
            {
                return m_LogicExploration;
            }
        }

        /// <summary>
        /// 各种团队逻辑
        /// </summary>
        public CLogicDragonTeamManager DragonLogic
        {
            get
            {
                // Returns m_DragonLogic, which is typed as the dragon team manager.
                return m_DragonLogic;
            }
        }

        /// <summary>
        /// Returns m_aSamsara unchanged.
        /// </summary>
        public CLogicSamsara SamsaraLogic
        {
            get { return m_aSamsara; }
        }
        /// <summary>
        /// 飞升相关
        /// </summary>
        public CLogicTransmigration TransmigrationLogic
        {
            // Returns m_aTransmigration unchanged.
            get { return m_aTransmigration; }
        }

        /// <summary>
        /// Returns m_aLogicHornor, whose spelling differs from the property name.
        /// </summary>
        public CLogicHonor HonorLogic
        {
            get { return m_aLogicHornor; }
        }

        /// <summary>
        /// Pass-through of the follow field.
        /// </summary>
        public CLogicFollow FollowLogic
        {
            get { return m_aLogicFollow; }
        }
        /// <summary>
        /// Pass-through of the pet field.
        /// </summary>
        public CLogicPet PetLogic
        {
            get { return m_aLogicPet; }
        }
        /// <summary>
        /// Returns the union dragon vein field.
        /// </summary>
        public CLogicUnionDragonVein LogicUnionDragonVein
        {
            get { return m_aLogicUnionDragonVein; }
        }

        /// <summary>
        /// Returns the career change field.
        /// </summary>
        public CLogicRoleChangeCareer LogicRoleChangeCareer
        {
            get { return m_aLogicRoleChangeCareer; }
        }

        /// <summary>
        /// Returns the cross battle field.
        /// </summary>
        public CLogicCrossBattle LogicCrossBattle
        {
            get { return m_aLogicCrossBattle; }
        }

        /// <summary>
        /// The subsystem field is separate from TopGradeTipsLogic, the screen handler above.
        /// </summary>
        public CLogicTopGrade TopGradeLogic
        {
            get { return m_aLogicTopGrade; }
        }
        /// <summary>
        /// Returns the gift subsystem field, separate from the gift UI handlers.
        /// </summary>
        public CLogicGift GiftLogic
        {
            get { return m_aLogicGift; }
        }
        /// <summary>
        /// Returns m_aAstrotech unchanged.
        /// </summary>
        public CLogicAstrotech AstrotechLogic
        {
            get { return m_aAstrotech; }
        }
        /// <summary>
        /// Returns m_aSaintbeast unchanged.
        /// </summary>
        public CLogicSaintbeast LogicSaintbeast
        {
            get { return m_aSaintbeast; }
        }
        /// <summary>
        /// 国宝系统逻辑
        /// </summary>
        public CLogicNationalTreasure NationalTreasureLogic
        {
            // Returns the national treasure field.
            get { return m_aLogicNationalTreasure; }
        }

        ///体验官系统
        public CLogicTrial TrialLogic
        {
            // Returns the trial field, separate from NewTrialLogic.
            get { return m_aLogicTrial; }
        }

        /// 职业试炼系统逻辑
        public CLogicProfession ProfessionLogic
        {
            // Returns the profession field.
            get { return m_aLogicProfession; }
        }

        /// 运营活动逻辑
        public CLogicOperateActivity LogicOperateActivity
        {
            // This is the only subsystem getter in this region that creates its object on first
            // read. The other subsystem getters return their field as it stands and may return
            // null before setup.
            get
            {
                // Example: the first read finds null, builds a CLogicOperateActivity, stores it
                // and returns it. Later reads return that object, so this getter never yields
                // null.
                if (m_LogicOperateActivity == null)
                {
                    // Built with no constructor argument, unlike most UI handlers, which receive
                    // this module.
                    m_LogicOperateActivity = new CLogicOperateActivity();
                }
                // Returns the stored subsystem, which is never null once this getter has run.
                return m_LogicOperateActivity;
            }
        }
        /// <summary>
        /// Returns m_LogicMedal as stored.
        /// </summary>
        public CLogicMedal LogicMedal
        {
            get { return m_LogicMedal; }
        }
        /// <summary>
        /// The type name starts ClogicUnionMedal, with a lower-case l, and is used as it stands.
        /// </summary>
        public ClogicUnionMedal LogicUnionMedal
        {
            get { return m_LogicUnionMedal; }
        }
        /// 角色首充逻辑
        /// <summary>
        /// Like the screen handlers above, this handler is created on the first read and then
        /// reused.
        /// </summary>
        public RENLABEX.Ui.UiFirstRechargeLogic FirstRechargeLogic
        {
            get
            {
                if (m_FirstRechargeLogic == null)
                {
                    // Built with this module on the first read.
                    m_FirstRechargeLogic = new RENLABEX.Ui.UiFirstRechargeLogic(this);
                }
                // Returns the cached first-recharge handler.
                return m_FirstRechargeLogic;
            }
        }

        /// 背饰逻辑
        public CLogicWing LogicWing
        {
            get
            {
                // Returns m_aLogicWing. It is separate from the back-wing field above, although
                // both carry the same Chinese label.
                return m_aLogicWing;
            }
        }


        /// <summary>
        /// Pass-through of the world boss field.
        /// </summary>
        public CLogicWorldBoss LogicWorldBoss
        {
            get
            {
                return m_aLogicWorldBoss;
            }
        }

        /// <summary>
        /// Returns the equipment break-through field.
        /// </summary>
        public CLogicEquipBreakThrough LogicEquipBreakThrough
        {
            get { return m_aLogicEquipBreakThrough; }
        }


        /// <summary>
        /// Returns the offline game field.
        /// </summary>
        public CLogicOffLineGame LogicOffLineGame
        {
            get { return m_aLogicOffLineGame; }
        }


        /// <summary>
        /// 模板系统逻辑
        /// </summary>
        public CLogicTemplateSystem LogicTemplateSys
        {
            // Returns the template system field; the property name is shortened to
            // LogicTemplateSys.
            get { return m_aLogicTemplateSys; }
        }

        /// <summary>
        /// Returns m_aLogicNewTrial, kept apart from the older trial field.
        /// </summary>
        public CLogicNewTrial NewTrialLogic
        {
            get { return m_aLogicNewTrial; }
        }

        /// <summary>
        /// 埋藏宝藏逻辑
        /// </summary>
        public CLogicBuriedTreasure BuriedTreasure
        {
            // Returns the buried treasure subsystem field, separate from the BuriedTreasureLogic
            // handler.
            get { return m_aLogicBuriedTreasure; }
        }

        public CLogicBingYong LogicBingYong
        {
            get
            {
                // Returns m_LogicBingYong as stored.
                return m_LogicBingYong;
            }
        }

        public CLogicSoloWar LogicSoloWar
        {
            get
            {
                // Returns m_LogicSoloWar as stored. Like most getters in this region, it can
                // return null before assignment.
                return m_LogicSoloWar;
            }
        }
        #endregion
    }
}
