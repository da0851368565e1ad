/*
 * Keeps the client's copy of the player's union state and passes union traffic between the server
 * and the UI. Create registers one callback per server message id with ATPackage and builds the
 * feature sub-modules, each with this object as owner; Release undoes both. Incoming messages
 * rebuild or merge cached lists (union info, members, applications, invitations, activities,
 * buildings, reward boxes, mentoring requests) and then invoke the matching delegate or event.
 * Send methods build a request and send it on the game connection. Update ticks the party, boss
 * manager and escort every frame.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.SDK;
using message;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;


namespace RENLABEX.Game
{
    /// <summary>
    /// Owned by the CMoudlePlay passed to the constructor. After construction only the module
    /// reference and the teaching info exist. Message handlers, sub-modules and list paging are set
    /// up in Create, so no union message is handled until Create has run.
    /// </summary>
    public class CLogicUnion : CLogicBase
    {
        /// <summary>
        /// Function ids passed to CheckUnionReward. That method returns true whatever value it is
        /// given, so no value changes its result.
        /// </summary>
        public enum ERewardLimitFunction
        {
            UnionRankWeekAward = 0,  // 发送公会排行榜周奖励
            UnionMedalOpenBox = 1,   // 公会勋章开启宝箱
            GraveFirstAward = 2,     // 通灵首杀/击退/封印奖励
            EnterUnionWar = 3,       // 进入公会远征
            CreateDragonTeam = 4,    // 创建巨兽战队
            JoinDragonTeam = 5,      // 加入巨兽战队
            BuyUnionAuction = 6,
            BuyUnionWarehouse = 7,
            JOIN_DRAGON_NEST = 8,
            DgFinish = 9,
            TeamUpLimit = 10,
            Medal = 11,


        }

        /// <summary>
        /// Set once in the constructor and never replaced. Every Send method sends on its
        /// Master.NetGame connection, and most handlers reach the red point, notice and UI logic
        /// through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Null means the player has no union, which is what InUnion tests. Each 347 message
        /// replaces the object with a new one built from the message, and ClearPlayerUnionInfo sets
        /// it back to null after leaving or being kicked. The position-change, icon-change and
        /// join-limit handlers use it without a null check, so they rely on a 347 message having
        /// been handled first.
        /// </summary>
        private CUnionInfo m_playerUnionInfo;   //角色自身的公会信息
        public CUnionInfo playerUnionInfo
        {
            get { return m_playerUnionInfo; }
        }

        /// <summary>
        /// Null until the first 577 message. Each 577 clears it and refills it with the entries
        /// whose activity_ascription is 1, then sorts it with SortUnionActivityByPriority. The 629
        /// handler replaces single entries in place, and UpdateUnionActiveByActiveInfo changes
        /// their states.
        /// </summary>
        private List<CUnionActivityInfo> m_unionSmallActivityInfo;   //小型活动信息
        public List<CUnionActivityInfo> UnionSmallActivityInfo
        {
            get { return m_unionSmallActivityInfo; }
        }
        private List<CUnionActivityInfo> m_unionBigActivityInfo;   //大型活动信息
        /// <summary>
        /// The first 577 message creates the list, so this getter needs that message to have been
        /// handled. Each read sorts and moves entries in the shared list, so an index kept from an
        /// earlier read may point at a different entry afterwards.
        /// </summary>
        public List<CUnionActivityInfo> UnionBigActivityInfo
        {
            get
            {
                // Each read reorders the stored list in place: it is sorted first, then activity
                // 15 is moved to index 0 and activity 14 to index 1, whatever their sorted
                // positions were.
                m_unionBigActivityInfo.Sort(SortUnionBigActivity);
                // The two moves run in this order, so activity 14 stays second even if the sort
                // placed it ahead of activity 15.
                CUnionActivityInfo unionBossActInfo = m_unionBigActivityInfo.Find(info => info != null && info.ActiveId == 15);
                if (unionBossActInfo != null)
                {
                    m_unionBigActivityInfo.Remove(unionBossActInfo);
                    m_unionBigActivityInfo.Insert(0, unionBossActInfo);
                }

                CUnionActivityInfo escort = m_unionBigActivityInfo.Find(info => info != null && info.ActiveId == 14);
                if (escort != null)
                {
                    m_unionBigActivityInfo.Remove(escort);
                    // Math.Min keeps the insert index valid when the list is short. For example, a
                    // list holding only activity 14 is empty after the Remove, so the entry goes
                    // back in at index 0. With activity 15 at index 0 it goes in at index 1.
                    m_unionBigActivityInfo.Insert(Math.Min(1, m_unionBigActivityInfo.Count), escort);
                }

                return m_unionBigActivityInfo;
            }
        }
        /// <summary>
        /// Read through UnionHomeLandInfo. The 550 and 552 handlers write the union position and
        /// ticket straight into this object, so it must be set before those replies arrive.
        /// </summary>
        private CUnionHomeLandInfo _mUnionHomeLandInfo;
        public CUnionHomeLandInfo UnionHomeLandInfo
        {
            get
            {
                return _mUnionHomeLandInfo;
            }
        }

        /// <summary>
        /// The applications shown in the audit view. The 871 handler rebuilds it newest first, a
        /// change of our own position clears it, and ClearPlayerUnionInfo sets it to null. Its
        /// entries are also merged into m_LocalUnionApplyList, which drives the red point.
        /// </summary>
        private List<CUnionApplyInfo> m_unionApplyInfoList;    //公会申请信息列表
        public List<CUnionApplyInfo> unionApplyInfoList
        {
            get { return m_unionApplyInfoList; }
        }

        /// <summary>
        /// True while applications wait for a decision. The 358 handler sets it when the local list
        /// is non-empty. The 869 handler clears it once the local list empties, and
        /// ClearPlayerUnionInfo also clears it.
        /// </summary>
        private bool m_bIsNeedAgreeUnionApplyDisplay = false;     //是否需要同意公会申请
        public bool IsNeedAgreeUnionApplyDisplay
        {
            get { return m_bIsNeedAgreeUnionApplyDisplay; }
            set
            {
                m_bIsNeedAgreeUnionApplyDisplay = value;
                // The red point is recomputed on every assignment, even when the value does not
                // change. The check only guards against a missing module.
                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeApplyMemberRedPoint();
                }
            }
        }

        /// <summary>
        /// Holds the members of our own union only. A 353 reply for our union replaces the content,
        /// 362 appends one member, 357 removes one by role id and 804 replaces one entry with a new
        /// object. ClearPlayerUnionInfo sets it to null.
        /// </summary>
        private List<CUnionMemberInfo> m_unionMemberList;    //公会会员信息列表
        public List<CUnionMemberInfo> unionMemberList
        {
            get { return m_unionMemberList; }
        }

        /// <summary>
        /// Starts as an empty list. Each 851 message clears and refills it, and listeners receive
        /// this same list object.
        /// </summary>
        private List<CUnionDragonTeamInfo> m_unionDragonTeamList = new List<CUnionDragonTeamInfo>();
        public List<CUnionDragonTeamInfo> unionDragonTeamList
        {
            get { return m_unionDragonTeamList; }
        }
        /// <summary>
        /// Invitations from other unions, at most one per union id, because 384 replies replace
        /// entries with the same id. It is set to null when an application arrives (358), when a
        /// union is created (434) and when a join completes (592). GetUnionInvitationCount reads
        /// null as 0.
        /// </summary>
        private List<CUnionInvitationInfo> m_ltUnionInvitationList;   //公会邀请列表
        public List<CUnionInvitationInfo> UnionInvitationList
        {
            get { return m_ltUnionInvitationList; }
        }

        /// <summary>
        /// Paging window for the 365 union list request. Each reply moves both ends forward by the
        /// number of unions received, so the window keeps its width. Starting at 0 to 20, a full
        /// page of 20 gives 20 to 40, and a page of 12 gives 12 to 32. ResetUnionListStartIndex
        /// returns it to 0 to 20.
        /// </summary>
        private int m_unionListStartIndex;    //公会列表的起始位置
        private int m_unionListEndIndex;      //公会列表结束位置
        private const int UnionListRequestNum = 20;    //公会列表每次请求数
        /// <summary>
        /// Start index for the 570 visit list request. It moves forward by the count of each reply,
        /// and the two public methods below can reset it to 0 or set it directly.
        /// </summary>
        private int m_unionListVisitStartIndex;    //拜访会列表的起始位置

        private List<int> allBoxID = new List<int>();
        /// <summary>
        /// Ids of reward boxes already claimed, compared against each box's costItemID in
        /// GetTheNextBoxID. The 347 handler replaces the list with the one from the message, and a
        /// successful 783 reply appends the claimed id.
        /// </summary>
        private List<int> haveGetBoxID = new List<int>();

        public List<int> m_ltHaveGetBoxId
        {
            get { return haveGetBoxID; }
        }

        /// <summary>
        /// The box that SendToSeverGetReward asks for. GetTheNextBoxID chooses it after every 347
        /// message and every successful claim. It is -1 when the scan finds every configured box
        /// among the claimed ids.
        /// </summary>
        private int m_TheCurRewaredBoxID;
        public int TheCurRewaredBoxID
        {
            get { return m_TheCurRewaredBoxID; }
        }

        /// <summary>
        /// Taken from the nums field of the box chosen in GetTheNextBoxID, at the same time as
        /// m_TheCurRewaredBoxID.
        /// </summary>
        private int m_needPersonNum;
        public int NeedPersonNum
        {
            get { return m_needPersonNum; }
        }

        /// <summary>
        /// Position value from the last 555 reply. It is stored before EventCreateUnionPosition is
        /// raised, so listeners can read it.
        /// </summary>
        private int m_nLeastNumPosition;
        public int LeastNumPosition
        {
            get { return m_nLeastNumPosition; }
        }

        /// <summary>
        /// One entry per row of the UnionBuildingData table. Each 347 message rebuilds it from
        /// scratch, and 560 replies then update levels in place. Lookups by building id use Find or
        /// a linear scan.
        /// </summary>
        public List<TheUnionBuildingInfo> allBuildingInfo = new List<TheUnionBuildingInfo>();  //所有层级数据

        /// <summary>
        /// Paging window for the 568 union log request, starting at 0 to 30. Each reply moves both
        /// ends forward by the number of log entries received. ResetUnionReviewLogIndex puts the
        /// window back to 0 to 30.
        /// </summary>
        private int m_unionReviewLogStartIndex = 0;
        private int m_unionReviewLogEndIndex = 30;

        /// <summary>
        /// State of the current union base visit. The 590 handler sets all four fields, and the 594
        /// gather result updates only the gather count.
        /// </summary>
        private int m_nVisitEndTime;
        private int m_nVisitGatherNum;
        private int m_nVisitUnionId;
        private int m_nVisitWorldId;

        /// <summary>
        /// Applications kept across refreshes, at most one per role id. The 358 and 871 handlers
        /// add entries or replace them by RoleId. The 869 handler and RemoveUnionApplyJoinInList
        /// remove entries, and ClearPlayerUnionInfo sets the list to null; the 358 and 871 handlers
        /// recreate it when null.
        /// </summary>
        List<CUnionApplyInfo> m_LocalUnionApplyList = new List<CUnionApplyInfo>(); //本地申请请求列表

        private CUnionIconInfo m_aUnionIconInfo;   //公会形象信息
        public CUnionIconInfo aUnionIconInfo
        {
            get { return m_aUnionIconInfo; }
        }

        /// <summary>
        /// Fail type from the last 361 message. Apart from its use in that handler, a stored value
        /// of 6 makes RemoveUnionApplyJoinInList return early for any caller, including the 362
        /// new-member handler, until a later 361 message stores another type.
        /// </summary>
        private int m_nCountByFailType;
        public int CountByFailType
        {
            get { return m_nCountByFailType; }
        }

        /// <summary>
        /// Quit type of the last 357 message. It is stored for every member who leaves, not only
        /// for our own role.
        /// </summary>
        private int m_nExitUnionType;
        public int ExitUnionType
        {
            get { return m_nExitUnionType; }
        }

        /// <summary>
        /// m_nVisitEndTime holds an absolute tick, so this returns the time left. For example,
        /// lastTime 300 received at tick 1000 gives an end of 1300, and a read at tick 1100 returns
        /// 200. The value goes negative once the visit has expired.
        /// </summary>
        public int VisitEndTime
        {
            get { return m_nVisitEndTime - CTools.TickCount(); }
        }
        public int VisitGatherNum
        {
            get { return m_nVisitGatherNum; }
        }
        public int VisitUnionId
        {
            get { return m_nVisitUnionId; }
        }
        public int VisitWorldId
        {
            get { return m_nVisitWorldId; }
        }
        /// <summary>
        /// Returns null when the table has no row for the position, because TryGetValue leaves the
        /// out value at null on a miss.
        /// </summary>
        public RENLABEX.Data.UnionPositionData GetUnionPositionDataById(int position)
        {
            RENLABEX.Data.UnionPositionData aData = null;
            AData<RENLABEX.Data.UnionPositionData>.Dict.TryGetValue(position, out aData);
            return aData;
        }

        //申请公会相关
        private int m_nUnionPublicityNum;		//公告次数
        /// <summary>
        /// The publicity use count comes from the 347 message and goes up by one on each successful
        /// 773 reply. The CD field holds the server time of the last use and is set from the same
        /// two sources.
        /// </summary>
        private int m_nUnionPublicityCDTime;	//公告CD时间

        /// <summary>
        /// For example, with Propaganda_time 3 and one counted use this returns 2. If the counted
        /// uses exceed the configured maximum, the result is negative.
        /// </summary>
        public int UnionPunlicityNum
        {
            // Remaining publicity uses are the configured maximum minus the uses counted so far.
            // The server sends the count, and each successful publicity adds one locally.
            get { return (UnionConfigData.GetData().Propaganda_time - m_nUnionPublicityNum); }
        }
        /// <summary>
        /// For example, a last publicity at server time 5000 with Propaganda_cd 600 gives 5600.
        /// </summary>
        public int UnionPublicityCDTime
        {
            // m_nUnionPublicityCDTime holds the server time of the last publicity, so this is the
            // time at which the cooldown ends, not a duration.
            get { return (m_nUnionPublicityCDTime + UnionConfigData.GetData().Propaganda_cd); }
        }
        /// <summary>
        /// Set from the isWelcome flag of each 349 message, and also writable through
        /// PopupWelcomePage.
        /// </summary>
        private bool m_bPopUpWelcomePage;
        public bool PopupWelcomePage
        {
            get { return m_bPopUpWelcomePage; }
            set { m_bPopUpWelcomePage = value; }
        }

        /// <summary>
        /// Taken from chairmanLeavePosition in a 353 reply for our own union, and cleared by a
        /// successful 981 reply.
        /// </summary>
        private bool m_bChairmanCanLeavePosition;
        public bool ChairmanCanLeavePosition
        {
            get { return m_bChairmanCanLeavePosition; }
        }

        /// <summary>
        /// Created on first use by M_UnionBossManager. Create calls Init and Release calls Release
        /// through that property, but the field is never set back to null, so a later Create
        /// initialises the same instance again. ReconnectSuccess reads the field directly and skips
        /// the manager only if it was never created.
        /// </summary>
        private UnionBossManager m_unionBossManager;
        public UnionBossManager M_UnionBossManager
        {
            get
            {
                if (m_unionBossManager == null)
                {
                    m_unionBossManager = new UnionBossManager();
                }
                return m_unionBossManager;
            }
        }
        //公会胜负信息代理
        public delegate void DelegateRefreshUnionInfoChange(CUnionInfo unionInfo);
        /// <summary>
        /// Raised with the current union info by the 347, 349 and 362 handlers. The 349 handler
        /// raises it even when m_playerUnionInfo is null, so listeners may receive null.
        /// </summary>
        public event DelegateRefreshUnionInfoChange EventRefreshUnionInfoChange;

        public delegate void DelegateRefreshUnionListOneItem(CUnionListInfo unionListInfo, E_UnionListType listtype);
        /// <summary>
        /// A plain delegate field rather than an event, so code outside the class can assign or
        /// invoke it. Here only the 586 handler invokes it, always with E_UnionListType.Visit.
        /// </summary>
        public DelegateRefreshUnionListOneItem EventRefreshUnionListOneItem;

        public delegate void DelegateReceiveUnionMemberInfoList(int nUnionId, List<CUnionMemberInfo> unionMemberList);
        /// <summary>
        /// Raised by the 353 handler with the union id from the message, so listeners can tell a
        /// list for our own union from one for another union.
        /// </summary>
        public event DelegateReceiveUnionMemberInfoList EventReceiveUnionMemberInfoList;

        public delegate void DelegateReceiveUnionDragonGroupInfoList(List<CUnionDragonTeamInfo> unionDragonGroupList);
        public event DelegateReceiveUnionDragonGroupInfoList EventReceiveUnionDragonGroupInfoList;

        public delegate void DelegateRefreshUnionNotice(string notice);
        public event DelegateRefreshUnionNotice EventRefreshUnionNotice;

        public delegate void DelegateExitUnionSuccess();
        /// <summary>
        /// Raised at the end of ClearPlayerUnionInfo, after the cached data is cleared. This
        /// happens both for a voluntary leave (355) and for a kick of our own role (357 type 2).
        /// </summary>
        public event DelegateExitUnionSuccess EventExitUnionSuccess;

        public delegate void DelegateRemoveUnionMember(int roleId);
        /// <summary>
        /// Raised by the 357 handler only when the role was found in the cached member list and
        /// removed.
        /// </summary>
        public event DelegateRemoveUnionMember EventRemoveUnionMember;

        public delegate void DelegateRefreshApplyJoinUnion();
        public event DelegateRefreshApplyJoinUnion EventRefreshApplyJoinUnion;

        public delegate void DelegateRemoveApplyJoinUnion(int roleId);
        /// <summary>
        /// Raised with a role id by the 361 handler (except for fail type 6) and by the 362 handler
        /// for the member who just joined.
        /// </summary>
        public event DelegateRemoveApplyJoinUnion EventRemoveApplyJoinUnion;

        public delegate void DelegateUnionAddNewMember(CUnionMemberInfo memberInfo);
        public event DelegateUnionAddNewMember EventUnionAddNewMember;

        public delegate void DelegateRefreshUnionList(List<CUnionListInfo> unionList, E_UnionListType listtype);
        /// <summary>
        /// Raised by every 365 reply with E_UnionListType.Apply, including an empty page.
        /// </summary>
        public event DelegateRefreshUnionList EventRefreshUnionList;

        public delegate void DelegateUnionMemberInfoChange(CUnionMemberInfo memberInfo);
        public event DelegateUnionMemberInfoChange EventUnionMemberInfoChange;

        public delegate void DelegateSearchUnionInfo(List<CUnionListInfo> unionInfoList);
        public event DelegateSearchUnionInfo EventSearchUnionInfo;

        public delegate void DelegateChangeUnionIconInfo(CUnionIconInfo aIconInfo);
        public DelegateChangeUnionIconInfo EventChangeUnionIconInfo;

        /// <summary>
        /// Index at which RemoveUnionMemberInList last removed a member. It is reset to 0 at the
        /// start of each call, so 0 is also the value left when no member matched.
        /// </summary>
        public int removeUnionMemberIndex;   //移除公会会员所在的索引

        public delegate void DelegateGetUnionDetailInfo(CUnionInfo unionInfo);
        /// <summary>
        /// Invoked by the 373 handler with a new CUnionInfo built from the reply. The object is not
        /// stored in this class.
        /// </summary>
        public DelegateGetUnionDetailInfo EventGetUnionDetailInfo;

        public delegate void DelegateUpdateInvitationList();
        public DelegateUpdateInvitationList EventUpdateInvitationList;

        public delegate void DelegateDelInvitationListUnion(int nUnionId, int type);
        /// <summary>
        /// Invoked for every 386 message with its union id and type. This happens even when the
        /// invitation list is null or the type is not one the handler acts on.
        /// </summary>
        public DelegateDelInvitationListUnion EventDelInvitationListUnion;

        public delegate void DelegateCreateUnionSuccess();
        public DelegateCreateUnionSuccess EventCreateUnionSuccess;

        public delegate void DelegateRefreshTerritoryInfo(CUnionHomeLandInfo Territoryinfo);
        public DelegateRefreshTerritoryInfo EventRefreshTerritoryInfo;

        public delegate void DelegateCreateUnionPosition();
        public DelegateCreateUnionPosition EventCreateUnionPosition;

        /// <summary>
        /// Invoked by the 560 handler once for each building in the reply that exists in
        /// allBuildingInfo, with that building's id. The call comes after the building's level and
        /// level data are updated.
        /// </summary>
        public Action<int> unionBuildingInfoUpdate;

        public delegate void DelegateRefreshUnionActivity(List<CUnionActivityInfo> activityInfo);
        /// <summary>
        /// Invoked after each 577 message with the small activity list only.
        /// </summary>
        public DelegateRefreshUnionActivity EventRefreshUnionActivity;

        public delegate void DelegateRefreshUnionVisitListInfo(List<CUnionListInfo> unionList, E_UnionListType listtype);
        public DelegateRefreshUnionVisitListInfo EventRefreshUnionVisitListInfo;

        public delegate void DelegateRefreshUnionPositionMsg(int position);
        public DelegateRefreshUnionPositionMsg EventRefreshUnionPositionMsg;

        public delegate void DelegateRefreshUnionTicketMsg(int ticket);
        public DelegateRefreshUnionTicketMsg EventRefreshUnionTicketMsg;

        public delegate void DelegateRefreshUnionReviewLogMsg(List<CUnionLogInfo> logInfos);
        public DelegateRefreshUnionReviewLogMsg EventRefreshUnionReviewLogMsg;

        public delegate void DelegateReceiveUnionForeigncurrencyMsg(CUnionActivityInfo Activityinfo);
        public DelegateReceiveUnionForeigncurrencyMsg EventDelegateReceiveUnionForeigncurrency;

        public delegate void DelegateUpdateUnionActiveMsg(CUnionActivityInfo activityInfo);
        /// <summary>
        /// Invoked once per entry built by the 577 handler, once for the replaced entry in the 629
        /// handler, and once per changed entry in UpdateUnionActiveByActiveInfo.
        /// </summary>
        public DelegateUpdateUnionActiveMsg EventUpdateUnionActiveMsg;

        public delegate void DelegateRefreshEnterUnionBaseMsg();
        public DelegateRefreshEnterUnionBaseMsg EventRefreshEnterUnionBaseMsg;

        public delegate void DelegateRefreshUnionGatherResultMsg(int num);
        public DelegateRefreshUnionGatherResultMsg EventRefreshGatherResultMsg;

        public delegate void DelegateUnionPublicityResultMsg();
        public DelegateUnionPublicityResultMsg EventUnionPublicityResultMsg;

        public delegate void DelegateUnionAuditResultMsg();
        public DelegateUnionAuditResultMsg EventUnionAuditResultMsg;

        public delegate void DelegateRefreshActivityEffectState(bool state);
        public DelegateRefreshActivityEffectState EventRefreshActivityEffectState;

        /// <summary>
        /// Create constructs the sub-modules below with this object as owner, and Release releases
        /// them and sets them to null. Outside that span their accessors return null.
        /// </summary>
        private CUnionPartyBuild m_aPartyBuild;	// 公会派对

        private CUnionEscort m_aUnionEscort;    //公会护送
        private CUnionOrder m_aUnionOrder;      //公会命令
        private CUnionInstance m_aUnionInstance;   //公会副本
        private CLogicUnionWareHouse m_aUnionWareHouse; //公会兑换仓库
        private CUnionTechStudy m_aUnionTechStudy; //公会科技

        private CUnionInvade m_aUnionInvade;  //公会远征
        private CUnionOperationActivity m_aUnionOperationActivity;    //公会福利

        private CUnionExchange m_aUnionExchange;   //公会交易

        /// <summary>
        /// Store logic objects created on first access by their getters with MoudlePlay. Release
        /// does not touch them, so the same instances are reused after a later Create.
        /// </summary>
        private RENLABEX.Ui.UiUnionStoreExchangeLogic _UnionStoreExchangeLogic;
        private RENLABEX.Ui.UiUnionStorePutOnLogic _UnionStorePutOnLogic;
        private RENLABEX.Ui.UiUnionStoreRecordLogic _UnionStoreRecordLogic;
        private RENLABEX.Ui.UiUnionStoreSelfGoodsLogic _UnionStoreSelfGoodsLogic;

        public CUnionPartyBuild PartyBuild
        {
            get { return m_aPartyBuild; }
        }

        public CUnionEscort UnionEscort
        {
            get { return m_aUnionEscort; }
        }

        public CUnionOrder UnionOrder
        {
            get { return m_aUnionOrder; }
        }

        public CUnionInstance UnionInstance
        {
            get { return m_aUnionInstance; }
        }

        public CLogicUnionWareHouse UnionWareHouse
        {
            get { return m_aUnionWareHouse; }
        }

        public CUnionTechStudy UnionTechStudy
        {
            get { return m_aUnionTechStudy; }
        }

        public CUnionInvade UnionInvade
        {
            get { return m_aUnionInvade; }
        }

        public CUnionOperationActivity UnionOperationActivity
        {
            get { return m_aUnionOperationActivity; }
        }

        public CUnionExchange CUnionExchange
        {
            get { return m_aUnionExchange; }
        }

        public RENLABEX.Ui.UiUnionStoreExchangeLogic UnionStoreExchangeLogic
        {
            get
            {
                if (_UnionStoreExchangeLogic == null)
                {
                    // Created on the first read with MoudlePlay. Every later read returns the same
                    // instance. The three store getters below follow the same pattern.
                    _UnionStoreExchangeLogic = new RENLABEX.Ui.UiUnionStoreExchangeLogic(MoudlePlay);
                }
                return _UnionStoreExchangeLogic;
            }
        }

        public RENLABEX.Ui.UiUnionStorePutOnLogic UnionStorePutOnLogic
        {
            get
            {
                if (_UnionStorePutOnLogic == null)
                {
                    _UnionStorePutOnLogic = new RENLABEX.Ui.UiUnionStorePutOnLogic(MoudlePlay);
                }
                return _UnionStorePutOnLogic;
            }
        }

        public RENLABEX.Ui.UiUnionStoreRecordLogic UnionStoreRecordLogic
        {
            get
            {
                if (_UnionStoreRecordLogic == null)
                {
                    _UnionStoreRecordLogic = new RENLABEX.Ui.UiUnionStoreRecordLogic(MoudlePlay);
                }
                return _UnionStoreRecordLogic;
            }
        }

        public RENLABEX.Ui.UiUnionStoreSelfGoodsLogic UnionStoreSelfGoodsLogic
        {
            get
            {
                if (_UnionStoreSelfGoodsLogic == null)
                {
                    _UnionStoreSelfGoodsLogic = new RENLABEX.Ui.UiUnionStoreSelfGoodsLogic(MoudlePlay);
                }
                return _UnionStoreSelfGoodsLogic;
            }
        }

        /// <summary>
        /// Confirmation-box opt-outs set through the SetNotShow methods. Release resets all three
        /// to false.
        /// </summary>
        public bool IsNotShowUnionStoreExchangeConfirmBox { get; private set; }
        public bool IsNotShowUnionStorePutOnConfirmBox { get; private set; }
        public bool IsNotShowUnionStoreTakebackConfirmBox { get; private set; }

        /// <summary>
        /// Bitmask read by RefreshUnionMainLeftWnd, with bit i standing for MainWndLeftPageType
        /// value i. The setter only stores the value, so the left pages change on the next
        /// RefreshUnionMainLeftWnd call. EventChangeMap makes that call on every map change.
        /// </summary>
        private int m_nOpenActiveState = 0;

        public int OpenActiveState
        {
            get { return m_nOpenActiveState; }
            set
            {
                m_nOpenActiveState = value;
            }
        }

        public Action theUnionTecRefresh;

        /// <summary>
        /// Invoked after a successful 783 claim, once the claimed id is recorded and the next box
        /// has been chosen.
        /// </summary>
        public Action GetTheRewardBoxSucces;

        public delegate void DelegateOnReceiveFailType(int nType);
        public DelegateOnReceiveFailType EventOnReceiveFailType;

        public delegate void DelegateUnionIconOpenInfo(List<int> ltOpenIds);
        public DelegateUnionIconOpenInfo EventRefreshUnionIconOpenIds;

        public delegate void DelegateSendApplyJoinUnion(int unionId);
        /// <summary>
        /// Invoked with the union id when a 593 reply reports success, after the notice is shown.
        /// </summary>
        public DelegateSendApplyJoinUnion EventSendApplyJoinUniono;

        public CLogicUnion(CMoudlePlay moudlePlay)
        {
            // m_oUnionTeachInfo is created here once and Release does not clear it, so mentoring
            // requests and counts survive a Release and Create cycle.
            m_iMoudlePlay = moudlePlay;
            m_oUnionTeachInfo = new CUnionTeachInfo();
        }
        /// <summary>
        /// Handlers are registered before the sub-modules are created. Release unregisters the same
        /// message ids, so any id added here needs a matching entry there.
        /// </summary>
        public override void Create()
        {
            // The base class is set up first. Release removes the same set of registrations made
            // below, though not in the same order.
            base.Create();

            ATPackage.Instance.RegistResponseCallback<BUnionVoiceNumChange1442>(1442, OnBUnionVoiceNumChange);
            ATPackage.Instance.RegistResponseCallback<SVoiceUnionMemberList1341>(1341, OnSVoiceUnionMemberList);
            ATPackage.Instance.RegistResponseCallback<BVoiceUnionMemberUpResult1343>(1343, OnBVoiceUnionMemberUpResult);
            ATPackage.Instance.RegistResponseCallback<BVoiceUnionMemberInvitation1345>(1345, OnBVoiceUnionMemberInvitation);
            ATPackage.Instance.RegistResponseCallback<SVoiceUnionMemberSpeaker1347>(1347, OnSVoiceUnionMemberSpeaker);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionInfoMsg347>(347, HandleUnionInfoDelegate);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionMemberListMsg353>(353, HandleUnionMemberInfoListDelegate);
            ATPackage.Instance.RegistResponseCallback<SModifyUnionNoticeMsg351>(351, HandleUnionNoticeDelegate);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionDynamicInfoMsg349>(349, HandleUnionDynamicInfoDelegate);
            ATPackage.Instance.RegistResponseCallback<SResponseExitUnionMsg355>(355, HandleExitUnionSuccessDelegate);
            ATPackage.Instance.RegistResponseCallback<BQuitUnionMsg357>(357, HandleMemberExitDelegate);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionLogResultMsg568>(568, HendleUnionLogResultMsg);
            ATPackage.Instance.RegistResponseCallback<BApplyUnionMsg358>(358, HandleReceiveApplyJoinUnionMsg);
            ATPackage.Instance.RegistResponseCallback<SAddUnionMemberMsg362>(362, HandleAddUnionMemberMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionListMsg365>(365, HandleResponseUnionListMsg);
            ATPackage.Instance.RegistResponseCallback<BChangeUnionJobMsg366>(366, HandleUnionPositionChange);
            ATPackage.Instance.RegistResponseCallback<SSearchUnionMsg368>(368, HandleReceiveSearchUnionMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionDetailInfo373>(373, HandleReceiveUnionDetailInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SEditUnionFloorIconResultMsg1303>(1303, HandleReceiveChangeUnionIconMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionIconOpenListMsg1692>(1692, HandleResponseUnionIconOpenListMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseInviteMsg384>(384, HandleReceiveInvitationInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SHandleInviteJoinUnionMsg386>(386, HandleReceiveInviteJoinUnionMsg);
            ATPackage.Instance.RegistResponseCallback<SHandleApplyFailMsg361>(361, HandleDealUnionJoinApplyFailMsg);
            ATPackage.Instance.RegistResponseCallback<SCreateUnionSuccessMsg434>(434, HandleCreateUnionSuccessMsg);
            ATPackage.Instance.RegistResponseCallback<SReponseUnionBaseMsg560>(560, HandleResponseUnionBaseMsg);
            ATPackage.Instance.RegistResponseCallback<SRequestUnionPositionResultMsg555>(555, HandleResponseUnionPositionResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionActivityMsg577>(577, HandleResponseUnionActivityMsg);
            ATPackage.Instance.RegistResponseCallback<SReceiveUnionFCResultMsg562>(562, HandleReceiveUnionForeigncurrencyMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionVisitListResultMsg570>(570, HandleResponseUnionVisitListResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseSingleUnionInfoMsg586>(586, HandleResponseSingleUnionInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SChangeUnionPositionResultMsg550>(550, HandleChangeUnionPositionResultMsg);
            ATPackage.Instance.RegistResponseCallback<SFixUnionTicketResultMsg552>(552, HandleFixUnionTicketResult);
            ATPackage.Instance.RegistResponseCallback<SJoinUnionMsg592>(592, HandleJoinUnionMsg);
            ATPackage.Instance.RegistResponseCallback<SAddUnionResultMsg593>(593, HandleAddUnionUnionResultMsg);
            ATPackage.Instance.RegistResponseCallback<SEnterUnionBaseMsg590>(590, HandleEnterUnionBaseMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionGatherResultMsg594>(594, HandleUnionGatherResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionActivityInfoMsg629>(629, HandleUpdateUnionActiveMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionPublicityInfo773>(773, HandleUnionPublicityResultMsg);
            ATPackage.Instance.RegistResponseCallback<SGetUnionRewardBox783>(783, GetTheRewardBox);
            ATPackage.Instance.RegistResponseCallback<SUnionLimitInfo771>(771, HandleUnionJoinLimitMsg);
            ATPackage.Instance.RegistResponseCallback<BDeleteApplyUnionMsg869>(869, HandleRemoveUnionApplyMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionActiveJoinNumMsg919>(919, HandSUnionActiveJoinNumMsg919); //更新联盟活动参加人数
            ATPackage.Instance.RegistResponseCallback<SUnionActiveEndMsg922>(922, HandleUnionActiveEnd);
            ATPackage.Instance.RegistResponseCallback<SApplyUnionMsg871>(871, HandleRefreshUnionApplyListMsg);
            ATPackage.Instance.RegistResponseCallback<BUnionNameChangeMsg925>(925, HandleChangeUnionNameTitle);
            ATPackage.Instance.RegistResponseCallback<SGetChairmanPositionResultMsg981>(981, HandleChairmanPositionChangeResult);
            ATPackage.Instance.RegistResponseCallback<SSendDragonGroupPlatFormShowList851>(851, HandleSSendDragonGroupPlatFormShowList);
            ATPackage.Instance.RegistResponseCallback<SUpdateTranNumMsg848>(848, HandleSUpdateTranNumMsg848);
            ATPackage.Instance.RegistResponseCallback<SInviteIsBeTranResultMsg804>(804, HandleSInviteIsBeTranResultMsg804);
            ATPackage.Instance.RegistResponseCallback<SBInviteTranMsg805>(805, HandleSBInviteTranMsg805);
            ATPackage.Instance.RegistResponseCallback<SAcceptIsBeTranResultMsg807>(807, HandleSAcceptIsBeTranResultMsg807);
            ATPackage.Instance.RegistResponseCallback<SStartTranMsg808>(808, HandleSStartTranMsg808);
            ATPackage.Instance.RegistResponseCallback<SRemoveInvateTranMsg826>(826, HandleSRemoveInvateTranMsg826);
            ATPackage.Instance.RegistResponseCallback<SEndTranMsg809>(809, HandleSEndTranMsg809);
            ATPackage.Instance.RegistResponseCallback<STranAfterMsg866>(866, HandleSTranAfterMsg866);
            ATPackage.Instance.RegistResponseCallback<STranerInfoListMsg1085>(1085, HandleTranerInfoList);
            // On a map change, the teaching window opens when the conditions are met and the left
            // pages are refreshed. Release removes this subscription.
            m_iMoudlePlay.EventChangingMapFinish += EventChangeMap;


            // Each sub-module receives this object as its owner. The party module is built before
            // the boss manager is initialised, and the rest after it.
            m_aPartyBuild = new CUnionPartyBuild(this);
            // Goes through the property, which creates the manager on first use before Init runs.
            M_UnionBossManager.Init();

            m_aUnionEscort = new CUnionEscort(this);
            m_aUnionOrder = new CUnionOrder(this);
            m_aUnionWareHouse = new CLogicUnionWareHouse(this);
            m_aUnionTechStudy = new CUnionTechStudy(this);
            m_aUnionInvade = new CUnionInvade(this);
            m_aUnionOperationActivity = new CUnionOperationActivity(this);
            m_aUnionInstance = new CUnionInstance(this);
            m_aUnionExchange = new CUnionExchange(this);

            ATPackage.Instance.RegistResponseCallback<BSendUnionHelpInfoMsg1082>(1082, this.HandleBeAttackUnionHelpInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SManualSendHelpDMsg1087>(1087, this.HandleManualSendHelpMsg);
            ATPackage.Instance.RegistResponseCallback<SManualSendHelpInfoMsg1086>(1086, this.HandleManualSendHelpInfoMsg1086);
            ATPackage.Instance.RegistResponseCallback<SUnionRelationshipMsg1091>(1091, this.HandelUnionRelationshipMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionInfoByIdMsg1131>(1131, this.HandelResponseUnionInfoByIdMsg);


            // Subscribed only if the activity logic exists at this point. Release checks again
            // before unsubscribing.
            if (m_iMoudlePlay.LogicActivity != null)
            {
                m_iMoudlePlay.LogicActivity.EventUpdateActivityInfo += UpdateUnionActiveByActiveInfo;
            }

            // Sets the union list paging to its first window, 0 to 20.
            ResetUnionListStartIndex();

            ATPackage.Instance.RegistResponseCallback<BChangeUnionName1755>(1755, HandleChangeUnionName);

        }

        /// <summary>
        /// The sub-modules are released and set to null here. Update and ReconnectSuccess check for
        /// null because of this, while handlers that use them directly assume Create has run.
        /// </summary>
        public override void Release()
        {
            // The unregistrations mirror Create, with the same message ids and the same handler
            // methods.
            ATPackage.Instance.UnregistResponseCallBack<BUnionVoiceNumChange1442>(1442, OnBUnionVoiceNumChange);
            ATPackage.Instance.UnregistResponseCallBack<SVoiceUnionMemberList1341>(1341, OnSVoiceUnionMemberList);
            ATPackage.Instance.UnregistResponseCallBack<BVoiceUnionMemberUpResult1343>(1343, OnBVoiceUnionMemberUpResult);
            ATPackage.Instance.UnregistResponseCallBack<BVoiceUnionMemberInvitation1345>(1345, OnBVoiceUnionMemberInvitation);
            ATPackage.Instance.UnregistResponseCallBack<SVoiceUnionMemberSpeaker1347>(1347, OnSVoiceUnionMemberSpeaker);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionInfoMsg347>(347, HandleUnionInfoDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionMemberListMsg353>(353, HandleUnionMemberInfoListDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SModifyUnionNoticeMsg351>(351, HandleUnionNoticeDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionDynamicInfoMsg349>(349, HandleUnionDynamicInfoDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SResponseExitUnionMsg355>(355, HandleExitUnionSuccessDelegate);
            ATPackage.Instance.UnregistResponseCallBack<BQuitUnionMsg357>(357, HandleMemberExitDelegate);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionLogResultMsg568>(568, HendleUnionLogResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<BApplyUnionMsg358>(358, HandleReceiveApplyJoinUnionMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAddUnionMemberMsg362>(362, HandleAddUnionMemberMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionListMsg365>(365, HandleResponseUnionListMsg);
            ATPackage.Instance.UnregistResponseCallBack<BChangeUnionJobMsg366>(366, HandleUnionPositionChange);
            ATPackage.Instance.UnregistResponseCallBack<SSearchUnionMsg368>(368, HandleReceiveSearchUnionMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionDetailInfo373>(373, HandleReceiveUnionDetailInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEditUnionFloorIconResultMsg1303>(1303, HandleReceiveChangeUnionIconMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionIconOpenListMsg1692>(1692, HandleResponseUnionIconOpenListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseInviteMsg384>(384, HandleReceiveInvitationInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SHandleInviteJoinUnionMsg386>(386, HandleReceiveInviteJoinUnionMsg);
            ATPackage.Instance.UnregistResponseCallBack<SHandleApplyFailMsg361>(361, HandleDealUnionJoinApplyFailMsg);
            ATPackage.Instance.UnregistResponseCallBack<SCreateUnionSuccessMsg434>(434, HandleCreateUnionSuccessMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReponseUnionBaseMsg560>(560, HandleResponseUnionBaseMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRequestUnionPositionResultMsg555>(555, HandleResponseUnionPositionResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionActivityMsg577>(577, HandleResponseUnionActivityMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReceiveUnionFCResultMsg562>(562, HandleReceiveUnionForeigncurrencyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionVisitListResultMsg570>(570, HandleResponseUnionVisitListResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseSingleUnionInfoMsg586>(586, HandleResponseSingleUnionInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SChangeUnionPositionResultMsg550>(550, HandleChangeUnionPositionResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SFixUnionTicketResultMsg552>(552, HandleFixUnionTicketResult);
            ATPackage.Instance.UnregistResponseCallBack<SJoinUnionMsg592>(592, HandleJoinUnionMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAddUnionResultMsg593>(593, HandleAddUnionUnionResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEnterUnionBaseMsg590>(590, HandleEnterUnionBaseMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionGatherResultMsg594>(594, HandleUnionGatherResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionActivityInfoMsg629>(629, HandleUpdateUnionActiveMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionPublicityInfo773>(773, HandleUnionPublicityResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SGetUnionRewardBox783>(783, GetTheRewardBox);
            ATPackage.Instance.UnregistResponseCallBack<SUnionLimitInfo771>(771, HandleUnionJoinLimitMsg);
            ATPackage.Instance.UnregistResponseCallBack<BDeleteApplyUnionMsg869>(869, HandleRemoveUnionApplyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionActiveJoinNumMsg919>(919, HandSUnionActiveJoinNumMsg919);
            ATPackage.Instance.UnregistResponseCallBack<SUnionActiveEndMsg922>(922, HandleUnionActiveEnd);
            ATPackage.Instance.UnregistResponseCallBack<SApplyUnionMsg871>(871, HandleRefreshUnionApplyListMsg);
            ATPackage.Instance.UnregistResponseCallBack<BUnionNameChangeMsg925>(925, HandleChangeUnionNameTitle);
            ATPackage.Instance.UnregistResponseCallBack<SGetChairmanPositionResultMsg981>(981, HandleChairmanPositionChangeResult);
            ATPackage.Instance.UnregistResponseCallBack<SSendDragonGroupPlatFormShowList851>(851, HandleSSendDragonGroupPlatFormShowList);
            ATPackage.Instance.UnregistResponseCallBack<BChangeUnionName1755>(1755, HandleChangeUnionName);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTranNumMsg848>(848, HandleSUpdateTranNumMsg848);
            ATPackage.Instance.UnregistResponseCallBack<SInviteIsBeTranResultMsg804>(804, HandleSInviteIsBeTranResultMsg804);
            ATPackage.Instance.UnregistResponseCallBack<SBInviteTranMsg805>(805, HandleSBInviteTranMsg805);
            ATPackage.Instance.UnregistResponseCallBack<SAcceptIsBeTranResultMsg807>(807, HandleSAcceptIsBeTranResultMsg807);
            ATPackage.Instance.UnregistResponseCallBack<SStartTranMsg808>(808, HandleSStartTranMsg808);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveInvateTranMsg826>(826, HandleSRemoveInvateTranMsg826);
            ATPackage.Instance.UnregistResponseCallBack<SEndTranMsg809>(809, HandleSEndTranMsg809);
            ATPackage.Instance.UnregistResponseCallBack<STranAfterMsg866>(866, HandleSTranAfterMsg866);
            ATPackage.Instance.UnregistResponseCallBack<STranerInfoListMsg1085>(1085, HandleTranerInfoList);
            // The mentor list is dropped, so TranerInfoList is null until the next 1085 reply.
            TranerInfoList = null;

            m_iMoudlePlay.EventChangingMapFinish -= EventChangeMap;

            ATPackage.Instance.UnregistResponseCallBack<BSendUnionHelpInfoMsg1082>(1082, this.HandleBeAttackUnionHelpInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SManualSendHelpDMsg1087>(1087, this.HandleManualSendHelpMsg);
            ATPackage.Instance.UnregistResponseCallBack<SManualSendHelpInfoMsg1086>(1086, this.HandleManualSendHelpInfoMsg1086);
            ATPackage.Instance.UnregistResponseCallBack<SUnionRelationshipMsg1091>(1091, this.HandelUnionRelationshipMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionInfoByIdMsg1131>(1131, this.HandelResponseUnionInfoByIdMsg);



            // Uses the property, so a manager is created here if none existed, and then released.
            M_UnionBossManager.Release();

            if (m_iMoudlePlay.LogicActivity != null)
            {
                m_iMoudlePlay.LogicActivity.EventUpdateActivityInfo -= UpdateUnionActiveByActiveInfo;
            }

            // Each sub-module is released and then set to null. After this, accessors such as
            // UnionOrder return null, and the null checks in Update and ReconnectSuccess skip
            // these modules.
            m_aPartyBuild.Release();
            m_aPartyBuild = null;

            m_aUnionEscort.Release();
            m_aUnionEscort = null;

            m_aUnionOrder.Release();
            m_aUnionOrder = null;

            m_aUnionWareHouse.Release();
            m_aUnionWareHouse = null;

            m_aUnionTechStudy.Release();
            m_aUnionTechStudy = null;

            m_aUnionInvade.Release();
            m_aUnionInvade = null;

            m_aUnionOperationActivity.Release();
            m_aUnionOperationActivity = null;


            // The flag read through IsFindPathEndInUnion goes back to false after Release.
            m_IsFindPathEndInUnion = false;

            m_aUnionInstance.Release();
            m_aUnionInstance = null;

            m_aUnionExchange.Release();
            m_aUnionExchange = null;

            IsNotShowUnionStoreExchangeConfirmBox = false;
            IsNotShowUnionStorePutOnConfirmBox = false;
            IsNotShowUnionStoreTakebackConfirmBox = false;

            // The base class is released last, after every registration and sub-module is gone.
            base.Release();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // The party and escort updates are guarded because Release sets those modules to null.
            if (m_aPartyBuild != null)
            {
                m_aPartyBuild.Update();
            }

            if (M_UnionBossManager != null)
            {
                M_UnionBossManager.Update();
            }

            if (m_aUnionEscort != null)
            {
                m_aUnionEscort.Update();
            }
            // The teaching notice check runs every frame, but only while m_playerUnionInfo is set.
            if (InUnion())
            {
                CheckOpenTeachNotice();
            }
        }

        public void InitUnionInfoByCache()
        {
            // A 347 message may have been stored in DataCommon under UnionInfoPreCache before this
            // object could handle it. It is removed before being applied, so it is processed at
            // most once, through the same handler as a live 347.
            object cachaSUnionData = CGameMaster.Instance.DataCommon.Get("UnionInfoPreCache");
            if (cachaSUnionData != null)
            {
                CGameMaster.Instance.DataCommon.Remove("UnionInfoPreCache");
                HandleUnionInfoDelegate((cachaSUnionData as SResponseUnionInfoMsg347));
            }
        }
        public bool IsOpenUnion()
        {
            // Asks the module whether the union UI function is open. No request is sent.
            return MoudlePlay.IsOpenFunction(E_UIForType.UI_Union, false);
        }
        public void EventChangeMap()
        {
            // On each map change the teaching window opens when the teach activity is open, the
            // new world is 32000011 and teaching uses remain. The left pages are refreshed in
            // every case.
            if (this.m_iMoudlePlay.LogicActivity.CheckActivityOpenState(TeachActiveId) == E_UnionActivityState.Open)
            {
                if (m_iMoudlePlay.CurWorldId == 32000011 && this.UnionTeachInfo.TeacherTimes > 0)
                {
                    this.OpenUnionTeachWnd();
                }
            }
            RefreshUnionMainLeftWnd();

        }
        /// <summary>
        /// m_nOpenActiveState is a bitmask with bit i set for MainWndLeftPageType i. Only the first
        /// set page in the union range is shown. Every later page takes the else branch and is
        /// closed, even if its bit is set.
        /// </summary>
        public void RefreshUnionMainLeftWnd()
        {
            bool isShow = false;
            for (int i = (int)MainWndLeftPageType.UnionStart; i < (int)MainWndLeftPageType.UnionEnd; i++)
            {
                // Once isShow is true, set bits also fall through to the close branch. This keeps
                // at most one union page open on the left side.
                if (((m_nOpenActiveState >> i) & 1) == 1 && isShow == false)
                {
                    switch ((MainWndLeftPageType)i)
                    {
                        // The boss page opens the fight logic only if it is not already showing.
                        // It counts as the shown page either way.
                        case MainWndLeftPageType.UnionBoss:
                            if (!CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.IsShowing)
                            {
                                CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.Open();
                            }
                            isShow = true;
                            break;
                        case MainWndLeftPageType.UnionEscort:
                            // For the escort page, the left panel is switched to the escort page
                            // directly.
                            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.UnionEscort);
                            isShow = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch ((MainWndLeftPageType)i)
                    {
                        // Closing the boss page also returns the left panel to the quest page, but
                        // only if the boss logic was showing.
                        case MainWndLeftPageType.UnionBoss:
                            if (CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.IsShowing)
                            {
                                CGameMaster.Instance.MoudlePlay.UnionbossFightLogic.Close();
                                CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
                            }
                            break;
                        case MainWndLeftPageType.UnionEscort:
                            // The escort page is left by switching back to the quest page, and
                            // only while the escorting logic is showing.
                            if (CGameMaster.Instance.MoudlePlay.UnionEscortingLogic.IsShowing)
                            {
                                CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
                            }
                            break;
                        default:
                            break;
                    }
                }


            }
        }

        public override void ReconnectSuccess()
        {
            // Each sub-module that still exists is told about the reconnect before the base class
            // is.
            if (m_aUnionEscort != null)
            {
                m_aUnionEscort.ReconnectSuccess();
            }

            if (m_unionBossManager != null)
            {
                m_unionBossManager.ReconnectSuccess();
            }

            if (m_aUnionInvade != null)
            {
                m_aUnionInvade.ReconnectSuccess();
            }
            if (m_aUnionInstance != null)
            {
                m_aUnionInstance.ReconnectSuccess();
            }
            base.ReconnectSuccess();
        }

        //创建公会
        public void SendCreateUnionMsg(string name, string notice)
        {
            // Success comes back as 434. The name goes into the message field uninoName, spelled
            // as the message defines it.
            CCreateUnionMsg346 aMsg = new CCreateUnionMsg346();
            aMsg.uninoName = name;
            aMsg.note = notice;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会动态信息
        public void SendRequestUnionDynamicInfoMsg()
        {
            // The reply is 349, which refreshes the union's dynamic info and the welcome flag.
            CRequestUnionDynamicInfoMsg348 aMsg = new CRequestUnionDynamicInfoMsg348();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //修改公会公告
        public void SendChangeUnionNoticeMsg(string notice)
        {
            CModifyUnionNoticeMsg350 aMsg = new CModifyUnionNoticeMsg350();
            aMsg.unionNotice = notice;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会成员列表
        public void SendRequestUnionMemberListMsg(int unionId)
        {
            // The reply is 353. Only a list for our own union replaces m_unionMemberList.
            CRequestUnionMemberListMsg352 aMsg = new CRequestUnionMemberListMsg352();
            aMsg.unionId = unionId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会巨兽战队列表
        public void SendRequireUnionDragonTeamListMsg()
        {
            // The reply is 851, which replaces m_unionDragonTeamList and raises
            // EventReceiveUnionDragonGroupInfoList.
            CReqDragonPlatFormGroupList850 aMsg = new CReqDragonPlatFormGroupList850();
            aMsg.reqType = 1;
            aMsg.listType = 3;
            aMsg.clentHadNum = 0;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //退出公会
        public void SendExitUnionMsg()
        {
            // On success the server replies with 355, whose handler clears all cached union state.
            CExitUnionMsg354 aMsg = new CExitUnionMsg354();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //踢出公会成员
        public void SendKickUnionMemberMsg(int roleId)
        {
            // The removal comes back as a 357 broadcast with quit type 2.
            CKickoutUnionMsg356 aMsg = new CKickoutUnionMsg356();
            aMsg.roleId = roleId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //处理公会申请
        public void SendDealUnionApplyMsg(int dealType, int roleId, List<int> applyList = null)
        {
            // A null applyList is replaced by an empty one, so nothing is appended to ids and only
            // handleType and roleId carry the request.
            CHandleUnionApplyMsg360 aMsg = new CHandleUnionApplyMsg360();
            aMsg.handleType = dealType;
            aMsg.roleId = roleId;
            if (applyList == null)
            {
                applyList = new List<int>();
            }
            aMsg.ids.AddRange(applyList);
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //搜索公会
        public void SendSearchUnionMsg(string strUnionKey)
        {
            CSearchUnionMsg363 aMsg = new CSearchUnionMsg363();
            aMsg.unionKey = strUnionKey;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会列表
        public void SendRequestUnionListMsg()
        {
            // Sends the current window unchanged. The window moves only when a 365 reply arrives,
            // so two calls before a reply ask for the same page.
            CRequestUnionListMsg364 aMsg = new CRequestUnionListMsg364();
            aMsg.startIndex = m_unionListStartIndex;
            aMsg.endIndex = m_unionListEndIndex;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //改变成员职位
        public void SendChangeMemberPositionMsg(int roleId, int position)
        {
            // Needs both m_playerUnionInfo, for the level row, and m_unionMemberList, for the
            // count. Union info and a member list must therefore be loaded already.
            UnionLevelData levelData = AData<UnionLevelData>.Dict[m_playerUnionInfo.UnionLvl];
            if (levelData == null)
            {
                return;
            }

            // Only Sub_President, Officer, UnionFirstLady and UnionFirstMan take a limit from the
            // level row. Any other position, such as Normal, skips the count check.
            E_UnionPositionType positionType = (E_UnionPositionType)position;
            bool bCheckLimit = true;
            int nLimit = 0;
            switch (positionType)
            {
                case E_UnionPositionType.Sub_President:
                    nLimit = levelData.deputy_leader;
                    break;
                case E_UnionPositionType.Officer:
                    nLimit = levelData.officer_limit;
                    break;
                case E_UnionPositionType.UnionFirstLady:
                    nLimit = levelData.woman_limit;
                    break;
                case E_UnionPositionType.UnionFirstMan:
                    nLimit = levelData.man_limit;
                    break;
                default:
                    bCheckLimit = false;
                    break;
            }
            // A position counts as full when it holds as many members as the limit. For example,
            // with a limit of 2 officers, a third promotion is refused here with a notice.
            if (bCheckLimit && GetMemberCountByPosition(positionType) >= nLimit)
            {
                // Text 90096468 receives the limit and the position name, and the request is not
                // sent.
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90096468, nLimit, GetUnionPositionString(positionType)), 0);
                return;
            }

            CChangeUnionJobMsg369 aMsg = new CChangeUnionJobMsg369();
            aMsg.roleId = roleId;
            aMsg.job = position;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会详细信息
        public void SendRequestUnionDetailInfo(int unionId)
        {
            CRequestUnionDetailInfo372 aMsg = new CRequestUnionDetailInfo372();
            aMsg.unionId = unionId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //传送到公会领地
        public void SendRequestGotoTerritory(int unionId)
        {
            CTransmitToUnionBaseMsg579 aMsg = new CTransmitToUnionBaseMsg579();
            aMsg.unionId = unionId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会日志
        public void SendCRequestUnionLogMsg()
        {
            // Sends the current log window. The window moves only when the 568 reply arrives.
            CRequestUnionLogMsg567 aMsg = new CRequestUnionLogMsg567();
            aMsg.startIndex = m_unionReviewLogStartIndex;
            aMsg.endIndex = m_unionReviewLogEndIndex;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //公会日志反馈
        private void HendleUnionLogResultMsg(SResponseUnionLogResultMsg568 msg)
        {
            // Both log indices move by the full count received, so the next request starts after
            // this page. A reply with no list leaves the window unchanged and raises the event
            // with an empty list.
            List<CUnionLogInfo> logInfoList = new List<CUnionLogInfo>();
            if (msg.unionLogInfo != null)
            {
                m_unionReviewLogStartIndex += msg.unionLogInfo.Count;
                m_unionReviewLogEndIndex += msg.unionLogInfo.Count;
                for (int i = 0; i < msg.unionLogInfo.Count; i++)
                {
                    CUnionLogInfo aInfo = new CUnionLogInfo(msg.unionLogInfo[i]);
                    if (aInfo != null)
                    {
                        logInfoList.Add(aInfo);
                    }
                }
            }

            if (EventRefreshUnionReviewLogMsg != null)
            {
                EventRefreshUnionReviewLogMsg(logInfoList);
            }
        }

        //处理公会邀请
        public void SendChangeInvitation(int nUnionId, int nType)
        {
            // The reply is 386. Its type decides whether all invitations or only this union's
            // invitation are dropped.
            CHandleInviteJoinUnionMsg385 aMsg = new CHandleInviteJoinUnionMsg385();
            aMsg.unionId = nUnionId;
            aMsg.type = nType;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //邀请加入公会
        public void SendInvitationAddUnion(int nRoleId)
        {
            CInviteJoinUnionMsg383 aMsg = new CInviteJoinUnionMsg383();
            aMsg.roleId = nRoleId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会申请列表
        public void SendRequestUnionApplyList()
        {
            // The reply is 871, which rebuilds the shown application list and merges it into the
            // local one.
            CApplyUnionMsg870 aMsg = new CApplyUnionMsg870();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求公会信息
        private void HandleUnionInfoDelegate(SResponseUnionInfoMsg347 msg)
        {
            // A message without union details changes nothing, so the previous union info, if any,
            // stays.
            if (msg.unionDetailInfo == null)
            {
                return;
            }

            // A new CUnionInfo is built for every message, so listeners that kept the old object
            // do not see later changes.
            m_playerUnionInfo = new CUnionInfo(msg.unionDetailInfo);
            m_playerUnionInfo.SetDynamicInfo(msg.unionDetailInfo.dynamicInfo);

            this.m_nUnionPublicityNum = msg.publicityNum;
            this.m_nUnionPublicityCDTime = msg.publicityTime;
            // The old list is cleared before the reference is replaced by the message's list. From
            // here on, haveGetBoxID and m_ltHaveGetBoxId share the message's list object.
            haveGetBoxID.Clear();
            haveGetBoxID = msg.rewardBoxIds;
            // The next reward box is chosen right away from the new claimed list.
            GetTheNextBoxID();
            // Building levels are rebuilt from this message before the tech counters below.
            // BuildingRefreshTechSkillInfos then reads the levels just set.
            InitTheUnionBuildingInfo(msg);
            //科技
            this.UnionTechStudy.TheLeftStudyCounts = UnionConfigData.GetData().uniontechnical_times_Max + CTools.GetVipPrivilege().technology_number - msg.technologyCount;
            this.UnionTechStudy.DragonVeinClickCount = msg.tcDragonGoldCount;
            // The left study count set above is the configured maximum plus the VIP
            // technology_number minus the count used. For example, 5 + 2 - 3 gives 4. The red
            // point check then runs on these new counters.
            this.UnionTechStudy.CheckStudyRedPoint();
            //科技 建筑信息 刷新
            this.UnionTechStudy.BuildingRefreshTechSkillInfos();

            // Pushes the union name onto our own sprite when the world has one.
            RefreshUnionHeadInfo(m_playerUnionInfo);

            // Each union info message also asks for the current voice speakers. The reply is 1347.
            this.SendCVoiceUnionMemberSpeaker();
            if (EventRefreshUnionInfoChange != null)
            {
                EventRefreshUnionInfoChange(m_playerUnionInfo);
            }
        }
        /// <summary>
        /// Every building in the config table starts at level 1. Only the buildings listed in the
        /// message then get their real level, so an unlisted building reads as level 1, never 0.
        /// </summary>
        private void InitTheUnionBuildingInfo(SResponseUnionInfoMsg347 msg)
        {
            // Writes through CGameMaster.Instance.MoudlePlay.LogicUnion rather than this object;
            // that is the same list only when this object is the module's LogicUnion. Because the
            // list is cleared first, every call rebuilds it from the table.
            CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Clear();
            var dictEnumerator = AData<UnionBuildingData>.Dict.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                TheUnionBuildingInfo theInfo = new TheUnionBuildingInfo();
                theInfo.BuildID = dictEnumerator.Current.Value.iId;
                theInfo.BuildingLevel = 1;
                CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Add(theInfo);
            }
            // Buildings in the message that have no config row are ignored, because Find returns
            // null for them.
            for (int i = 0; i < msg.unionDetailInfo.buildInfo.Count; i++)
            {
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == msg.unionDetailInfo.buildInfo[i].buildId) != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == msg.unionDetailInfo.buildInfo[i].buildId).BuildingLevel = msg.unionDetailInfo.buildInfo[i].level;
                }
            }
            // Icons, names and level data are filled in only after all levels are known.
            InitTheUnionBuildData();
        }

        /// <summary>
        /// Must run after the levels are set, because isMax and the level data picked in
        /// GetTheNeedInfo both depend on BuildingLevel.
        /// </summary>
        private void InitTheUnionBuildData()
        {
            var dictEnumerator = AData<UnionBuildingData>.Dict.GetEnumerator();
            TheUnionBuildingInfo theInfo = null;
            while (dictEnumerator.MoveNext())
            {
                theInfo = null;
                theInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == dictEnumerator.Current.Value.iId);
                if (theInfo != null)
                {
                    // Both icon paths, the name id and the help text come straight from the
                    // building's config row.
                    theInfo.BuildingIconPath_select = SourceData.GetSourcePath(dictEnumerator.Current.Value.architecture_icon_id);
                    theInfo.BuildingIconPath_unselect = SourceData.GetSourcePath(dictEnumerator.Current.Value.the_icon_2);
                    theInfo.BuildingName = dictEnumerator.Current.Value.name_id;
                    theInfo._HelpId = dictEnumerator.Current.Value.the_building_infotxt;
                    // For example, a building at level 10 whose architecture_max_lv is 10 is
                    // marked as max.
                    theInfo.isMax = theInfo.BuildingLevel >= dictEnumerator.Current.Value.architecture_max_lv;
                    GetTheNeedInfo(theInfo);
                }
            }
        }

        /// <summary>
        /// Finds the level row that matches this building's id and current level. If no row
        /// matches, BuildLevelData and the texts keep their previous values.
        /// </summary>
        private void GetTheNeedInfo(TheUnionBuildingInfo curItem)
        {
            var dictEnumerator = AData<UnionBuildLevelData>.Dict.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                if (curItem.BuildID == dictEnumerator.Current.Value.m_build_id)
                {
                    if (curItem.BuildingLevel == dictEnumerator.Current.Value.m_buildLevel)
                    {
                        curItem.BuildLevelData = dictEnumerator.Current.Value;
                        // The description list is cleared before refilling, so repeated calls,
                        // such as from the 560 handler, do not append duplicates.
                        curItem.buildingDes_1.Clear();
                        for (int i = 0; i < dictEnumerator.Current.Value.open_function_txtid.Length; i++)
                        {
                            curItem.buildingDes_1.Add(CTools.GetTextByStrID(dictEnumerator.Current.Value.open_function_txtid[i]));
                        }

                        curItem.buildingLevelUpCondition = CTools.GetTextByStrID(dictEnumerator.Current.Value.m_txt_limtID);
                        curItem.MoneyOf_upgrade = dictEnumerator.Current.Value.m_upgrade_money;

                        // Upgrades are allowed unless some prerequisite building is below its
                        // required level. A prerequisite missing from allBuildingInfo does not
                        // block. When several prerequisites fail, theLimitBuildingID holds the
                        // last one checked.
                        curItem.IsCanUp = true;
                        // For example, if building 2 must reach level 3 and is at level 2, IsCanUp
                        // becomes false and theLimitBuildingID becomes 2. theLimitBuildingID is
                        // written only on failure, so it means something only while IsCanUp is
                        // false.
                        for (int i = 0; i < dictEnumerator.Current.Value.m_upgrade_limt.Length; i++)
                        {
                            if (allBuildingInfo.Find(p => p.BuildID == dictEnumerator.Current.Value.m_upgrade_limt[i].itemKey) != null)
                            {
                                if (allBuildingInfo.Find(p => p.BuildID == dictEnumerator.Current.Value.m_upgrade_limt[i].itemKey).BuildingLevel < dictEnumerator.Current.Value.m_upgrade_limt[i].itemValue)
                                {
                                    curItem.IsCanUp = false;
                                    curItem.theLimitBuildingID = dictEnumerator.Current.Value.m_upgrade_limt[i].itemKey;
                                }
                            }
                        }

                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the value for key 1 from the current level data of building 3. Returns 0 when that
        /// building or key is absent, or when its level data has not been resolved yet.
        /// </summary>
        public int GetUnionMaxMoney()
        {
            for (int i = 0; i < this.allBuildingInfo.Count; i++)
            {
                if (this.allBuildingInfo[i].BuildID == 3)
                {
                    if (this.allBuildingInfo[i].BuildLevelData != null)
                    {
                        var allLevelData = this.allBuildingInfo[i].BuildLevelData.m_upgrade_union_prop;
                        for (int j = 0; j < allLevelData.Length; j++)
                        {
                            if (allLevelData[j].itemKey == 1)
                            {
                                int add = allLevelData[j].itemValue;
                                return add;
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// The enum value is used as the building id. Returns null when the building is not in
        /// allBuildingInfo, which is always the case before the first 347 message.
        /// </summary>
        public TheUnionBuildingInfo GetUnionBuildingInfoByBulidType(RENLABEX.Ui.UnionBulidType bulidType)
        {
            for (int i = 0, count = this.allBuildingInfo.Count; i < count; i++)
            {
                if (this.allBuildingInfo[i].BuildID == (int)bulidType)
                {
                    return this.allBuildingInfo[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Asks for whatever box GetTheNextBoxID chose last. The reply is 783.
        /// </summary>
        public void SendToSeverGetReward()
        {
            CGetUnionRewardBox782 mMsg = new CGetUnionRewardBox782();
            mMsg.id = this.TheCurRewaredBoxID;
            ATPackage.Instance.SendToServer(mMsg, m_iMoudlePlay.Master.NetGame);
        }
        private void GetTheRewardBox(SGetUnionRewardBox783 _msg)
        {
            // A failed claim changes nothing. On success the id from the reply is appended without
            // a duplicate check, and the next box is chosen.
            if (_msg.result)
            {
                haveGetBoxID.Add(_msg.id);
                GetTheNextBoxID();
                if (GetTheRewardBoxSucces != null)
                {
                    GetTheRewardBoxSucces();
                }
            }
        }
        /// <summary>
        /// Picks the first configured box whose costItemID is not in haveGetBoxID. For example,
        /// boxes [A,B,C] with [A] claimed select B. With nothing claimed, A is selected. With all
        /// three claimed, the last box C is kept as the current one.
        /// </summary>
        void GetTheNextBoxID()
        {
            // The length of the config's reward box array is the number of configured boxes. That
            // array is read afresh on every access below.
            int sumCount = UnionConfigData.GetData().alltheRewardBoxInfo.Length;
            // The all-claimed check compares counts, so duplicate ids in haveGetBoxID could reach
            // this branch before every box id is really present.
            if (haveGetBoxID.Count == sumCount)
            {
                m_TheCurRewaredBoxID = UnionConfigData.GetData().alltheRewardBoxInfo[sumCount - 1].costItemID;
                m_needPersonNum = UnionConfigData.GetData().alltheRewardBoxInfo[sumCount - 1].nums;
            }
            else
            {
                for (int i = 0; i < sumCount; i++)
                {
                    bool isHave = false;
                    // This branch can only match at i 0, because the claimed list does not change
                    // inside the loop. With nothing claimed, the first configured box is chosen.
                    if (haveGetBoxID.Count == 0)
                    {
                        m_TheCurRewaredBoxID = UnionConfigData.GetData().alltheRewardBoxInfo[0].costItemID;
                        m_needPersonNum = UnionConfigData.GetData().alltheRewardBoxInfo[0].nums;
                        return;
                    }
                    // Linear search of the claimed ids for this box's costItemID.
                    for (int j = 0; j < haveGetBoxID.Count; j++)
                    {
                        if (UnionConfigData.GetData().alltheRewardBoxInfo[i].costItemID == haveGetBoxID[j])
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        m_TheCurRewaredBoxID = UnionConfigData.GetData().alltheRewardBoxInfo[i].costItemID;
                        m_needPersonNum = UnionConfigData.GetData().alltheRewardBoxInfo[i].nums;
                        break;
                    }
                    else
                    {
                        // Reaching the last box with every box matched marks that no box is left
                        // by setting -1. m_needPersonNum keeps its previous value here.
                        if (i == UnionConfigData.GetData().alltheRewardBoxInfo.Length - 1)
                        {
                            m_TheCurRewaredBoxID = -1;
                        }
                    }
                }
            }
        }

        public bool AlreadyReceivedAllAwards()
        {
            // Uses the same count comparison as GetTheNextBoxID. It is true when the number of
            // claimed ids equals the number of configured boxes.
            int sumCount = UnionConfigData.GetData().alltheRewardBoxInfo.Length;
            return this.m_ltHaveGetBoxId.Count == sumCount;
        }

        public bool CheckTaskActivityRedPoint()
        {
            // True while the union task activity still has entries left, for example activity_time
            // 3 with nEnterCount 1. Returns false when the activity info is not found.
            CActivityInfo activityInfo = MoudlePlay.LogicActivity.GetActivityInfo(UnionConfigData.GetData().union_task_id);
            if (activityInfo != null && activityInfo.aActiveData.activity_time > activityInfo.nEnterCount)
            {
                return true;
            }
            return false;
        }
        public bool CheckBigActivityRedpoint()
        {
            // Reads the field directly rather than UnionBigActivityInfo, so this check does not
            // reorder the list.
            if (m_unionBigActivityInfo == null)
            {
                return false;
            }
            for (int i = 0, count = m_unionBigActivityInfo.Count; i < count; i++)
            {
                // Activity 14 shows a red point while it is not in state 0 and the dungeon red
                // point is set. Open order or dragon-group activities return their own check
                // immediately, which ends the scan.
                if ((int)m_unionBigActivityInfo[i].ActiveState != 0 && m_unionBigActivityInfo[i].ActivityData != null && m_unionBigActivityInfo[i].ActivityData.iId == 14)
                {
                    if (MoudlePlay.LogicDungeon.m_DungeonRedPoint)
                        return true;
                }

                if (m_unionBigActivityInfo[i].ActiveState == E_UnionActivityState.Open)
                {
                    if (m_unionBigActivityInfo[i].ActivityData != null)
                    {
                        if (m_unionBigActivityInfo[i].ActivityData.iId == (int)(E_UnionActivityType.Order))
                        {
                            return m_aUnionOrder.CheckUnionOrderRedPoint();
                        }
                        else if (m_unionBigActivityInfo[i].ActivityData.iId == (int)(E_UnionActivityType.DragonGroup))
                        {
                            return (MoudlePlay.LogicUnionDragonVein.DailyRewardRedPointState);
                        }

                    }
                    // Any other open activity shows a red point until it has been viewed.
                    if (!m_unionBigActivityInfo[i].IsViewed)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //更新公会活动
        private void HandleResponseUnionActivityMsg(SResponseUnionActivityMsg577 msg)
        {
            if (msg.activityInfo == null)
            {
                return;
            }

            // Both lists are created on first use and then cleared, so each 577 message fully
            // replaces their content.
            if (m_unionSmallActivityInfo == null)
            {
                m_unionSmallActivityInfo = new List<CUnionActivityInfo>();
            }

            if (m_unionBigActivityInfo == null)
            {
                m_unionBigActivityInfo = new List<CUnionActivityInfo>();
            }
            m_unionSmallActivityInfo.Clear();
            m_unionBigActivityInfo.Clear();
            for (int i = 0; i < msg.activityInfo.Count; i++)
            {
                UnionActivityInfo aInfo = msg.activityInfo[i];
                if (aInfo != null)
                {
                    CUnionActivityInfo activityInfo = new CUnionActivityInfo(aInfo);
                    // Entries without a config row are skipped and never reach either list or the
                    // event.
                    if (activityInfo.ActivityData == null)
                    {
                        continue;
                    }
                    // Activity 10 drives the order countdown. The end time is the server time now
                    // plus the remaining time sent, for example 600 + 100000 = 100600.
                    if (activityInfo.ActivityData.iId == 10)
                    {
                        this.UnionOrder.aUnionOrderInfo.nCurDownCount = msg.activityInfo[i].time;
                        this.UnionOrder.aUnionOrderInfo.CountDownEndTime = msg.activityInfo[i].time + (int)m_iMoudlePlay.Master.CurServerTime;
                    }
                    // The union activity links to the general activity through para_2. When that
                    // activity is not found, ActiveState keeps whatever the CUnionActivityInfo
                    // constructor set.
                    CActivityInfo activeInfo = m_iMoudlePlay.LogicActivity.GetActivityInfo(activityInfo.ActivityData.para_2);
                    if (activeInfo != null)
                    {
                        // VerifyActive runs before any state field of the general activity is
                        // read.
                        activeInfo.VerifyActive();
                        // The state is checked in a fixed order: Complete, then End, then Open,
                        // then OpenButTimeNotReady, then Close. An activity_type of 1 counts as
                        // open even when ActCanEnter is false.
                        if (activeInfo.ButtonJumpType != null && activeInfo.ButtonJumpType.ActivityState == E_ActivityState.Complete)
                            activityInfo.ActiveState = E_UnionActivityState.Complete;
                        else if (activeInfo.ButtonJumpType != null && activeInfo.ButtonJumpType.ActivityState == E_ActivityState.End)
                            activityInfo.ActiveState = E_UnionActivityState.End;
                        else if (activeInfo.IsOpen && (activeInfo.ActCanEnter || activeInfo.aActiveData.activity_type == 1))
                        {
                            activityInfo.ActiveState = E_UnionActivityState.Open;
                        }
                        else
                        {
                            if (activeInfo.IsOpen && !activeInfo.ActCanEnter)
                            {
                                activityInfo.ActiveState = E_UnionActivityState.OpenButTimeNotReady;
                            }
                            else
                            {
                                activityInfo.ActiveState = E_UnionActivityState.Close;
                            }
                        }
                    }
                    // An activity_ascription of 1 puts the entry in the small list. Every other
                    // value puts it in the big list.
                    if (activityInfo.ActivityData.activity_ascription == 1)
                    {
                        m_unionSmallActivityInfo.Add(activityInfo);
                    }
                    else
                    {
                        m_unionBigActivityInfo.Add(activityInfo);
                    }
                    // The per-entry event fires before the small list is sorted, so listeners
                    // receive entries in message order.
                    if (this.EventUpdateUnionActiveMsg != null)
                    {
                        EventUpdateUnionActiveMsg(activityInfo);
                    }
                }
            }

            // Only the small list is sorted here. The big list is sorted lazily by the
            // UnionBigActivityInfo getter.
            m_unionSmallActivityInfo.Sort(SortUnionActivityByPriority);
            if (EventRefreshUnionActivity != null)
            {
                EventRefreshUnionActivity(m_unionSmallActivityInfo);
            }
            // The small-activity red point is recomputed after every full activity refresh.
            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
        }

        /// <summary>
        /// Order used for the small activity list. Entries with operate_result 2 go last, sorted by
        /// union level limit and then by priority, highest first. Closed entries come before those.
        /// Among the rest, higher priority comes first.
        /// </summary>
        private int SortUnionActivityByPriority(CUnionActivityInfo x, CUnionActivityInfo y)
        {
            if (x == null || y == null || x.ActivityData == null || y.ActivityData == null)
            {
                return 0;
            }
            // For example, x with operate_result 2 against y with 0 returns 1, which places x
            // after y.
            if (x.ActivityData.operate_result == 2 || y.ActivityData.operate_result == 2)
            {
                if (x.ActivityData.operate_result != y.ActivityData.operate_result)
                {
                    if (y.ActivityData.operate_result == 2)
                    {
                        return -1;
                    }
                    if (x.ActivityData.operate_result == 2)
                    {
                        return 1;
                    }
                }
                else
                {
                    //都是 非开放状态 
                    int xLvlLimit = x.ActivityData.OpenCondition.UnionLimitLevel;
                    int yLvlLimit = y.ActivityData.OpenCondition.UnionLimitLevel;
                    if (xLvlLimit != yLvlLimit)
                    {
                        return xLvlLimit.CompareTo(yLvlLimit);
                    }
                    return y.ActivityData.priority.CompareTo(x.ActivityData.priority);
                }
            }
            // Closed entries go after the others. Two closed entries order by union level limit
            // ascending and fall through to priority only when their limits are equal.
            if (x.ActiveState == E_UnionActivityState.Close || y.ActiveState == E_UnionActivityState.Close)
            {
                if (x.ActiveState != y.ActiveState)
                {
                    if (y.ActiveState == E_UnionActivityState.Close)
                    {
                        return -1;
                    }
                    if (x.ActiveState == E_UnionActivityState.Close)
                    {
                        return 1;
                    }
                }
                else
                {
                    //都是 非开放状态 
                    int xLvlLimit = x.ActivityData.OpenCondition.UnionLimitLevel;
                    int yLvlLimit = y.ActivityData.OpenCondition.UnionLimitLevel;
                    if (xLvlLimit != yLvlLimit)
                    {
                        return xLvlLimit.CompareTo(yLvlLimit);
                    }
                }

            }
            // Priority descending. With x at priority 5 and y at 3, the call is 3.CompareTo(5),
            // which returns -1, so x comes first.
            return y.ActivityData.priority.CompareTo(x.ActivityData.priority);
        }


        //联盟活动排序
        public int SortUnionBigActivity(CUnionActivityInfo x, CUnionActivityInfo y)
        {
            // Front to back, the order is: Open entries, then other states, then
            // OpenButTimeNotReady entries by earliest next opening, then Close, then Complete,
            // then End. Any entry whose operate_result is 2 comes after all of those. Two entries
            // that both have operate_result 2 fall through to the state rules, and remaining ties
            // go by priority, highest first.
            if (x == null || y == null || x.ActivityData == null || y.ActivityData == null)
            {
                return 0;
            }
            if (x.ActivityData.operate_result == 2 || y.ActivityData.operate_result == 2)
            {
                if (x.ActivityData.operate_result != y.ActivityData.operate_result)
                {
                    if (y.ActivityData.operate_result == 2)
                    {
                        return -1;
                    }
                    if (x.ActivityData.operate_result == 2)
                    {
                        return 1;
                    }
                }
            }
            //结束显示 最后面
            if (y.ActiveState == E_UnionActivityState.End && x.ActiveState != E_UnionActivityState.End)
            {
                return -1;
            }
            else if (x.ActiveState == E_UnionActivityState.End && y.ActiveState != E_UnionActivityState.End)
            {
                return 1;
            }

            //完成次数显示
            if (y.ActiveState == E_UnionActivityState.Complete && x.ActiveState != E_UnionActivityState.Complete)
            {
                return -1;
            }
            else if (x.ActiveState == E_UnionActivityState.Complete && y.ActiveState != E_UnionActivityState.Complete)
            {
                return 1;
            }

            if (y.ActiveState == E_UnionActivityState.Close && x.ActiveState != E_UnionActivityState.Close)
            {
                return -1;
            }
            else if (x.ActiveState == E_UnionActivityState.Close && y.ActiveState != E_UnionActivityState.Close)
            {
                return 1;
            }

            if (x.ActiveState == E_UnionActivityState.OpenButTimeNotReady && y.ActiveState == E_UnionActivityState.OpenButTimeNotReady)
            {
                // An activity with no ActiveBaseData row keeps DateTime.MinValue and so sorts
                // before any with a known next opening.
                DateTime xStartTime = DateTime.MinValue;
                DateTime yStartTime = DateTime.MinValue;
                ActiveBaseData activeData = null;
                if (AData<ActiveBaseData>.Dict.TryGetValue(x.ActivityData.para_2, out activeData))
                {
                    // The next opening time comes from the general activity logic for the linked
                    // activity row.
                    xStartTime = CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(activeData);
                }
                if (AData<ActiveBaseData>.Dict.TryGetValue(y.ActivityData.para_2, out activeData))
                {
                    yStartTime = CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(activeData);
                }
                return xStartTime.CompareTo(yStartTime);
            }
            else if (x.ActiveState == E_UnionActivityState.OpenButTimeNotReady && y.ActiveState != E_UnionActivityState.OpenButTimeNotReady)
            {
                return 1;
            }
            else if (x.ActiveState != E_UnionActivityState.OpenButTimeNotReady && y.ActiveState == E_UnionActivityState.OpenButTimeNotReady)
            {
                return -1;
            }
            if (x.ActiveState == E_UnionActivityState.Open && y.ActiveState != E_UnionActivityState.Open)
            {
                return -1;
            }
            else if (y.ActiveState == E_UnionActivityState.Open && x.ActiveState != E_UnionActivityState.Open)
            {
                return 1;
            }
            return y.ActivityData.priority.CompareTo(x.ActivityData.priority);
        }

        //刷新公会头像数据
        private void RefreshUnionHeadInfo(CUnionInfo unionInfo)
        {
            // Only the union name is copied to our own sprite. Nothing happens when the union info
            // or the sprite is missing.
            if (unionInfo != null)
            {
                if (m_iMoudlePlay.World.Self != null)
                {
                    m_iMoudlePlay.World.Self.UnionName = unionInfo.UnionName;
                }
            }
        }

        //设置公会头像数据
        private void SetUnionHeadIconInfo(CUnionIconInfo unionIconInfo)
        {
            // Copies the floor id and mark name to our own sprite. World.Self must exist.
            if (unionIconInfo != null)
            {
                m_iMoudlePlay.World.Self.IconFloorId = unionIconInfo.m_nIconFloorId;
                m_iMoudlePlay.World.Self.IconMarkName = unionIconInfo.m_strIconMarkName;
            }
        }

        public int Getteach_times_teacher(int vipLevel = -1)
        {
            // A vipLevel of -1 means the player's current VIP level is used. For example,
            // teach_times_teacher 3 plus an inheritance_number of 1 gives 4.
            int nVipLevel = vipLevel;
            if (nVipLevel == -1)
            {
                nVipLevel = MoudlePlay.RoleInfo.VipLevel;
            }
            return UnionConfigData.GetData().teach_times_teacher + CTools.GetVipPrivilege(nVipLevel).inheritance_number;
        }

        //接收公会成员信息列表数据
        private void HandleUnionMemberInfoListDelegate(SResponseUnionMemberListMsg353 msg)
        {
            if (msg.memberInfo == null)
            {
                return;
            }


            // Without our own union info the whole message is ignored, even a list for another
            // union.
            if (m_playerUnionInfo == null)
            {
                return;
            }

            // Null entries are skipped. Listeners receive this local list, not m_unionMemberList,
            // even for our own union.
            List<CUnionMemberInfo> unionMemberList = new List<CUnionMemberInfo>();
            for (int i = 0; i < msg.memberInfo.Count; i++)
            {
                UnionMemberInfo aMemberInfo = msg.memberInfo[i];
                if (aMemberInfo != null)
                {
                    unionMemberList.Add(new CUnionMemberInfo(aMemberInfo));
                }
            }



            // Only the player's own union replaces the cached member list. Lists for other unions
            // are sorted and passed to listeners without being stored.
            if (msg.unionId == m_playerUnionInfo.UnionId)
            {
                if (m_unionMemberList == null)
                {
                    m_unionMemberList = new List<CUnionMemberInfo>();
                }
                else
                {
                    m_unionMemberList.Clear();
                }
                // Our own list keeps the message order. Only lists for other unions are sorted.
                m_unionMemberList.AddRange(unionMemberList);
                m_bChairmanCanLeavePosition = msg.chairmanLeavePosition;


            }
            else
            {
                unionMemberList.Sort(OtherUnionMemberInfoSort);
            }

            if (EventReceiveUnionMemberInfoList != null)
            {
                EventReceiveUnionMemberInfoList(msg.unionId, unionMemberList);
            }
        }

        private void HandleSSendDragonGroupPlatFormShowList(SSendDragonGroupPlatFormShowList851 msg)
        {
            // Cleared and refilled on each 851 message, and the cached list itself is handed to
            // listeners.
            if (m_unionDragonTeamList == null)
            {
                m_unionDragonTeamList = new List<CUnionDragonTeamInfo>();
            }
            else
            {
                m_unionDragonTeamList.Clear();
            }
            for (int i = 0; i < msg.result.showList.Count; i++)
            {
                m_unionDragonTeamList.Add(new CUnionDragonTeamInfo(msg.result.showList[i]));
            }

            if (EventReceiveUnionDragonGroupInfoList != null)
            {
                EventReceiveUnionDragonGroupInfoList(m_unionDragonTeamList);
            }
        }

        //刷新公会公告
        private void HandleUnionNoticeDelegate(SModifyUnionNoticeMsg351 msg)
        {
            // The notice is stored only when union info exists. The event passes the text read
            // back from the union info.
            if (m_playerUnionInfo != null)
            {
                m_playerUnionInfo.SetNotice(msg.unionNotice);
            }

            if (EventRefreshUnionNotice != null)
            {
                EventRefreshUnionNotice(m_playerUnionInfo.UnionNotice);
            }
        }

        //接收动态信息
        private void HandleUnionDynamicInfoDelegate(SResponseUnionDynamicInfoMsg349 msg)
        {
            if (m_playerUnionInfo != null)
            {
                m_playerUnionInfo.SetDynamicInfo(msg.dynamicInfo);
            }
            // The welcome flag is taken from every 349 message, even without union info.
            m_bPopUpWelcomePage = msg.isWelcome;
            if (m_playerUnionInfo != null)
            {
                // fhznum is stored as SubpresidentCount.
                m_playerUnionInfo.SubpresidentCount = msg.fhznum;
            }

            if (EventRefreshUnionInfoChange != null)
            {
                EventRefreshUnionInfoChange(m_playerUnionInfo);
            }
        }

        //退出公会成功
        private void HandleExitUnionSuccessDelegate(SResponseExitUnionMsg355 msg)
        {
            // A voluntary leave confirmed by the server clears the same state as a kick.
            ClearPlayerUnionInfo();
        }


        public void SendLeaveVoice()
        {
            // Asks the server to take us out of the union voice channel.
            CUnionVoiceInOrOut1441 messageBody = new CUnionVoiceInOrOut1441();
            messageBody.vtype = (int)UnionVoiceTypeEnum.UVT_LeaveUnionVoice;
            ATPackage.Instance.SendToServer(messageBody, MoudlePlay.Master.NetGame);
        }

        //清除角色公会信息数据
        private void ClearPlayerUnionInfo()
        {
            // The voice room is left before anything else, and the union UI is closed before the
            // cached data is dropped.
            if (MoudlePlay.SocialLogic.CheckInUnionVoice())
            {
                MoudlePlay.SocialLogic.LeaveRoom();
            }
            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);

            // The party and order modules reset their own data. These calls need Create to have
            // run.
            m_aPartyBuild.ResetData();
            m_aUnionOrder.ClearPlayerUnionInfo();

            // Only union info, the application lists and the member list are cleared. Invitations,
            // activity lists, building data and reward box data stay.
            m_playerUnionInfo = null;
            m_unionApplyInfoList = null;
            m_LocalUnionApplyList = null;
            m_unionMemberList = null;

            // Going through the property also recomputes the apply-member red point.
            IsNeedAgreeUnionApplyDisplay = false;

            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionAuditSetting, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionLoginAward, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionTechStudy, false);
            // Listeners run last, after every cached value and red point has been cleared.
            if (EventExitUnionSuccess != null)
            {
                EventExitUnionSuccess();
            }
        }

        //接收成员退出信息
        private void HandleMemberExitDelegate(BQuitUnionMsg357 msg)
        {
            //退出联盟
            m_nExitUnionType = msg.quitType;

            // The removal from the member list and its event happen for any role, our own
            // included.
            string name = msg.roleName;
            if (RemoveUnionMemberInList(msg.roleId))
            {
                if (EventRemoveUnionMember != null)
                {
                    EventRemoveUnionMember(msg.roleId);
                }
            }
            // Quit type 1 is a voluntary leave and type 2 is a kick. For our own role, a kick
            // clears the cached union state here. A voluntary leave clears it in the 355 handler
            // instead.
            switch (msg.quitType)
            {
                case 1:
                    // Quit type 1 shows the leave notice for any member. The extra cleanup below
                    // runs only when the member is us.
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090680), name), 0);
                    if (msg.roleId == m_iMoudlePlay.RoleInfo.RoleId)
                    {
                        m_iMoudlePlay.SocialLogic.RemovAllChatType(E_ChannelShowType.Family);
                        m_iMoudlePlay.LogicRedBag.RemoveAllGuildRedBag();
                        m_iMoudlePlay.LogicRedBag.RefilishRedPoint();
                        m_iMoudlePlay.LogicDungeon.ClearDungeon();
                        MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                    }
                    break;
                case 2:
                    if (msg.roleId == m_iMoudlePlay.RoleInfo.RoleId)    //踢出公会
                    {
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090911), name), 0);
                        ClearPlayerUnionInfo();
                        m_iMoudlePlay.SocialLogic.RemovAllChatType(E_ChannelShowType.Family);
                        m_iMoudlePlay.LogicRedBag.RemoveAllGuildRedBag();
                        m_iMoudlePlay.LogicRedBag.RefilishRedPoint();
                        m_iMoudlePlay.LogicDungeon.ClearDungeon();
                        MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                    }
                    break;
            }
        }

        //接收公会申请
        private void HandleReceiveApplyJoinUnionMsg(BApplyUnionMsg358 msg)
        {
            // Applications are merged into the local list by RoleId. A repeat replaces the old
            // entry, and a new role is appended.
            if (msg.applyInfo == null)
            {
                return;
            }

            if (m_LocalUnionApplyList == null)
            {
                m_LocalUnionApplyList = new List<CUnionApplyInfo>();
            }

            for (int i = 0; i < msg.applyInfo.Count; i++)
            {
                ApplyMemberInfo aMemberinfo = msg.applyInfo[i];
                if (aMemberinfo != null)
                {
                    CUnionApplyInfo aInfo = new CUnionApplyInfo(aMemberinfo);
                    bool bHaveInList = false;
                    for (int j = 0, count = m_LocalUnionApplyList.Count; j < count; j++)
                    {
                        if (m_LocalUnionApplyList[j].RoleId == aInfo.RoleId)
                        {
                            m_LocalUnionApplyList[j] = aInfo;
                            bHaveInList = true;
                            break;
                        }
                    }
                    if (!bHaveInList)
                    {
                        m_LocalUnionApplyList.Add(aInfo);
                    }
                }
            }
            // The display flag is only ever set to true here. The 869 handler and
            // ClearPlayerUnionInfo clear it.
            if (m_LocalUnionApplyList != null && m_LocalUnionApplyList.Count != 0)
            {
                IsNeedAgreeUnionApplyDisplay = true;
            }
            // Receiving an application drops the cached invitation list.
            m_ltUnionInvitationList = null;
        }

        //刷新公会申请列表
        private void HandleRefreshUnionApplyListMsg(SApplyUnionMsg871 msg)
        {
            if (msg.applyInfo == null)
            {
                return;
            }

            if (m_unionApplyInfoList == null)
            {
                m_unionApplyInfoList = new List<CUnionApplyInfo>();
            }
            m_unionApplyInfoList.Clear();
            for (int i = 0; i < msg.applyInfo.Count; i++)
            {
                ApplyMemberInfo aMemberinfo = msg.applyInfo[i];
                if (aMemberinfo != null)
                {
                    CUnionApplyInfo aInfo = new CUnionApplyInfo(aMemberinfo);
                    m_unionApplyInfoList.Add(aInfo);
                }
            }

            // The shown list is sorted newest first before the merge, so new roles are appended to
            // the local list in that order.
            m_unionApplyInfoList.Sort(ApplyInfoSort);

            if (m_LocalUnionApplyList == null)
            {
                m_LocalUnionApplyList = new List<CUnionApplyInfo>();
            }
            // An entry whose RoleId is already present replaces the existing one; others are
            // appended.
            for (int i = 0; i < m_unionApplyInfoList.Count; i++)
            {
                int nExistIndex = m_LocalUnionApplyList.FindIndex(p => p.RoleId == m_unionApplyInfoList[i].RoleId);
                if (nExistIndex >= 0)
                {
                    m_LocalUnionApplyList[nExistIndex] = m_unionApplyInfoList[i];
                }
                else
                {
                    m_LocalUnionApplyList.Add(m_unionApplyInfoList[i]);
                }
            }

            if (EventRefreshApplyJoinUnion != null)
            {
                EventRefreshApplyJoinUnion();
            }
        }


        //接收加入公会失败信息
        private void HandleDealUnionJoinApplyFailMsg(SHandleApplyFailMsg361 msg)
        {
            m_nCountByFailType = msg.failType;
            // Fail type 6 is a withdrawn application. The application lists are left unchanged,
            // and RemoveUnionApplyJoinInList also returns early while the stored type is 6.
            if (m_nCountByFailType == 6)  //表示点击撤销申请
            {
                return;
            }
            RemoveUnionApplyJoinInList(msg.roleId);
            if (EventRemoveApplyJoinUnion != null)
            {
                EventRemoveApplyJoinUnion(msg.roleId);
            }
        }

        //删除全部申请
        private void HandleRemoveUnionApplyMsg(BDeleteApplyUnionMsg869 msg)
        {
            // Each id removes at most one local entry, the first with that RoleId.
            for (int i = 0; i < msg.ids.Count; i++)
            {
                // j holds the count taken when the inner loop starts. The break right after
                // RemoveAt ends the loop before the shorter list is indexed again.
                for (int j = m_LocalUnionApplyList.Count, jCount = 0; jCount < j; jCount++)
                {
                    if (m_LocalUnionApplyList[jCount].RoleId == msg.ids[i])
                    {
                        m_LocalUnionApplyList.RemoveAt(jCount);
                        break;
                    }
                }
            }
            // The display flag is cleared only when no local application remains.
            if (m_LocalUnionApplyList.Count == 0)
            {
                IsNeedAgreeUnionApplyDisplay = false;
            }
        }

        //接收添加公会成员信息
        private void HandleAddUnionMemberMsg(SAddUnionMemberMsg362 msg)
        {
            CUnionMemberInfo memberInfo = new CUnionMemberInfo(msg.memberInfo);
            if (memberInfo == null)
            {
                return;
            }

            if (m_unionMemberList == null)
            {
                m_unionMemberList = new List<CUnionMemberInfo>();
            }
            // The new member is appended without checking for an existing entry with the same
            // RoleId.
            m_unionMemberList.Add(memberInfo);

            // The new member's application is removed from the application lists, unless the
            // stored fail type is 6.
            RemoveUnionApplyJoinInList(memberInfo.RoleId);

            if (EventUnionAddNewMember != null)
            {
                EventUnionAddNewMember(memberInfo);
            }
            if (EventRemoveApplyJoinUnion != null)
            {
                EventRemoveApplyJoinUnion(memberInfo.RoleId);
            }
            if (EventRefreshUnionInfoChange != null)
            {
                EventRefreshUnionInfoChange(m_playerUnionInfo);
            }
            // Text 90090576 is shown with the new member's name.
            m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090576), memberInfo.RoleName), 0);
        }

        //公会列表信息反馈
        private void HandleResponseUnionListMsg(SResponseUnionListMsg365 msg)
        {
            List<CUnionListInfo> unionInfoList = new List<CUnionListInfo>();
            // The reply's union list is read without a null check, so the message must carry one,
            // even an empty one.
            int nCount = msg.unionInfo.Count;
            for (int i = 0; i < nCount; i++)
            {
                UnionInfo unionInfo = msg.unionInfo[i];
                if (unionInfo != null)
                {
                    unionInfoList.Add(new CUnionListInfo(unionInfo));
                }
            }

            // An empty page shows notice 90095430. Because the count is 0, the paging window stays
            // where it was.
            if (nCount == 0)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90095430), 0);
            }

            m_unionListStartIndex += nCount;
            m_unionListEndIndex += nCount;

            if (EventRefreshUnionList != null)
            {
                EventRefreshUnionList(unionInfoList, E_UnionListType.Apply);
            }
        }

        //玩家公会职位改变
        private void HandleUnionPositionChange(BChangeUnionJobMsg366 msg)
        {
            CUnionMemberInfo memberInfo = GetUnionMemberInfoInList(msg.roleId);
            // A position change for a role not in the cached member list is ignored entirely,
            // including the union info update.
            if (memberInfo == null)
            {
                return;
            }
            memberInfo.SetMemberPosition(msg.job);
            // The position change is applied to the member entry and to the union info. When it
            // concerns our own role, the cached application list is cleared, since what we may see
            // can change with the new position.
            m_playerUnionInfo.SetPositionInfo(msg, msg.roleId == m_iMoudlePlay.World.Self.SpriteId);

            if (msg.roleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                if (m_unionApplyInfoList != null)
                {
                    m_unionApplyInfoList.Clear();
                }
            }

            if (EventUnionMemberInfoChange != null)
            {
                EventUnionMemberInfoChange(memberInfo);
            }

            // Each new position has its own notice text. E_UnionPositionType.President has none,
            // so no notice is shown for it.
            switch ((E_UnionPositionType)msg.job)
            {
                case E_UnionPositionType.Sub_President:
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090693), memberInfo.RoleName), 0);
                    break;
                case E_UnionPositionType.Normal:
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090694), memberInfo.RoleName), 0);
                    break;
                case E_UnionPositionType.Officer:
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90097064), memberInfo.RoleName), 0);
                    break;
                case E_UnionPositionType.UnionFirstLady:
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90097065), memberInfo.RoleName), 0);
                    break;
                case E_UnionPositionType.UnionFirstMan:
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90097066), memberInfo.RoleName), 0);
                    break;
            }
        }

        //搜索公会反馈
        private void HandleReceiveSearchUnionMsg(SSearchUnionMsg368 msg)
        {
            // A reply without a list raises nothing. Null entries in a list are skipped.
            if (msg.unionInfo == null)
            {
                return;
            }
            List<CUnionListInfo> infoList = new List<CUnionListInfo>();
            for (int i = 0; i < msg.unionInfo.Count; i++)
            {
                if (msg.unionInfo[i] != null)
                {
                    infoList.Add(new CUnionListInfo(msg.unionInfo[i]));
                }
            }

            if (EventSearchUnionInfo != null)
            {
                EventSearchUnionInfo(infoList);
            }
        }

        //公会详细信息
        private void HandleReceiveUnionDetailInfoMsg(SResponseUnionDetailInfo373 msg)
        {
            if (msg.unionDetailInfo == null)
            {
                return;
            }
            if (EventGetUnionDetailInfo != null)
            {
                EventGetUnionDetailInfo(new CUnionInfo(msg.unionDetailInfo));
            }
        }

        //邀请列表
        private void HandleReceiveInvitationInfoMsg(SResponseInviteMsg384 _GameData)
        {
            // Invitations are merged by union id. An existing one is replaced by a new object, and
            // others are appended.
            if (m_ltUnionInvitationList == null)
            {
                m_ltUnionInvitationList = new List<CUnionInvitationInfo>();
            }
            for (int j = _GameData.inviteInfo.Count, i = 0; i < j; i++)
            {
                bool bHaveInList = false;
                for (int k = 0; k < m_ltUnionInvitationList.Count; k++)
                {
                    if (m_ltUnionInvitationList[k].nUnionId == _GameData.inviteInfo[i].unionId)
                    {
                        bHaveInList = true;
                        m_ltUnionInvitationList[k] = new CUnionInvitationInfo(_GameData.inviteInfo[i]);
                        break;
                    }
                }
                if (!bHaveInList)
                {
                    CUnionInvitationInfo aInfo = new CUnionInvitationInfo(_GameData.inviteInfo[i]);
                    m_ltUnionInvitationList.Add(aInfo);
                }
            }
            if (EventUpdateInvitationList != null)
            {
                EventUpdateInvitationList();
            }

            // After the merge, the invite notice count is set to the full list size.
            m_iMoudlePlay.LogicRedPoint.CheckUnionInviteRedPoint();
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Invite, m_ltUnionInvitationList.Count);
        }

        //邀请入会成功
        private void HandleReceiveInviteJoinUnionMsg(SHandleInviteJoinUnionMsg386 _GameData)
        {
            // Types 0, 1 and 6 clear every invitation and the invite notice. Types 2, 3, 4 and 7
            // remove only the first invitation from this union. Any other type, negative ones
            // included, leaves the list alone.
            if (_GameData.type >= 0 && m_ltUnionInvitationList != null)
            {
                switch (_GameData.type)
                {
                    case 0:
                    case 1:
                    case 6:
                        m_ltUnionInvitationList.Clear();
                        m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Invite);
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 7:
                        for (int i = 0; i < m_ltUnionInvitationList.Count; i++)
                        {
                            if (m_ltUnionInvitationList[i] != null && m_ltUnionInvitationList[i].nUnionId == _GameData.unionId)
                            {
                                m_ltUnionInvitationList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            if (this.EventDelInvitationListUnion != null)
            {
                EventDelInvitationListUnion(_GameData.unionId, _GameData.type);
            }
            // The invite red point is turned off once no invitation remains. This handler never
            // turns it on.
            if (this.m_ltUnionInvitationList == null || m_ltUnionInvitationList.Count == 0)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionInvite, false);
            }
        }
        private void HandleCreateUnionSuccessMsg(SCreateUnionSuccessMsg434 _GameData)
        {
            // The welcome and audit-setting red points are updated for the new union.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWelcome);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionAuditSetting);
            if (EventCreateUnionSuccess != null)
            {
                EventCreateUnionSuccess();
            }
            // The cached invitations are dropped and the union UI function is opened.
            m_ltUnionInvitationList = null;
            m_iMoudlePlay.OpenFunction(E_UIForType.UI_Union);
            m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Invite);
            // Builds an analytics event named custom_social with the value key create_clan.
            CSDKAppsFlyerInfo mAppMsg = new CSDKAppsFlyerInfo();
            mAppMsg.strEventName = "custom_social";
            mAppMsg.strEventValuesKey = "create_clan";
            // The analytics event is sent only outside the editor.
            if (!Application.isEditor)
            {
                AndroidFunctionLinker.Instance.AppsFlyerEvent(mAppMsg);
            }
        }

        private void HandSUnionActiveJoinNumMsg919(SUnionActiveJoinNumMsg919 _data)
        {
            // Join counts apply only to the big list, and only after a 577 message has created it.
            if (this.m_unionBigActivityInfo == null)
            {
                return;
            }
            for (int i = 0; i < _data.unionActiveJoinNum.Count; i++)
            {
                for (int j = 0; j < m_unionBigActivityInfo.Count; j++)
                {
                    // Matches on ActivityData.iId. Ids with no entry are ignored, and only the
                    // first matching entry is updated.
                    if (m_unionBigActivityInfo[j].ActivityData.iId == _data.unionActiveJoinNum[i].activeId)
                    {
                        m_unionBigActivityInfo[j].Count_CurHaveJoined = _data.unionActiveJoinNum[i].num;
                        break;
                    }
                }
            }
        }

        private void HandleUnionActiveEnd(SUnionActiveEndMsg922 obj)
        {
            // Union activity 6 ends the party. Activity 7 only shows a notice.
            if (obj.unionActiveId == 6)
            {
                if (m_aPartyBuild != null)
                {
                    m_aPartyBuild.CloseParty();
                    m_aPartyBuild.ReplaceLastVitalityInfo();
                }
            }
            if (obj.unionActiveId == 7)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90095747);
            }
        }

        //改变公会形象
        public void SendChangeUnionIcon(CUnionIconInfo aIconInfo)
        {
            // Sends the floor id, mark name and floor colour. The reply is 1303.
            CEditUnionFloorIconMsg1302 aMsg = new CEditUnionFloorIconMsg1302();
            aMsg.floorId = aIconInfo.m_nIconFloorId;
            aMsg.markName = aIconInfo.m_strIconMarkName;
            aMsg.floorColorId = aIconInfo.m_nFloorColor;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        //改变公会形象反馈
        public void HandleReceiveChangeUnionIconMsg(SEditUnionFloorIconResultMsg1303 msg)
        {
            // A failed change leaves the sprite, the union info and the listeners untouched.
            if (!msg.result)
            {
                return;
            }
            CUnionIconInfo unionIconInfo = new CUnionIconInfo(msg.headInfo);
            SetUnionHeadIconInfo(unionIconInfo);
            m_playerUnionInfo.SetUnionIconInfo(unionIconInfo);
            if (EventChangeUnionIconInfo != null)
            {
                EventChangeUnionIconInfo(unionIconInfo);
            }
        }

        public void SendRequestUnionIconOpenList()
        {
            // The reply is 1692, whose id list is passed straight to EventRefreshUnionIconOpenIds.
            CRequestUnionIconOpenListMsg1691 aMsg = new CRequestUnionIconOpenListMsg1691();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleResponseUnionIconOpenListMsg(SResponseUnionIconOpenListMsg1692 obj)
        {
            if (EventRefreshUnionIconOpenIds != null)
            {
                this.EventRefreshUnionIconOpenIds(obj.unionIconOpenIds);
            }
        }

        //遍历会员列表移除第一个角色ID相同的会员列表
        private bool RemoveUnionMemberInList(int roleId)
        {
            // Removes only the first member with this role id. Null entries are skipped.
            int nMemberCount = m_unionMemberList == null ? 0 : m_unionMemberList.Count;
            removeUnionMemberIndex = 0;
            for (int i = 0; i < nMemberCount; i++)
            {
                CUnionMemberInfo memberInfo = m_unionMemberList[i];
                if (memberInfo != null)
                {
                    if (memberInfo.RoleId == roleId)
                    {
                        m_unionMemberList.RemoveAt(i);
                        removeUnionMemberIndex = i;
                        return true;
                    }
                }
            }
            return false;
        }

        //遍历申请列表移除第一个角色ID相同的会员列表
        private string RemoveUnionApplyJoinInList(int roleId)
        {
            // Returns the removed role's name only when the role was found in the shown list.
            // Every other path returns null.
            if (m_unionApplyInfoList == null)
            {
                return null;
            }
            if (m_nCountByFailType == 6)  //表示点击撤销申请
            {
                return null;
            }

            // A roleId of 0 stands for all shown applications. Their matches are removed from the
            // local list and the shown list is cleared.
            if (roleId == 0)
            {
                // The outer loop stops at once if the local list is null. Each shown entry removes
                // at most one local entry.
                for (int i = 0; i < m_unionApplyInfoList.Count; i++)
                {
                    if (m_LocalUnionApplyList == null)
                    {
                        break;
                    }
                    else
                    {
                        for (int j = 0; j < m_LocalUnionApplyList.Count; j++)
                        {
                            if (m_LocalUnionApplyList[j].RoleId == m_unionApplyInfoList[i].RoleId)
                            {
                                m_LocalUnionApplyList.Remove(m_LocalUnionApplyList[j]);
                                break;
                            }
                        }
                    }
                }
                m_unionApplyInfoList.Clear();
            }
            else
            {
                for (int i = 0; i < m_unionApplyInfoList.Count; i++)
                {
                    CUnionApplyInfo aInfo = m_unionApplyInfoList[i];
                    if (aInfo != null)
                    {
                        // When a match is found in the shown list, the method returns at once, so
                        // the local list keeps its entry for that role.
                        if (aInfo.RoleId == roleId)
                        {
                            m_unionApplyInfoList.RemoveAt(i);
                            return aInfo.RoleName;
                        }
                    }
                }
                // Reached only when the role was not in the shown list. The role's first local
                // entry is then removed.
                if (m_LocalUnionApplyList != null)
                {
                    for (int i = 0; i < m_LocalUnionApplyList.Count; i++)
                    {
                        if (m_LocalUnionApplyList[i].RoleId == roleId)
                        {
                            m_LocalUnionApplyList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            return null;
        }

        //遍历会员信息列表 查找会员信息
        private CUnionMemberInfo GetUnionMemberInfoInList(int roleId)
        {
            // Linear search by role id. Returns null when the list is null or has no such role.
            if (m_unionMemberList == null)
            {
                return null;
            }

            for (int i = 0; i < m_unionMemberList.Count; i++)
            {
                CUnionMemberInfo memberInfo = m_unionMemberList[i];
                if (memberInfo != null)
                {
                    if (memberInfo.RoleId == roleId)
                    {
                        return memberInfo;
                    }
                }
            }
            return null;
        }

        //获取公会职位信息
        public string GetUnionPositionString(E_UnionPositionType type)
        {
            // Positions outside the six listed cases return an empty string.
            string str = "";
            switch (type)
            {
                case E_UnionPositionType.President:
                    str = CTools.GetTextByStrID(90090610);
                    break;
                case E_UnionPositionType.Sub_President:
                    str = CTools.GetTextByStrID(90090611);
                    break;
                case E_UnionPositionType.Normal:
                    str = CTools.GetTextByStrID(90090612);
                    break;
                case E_UnionPositionType.Officer:
                    str = CTools.GetTextByStrID(90096476);
                    break;
                case E_UnionPositionType.UnionFirstLady:
                    str = CTools.GetTextByStrID(90096477);
                    break;
                case E_UnionPositionType.UnionFirstMan:
                    str = CTools.GetTextByStrID(90096478);
                    break;
                default:
                    break;
            }
            return str;
        }

        /// <summary>
        /// Returns to the first page, with UnionListRequestNum (20) unions per request.
        /// </summary>
        public void ResetUnionListStartIndex()
        {
            m_unionListStartIndex = 0;
            m_unionListEndIndex = UnionListRequestNum;
        }

        public void ResetUnionReviewLogIndex()
        {
            m_unionReviewLogStartIndex = 0;
            m_unionReviewLogEndIndex = 30;
        }

        /// <summary>
        /// Newest application first by RoleApplyTime. Equal times return 1, so the order of ties is
        /// not stable.
        /// </summary>
        private int ApplyInfoSort(CUnionApplyInfo a, CUnionApplyInfo b)
        {
            // For example, applications at times 200 and 100 are ordered 200 first, then 100.
            if (a != null && b != null)
            {
                if (a.RoleApplyTime > b.RoleApplyTime)
                {
                    return -1;
                }
                return 1;
            }
            return 0;
        }

        private int SelfUnionMemberInfoSort(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            // Lower week contribution comes first, and for equal week contribution, higher total
            // contribution comes first. For example, week 10 against week 20 returns -1, so the
            // member with 10 comes first. A pair equal in both returns 1.
            if (a != null && b != null)
            {
                if (a.RoleWeekContribution < b.RoleWeekContribution)
                {
                    return -1;
                }
                if (a.RoleWeekContribution == b.RoleWeekContribution && a.RoleTotalContribution > b.RoleTotalContribution)
                {
                    return -1;
                }
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Orders members by position ascending, then by power descending. Any pair in which a
        /// member has a position of 0 or below is treated as equal.
        /// </summary>
        private int OtherUnionMemberInfoSort(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a != null && b != null && a.RolePosition > 0 && b.RolePosition > 0)
            {
                if (a.RolePosition < b.RolePosition)
                {
                    return -1;
                }
                if (a.RolePosition == b.RolePosition && a.RolePower > b.RolePower)
                {
                    return -1;
                }
                return 1;
            }
            return 0;
        }

        public int GetUnionInvitationCount
        {
            get
            {
                // A null list counts as no invitations.
                if (m_ltUnionInvitationList == null)
                {
                    return 0;
                }
                return m_ltUnionInvitationList.Count;
            }
        }

        /// <summary>
        /// Counts members from the cached member list, so m_unionMemberList must have been filled
        /// by a member list message first.
        /// </summary>
        private int GetMemberCountByPosition(E_UnionPositionType position)
        {
            int nCount = 0;
            for (int i = 0; i < m_unionMemberList.Count; i++)
            {
                if (m_unionMemberList[i] != null)
                {
                    if (m_unionMemberList[i].RolePosition == (int)position)
                    {
                        nCount++;
                    }
                }
            }
            return nCount;
        }

        /// <summary>
        /// True when our own sprite's camp equals the given camp.
        /// </summary>
        private bool GetCampIsSame(int nOtherCamp)
        {
            return m_iMoudlePlay.World.Self.Camp == nOtherCamp;
        }

        /// <summary>
        /// 判断是否有公会 引导需求
        /// </summary>
        /// <returns></returns>
        public bool InUnion()
        {
            // Depends only on whether union info is cached. It turns true on the first 347 message
            // and false after ClearPlayerUnionInfo.
            if (m_playerUnionInfo != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是帮主（会长）
        /// </summary>
        public bool IsPresident()
        {
            // Compares the cached president id with our role id. Returns false without union info.
            if (playerUnionInfo == null) return false;
            if (playerUnionInfo.PresidentId == this.m_iMoudlePlay.RoleInfo.RoleId) return true;
            return false;
        }

        /// <summary>
        /// 判断是否是副帮
        /// </summary>
        public bool IsSubpresident()
        {
            if (playerUnionInfo == null) return false;
            // The result is whether our role id is in the union info's sub-president id list.
            return playerUnionInfo.UnionSubpresidentIdList.Contains(this.m_iMoudlePlay.RoleInfo.RoleId);
        }


        /// <summary>
        /// 判断是否是干部
        /// </summary>
        public bool IsOfficer()
        {
            if (playerUnionInfo == null) return false;
            // The result is whether our role id is in the union info's officer id list.
            return this.playerUnionInfo.UnionOfficerRoleIdsList.Contains(this.m_iMoudlePlay.RoleInfo.RoleId);
        }

        /// <summary>
        /// 转让会长
        /// </summary>
        public void SendChairmanPositionChangeMsg()
        {
            CGetChairmanPositionMsg980 msg = new CGetChairmanPositionMsg980();
            // Sends the cached union and president ids, so union info must be loaded. The reply is
            // 981.
            msg.unionId = this.playerUnionInfo.UnionId;
            msg.chairmanId = this.playerUnionInfo.PresidentId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleChairmanPositionChangeResult(SGetChairmanPositionResultMsg981 msg)
        {
            // Only a successful reply changes state, by clearing the chairman-can-leave flag.
            if (msg.result)
            {
                m_bChairmanCanLeavePosition = false;
            }
        }


        public bool CanEditNotice()
        {
            // Notice editing, audit settings, member adjustment and renaming need president or
            // sub-president. Inviting and handling applications also allow officers.
            return IsPresident() || IsSubpresident();
        }
        public bool CanSetAudit()
        {
            return IsPresident() || IsSubpresident();
        }
        public bool CanSdjustMembers()
        {
            return IsPresident() || IsSubpresident();
        }
        public bool CanInviteOthers()
        {
            return IsPresident() || IsSubpresident() || IsOfficer();
        }
        public bool CanDisposeApply()
        {
            return IsPresident() || IsSubpresident() || IsOfficer();
        }
        public bool CanChangeUnionName()
        {
            return IsPresident() || IsSubpresident();
        }

        public void SendRequestUnionBaseMsg(int nUnionId)
        {
            CRequestUnionBaseMsg559 msg = new CRequestUnionBaseMsg559();
            // The id goes into the message field uninoId. The reply is 560.
            msg.uninoId = nUnionId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        void HandleResponseUnionBaseMsg(SReponseUnionBaseMsg560 _gamedata)
        {
            // Only buildings already in allBuildingInfo are updated. Each gets its new level and a
            // new level-data lookup, and the update callback fires once per building. isMax is not
            // recomputed here.
            for (int i = 0; i < _gamedata.buildInfo.Count; i++)
            {
                if (allBuildingInfo.Find(p => p.BuildID == _gamedata.buildInfo[i].buildId) != null)
                {
                    allBuildingInfo.Find(p => p.BuildID == _gamedata.buildInfo[i].buildId).BuildingLevel = _gamedata.buildInfo[i].level;
                    GetTheNeedInfo(allBuildingInfo.Find(p => p.BuildID == _gamedata.buildInfo[i].buildId));
                    if (this.unionBuildingInfoUpdate != null)
                    {
                        unionBuildingInfoUpdate(_gamedata.buildInfo[i].buildId);
                    }
                }
            }
            // The tech skill info is refreshed once, after all buildings are updated.
            this.UnionTechStudy.BuildingRefreshTechSkillInfos();
        }

        public void SendRequestUnionPositionMsg()
        {
            CRequestUnionPositionMsg554 msg = new CRequestUnionPositionMsg554();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        void HandleResponseUnionPositionResultMsg(SRequestUnionPositionResultMsg555 _gamedata)
        {
            // Stored before the event, so listeners read the new value through LeastNumPosition.
            m_nLeastNumPosition = _gamedata.position;

            if (EventCreateUnionPosition != null)
            {
                EventCreateUnionPosition();
            }
        }

        //领取公会奖励
        public void SendRequestUnionForeigncurrencyMsg(int id)
        {
            CReceiveUnionFCMsg561 msg = new CReceiveUnionFCMsg561();
            // Sends the activity id. The 562 reply handler takes no action.
            msg.activityId = id;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        void HandleReceiveUnionForeigncurrencyMsg(SReceiveUnionFCResultMsg562 _gamedata)
        {

        }
        public void SendRequestUpdateActiveMsg(int id)
        {
            // The reply is 629, which replaces the matching entry in both activity lists.
            CRequestUnionActivityInfoMsg628 msg = new CRequestUnionActivityInfoMsg628();
            msg.activityId = id;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Replaces the matching entry in both lists with a fresh object. Code that holds the old
        /// CUnionActivityInfo instance will not see the change.
        /// </summary>
        public void HandleUpdateUnionActiveMsg(SResponseUnionActivityInfoMsg629 _gamedata)
        {
            if (_gamedata.activityInfo == null)
            {
                return;
            }
            CUnionActivityInfo aInfo = new CUnionActivityInfo(_gamedata.activityInfo);
            // Activity 10 restarts the order countdown the same way as in the 577 handler.
            if (aInfo.ActivityData.iId == 10)
            {
                this.UnionOrder.aUnionOrderInfo.nCurDownCount = _gamedata.activityInfo.time;
                this.UnionOrder.aUnionOrderInfo.CountDownEndTime = _gamedata.activityInfo.time + (int)m_iMoudlePlay.Master.CurServerTime;
            }
            // In each list, the first entry with the same ActiveId is replaced. An activity found
            // in neither list only raises the event.
            if (m_unionSmallActivityInfo != null)
            {
                for (int i = 0, count = m_unionSmallActivityInfo.Count; i < count; i++)
                {
                    if (m_unionSmallActivityInfo[i].ActiveId == _gamedata.activityInfo.activeId)
                    {
                        m_unionSmallActivityInfo[i] = aInfo;
                        break;
                    }
                }
            }

            if (m_unionBigActivityInfo != null)
            {
                for (int i = 0, count = m_unionBigActivityInfo.Count; i < count; i++)
                {
                    if (m_unionBigActivityInfo[i].ActiveId == _gamedata.activityInfo.activeId)
                    {
                        m_unionBigActivityInfo[i] = aInfo;
                        break;
                    }
                }
            }

            if (this.EventUpdateUnionActiveMsg != null)
            {
                EventUpdateUnionActiveMsg(aInfo);
            }
        }

        /// <summary>
        /// Applies the same state rules as the full activity message to entries whose para_2
        /// matches a changed activity. Only the first matching entry in each list is updated for
        /// each activity.
        /// </summary>
        public void UpdateUnionActiveByActiveInfo(List<CActivityInfo> ltActivityInfo)
        {
            if (ltActivityInfo == null)
            {
                return;
            }
            // Changed entries are collected first, and the events are raised only after both lists
            // have been updated.
            List<CUnionActivityInfo> ltChanged = new List<CUnionActivityInfo>();
            for (int i = 0; i < ltActivityInfo.Count; i++)
            {
                if (m_unionSmallActivityInfo != null)
                {
                    for (int j = 0, count = m_unionSmallActivityInfo.Count; j < count; j++)
                    {
                        if (this.m_unionSmallActivityInfo[j].ActivityData != null && this.m_unionSmallActivityInfo[j].ActivityData.para_2 == ltActivityInfo[i].nActivityId)
                        {
                            // VerifyActive runs on the general activity before its state is read,
                            // as in the 577 handler.
                            ltActivityInfo[i].VerifyActive();
                            if (ltActivityInfo[i].ButtonJumpType != null && ltActivityInfo[i].ButtonJumpType.ActivityState == E_ActivityState.Complete)
                                m_unionSmallActivityInfo[j].ActiveState = E_UnionActivityState.Complete;
                            else if (ltActivityInfo[i].ButtonJumpType != null && ltActivityInfo[i].ButtonJumpType.ActivityState == E_ActivityState.End)
                                m_unionSmallActivityInfo[j].ActiveState = E_UnionActivityState.End;
                            else if (ltActivityInfo[i].IsOpen && (ltActivityInfo[i].ActCanEnter || ltActivityInfo[i].aActiveData.activity_type == 1))
                                m_unionSmallActivityInfo[j].ActiveState = E_UnionActivityState.Open;
                            else if (ltActivityInfo[i].IsOpen && !ltActivityInfo[i].ActCanEnter)
                                m_unionSmallActivityInfo[j].ActiveState = E_UnionActivityState.OpenButTimeNotReady;
                            else
                                m_unionSmallActivityInfo[j].ActiveState = E_UnionActivityState.Close;

                            ltChanged.Add(m_unionSmallActivityInfo[j]);
                            break;
                        }
                    }
                }

                if (m_unionBigActivityInfo != null)
                {
                    for (int j = 0, count = m_unionBigActivityInfo.Count; j < count; j++)
                    {
                        if (this.m_unionBigActivityInfo[j].ActivityData != null && this.m_unionBigActivityInfo[j].ActivityData.para_2 == ltActivityInfo[i].nActivityId)
                        {
                            // A big-list entry whose activity is not open is set to Close
                            // directly. It is not added to ltChanged, so no update event is raised
                            // for it.
                            if (!ltActivityInfo[i].IsOpen)
                            {
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.Close;
                                break;
                            }
                            ltActivityInfo[i].VerifyActive();
                            if (ltActivityInfo[i].ButtonJumpType != null && ltActivityInfo[i].ButtonJumpType.ActivityState == E_ActivityState.Complete)
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.Complete;
                            else if (ltActivityInfo[i].ButtonJumpType != null && ltActivityInfo[i].ButtonJumpType.ActivityState == E_ActivityState.End)
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.End;
                            else if (ltActivityInfo[i].IsOpen && (ltActivityInfo[i].ActCanEnter || ltActivityInfo[i].aActiveData.activity_type == 1))
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.Open;
                            else if (ltActivityInfo[i].IsOpen && !ltActivityInfo[i].ActCanEnter)
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.OpenButTimeNotReady;
                            else
                                m_unionBigActivityInfo[j].ActiveState = E_UnionActivityState.Close;

                            ltChanged.Add(m_unionBigActivityInfo[j]);
                            break;
                        }
                    }
                }
            }



            for (int i = 0; i < ltChanged.Count; i++)
            {
                if (this.EventUpdateUnionActiveMsg != null)
                {
                    EventUpdateUnionActiveMsg(ltChanged[i]);
                }
            }

            // The small-activity red point is recomputed after every call, even when nothing
            // matched.
            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
        }

        public void SendRequestUnionVisitListMsg(int position)
        {
            CRequestUnionVisitListMsg569 msg = new CRequestUnionVisitListMsg569();
            // Sends the requested position with the current visit start index. The reply is 570.
            msg.position = position;
            msg.startIndex = m_unionListVisitStartIndex;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleResponseUnionVisitListResultMsg(SResponseUnionVisitListResultMsg570 msg)
        {


            List<CUnionListInfo> unionInfoList = new List<CUnionListInfo>();

            for (int i = 0; i < msg.unionInfo.Count; i++)
            {
                UnionInfo unionInfo = msg.unionInfo[i];
                if (unionInfo != null)
                {
                    unionInfoList.Add(new CUnionListInfo(unionInfo));
                }
            }
            // The visit list uses only a start index. It moves forward by the count received, and
            // listeners are skipped when the page is empty.
            m_unionListVisitStartIndex += msg.unionInfo.Count;
            if (EventRefreshUnionVisitListInfo != null && unionInfoList.Count > 0)
            {
                EventRefreshUnionVisitListInfo(unionInfoList, E_UnionListType.Visit);
            }
        }

        public void ResetUnionListVisitStartIndex()
        {
            m_unionListVisitStartIndex = 0;
        }

        public void SetUnionListVisitStartIndex(int index)
        {
            m_unionListVisitStartIndex = index;
        }

        public void SendRequestVisitUnionBaseMsg(int unionId, int ticket)
        {
            CVisitUnionBaseMsg585 msg = new CVisitUnionBaseMsg585();
            // Sends the union id and ticket. Entering the base comes back as 590.
            msg.unionId = unionId;
            msg.ticket = ticket;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleResponseSingleUnionInfoMsg(SResponseSingleUnionInfoMsg586 msg)
        {
            // A reply without union info raises nothing. Otherwise one visit list item is
            // refreshed.
            if (msg.unionInfo == null)
            {
                return;
            }

            if (EventRefreshUnionListOneItem != null)
            {
                EventRefreshUnionListOneItem(new CUnionListInfo(msg.unionInfo), E_UnionListType.Visit);
            }
        }

        public void SendChangeUnionPositionMsg(int position)
        {
            // The reply is 550, which writes the new position into the home land info.
            CChangeUnionPositionMsg549 msg = new CChangeUnionPositionMsg549();
            msg.position = position;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleChangeUnionPositionResultMsg(SChangeUnionPositionResultMsg550 _gamedata)
        {
            // _mUnionHomeLandInfo must be set, because the value is written into it directly.
            _mUnionHomeLandInfo.UnionPosition = _gamedata.position;
            if (EventRefreshUnionPositionMsg != null)
            {
                EventRefreshUnionPositionMsg(_gamedata.position);
            }
        }

        public void SendFixUnionTicketMsg(int ticket)
        {
            CFixUnionTicketMsg551 msg = new CFixUnionTicketMsg551();
            // The reply is 552, which writes the new ticket into the home land info.
            msg.ticket = ticket;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleFixUnionTicketResult(SFixUnionTicketResultMsg552 _gamedata)
        {
            _mUnionHomeLandInfo.UnionTicket = _gamedata.ticket;
            if (EventRefreshUnionTicketMsg != null)
            {
                EventRefreshUnionTicketMsg(_gamedata.ticket);
            }
        }

        //申请入会
        public void SendApplyAddUnionMsg(int unionId)
        {
            // Applying is refused with notice 90095713 while the union UI function is not open,
            // and no message is sent then.
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Union))
            {
                m_iMoudlePlay.ShowNotice(90095713);
                return;
            }
            CApplyAddUnionMsg359 msg = new CApplyAddUnionMsg359();
            msg.unionId = unionId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        void HandleAddUnionUnionResultMsg(SAddUnionResultMsg593 _gamedata)
        {
            // Only a successful reply shows notice 90090578 and raises the event. A failure does
            // nothing here.
            if (_gamedata.flag)
            {
                m_iMoudlePlay.ShowNotice(90090578);
                if (EventSendApplyJoinUniono != null)
                {
                    EventSendApplyJoinUniono(_gamedata.unionId);
                }
            }
        }

        //发公告
        public void SendUnionPublicityMsg(string strMsg)
        {
            CUnionPublicityInfo772 msg = new CUnionPublicityInfo772();
            // checkContent is a fixed literal, and the publicity text goes in pcontent. The reply
            // is 773.
            msg.checkContent = "aaa";
            msg.pcontent = strMsg;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        //公会公告反馈结果
        public void HandleUnionPublicityResultMsg(SUnionPublicityInfo773 _gamedata)
        {
            if (_gamedata.result)
            {
                // A success counts one use and starts the cooldown from the current server time.
                // UnionPunlicityNum and UnionPublicityCDTime then read these values.
                this.m_nUnionPublicityNum++;
                this.m_nUnionPublicityCDTime = (int)m_iMoudlePlay.Master.CurServerTime;
                if (EventUnionPublicityResultMsg != null)
                {
                    EventUnionPublicityResultMsg();
                }
                m_iMoudlePlay.ShowNotice(90095712);
            }
        }

        public delegate void DelegateOnCHangeVoiceAnchor();
        public DelegateOnCHangeVoiceAnchor OnChangeVoiceAnchor;

        public delegate void DelegateOnChangeVoicePlayerNum();
        public DelegateOnChangeVoicePlayerNum OnChangeVoicePlayerNumEvt;

        private void OnBUnionVoiceNumChange(BUnionVoiceNumChange1442 msg)
        {
            // The room player count is stored only while in a union, but the listeners run
            // regardless.
            if (this.playerUnionInfo != null)
            {
                playerUnionInfo.SetCurrVoiceRoomPlayerNum(msg.curNum);
            }
            if (OnChangeVoicePlayerNumEvt != null)
            {
                OnChangeVoicePlayerNumEvt();
            }
        }

        public void SendCVoiceUnionMemberList()
        {
            CVoiceUnionMemberList1340 msg = new CVoiceUnionMemberList1340();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void OnSVoiceUnionMemberList(SVoiceUnionMemberList1341 msg)
        {
            // The online voice member list is stored and the voice settings window is opened, both
            // only while in a union.
            if (this.playerUnionInfo != null)
            {
                playerUnionInfo.SetCurrOnlineMemberList(msg.members);
                if (!CGameMaster.Instance.MoudlePlay.UnionVoiceSettingLogic.IsShowing)
                {
                    CGameMaster.Instance.MoudlePlay.UnionVoiceSettingLogic.Open();
                }
            }
        }

        public void SendCChangeVoiceMemberState(List<int> ltAnchorList)
        {
            CVoiceUnionMemberUp1342 msg = new CVoiceUnionMemberUp1342();
            // Role ids are copied one by one into the message. The result comes back as 1343.
            for (int i = 0; i < ltAnchorList.Count; i++)
                msg.roleIds.Add(ltAnchorList[i]);

            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void OnBVoiceUnionMemberUpResult(BVoiceUnionMemberUpResult1343 msg)
        {
            // The anchor list is stored only while in a union. The listeners run either way.
            if (this.playerUnionInfo != null)
            {
                this.playerUnionInfo.SetCurrVoiceAnchorList(msg.upMembers);
            }
            if (OnChangeVoiceAnchor != null)
                OnChangeVoiceAnchor();
        }

        public void SendCVoiceUnionMemberInvitation()
        {
            CVoiceUnionMemberInvitation1344 msg = new CVoiceUnionMemberInvitation1344();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void OnBVoiceUnionMemberInvitation(BVoiceUnionMemberInvitation1345 msg)
        {
            // Mic, speaker and room membership are checked when the invitation arrives. If any is
            // off, a confirm box is shown. Its callback turns on only the ones that were off, in
            // the order mic, speaker, room, using the flags captured here.
            bool bNeedOpenMic = false;
            if (!CGameMaster.Instance.MoudlePlay.SocialLogic.GetMicState())
            {
                bNeedOpenMic = true;
            }

            bool bNeedOpenSpeaker = false;
            if (!CGameMaster.Instance.MoudlePlay.SocialLogic.GetSpeaker())
            {
                bNeedOpenSpeaker = true;
            }

            bool bNeedJoinRoom = false;
            if (!CGameMaster.Instance.MoudlePlay.SocialLogic.CheckInUnionVoice())
            {
                bNeedJoinRoom = true;
            }

            // Nothing is shown when all three are already on.
            if (bNeedJoinRoom || bNeedOpenMic || bNeedOpenSpeaker)
            {
                CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90098991, msg.inviterName), () =>
                    {
                        Debug.Log("点击左侧按钮");
                        if (bNeedOpenMic)
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.OpenMic();
                        }
                        if (bNeedOpenSpeaker)
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.OpenSpeaker();
                        }
                        if (bNeedJoinRoom)
                        {
                            CGameMaster.Instance.MoudlePlay.SocialLogic.JoinCurrUnionRoom();
                        }
                        return;
                    }, null, "");
            }
        }

        public void SendCVoiceUnionMemberSpeaker()
        {
            // The reply is 1347, which is handled the same way as the 1343 broadcast.
            CVoiceUnionMemberSpeaker1346 msg = new CVoiceUnionMemberSpeaker1346();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void OnSVoiceUnionMemberSpeaker(SVoiceUnionMemberSpeaker1347 msg)
        {
            if (this.playerUnionInfo != null)
            {
                this.playerUnionInfo.SetCurrVoiceAnchorList(msg.upMembers);
            }
            if (OnChangeVoiceAnchor != null)
                OnChangeVoiceAnchor();
        }

        //公会自动审批
        public void SendUnionJoinLimitMsg(int _limitLevel, bool _autoJoin)
        {
            if (m_playerUnionInfo == null)
            {
                return;
            }
            // The requested settings are kept until the server replies, because the 771 reply
            // carries only a result flag. A second request sent before that reply overwrites them.
            _tempLimitLevel = _limitLevel;
            _tempAutoJoin = _autoJoin;
            CUnionLimitInfo770 msg = new CUnionLimitInfo770();
            msg.unionId = m_playerUnionInfo.UnionId;
            msg.limitLevel = _limitLevel;
            msg.isAutoJoin = _autoJoin;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleUnionJoinLimitMsg(SUnionLimitInfo771 obj)
        {
            if (obj.result)
            {
                bool bIsNeedRefresh = PopupWelcomePage;
                // On success, the join limit kept by SendUnionJoinLimitMsg is applied to the union
                // info and notice 90095437 is shown.
                m_playerUnionInfo.SetJoinLimit(_tempLimitLevel, _tempAutoJoin);
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90095437), 0);
                if (EventUnionAuditResultMsg != null)
                {
                    EventUnionAuditResultMsg();
                }
            }
        }

        public int GetUnionBuildLevelByID(int nUnionBuildId)
        {
            // Returns 0 when the building is not found, which includes the time before the first
            // 347 message.
            if (allBuildingInfo != null)
            {
                for (int i = 0; i < allBuildingInfo.Count; i++)
                {
                    if (allBuildingInfo[i] != null)
                    {
                        if (allBuildingInfo[i].BuildID == nUnionBuildId)
                        {
                            return allBuildingInfo[i].BuildingLevel;
                        }
                    }
                }
            }
            return 0;
        }

        //判断是否满足建筑等级
        public bool IsMeetUnionBuildLevel(int nUnionBuildId, int nLevel)
        {
            // With id -1 every building is checked: any building below nLevel gives false,
            // otherwise the result is true. With a specific id, for example building 2 at level 3,
            // a request for level 4 gives false and level 3 gives true. An id not in the list
            // gives true.
            if (allBuildingInfo != null)
            {
                for (int i = 0; i < allBuildingInfo.Count; i++)
                {
                    if (allBuildingInfo[i] != null)
                    {
                        if (nUnionBuildId == -1 || allBuildingInfo[i].BuildID == nUnionBuildId)
                        {
                            if (nLevel > allBuildingInfo[i].BuildingLevel)
                            {
                                return false;
                            }
                            if (allBuildingInfo[i].BuildID == nUnionBuildId)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Join limit values kept between SendUnionJoinLimitMsg and the 771 reply.
        /// </summary>
        private bool _tempAutoJoin;
        private int _tempLimitLevel;

        void HandleJoinUnionMsg(SJoinUnionMsg592 msg)
        {
            // Joining updates the welcome red point and drops the cached invitations and the
            // invite notice. A joinType of 1 also opens the union UI function.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWelcome);
            m_ltUnionInvitationList = null;
            if (msg.joinType == 1)
            {
                m_iMoudlePlay.OpenFunction(E_UIForType.UI_Union);
            }
            m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Invite);
        }

        void HandleEnterUnionBaseMsg(SEnterUnionBaseMsg590 _gamedata)
        {
            m_nVisitWorldId = _gamedata.worldId;
            m_nVisitUnionId = _gamedata.unionId;
            // Visit time is stored as an end tick so that VisitEndTime can count down without
            // further messages.
            m_nVisitEndTime = _gamedata.lastTime + CTools.TickCount();
            m_nVisitGatherNum = _gamedata.gatherNum;
            if (EventRefreshEnterUnionBaseMsg != null)
            {
                EventRefreshEnterUnionBaseMsg();
            }
        }

        void HandleUnionGatherResultMsg(SUnionGatherResultMsg594 msg)
        {
            // The gather count replaces the one from the 590 message.
            m_nVisitGatherNum = msg.gatherNum;

            if (EventRefreshGatherResultMsg != null)
            {
                EventRefreshGatherResultMsg(msg.gatherNum);
            }
        }

        public void CheckUnionRedPoint()
        {
            m_iMoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
        }
        /// <summary>
        /// Created in the constructor, and recreated by the 848 handler if null. Holds the teaching
        /// counts, the partner role and the pending requests.
        /// </summary>
        private CUnionTeachInfo m_oUnionTeachInfo;
        public CUnionTeachInfo UnionTeachInfo
        {
            get { return m_oUnionTeachInfo; }
        }
        /// <summary>
        /// Several names share one value: MemberGive and eToTeacherReq equal E_Teacher, MemberGet
        /// and eToTrainEenrgyReq equal E_Student, and Default and eNull equal E_None. Comparisons
        /// between these aliases therefore succeed.
        /// </summary>
        public enum UnionTeachType
        {
            E_None,
            E_Teacher,
            E_Student,
            MemberGive = E_Teacher,
            MemberGet = E_Student,
            Default = E_None,
            eNull = E_None,
            eToTeacherReq = E_Teacher,
            eToTrainEenrgyReq = E_Student,
        }
        /// <summary>
        /// Returns a role only for another member who is online. A teacher or student result also
        /// requires that member's NTranNum and our own TeacherTimes to both be above zero.
        /// </summary>
        public UnionTeachType GetTeachType(CUnionMemberInfo _info)
        {
            if (_info != null && _info.RoleIsOnLine && _info.RoleId != m_iMoudlePlay.RoleInfo.RoleId)
            {
                // The level gap is our role level minus the member's, so a positive gap means our
                // role is higher.
                int leverDifferenceValue = this.m_iMoudlePlay.RoleInfo.RoleLevel - _info.RoleLvl;
                // Only the sign of the peak-level gap is kept here. Its size is applied in whole
                // steps of 5 on the next line.
                int peakLevelDifferenceValue = (this.m_iMoudlePlay.RoleInfo.RolePeakLevel - _info.RolePeakLvl) > 0 ? 1 : -1;
                // Every started block of 5 peak levels counts as one level. For example, a peak
                // gap of +12 gives ceil(12/5)=3. Self level 80 against 70 then gives a difference
                // of 10+3=13. Equal peak levels add 0, because Abs(0) is 0 whatever the sign.
                int alreadyHavePeakLevelDifferenceValue = (int)Math.Ceiling((Math.Abs(this.m_iMoudlePlay.RoleInfo.RolePeakLevel - _info.RolePeakLvl) / 5f)) * peakLevelDifferenceValue;
                int differenceValue = leverDifferenceValue + alreadyHavePeakLevelDifferenceValue;
                // IsTeacher is checked first, so with a teach_leveldis of 0 a difference of 0
                // gives a teacher rather than a student.
                if (this.IsTeacher(differenceValue))
                {
                    if (_info.NTranNum > 0 && this.m_oUnionTeachInfo.TeacherTimes > 0)
                    {
                        return UnionTeachType.E_Teacher;
                    }
                }
                else if (this.IsStudent(differenceValue))
                {
                    if (_info.NTranNum > 0 && this.m_oUnionTeachInfo.TeacherTimes > 0)
                    {
                        return UnionTeachType.E_Student;
                    }
                }
            }
            return UnionTeachType.E_None;
        }

        private bool IsStudent(int _differenceValue)
        {
            // A member counts as a student when the difference is at least teach_leveldis in the
            // negative direction, for example -13 with a threshold of 10.
            if (_differenceValue <= 0 && _differenceValue <= -UnionConfigData.GetData().teach_leveldis)
            {
                return true;
            }
            return false;
        }
        private bool IsTeacher(int _differenceValue)
        {
            // A member counts as a teacher when the difference is at least teach_leveldis, for
            // example 13 with a threshold of 10. Differences inside the band give E_None.
            if (_differenceValue >= 0 && _differenceValue >= UnionConfigData.GetData().teach_leveldis)
            {
                return true;
            }
            return false;
        }
        public void HandleSUpdateTranNumMsg848(SUpdateTranNumMsg848 _msg)
        {
            // TeacherTimes is replaced by the tranNum from the message, and the small-activity red
            // point is recomputed.
            if (this.m_oUnionTeachInfo == null)
            {
                m_oUnionTeachInfo = new CUnionTeachInfo();
            }
            m_oUnionTeachInfo.TeacherTimes = _msg.tranNum;

            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
        }
        public void SendCInviteIsBeTranMsg824(int _roleId, int bTran)
        {
            CInviteIsBeTranMsg824 msg = new CInviteIsBeTranMsg824();
            // isTran is sent as an int. The reply is 804.
            msg.roleId = _roleId;
            msg.isTran = bTran;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        private void HandleSInviteIsBeTranResultMsg804(SInviteIsBeTranResultMsg804 _msg)
        {
            if (_msg.unionMemberInfo == null)
            {
                return;
            }
            // The matching member entry is replaced by a new object, so code holding the old entry
            // does not see the update. m_unionMemberList must be loaded. The event fires even if
            // no entry matched.
            CUnionMemberInfo info = new CUnionMemberInfo(_msg.unionMemberInfo);
            for (int i = 0, count = this.m_unionMemberList.Count; i < count; i++)
            {
                if (this.m_unionMemberList[i].RoleId == _msg.unionMemberInfo.roleId)
                {
                    this.m_unionMemberList[i] = info;
                    break;
                }
            }
            if (this.EventInviteIsBeTranResult != null)
            {
                EventInviteIsBeTranResult(info);
            }
        }
        public Action<bool> EvtSAcceptIsBeTranResultMsg;
        public System.Action<CUnionTeachApplyMemberInfo> EvtSRemoveInvateTranMsg826Msg;

        /// <summary>
        /// At most one pending apply entry is kept per role, and a repeat replaces the older one.
        /// The notice count follows the list size.
        /// </summary>
        private void HandleSBInviteTranMsg805(SBInviteTranMsg805 _msg)
        {
            CUnionTeachApplyMemberInfo info = this.m_oUnionTeachInfo.ApplyMemberInfoList.Find(p => p.m_iRoleId == _msg.roleId);
            if (info != null)
            {
                this.m_oUnionTeachInfo.ApplyMemberInfoList.Remove(info);
            }
            info = new CUnionTeachApplyMemberInfo(_msg);
            this.m_oUnionTeachInfo.ApplyMemberInfoList.Add(info);

            this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachApply, this.m_oUnionTeachInfo.ApplyMemberInfoList.Count);
        }

        public void HandleSBInviteTranMsg805_Test()
        {
            // Builds an 805-shaped request from our own role info and appends it without the
            // duplicate check that the 805 handler applies.
            SBInviteTranMsg805 baseMsg = new SBInviteTranMsg805();
            baseMsg.roleId = m_iMoudlePlay.RoleInfo.RoleId;
            baseMsg.roleLevel = m_iMoudlePlay.RoleInfo.RoleLevel;
            baseMsg.rolePeakLevel = m_iMoudlePlay.RoleInfo.RolePeakLevel;
            baseMsg.tranNum = 2;
            baseMsg.beTranNum = 2;
            baseMsg.roleName = m_iMoudlePlay.RoleInfo.RoleName;
            baseMsg.isTran = 0;
            CUnionTeachApplyMemberInfo testInfo = new CUnionTeachApplyMemberInfo(baseMsg);
            this.m_oUnionTeachInfo.ApplyMemberInfoList.Add(testInfo);
            this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachApply, this.m_oUnionTeachInfo.ApplyMemberInfoList.Count);
        }
        public void SendCAcceptIsBeTranMsg806(int _roleId)
        {
            // The reply is 807.
            CAcceptIsBeTranMsg806 msg = new CAcceptIsBeTranMsg806();
            msg.roleId = _roleId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        private void HandleSAcceptIsBeTranResultMsg807(SAcceptIsBeTranResultMsg807 _msg)
        {
            // On failure the pending request from that role is dropped and the notice count is
            // updated. On success the request stays in the list. The event reports the result
            // either way.
            if (!_msg.result)
            {
                CUnionTeachApplyMemberInfo info = this.m_oUnionTeachInfo.ApplyMemberInfoList.Find(p => p.m_iRoleId == _msg.roleId);
                if (info != null)
                {
                    this.m_oUnionTeachInfo.ApplyMemberInfoList.Remove(info);
                    this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachApply, this.m_oUnionTeachInfo.ApplyMemberInfoList.Count);
                }
            }
            if (this.EvtSAcceptIsBeTranResultMsg != null)
            {
                this.EvtSAcceptIsBeTranResultMsg(_msg.result);
            }
        }
        /// <summary>
        /// Both sides of a mentoring session face fixed map directions. The teacher side (isBeTran
        /// 0) faces 45 and the other faces 225. The teaching pose starts as soon as the model body
        /// exists, or on the body-loaded event otherwise.
        /// </summary>
        private void HandleSStartTranMsg808(SStartTranMsg808 _msg)
        {
            // Our own sprite enters the teaching state for every 808 message, whichever role the
            // message names.
            m_iMoudlePlay.World.Self.isInUnionTeachingState = true;
            m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_UnionTeach);
            if (_msg.roleId == m_iMoudlePlay.RoleInfo.RoleId)
            {
                m_iMoudlePlay.UnionTeachingLogic.Open(_msg.isBeTran == 0, _msg.remainingTime, _msg.otherRoleId, _msg.isInit);
                TeachEventBodyLoaded();
                // The partner's role id is kept for the friend request offered when teaching ends.
                m_oUnionTeachInfo.m_iTeachRoelId = _msg.otherRoleId;
                Quaternion roleTranslate = Quaternion.identity;
                int mapDir = _msg.isBeTran == 0 ? 45 : 225;
                RENLABEX.Map.MapConfig.Instance.ToClient(mapDir, ref roleTranslate);
                m_iMoudlePlay.World.Self.EularAngle = roleTranslate.eulerAngles;
                if (!m_iMoudlePlay.World.Self.ModelComponent.HaveBody)
                {
                    m_iMoudlePlay.World.Self.ModelComponent.EventBodyLoaded += m_iMoudlePlay.World.Self.ModelComponent.TeachEventBodyLoaded;
                }
                else
                {
                    m_iMoudlePlay.World.Self.ModelComponent.TeachEventBodyLoaded();
                }
            }
            else
            {
                CSprite otherSprite = m_iMoudlePlay.World.GetSprite(_msg.roleId);
                if (otherSprite != null)
                {
                    Quaternion roleTranslate = Quaternion.identity;
                    int mapDir = _msg.isBeTran == 0 ? 45 : 225;
                    RENLABEX.Map.MapConfig.Instance.ToClient(mapDir, ref roleTranslate);
                    otherSprite.EularAngle = roleTranslate.eulerAngles;
                    if (!otherSprite.ModelComponent.HaveBody)
                    {
                        otherSprite.ModelComponent.EventBodyLoaded += otherSprite.ModelComponent.TeachEventBodyLoaded;
                    }
                    else
                    {
                        otherSprite.ModelComponent.TeachEventBodyLoaded();
                    }
                }
            }
            // The teach member window is closed in every case.
            m_iMoudlePlay.UiUnionTeachMemberLogic.Close();
        }
        private void TeachEventBodyLoaded()
        {
            // Closes the union UI. The skill bar and joystick are each hidden for teaching only
            // when shown and when their show-or-hide delegate is set.
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
            if (m_iMoudlePlay.UIMainSkill.IsShowing &&
                m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
            {
                m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enTeaching, false);
            }
            if (m_iMoudlePlay.UIJoyStick.IsShowing &&
                m_iMoudlePlay.UIJoyStick.EvtShowOrHide != null)
            {
                m_iMoudlePlay.UIJoyStick.EvtShowOrHide(UiJoyStickLogic.ShowOrHideLogicType.enTeaching, false);
            }
        }

        public void HandleSStartTranMsg808_Test()
        {
            // Runs the real 808 handler with partner id 1 and no remaining time.
            SStartTranMsg808 itemInfo = new SStartTranMsg808();
            itemInfo.otherRoleId = 1;
            itemInfo.remainingTime = 0;
            HandleSStartTranMsg808(itemInfo);
        }
        /// <summary>
        /// Dismounting, stopping follow and turning off auto fight are all sent before teaching
        /// begins, so the role stays in place.
        /// </summary>
        private void HandleSTranAfterMsg866(STranAfterMsg866 _msg)
        {
            if (m_iMoudlePlay.World.SelfController.RideActor)
            {
                CRideOrNoMountMsg528 ddbaseMsg = new CRideOrNoMountMsg528();
                ATPackage.Instance.SendToServer(ddbaseMsg, m_iMoudlePlay.Master.NetGame);
            }

            if (m_iMoudlePlay.TeamLogic.IsFollowed)
            {
                m_iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
            }
            m_iMoudlePlay.LogicAutoFight.FightAutoing = false;
            CSyncOnHookStateMsg633 baseMsg = new CSyncOnHookStateMsg633();
            baseMsg.onHookState = false;
            ATPackage.Instance.SendToServer(baseMsg, m_iMoudlePlay.Master.NetGame);
        }
        private void HandleSRemoveInvateTranMsg826(SRemoveInvateTranMsg826 _msg)
        {
            // Only a request that is still pending triggers the notice update and the event.
            CUnionTeachApplyMemberInfo info = this.m_oUnionTeachInfo.ApplyMemberInfoList.Find(p => p.m_iRoleId == _msg.roleId);
            if (info != null)
            {
                this.m_oUnionTeachInfo.ApplyMemberInfoList.Remove(info);
                this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachApply, this.m_oUnionTeachInfo.ApplyMemberInfoList.Count);
                if (EvtSRemoveInvateTranMsg826Msg != null)
                {
                    EvtSRemoveInvateTranMsg826Msg(info);
                }
            }
        }

        public void HandelSEndTranMsg809_test()
        {
            // Runs the real 809 handler as if the partner were already a friend, with 50 as
            // addFover.
            SEndTranMsg809 info = new SEndTranMsg809();
            info.isFriend = true;
            info.addFover = 50;
            HandleSEndTranMsg809(info);
        }

        /// <summary>
        /// Undoes the teaching state: the UI is restored, both models end the pose, and the
        /// secondary state is left. The dialog offers a friend request only when the two roles are
        /// not already friends.
        /// </summary>
        private void HandleSEndTranMsg809(SEndTranMsg809 _msg)
        {
            m_iMoudlePlay.UnionTeachingLogic.Close();
            m_iMoudlePlay.World.Self.ModelComponent.EndTeachingEvent();
            if (m_iMoudlePlay.UIMainSkill.IsShowing &&
                m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
            {
                m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enTeaching,true);
            }
            if (m_iMoudlePlay.UIJoyStick.IsShowing &&
                m_iMoudlePlay.UIJoyStick.EvtShowOrHide != null)
            {
                m_iMoudlePlay.UIJoyStick.EvtShowOrHide(UiJoyStickLogic.ShowOrHideLogicType.enTeaching, true);
            }
            // A new message box object is created for each result, and both button callbacks close
            // that same instance.
            UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
            if (m_aMessageBoxLogic != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack btn1 = () =>
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.SendApplyFriendMsg(this.m_oUnionTeachInfo.m_iTeachRoelId);
                        m_aMessageBoxLogic.Close();
                    };
                UiMessageBoxLogic.DelegateBtnCallBack btn2 = () =>
                    {
                        m_aMessageBoxLogic.Close();
                    };
                // The second button's text depends on whether the two roles are already friends.
                string btnTxt2 = _msg.isFriend ? GetTxtStr(90095453) : GetTxtStr(90095452);
                m_aMessageBoxLogic.HoldTop = true;

                // Friends get text 90095318 formatted with addFover. Otherwise text 90095317 is
                // used.
                string contentStr = GetContentStr(_msg.isFriend, _msg.addFover);
                // Table texts store line breaks as a literal backslash-n, which is turned into a
                // real newline here.
                contentStr = contentStr.Replace("\\n", "\n");
                if (_msg.isFriend)
                {
                    m_aMessageBoxLogic.OpenSingleBtnBox(90095445, contentStr, 90095453, btn2, false, true);
                }
                else
                {
                    m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90095445), contentStr, CTools.GetTextByStrID(90190729), btnTxt2, btn2, btn1, false, false);
                }
            }
            // The partner's model leaves the teaching pose only if its sprite is still known.
            CSprite otherSprite = m_iMoudlePlay.World.GetSprite(_msg.otherRoleId);
            if (otherSprite != null)
            {
                otherSprite.ModelComponent.EndTeachingEvent();
            }
            // The teaching state and secondary state are left last, after the UI and the models
            // are restored.
            m_iMoudlePlay.World.Self.isInUnionTeachingState = false;
            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_UnionTeach);
        }

        private string GetContentStr(bool _isFriend, int _addFover)
        {
            if (_isFriend)
            {
                return GetTxtStr(90095318, _addFover);
            }
            else
            {
                return GetTxtStr(90095317);
            }
        }

        private string GetTxtStr(int _txtId, params object[] param)
        {
            // Returns an empty string for an unknown text id. Otherwise string.Format fills the
            // placeholders from param.
            if (AData<TxtData>.Dict.ContainsKey(_txtId))
            {
                return string.Format(AData<TxtData>.Dict[_txtId].Txt, param);
            }
            return "";
        }
        public void SendCEmptyInviteList803()
        {
            // The local request list and the notice count are cleared before the server is told
            // with 844, without waiting for a reply.
            this.m_oUnionTeachInfo.ClearApplyMemberInfoList();
            this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachApply, this.m_oUnionTeachInfo.ApplyMemberInfoList.Count);
            CClearTranListMsg844 msg = new CClearTranListMsg844();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public bool CheckTeachRedPoint()
        {
            // A red point shows while teaching uses remain.
            if (UnionTeachInfo == null)
            {
                return false;
            }
            return UnionTeachInfo.TeacherTimes > 0;
        }
        public List<message.TranerInfo> TranerInfoList;
        public void GetTranerInfoList()
        {
            // Set to null so listeners can tell that a request is outstanding. The reply is 1085.
            TranerInfoList = null;
            CGetTranerInfoListMsg1084 msg = new CGetTranerInfoListMsg1084();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        public delegate void DelegateTranerInfoList(List<message.TranerInfo> tranerInfo);
        public DelegateTranerInfoList EventTranerInfoList;
        /// <summary>
        /// Only mentors with tranNum above 0 are kept. TranerInfoList stays null between sending a
        /// request and receiving the reply.
        /// </summary>
        private void HandleTranerInfoList(STranerInfoListMsg1085 Msg)
        {
            // A new list is created even when the reply has no entries, so TranerInfoList is
            // non-null after any reply.
            TranerInfoList = new List<message.TranerInfo>();
            if (Msg.tranerInfo != null)
            {
                for (int i = 0; i < Msg.tranerInfo.Count; i++)
                {
                    if (Msg.tranerInfo[i].tranNum > 0)
                    {
                        TranerInfoList.Add(Msg.tranerInfo[i]);
                    }
                }
            }

            if (EventTranerInfoList != null)
            {
                EventTranerInfoList(TranerInfoList);
            }
        }
        public bool CheckUnionActivityOpenState(int unionActiveId)
        {
            // Maps the union activity id to the general activity through para_2 and asks whether
            // that activity is open. Returns false when the id has no config row.
            UnionActivityData stActiveBaseData;
            if (AData<UnionActivityData>.Dict.TryGetValue(unionActiveId, out stActiveBaseData))
            {
                if (this.m_iMoudlePlay.LogicActivity.CheckActivityOpenState(stActiveBaseData.para_2) == E_UnionActivityState.Open)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// A cached value of 0 means the id has not been resolved yet, so the lookup is retried
        /// until the config row exists.
        /// </summary>
        private int m_nTeachActiveId = 0;
        public int TeachActiveId
        {
            get
            {
                UnionActivityData activeBaseData;
                if (m_nTeachActiveId == 0 && AData<UnionActivityData>.Dict.TryGetValue(UnionConfigData.GetData().teach_action_id, out activeBaseData))
                {
                    m_nTeachActiveId = activeBaseData.para_2;
                }
                return m_nTeachActiveId;
            }
        }

        /// <summary>
        /// Runs every frame while in a union. The notice is shown only while the teach activity is
        /// open, the player is in world 32000011 and teaching uses remain. Otherwise it is removed.
        /// </summary>
        public void CheckOpenTeachNotice()
        {

            if (this.m_iMoudlePlay.LogicActivity.CheckActivityOpenState(this.TeachActiveId) == E_UnionActivityState.Open)
            {
                if (m_iMoudlePlay.CurWorldId == 32000011 && this.UnionTeachInfo.TeacherTimes > 0)
                {
                    if (!this.m_iMoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_TeachActive))
                    {
                        this.m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_TeachActive, OpenUnionTeachWnd, true);
                    }
                }
                else
                {
                    if (this.m_iMoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_TeachActive))
                    {
                        this.m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_TeachActive);
                    }
                }
            }
            else
            {
                if (this.m_iMoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_TeachActive))
                {
                    this.m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_TeachActive);
                }
            }
        }

        public void OpenUnionTeachWnd()
        {
            m_iMoudlePlay.UiUnionTeachMemberLogic.Open();
        }

        public delegate void DelegateChangeUnionNameTitle(int roleId, string unionName);
        public DelegateChangeUnionNameTitle EventChangeUnionNameTitle;

        private void HandleChangeUnionNameTitle(BUnionNameChangeMsg925 obj)
        {
            // Only our own sprite's union name changes, matched on SpriteId. Listeners are told
            // about every role.
            if (obj.roleId == this.m_iMoudlePlay.World.Self.SpriteId)
            {
                this.m_iMoudlePlay.World.Self.UnionName = obj.name;
            }
            if (EventChangeUnionNameTitle != null)
            {
                EventChangeUnionNameTitle(obj.roleId, obj.name);
            }
        }

        public delegate void RefreshUnionRelationship(List<CUnionRelationshipInfo> info);
        public RefreshUnionRelationship EventRefreshUnionRelationship;

        private List<CUnionRelationshipInfo> m_ltUnionRelationshipInfo;
        public List<CUnionRelationshipInfo> UnionRelationshipInfoList
        {
            get { return m_ltUnionRelationshipInfo; }
        }

        public void RequestUnionRelationshipMsg()
        {
            // Needs union info. Asks for relationship entries from 0 up to
            // union_relationship_number, and the reply is 1091.
            CUnionRelationshipMsg1090 msg = new CUnionRelationshipMsg1090();
            msg.unionId = m_playerUnionInfo.UnionId;
            msg.fromIndex = 0;
            msg.toIndex = RENLABEX.Data.UnionConfigData.GetData().union_relationship_number;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandelUnionRelationshipMsg(SUnionRelationshipMsg1091 Msg)
        {
            // Cleared and refilled on every 1091 message. Listeners receive this cached list.
            if (m_ltUnionRelationshipInfo == null)
            {
                m_ltUnionRelationshipInfo = new List<CUnionRelationshipInfo>();
            }
            m_ltUnionRelationshipInfo.Clear();

            for (int i = 0; i < Msg.shipInfos.Count; i++)
            {
                m_ltUnionRelationshipInfo.Add(new CUnionRelationshipInfo(Msg.shipInfos[i]));
            }
            if (EventRefreshUnionRelationship != null)
                EventRefreshUnionRelationship(m_ltUnionRelationshipInfo);
        }

        private CUnionInfo m_aUnionRelationshipDetailsInfo;   //公会信息
        public CUnionInfo UnionRelationshipDetailsInfo { get { return m_aUnionRelationshipDetailsInfo; } }

        public delegate void UnionRelationshipDetails(CUnionInfo info);
        public UnionRelationshipDetails EventUnionRelationshipDetails;

        public void RequestUnionInfoById(int unionId)
        {
            // The reply is 1131.
            CRequestUnionInfoByIdMsg1130 msg = new CRequestUnionInfoByIdMsg1130();
            msg.unionId = unionId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandelResponseUnionInfoByIdMsg(SResponseUnionInfoByIdMsg1131 Msg)
        {
            // A reply without union info shows notice 90098125 and keeps the previous details.
            // Otherwise the details are stored before the window opens.
            if (Msg.unionInfo == null)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90098125), 0);
                return;
            }
            m_aUnionRelationshipDetailsInfo = new CUnionInfo(Msg.unionInfo);
            m_iMoudlePlay.UiUnionRelationshipDetailsLogic.Open();
        }

        private bool m_IsFindPathEndInUnion;
        public bool IsFindPathEndInUnion
        {
            get { return m_IsFindPathEndInUnion; }
            set { m_IsFindPathEndInUnion = value; }
        }
        /// <summary>
        /// The path-end handler removes itself on the first callback, so each call adds one
        /// subscription that lasts for one path.
        /// </summary>
        public void FindPathInUnion(int nNpcId)
        {
            // Starts a user-level path to the NPC in world 32000011, then listens for the end of
            // the path.
            m_IsFindPathEndInUnion = false;
            CNpcFindPath aPath = new CNpcFindPath(32000011, E_FindPathLevel.User, nNpcId, 0);
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { aPath });
            m_iMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
        }

        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (this.m_iMoudlePlay != null && this.m_iMoudlePlay.World != null)
            {
                // The flag is set whether or not the role arrived. The NPC interaction runs only
                // after arriving on a user-level NPC path.
                m_IsFindPathEndInUnion = true;
                m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                if (bArrive && aFindPathPara.Level == E_FindPathLevel.User && aFindPathPara.Type == E_FindPathType.Npc)
                {
                    CNpcFindPath aPara = aFindPathPara as CNpcFindPath;
                    if (aPara != null)
                    {
                        // If the NPC sprite is not found on arrival, nothing more happens.
                        CNpcSprite aNpcSprite = m_iMoudlePlay.World.GetNpcSprite(aPara.NpcTPID);
                        if (aNpcSprite != null)
                        {
                            m_iMoudlePlay.LogicNpc.NpcTask(aNpcSprite);
                        }
                    }
                }

            }
        }

        private void HandleBeAttackUnionHelpInfoMsg(BSendUnionHelpInfoMsg1082 msg)
        {
            // The message fields are copied into a help info object, turned into chat text by
            // SocialLogic and posted to the union help chat.
            CBeAttackUnionHelpInfo info = new CBeAttackUnionHelpInfo();
            info.ownerName = msg.ownerName;
            info.ownerId = msg.ownerId;
            info.killerUnionName = msg.killerUnionName;
            info.killerName = msg.killerName;
            info.worldId = msg.worldId;
            info.pos = msg.pos;

            string notice = m_iMoudlePlay.SocialLogic.GetUnionHelpInfo(info);
            m_iMoudlePlay.SocialLogic.OnUnionHelpChatInfoMsg(notice);
        }

        public void GotoUnionHelpPosMsg(int worldId, Vector2 helpPos, int ownerId)
        {
            // helpPos is a point on the map plane. It is placed at height 0 before conversion to
            // client coordinates.
            Vector3 pos = Vector3.zero;
            RENLABEX.Map.MapConfig.Instance.ToClient(new Vector3(helpPos.x, 0, helpPos.y), ref pos);
            CCPFindPath aPath = new CCPFindPath(worldId, E_FindPathLevel.User, pos);
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { aPath });
        }

        private void HandleManualSendHelpMsg(SManualSendHelpDMsg1087 msg)
        {
            // Confirming the ask box sends the 1088 request through SendManualHelpMsg.
            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90097806), SendManualHelpMsg, CTools.GetTextByStrID(90098118));
        }

        public void SendManualHelpMsg()
        {
            CManualSendHelpUMsg1088 msg = new CManualSendHelpUMsg1088();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        private List<CUnionManualHelpInfo> m_ltUnionManualHelpList;
        public List<CUnionManualHelpInfo> UnionManualHelpList
        {
            get { return m_ltUnionManualHelpList; }
        }

        /// <summary>
        /// A repeat request from the same role replaces the earlier one without adding another
        /// notice. Only a new role adds a notice.
        /// </summary>
        private void HandleManualSendHelpInfoMsg1086(SManualSendHelpInfoMsg1086 msg)
        {
            // Created on first use. ClearManualHelpList sets it back to null, so the next request
            // starts a new list.
            if (m_ltUnionManualHelpList == null)
            {
                m_ltUnionManualHelpList = new List<CUnionManualHelpInfo>();
            }
            for (int i = 0, iCount = m_ltUnionManualHelpList.Count; i < iCount; i++)
            {
                if (m_ltUnionManualHelpList[i].RoleId == msg.roleId)
                {
                    m_ltUnionManualHelpList[i] = new CUnionManualHelpInfo(msg);
                    return;
                }
            }
            m_ltUnionManualHelpList.Add(new CUnionManualHelpInfo(msg));
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_ManualHelp, OpenManualHelpPage, true);
        }

        public void OpenManualHelpPage()
        {
            // A new window logic object is created on each call.
            new UiUnionManualHelpLogic(m_iMoudlePlay).Open();
        }

        public void ClearManualHelpList()
        {
            this.m_ltUnionManualHelpList = null;
        }

        private UiActivtyTipLogic m_aActivetyTips;

        public void OnActiveItemClick(UnionActivityData activityData, RENLABEX.Ui.UiFrameViewLogic uiLogic)
        {
            if (activityData != null)
            {
                // Entries with operate_result 2 ignore clicks.
                if (activityData.operate_result == 2)
                {
                    return;
                }
                // Most types open their configured UI target. Task, red bag, order, dragon group
                // and warehouse go to their own logic, and any other type falls back to the
                // configured target.
                switch ((E_UnionActivityType)activityData.iId)
                {
                    case E_UnionActivityType.Teach:
                    case E_UnionActivityType.Auction:
                    case E_UnionActivityType.Party:
                    case E_UnionActivityType.UnionBoss:
                    case E_UnionActivityType.Escort:
                    case E_UnionActivityType.Dungeon:
                        MoudlePlay.OpenUiForType(activityData.aUiGoTo.eType, activityData.aUiGoTo.nPara1, activityData.aUiGoTo.nPara2);
                        break;
                    case E_UnionActivityType.Task:
                        if (m_aActivetyTips == null)
                        {
                            // The task tip window logic is created once and reused. It receives
                            // uiLogic.Close as its callback.
                            m_aActivetyTips = new UiActivtyTipLogic(m_iMoudlePlay);
                        }
                        m_aActivetyTips.Open(activityData.para_2, uiLogic.Close);
                        break;
                    case E_UnionActivityType.RedBag:
                        m_iMoudlePlay.LogicRedBag.ReceiveRedPacket();
                        break;
                    case E_UnionActivityType.Order:
                        {
                            m_aUnionOrder.GetUnionOrderCurStateInfo();
                        }
                        break;
                    case E_UnionActivityType.DragonGroup:
                        m_iMoudlePlay.DragonLogic.OpenDragonTeamUpMsg();
                        break;
                    case E_UnionActivityType.UnionWareHouse:
                        m_aUnionWareHouse.OnClickOpen();
                        break;
                    default:
                        MoudlePlay.OpenUiForType(activityData.aUiGoTo.eType, activityData.aUiGoTo.nPara1, activityData.aUiGoTo.nPara2);
                        break;
                }

            }
        }

        public delegate void DelegateInviteIsBeTranResult(CUnionMemberInfo info);
        public DelegateInviteIsBeTranResult EventInviteIsBeTranResult;

        public Action EventChangeUnionName;

        public void HandleChangeUnionName(BChangeUnionName1755 msg)
        {
            // The new name is applied to the union info and to our sprite when they exist. The
            // rename window is closed and dropped before listeners run.
            if (playerUnionInfo != null)
            {
                playerUnionInfo.UnionName = msg.name;
            }
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.UnionName = msg.name;
            }
            if (m_iMoudlePlay.m_ChangeNameLogic != null)
            {
                m_iMoudlePlay.m_ChangeNameLogic.Close();
                m_iMoudlePlay.m_ChangeNameLogic = null;
            }
            if (EventChangeUnionName != null)
                this.EventChangeUnionName();
        }

        /// <summary>
        /// Always returns true for every function value.
        /// </summary>
        public bool CheckUnionReward(ERewardLimitFunction _function)
        {
            bool canGetReward = true;

            return canGetReward;
        }

        public void SetNotShowUnionStoreExchangeConfirm(bool _bHide)
        {
            // Each of these setters stays in effect until it is changed again or until Release
            // resets it.
            IsNotShowUnionStoreExchangeConfirmBox = _bHide;
        }
        public void SetNotShowUnionStorePutOnConfirm(bool _bHide)
        {
            IsNotShowUnionStorePutOnConfirmBox = _bHide;
        }
        public void SetNotShowUnionStoreTakebackConfirm(bool _bHide)
        {
            IsNotShowUnionStoreTakebackConfirmBox = _bHide;
        }
    }
}
