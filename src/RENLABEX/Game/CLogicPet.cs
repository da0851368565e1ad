/*
 * Holds the client copy of the player's creatures and turns server replies into changes to that
 * copy, to UI screens and to red-point badges. Create registers one handler per message id with
 * ATPackage and hooks item, coin and dispatch-data events. Release removes the same set and clears
 * the data, and RegisterRoleInfoEvents must be called separately once RoleInfo exists. Send
 * methods only build and send requests. Handle methods find creatures by SpriteID in m_arrPetList,
 * update them in place, sort or mark a sort, recompute badges and then raise the public delegate
 * fields that screens subscribe to. The battle team is built from the login message and read by
 * many badge checks. The soul slot, field-guide and bag lists are rebuilt whole from their list
 * replies and patched by the single-action replies.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 精灵业務邏輯層;
    /// 精靈系統;精灵在游戏中称之为『精灵』;
    /// 任务对象：
    /// 1.将各精灵类的聚合在这里，负责服务器端消息的解析，利用精灵类进行逻辑处理，更新精灵数据,在根据更新后的精灵数据让
    /// 精灵界面展示正确的内容,玩家的操作回传服务器,等待服务器消息更新精灵数据,更新界面,再次回传服务器,形成一个闭环;
    /// 2.持有当前拥有的精灵列表;
    /// 3.持有当前出战队伍
    /// </summary>
    public class CLogicPet : CLogicBase
    {
        #region UpdatePetCompleteParam();
        /// <summary>
        /// 1.合成，分解，加成功刷新，List精灵详细数据
        /// </summary>
        public delegate void DelegateUpdatePetCompleteParam(string strSpriteID, E_PetUpdateParamType eType);
        /// <summary>
        /// This is a public delegate field, not an event, so outside code that assigns with =
        /// replaces every other subscriber; += is needed to share it. Most handlers raise it with
        /// the affected SpriteID. They pass null when the change covers the whole list or only a
        /// badge, and the E_PetUpdateParamType says which operation finished.
        /// </summary>
        public DelegateUpdatePetCompleteParam EventUpdatePetCompleteParam;
        #endregion

        #region ComparePetProperty()
        /// <summary>
        /// Only HandlePetCultivateResult raises this. It passes the cultivated creature's id and a
        /// comparison object that already holds the before and after stats and both fight values.
        /// </summary>
        public delegate void DelegateComparePetProperty(string strSpriteID, CComparePetProperty aModel);
        public DelegateComparePetProperty EventComparePetProperty;
        #endregion

        #region ComparePetListParam();
        /// <summary>
        /// 2.合成，分解 无精灵详细数据 List精灵简单数据
        /// </summary>
        public delegate void DelegateComparePetListParam();
        /// <summary>
        /// This is raised after a simple-list reply has been merged and fully sorted. SendPetParam
        /// also raises it straight from memory once that list is cached, so listeners cannot tell a
        /// fresh reply from a cached answer.
        /// </summary>
        public DelegateComparePetListParam EventComparePetListParam;
        #endregion

        #region UpdatePetBattleState();
        /// <summary>
        /// 3.修改出战状态
        /// </summary>
        public delegate void DelegateUpdatePetBattleState();
        /// <summary>
        /// This fires last in a successful battle-state reply, after model states, team slots,
        /// fetters, sort order and three badges are updated, so listeners read settled data.
        /// </summary>
        public DelegateUpdatePetBattleState EventUpdatePetBattleState;
        #endregion

        #region UpdatePetLeader();
        /// <summary>
        /// 4,修改队长
        /// </summary>
        public delegate void DelegateUpdatePetLeader();
        /// <summary>
        /// This fires only when the leader change belongs to the local role. Changes for other
        /// players still reload that player's sprite model but raise nothing here.
        /// </summary>
        public DelegateUpdatePetLeader EventUpdatePetLeader;
        #endregion

        #region SavePetSkillStudy()
        /// <summary>
        /// This gets the creature's SpriteID and bePlacedIndex from the learn reply, raised after
        /// the model has taken the new skill set and after the general update event.
        /// </summary>
        public delegate void DelegateSavePetSkillStudy(string strSpriteId, int nPetSkillPos);
        public DelegateSavePetSkillStudy EventSavePetSkillStudy;
        #endregion

        #region CompoundResult(int nPetModelId
        /// <summary>
        /// 合成精灵消息回调
        /// </summary>
        public delegate void DelegatCompoundResult(int nPetModelId);
        /// <summary>
        /// This gets the compounded model id. The id has already been added to the ownership
        /// history if that history was loaded and did not hold it yet.
        /// </summary>
        public DelegatCompoundResult EventCompoundResult;
        #endregion

		#region RefreshArchive(int nPetModelId)
		/// <summary>
		/// 刷新图鉴信息回调
		/// </summary>
		public delegate void DelegatRefreshArchive();
		/// <summary>
		/// This is raised after HandleArchiveResult rebuilds both caches. SendPetArchive also
		/// raises it directly when both caches are already filled.
		/// </summary>
		public DelegatRefreshArchive EventRefreshArchive;
		#endregion

        #region RefreshPetJqueryrotate();
        /// <summary>
        /// 刷新精灵培养信息回调
        /// </summary>
        public delegate void DelegatRefreshPetJqueryrotate();
        /// <summary>
        /// This is raised after the draw pool reply, after a successful draw, and from
        /// SendPetDrawParam once pool info is cached, so it may fire without any server traffic.
        /// </summary>
        public DelegatRefreshPetJqueryrotate EventPetJqueryrotate;
        #endregion

        #region RefreshPetSkillConciseSetUpLock()
        public delegate void DelegatRefreshPetSkillConciseSetUpLock(string strPetSpriteId);
        /// <summary>
        /// This is raised with the creature's id once its lock position has changed and its pending
        /// reroll result has been dropped.
        /// </summary>
        public DelegatRefreshPetSkillConciseSetUpLock EventRefreshPetSkillConciseSetUpLoc;
        #endregion

        #region RefreshUpFormationTime();
        /// <summary>
        /// 刷新阵型信息回调
        /// </summary>
        public delegate void DelegateRefreshPetList();
        /// <summary>
        /// Each of the three formation replies (up, down, level up) raises this on success, after
        /// the affected models are refreshed or removed.
        /// </summary>
        public DelegateRefreshPetList EventRefreshPetListChange;
        #endregion

        #region FormationUpLevel();
        public delegate void DelegateFormationUpLevel();
        /// <summary>
        /// Only the formation level-up reply raises this, right after EventRefreshPetListChange.
        /// </summary>
        public DelegateFormationUpLevel EventFormationUpLevel;
        #endregion

        #region UpFormationSuccess()
        public delegate void DelegateFormationUpFormation(int PosId);
        /// <summary>
        /// This gets the positionIndex echoed in the up-formation reply. It fires after the bag
        /// creature has been removed from the owned list.
        /// </summary>
        public DelegateFormationUpFormation EventUpFormationSuccess;
        #endregion

        #region GhostPetExtendsResult()
        /// <summary>
        /// 吞噬的回调
        /// </summary>
        /// <param name="strInheritID"></param>
        /// <param name="strTargetID"></param>
        public delegate void DelegateGhostPetExtendsResult(string strInheritID, string strTargetID);
        /// <summary>
        /// This gets both ids taken from the reply itself, so it fires even if neither creature was
        /// found locally.
        /// </summary>
        public DelegateGhostPetExtendsResult EventGhostPetExtend;
        #endregion

        #region EventGetSoulPetListParam()
        public delegate void DelegateGetSoulPetListParam();
        /// <summary>
        /// This is raised after the soul list has been replaced from the 2316 reply and sorted.
        /// </summary>
        public DelegateGetSoulPetListParam EventGetSoulPetListParam;
        #endregion

        #region EventOpenPetSoulHole()
        public delegate void DelegateOpenPetSoulHole(bool isOpenLock, CPetWarSoulHoleInfo targetSoulHoleInfo);
        /// <summary>
        /// The bool is true for an unlocked slot (2340 reply) and false after a put-on or take-off
        /// (2324 reply). The slot passed is the updated object from the soul list and is never null
        /// when this fires.
        /// </summary>
        public DelegateOpenPetSoulHole EventOpenPetSoulHole;
        #endregion

        #region EventRefreshPetSoulFieldGuide()
        public delegate void DelegatRefreshPetSoulFieldGuide();
        /// <summary>
        /// This is raised after the field-guide list is replaced from the 2318 reply and sorted.
        /// </summary>
        public DelegatRefreshPetSoulFieldGuide EventRefreshPetSoulFieldGuide;
        #endregion

        #region EventRefreshPetSoulCombine()
        public delegate void DelegatRefreshPetSoulCombine();
        /// <summary>
        /// This is raised after the 2343 reply has replaced the same field-guide list, without
        /// sorting.
        /// </summary>
        public DelegatRefreshPetSoulCombine EventRefreshPetSoulCombine;
        #endregion

        #region EventCombinePetWarSprite()
        public delegate void DelegateCombinePetWarSprite(int combineSoulId);
        /// <summary>
        /// This gets the compounded soul id after its field-guide entry is marked and a new unworn,
        /// level-0 bag entry has been added.
        /// </summary>
        public DelegateCombinePetWarSprite EventCombinePetWarSprite;
        #endregion

        #region EventRefreshPetSoulBackPack()
        public delegate void DelegatRefreshPetSoulBackPack();
        /// <summary>
        /// This is raised after the bag list is replaced from the 2322 reply.
        /// </summary>
        public DelegatRefreshPetSoulBackPack EventRefreshPetSoulBackPack;
        #endregion

        #region EventPetSoulLevelUp()
        public delegate void DelegatePetSoulLevelUp(int soulId, int soulLevel);
        /// <summary>
        /// This gets the soul id and its new level after the bag entry and the first slot holding
        /// that soul have been updated.
        /// </summary>
        public DelegatePetSoulLevelUp EventPetSoulLevelUp;
        #endregion

        #region EventUpdatePetSoulPower()
        public delegate void DelegateUpdatePetSoulPower(int petId, int soulPower);
        /// <summary>
        /// This fires with the reply's pet id and power even when no soul entry matched that id.
        /// </summary>
        public DelegateUpdatePetSoulPower EventUpdatePetSoulPower;
        #endregion

        #region EventDelegateWarSpriteBackResult()
        public delegate void DelegateWarSpriteBackResult(int backSoulId);
        /// <summary>
        /// This gets the returned soul id after its field-guide entry is marked and its bag entry
        /// removed.
        /// </summary>
        public DelegateWarSpriteBackResult EventDelegateWarSpriteBackResult;
        #endregion
     

        /// <summary>
        /// This is set once a simple-list reply has been merged. While it is true, SendPetParam
        /// answers from memory. Create and ClearParam reset it, so a reconnect fetches the list
        /// again.
        /// </summary>
        private bool bSendPetParam = false;
        /// <summary>
        /// This is a dirty flag. Handlers that change a model set it instead of sorting at once,
        /// and PetParamSort clears it after its next sort. ClearParam does not reset it.
        /// </summary>
        private bool bRefreshPetSort = false;
        /// <summary>
        /// This is set when draw pool info has arrived, from the login message or the 1225 reply.
        /// While it is true, SendPetDrawParam raises EventPetJqueryrotate instead of sending a
        /// request.
        /// </summary>
        private bool bSendPetJqueryrotate = false;


        #region public;
        /// <summary>
        /// 所在过程;
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Every lazily built UI object below is made with this same instance, so screens and this
        /// logic share one MoudlePlay.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// This only stores the owner. The lists and message handlers appear in Create, so members
        /// that touch m_arrPetList without a null check (FindByPetModelID, HandlePetParam) need
        /// Create to have run first.
        /// </summary>
        public CLogicPet(CMoudlePlay aMoudlePlay) { this.m_iMoudlePlay = aMoudlePlay; }
        /// <summary>
        /// 精灵拥有列表
        /// </summary>
        private List<CPetModel> m_arrPetList;
        //出战队伍信息;
        private CPetBattleInfo m_PetBattleTeam;
		/// <summary>
		/// 玩家拥有过的精灵ModelID
		/// </summary>
		private List<int> m_arrPetHavePetModelId;
		/// <summary>
		/// This holds model ids that currently have enough fragments to compound. A non-empty list
		/// turns the collection-book badge on. It is filled at login and kept in step by
		/// RefreshPetArchiveRedPoint.
		/// </summary>
		private List<int> m_ltPetCompoundRedPoint;
        /// <summary>
        /// These are the two draw pools. Their getters make them on first use, and ClearParam calls
        /// Release on them instead of dropping them, so the same objects live until this object is
        /// discarded.
        /// </summary>
        private PetJqueryrotate m_aPetLowJqueryrotate;
        private PetJqueryrotate m_aPetHighJqueryrotate;
        /// <summary>
        /// This is rebuilt by HandleArchiveResult and kept sorted by nId descending. It stays null
        /// until the first reply and returns to null after ClearPetArchiveInfo.
        /// </summary>
        private List<RENLABEX.Data.PetNeedItemModel> m_arrPetArchiveInfo;
		
        /// <summary>
        /// 升级提示
        /// </summary>
        public bool bPetIsUpLevel = false;

        /// <summary>
        /// This is the one effect sound started by PlayAudio. StopAudio destroys it before a new
        /// one can start.
        /// </summary>
        private CAudioHelper aAudioHelper;

        /// <summary>
        /// The three soul lists are replaced whole by their list replies and patched by
        /// single-action replies. Their getters create an empty list on demand.
        /// </summary>
        private List<CPetWarSoulSpriteInfo> cPetWarSoulSpriteInfoList;//精灵异魂信息
        private List<CPetSoulSpriteInfo> cPetSoulFieldGuideSpriteInfoList;//精灵异魂识录信息
        private List<CPetSoulSpriteBagInfo> cPetSoulBackPackSpriteInfoList;//精灵异魂背包信息
        #endregion
        #region ui objs;
        /// <summary>
        /// Each UI field below stays null until its getter is first read. It is then built once and
        /// kept, and Release does not drop these objects.
        /// </summary>
        private RENLABEX.Ui.UiPetBreakThroughLogic m_uiPetBreakThroughLogic;
        private RENLABEX.Ui.UiPetCultivateDetailsLogic m_uiPetCultivateDetailsLogic;
        private RENLABEX.Ui.UiPetFetterLogic m_uiPetFetterLogic;
        private RENLABEX.Ui.UiPetFuseLogic m_uiPetFuseLogic;
        private RENLABEX.Ui.UiPetFuseSucceedLogic m_uiPetFuseSucceedLogic;
        private RENLABEX.Ui.UiPetMainLogic m_uiPetMainLogic;
        private RENLABEX.Ui.UiPetReincarnLogic m_uiPetReincarnLogic;
        private RENLABEX.Ui.UiPetResolveLogic m_uiPetResolveLogic;
        private RENLABEX.Ui.UiPetSetNameLogic m_uiPetSetNameLogic;
        private RENLABEX.Ui.UiPetSetUpBattleLogic m_uiPetSetUpBattleLogic;
        private RENLABEX.Ui.UiPetDetailsLogic m_uiPetDetailsLogic;
        private RENLABEX.Ui.UiPetArchiveLogic m_uiPetArchiveLogic;
        private RENLABEX.Ui.UiPetLeaderSkillDetailsLogic m_uiPetLeaderSkillDetailsLogic;
        private RENLABEX.Ui.UiPetLookOtherPetDetailsLogic m_uiPetLookOtherPetDetailsLogic;
        private RENLABEX.Ui.UiPetSkillConciseLogic m_uiPetSkillConciseLogic;
        private RENLABEX.Ui.UiPetStudySkillLogic m_uiPetStudySkillLogic;
        private RENLABEX.Ui.UiPetSubdueLogic m_uiPetSubdueLogic;
        private RENLABEX.Ui.UiPetDrawCardLogic m_uiDrawCardLogic;
        private RENLABEX.Ui.UiPetInheritLogic m_iUiPetInheritLogic;
        private RENLABEX.Ui.UiPetTacticalFormationLogic m_uiTacticalFormationLigic;
        private RENLABEX.Ui.UiPetFormationPropLogic m_uiPetFormationPropLogic;
        private RENLABEX.Ui.UiPetSelectPetLogic m_uiPetSelectPetLogic;
        private RENLABEX.Ui.UiPetDispatchChooseLogic m_uiPetDispatchChooseLogic;
        private RENLABEX.Ui.UiPetDispatchMainLogic m_uiPetDispatchMainLogic;
        private RENLABEX.Ui.UIPetDispatchDataLogic m_uiPetDispatchDataLogic;
        private RENLABEX.Ui.UiPetWarSoulLogic m_uiPetWarSoulLogic;
        private RENLABEX.Ui.UiPetWarSoulFieldGuideLogic m_uiPetWarSoulFieldGuideLogic;
        private RENLABEX.Ui.UiPetWarSoulCombineLogic m_uiPetWarSoulCombineLogic;
        private RENLABEX.Ui.UiPetWarSoulCombinePopupLogic m_uiPetWarSoulCombinePopupLogic;
        private RENLABEX.Ui.UiPetWarSoulBackPackLogic m_uiPetWarSoulBackPackLogic;
        private RENLABEX.Ui.UiPetWarSoulBuffViewLogic m_uiPetWarSoulBuffViewLogic;
        private RENLABEX.Ui.UiPetComposeSelectPerLogic m_uiPetComposeSelectPerLogic;
        private RENLABEX.Ui.UiPetJewelSkillLogic m_uiPetJewelSkillLogic;
        private RENLABEX.Ui.UipetIncreaseSkillJewelLogic m_uipetIncreaseSkillJewelLogic;
        private RENLABEX.Ui.UiPetJewelCanEffectLogic m_UiPetJewelCanEffectLogic;
        public RENLABEX.Ui.UiPetSelectPetLogic UIPetSelectPetLogic
        {
            get
            {
                // All UI getters here use this pattern. So any code that merely checks IsShowing
                // through a getter, such as ClosePetUiScene, also creates the object.
                if (m_uiPetSelectPetLogic == null)
                {
                    m_uiPetSelectPetLogic = new RENLABEX.Ui.UiPetSelectPetLogic(this.MoudlePlay);
                }
                return m_uiPetSelectPetLogic;
            }
        }
        public RENLABEX.Ui.UiPetInheritLogic UIPetInheritLogic
        {
            get
            {
                if (m_iUiPetInheritLogic == null)
                {
                    m_iUiPetInheritLogic = new RENLABEX.Ui.UiPetInheritLogic(this.MoudlePlay);
                }
                return m_iUiPetInheritLogic;
            }
        }      
        public RENLABEX.Ui.UiPetDrawCardLogic UIDrawCardLogic
        {
            get
            {
                if (m_uiDrawCardLogic == null)
                {
                    m_uiDrawCardLogic = new RENLABEX.Ui.UiPetDrawCardLogic(this.MoudlePlay);
                }
                return m_uiDrawCardLogic;
            }
        }
        public RENLABEX.Ui.UiPetSubdueLogic UIPetSubdueLogic
        {
            get
            {
                if (m_uiPetSubdueLogic == null)
                {
                    m_uiPetSubdueLogic = new RENLABEX.Ui.UiPetSubdueLogic(this.MoudlePlay);
                }
                return m_uiPetSubdueLogic;
            }
        }
        public RENLABEX.Ui.UiPetStudySkillLogic UIPetStudySkillLogic
        {
            get
            {
                if (m_uiPetStudySkillLogic == null)
                {
                    m_uiPetStudySkillLogic = new RENLABEX.Ui.UiPetStudySkillLogic(this.MoudlePlay);
                }
                return m_uiPetStudySkillLogic;
            }
        }
        public RENLABEX.Ui.UiPetSkillConciseLogic UIPetSkillConciseLogic
        {
            get
            {
                if (m_uiPetSkillConciseLogic == null)
                {
                    m_uiPetSkillConciseLogic = new RENLABEX.Ui.UiPetSkillConciseLogic(this.MoudlePlay);
                }
                return m_uiPetSkillConciseLogic;
            }
        }     
        public RENLABEX.Ui.UiPetLookOtherPetDetailsLogic UIPetLookOtherPetDetailsLogic
        {
            get
            {
                if (m_uiPetLookOtherPetDetailsLogic == null)
                {
                    m_uiPetLookOtherPetDetailsLogic = new RENLABEX.Ui.UiPetLookOtherPetDetailsLogic(this.MoudlePlay);
                }
                return m_uiPetLookOtherPetDetailsLogic;
            }
        }
        public RENLABEX.Ui.UiPetLeaderSkillDetailsLogic UIPetLeaderSkillDetailsLogic
        {
            get
            {
                if (m_uiPetLeaderSkillDetailsLogic == null)
                {
                    m_uiPetLeaderSkillDetailsLogic = new RENLABEX.Ui.UiPetLeaderSkillDetailsLogic(this.MoudlePlay);
                }
                return m_uiPetLeaderSkillDetailsLogic;
            }
        }
        public RENLABEX.Ui.UiPetArchiveLogic UIPetArchiveLogic
        {
            get
            {
                if (m_uiPetArchiveLogic == null)
                {
                    m_uiPetArchiveLogic = new RENLABEX.Ui.UiPetArchiveLogic(this.MoudlePlay);
                }
                return m_uiPetArchiveLogic;
            }
        }
        public RENLABEX.Ui.UiPetDetailsLogic UIPetDetailsLogic
        {
            get
            {
                if (m_uiPetDetailsLogic == null)
                {
                    m_uiPetDetailsLogic = new RENLABEX.Ui.UiPetDetailsLogic(this.MoudlePlay);
                }
                return m_uiPetDetailsLogic;
            }
        }
        public RENLABEX.Ui.UiPetBreakThroughLogic UIPetBreakThroughLogic
        {
            get
            {
                if (m_uiPetBreakThroughLogic == null)
                {
                    m_uiPetBreakThroughLogic = new RENLABEX.Ui.UiPetBreakThroughLogic(this.MoudlePlay);
                }
                return m_uiPetBreakThroughLogic;
            }
        }
        public RENLABEX.Ui.UiPetCultivateDetailsLogic UIPetCultivateDetailsLogic
        {
            get
            {
                if (m_uiPetCultivateDetailsLogic == null)
                {
                    m_uiPetCultivateDetailsLogic = new RENLABEX.Ui.UiPetCultivateDetailsLogic(this.MoudlePlay);
                }
                return m_uiPetCultivateDetailsLogic;
            }
        }
        public RENLABEX.Ui.UiPetFetterLogic UIPetFetterLogic
        {
            get
            {
                if (m_uiPetFetterLogic == null)
                {
                    m_uiPetFetterLogic = new RENLABEX.Ui.UiPetFetterLogic(this.MoudlePlay);
                }
                return m_uiPetFetterLogic;
            }
        }
        public RENLABEX.Ui.UiPetFuseLogic UIPetFuseLogic
        {
            get
            {
                if (m_uiPetFuseLogic == null)
                {
                    m_uiPetFuseLogic = new RENLABEX.Ui.UiPetFuseLogic(this.MoudlePlay);
                }
                return m_uiPetFuseLogic;
            }
        }
        public RENLABEX.Ui.UiPetFuseSucceedLogic UIPetFuseSucceedLogic
        {
            get
            {
                if (m_uiPetFuseSucceedLogic == null)
                {
                    m_uiPetFuseSucceedLogic = new RENLABEX.Ui.UiPetFuseSucceedLogic(this.MoudlePlay);
                }
                return m_uiPetFuseSucceedLogic;
            }
        }
        public RENLABEX.Ui.UiPetMainLogic UIPetMainLogic
        {
            get
            {
                if (m_uiPetMainLogic == null)
                {
                    m_uiPetMainLogic = new RENLABEX.Ui.UiPetMainLogic(this.MoudlePlay);
                }
                return m_uiPetMainLogic;
            }
        }
        public RENLABEX.Ui.UiPetReincarnLogic UIPetReincarnLogic
        {
            get
            {
                if (m_uiPetReincarnLogic == null)
                {
                    m_uiPetReincarnLogic = new RENLABEX.Ui.UiPetReincarnLogic(this.MoudlePlay);
                }
                return m_uiPetReincarnLogic;
            }
        }
        public RENLABEX.Ui.UiPetResolveLogic UIPetResolveLogic
        {
            get
            {
                if (m_uiPetResolveLogic == null)
                {
                    m_uiPetResolveLogic = new RENLABEX.Ui.UiPetResolveLogic(this.MoudlePlay);
                }
                return m_uiPetResolveLogic;
            }
        }
        public RENLABEX.Ui.UiPetSetNameLogic UIPetSetNameLogic
        {
            get
            {
                if (m_uiPetSetNameLogic == null)
                {
                    m_uiPetSetNameLogic = new RENLABEX.Ui.UiPetSetNameLogic(this.MoudlePlay);
                }
                return m_uiPetSetNameLogic;
            }
        }
        public RENLABEX.Ui.UiPetSetUpBattleLogic UIPetSetUpBattleLogic
        {
            get
            {
                if (m_uiPetSetUpBattleLogic == null)
                {
                    m_uiPetSetUpBattleLogic = new RENLABEX.Ui.UiPetSetUpBattleLogic(this.MoudlePlay);
                }
                return m_uiPetSetUpBattleLogic;
            }
        }
        public RENLABEX.Ui.UiPetTacticalFormationLogic UIPetTacticalFormationLogic
        {
            get
            {
                if (m_uiTacticalFormationLigic == null)
                {
                    m_uiTacticalFormationLigic = new RENLABEX.Ui.UiPetTacticalFormationLogic(this.MoudlePlay);
                }
                return m_uiTacticalFormationLigic;
            }
        }
        public RENLABEX.Ui.UiPetFormationPropLogic UIPetFormationPropLigic
        {
            get
            {
                if (m_uiPetFormationPropLogic == null)
                {
                    m_uiPetFormationPropLogic = new RENLABEX.Ui.UiPetFormationPropLogic(this.MoudlePlay);
                }
                return m_uiPetFormationPropLogic;
            }
        }
        public RENLABEX.Ui.UiPetDispatchChooseLogic UIPetDispatchChooesLogic
        {
            get
            {
                if (m_uiPetDispatchChooseLogic == null)
                {
                    m_uiPetDispatchChooseLogic = new RENLABEX.Ui.UiPetDispatchChooseLogic(this.MoudlePlay);
                }
                return m_uiPetDispatchChooseLogic;
            }
        }
        
        public RENLABEX.Ui.UiPetDispatchMainLogic UIPetDispatchMainLogic
        {
            get
            {
                if (m_uiPetDispatchMainLogic == null)
                {
                    m_uiPetDispatchMainLogic = new RENLABEX.Ui.UiPetDispatchMainLogic(this.MoudlePlay);
                }
                return m_uiPetDispatchMainLogic;
            }
        }
        public RENLABEX.Ui.UIPetDispatchDataLogic PetDispatchDataLogic
        {
            get
            {
                if (m_uiPetDispatchDataLogic == null)
                {
                    // Unlike the screen objects, this one is built without MoudlePlay. Create
                    // links it to this class by calling its Create with this object.
                    m_uiPetDispatchDataLogic = new RENLABEX.Ui.UIPetDispatchDataLogic();
                }
                return m_uiPetDispatchDataLogic;
            }
        }
        /// <summary>
        /// 精灵是否在派遣中
        /// </summary>
        public bool IsPetDispatching(CPetModel model)
        {
            // A null model returns false at once. Otherwise the dispatch data object, made by its
            // getter if needed, decides.
            if (model == null)
            {
                return false;
            }
            return PetDispatchDataLogic.IsPetDispatching(model);
        }


        public RENLABEX.Ui.UiPetWarSoulLogic UiPetWarSoulLogic
        {
            get
            {
                if (m_uiPetWarSoulLogic == null)
                {
                    m_uiPetWarSoulLogic = new RENLABEX.Ui.UiPetWarSoulLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulLogic;
            }
        }
        public RENLABEX.Ui.UiPetWarSoulFieldGuideLogic UiPetWarSoulFieldGuideLogic
        {
            get
            {
                if (m_uiPetWarSoulFieldGuideLogic == null)
                {
                    m_uiPetWarSoulFieldGuideLogic = new RENLABEX.Ui.UiPetWarSoulFieldGuideLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulFieldGuideLogic;
            }
        }
        public RENLABEX.Ui.UiPetWarSoulCombineLogic UiPetWarSoulCombineLogic
        {
            get
            {
                if (m_uiPetWarSoulCombineLogic == null)
                {
                    m_uiPetWarSoulCombineLogic = new RENLABEX.Ui.UiPetWarSoulCombineLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulCombineLogic;
            }
        }
        public RENLABEX.Ui.UiPetWarSoulCombinePopupLogic UiPetWarSoulCombinePopupLogic
        {
            get
            {
                if (m_uiPetWarSoulCombinePopupLogic == null)
                {
                    m_uiPetWarSoulCombinePopupLogic = new RENLABEX.Ui.UiPetWarSoulCombinePopupLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulCombinePopupLogic;
            }
        }
        public RENLABEX.Ui.UiPetWarSoulBackPackLogic UiPetWarSoulBackPackLogic
        {
            get
            {
                if (m_uiPetWarSoulBackPackLogic == null)
                {
                    m_uiPetWarSoulBackPackLogic = new RENLABEX.Ui.UiPetWarSoulBackPackLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulBackPackLogic;
            }
        }
        public RENLABEX.Ui.UiPetWarSoulBuffViewLogic UiPetWarSoulBuffViewLogic
        {
            get
            {
                if (m_uiPetWarSoulBuffViewLogic == null)
                {
                    m_uiPetWarSoulBuffViewLogic = new RENLABEX.Ui.UiPetWarSoulBuffViewLogic(this.MoudlePlay);
                }
                return m_uiPetWarSoulBuffViewLogic;
            }
        }
        public RENLABEX.Ui.UiPetComposeSelectPerLogic UiPetComposeSelectPerLogic
        {
            get
            {
                if (m_uiPetComposeSelectPerLogic == null)
                {
                    m_uiPetComposeSelectPerLogic = new RENLABEX.Ui.UiPetComposeSelectPerLogic(this.MoudlePlay);
                }
                return m_uiPetComposeSelectPerLogic;
            }
        }
        public RENLABEX.Ui.UiPetJewelSkillLogic UiPetJewelSkillLogic
        {
            get
            {
                if (m_uiPetJewelSkillLogic == null)
                {
                    m_uiPetJewelSkillLogic = new RENLABEX.Ui.UiPetJewelSkillLogic(this.MoudlePlay);
                }
                return m_uiPetJewelSkillLogic;
            }
        }
        public RENLABEX.Ui.UipetIncreaseSkillJewelLogic UipetIncreaseSkillJewelLogic
        {
            get
            {
                if (m_uipetIncreaseSkillJewelLogic == null)
                {
                    m_uipetIncreaseSkillJewelLogic = new RENLABEX.Ui.UipetIncreaseSkillJewelLogic(this.MoudlePlay);
                }
                return m_uipetIncreaseSkillJewelLogic;
            }
        }
        public RENLABEX.Ui.UiPetJewelCanEffectLogic UiPetJewelCanEffectLogic
        {
            get
            {
                if (m_UiPetJewelCanEffectLogic == null)
                {
                    m_UiPetJewelCanEffectLogic = new RENLABEX.Ui.UiPetJewelCanEffectLogic(this.MoudlePlay);
                }
                return m_UiPetJewelCanEffectLogic;
            }
        }
		#endregion
        #region 工具;
        /// <summary>
        /// 获取展示用精灵信息
        /// </summary>
        public RENLABEX.Data.PetInfoData GetShowPetLeaderData()
        {
            // The team leader's template is preferred. Otherwise the model the player's own sprite
            // shows is looked up, and null comes back if neither exists.
            if (PetBattleTeam != null && PetBattleTeam.aPetLeader != null)
            {
                // The leader's PetTempLate is returned as-is and may itself be null, which ends
                // the search without trying the player's own sprite.
                return PetBattleTeam.aPetLeader.PetTempLate;
            }
            else if (MoudlePlay.World.Self != null)
            {
                RENLABEX.Data.PetInfoData aInfoData = null;
                // A model id missing from the dictionary falls through to the final null.
                if (RENLABEX.Data.PetInfoData.Dict.TryGetValue(MoudlePlay.World.Self.nPetModelId, out aInfoData))
                {
                    return aInfoData;
                }
            }
            return null;
        }
        #endregion
        #region API;
        /// <summary>
        /// This is a linear scan. It returns null when the list is not created yet, when nothing
        /// matches, or when strPetSpriteID is null, because string.Equals with a null argument is
        /// false. Entries whose SpriteID is null are skipped.
        /// </summary>
        public CPetModel FindByPetSpriteID(string strPetSpriteID)
        {
            if (m_arrPetList != null)
            {
                for (int i = 0; i < m_arrPetList.Count; i++)
                {
                    if (m_arrPetList[i] != null &&
                        m_arrPetList[i].SpriteID != null &&
                        m_arrPetList[i].SpriteID.Equals(strPetSpriteID))
                    {
                        return m_arrPetList[i];
                    }
                }
            }
            return null;
        }

        public CPetModel FindByPetModelID(int nModelId)
        {
            // Unlike FindByPetSpriteID, this has no null guard and throws if called before Create
            // or after Release. It returns the first creature of that model.
            for (int i = 0; i < m_arrPetList.Count; i++)
            {
                // Creatures sharing a model id are told apart only by SpriteID. The order the list
                // is in decides which one is found, and PetSort puts the stronger one first.
                if (m_arrPetList[i].PetModelId == nModelId)
                {
                    return m_arrPetList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// This hands out the live list, not a copy. Callers that add to it or sort it, as
        /// HandleGetPetRsult and HanlePetDrawResult do, change the shared state directly. It is
        /// null before Create and after Release.
        /// </summary>
        public List<CPetModel> ArrPetList
        {
            get
            {
                return m_arrPetList;
            }
        }
        /// <summary>
        /// This is null until the login message builds the team in InitPetBattle, and null again
        /// after ClearParam. Badge methods that need it fall back to false or skip when it is
        /// missing.
        /// </summary>
        public CPetBattleInfo PetBattleTeam
        {
            get
            {
                return m_PetBattleTeam;
            }
        }
       
		/// <summary>
		/// Both pool getters create on demand, so ClearParam, RefreshCountRedPoint and
		/// RefreshPetDrawParam can use the pools without a null check.
		/// </summary>
		public PetJqueryrotate PetLowJqueryrotate
		{
			get
			{
                if (m_aPetLowJqueryrotate == null)
                {
                    m_aPetLowJqueryrotate = new PetJqueryrotate();
                }
				return m_aPetLowJqueryrotate;
			}
		}
		public PetJqueryrotate PetHighJqueryrotate
		{
			get
			{
                if (m_aPetHighJqueryrotate == null)
                {
                    m_aPetHighJqueryrotate = new PetJqueryrotate();
                }
				return m_aPetHighJqueryrotate;
			}
		}
		/*
		 * 玩家拥有过几只不同的精灵图鉴
		 */
		public List<int> ArrPetHavePetModelId
		{
			// This stays null until the first collection-book reply. IsHasPetByHistory and the
			// add-on-gain paths treat null as not loaded and skip their update.
			get
			{
				return m_arrPetHavePetModelId;
			}
		}
		/// <summary>
		/// The null result drives SendPetArchive. While this is null, that method asks the server
		/// instead of raising the refresh event.
		/// </summary>
		public  RENLABEX.Data.PetNeedItemModel[] ArrPetArchiveInfo
		{
			get
			{
                if (m_arrPetArchiveInfo != null)
                {
                    // This returns a copy, so callers cannot reorder the cached list.
                    return m_arrPetArchiveInfo.ToArray();
                }
                return null;
			}
		}
        /// <summary>
        /// The cache is set to null after being emptied, so the next SendPetArchive requests fresh
        /// data. The ownership history list is kept.
        /// </summary>
        public void ClearPetArchiveInfo()
        {
            if (m_arrPetArchiveInfo != null)
            {
                m_arrPetArchiveInfo.Clear();
            }
            m_arrPetArchiveInfo = null;
        }
        /// <summary>
        /// This goes through the lazy getters, so reading it creates both skill UI objects if they
        /// do not exist yet.
        /// </summary>
        public bool BShowFightUpLevel
        {
            get
            {
                return UIPetSkillConciseLogic.IsShowing || UIPetStudySkillLogic.IsShowing;
            }
        }

        /// <summary>
        /// These are the auto-buy choices for the two draw pools. Create resets the two main flags
        /// to false but leaves the two Tips flags as they were.
        /// </summary>
        public bool BAutoBuyPetHighDrawCard { get; set; }
        public bool BAutoBuyPetLowDrawCard { get; set; }
        public bool BAutoBuyPetHighDrawCardTips { get; set; }
        public bool BAutoBuyPetLowDrawCardTips { get; set; }
        #region 异魂相关存储
        /// <summary>
        /// The getter never returns null, so callers may index the returned list directly.
        /// </summary>
        public List<CPetWarSoulSpriteInfo> PetWarSoulSpriteInfoList
        {
            get
            {
                if (cPetWarSoulSpriteInfoList == null) cPetWarSoulSpriteInfoList = new  List<CPetWarSoulSpriteInfo>();
                return cPetWarSoulSpriteInfoList;
            }
        }
        /// <summary>
        /// This writes a soul id and level into one slot of one creature's soul entry and returns
        /// that slot through the out value for the caller's event. For example, petId 3, position
        /// 1, soul 0, level 0 finds the entry for 3 and then the slot whose soulPos is 1. It sets
        /// both fields and returns that slot. With no entry for 3 the loop ends and the out value
        /// stays null.
        /// </summary>
        public void UpdatePetWarSoulHoleInfo(int targetPetId, int targetPosIndex, int soulSpriteId, int soulLevel, out CPetWarSoulHoleInfo targetSoulHoleInfo)
        {
            // The out value is set first, so every early exit leaves a defined null.
            targetSoulHoleInfo = null;
            if (PetWarSoulSpriteInfoList == null)
            {
                return;
            }
            for (int index = 0; index < PetWarSoulSpriteInfoList.Count; index++)
            {
                // Only the first matching creature entry is checked. If its slot list is missing
                // or has no slot at that position, the out value stays null.
                if (PetWarSoulSpriteInfoList[index].petId == targetPetId)
                {
                    if (PetWarSoulSpriteInfoList[index].petSoulHoleInfo == null)
                    {
                        break;
                    }
                    for (int subIndex = 0; subIndex < PetWarSoulSpriteInfoList[index].petSoulHoleInfo.Count; subIndex++)
                    {
                        if (PetWarSoulSpriteInfoList[index].petSoulHoleInfo[subIndex].soulPos == targetPosIndex)
                        {
                            PetWarSoulSpriteInfoList[index].petSoulHoleInfo[subIndex].soulSpriteId = soulSpriteId;
                            PetWarSoulSpriteInfoList[index].petSoulHoleInfo[subIndex].soulLevel = soulLevel;
                            targetSoulHoleInfo = PetWarSoulSpriteInfoList[index].petSoulHoleInfo[subIndex];
                            return;
                        }
                    }
                    break;
                }
            }
        }
        public List<CPetSoulSpriteInfo> PetSoulFieldGuideSpriteInfoList
        {
            get
            {
                if (cPetSoulFieldGuideSpriteInfoList == null) cPetSoulFieldGuideSpriteInfoList = new List<CPetSoulSpriteInfo>();
                return cPetSoulFieldGuideSpriteInfoList;
            }
        }
        public List<CPetSoulSpriteBagInfo> PetSoulBackPackSpriteInfoList
        {
            get
            {
                if (cPetSoulBackPackSpriteInfoList == null) cPetSoulBackPackSpriteInfoList = new List<CPetSoulSpriteBagInfo>();
                return cPetSoulBackPackSpriteInfoList;
            }
        }
        #endregion

        #endregion
        #region （brief）style process methods
        /// <summary>
        /// This sets up fresh lists, registers one handler per server message id, starts the
        /// dispatch data object and subscribes to item and coin changes. It then clears the cache
        /// flags and calls base.Create last. Release has to undo each registration with the same id
        /// and method.
        /// </summary>
        public override void Create()
        {
            BAutoBuyPetHighDrawCard = false;
            BAutoBuyPetLowDrawCard = false;
            m_arrPetList = new List<CPetModel>();
            m_ltPetCompoundRedPoint = new List<int>();
            #region 消息
            // Each id is paired with its message type and handler. Release unregisters exactly
            // this set, so a handler added here needs its mirror there or it stays registered
            // after release.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetInfoList1095>(1095, HandlePetParam);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetSpecificInfo1097>(1097, HandlePetCompleteInfo);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SModifyGhostNameResult1099>(1099, HandleUpdatePetName);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SFeedGhostPetResult1101>(1101, HandlePetEatExpResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetRebornResult1104>(1104, HandlePetReincarnResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetFuseResult1106>(1106, HandlePetFuseResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetCulTureResult1108>(1108, HandlePetCultivateResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetBreachResult1110>(1110, HandlePetBreakThroughResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResolveGhostPetResult1126>(1126, HandlePetResolveResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpdateGhostPetBattleResult1128>(1128, HandleUpdatePetBattleResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.BOnRoleGhostPetModify1151>(1151, HandleChangePetLeader);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetReRandomSkillResult1212>(1212, HandleConciseResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetReRandomSkillReplaceResult1214>(1214, HandleConciseSaveResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetLearnRandomSkillResult1216>(1216, HandlePetStudySkill);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendPokedexInfo1219>(1219, HandleArchiveResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SComplexGhostPetResult1221>(1221, HandleCompoundPetResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SActivationGhostPetRsult1112>(1112, HandleGetPetRsult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SReqGhostPetInfoResult1223>(1223, HandleOtherPlayerPetParam);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendGhostPetPreRedPotinInfo1231>(1231, HandlePlayerLogInParam);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetKillerMonsterLevelUp1232>(1232, HandlePetExpRefresh);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetDrawResult1227>(1227, HanlePetDrawResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendGhostPetDrawInfo1225>(1225, HandlePetDrawParm);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SLockAndUnLockRandomSkillPositionResult1279>(1279, HanldPetSkillConciseSetUpLock);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpPositionGPResultMsg1766>(1766, HanldPetUpFormation);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpPositionGPResultMsg1768>(1768, HanldPetDownFormation);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SPositionUpLevelResultMsg1770>(1770, HanldPetUpLevelFormation);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetExtendsResultMsg1776>(1776, HandleSGhostPetExtendsResultMsg1776);
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetCompound2042>(2042, HandlePetCompound);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGhostPetUpDiamondSkill2674>(2674, HandleSGhostPetUpDiamondSkill2674);
            #region 异魂相关
            // The soul handlers are registered with the others, so soul replies are accepted from
            // the moment Create runs, even before any soul list exists.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponsePetWarSpiritMsg2316>(2316, HandleResponsePetWarSpiritResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SOpenPetSoulHoleResultMsg2340>(2340, HandleOpenPetSoulHoleResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseAllHistoryPetWarMsg2318>(2318, HandleOpenPetSoulFieldGuideResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseSinglePetWarMsg2343>(2343, HandleOpenPetSoulCombineResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SCombinePetWarSpriteResultMsg2320>(2320, HandleCombinePetWarSpriteResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponsePetWarSpriteBagMsg2322>(2322, HandleResponsePetWarSpriteBag);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SPetWarSpriteBackViewResultMsg2335>(2335, HandleWarSpriteBackViewResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SPetWarSpriteBackResultMsg2337>(2337, HandleWarSpriteBackResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SPetWarSpritePutOnOrOffResultMsg2324>(2324, HandlePetWarSpritePutOnOrOffResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SWarSpriteLevelUpResultMsg2326>(2326, HandlePetSoulLevelUpResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpdatePetSoulPowerMsg2346>(2346, HandleUpdatePetSoulPowerResult);
            #endregion
            #endregion
            #region 精灵派遣
            // This calls Create on the dispatch data object through its getter. The object is
            // built here, before its events are hooked below.
            PetDispatchDataLogic.Create(this);
            #endregion
            // When ItemLogic is missing at this point, item-count changes never reach
            // UpdateItemMaterial(int). Coin changes on the next lines are hooked regardless.
            if (MoudlePlay.ItemLogic != null)
            {
                // UpdateItemMaterial is overloaded. The delegate type picks the int item-id
                // version here, and the coin event below picks the (E_CoinType, int, int) version.
                MoudlePlay.ItemLogic.EventUpdateMaterial += new CLogicItem.DelegateUpdateMaterial(UpdateItemMaterial);
            }
            MoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
            
            // The dispatch data object exists only because the PetDispatchDataLogic getter above
            // created it.
            m_uiPetDispatchDataLogic.OnDataListItemUpdate += OnPetDataListItemUpdate;
            m_uiPetDispatchDataLogic.OnDataListUpdate += OnPetDataListUpdate;
            
            // Both cache flags start false, so the first SendPetParam and SendPetDrawParam each go
            // to the server.
            bSendPetParam = false;
            bSendPetJqueryrotate = false;
            base.Create();
        }
        public override void ReconnectSuccess()
        {
            // Cached creatures, team and draw info are dropped so the fresh login messages rebuild
            // them, and pet screens close rather than show stale data.
            ClearParam();
            // Screens are closed after the data is cleared, so nothing left on screen points at
            // released team or pool state.
            ClosePetUiScene();
            base.ReconnectSuccess();
        }
        private void ClosePetUiScene()
        {
            // The main pet screen is fetched through MoudlePlay rather than a local getter and may
            // be null. Every other check below goes through a lazy getter, which creates the
            // object first.
            RENLABEX.Ui.UiMainFrameLogic aUiMainFrameLogic = this.MoudlePlay.GetUiMainFrameLogic(E_UIForType.UI_PetMain);
            if (aUiMainFrameLogic != null && aUiMainFrameLogic.IsShowing)
            {
                aUiMainFrameLogic.Close();
            }
            // Each screen is closed only if showing. This order has no dependency between the
            // screens.
            if (UIPetBreakThroughLogic.IsShowing)
            {
                UIPetBreakThroughLogic.Close();
            }
            if (UIPetCultivateDetailsLogic.IsShowing)
            {
                UIPetCultivateDetailsLogic.Close();
            }
            if (UIPetFetterLogic.IsShowing)
            {
                UIPetFetterLogic.Close();
            }
            if (UIPetFuseLogic.IsShowing)
            {
                UIPetFuseLogic.Close();
            }
            if (UIPetFuseSucceedLogic.IsShowing)
            {
                UIPetFuseSucceedLogic.Close();
            }
            if (UIPetReincarnLogic.IsShowing)
            {
                UIPetReincarnLogic.Close();
            }
            if (UIPetSetNameLogic.IsShowing)
            {
                UIPetSetNameLogic.Close();
            }
            if (UIPetDetailsLogic.IsShowing)
            {
                UIPetDetailsLogic.Close();
            }
            if (UIPetArchiveLogic.IsShowing)
            {
                UIPetArchiveLogic.Close();
            }
            if (UIPetLeaderSkillDetailsLogic.IsShowing)
            {
                UIPetLeaderSkillDetailsLogic.Close();
            }
            if (UIPetLookOtherPetDetailsLogic.IsShowing)
            {
                UIPetLookOtherPetDetailsLogic.Close();
            }
            if (UIPetSkillConciseLogic.IsShowing)
            {
                UIPetSkillConciseLogic.Close();
            }
            if (UIPetStudySkillLogic.IsShowing)
            {
                UIPetStudySkillLogic.Close();
            }
            if (UIPetSubdueLogic.IsShowing)
            {
                UIPetSubdueLogic.Close();
            }
            if (UiPetWarSoulLogic.IsShowing)
            {
                UiPetWarSoulLogic.Close();
            }
            if (UiPetWarSoulFieldGuideLogic.IsShowing)
            {
                UiPetWarSoulFieldGuideLogic.Close();
            }
            if (UiPetWarSoulCombineLogic.IsShowing)
            {
                UiPetWarSoulCombineLogic.Close();
            }
            if (UiPetWarSoulCombinePopupLogic.IsShowing)
            {
                UiPetWarSoulCombinePopupLogic.Close();
            }
            if (UiPetWarSoulBackPackLogic.IsShowing)
            {
                UiPetWarSoulBackPackLogic.Close();
            }
            if (UiPetWarSoulBuffViewLogic.IsShowing)
            {
                UiPetWarSoulBuffViewLogic.Close();
            }
        }
        /// <summary>
        /// This mirrors Create. It unregisters the same ids, releases dispatch data, unhooks item,
        /// coin, role and dispatch events, then clears the data and drops the lists.
        /// </summary>
        public override void Release()
        {
            #region Message callback unregister

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetInfoList1095>(1095, HandlePetParam);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetSpecificInfo1097>(1097, HandlePetCompleteInfo);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SModifyGhostNameResult1099>(1099, HandleUpdatePetName);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SFeedGhostPetResult1101>(1101, HandlePetEatExpResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetRebornResult1104>(1104, HandlePetReincarnResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetFuseResult1106>(1106, HandlePetFuseResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetCulTureResult1108>(1108, HandlePetCultivateResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetBreachResult1110>(1110, HandlePetBreakThroughResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResolveGhostPetResult1126>(1126, HandlePetResolveResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpdateGhostPetBattleResult1128>(1128, HandleUpdatePetBattleResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.BOnRoleGhostPetModify1151>(1151, HandleChangePetLeader);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetReRandomSkillResult1212>(1212, HandleConciseResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetReRandomSkillReplaceResult1214>(1214, HandleConciseSaveResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetLearnRandomSkillResult1216>(1216, HandlePetStudySkill);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendPokedexInfo1219>(1219, HandleArchiveResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SComplexGhostPetResult1221>(1221, HandleCompoundPetResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SActivationGhostPetRsult1112>(1112, HandleGetPetRsult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SReqGhostPetInfoResult1223>(1223, HandleOtherPlayerPetParam);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendGhostPetPreRedPotinInfo1231>(1231, HandlePlayerLogInParam);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetKillerMonsterLevelUp1232>(1232, HandlePetExpRefresh);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetDrawResult1227>(1227, HanlePetDrawResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendGhostPetDrawInfo1225>(1225, HandlePetDrawParm);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SLockAndUnLockRandomSkillPositionResult1279>(1279, HanldPetSkillConciseSetUpLock);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpPositionGPResultMsg1766>(1766, HanldPetUpFormation);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpPositionGPResultMsg1768>(1768, HanldPetDownFormation);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SPositionUpLevelResultMsg1770>(1770, HanldPetUpLevelFormation);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetExtendsResultMsg1776>(1776, HandleSGhostPetExtendsResultMsg1776);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetCompound2042>(2042, HandlePetCompound);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGhostPetUpDiamondSkill2674>(2674, HandleSGhostPetUpDiamondSkill2674);
            #region 异魂
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponsePetWarSpiritMsg2316>(2316, HandleResponsePetWarSpiritResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SOpenPetSoulHoleResultMsg2340>(2340, HandleOpenPetSoulHoleResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseAllHistoryPetWarMsg2318>(2318, HandleOpenPetSoulFieldGuideResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseSinglePetWarMsg2343>(2343, HandleOpenPetSoulCombineResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SCombinePetWarSpriteResultMsg2320>(2320, HandleCombinePetWarSpriteResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponsePetWarSpriteBagMsg2322>(2322, HandleResponsePetWarSpriteBag);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SPetWarSpriteBackViewResultMsg2335>(2335, HandleWarSpriteBackViewResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SPetWarSpriteBackResultMsg2337>(2337, HandleWarSpriteBackResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SPetWarSpritePutOnOrOffResultMsg2324>(2324, HandlePetWarSpritePutOnOrOffResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SWarSpriteLevelUpResultMsg2326>(2326, HandlePetSoulLevelUpResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpdatePetSoulPowerMsg2346>(2346, HandleUpdatePetSoulPowerResult);
            #endregion
            #endregion
            #region 精灵派遣
            // This goes through the getter, which would create a new dispatch object if Create had
            // never run.
            PetDispatchDataLogic.Release();
            #endregion
            // A new delegate around the same method removes the one added in Create, because
            // delegate removal compares target and method rather than the delegate instance.
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial -= new CLogicItem.DelegateUpdateMaterial(UpdateItemMaterial);
            }
            MoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            // Both role hooks are removed only when RoleInfo exists.
            if (MoudlePlay.RoleInfo != null)
            {
                MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnRolePeakExpOrLevelUpdate;
                MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= OnPeakLevelUpdate;
            }
            
            m_uiPetDispatchDataLogic.OnDataListItemUpdate -= OnPetDataListItemUpdate;
            m_uiPetDispatchDataLogic.OnDataListUpdate -= OnPetDataListUpdate;

            // ClearParam runs before the lists are set to null, since it empties them in place and
            // checks them for null.
            ClearParam();
            m_arrPetList = null;
            bPetIsUpLevel = false;
            m_ltPetCompoundRedPoint = null;
            base.Release();
        }
		/// <summary>
		/// 清空数据
		/// </summary>
        private void ClearParam()
        {
            // The draw pools are reset through their getters, which create them if needed, so they
            // are never null afterwards.
            PetLowJqueryrotate.Release();
            PetHighJqueryrotate.Release();
            // The team is released and dropped here. The next login message then builds a new one
            // in InitPetBattle.
            if (PetBattleTeam != null)
            {
                PetBattleTeam.Release();
            }
            // With the team gone, RefreshPetPoint and the other team checks fall back to their
            // no-team branches until login data arrives.
            m_PetBattleTeam = null;
            bSendPetParam = false;
            bPetIsUpLevel = false;
            bSendPetJqueryrotate = false;
            // The owned list is emptied, not replaced, so any screen holding the list from
            // ArrPetList sees it empty. The ownership history, archive info and the soul lists are
            // not cleared here.
            if (m_arrPetList != null)
            {
                m_arrPetList.Clear();
            }
            if (m_ltPetCompoundRedPoint != null)
            {
                m_ltPetCompoundRedPoint.Clear();
            }
        }
        /// <summary>
        /// This is separate from Create, so it must be called once RoleInfo exists. Each call
        /// subscribes again, so two calls give two notifications per change. Release removes one
        /// subscription of each.
        /// </summary>
        public void RegisterRoleInfoEvents()
        {
            if (MoudlePlay.RoleInfo != null)
            {
                MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRolePeakExpOrLevelUpdate;
            }

            if (MoudlePlay.RoleInfo != null)
            {
                MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnPeakLevelUpdate;
            }
        }
        /// <summary>
        /// 服务器更新道具数量通知
        /// </summary>
        /// <param name="coinType"></param>
        /// <param name="lastValue"></param>
        /// <param name="newValue"></param>
        private void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            // The numbers are a coin type, a count and a threshold. When count >= threshold only
            // the team part of the main badge is rechecked, and that happens only if the badge is
            // currently on.
            if (!this.MoudlePlay.IsOpenFunction(E_UIForType.UI_PetMain))
            {
                return;
            }
            // Example: lastValue 100 and newValue 80, or equal values, take this branch. The badge
            // can only be re-evaluated if it is already on, so a drop may turn it off but never
            // on. From 80 to 100 the full RefreshPetPoint below runs instead.
            if (lastValue >= newValue)
            {
                if (MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.PetMain))
                {
                    bool bPetMainRedPoint = false;
                    if (PetBattleTeam != null)
                    {
                        bPetMainRedPoint = PetBattleTeam.IsPetBattleRedPoint();
                    }
                    // This writes the team result alone, so a badge that was on only because of
                    // exp or archive state is turned off by this branch.
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, bPetMainRedPoint);
                }
                return;
            }
			// On a rise the full main-badge recompute runs. The null-id PetRedPoint event fires
			// only when RefreshPetPoint reports true.
			if (RefreshPetPoint(true) && EventUpdatePetCompleteParam != null)
			{
				EventUpdatePetCompleteParam(null,E_PetUpdateParamType.PetRedPoint);
			}
		}
        /// <summary>
        /// 精灵经验书
        /// 精灵吞噬物
        /// 精灵卡牌碎片
        /// </summary>
        /// <param name="nItemId"></param>
        private void UpdateItemMaterial(int nItemId)
        {
            // Nothing happens before the pet function opens for this player, including the
            // decompose and synthesis badge.
            if (!this.MoudlePlay.IsOpenFunction(E_UIForType.UI_PetMain))
            {
                return;
            }

            RENLABEX.Data.ItemBaseData aBaseData;
            // An item id missing from the table changes nothing, not even the decompose and
            // synthesis badge at the end of this block.
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nItemId, out aBaseData)
                && aBaseData != null)
            {
                // The item's type field is cast straight to EItemType to pick the branch.
                EItemType eType = (EItemType)aBaseData.type;
                // Only the three creature-related types touch the main badge and raise the event.
                // Any other known item skips the switch but still reaches the decompose and
                // synthesis check below.
                switch (eType)
                {
                    case EItemType.E_PetExp:
                    case EItemType.E_PetConsume:
                    case EItemType.E_PetCardDebris:
                        {
                            // This recomputes the main badge from exp items, team and archive
                            // state. Its return value is not needed here because the event below
                            // fires anyway.
                            RefreshPetPoint();
                            // Fragments also drive the collection-book and soul field-guide
                            // badges. Exp items and fodder affect only the main badge.
                            if (eType == EItemType.E_PetCardDebris)
                            {
                                RefreshPetArchiveRedPoint(nItemId);
                                UpDatePetSoulFieldGuideRedPoint();
                            }
                            if (EventUpdatePetCompleteParam != null)
                            {
                                EventUpdatePetCompleteParam(null, E_PetUpdateParamType.PetRedPoint);
                            }

                        }
                        break;
                }
                // This runs for every known item, whatever its type.
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
        private void OnRolePeakExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Only a real level change matters. Exp gains at the same level leave badges alone.
            if (nOldLevel != nNewLevel)
            {
                // A level change can open the decompose and synthesis function, so that badge is
                // rechecked first.
                UpdatePetDecomposeAndSynthesisPoint();
                // Passing false forces a full recompute of the set-up-battle badge even when it is
                // already on, since a new level can unlock more team slots.
                RefreshPetSetUpBattlePoint(false);
                // IsOpenPetReincarn(0) compares the role level against the first configured
                // threshold. Below it, the main badge is left as it was.
                if (IsOpenPetReincarn(0))
                {
                    RefreshPetPoint();
                }
            }
        }


		#region（brief）method about Pet
        #region（brief）about panel 
        /// <summary>
        /// 打开图鉴
        /// </summary>
        public void OpenPetArchive(int nPetModelID)
        {
            // This opens the details screen for a model id, not the collection-book list screen.
            UIPetDetailsLogic.Open(nPetModelID);
        }
        /// <summary>
        /// 是否拥有过该精灵
        /// </summary>
        public bool IsHasPetByHistory(int nPetModelID)
        {
            // This returns false while the history is unloaded (null), so callers cannot tell
            // "never owned" from "not fetched yet".
            return ArrPetHavePetModelId != null && ArrPetHavePetModelId.IndexOf(nPetModelID) != -1;
        }
        /// <summary>
        /// 羁绊是否激活
        /// </summary>
        public bool BPetFetterActivate(CPetModel aModel, int nFetterID)
        {
            // A creature that is off the team never activates a bond. A null model skips that
            // check and uses only the team's state.
            if (aModel != null && aModel.PetBattleType == E_PetBattleType.None)
            {
                return false;
            }
            // Without a team no bond counts as active, even for a null model.
            if (PetBattleTeam == null)
            {
                return false;
            }
            // The team answers from the fetter list it last received through SetUpFetters, at
            // login or after a team or formation reply.
            return PetBattleTeam.IsFetterActivate(nFetterID);
        }
        public void PlayAudio(int nAudioId)
        {
            // Only one effect sound plays at a time. An id of 0 or below just stops the current
            // one.
            StopAudio();
            // Stopping comes first, so even an invalid id ends the sound that was playing.
            if (nAudioId > 0)
            {
                // The null is cast to the load-callback delegate type so the call binds to that
                // overload. No load callback is used.
                aAudioHelper = MoudlePlay.World.AudioPlay.Play(nAudioId, CLogicAudioPlay.AudioType.Effect, (CLogicAudioPlay.DelegateAudioLoaded)null);
            }
        }
        public void StopAudio()
        {
            if (aAudioHelper != null)
            {
                // The helper is destroyed and its reference cleared, so a second StopAudio call
                // does nothing.
                aAudioHelper.Destory();
                aAudioHelper = null;
            }
        }
        #endregion
        #region（brief）about internet message 
        /// <summary>
        /// 获取精灵简单信息，返回消息 CPetModel，无详细信息 
        /// </summary>
        private void HandlePetParam(message.SGhostPetInfoList1095 msg)
        {
            // The reply may hold creatures already known from earlier detail replies. Those are
            // updated in place rather than added, which keeps one model per SpriteID.
            CPetModel aModel = null;
            // Each entry in the reply is matched by its id against the owned list.
            for (int i = 0; i < msg.petList.Count; i++)
            {
                aModel = FindByPetSpriteID(msg.petList[i].id);
                if (aModel != null)
                {
                    // SetUp overwrites the known model in place. Any screen holding that model
                    // object sees the new values without a new lookup.
                    aModel.SetUp(msg.petList[i]);
                }
                else
                {
                    // Unknown creatures are appended, and the forced sort below moves them into
                    // place.
                    aModel = new CPetModel(msg.petList[i]);
                    this.m_arrPetList.Add(aModel);
                }
            }
            // The team recomputes its activation state against this object after the merge. This
            // is skipped before the login message has built the team.
            if (this.m_PetBattleTeam != null)
            {
                m_PetBattleTeam.RefreshPetCanActive(this);
            }
            // A full sort always runs here, since new entries were appended at the end.
            PetParamSort(true);
            if (EventComparePetListParam != null)
            {
                EventComparePetListParam();
            }
            // After this the simple list is cached. SendPetParam then answers from memory instead
            // of asking the server again.
            bSendPetParam = true;
            // The fuse badge result is ignored here. The call runs for its own side effects inside
            // the team.
            RefreshPetFuseRedPoint();
            UpdatePetDecomposeAndSynthesisPoint();
        }

        /// <summary>
        /// 获取或更新一只精灵的详细信息
        /// </summary>
        private void HandlePetCompleteInfo(message.SGhostPetSpecificInfo1097 msg)
        {
            // A reply without specInfo is ignored and raises no event.
            if (msg.specInfo != null)
            {
                // An existing model is refreshed through RefreshPetCompleteInfo, which also marks
                // the list for a sort.
                CPetModel aModel = FindByPetSpriteID(msg.specInfo.id);
                if (aModel != null)
                {
                    RefreshPetCompleteInfo(msg.specInfo, aModel);
                }
                else
                {
                    // A creature not known yet is appended without setting bRefreshPetSort. It
                    // stays at the end until a later sort, such as the forced one in
                    // HandlePetParam.
                    aModel = new CPetModel(msg.specInfo);
                    this.m_arrPetList.Add(aModel);
                }
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(msg.specInfo.id,E_PetUpdateParamType.Complete);
                }
            }
        }
        /// <summary>
        /// 刷新精灵详细信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="aModel"></param>
        private void RefreshPetCompleteInfo(message.GhostPetSpecificInfo info,CPetModel aModel = null)
        {
            // The optional model skips the lookup when the caller has already found it. The
            // SpriteID in info is used only when no model was passed.
            if (aModel == null)
            {
                aModel = FindByPetSpriteID(info.id);
            }
            if (aModel != null)
            {
                // An id not in the list changes nothing. This method never adds a creature, so
                // callers that need an add do it themselves.
                aModel.SetUp(info);
                //精灵有变化需要重新刷新和排序
                bRefreshPetSort = true;
            }
        }
        /// <summary>
        /// This has the same shape as RefreshPetCompleteInfo but stores only the jewel skill level.
        /// It is used by the 2674 reply.
        /// </summary>
        private void RefreshPetJewelSkill(string sprideID, int Level , CPetModel aModel = null)
        {
            if (aModel == null)
            {
                aModel = FindByPetSpriteID(sprideID);
            }
            if (aModel != null)
            {
                // Level goes straight into the model's jewel skill data. The list is marked for a
                // sort because that data may change the creature's fight.
                aModel.SetJewelSkillData(Level);
                //精灵有变化需要重新刷新和排序
                bRefreshPetSort = true;
            }
        }
        /// <summary>
        /// 修改精灵名字结果
        /// </summary>
        private void HandleUpdatePetName(message.SModifyGhostNameResult1099 msg)
        {
            // Only resultCode 0 is handled. A failed rename raises nothing, so a rename screen
            // waiting on this event gets no reply.
            if (msg.resultCode == 0)
            {
                CPetModel aModel = FindByPetSpriteID(msg.petId);
                if (aModel != null)
                {
                    // The name is taken from the reply, not from what the client sent.
                    aModel.SetName(msg.petName);
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.petId,E_PetUpdateParamType.SetName);
                    }
                }
            }
        }
        /// <summary>
        /// 精灵吃经验道具
        /// </summary>
		private void HandlePetEatExpResult(message.SFeedGhostPetResult1101 msg)
		{
            // On success, one of two updates runs, depending on what the reply carries.
            if (msg.resultCode == 0)
            {
				if (msg.specInfo != null)
				{
                    // specInfo is present only when the feeding changed more than exp. The upgrade
                    // flag is raised for the UI before the model is refreshed.
                    bPetIsUpLevel = true;
					RefreshPetCompleteInfo(msg.specInfo);
				}
				else if (msg.finalExpNum != 0)
				{
					// With no full info but a non-zero finalExpNum, only the exp is written. A
					// finalExpNum of 0 leaves the model untouched.
					CPetModel aModel = FindByPetSpriteID (msg.petId);
					if (aModel != null)
					{
                        aModel.SetPetExp(msg.finalExpNum, 0);
					}
				}
                // The main badge is recomputed on success only. The exp items just used may have
                // been what kept it on.
                RefreshPetPoint();
            }
            else
            {
                // The flag is cleared on failure so the UI shows no upgrade notice.
                bPetIsUpLevel = false;
            }
            // This fires on failure too, so screens can leave a waiting state. On failure
            // bPetIsUpLevel has already been cleared.
            if (EventUpdatePetCompleteParam != null)
            {
                EventUpdatePetCompleteParam(msg.petId,E_PetUpdateParamType.EatExpItem);
            }
            UpdatePetDecomposeAndSynthesisPoint();
        }
        /// <summary>
        /// 精灵转生
        /// </summary>
        private void HandlePetReincarnResult(message.SGhostPetRebornResult1104 msg)
        {
            // Only success is handled. The full info replaces the model, then badges refresh
            // before the event fires, so listeners see updated badge state.
            if (msg.resultCode == 0)
            {
                // The reply's full info is used as-is, so the model takes whatever level and stats
                // the server reports after the reborn.
                RefreshPetCompleteInfo(msg.specInfo);
                RefreshPetPoint();
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(msg.specInfo.id,E_PetUpdateParamType.PetReincarn);
                }
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
        /// <summary>
        /// 精灵融合
        /// </summary>
        private void HandlePetFuseResult(message.SGhostPetFuseResult1106 msg)
        {
            // A failed fusion changes nothing and raises no event.
            if (msg.resultCode == 0)
            {
                // The consumed creature is removed before the survivor is refreshed. That way
                // badge checks inside RemovePetBySpriteID already see the smaller list.
                RemovePetBySpriteID(msg.beFusedPetId);
                // There are two reply shapes. With ghostPetSpecificInfo the model is fully
                // refreshed and the success screen shown. Without it only FuseExp is stored and no
                // screen opens.
                if (msg.ghostPetSpecificInfo != null)
                {
                    // The model is looked up before the refresh. RefreshPetCompleteInfo updates
                    // that same object, so after the refresh it holds the new values while the
                    // locals hold the old ones.
                    CPetModel aModel = FindByPetSpriteID(msg.fusePetId);
                    CPetPropertyManage aOldPetPropertyManage = null;
                    int nOldUpLeaderSkillLevel = 0;
                    int nOldGrowUpValue = 0;
                    int nOldFuseLevel = 0;
                    if (aModel != null)
                    {
                        // The properties from before the fusion are cloned now, because
                        // RefreshPetCompleteInfo below overwrites the same object in place.
                        aOldPetPropertyManage = aModel.PetPropertyManage.Clone() as CPetPropertyManage;
                        if (aModel.PetSkillManage != null && aModel.PetSkillManage.aPetLeaderSkill != null)
                        {
                            nOldUpLeaderSkillLevel = aModel.PetSkillManage.aPetLeaderSkill.nSkillLevel;
                        }
                        nOldGrowUpValue = aModel.PetNowGrowUpValue;
                        nOldFuseLevel = aModel.FuseLevel;
                    }
                    RefreshPetCompleteInfo(msg.ghostPetSpecificInfo);
                    // The success screen needs the fused creature, so it opens only when that
                    // creature is in the list.
                    if (aModel != null)
                    {
                        // The comparison pairs the cloned old properties with the live,
                        // now-updated ones. If the lookup had failed there would be no clone,
                        // which is why this sits inside the same null check.
                        CComparePetProperty aCompare = new CComparePetProperty(aOldPetPropertyManage,aModel.PetPropertyManage);
                        bool bPetFuseLogic = false;
                        // The fuse screen is closed before the success screen opens, and whether
                        // it was open is remembered for the reopen hook below.
                        if (UIPetFuseLogic.IsShowing)
                        {
                            UIPetFuseLogic.Close();
                            bPetFuseLogic = true;
                        }
                        UIPetFuseSucceedLogic.Open(aModel,aCompare,nOldUpLeaderSkillLevel,nOldGrowUpValue,nOldFuseLevel);
                        // The success screen replaces the fusion screen. When the success screen
                        // closes, the fusion screen reopens on the same creature, but only if it was
                        // open at the start.
                        if (bPetFuseLogic)
                        {
                            // The assignment replaces any close handler set earlier on the success
                            // screen. The lambda captures aModel and reopens on its current
                            // SpriteID.
                            UIPetFuseSucceedLogic.EventClose = () => {
                                //重新打开融合界面
                                if (aModel != null)
                                {
                                    UIPetFuseLogic.Open(aModel.SpriteID);
                                }
                            };
                        }
                    }
                }
                else
                {
                    // In the exp-only shape the fused creature's fusion exp is set to the reply's
                    // value, not added to it.
                    CPetModel aModel = FindByPetSpriteID(msg.fusePetId);
                    if (aModel != null)
                    {
                        aModel.FuseExp = msg.afterFuseExpNum;
                    }
                }
				// Badges and the event run for both reply shapes.
				RefreshPetPoint();
                UpdatePetDecomposeAndSynthesisPoint();
				if (EventUpdatePetCompleteParam != null)
				{
					EventUpdatePetCompleteParam(msg.fusePetId,E_PetUpdateParamType.PetFuse);
				}
            }
        }
        /// <summary>
        /// 精灵培养
        /// </summary>
        private void HandlePetCultivateResult(message.SGhostPetCulTureResult1108 msg)
        {
            // A failed cultivate changes nothing and raises no event.
            if (msg.resultCode == 0)
            {
                // An unknown creature leaves everything untouched, including badges.
                CPetModel aModel = FindByPetSpriteID(msg.beCulturePetId);
                if (aModel != null)
                {
                    CPetPropertyManage aAgoModel = null;
                    CPetPropertyManage aNowModel = null;
                    // When fight power did not drop, the new stats are applied at once and the
                    // clone keeps the old ones for comparison. Otherwise the stored stats stay and
                    // the new ones are held apart, so the player can decide.
                    if (msg.battlePower >= aModel.PetFight)
                    {
                        aAgoModel = aModel.PetPropertyManage.Clone() as CPetPropertyManage;
                        aModel.PetPropertyManage.UpdatePropert(msg.newProperties);
                        aNowModel = aModel.PetPropertyManage;
                    }
                    else
                    {
                        aAgoModel = aModel.PetPropertyManage;
                        aNowModel = new CPetPropertyManage(msg.newProperties);
                    }
                    // Example: stored fight 1000 and reply 1200. The stats are applied and the
                    // clone keeps the old ones, ago is 1000 and later 1200, PetFight becomes 1200
                    // and the first argument below is false. With a reply of 900, the stored stats
                    // stay and the new ones are built apart, ago is 1000 and later 900, PetFight
                    // stays 1000 and the first argument is true.
                    CComparePetProperty aComparePetProperty = new CComparePetProperty(aAgoModel, aNowModel);
                    aComparePetProperty.nLaterFight = msg.battlePower;
                    // nAgoFight must be read before PetFight is overwritten two lines below.
                    // Otherwise both sides of the comparison show the new value.
                    aComparePetProperty.nAgoFight = aModel.PetFight;
                    // The same >= test as the branch above is repeated. Equal fight power counts
                    // as not weaker, so it is applied directly.
                    bool bFaghtUp = msg.battlePower >= aModel.PetFight;
                    if (bFaghtUp)
                    {
                        aModel.PetFight = msg.battlePower;
                    }
                    // The first argument is true when the result is weaker. The details screen
                    // then treats the new stats as an offer still to be confirmed.
                    aModel.SetUpPetCultivateDetailsProperty(!bFaghtUp, aNowModel, msg.battlePower);
                    // The badge is refreshed before either event so listeners see the new state.
                    RefreshPetPoint();
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.beCulturePetId, E_PetUpdateParamType.UpdatePetParam);
                    }
                    if (EventComparePetProperty != null)
                    {
                        EventComparePetProperty(msg.beCulturePetId, aComparePetProperty);
                    }
                    UpdatePetDecomposeAndSynthesisPoint();
                }
            }
        }
        /// <summary>
        /// 精灵突破
        /// </summary>
        private void HandlePetBreakThroughResult(message.SGhostPetBreachResult1110 msg)
        {
            // Both resultCode 0 and full info are required. Otherwise nothing happens, and the
            // cultivate screen stays as it was.
            if (msg.resultCode == 0 && msg.ghostPetSpecInfo != null)
            {
                // The break-through info's own id is used for the lookup. The reply carries no
                // separate creature id.
                CPetModel aModel = FindByPetSpriteID(msg.ghostPetSpecInfo.id);
                bool bPetCultivateDetailsLogic = false;
                // The cultivate screen is closed before the break-through screen opens. It is
                // queued to reopen when the break-through screen closes.
                if (UIPetCultivateDetailsLogic.IsShowing)
                {
                    bPetCultivateDetailsLogic = true;
                    UIPetCultivateDetailsLogic.Close();
                }
                // The old properties are cloned before the refresh so the break-through screen can
                // show before and after.
                CPetPropertyManage PetPropertyManage = aModel != null ? aModel.PetPropertyManage.Clone() as CPetPropertyManage : null;
                if (aModel != null)
                {
                    // CleanPetFusionExpModel runs before the refresh, as in the inherit handler.
                    aModel.CleanPetFusionExpModel();
                    aModel.PetPropertyManage.Clone();
                    RefreshPetCompleteInfo(msg.ghostPetSpecInfo, aModel);
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.ghostPetSpecInfo.id,E_PetUpdateParamType.PetBreakThrough);
                    }
                }
                // The break-through screen needs a known creature. When the lookup fails, only the
                // badges below are recomputed.
                if (aModel != null)
                {
                    CPetPropertyManage newPetPropertyManage = aModel.PetPropertyManage;
                    CComparePetProperty aComparePetProperty = new CComparePetProperty(PetPropertyManage, newPetPropertyManage);
                    UIPetBreakThroughLogic.Open(aModel,aComparePetProperty);
                }
                // The main badge is recomputed even when the creature was not found locally.
                RefreshPetPoint();
                if (bPetCultivateDetailsLogic)
                {
                    // The hook replaces any earlier close handler on the break-through screen and
                    // reopens cultivate on the captured creature.
                    UIPetBreakThroughLogic.EventClose = () =>
                    {
                        if (aModel != null)
                        {
                            UIPetCultivateDetailsLogic.Open(aModel.SpriteID);
                        }
                    };
                }
                // This runs whether or not the creature was found.
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
        /// <summary>
        /// 精灵分解
        /// </summary>
        private void HandlePetResolveResult(message.SResolveGhostPetResult1126 msg)
        {
            // Only success changes anything. On failure the resolve screen gets no event from
            // here.
            if (msg.resultCode == 0)
            {
                // msg.petId goes to the list overload, so it carries every resolved id. That
                // removal also refreshes the fuse, set-up-battle and decompose badges and team
                // activation.
                RemovePetBySpriteID(msg.petId);
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(null, E_PetUpdateParamType.UpdatePetList);
                }
            }
        }
        /// <summary>
        /// 上下阵结果
        /// </summary>
        private void HandleUpdatePetBattleResult(message.SUpdateGhostPetBattleResult1128 msg)
        {
            // A failed battle change leaves states, team and badges as they were.
            if (msg.resultCode == 0)
            {
                CPetModel aModel = null;
                // First, each creature whose state changed gets its new battle state. Then, with a
                // team present, every listed slot is written into the team.
                for (int i = 0; i < msg.ghostPetBattleStateChange.Count; i++)
                {
                    // A state change for a creature not known locally is dropped.
                    aModel = FindByPetSpriteID(msg.ghostPetBattleStateChange[i].petId);
                    if (aModel != null)
                    {
                        // battleState is cast straight to E_PetBattleType, which is also PetSort's
                        // first key, so these changes reorder the list.
                        aModel.PetBattleType = (E_PetBattleType)msg.ghostPetBattleStateChange[i].battleState;
                    }
                }
                bool bHavePet = false;
                if (PetBattleTeam != null)
                {
                    for (int i = 0; i < msg.petBattlePositionList.Count; i++)
                    {
                        aModel = FindByPetSpriteID(msg.petBattlePositionList[i].petId);
                        // A full re-sort is needed only if at least one slotted creature is known
                        // locally. Otherwise the list is just marked for a later sort.
                        if (!bHavePet && aModel != null)
                        {
                            bHavePet = true;
                        }
                        // aModel may be null here, when the slot's creature is not known locally.
                        // AddPetBattle receives it as given.
                        PetBattleTeam.AddPetBattle(aModel, msg.petBattlePositionList[i]);
                    }
                    // Fetter activation is replaced from the reply's list. That only happens when
                    // a team exists, since the list lives in the team.
                    PetBattleTeam.SetUpFetters(msg.activeFetters);
                }
                if (bHavePet)
                {
                    PetParamSort(true);
                }
                else
                {
                    bRefreshPetSort = true;
                }
                // Team activation is refreshed after the sort decision. It reads the same model
                // list that PetParamSort may just have reordered.
                if (PetBattleTeam != null)
                {
                    PetBattleTeam.RefreshPetCanActive(this);
                }
                RefreshPetPoint();
                // With the default false, the set-up-battle badge is always fully recomputed, so a
                // newly filled slot can turn it off.
                RefreshPetSetUpBattlePoint();
                UpdatePetDecomposeAndSynthesisPoint();
                if (EventUpdatePetBattleState != null)
                {
                    EventUpdatePetBattleState();
                }
            }
        }
        /// <summary>
        /// 修改队长
        /// </summary>
        private void HandleChangePetLeader(message.BOnRoleGhostPetModify1151 msg)
        {
            // Without a World nothing happens, not even for the local role.
            if (MoudlePlay.World != null)
            {
                // This message can be about any player in view. It always reloads that sprite's
                // companion model, but raises the leader event only for the local role.
                CPlayerSpriteBase aSprite = MoudlePlay.World.GetSprite(msg.roleId) as CPlayerSpriteBase;
                if (aSprite != null)
                {
                    // The id is written before LoadPetModel so the load picks up the new leader
                    // model.
                    aSprite.nPetModelId = msg.newLeaderModelId;
                    aSprite.LoadPetModel();
                }
                // The event is limited to the local role, so other players' changes do not refresh
                // this player's leader screens.
                if (MoudlePlay.RoleInfo.RoleId == msg.roleId && EventUpdatePetLeader != null)
                {
                    EventUpdatePetLeader();
                }
            }
        }
        /// <summary>
        /// 登录时精灵信息和红点
        /// </summary>
        private void HandlePlayerLogInParam(message.SSendGhostPetPreRedPotinInfo1231 msg)
        {
            // The team must be built first. Every badge computed below reads PetBattleTeam.
            InitPetBattle(msg);
            // The server's flag counts only when the battle function is open for this player.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSetUpBattle, msg.battleHadRedPoint && MoudlePlay.IsOpenFunction(E_UIForType.UI_PetBattle));
            // The open check is read once and reused for the main and archive badges.
            bool bOpenPetMain = MoudlePlay.IsOpenFunction(E_UIForType.UI_PetMain);
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, bOpenPetMain && msg.fuseHadRedPoint);
            // The ids are appended, not replaced. ClearParam empties this list on reconnect, so a
            // repeated login message does not add duplicates.
            m_ltPetCompoundRedPoint.AddRange(msg.canComposeModelId);
            // The archive badge follows the list's size after the append, gated by the same open
            // check.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetArchive, bOpenPetMain && m_ltPetCompoundRedPoint.Count > 0);
            // The main badge is worked out locally only when the server did not already set it.
            // The exp check is tried before the team check.
            if (bOpenPetMain && !MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.PetMain) && PetBattleTeam != null)
            {
                if (RefreshPetExpRedPoint())
                {
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, true);
                }
                else if (PetBattleTeam.IsPetBattleRedPoint())
                {
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, true);
                }
            }
            // Draw pool setup is skipped entirely while the draw function is closed.
            // bSendPetJqueryrotate then stays false, so the first SendPetDrawParam still asks the
            // server.
            if (MoudlePlay.IsOpenFunction(E_UIForType.UI_PetExtract))
            {
                for (int i = 0; i < msg.ghostPetDrawClassifyInfo.Count; i++)
                {
                    // Each pool is set up with the badge refresh held back, and a single combined
                    // refresh follows the loop.
                    RefreshPetDrawParam(msg.ghostPetDrawClassifyInfo[i], false);
                }
                RefreshPetDrawParam();
                // Draw info arrived with login, so SendPetDrawParam can answer from cache without
                // a request.
                bSendPetJqueryrotate = true;
            }
            // The dispatch badge is taken straight from the server with no function check.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetDispatch, msg.dispatchRedPoint);
            CMainFuncinfo aMainInfo;
            // Each switch check writes aMainInfo, but only the three bool results decide whether
            // the server's compound flag is applied.
            if (UIPetResolveLogic.SwitchFunctionIsOpen(out aMainInfo) &&
                UIPetResolveLogic.SwitchFunctionIsOpenForLevel(out aMainInfo) &&
                UIPetResolveLogic.SwitchFunctionIsOpenForPeakLevel(out aMainInfo))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetDecomposeAndSynthesis, msg.compoundRedPoint);
            }
        }
        /// <summary>
        /// 初始化出战队伍
        /// </summary>
        private void InitPetBattle(message.SSendGhostPetPreRedPotinInfo1231 msg)
        {
            // The team object is reused if it already exists, so a second login message merges
            // into it rather than starting over.
            if (m_PetBattleTeam == null)
            {
                m_PetBattleTeam = new CPetBattleInfo();
            }
            // nPosIndex stays -1 when there is no battle info or the creature is in no position.
            // AddPetBattle then gets null for that creature's slot.
            int nPosIndex = -1;
            bool bHaveBattleInfo = msg.ghostPetBattleInfo != null;
            if (bHaveBattleInfo)
            {
                // Fetters are applied before any creature is added, and only when battle info came
                // with the message.
                m_PetBattleTeam.SetUpFetters(msg.ghostPetBattleInfo.activeFetters);
            }
            CPetModel aModel = null;
            // Every creature in battlePetSpecificInfo is merged into the owned list and handed to
            // the team, whether or not it holds a position.
            for (int i = 0; i < msg.battlePetSpecificInfo.Count; i++)
            {
                // Known creatures are refreshed in place. New ones are appended unsorted.
                aModel = FindByPetSpriteID(msg.battlePetSpecificInfo[i].id);
                if (aModel != null)
                {
                    RefreshPetCompleteInfo(msg.battlePetSpecificInfo[i], aModel);
                }
                else
                {
                    aModel = new CPetModel(msg.battlePetSpecificInfo[i]);
                    m_arrPetList.Add(aModel);
                }
                if (bHaveBattleInfo)
                {
                    nPosIndex = -1;
                    // Example: position list [A, B, C] and creature B give nPosIndex 1, so B's
                    // entry goes to AddPetBattle. A creature D not in the list keeps -1 and gets
                    // null.
                    for (int k = 0; k < msg.ghostPetBattleInfo.petBattlePositionList.Count; k++)
                    {
                        if (msg.ghostPetBattleInfo.petBattlePositionList[k].petId.Equals(aModel.SpriteID))
                        {
                            nPosIndex = k;
                            break;
                        }
                    }
                }
                // The ternary keeps the list from being indexed when no position was found. When
                // battle info is missing, nPosIndex stays -1 and the list is not touched.
                m_PetBattleTeam.AddPetBattle(aModel, nPosIndex == -1 ? null : msg.ghostPetBattleInfo.petBattlePositionList[nPosIndex]);
            }
            // The main badge is set here from the fresh team. HandlePlayerLogInParam then
            // overwrites it with the server's flag and its own checks.
            RefreshPetPoint();
        }
        /// <summary>
        /// 他人精灵详细信息
        /// </summary>
        private void HandleOtherPlayerPetParam(message.SReqGhostPetInfoResult1223 msg)
        {
            // Failed replies or replies without detail are dropped silently.
            if (msg.resultCode == 0 && msg.petInfo != null)
            {
                // The profile being viewed lives in SocialLogic, not in this class, and its
                // creatures are kept there.
                OtherPlayerBasicInfo aPlayerInfo = MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
                // The reply is applied only if the profile on screen still belongs to the role the
                // reply names. A late reply for a profile since closed is dropped.
                if (aPlayerInfo != null && aPlayerInfo.m_ltPetBattle != null && aPlayerInfo.spriteId == msg.roleId)
                {
                    List<CPetModel> arrPetBattle = aPlayerInfo.m_ltPetBattle;
                    CPetModel aModel = null;
                    for (int i = 0; i < arrPetBattle.Count; i++)
                    {
                        aModel = arrPetBattle[i];
                        if (aModel != null && aModel.SpriteID == msg.petInfo.id)
                        {
                            // The fetter list is copied into a new list, so later changes to the
                            // reply do not reach the model.
                            aModel.ltActivateFetter = new List<int>(msg.activeFetter);
                            aModel.SetUp(msg.petInfo);
                            break;
                        }
                        // This resets the match marker so that after the loop a non-null aModel
                        // means a match was found.
                        aModel = null;
                    }
                    if (aModel != null)
                    {
                        // The details screen opens only when a match was found.
                        UIPetLookOtherPetDetailsLogic.Open(aModel);
                    }
                }
            }
        }
        #endregion
        #region （brief）解析服务器 精灵吞噬结果 消息
        private void HandleSGhostPetExtendsResultMsg1776(message.SGhostPetExtendsResultMsg1776 msg)
        {
            // srcPetInfo and targetPetInfo are read for their ids without null checks, so every
            // successful reply must carry both.
            if (msg.result)
            {
                // Both models are refreshed from full info, then their fusion-exp data is cleared.
                CPetModel aModelInheritPet = FindByPetSpriteID(msg.srcPetInfo.id);
                if (aModelInheritPet != null)
                {
                    RefreshPetCompleteInfo(msg.srcPetInfo, aModelInheritPet);
                    aModelInheritPet.CleanPetFusionExpModel();
                }
                // The target is looked up after the source has been refreshed, but the two lookups
                // do not depend on each other.
                CPetModel aModelTargetPet = FindByPetSpriteID(msg.targetPetInfo.id);
                if (aModelTargetPet != null)
                {
                    RefreshPetCompleteInfo(msg.targetPetInfo, aModelTargetPet);
                    aModelTargetPet.CleanPetFusionExpModel();
                    // The cultivated flag moves from the source creature to the target, and the
                    // source's flag is cleared after.
                    if (aModelInheritPet != null)
                    {
                        aModelTargetPet.bIsCultivate = aModelInheritPet.bIsCultivate;
                    }
                }
                if (aModelInheritPet != null)
                {
                    aModelInheritPet.bIsCultivate = false;
                }
                //吞噬成功
                if (EventGhostPetExtend != null)
                {
                    EventGhostPetExtend(msg.srcPetInfo.id,msg.targetPetInfo.id);
                }
                // Two notifications go out in order: a list-wide UpdatePetList, then one for the
                // target with PetReincarn as its type.
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(null,E_PetUpdateParamType.UpdatePetList);
                }
                if (EventUpdatePetCompleteParam != null)
                {
                    // The target id comes from the reply, since the creature may not be in the
                    // local list.
                    EventUpdatePetCompleteParam(msg.targetPetInfo.id, E_PetUpdateParamType.PetReincarn);
                }
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
        #endregion
        #region （brief）解析服务器 精灵阵型调整 消息
        private void HanldPetUpFormation(message.SUpPositionGPResultMsg1766 msg)
        {
            // On success the target is refreshed, the bag creature is removed, and events, badges
            // and fetters follow. Failure only logs.
            if (msg.result)
            {
                #region 从背包上榜
                // An unknown target is not added here, but its PetFormation event still fires with
                // the reply's id.
                if (msg.gpInfo != null)
                {
                    CPetModel aModelUp = FindByPetSpriteID(msg.gpInfo.id);
                    if (aModelUp != null)
                    {
                        RefreshPetCompleteInfo(msg.gpInfo,aModelUp);
                    }
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.gpInfo.id, E_PetUpdateParamType.PetFormation);
                    }
                }
                #region 背包中宠物下榜
                // Filling the formation slot from the bag consumes the bag creature, so it leaves
                // the owned list.
                if (msg.srcgpInfo != null)
                {
                    List<string> arrPet = new List<string>();
                    arrPet.Add(msg.srcgpInfo.id);
                    RemovePetBySpriteID(arrPet);
                }
                #endregion
                // Both events fire after the removal, so listeners read the list without the
                // consumed creature.
                if (EventRefreshPetListChange != null)
                {
                    EventRefreshPetListChange.Invoke();
                }
                if (EventUpFormationSuccess != null)
                {
                    EventUpFormationSuccess.Invoke(msg.positionIndex);
                }
                #endregion

                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(null,E_PetUpdateParamType.UpdatePetList);
                }
                if (EventUpdatePetCompleteParam != null && msg.gpInfo != null)
                {
                    // This badge refresh runs only when the target info is present.
                    EventUpdatePetCompleteParam(msg.gpInfo.id, E_PetUpdateParamType.PetRedPoint);
                }
                // The main badge is recomputed before the fetters are replaced on the next lines.
                RefreshPetPoint();
                if (PetBattleTeam != null)
                {
                    // The fetter list is replaced from the reply whenever a team exists.
                    PetBattleTeam.SetUpFetters(msg.activeFetters);
                }
                UpdatePetDecomposeAndSynthesisPoint();
            }
            else
            {
                // Only a log line is written, so screens waiting on this reply get no event.
                LiteCommon.BLog.E("HanldPetUpFormation Result is " + msg.result.ToString());
            }
        }
        private void HanldPetDownFormation(message.SUpPositionGPResultMsg1768 msg)
        {
            // Failure is ignored without logging, unlike the up-formation handler.
            if (msg.result)
            {
                if (msg.gpInfo != null)
                {
                    CPetModel aModelUp = FindByPetSpriteID(msg.gpInfo.id);
                    if (aModelUp != null)
                    {
                        RefreshPetCompleteInfo(msg.gpInfo, aModelUp);
                    }
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.gpInfo.id, E_PetUpdateParamType.PetFormation);
                    }
                }
                // Unlike in the up handler, an unknown creature here is created and appended,
                // because it returns to the owned list.
                if (msg.srcgpInfo != null)
                {
                    //更新从阵型下来的精灵为普通精灵
                    CPetModel aModelDown = FindByPetSpriteID(msg.srcgpInfo.id);
                    if (aModelDown != null)
                    {
                        RefreshPetCompleteInfo(msg.srcgpInfo, aModelDown);
                    }
                    else
                    {
                        // The new model is appended without marking a sort.
                        aModelDown = new CPetModel(msg.srcgpInfo);
                        m_arrPetList.Add(aModelDown);
                    }
                }
                if (EventRefreshPetListChange != null)
                {
                    EventRefreshPetListChange();
                }
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(null,E_PetUpdateParamType.UpdatePetList);
                }
                if (EventUpdatePetCompleteParam != null && msg.gpInfo != null)
                {
                    EventUpdatePetCompleteParam(msg.gpInfo.id, E_PetUpdateParamType.PetRedPoint);
                }
                RefreshPetPoint();
                if (PetBattleTeam != null)
                {
                    PetBattleTeam.SetUpFetters(msg.activeFetters);
                }
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
        private void HanldPetUpLevelFormation(message.SPositionUpLevelResultMsg1770 msg)
        {
            // Failure is ignored. On success no UpdatePetList event is raised, only formation and
            // badge events.
            if (msg.result)
            {
                if (msg.gpInfo != null)
                {
                    CPetModel aModelUp = FindByPetSpriteID(msg.gpInfo.id);
                    if (aModelUp != null)
                    {
                        RefreshPetCompleteInfo(msg.gpInfo, aModelUp);
                    }
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.gpInfo.id, E_PetUpdateParamType.PetFormation);
                    }
                }
                // The list-change event fires before the level-up event, so a listener refreshing
                // the list runs first.
                if (EventRefreshPetListChange != null)
                {
                    EventRefreshPetListChange.Invoke();
                }
                if (EventFormationUpLevel != null)
                {
                    EventFormationUpLevel.Invoke();
                }

                if (EventUpdatePetCompleteParam != null && msg.gpInfo != null)
                {
                    EventUpdatePetCompleteParam(msg.gpInfo.id,E_PetUpdateParamType.PetRedPoint);
                }
                RefreshPetPoint();
                if (PetBattleTeam != null)
                {
                    PetBattleTeam.SetUpFetters(msg.activeFetters);
                }
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }

        #endregion
        #region （brief）about Reincarn winxin
        /// <summary>
        /// 精灵重生总界面
        /// </summary>
        public bool IsOpenPetReincarn(int nReincarnCount)
        {
            // nReincarnCount picks which level threshold from the config to check. The level hook
            // passes 0, the first stage.
            return MoudlePlay.RoleInfo.ComparisonLevel(RENLABEX.Data.PetConfigData.Get().GetFunctionOpenNeedRoleLevel(nReincarnCount));
        }
        #endregion
        #region （brief）about skill's winxin
        /// <summary>
        /// 技能洗练结果
        /// </summary>
        private void HandleConciseResult(message.SGhostPetReRandomSkillResult1212 msg)
        {
            // There is no resultCode check. Whatever the reply holds is stored on the model as the
            // pending reroll and its power difference.
            CPetModel aModel = FindByPetSpriteID(msg.petId);
            if (aModel != null)
            {
                // A known creature is required. Otherwise no event fires.
                aModel.SetUpPetSkillConciseResult(msg.ghostPetRandomResult, msg.skillPowerDifference);
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(msg.petId,E_PetUpdateParamType.PetSkillConcise);
                }
            }
        }
        /// <summary>
        /// 洗练技能替换后消息
        /// </summary>
        private void HandleConciseSaveResult(message.SGhostPetReRandomSkillReplaceResult1214 msg)
        {
            // Here too there is no resultCode check. Any reply for a known creature clears the
            // pending reroll and applies specificInfo.
            CPetModel aModel = FindByPetSpriteID(msg.petId);
            if (aModel != null)
            {
                // The pending reroll is cleared before SetUp applies the saved skills, so nothing
                // stale is shown with the new set.
                aModel.SetUpPetSkillConciseResult(null, 0);
                aModel.SetUp(msg.specificInfo);
                if (EventUpdatePetCompleteParam != null)
                {
                    EventUpdatePetCompleteParam(msg.petId,E_PetUpdateParamType.PetSkillConciseSave);
                }
            }
        }
        /// <summary>
        /// 技能洗练,锁定技能
        /// </summary>
		private void HanldPetSkillConciseSetUpLock(message.SLockAndUnLockRandomSkillPositionResult1279 msg)
		{
            // An unknown creature is ignored, so the lock event does not fire.
            CPetModel aModel = FindByPetSpriteID(msg.petId);
            if (aModel != null)
            {
                // Type 1 stores the reply's position, and SendPetSkillConciseSetUpLock sends 1 for
                // a lock.
                if (msg.type == 1)
                {
                    aModel.PetSkillManage.nPetSkillConciseLockPos = msg.loocpositionIndex;
                }
                else
                {
                    // Any type other than lock clears the lock, and position 0 means no position
                    // is locked.
                    aModel.PetSkillManage.nPetSkillConciseLockPos = 0;   
                }
                // A pending reroll result is dropped whenever the lock changes, so an old offer
                // cannot be saved under new lock terms.
                aModel.SetUpPetSkillConciseResult(null, 0);
                // The event gets the id from the reply, matching the one used in the lookup.
                if (EventRefreshPetSkillConciseSetUpLoc != null)
                {
                    EventRefreshPetSkillConciseSetUpLoc(msg.petId);
                }
            }
		}
        /// <summary>
        /// 精灵列表排序
        /// </summary>
		public void PetParamSort(bool bRefresh = false)
		{
            // bRefreshPetSort lets handlers mark the list dirty cheaply. The sort then runs only
            // on the next call, or right away when bRefresh is true.
            if (bRefresh || bRefreshPetSort)
            {
				// A null list skips the sort but still clears the dirty flag.
				if (m_arrPetList != null)
				{
					// List.Sort is not stable, so entries that compare equal (same state, fight,
					// quality and model id) may swap places between sorts.
					m_arrPetList.Sort(PetSort);
				}
                bRefreshPetSort = false;
            }
		}
        /// <summary>
        /// The order is by battle state first, higher value first. Within a state it goes by fight
        /// power descending, then template quality descending, then model id descending. A return
        /// of 0 only when all of these tie.
        /// </summary>
        private int PetSort(CPetModel x, CPetModel y)
        {
            // A negative result puts x first. So Result (-1) ranks the larger x earlier and
            // -Result ranks it later.
            int Result = -1;
            // Example: x and y both with battle type 2, x fight 500 and y fight 800. The types are
            // equal, so fight decides: 500 < 800 returns 1 and y sorts first.
            if (x.PetBattleType == y.PetBattleType)
            {
                if (x.PetFight > y.PetFight)
                {
                    return Result;
                }
                else if (x.PetFight < y.PetFight)
                {
                    return -Result;
                }
                else
                {
                    // Quality is compared only when both templates are loaded. Otherwise the sort
                    // falls straight through to model id.
                    if (x.PetTempLate != null && y.PetTempLate != null)
                    {
                        if (x.PetTempLate.nPetQuality > y.PetTempLate.nPetQuality)
                        {
                            return Result;
                        }
                        else if (x.PetTempLate.nPetQuality < y.PetTempLate.nPetQuality)
                        {
                            return -Result;
                        }
                    }
                    if (x.PetModelId > y.PetModelId)
                    {
                        return Result;
                    }
                    else if (x.PetModelId < y.PetModelId)
                    {
                        return -Result;
                    }
                }
            }
            else
            {
                // Different battle types decide on their own, and fight is never compared.
                if (x.PetBattleType > y.PetBattleType)
                {
                    return Result;
                }
                else
                {
                    return -Result;
                }
            }
            // This is reached only when battle type, fight and model id all tie.
            return 0;
        }
        /// <summary>
        /// 技能洗练,锁定技能
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        /// <param name="nPos"></param>
        /// <param name="bLock"></param>
        public void SendPetSkillConciseSetUpLock(string strPetSpriteId, int nPos,bool bLock)
        {
            message.CLockAndUnLockRandomSkillPosition1278 aMessage = new message.CLockAndUnLockRandomSkillPosition1278();
            aMessage.petId = strPetSpriteId;
            // The server protocol uses 1 to lock and 2 to unlock. HanldPetSkillConciseSetUpLock
            // reads type 1 as lock.
            aMessage.type = bLock ? 1 : 2;
            // nPos goes to the server unchanged.
            aMessage.positionIndex = nPos;
            // Every request in this class goes through the same ATPackage instance on
            // MoudlePlay.Master.NetGame.
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 学习技能结果
        /// </summary>
        private void HandlePetStudySkill(message.SGhostPetLearnRandomSkillResult1216 msg)
        {
            // Only success is handled. The decompose and synthesis badge is rechecked even if the
            // creature is unknown.
            if (msg.resultCode == 0)
            {
                CPetModel aModel = FindByPetSpriteID(msg.petId);
                if (aModel != null)
                {
                    // The model is replaced from the full info before either event, so listeners
                    // see the learned skill.
                    aModel.SetUp(msg.specificInfo);
                    if (EventUpdatePetCompleteParam != null)
                    {
                        EventUpdatePetCompleteParam(msg.petId,E_PetUpdateParamType.PetSkillStudy);
                    }

                    // EventSavePetSkillStudy fires after the general update. The order matters to
                    // screens that react to both.
                    if (EventSavePetSkillStudy != null)
                    {
                        EventSavePetSkillStudy.Invoke(msg.petId, msg.bePlacedIndex);
                    }
                }

                UpdatePetDecomposeAndSynthesisPoint();
            }
        }
		public void SendPetStudySkill(string strPetSpriteId, int nItemID, List<int> nLockPos)
		{
			message.CGhostPetLearnRandomSkill1215 aMessage = new message.CGhostPetLearnRandomSkill1215();
			aMessage.petId = strPetSpriteId;
            aMessage.itemId = nItemID;
            // The list contents are copied into the message, so the caller may reuse nLockPos
            // after this returns.
            aMessage.lockPosition.AddRange(nLockPos);
			RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
		}
		public void SendPetConciseSava(string strPetSpriteId)
		{
			message.CGhostPetReRandomSkillReplace1213 aMessage = new message.CGhostPetReRandomSkillReplace1213();
			aMessage.petId = strPetSpriteId;
			RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
		}
		public void SendPetConcise(string strPetSpriteId,int nLockPos = 0)
		{
			message.CGhostPetReRandomSkill1211 aMessage = new message.CGhostPetReRandomSkill1211();
			aMessage.petId = strPetSpriteId;
            // The single lock position is sent as given. The default 0 matches the value the lock
            // handler stores for nothing locked.
            aMessage.lockPosition = nLockPos;
			RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
		}
        #endregion
        #region （brief）about exp's winxin
        /// <summary>
        /// 更新精灵经验
        /// </summary>
        /// <param name="msg"></param>
		private void HandlePetExpRefresh(message.SGhostPetKillerMonsterLevelUp1232 msg)
        {
            // The reply may name several creatures, and each known one gets its exp change.
            CPetModel aModel = null;
            // Creatures not known locally are skipped. Their exp shows when their info next
            // arrives.
            for (int i = 0, iCount = msg.ghostPetExpChange.Count; i < iCount;i++ )
            {
                aModel = FindByPetSpriteID(msg.ghostPetExpChange[i].petId);
                if (aModel != null)
                {
                    aModel.RefreshPetExp(msg.ghostPetExpChange[i]);
                }
            }
            // Only the exp part of the main badge is checked here, not team or archive state.
            if (RefreshPetExpRedPoint())
            {
                // This only ever turns the main badge on. Turning it off is left to
                // RefreshPetPoint.
                if (!this.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.PetMain))
                {
                    this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, true);
                }
            }
        }
        public void SendPetOnKeyFeed(string strPetId)
        {
            message.CGhostPetAutoUpLevelMsg1760 aMessage = new message.CGhostPetAutoUpLevelMsg1760();
            aMessage.gpId = strPetId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        #endregion
        #region （brief）about Fuse winxin
        private void RemovePetBySpriteID(List<string> arrPetSpriteID)
        {
            // The loop walks backwards so removing at i does not shift the entries still to be
            // visited. The inner break stops after the first id match.
            for (int i = m_arrPetList.Count - 1; i >= 0; i--)
            {
                for (int k = 0; k < arrPetSpriteID.Count; k++)
                {
                    if (m_arrPetList[i].SpriteID.Equals(arrPetSpriteID[k]))
                    {
                        m_arrPetList.Remove(m_arrPetList[i]);
                        break;
                    }
                }
            }
            // Badges and team activation are refreshed once, after all removals.
            RefreshPetFuseRedPoint();
            RefreshPetSetUpBattlePoint();
            UpdatePetDecomposeAndSynthesisPoint();
			if (m_PetBattleTeam != null)
			{
				m_PetBattleTeam.RefreshPetCanActive(this);
			}
        }
        /// <summary>
        /// This is the same removal as RemovePetBySpriteID, matched on PetHeChengInfo.SpriteID.
        /// HandlePetCompound uses it with the resolve screen's list.
        /// </summary>
        private void RemovePetBySprite(List<RENLABEX.Ui.PetHeChengInfo> arrPetSprite)
        {
            for (int i = m_arrPetList.Count - 1; i >= 0; i--)
            {
                for (int k = 0; k < arrPetSprite.Count; k++)
                {
                    if (m_arrPetList[i].SpriteID.Equals(arrPetSprite[k].SpriteID))
                    {
                        m_arrPetList.Remove(m_arrPetList[i]);
                        break;
                    }
                }
            }
            RefreshPetFuseRedPoint();
            RefreshPetSetUpBattlePoint();
            UpdatePetDecomposeAndSynthesisPoint();
            if (m_PetBattleTeam != null)
            {
                m_PetBattleTeam.RefreshPetCanActive(this);
            }
        }
        #endregion
        #region （brief）about ArchiveResult 
        public void SendPetArchive()
        {
            // The request is sent only while either cache is empty. Once both are filled, this
            // raises the refresh event from cached data, since the server pushes unlock progress
            // on its own.
            if (this.m_arrPetHavePetModelId == null || ArrPetArchiveInfo == null)
            {
                message.CReqPokedexInfo1218 aMessage = new message.CReqPokedexInfo1218();
                RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
                return;
            }
            //已经有图鉴的数据就不一直重发了 因为每次服务器都会发回解锁进度数据 
            if (EventRefreshArchive != null)
            {
                EventRefreshArchive.Invoke();
            }
        }
        private void HandleArchiveResult(message.SSendPokedexInfo1219 msg)
        {
            // The history list is created once and then reused, so references obtained from
            // ArrPetHavePetModelId stay valid across replies.
            if (this.m_arrPetHavePetModelId == null)
            {
                this.m_arrPetHavePetModelId = new List<int>();
            }
            // The history is replaced whole, not merged, so a full reply is the single source of
            // truth.
            this.ArrPetHavePetModelId.Clear();
            // The server list is appended as-is after the clear. Duplicates in the reply would
            // stay.
            this.m_arrPetHavePetModelId.AddRange(msg.everHadPetModelIds);

            // The archive list is likewise reused rather than replaced, then emptied before
            // refill.
            if (m_arrPetArchiveInfo == null)
            {
                m_arrPetArchiveInfo = new List<RENLABEX.Data.PetNeedItemModel>();
            }
            this.m_arrPetArchiveInfo.Clear();
            for (int i = 0; i < msg.canSeeGhostPet.Count; i++)
            {
                UIPetResolveLogic.IsCanOpenHeCheng();
                // Quality-7 entries are left out unless the compound screen may open.
                if (msg.canSeeGhostPet[i].quality == 7 && !UIPetResolveLogic.IsCanOpenHeCheng())
                {
                    continue;
                }
                // Each entry keeps the reply's quality and id list.
                m_arrPetArchiveInfo.Add(
                    new RENLABEX.Data.PetNeedItemModel(msg.canSeeGhostPet[i].quality, msg.canSeeGhostPet[i].ids)
                    );
            }

            // This sorts by nId descending, so the highest id comes first.
            m_arrPetArchiveInfo.Sort((x, y) =>
            {
                if (x.nId < y.nId)
                {
                    return 1;
                }
                else if (x.nId > y.nId)
                {
                    return -1;
                }
                return 0;
            });
            if (EventRefreshArchive != null)
            {
                EventRefreshArchive.Invoke();
            }
        }

        private void RefreshPetArchiveRedPoint(int nItemID, int nPetId = -1)
        {
            RENLABEX.Data.ItemBaseData aItemData;
            // An item id missing from the table changes nothing.
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nItemID, out aItemData) && aItemData != null)
            {
                RENLABEX.Data.ItemBaseData aPetCardData = null;
                // With no pet id given, the id comes from this fragment item's para5, which names
                // a card item, and that card's para4. Without a positive result nothing is
                // changed.
                if (nPetId == -1 &&
                    RENLABEX.Data.ItemBaseData.Dict.TryGetValue(aItemData.para5, out aPetCardData) &&
                    aPetCardData != null)
                {
                    nPetId = aPetCardData.para4;
                }
                // A pet id of 0 or below, found or passed, stops here.
                if (nPetId > 0)
                {
                    // Example: para4 is 30 and 31 fragments are held, with the id not listed. The
                    // id is added and the badge pushed on. Later with 29 held, every copy is
                    // removed, and the badge is pushed off if the list is now empty.
                    int nNowCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true);
                    // IndexOf finds only the first copy, which is enough to tell listed from not
                    // listed.
                    int nIdIndex = m_ltPetCompoundRedPoint.IndexOf(nPetId);
                    bool bSetRedPoint = false;
                    // The fragment count is compared with para4 as the required amount. The id is
                    // added when the count reaches it and removed when it falls below. The badge
                    // is pushed only when the set really changed.
                    if (nNowCount < aItemData.para4 && nIdIndex != -1)
                    {
                        bSetRedPoint = true;
                        // Every copy of the id is removed, in case earlier adds left duplicates.
                        for (int i = m_ltPetCompoundRedPoint.Count - 1; i >= 0; i--)
                        {
                            if (m_ltPetCompoundRedPoint[i] == nPetId)
                            {
                                m_ltPetCompoundRedPoint.RemoveAt(i);
                            }
                        }
                    }
                    else if (nNowCount >= aItemData.para4 && nIdIndex == -1)
                    {
                        bSetRedPoint = true;
                        m_ltPetCompoundRedPoint.Add(nPetId);
                    }
                    if (bSetRedPoint)
                    {
                        // The badge follows the whole list, not just this id, so other
                        // compoundable creatures keep it on.
                        this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetArchive, (m_ltPetCompoundRedPoint.Count > 0), true);
                    }
                }
            }
        }
		/// <summary>
		/// 检测图鉴红点
		/// </summary>
		/// <returns></returns>
        public bool CheckPetArchiveRedPoint()
        {
            // A null list (after Release) counts as no badge.
            if (m_ltPetCompoundRedPoint != null && m_ltPetCompoundRedPoint.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region （brief）about 机缘抽卡
        #region （brief）info
        /// <summary>
        /// The public overload passes no pool info, so it only recomputes the draw badge.
        /// </summary>
        public void RefreshPetDrawParam()
        {
            RefreshPetDrawParam(null);
        }
        /// <summary>
        /// The default true recomputes the badge at once. Callers updating several pools pass false
        /// and refresh once at the end.
        /// </summary>
        private void RefreshPetDrawParam(message.GhostPetDrawClassifyInfo info, bool bRefreshRedPoint = true)
        {
            if (info != null)
            {
                // tyep is the reply's field name. Values other than the two pool types are
                // ignored, but the badge still refreshes when asked.
                switch ((E_PetJqueryrotateType)info.tyep)
                {
                    case E_PetJqueryrotateType.LowJqueryrotateType:
                        {
                            PetLowJqueryrotate.SetUp(info);
                        }
                        break;
                    case E_PetJqueryrotateType.HighJqueryrotateType:
                        {
                            PetHighJqueryrotate.SetUp(info);
                        }
                        break;
                }
            }
            if (bRefreshRedPoint)
            {
                RefreshCountRedPoint();
            }
        }
        /// <summary>
        /// Both pool getters create on demand, so this is safe even before any draw info arrives.
        /// </summary>
        public void RefreshCountRedPoint()
        {
            // The draw badge is on if either pool has its own badge condition or any count left.
            bool bRedPoint = PetHighJqueryrotate.BRedPoint() ||
                PetLowJqueryrotate.BRedPoint() ||
                PetHighJqueryrotate.GetIsHadCount() > 0 ||
                PetLowJqueryrotate.GetIsHadCount() > 0;
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetDrawCard, bRedPoint, true);
        }
		#endregion
		#region（brief）method read internet 
		public void SendPetDrawParam()
		{
			// Once draw info has been received, the screen is refreshed from cache instead of
			// asking the server again.
			if (bSendPetJqueryrotate)
			{
				if (EventPetJqueryrotate != null)
				{
					EventPetJqueryrotate();
				}
				return;
			}
			message.CIntoGhostPetDraw1224 aMessage = new message.CIntoGhostPetDraw1224();
			RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
		}
		private void HandlePetDrawParm(message.SSendGhostPetDrawInfo1225 msg)
		{
            // The flag is set before the pools are filled, so SendPetDrawParam now answers from
            // cache.
            bSendPetJqueryrotate = true;
            // Pools are updated without a badge refresh here, unlike the login path, which
            // refreshes once after its loop.
            for (int i = 0; i < msg.ghostPetClassifyInfo1.Count;i++ )
			{
                RefreshPetDrawParam(msg.ghostPetClassifyInfo1[i], false);
            }
            if (EventPetJqueryrotate != null)
            {
                EventPetJqueryrotate();
            }
		}

        public void SendPetDrawACard(E_PetJqueryrotateType eType, bool bMoreJqueryrotate = false, bool bAutoBuy = false)
        {
            message.CGhostPetDraw1226 aMessage = new message.CGhostPetDraw1226();
            // The pool type is sent as its int value, the same numbering RefreshPetDrawParam reads
            // back from tyep.
            aMessage.type = (int)eType;
            aMessage.isTen = bMoreJqueryrotate;
            aMessage.autobuy = bAutoBuy;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        private void HanlePetDrawResult(message.SGhostPetDrawResult1227 msg)
        {
            // Only resultCode 0 and 5 are handled. Any other failure does nothing.
            if (msg.resultCode == 0)
            {  
                // The reply's pool info updates one pool and the draw badge before the reward
                // screen opens.
                RefreshPetDrawParam(msg.ghostPetDrawClassifyInfo);
                // ObtainDrawCard gets the pool type and reward list. The sort below runs after the
                // screen has been told.
                UIDrawCardLogic.ObtainDrawCard((E_PetJqueryrotateType)msg.ghostPetDrawClassifyInfo.tyep, msg.rewards);
                if (EventPetJqueryrotate != null)
                {
                    EventPetJqueryrotate();
                }
                // A draw can add creatures through HandleGetPetRsult, so the owned list is
                // re-sorted right away.
                ArrPetList.Sort(PetSort);
                return;
            }
            else if(msg.resultCode == 5)
            {
               //钻石不够 
               this.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.None, 0, true);
            }
        }
        #endregion
        #endregion
        #region（brief）about 合成
        public void SendPetCompositeByPetCardId(int nPetCardId)
        {
            RENLABEX.Data.ItemBaseData aData = null;
            // An unknown card item sends nothing. A known one sends its para4 as the model id.
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nPetCardId, out aData) && aData != null)
            {
                SendPetComposite(aData.para4);
            }
        }
        public void SendPetCompositeByPetCardDebrisId(int nPetCardId)
        {
            // Example: the fragment item has para4 = 50 and 60 are held, so a compound request
            // goes out for the card para5. With 40 held, notice 90090148 is shown and nothing is
            // sent.
            int nPetCard = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nPetCardId, true);
            RENLABEX.Data.ItemBaseData aData = null;
            if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nPetCardId, out aData) && aData != null)
            {
                // para4 is the number of fragments needed and para5 is the card item that they
                // make. The card item in turn gives the model id through its own para4.
                if (nPetCard >= aData.para4)
                {
                    SendPetCompositeByPetCardId(aData.para5);
                }
                else
                {
                    // The notice is shown only for a known item. An unknown one does nothing at
                    // all.
                    this.MoudlePlay.ShowNotice(90090148);
                }
            }
        }
        /// <summary>
        /// 精灵合成结果
        /// </summary>
        private void HandleCompoundPetResult(message.SComplexGhostPetResult1221 msg)
        {
            // Only success is handled. A failed compound raises no event.
            if (msg.resultCode == 0)
            {
                // The history is extended only if loaded and not already holding the id, so it
                // never gets duplicates from here.
                if (ArrPetHavePetModelId != null && ArrPetHavePetModelId.IndexOf(msg.modelId) == -1)
                {
                    ArrPetHavePetModelId.Add(msg.modelId);
                }
                if (EventCompoundResult != null)
                {
                    EventCompoundResult(msg.modelId);
                }
            }
        }
        /// <summary>
        /// 精灵合成(强制合成)
        /// </summary>
        public void SendPetCompoundMessage(int targetPetId, List<string> mamateriaPetIdList, List<message.ItemInfo> itemList)
        {
            // The target is an int model id, the materials are SpriteIDs, and extra items are
            // copied from itemList.
            message.CGhostPetCompound2041 aMessage = new message.CGhostPetCompound2041();
            aMessage.parentPetId = targetPetId;
            aMessage.items.AddRange(itemList);
            aMessage.childPetIds.AddRange(mamateriaPetIdList);
             RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 精灵合成(强制合成)
        /// </summary>
        /// <param name="nPetModelId"></param>
        public void SendPetComposite(int nPetModelId)
        {
            // This request carries only the model id. The server decides which materials to
            // consume.
            message.CComplexGhostPet1220 aMessage = new message.CComplexGhostPet1220();
            aMessage.ghostPetModelId = nPetModelId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        #endregion
		
		#region（brief）about send message
        /// <summary>
        /// 请求查看他人精灵信息，服务器将返回简要信息不足阵容选人所需，如已知详细信息，直接打开切人界面
        /// </summary>
        /// <param name="nPlayerID"></param>
        /// <param name="aPetInfo"></param>
        public void SendOtherPetComposite(int nPlayerID, CPetModel aPetInfo)
        {
            // This returns after logging, without sending a request.
            if(aPetInfo == null)
            {
               // Detail already held is shown at once. Otherwise the server is asked, and
               // HandleOtherPlayerPetParam opens the screen when the reply arrives.
               LiteCommon.BLog.E("SendPetComposite aPetInfo　Is Null");
               return;
            }
            // IsCompleteInfo decides whether the held model already has the detail the screen
            // needs.
            if(aPetInfo.IsCompleteInfo())
            {
                UIPetLookOtherPetDetailsLogic.Open(aPetInfo);
                return;
            }
            // Both the role id and the creature id are sent, and HandleOtherPlayerPetParam checks
            // the role id against the profile still shown.
            message.CReqGhostPetInfo1222 aMessage = new message.CReqGhostPetInfo1222();
            aMessage.roleId = nPlayerID;
            aMessage.petId = aPetInfo.SpriteID;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 修改精灵名字
        /// </summary>
        /// <param name="strPetSpriteID"></param>
        /// <param name="strPetName"></param>
        public void SendPetSetName(string strPetSpriteID, string strPetName)
        {
            message.CModifyGhostPetName1098 aMessage = new message.CModifyGhostPetName1098();
            aMessage.petId = strPetSpriteID;
            aMessage.petName = strPetName;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 请求查看本人精灵完整信息
        /// </summary>
        /// <param name="strPetSpriteID"></param>
        public void SendPetCompleteInfo(string strPetSpriteID)
        {
            message.CReqGhostPetSpecificInfo1096 aMessage = new message.CReqGhostPetSpecificInfo1096();
            aMessage.id = strPetSpriteID;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 请求查看本人精灵简单信息
        /// </summary>
        public void SendPetParam()
        {
            // The first call asks the server. Later calls re-sort any pending changes and fire the
            // same list event the reply would fire.
            if (!bSendPetParam)
            {
                message.CReqGhostPetInfo1094 aMessage = new message.CReqGhostPetInfo1094();
                RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
            }
            else
            {
                // Pending changes are sorted only if marked dirty, since no forced sort is asked
                // for here.
                PetParamSort();
                if (EventComparePetListParam != null)
                {
                    EventComparePetListParam();
                }
            }
        }
        /// <summary>
        /// 精灵重生
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        public void SendPetReincarn(string strPetSpriteId)
        {
            message.CGhostReborn1103 aMessage = new message.CGhostReborn1103();
            aMessage.petId = strPetSpriteId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 精灵融合,主宠物ID，被吞噬的宠物ID列表
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        /// <param name="arrPetSpriteId"></param>
        public void SendPetFuse(string strPetSpriteId, List<string> arrPetSpriteId)
        {
            message.CGhostPetFuse1105 aMessage = new message.CGhostPetFuse1105();
            aMessage.petId = strPetSpriteId;
            // Every id in arrPetSpriteId is copied into the message's list in order.
            aMessage.fusePetIdList.AddRange(arrPetSpriteId);
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 精灵培养
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        public void SendPetCultivate(string strPetSpriteId,bool isAutoCultivate)
        {
            message.CGhostPetCulTure1107 aMessage = new message.CGhostPetCulTure1107();
            aMessage.petId = strPetSpriteId;
            // isAutoCultivate is passed through as the message's isAuto flag.
            aMessage.isAuto = isAutoCultivate;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 精灵突破
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        public void SendPetBreakThrough(string strPetSpriteId)
        {
            message.CGhostPetBreach1109 aMessage = new message.CGhostPetBreach1109();
            aMessage.petId = strPetSpriteId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 吃经验书升级
        /// </summary>
        /// <param name="strPetSpriteId">精灵标识</param>
        /// <param name="itemID">道具ID</param>
        /// <param name="itemNum">道具数量</param>
        public void SendPetEatExpItem(string strPetSpriteId, int itemID, int itemNum)
        {
            message.CFeedGhostPetExpItem1100 aMessage = new message.CFeedGhostPetExpItem1100();
            aMessage.petId = strPetSpriteId;
            aMessage.feedItemId = itemID;
            aMessage.feedNum = itemNum;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 精灵分解
        /// </summary>
        /// <param name="arrPetSpriteId"></param>
        public void SendPetRresolve(params string[] arrPetSpriteId)
        {
            message.CResolveGhostPet1125 aMessage = new message.CResolveGhostPet1125();
            // params lets callers pass ids one by one or as an array, and all go in one message.
            aMessage.resolvePetId.AddRange(arrPetSpriteId);
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
            return;
        }
        /// <summary>
        /// 上下阵
        /// </summary>
        public void SendPetUpBattle(string strPetSpriteId,E_PetSetUpBattleType eType)
        {
            message.CUpdateGhosetPetBattle1127 aMessage = new message.CUpdateGhosetPetBattle1127();
            // The enum is sent as its int value.
            aMessage.operateType = (int)eType;
            aMessage.petId = strPetSpriteId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
	    /// <summary>
        /// 阵型调整
        /// </summary>
		public void SendPetUpFormation(string targetPetId,string srcPetId,int formationPos)
        {
            message.CUpPositionGPMsg1765 aMessage = new message.CUpPositionGPMsg1765();
            aMessage.targetPetId = targetPetId;
            // srcPetId names the creature used from the bag. On success the reply's srcgpInfo
            // creature is removed from the owned list.
            aMessage.srcPetId = srcPetId;
            aMessage.positionIndex = formationPos;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
		public void SendPetDownFormation(string targetPetId,int formationPos)
        {
            message.CDownPositionGPMsg1767 aMessage = new message.CDownPositionGPMsg1767();
            aMessage.targetPetId = targetPetId;
            aMessage.positionIndex = formationPos;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        public void SendPetUplevelFormation(string targetPetId)
        {
            message.CPositionUpLevelMsg1769 aMessage = new message.CPositionUpLevelMsg1769();
            aMessage.petId = targetPetId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        #endregion
        #region（brief）about 获得精灵
        /// <summary>
        /// 获得新精灵
        /// </summary>
        private void HandleGetPetRsult(message.SActivationGhostPetRsult1112 msg)
        {
            // Only success adds a creature. A failed activation changes nothing.
            if (msg.resultCode == 0)
            {
                // A new creature is only appended, and a sort is marked to run on the next
                // PetParamSort.
                bRefreshPetSort = true;
                // The model is built from the full info, so it is complete from the start.
                CPetModel aModel = new CPetModel(msg.specificInfo);
                // The add is skipped before Create or after Release, when the list is null.
                if (ArrPetList != null)
                {
                    ArrPetList.Add(aModel);
                }
                // The history is updated only if the collection book has been loaded. Otherwise
                // the next SendPetArchive fetches it fresh.
                if (ArrPetHavePetModelId != null && ArrPetHavePetModelId.IndexOf(msg.specificInfo.modelId) == -1)
                {
                    ArrPetHavePetModelId.Add(msg.specificInfo.modelId);
                }
                if (msg.openNewGhostPetUi)
                {
                    // The details screen is closed so the capture screen can show. It is reopened
                    // with the same selection when the capture screen closes, and the handler then
                    // unhooks itself.
                    if (UIPetDetailsLogic.IsShowing)
                    {
                        // The current selection and button state are read before Close, so the
                        // reopen hook can restore them.
                        int nPetModelID = UIPetDetailsLogic.aSelectPetModel;
                        bool bShowBtn = UIPetDetailsLogic.BShowChangeBtn;
                        UIPetDetailsLogic.Close();
                        UIPetSubdueLogic.EventClose = () =>
                        {
                            UIPetSubdueLogic.EventClose = null;
                            UIPetDetailsLogic.Open(nPetModelID, bShowBtn);
                        };
                        UIPetSubdueLogic.Open(aModel);
                    }
                    else if (UIPetResolveLogic.IsShowing)
                    {
                        // When the resolve screen is open, the capture screen waits until its
                        // effect finishes playing.
                        UIPetResolveLogic.EffectPlayFinish = () => {
                            UIPetSubdueLogic.Open(aModel);
                        };
                    }
                }
                
                // The fuse badge is recomputed because the new creature may be idle fusion fodder.
                RefreshPetFuseRedPoint();
                UpdatePetDecomposeAndSynthesisPoint();
                // Passing true returns early when the set-up-battle badge is already on, so the
                // recompute runs only when the badge is off.
                RefreshPetSetUpBattlePoint(true);
                // The soul entry for this model is created here, so soul screens see the new
                // creature without reloading.
                AddPetWarSoulSpriteInfo(msg.specificInfo.modelId);
                if (EventUpdatePetCompleteParam != null)
                {
                   EventUpdatePetCompleteParam(msg.specificInfo.id, E_PetUpdateParamType.UpdatePetList);
                }
                // Team activation is refreshed last, after the list, history and soul data are all
                // updated.
                if (m_PetBattleTeam != null)
                {
                    m_PetBattleTeam.RefreshPetCanActive(this);
                }
            }
        }
        #endregion
        #region（brief）about 合成结果
        /// <summary>
        /// 精灵合成结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandlePetCompound(message.SGhostPetCompound2042 msg)
        {
            // Nothing happens when the resolve screen is closed, including no removal of
            // materials.
            if( UIPetResolveLogic.IsShowing)
            {
                // Materials are removed based on the list still shown on the resolve screen. This
                // handler does nothing if that screen has closed.
                RemovePetBySprite(UIPetResolveLogic.alreadyList);
                // The screen is given the parent id and the success flag after the removal, so it
                // reads the updated list.
                UIPetResolveLogic.InvokePetCompoundServerResult(msg.parentPetId,msg.isSuccess);
            }
        }

        /// <summary>
        /// 升级精灵宝石技能
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSGhostPetUpDiamondSkill2674(message.SGhostPetUpDiamondSkill2674 obj)
        {
            // Only success is handled. A failed upgrade raises nothing.
            if (obj.isSuccess)
            {
                // The creature's jewel level is updated and the list marked for sorting before the
                // screen is told.
                RefreshPetJewelSkill(obj.GhostPetUpId, obj.DiamondSkillLeve);
                // The getter creates the jewel screen object if needed, then its EventUpdate is
                // called when set.
                if (null != UiPetJewelSkillLogic.EventUpdate)
                {
                    UiPetJewelSkillLogic.EventUpdate();
                }
            }
        }
        #endregion
        #region（brief）about soul's winxin
        /// <summary>
        /// While this is true, CheckoutPetSoulBackPackRedPoint returns false and
        /// RefreshPetSoulToggleRedPoint skips the bag check.
        /// </summary>
        public bool m_petSoulEnterBackPackStatus = false;
        #region + 开启异魂功能
        private void HandleResponsePetWarSpiritResult(message.SResponsePetWarSpiritMsg2316 msg)
        {
            // The list is emptied and refilled from the reply, then sorted. The field-guide and
            // bag badges are recomputed after the event.
            if (cPetWarSoulSpriteInfoList == null) cPetWarSoulSpriteInfoList = new List<CPetWarSoulSpriteInfo>();
            cPetWarSoulSpriteInfoList.Clear();
            int tempLength = msg.petInfo.Count;
            for (int index = 0; index < tempLength; index++)
            {
                CPetWarSoulSpriteInfo tempPetInfo = new CPetWarSoulSpriteInfo(msg.petInfo[index]);
                cPetWarSoulSpriteInfoList.Add(tempPetInfo);
            }
            // true forces the sort, which SoulPetListParamSort skips otherwise.
            SoulPetListParamSort(true);
            if (EventGetSoulPetListParam != null)
            {
                EventGetSoulPetListParam();
            }
            UpDatePetSoulFieldGuideRedPoint();
            UpDatePetSoulBackPackRedPoint();
        }
        private void AddPetWarSoulSpriteInfo(int petModelId)
        {
            // The getter never returns null, so this branch always runs.
            if (PetSoulFieldGuideSpriteInfoList != null)
            {
                RENLABEX.Data.PetInfoData aPetTempLate = null;
                // Every collection entry whose soul belongs to this model is marked as its
                // creature having been obtained. This can enable compounding and badges.
                if (RENLABEX.Data.PetInfoData.Dict.TryGetValue(petModelId, out aPetTempLate) && aPetTempLate.arrPetSoul != null && aPetTempLate.arrPetSoul.Length != 0)
                {
                    for (int petSoulIndex = 0; petSoulIndex < aPetTempLate.arrPetSoul.Length; petSoulIndex++)
                    {
                        for (int fieldGuideIndex = 0; fieldGuideIndex < PetSoulFieldGuideSpriteInfoList.Count; fieldGuideIndex++)
                        {
                            if (PetSoulFieldGuideSpriteInfoList[fieldGuideIndex].soulSpriteId == aPetTempLate.arrPetSoul[petSoulIndex])
                            {
                                PetSoulFieldGuideSpriteInfoList[fieldGuideIndex].isGetPet = true;
                                break;
                            }
                        }
                    }
                }
            }
            // This check always passes, so the slot entry below is created for any model seen for
            // the first time.
            if (PetWarSoulSpriteInfoList != null)
            {
                bool isPet = false;
                for (int i = 0; i < PetWarSoulSpriteInfoList.Count; i++)
                {
                    if (PetWarSoulSpriteInfoList[i].petId == petModelId)
                    {
                        isPet = true;
                        break;
                    }
                }
                // A model seen for the first time gets a new soul entry with one empty slot per
                // configured grid. soulSpriteId -1 marks a slot that holds no soul.
                if (!isPet)
                {
                    RENLABEX.Data.PetInfoData aPetTempLateGet = null;
                    // A model with no grid config gets no soul entry at all.
                    if (RENLABEX.Data.PetInfoData.Dict.TryGetValue(petModelId, out aPetTempLateGet) && aPetTempLateGet.arrPetGridExpend != null && aPetTempLateGet.arrPetGridExpend.Count > 0)
                    {
                        CPetWarSoulSpriteInfo tempWarSoulSpriteInfo = new CPetWarSoulSpriteInfo();
                        tempWarSoulSpriteInfo.petId = petModelId;
                        tempWarSoulSpriteInfo.petSoulPower = 0;
                        tempWarSoulSpriteInfo.isInBattle = false;
                        tempWarSoulSpriteInfo.petSoulHoleInfo = new List<CPetWarSoulHoleInfo>();
                        for (int soulHoleIndex = 0; soulHoleIndex < aPetTempLateGet.arrPetGridExpend.Count; soulHoleIndex++)
                        {
                            CPetWarSoulHoleInfo tempSoulHoleInfo = new CPetWarSoulHoleInfo();
                            // Example: a template with two grid entries yields slots with soulPos
                            // 0 and 1, each holding no soul at level 0 and tagged with the model
                            // id.
                            tempSoulHoleInfo.soulPos = soulHoleIndex;
                            tempSoulHoleInfo.soulSpriteId = -1;
                            tempSoulHoleInfo.soulLevel = 0;
                            tempSoulHoleInfo.petId = tempWarSoulSpriteInfo.petId;
                            tempWarSoulSpriteInfo.petSoulHoleInfo.Add(tempSoulHoleInfo);
                        }
                        PetWarSoulSpriteInfoList.Add(tempWarSoulSpriteInfo);
                    }
                }
                // The field-guide badge is rechecked because the creature may have enabled
                // compounding through isGetPet.
                UpDatePetSoulFieldGuideRedPoint();
            }
        }

        public void SoulPetListParamSort(bool bRefresh = false)
        {
            // With the default false nothing happens, so callers must pass true to sort.
            if (bRefresh && PetWarSoulSpriteInfoList != null)
            {
                PetWarSoulSpriteInfoList.Sort(SoulPetListSort);
            }
        }

        /// <summary>
        /// This has the same shape as PetSort. It orders by sortBattleType descending, then
        /// template quality descending, then petId descending.
        /// </summary>
        private int SoulPetListSort(CPetWarSoulSpriteInfo x, CPetWarSoulSpriteInfo y)
        {
            int Result = -1;
            // Example: both entries share a battle type, x has quality 5 and y quality 3, so x
            // returns -1 and sorts first. With equal quality, the higher petId goes first.
            if (x.sortBattleType == y.sortBattleType)
            {
                // Quality is compared only when both templates exist. Otherwise petId decides.
                if (x.PetTempLate != null && y.PetTempLate != null)
                {
                    if (x.PetTempLate.nPetQuality > y.PetTempLate.nPetQuality)
                    {
                        return Result;
                    }
                    else if (x.PetTempLate.nPetQuality < y.PetTempLate.nPetQuality)
                    {
                        return -Result;
                    }
                }
                if (x.petId > y.petId)
                {
                    return Result;
                }
                else if (x.petId < y.petId)
                {
                    return -Result;
                }
            }
            else
            {
                if (x.sortBattleType > y.sortBattleType)
                {
                    return Result;
                }
                else
                {
                    return -Result;
                }
            }
            return 0;
        }
        #endregion

        #region + 解锁异魂孔位方法
        private void HandleOpenPetSoulHoleResult(message.SOpenPetSoulHoleResultMsg2340 msg)
        {
            // Failure is ignored. On success the slot is rewritten before the event and the toggle
            // badge refresh.
            if (msg.result)
            {
                CPetWarSoulHoleInfo targetSoulHoleInfo = null;
                // An opened slot starts with soul id 0 and level 0, which the hole type treats as
                // unlocked but empty.
                UpdatePetWarSoulHoleInfo(msg.petId, msg.posId, 0, 0, out targetSoulHoleInfo);
                if (EventOpenPetSoulHole != null && targetSoulHoleInfo != null)
                {
                    EventOpenPetSoulHole(true, targetSoulHoleInfo);
                }
                RefreshPetSoulToggleRedPoint();
            }
        }
        #endregion

        #region + 查看异魂识录方法
        private void HandleOpenPetSoulFieldGuideResult(message.SResponseAllHistoryPetWarMsg2318 msg)
        {
            // The list is replaced whole and sorted. No badge refresh happens here.
            if (cPetSoulFieldGuideSpriteInfoList == null) cPetSoulFieldGuideSpriteInfoList = new List<CPetSoulSpriteInfo>();
            cPetSoulFieldGuideSpriteInfoList.Clear();
            int tempLength = msg.petInfo.Count;
            for (int index = 0; index < tempLength; index++)
            {
                CPetSoulSpriteInfo tempPetInfo = new CPetSoulSpriteInfo(msg.petInfo[index]);
                cPetSoulFieldGuideSpriteInfoList.Add(tempPetInfo);
            }
            // The sort puts entries ready to compound first, then the rest by quality and id.
            PetSoulFieldGuideListParamSort(true);
            if (EventRefreshPetSoulFieldGuide != null)
            {
                EventRefreshPetSoulFieldGuide();
            }
        }

        //避免服务器返回的乱序所以加上这个List排序方法
        public void PetSoulFieldGuideListParamSort(bool bRefresh = false)
        {
            // With the default false nothing happens.
            if (bRefresh && PetSoulFieldGuideSpriteInfoList != null)
            {
                PetSoulFieldGuideSpriteInfoList.Sort(PetSoulFieldGuideListSort);
            }
        }

        /// <summary>
        /// IsCanCompound is compared with &gt; here, so it must be an ordered type. Entries that
        /// can compound sort ahead, then higher soul quality, then higher soul id.
        /// </summary>
        private int PetSoulFieldGuideListSort(CPetSoulSpriteInfo x, CPetSoulSpriteInfo y)
        {
            int Result = -1;
            // IsCanCompound is checked first, so entries ready to compound always come before the
            // rest.
            if (x.IsCanCompound == y.IsCanCompound)
            {
                if (x.PetSoulTempLate != null && y.PetSoulTempLate != null)
                {
                    if (x.PetSoulTempLate.nSoulQuality > y.PetSoulTempLate.nSoulQuality)
                    {
                        return Result;
                    }
                    else if (x.PetSoulTempLate.nSoulQuality < y.PetSoulTempLate.nSoulQuality)
                    {
                        return -Result;
                    }
                }
                if (x.soulSpriteId > y.soulSpriteId)
                {
                    return Result;
                }
                else if (x.soulSpriteId < y.soulSpriteId)
                {
                    return -Result;
                }
            }
            else
            {
                if (x.IsCanCompound > y.IsCanCompound)
                {
                    return Result;
                }
                else
                {
                    return -Result;
                }
            }
            return 0;
        }
        #endregion

        #region + 查看异魂结晶方法
        public void RequestCombineSoulInfoByPetID(int PetID)
        {
            // The pet id is sent as given, and the reply comes back through
            // HandleOpenPetSoulCombineResult.
            message.CRequestSinglePetWarMsg2342 aMessage = new message.CRequestSinglePetWarMsg2342();
            aMessage.petId = PetID;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        private void HandleOpenPetSoulCombineResult(message.SResponseSinglePetWarMsg2343 msg)
        {
            // This writes into the same list as the 2318 reply, replacing whatever the field guide
            // held with this reply's entries, and does not sort.
            if (cPetSoulFieldGuideSpriteInfoList == null) cPetSoulFieldGuideSpriteInfoList = new List<CPetSoulSpriteInfo>();
            cPetSoulFieldGuideSpriteInfoList.Clear();
            int tempLength = msg.petInfo.Count;
            for (int index = 0; index < tempLength; index++)
            {
                CPetSoulSpriteInfo tempPetInfo = new CPetSoulSpriteInfo(msg.petInfo[index]);
                cPetSoulFieldGuideSpriteInfoList.Add(tempPetInfo);
            }
            if (EventRefreshPetSoulCombine != null)
            {
                EventRefreshPetSoulCombine();
            }
        }
        #endregion

        #region + 结晶异魂方法
        private void HandleCombinePetWarSpriteResult(message.SCombinePetWarSpriteResultMsg2320 msg)
        {
            // Failure is ignored. On success the field guide, the bag and the badge are all
            // updated.
            if (msg.result)
            {
                int combineSoulId = msg.warSpriteId;
                //更新异魂结晶信息
                if (PetSoulFieldGuideSpriteInfoList != null)
                {
                    // Only the first entry with this soul id is marked compounded.
                    for (int index = 0; index < PetSoulFieldGuideSpriteInfoList.Count; index++)
                    {
                        if (PetSoulFieldGuideSpriteInfoList[index].soulSpriteId == combineSoulId)
                        {
                            PetSoulFieldGuideSpriteInfoList[index].isCompound = true;
                            break;
                        }
                    }


                }
                // The getter never returns null, so the new bag entry is always added.
                if (PetSoulBackPackSpriteInfoList != null)
                {
                    // A new crystal enters the bag unequipped (petId 0) at level 0.
                    CPetSoulSpriteBagInfo tempPetSoulBagInfo = new CPetSoulSpriteBagInfo(new message.WarSpriteBagInfo() { warSpriteId = combineSoulId, petId = 0, level = 0 });
                    PetSoulBackPackSpriteInfoList.Add(tempPetSoulBagInfo);
                }
                //合成灵魄
                if (EventCombinePetWarSprite != null)
                {
                    EventCombinePetWarSprite(combineSoulId);
                }
                UpDatePetSoulFieldGuideRedPoint();
            }
        }

        #endregion
        #region +　穿戴异魂方法
        private void HandlePetWarSpritePutOnOrOffResult(message.SPetWarSpritePutOnOrOffResultMsg2324 msg)
        {
            // type is read before the result check, and 1 means put on.
            int type = msg.type;
            if (msg.result)
            {
                CPetSoulXQXXInfo petSetSoulBagInfo = new CPetSoulXQXXInfo();//用来记录数据供穿戴卸下更新孔位赋值和传递解锁要的Id
                petSetSoulBagInfo.targetPetId = msg.petId;
                petSetSoulBagInfo.soulSpriteId = msg.warSpriteId;
                petSetSoulBagInfo.soulPosIndex = msg.posId;
                petSetSoulBagInfo.soulLevel = 0;
                // The bag is searched for the soul so its level can be carried into the slot.
                if (PetSoulBackPackSpriteInfoList != null)
                {
                    for (int index = 0; index < PetSoulBackPackSpriteInfoList.Count; index++)
                    {
                        if (PetSoulBackPackSpriteInfoList[index].soulSpriteId == petSetSoulBagInfo.soulSpriteId)
                        {
                            // Type 1 is put on: the bag entry records its wearer. Any other type
                            // is take off: the wearer is reset to 0 and the slot gets soul id 0.
                            PetSoulBackPackSpriteInfoList[index].targetPetId = type == 1 ? petSetSoulBagInfo.targetPetId : 0;
                            petSetSoulBagInfo.soulLevel = PetSoulBackPackSpriteInfoList[index].soulLevel;
                            break;
                        }
                    }
                }
                // On take-off the slot gets soul id 0, the same value an unlocked empty slot gets.
                CPetWarSoulHoleInfo targetSoulHoleInfo = null;
                // The level read from the bag above carries the soul's current level into the
                // slot.
                UpdatePetWarSoulHoleInfo(petSetSoulBagInfo.targetPetId, msg.posId, type == 1 ? petSetSoulBagInfo.soulSpriteId : 0, petSetSoulBagInfo.soulLevel, out targetSoulHoleInfo);
                if (EventOpenPetSoulHole != null && targetSoulHoleInfo != null)
                {
                    EventOpenPetSoulHole(false, targetSoulHoleInfo);
                }
                // The bag screen is closed after a successful change so it does not show a stale
                // wearer.
                if (UiPetWarSoulBackPackLogic.IsShowing)
                {
                    UiPetWarSoulBackPackLogic.Close();
                }
                // The toggle badge is recomputed because slot and bag state both changed.
                RefreshPetSoulToggleRedPoint();
            }
        }
        #endregion

        #region + 查看异魂背包方法
        private void HandleResponsePetWarSpriteBag(message.SResponsePetWarSpriteBagMsg2322 msg)
        {
            // The list is replaced whole from the reply and not sorted.
            if (cPetSoulBackPackSpriteInfoList == null) cPetSoulBackPackSpriteInfoList = new List<CPetSoulSpriteBagInfo>(); 
            cPetSoulBackPackSpriteInfoList.Clear();
            int tempLength = msg.bagInfo.Count;
            for (int index = 0; index < tempLength; index++)
            {
                CPetSoulSpriteBagInfo tempPetInfo = new CPetSoulSpriteBagInfo(msg.bagInfo[index]);
                cPetSoulBackPackSpriteInfoList.Add(tempPetInfo);
            }
            if (EventRefreshPetSoulBackPack != null)
            {
                EventRefreshPetSoulBackPack();
            }
        }
        #endregion
        #region + 升级异魂方法
        private void HandlePetSoulLevelUpResult(message.SWarSpriteLevelUpResultMsg2326 msg)
        {
            // Failure is ignored. On success the bag entry is updated first, then the first slot
            // holding the soul.
            if (msg.result)
            {
                int soulId = msg.warSpriteId;
                int soulLevel = msg.level;
                if (PetSoulBackPackSpriteInfoList != null)
                {
                    for (int index = 0; index < PetSoulBackPackSpriteInfoList.Count; index++)
                    {
                        if (PetSoulBackPackSpriteInfoList[index].soulSpriteId == soulId)
                        {
                            PetSoulBackPackSpriteInfoList[index].soulLevel = soulLevel;
                            break;
                        }
                    }
                }
                // Each soul entry's slot list is read without a null check here, unlike in
                // UpdatePetWarSoulHoleInfo.
                if (PetWarSoulSpriteInfoList != null)
                {
                    bool isBreak = false;
                    for (int petSpriteIndex = 0; petSpriteIndex < PetWarSoulSpriteInfoList.Count; petSpriteIndex++)
                    {
                        // Only the first slot holding this soul is updated, since one soul can be
                        // worn in at most one place.
                        for (int holeIndex = 0; holeIndex < PetWarSoulSpriteInfoList[petSpriteIndex].petSoulHoleInfo.Count; holeIndex++)
                        {
                            if (PetWarSoulSpriteInfoList[petSpriteIndex].petSoulHoleInfo[holeIndex].soulSpriteId == soulId)
                            {
                                PetWarSoulSpriteInfoList[petSpriteIndex].petSoulHoleInfo[holeIndex].soulLevel = soulLevel;
                                isBreak = true;
                                break;
                            }
                        }
                        if (isBreak)
                        {
                            break;
                        }
                    }
                }
                // The event fires even if no bag entry or slot matched the soul id.
                if (EventPetSoulLevelUp != null)
                {
                    EventPetSoulLevelUp(soulId, soulLevel);
                }
            }
        }
        #endregion
        #region + 异魂回落方法
        public void RequestRecoverSoul(int warSpriteID)
        {
            message.CPetWarSpriteBackMsg2336 aMessage = new message.CPetWarSpriteBackMsg2336();
            aMessage.warSpriteId = warSpriteID;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMessage, MoudlePlay.Master.NetGame);
        }
        private void HandleWarSpriteBackViewResult(message.SPetWarSpriteBackViewResultMsg2335 msg)
        {
            // A confirm box is shown. Only its OK callback sends the recover request and closes
            // the bag screen.
            RENLABEX.Ui.UiMessageBoxLogic.DelegateBtnCallBack btnOkfun = () =>
            {
                RequestRecoverSoul(msg.warSpriteId);
                if (UiPetWarSoulBackPackLogic.IsShowing)
                {
                    UiPetWarSoulBackPackLogic.Close();
                }
            };
            // The return items are joined into one display string.
            string itemInfoStr = "";
            foreach (message.ItemInfo itemInfo in msg.itemInfo)
            {
                RENLABEX.Data.ItemBaseData tempItemBaseData = null;
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(itemInfo.itemModelId,out tempItemBaseData))
                {
                    // Example: two items named A and B with counts 3 and 1 build "Ax3 Bx1 ". Items
                    // missing from the table are left out.
                    itemInfoStr += tempItemBaseData.name +"x"+ itemInfo.itemNum+" ";
                }
            }

            RENLABEX.Data.PetSoulData tempPetSoulTempLate = null;
            // No box opens if the soul id is missing from PetSoulData, so the player never gets to
            // confirm.
            if (RENLABEX.Data.PetSoulData.Dict.TryGetValue(msg.warSpriteId,out tempPetSoulTempLate))
            {
                // The return rate is shown as a percent. For example, 0.5 is shown as "50%".
                MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90174860), CTools.GetTextByStrID(90174857,(tempPetSoulTempLate.BreakResolvePro *100)+"%", itemInfoStr), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, btnOkfun);
            }
        }

        private void HandleWarSpriteBackResult(message.SPetWarSpriteBackResultMsg2337 msg)
        {
            bool result = msg.result;
            int comBackId = msg.warSpriteId;
            if(result)
            {
                // The field-guide entry is marked as returned, which can raise its badge again in
                // CheckoutPetSoulFieldGuideRedPoint.
                if (PetSoulFieldGuideSpriteInfoList != null)
                {
                    for (int index = 0; index < PetSoulFieldGuideSpriteInfoList.Count; index++)
                    {
                        if (PetSoulFieldGuideSpriteInfoList[index].soulSpriteId == comBackId)
                        {
                            PetSoulFieldGuideSpriteInfoList[index].isCompoundBack = true;
                            break;
                        }
                    }
                }
                if (PetSoulBackPackSpriteInfoList != null)
                {
                    for (int index = 0; index < PetSoulBackPackSpriteInfoList.Count; index++)
                    {
                        if (PetSoulBackPackSpriteInfoList[index].soulSpriteId == comBackId)
                        {
                            // The first bag entry holding the soul is removed, and the loop stops
                            // at once.
                            PetSoulBackPackSpriteInfoList.Remove(PetSoulBackPackSpriteInfoList[index]);
                            break;
                        }
                    }
                }
                if (EventDelegateWarSpriteBackResult != null)
                {
                    EventDelegateWarSpriteBackResult(comBackId);
                }
                UpDatePetSoulFieldGuideRedPoint();
            }
        }
        #endregion

        #region + 精灵战魂方法
        private void HandleUpdatePetSoulPowerResult(message.SUpdatePetSoulPowerMsg2346 msg)
        {
            // This check never triggers because the getter never returns null.
            if(PetWarSoulSpriteInfoList == null)
            {
                return;
            }
            // Only the first entry for the pet id takes the power.
            for (int i = 0; i < PetWarSoulSpriteInfoList.Count; i++)
            {
                if(PetWarSoulSpriteInfoList[i].petId == msg.petId)
                {
                    PetWarSoulSpriteInfoList[i].petSoulPower = msg.power;
                    break;
                }
            }
            if (EventUpdatePetSoulPower != null)
            {
                EventUpdatePetSoulPower(msg.petId, msg.power);
            }
        }
        #endregion
        #region 异魂红点检测:
        private void RefreshPetSoulToggleRedPoint()
        {
            // Nothing happens before the soul function opens, and the badge keeps its old state.
            if (!this.MoudlePlay.IsOpenFunction(E_UIForType.UI_PetSoul))
            {
                return;
            }
            // It starts false, so the first check always runs.
            bool hasSoulRedPoint = false;
            // The checks go cheapest-first and stop at the first true. The bag check is skipped
            // while the bag screen is open.
            if (!hasSoulRedPoint)
            {
                hasSoulRedPoint = CheckoutPetSoulOpenLockHoleRedPoint();
            }
            if (!hasSoulRedPoint)
            {
                hasSoulRedPoint = CheckoutPetSoulFieldGuideRedPoint();
            }
            if ((!m_petSoulEnterBackPackStatus) && (!hasSoulRedPoint))
            {
                hasSoulRedPoint = CheckoutPetSoulBackPackRedPoint();
            }
            // The toggle badge is written every time this runs, so a false result turns it off.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSoul, hasSoulRedPoint);
        }
        //检测解锁异魂红点
        private bool CheckoutPetSoulOpenLockHoleRedPoint()
        {
            if (PetWarSoulSpriteInfoList != null)
            {
                // Each slot is checked by its open type, and the first qualifying slot returns
                // true.
                for (int i = 0; i < PetWarSoulSpriteInfoList.Count; i++)
                {
                    for (int j = 0; j < PetWarSoulSpriteInfoList[i].petSoulHoleInfo.Count; j++)
                    {
                        CPetWarSoulHoleInfo tempSoulHoleInfo = PetWarSoulSpriteInfoList[i].petSoulHoleInfo[j];
                        switch (tempSoulHoleInfo.PetSoulHoleOpenType)
                        {
                            // A filled slot never raises a badge.
                            case Ui.E_PetSoulHoleOpenType.AlreadyAssembled:
                                break;
                            case Ui.E_PetSoulHoleOpenType.None:
                                // A locked slot raises a badge when enough of the unlock item is
                                // held.
                                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tempSoulHoleInfo.OpenLockNeedProp.nID, true) >= tempSoulHoleInfo.OpenLockNeedProp.nValue)
                                {
                                    return true;
                                }
                                break;
                            case Ui.E_PetSoulHoleOpenType.Unassembled:
                                // An open empty slot badges only when some bag soul is unworn.
                                if (PetSoulBackPackSpriteInfoList != null)
                                {
                                    for (int k = 0; k < PetSoulBackPackSpriteInfoList.Count; k++)
                                    {
                                        // An open empty slot raises a badge if any bag soul is
                                        // unworn.
                                        if (PetSoulBackPackSpriteInfoList[k].targetPetId == 0)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return false;
        }
        //异魂红点检测
        private bool CheckoutPetSoulFieldGuideRedPoint()
        {
            if (PetSoulFieldGuideSpriteInfoList != null)
            {
                // The first entry that qualifies returns true.
                for (int i = 0; i < PetSoulFieldGuideSpriteInfoList.Count; i++)
                {
                    CPetSoulSpriteInfo tempPetSoulSpriteInfo = PetSoulFieldGuideSpriteInfoList[i];
                    if (!tempPetSoulSpriteInfo.isCompound && tempPetSoulSpriteInfo.PetSoulTempLate != null && tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend != null)
                    {
                        // Only the first compound cost entry is checked. A soul tied to a creature
                        // also needs that creature to have been obtained; a soul with no creature
                        // template needs nothing more.
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend[0].nID, true) >= tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend[0].nValue)
                        {
                            if (tempPetSoulSpriteInfo.PetTempLate != null)
                            {
                                if (tempPetSoulSpriteInfo.isGetPet)
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    else if (tempPetSoulSpriteInfo.isCompound && tempPetSoulSpriteInfo.isCompoundBack && tempPetSoulSpriteInfo.PetSoulTempLate != null && tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend != null)
                    {
                        // An entry compounded and then sent back counts again, but only if no bag
                        // entry still holds its soul. The same first-cost and creature checks as
                        // above apply.
                        if (PetSoulBackPackSpriteInfoList != null)
                        {
                            bool ishave = false;
                            for (int j = 0; j < PetSoulBackPackSpriteInfoList.Count; j++)
                            {
                                if (PetSoulBackPackSpriteInfoList[j].soulSpriteId == tempPetSoulSpriteInfo.soulSpriteId)
                                {
                                    ishave = true;
                                    break;
                                }
                            }
                            if (!ishave && CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend[0].nID, true) >= tempPetSoulSpriteInfo.PetSoulTempLate.arrSoulCompoundExpend[0].nValue)
                            {
                                if (tempPetSoulSpriteInfo.PetTempLate != null)
                                {
                                    if (tempPetSoulSpriteInfo.isGetPet)
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                    }						 
                }
            }
            return false;
        }
        //异魂背包检测
        private bool CheckoutPetSoulBackPackRedPoint()
        {
            // This repeats the guard the toggle method already has, so direct callers also get
            // false while the flag is set.
            if (m_petSoulEnterBackPackStatus)
            {
                return false;
            }
            bool isLevelUp = false;
            if (PetSoulBackPackSpriteInfoList != null)
            {
                for (int i = 0; i < PetSoulBackPackSpriteInfoList.Count; i++)
                {
                    // Each bag soul decides through its own CheckLevelUpNeedGood, and the first
                    // true ends the scan.
                    isLevelUp = PetSoulBackPackSpriteInfoList[i].CheckLevelUpNeedGood();
                    if (isLevelUp)
                    {
                        return isLevelUp;
                    }
                }
            }
            return isLevelUp;
        }

        //异魂识录红点刷新
        public void UpDatePetSoulFieldGuideRedPoint()
        {
            if (!this.MoudlePlay.IsOpenFunction(E_UIForType.UI_PetSoul))
            {
                return;
            }
            // Only a false field-guide result triggers the toggle recompute. A true result leaves
            // the toggle badge as it was.
            bool isRedPoint = CheckoutPetSoulFieldGuideRedPoint();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSoulFieldGuideBtn, isRedPoint);
            if (!isRedPoint)
            {
                RefreshPetSoulToggleRedPoint();
            }
        }
        //异魂背包红点检测
        public void UpDatePetSoulBackPackRedPoint()
        {
            if (!this.MoudlePlay.IsOpenFunction(E_UIForType.UI_PetSoul))
            {
                return;
            }
            // As with the field guide, only a false bag result re-runs the toggle check.
            bool isRedPoint = CheckoutPetSoulBackPackRedPoint();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSoulBackPackBtn, isRedPoint);
            if (!isRedPoint)
            {
                RefreshPetSoulToggleRedPoint();
            }
        }
        #endregion
        #endregion
        #endregion

		/// <summary>
		/// 获得精灵红点
		/// </summary>
		private bool RefreshPetPoint(bool bCheck = false)
		{
			// The four checks are joined with || in order and stop at the first true.
			if (PetBattleTeam != null)
			{
				///自己获得新精灵去注意着2个地方(阵型调整，上阵下阵)
                bool bPetMainRedPoint = RefreshPetExpRedPoint() || PetBattleTeam.IsPetBattleRedPoint() || PetBattleTeam.IsCanUpFormation() || CheckPetArchiveRedPoint();
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, bPetMainRedPoint);
				return bPetMainRedPoint;
			}
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetMain, false);
			// With no battle team loaded this returns true while setting the badge off. The caller
			// in UpdateItemMaterial(E_CoinType, ...) then fires a PetRedPoint refresh.
			return true;
		}
		//未上阵的精灵是否有红点
		public void RefreshPetSetUpBattlePoint(bool bCheck = false)
		{
            if(bCheck)
            {
                // With bCheck true, a badge that is already on is kept without recomputing.
                if(MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.PetSetUpBattle))
                {
                    return;
                }
            }


			if (PetBattleTeam != null)
			{
                // The && binds tighter than ||. So the badge is on when (the team is not full and
                // a spare creature exists) or the collection book has a compoundable card.
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSetUpBattle, !PetBattleTeam.IsFull() && IsSetUpBattleTeamMaxNum() || CheckPetArchiveRedPoint());
                return;
			}
            // Without a team the badge is always turned off.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetSetUpBattle, false);
		}
        /// <summary>
        /// 判断是否还站空位
        /// </summary>
        /// <returns></returns>
        private bool IsSetUpBattleTeamMaxNum()
        {
            // A spare exists only if the player owns more distinct, non-exp model ids than slots
            // already filled. Example: leader plus 2 members gives 3 filled, 5 unlocked slots, and
            // 4 distinct usable models, so 4 > 3 and the result is true.
            if (PetBattleTeam != null)
            {
                List<int> arrPetModel = new List<int>();
                // The unlocked slot count comes from the team, and filled slots are counted below.
                int unLockBattleNum = PetBattleTeam.GetUnLockBattleNum();
                int nSetBattleNum = 0;
                if (PetBattleTeam.aPetLeader != null)
                {
                    nSetBattleNum = 1;
                }
                for (int i = 0; i < PetBattleTeam.arrPetBattleParam.Length; i++)
                {
                    if (PetBattleTeam.arrPetBattleParam[i] != null)
                    {
                        nSetBattleNum++;
                    }
                }
                // Every unlocked slot is already filled, leader included, so nothing can be added.
                if (unLockBattleNum <= nSetBattleNum)
                {
                    return false;
                }
                for (int i = 0; i < ArrPetList.Count; i++)
                {
                    // Copies of the same model count once, and exp-only creatures never count,
                    // because neither can fill a new slot.
                    if (arrPetModel.IndexOf(ArrPetList[i].PetModelId) == -1 &&
                        ArrPetList[i].PetTempLate != null && !ArrPetList[i].PetTempLate.BIsExpPet)
                    {
                        arrPetModel.Add(ArrPetList[i].PetModelId);
                        if (arrPetModel.Count > nSetBattleNum)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检测精灵经验红点
        /// </summary>
        /// <returns></returns>
        private bool RefreshPetExpRedPoint()
        {
            if (PetBattleTeam != null)
            {
                int nTotalNum = 0;
                // Total exp on hand is each configured exp item's count times its para4. Example:
                // 3 of an item with para4 = 500 plus 2 with para4 = 1000 gives 3500.
                int[] nItemId = RENLABEX.Data.PetConfigData.Get().arrPetAddExpItemId;
                CNormalItemInfo aItemInfo = null;
                for (int i = 0; i < nItemId.Length; i++)
                {
                    // Items not held come back null and add nothing.
                    aItemInfo = MoudlePlay.ItemLogic.GetNormalItemByModelId(nItemId[i]);
                    if (aItemInfo != null)
                    {
                        nTotalNum += aItemInfo.nCount * aItemInfo.aModelData.para4;
                    }
                }
                return PetBattleTeam.IsAddExpUpLevel(nTotalNum);
            }
            return false;
        }

        public int GetPetBattleSumLevel()
        {
            // This adds GetSumLevel of the leader and each filled slot, and returns 0 without a
            // team.
            int nSumLevel = 0;
            if (PetBattleTeam != null)
            {
                if (PetBattleTeam.aPetLeader != null)
                {
                    nSumLevel += PetBattleTeam.aPetLeader.GetSumLevel();
                }
                for (int i = 0; i < this.PetBattleTeam.arrPetBattleParam.Length; i++)
                {
                    if (PetBattleTeam.arrPetBattleParam[i] != null)
                    {
                        nSumLevel += PetBattleTeam.arrPetBattleParam[i].GetSumLevel();
                    }
                }
            }
            return nSumLevel;
        }

        public int GetPetBattleSumBreakThroughNum()
        {
            // The same walk sums PetBreakThrough over the leader and each filled slot.
            int nSumLevel = 0;
            if (PetBattleTeam != null)
            {
                if (PetBattleTeam.aPetLeader != null)
                {
                    nSumLevel += PetBattleTeam.aPetLeader.PetBreakThrough;
                }
                for (int i = 0; i < this.PetBattleTeam.arrPetBattleParam.Length; i++)
                {
                    if (PetBattleTeam.arrPetBattleParam[i] != null)
                    {
                        nSumLevel += PetBattleTeam.arrPetBattleParam[i].PetBreakThrough;
                    }
                }
            }
            return nSumLevel;
        }

        /// <summary>
        /// 分解合成触发
        /// </summary>
        /// <param name="nOldLevel"></param>
        /// <param name="nNewLevel"></param>
        /// <param name="nOldExp"></param>
        /// <param name="nNewExp"></param>
        private void OnPeakLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Only a real peak-level change rechecks the decompose and synthesis badge.
            if (nOldLevel != nNewLevel)
            {
                UpdatePetDecomposeAndSynthesisPoint();
            }
        }

        /// <summary>
        /// Dispatch list changes only re-run the decompose and synthesis badge.
        /// </summary>
        private void OnPetDataListUpdate()
        {
            UpdatePetDecomposeAndSynthesisPoint();
        }

        /// <summary>
        /// A single dispatch item change also only re-runs that badge, whatever id and result it
        /// carries.
        /// </summary>
        private void OnPetDataListItemUpdate(int id, int result)
        {
            UpdatePetDecomposeAndSynthesisPoint();
        }

        /// <summary>
        /// 精灵分解和合成红点
        /// </summary>
        private void UpdatePetDecomposeAndSynthesisPoint()
        {
            CMainFuncinfo aMainInfo;
			// When any of the three switch checks fails, the badge is left unchanged, not turned
			// off.
			if (this.UIPetResolveLogic.SwitchFunctionIsOpen(out aMainInfo) &&
				this.UIPetResolveLogic.SwitchFunctionIsOpenForLevel(out aMainInfo) &&
                this.UIPetResolveLogic.SwitchFunctionIsOpenForPeakLevel(out aMainInfo))
            {
                // The resolve screen logic decides from its own data whether some creature can
                // surely be compounded.
                bool b = this.UIPetResolveLogic.CheckHaveSureSynthesisPet();
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetDecomposeAndSynthesis, b);
            }
        }

        /// <summary>
        /// 精灵融合红点
        /// </summary>
        private bool RefreshPetFuseRedPoint()
        {
            if (PetBattleTeam != null)
            {
                // Example: two idle exp creatures with nPetFuseExp 100 and 250 give a total of
                // 350, which goes to IsAddFuseExpUpLevel.
                int nTotalNum = 0;
				CPetModel aModel = null;
				for (int i = 0; i < ArrPetList.Count; i++)
                {
					aModel = ArrPetList[i];
					// Only idle creatures count as fusion fodder: exp-type, not on the team, and
					// not cultivated. Their fuse exp is summed and tested against the team.
					if (aModel != null && aModel.PetTempLate != null && aModel.PetBattleType == E_PetBattleType.None && aModel.PetTempLate.BIsExpPet && !aModel.IsCultivate())
                    {
						nTotalNum += aModel.PetTempLate.nPetFuseExp;
                    }
                }
                // The team decides whether the summed fuse exp is enough. Without a team the
                // result is false.
                return PetBattleTeam.IsAddFuseExpUpLevel(nTotalNum);
            }
            return false;
        }
        #endregion
    }
}
