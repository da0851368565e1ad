/*
 * Holds the client-side models behind several operating activities and fills them from server
 * messages and static config: a confession wall with mentionable role lists, activity tab
 * descriptors, download job descriptors, a draw state with per-draw cost and award tables,
 * seven-day and periodic targets whose gift red points are stored in local settings, chase-dragon
 * tasks and awards, and rank-battle buttons and award rows. Most types are filled through a SetUp
 * method or a constructor that takes a message, and later calls read or reorder that state. For
 * chase-dragon, SetUpChaseDragonStaticData has to run before SetupChaseDrgonDynamicData, because
 * dynamic entries with no matching static config are logged and dropped. For the draw state, the
 * position in every per-draw table is the total draw count minus the draws left, so both numbers
 * have to describe the same round.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using LiteCommon;

using RENLABEX.Ui;


namespace RENLABEX.Game
{
    #region 爱情墙相关协议实体

    public partial class CLogicOperateActivity : CLogicBase
    {
        #region 许愿池

        public partial class CConfessionWallInfo
        {
            /// <summary>
            /// Appends the message's hot entries to the tag list, clearing it first only when the
            /// message type differs from the stored type. Messages of the same type therefore add
            /// up: type 1 with 10 hots, then type 1 with 5 hots, gives 15 entries. A following type
            /// 2 message with 3 hots leaves 3 entries.
            /// </summary>
            public void SetUp(message.SLoveWallDataMsg20125 msg)
            {
                // The list is created on the first hot-list message and reused after that.
                if (null == LtConfessionTagInfo)
                {
                    LtConfessionTagInfo = new List<CConfessionTagInfo>();
                }

                // The raw integer type is cast so it can be compared with the stored enum. After
                // ReleaseTagInfo sets the stored type to None, the next message of any other type
                // clears the list before adding.
                if (m_ConfessionWallTagType != (E_ConfessionWallTagType)msg.type)
                {
                    LtConfessionTagInfo.Clear();
                    m_ConfessionWallTagType = (E_ConfessionWallTagType)msg.type;
                }

                //解析收到的告白内容列表
                for (int i = 0; i < msg.hots.Count; i++)
                {
                    CConfessionTagInfo info = new CConfessionTagInfo();
                    info.SetUp(msg.hots[i]);
                    LtConfessionTagInfo.Add(info);
                }
            }

            /// <summary>
            /// Sets the liked flag on every entry whose UUId equals the message uuid, and leaves
            /// the list as it is when none match. GiveALikeCount is not changed here, so the count
            /// stays at the last value from a hot-list message until the next SetUp.
            /// </summary>
            public void SetUp(message.SLoveWallLikeMsg20129 msg)
            {
                for (int i = 0; i < LtConfessionTagInfo.Count; i++)
                {
                    if (LtConfessionTagInfo[i].UUId == msg.uuid)
                    {
                        LtConfessionTagInfo[i].SetGiveALike();
                    }
                }
            }

            /// <summary>
            /// Resetting the type to None makes the next hot-list SetUp start a fresh list instead
            /// of appending to the old entries.
            /// </summary>
            public void ReleaseTagInfo()
            {
                LtConfessionTagInfo.Clear();
                m_ConfessionWallTagType = E_ConfessionWallTagType.None;
            }
        }

        /// <summary>
        /// One confession entry, holding the author, the mentioned players, a text id and the like
        /// state. Its properties can only be changed through SetUp and SetGiveALike.
        /// </summary>
        public class CConfessionTagInfo
        {
            public string UUId { get; private set; }
            public int TxtId { get; private set; }
            public CPlayerInfo FromPlayerInfo { get; private set; }
            public List<CPlayerInfo> LtToPlayerInfo { get; private set; }
            public int GiveALikeCount { get; private set; }
            public bool IsGiveALike { get; private set; }

            /// <summary>
            /// Copies scalar fields straight from the message. The author gets the message's server
            /// id, while mentioned players are built without one, so their ServerId is 0.
            /// </summary>
            public void SetUp(message.LoveContent msg)
            {
                UUId = msg.uuid;
                TxtId = msg.txtId;

                GiveALikeCount = msg.likeNum;
                IsGiveALike = msg.like;

                FromPlayerInfo = new CPlayerInfo(msg.fromId, msg.fromName, msg.serverId);
                // When an instance is filled again, the old mentioned-player list is cleared so
                // entries are not repeated.
                if (null == LtToPlayerInfo)
                {
                    LtToPlayerInfo = new List<CPlayerInfo>();
                }
                else
                {
                    LtToPlayerInfo.Clear();
                }

                // atIds and atNames are read as parallel lists paired by index, so atNames must
                // have at least as many elements as atIds.
                for (int i = 0; i < msg.atIds.Count; i++)
                {
                    LtToPlayerInfo.Add(new CPlayerInfo(msg.atIds[i], msg.atNames[i]));
                }
            }

            public void SetGiveALike()
            {
                IsGiveALike = true;
            }

            /// <summary>
            /// Returns true if roleId matches the author or any mentioned player. The author is
            /// checked first, then the mentioned players in list order, and the first match
            /// returns.
            /// </summary>
            public bool ContainRole(int roleId)
            {
                if (FromPlayerInfo.RoleId == roleId)
                {
                    return true;
                }

                for (int i = 0; i < LtToPlayerInfo.Count; i++)
                {
                    if (LtToPlayerInfo[i].RoleId == roleId)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// A role id, name and server id that are fixed at construction.
        /// </summary>
        public class CPlayerInfo
        {
            public int RoleId { get; private set; }
            public string RoleName { get; private set; }

            public int ServerId { get; private set; }
            
            /// <summary>
            /// serverId defaults to 0, which is what mentioned players in CConfessionTagInfo get.
            /// </summary>
            public CPlayerInfo(int roleId, string roleName, int serverId = 0)
            {
                RoleId = roleId;
                RoleName = roleName;
                ServerId = serverId;
            }
        }

        /// <summary>
        /// Three candidate lists (friends, union members and others) used when choosing players to
        /// mention. The lists are created once here and cleared on every SetUp, so references to
        /// them stay valid.
        /// </summary>
        public class CConfessionAtFriendInfo
        {
            public List<CAtRoleInfo> LtFriendRoles { get; private set; }
            public List<CAtRoleInfo> LtUnionRoles { get; private set; }
            public List<CAtRoleInfo> LtOtherRoles { get; private set; }

            public CConfessionAtFriendInfo()
            {
                LtFriendRoles = new List<CAtRoleInfo>();
                LtUnionRoles = new List<CAtRoleInfo>();
                LtOtherRoles = new List<CAtRoleInfo>();
            }

            /// <summary>
            /// Rebuilds all three lists from a role-list result. Friends are filled first because
            /// the union loop looks players up in LtFriendRoles.
            /// </summary>
            public void SetUp(message.SLoveWallAssignRoleListResult20131 msg)
            {
                LtFriendRoles.Clear();
                LtUnionRoles.Clear();
                LtOtherRoles.Clear();

                for (int i = 0; i < msg.friendRoles.Count; i++)
                {
                    CAtRoleInfo info = new CAtRoleInfo();
                    info.SetUp(msg.friendRoles[i]);
                    LtFriendRoles.Add(info);
                }

                for (int i = 0; i < msg.unionRoles.Count; i++) // 需要特殊处理---先判断好友中是否有该玩家信息，如果有，从好友列表读取信息
                {
                    // When a union member is also a friend, the friend's CAtRoleInfo object is
                    // reused, so the same object sits in both lists. SetUp then overwrites its
                    // fields with the union data, and a Select on it shows in both lists.
                    CAtRoleInfo unionRoleInfo = GetRoleInfoFromFriendList(msg.unionRoles[i].spriteId);
                    if (null == unionRoleInfo)
                    {
                        unionRoleInfo = new CAtRoleInfo();
                    }
                    unionRoleInfo.SetUp(msg.unionRoles[i]);
                    LtUnionRoles.Add(unionRoleInfo);
                }

                for (int i = 0; i < msg.otherRoles.Count; i++)
                {
                    CAtRoleInfo info = new CAtRoleInfo();
                    info.SetUp(msg.otherRoles[i]);
                    LtOtherRoles.Add(info);
                }
            }

            /// <summary>
            /// 从好友列表获取更详细的信息
            /// </summary>
            /// <param name="roleId"></param>
            /// <returns></returns>
            public CAtRoleInfo GetRoleInfoFromFriendList(int roleId)
            {
                // Linear search by RoleId that returns the first match, or null when the role is
                // not among the friends.
                for (int i = 0; i < LtFriendRoles.Count; i++)
                {
                    if (LtFriendRoles[i].RoleId == roleId)
                    {
                        return LtFriendRoles[i];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// One selectable role row. IsSelect starts false and changes only through Select; SetUp
        /// leaves it as it is, so an object that is filled again keeps its selection.
        /// </summary>
        public class CAtRoleInfo
        {
            public int RoleId { get; private set; }
            public string RoleName { get; private set; }
            public int Career { get; private set; }
            public E_Sex Sex { get; private set; }
            public int Level { get; private set; }
            public int BattlePower { get; private set; }
            public int PeakLevel { get; private set; }
            public bool IsSelect { get; private set; }

            public string UnionName { get; private set; }

            public CAtRoleInfo()
            {
                IsSelect = false;
            }

            /// <summary>
            /// Copies every display field. The integer sex is cast straight to E_Sex.
            /// </summary>
            public void SetUp(message.NearRoleInfo roleInfo)
            {
                RoleId = roleInfo.spriteId;
                RoleName = roleInfo.roleName;
                Career = roleInfo.careerId;
                Sex = (E_Sex)roleInfo.sex;
                Level = roleInfo.level;
                BattlePower = roleInfo.battlePower;
                PeakLevel = roleInfo.peakLevel;
                UnionName = roleInfo.unionName;
            }

            /// <summary>
            /// 选中/取消选中
            /// </summary>
            /// <param name="bSelect">是否选中</param>
            public void Select(bool bSelect)
            {
                IsSelect = bSelect;
            }
        }
        #endregion

        /// <summary>
        /// Per-tab data: a red-point count plus the sub-entries shown under that tab.
        /// </summary>
        public class CActivityUITypeInfo
        {
            public int nRedPointCount;

            public List<theOperationActivityLabInfo> ltLabInfo;
        }

        /// <summary>
        /// Plain data holder filled by other code. dic_theActivityLabIds is created together with
        /// the object, so callers can add to it without a null check.
        /// </summary>
        public class OperationActivityInfo
        {
            /// <summary>
            /// 写入静态数据中的活动的数据
            /// </summary>
            public int ActivityDataID;
            public int ActivityTabId;
            public E_Operate_Activity_Type theType;
            public int theUIMark;
            public int theOrder;
            public bool isOpen;
            public bool isGetTheDaliyReward;
            public string TheTitleUrl;
            public string TheBg_title_Url;
            public string TheTitleUrl_select;
            public string TheBgUrl;
            public string theTitleDes;


            public int theCurValue;
            public string button_function;
            public int button_function_type;
            public long activityLeftTime;


            public long activityAutoRefreshTime;
            public IdAndIntValue shopRefreshCost;

            /// <summary>
            /// 改变二级按钮的标签
            /// </summary>
            public Dictionary<int, CActivityUITypeInfo> dic_theActivityLabIds = new Dictionary<int, CActivityUITypeInfo>();


            // radio,checkbox大活动参数
            public int nBigActivityPara;
        }

        /// <summary>
        /// One sub-entry under a tab, pairing its static library data with a count, a state and a
        /// remaining count.
        /// </summary>
        public class theOperationActivityLabInfo
        {
            public TheOperateActivityLibData ThesmalLibData;
            public int theCount;
            public TheSmallOperate_Activity_Type theState;
            public int theLeftCount;
        }

        /// <summary>
        /// Describes one download job: source and md5 file URLs, target path, version, file name,
        /// expected md5 and a completion callback. retryCount starts at 0.
        /// </summary>
        public class DownLondContentInfo
        {
            /// <summary>
            /// 下载地址
            /// </summary>
            public string url;

            /// <summary>
            /// 下载地址，md5信息文件
            /// </summary>
            public string md5Url;

            /// <summary>
            /// 保存路径
            /// </summary>
            public string saveFilePath;

            /// <summary>
            /// 重试次数
            /// </summary>
            public int retryCount = 0;

            /// <summary>
            /// 版本
            /// </summary>
            public string version;

            /// <summary>
            /// 文件名
            /// </summary>
            public string fileName;

            public string md5;
            /// <summary>
            /// The callback takes a bool and a string; the code that starts the download decides
            /// what they carry.
            /// </summary>
            public Action<bool, string> call;
        }
        #region  写入天机返回的数据

        /// <summary>
        /// Draw state. The current draw position is nTotalDrawTimes minus nCurLeftDrawTime, and it
        /// indexes the cost table and the three award tables loaded by SetDrawBaseInfo. For
        /// example, a total of 5 with 3 left gives index 2, which is the third draw.
        /// </summary>
        public class CDrawInfo
        {
            private bool _bDayAwardState;
            public bool bDayAwardState
            {
                get {  return _bDayAwardState;}
                set { _bDayAwardState = value; }
            }
            /// <summary>
            /// nTotalDrawTimes is set only by SetDrawBaseInfo. nCurLeftDrawTime and MSRemainTime
            /// are public and set by other code.
            /// </summary>
            public int nTotalDrawTimes { get; private set; }
            public int nCurLeftDrawTime;
            public long MSRemainTime;
            public int RefreshCost { get; private set; }
            /// <summary>
            /// lt_Cost[n] is the cost of draw n. lt_Bad, lt_Normal and lt_Good hold one award entry
            /// per draw at the same index, and only their nValue is read here.
            /// </summary>
            private List<int> lt_Cost;
            private List<IdAndIntValue> lt_Bad;
            private List<IdAndIntValue> lt_Normal;
            private List<IdAndIntValue> lt_Good;

            /// <summary>
            /// 是否可以抽卡
            /// </summary>
            /// <returns></returns>
            public bool GetCanDraw()
            {
                // No draws left means no draw, whatever items are held.
                if (nCurLeftDrawTime <= 0) return false;

                int CostComponents = GetCost();
                // Compares the held count of the item id written on this line, counting bound and
                // unbound items, with GetCost. With a cost of 30 and 20 held the result is false.
                // A cost of 0, which GetCost returns when the table is missing or too short,
                // passes this check.
                int HeavenlyRevelation = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
                if (HeavenlyRevelation < CostComponents)
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Returns the cost at the current draw position, or 0 when no table is loaded or the
            /// position falls outside it. With costs [10,20,40] and a total of 3: 1 left gives
            /// index 2 and a cost of 40, while 0 left gives index 3 and a cost of 0.
            /// </summary>
            public int GetCost()
            {
                int ResCost=0;
                if (null != lt_Cost)
                {
                    int CurDrawTime = nTotalDrawTimes - nCurLeftDrawTime;
                    if (CurDrawTime >= 0 && lt_Cost.Count > CurDrawTime)
                    {
                        ResCost = lt_Cost[CurDrawTime];
                    }
                }
                return ResCost;
            }

            /// <summary>
            /// 获取当前抽取消耗以及道具
            /// </summary>
            /// <param name="_bad"></param>
            /// <param name="_normal"></param>
            /// <param name="_good"></param>
            public void GetCurDrawAward(ref  int _bad,ref int _normal, ref int _good)
            {
                // Each ref output is written only when its table is loaded and covers the current
                // position; otherwise the caller's value is left unchanged, so callers should set
                // defaults first. With a total of 3 and 2 left, index 1 is read from each table.
                int CurDrawTime = nTotalDrawTimes - nCurLeftDrawTime;
                if (null != lt_Bad && CurDrawTime >= 0 && lt_Bad.Count > CurDrawTime)
                {
                    _bad = lt_Bad[CurDrawTime].nValue;
                }
                if (null != lt_Normal && CurDrawTime >= 0 && lt_Normal.Count > CurDrawTime)
                {
                    _normal = lt_Normal[CurDrawTime].nValue;
                }
                if (null != lt_Good && CurDrawTime >= 0 && lt_Good.Count > CurDrawTime)
                {
                    _good = lt_Good[CurDrawTime].nValue;
                }

                return;
            }

            /// <summary>
            /// 获取具体次数的奖励
            /// </summary>
            /// <param name="_drawtime"></param>
            /// <param name="_drawresult"></param>
            public int GetDrawAwardNum(int _drawtime, int _drawresult)
            {
                // The result code picks the table: 0 is good, 1 is normal and 2 is bad, which is
                // the reverse of the parameter order in GetCurDrawAward. _drawtime is used
                // directly as a zero-based index rather than being worked out from the draws left.
                // Any other code, or a table that is not loaded, returns 0.
                if (_drawresult == 0)
                {
                    if (null != lt_Good )
                    {
                        return lt_Good[_drawtime].nValue;
                    }
                }
                else if (_drawresult == 1)
                {
                    if (null != lt_Normal )
                    {
                        return lt_Normal[_drawtime].nValue;
                    }
                }
                else if (_drawresult == 2)
                {
                    if (null != lt_Bad )
                    {
                        return lt_Bad[_drawtime].nValue;
                    }
                }

                return 0;
            }

            /// <summary>
            /// Replaces the total count, the refresh cost and all four per-draw tables from
            /// DrawData. The existing lists are cleared and refilled rather than replaced.
            /// nCurLeftDrawTime is not touched here, so it must be set separately for the current
            /// position to make sense.
            /// </summary>
            public void SetDrawBaseInfo(DrawData _data)
            {
                nTotalDrawTimes = _data.DrawTotalCount;
                RefreshCost = _data.RefreshCost;
                if (null == lt_Cost)
                {
                    lt_Cost = new List<int>();
                }
                lt_Cost.Clear();
                lt_Cost.AddRange(_data.arrCosts);

                if (null == lt_Bad)
                {
                    lt_Bad = new List<IdAndIntValue>();
                }
                lt_Bad.Clear();
                lt_Bad.AddRange(_data.lt_baditems);

                if (null == lt_Normal)
                {
                    lt_Normal = new List<IdAndIntValue>();
                }
                lt_Normal.Clear();
                lt_Normal.AddRange(_data.lt_normalitems);

                if (null == lt_Good)
                {
                    lt_Good = new List<IdAndIntValue>();
                }
                lt_Good.Clear();
                lt_Good.AddRange(_data.lt_goodlitems);


            }
        }
        #endregion


        #region 七日活动

        /// <summary>
        /// One target entry: its id, its progress and a state code set by other code.
        /// </summary>
        public class CSingleTargerInfo
        {
            public int nID { get; set; }                                 //单个条目ID
            public int nProgress { get; set; }                           //完成的进度
            public int nState { get; set; }                              //目标状态
        }

        /// <summary>
        /// nState starts at -1, which CDailyTargetInfo treats as "no gift", so its gift red-point
        /// properties stay false until a real state is assigned.
        /// </summary>
        public class CTargetGiftInfo
        {
            public int nID;                                              //该礼包ID
            public int nState = -1;                                      //目标状态
            public List<ItemNeed> lt_GiftGoods = new List<ItemNeed>();   //礼包内物品
            public int nGetLeftDays;                                     //购买状态下的剩余时间
            public string bgUrl = string.Empty;                          //礼包显示背景
            public int CanGetCount;                                      //可以购买的次数
        }

        /// <summary>
        /// One day of targets. The red point combines counters pushed by other code with a gift
        /// flag stored in local settings under a per-role, per-day key. There are two parallel
        /// sets, one for the seven-day targets (Key) and one for periodic targets (PerKey).
        /// </summary>
        public class CDailyTargetInfo
        {
            public int nDay;                                             //第几天
            public List<CSingleTargerInfo> lt_TodayTarget;               //当天目标
            public List<CSingleTargerInfo> lt_GrowTarget;                //成长目标
            public CTargetGiftInfo DailyGift;													   //当天礼包

            public int activityId;// 策划给每天都配置了一个是否开服活动
            public long endTime;

						/// <summary>
						/// 红点刷新的类型
						/// </summary>
						public int nRedPointType;

						public int nTodayRedPointCount;
						public int nGrowRedPointCount;
						public int nGiftRedPointCount;

            /// <summary>
            /// False when there is no gift or its state is -1. Otherwise true when the gift counter
            /// is positive, and if it is not, the stored flag under Key decides.
            /// </summary>
            public bool bGiftRedPoint
            {
                get
                {
                    if (null == DailyGift || DailyGift.nState == -1) return false;
                    if (nGiftRedPointCount > 0)
                    {
                        return true;
                    }
                    return RENLABEX.Engine.LocalSettingHelper.GetBool(Key);
                }
            }
            /// <summary>
            /// Same rule as bGiftRedPoint, but the stored flag is read from PerKey.
            /// </summary>
            public bool bPeriodicityGiftRedPoint
            {
                get
                {
                    if (null == DailyGift || DailyGift.nState == -1) return false;
                    if (nGiftRedPointCount > 0)
                    {
                        return true;
                    }
                    return RENLABEX.Engine.LocalSettingHelper.GetBool(PerKey);
                }
            }

            /// <summary>
            /// Sums the today and growth counters. The gift counter is left out here and feeds the
            /// gift red-point properties instead.
            /// </summary>
            public int DailyRedPointCount
            {
                get
                {
                    return nTodayRedPointCount + nGrowRedPointCount;
                }
            }

            /// <summary>
            /// Cached keys; an empty string means the key has not been built yet.
            /// </summary>
            private string mKey = "";
            private string mPerKey = "";
            /// <summary>
            /// Built on first read from the current role id and nDay, so role 1001 on day 3 gives
            /// "1001_7daygift_3". Because it is cached, later changes to nDay or the role do not
            /// change the key.
            /// </summary>
            public string Key
            {
                get
                {
                    if (string.IsNullOrEmpty(mKey))
                    {
                        mKey = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId + "_7daygift_" + nDay;
                    }
                    return mKey;
                }
            }
            /// <summary>
            /// Built the same way as Key with a different infix, so role 1001 on day 3 gives
            /// "1001_PeriodicityTarget_3".
            /// </summary>
            public string PerKey
            {
                get
                {
                    if (string.IsNullOrEmpty(mPerKey))
                    {
                        mPerKey = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId + "_PeriodicityTarget_" + nDay;
                    }
                    return mPerKey;
                }
            }

            /// <summary>
            /// True when any today or growth counter is positive; otherwise the seven-day gift red
            /// point decides.
            /// </summary>
            public bool bShowRedPoint
            {
                get {
                    if (0 < DailyRedPointCount)
                    {
                        return true;
                    }
                    return bGiftRedPoint;
                }
            }
											
            public bool CheckRedPoint()
            {
                return bShowRedPoint;
            }

            /// <summary>
            /// Zeroes only the in-memory counters. Flags stored under Key or PerKey stay as they
            /// are, so the gift red point can still show afterwards.
            /// </summary>
            public void ClearRedPoint()
            {
								nTodayRedPointCount = 0;
								nGrowRedPointCount = 0;
								nGiftRedPointCount = 0;
            }

            /// <summary>
            /// A true value is written only when nothing is stored yet, and a false value only
            /// overwrites an existing entry. Sequence: true stores true, false stores false, and a
            /// later true leaves it false, so a gift dot cleared once is not lit again by this
            /// method.
            /// </summary>
            public void SetOnlyGiftRedPoint(bool _TureOrFalse)
            {
                if (_TureOrFalse)
                {
                    if (!RENLABEX.Engine.LocalSettingHelper.HasKey(Key))
                    {
                        RENLABEX.Engine.LocalSettingHelper.SetBool(Key, _TureOrFalse);
                    }
                }
                else
                {
                    if (RENLABEX.Engine.LocalSettingHelper.HasKey(Key))
                    {
                        RENLABEX.Engine.LocalSettingHelper.SetBool(Key, false);
                    }
                }
            }
            /// <summary>
            /// Same as bShowRedPoint, but the gift part comes from the periodic flag under PerKey.
            /// </summary>
            public bool bPeriodicityShowRedPoint
            {
                get
                {
                    if (0 < DailyRedPointCount)
                    {
                        return true;
                    }
                    return bPeriodicityGiftRedPoint;
                }
            }
            public bool CheckPeriodicityRedPoint()
            {
                return bPeriodicityShowRedPoint;
            }
            /// <summary>
            /// Follows the same write-once-true, clear-if-present rule as SetOnlyGiftRedPoint,
            /// using PerKey.
            /// </summary>
            public void SetPeriodicityGiftRedPoint(bool _TureOrFalse)
            {
                if (_TureOrFalse)
                {
                    if (!RENLABEX.Engine.LocalSettingHelper.HasKey(PerKey))
                    {
                        RENLABEX.Engine.LocalSettingHelper.SetBool(PerKey, _TureOrFalse);
                    }
                }
                else
                {
                    if (RENLABEX.Engine.LocalSettingHelper.HasKey(PerKey))
                    {
                        RENLABEX.Engine.LocalSettingHelper.SetBool(PerKey, false);
                    }
                }
            }

        }

        /// <summary>
        /// Display config for a periodic target activity, copied from a PeriodGlals message. The
        /// price lists and gift description ids are converted through ToIdAndValue and ToArrInt.
        /// </summary>
        public class CPeriodicityTargetInfo
        {
            public int Only_id;
            public int m_activity;
            public string m_button_name = string.Empty;
            public List<RENLABEX.Data.IdAndIntValue> lt_original_price;
            public List<RENLABEX.Data.IdAndIntValue> lt_present_price;
            public string daily_goals_txt = string.Empty;
            public string growth_target_txt = string.Empty;
            public string gift_bag_txt = string.Empty;
            public int[] arrGiftAwardDesId;

            public CPeriodicityTargetInfo(message.PeriodGlals msg)
            {
                Only_id = msg.id;
                m_activity = msg.activityId;
                m_button_name = msg.button_name;
                daily_goals_txt = msg.daily_goals_txt;
                growth_target_txt = msg.growth_target_txt;
                gift_bag_txt = msg.gift_bag_txt;
                ToIdAndValue(msg.original_price, out lt_original_price);
                ToIdAndValue(msg.present_price, out lt_present_price);
                ToArrInt(msg.gift_introduced, out arrGiftAwardDesId);
            }
        }
        public class CPeriodicityTargetLibInfo
        {
            public int activity_id;
            public int nTargetType;
            public string arrTargetContentId = string.Empty;
            public int nProcesId;
            public int[] arrTargetCondition;
            public List<RENLABEX.Data.IdAndIntValue> lt_Reward;
            public int[] nJumpUIType;
            /// <summary>
            /// activity_id comes from msg.id. The target type and process id arrive as text and
            /// become 0 when TryParse fails. Conditions, hyperlinks and rewards are converted by
            /// the helper methods.
            /// </summary>
            public CPeriodicityTargetLibInfo(message.PeriodGlalsLib msg)
            {
                activity_id = msg.id;
                int.TryParse(msg.nTargetType, out nTargetType);
                arrTargetContentId = msg.described;
                int.TryParse(msg.procesId, out nProcesId);
								ToArrInt(msg.conditions, out arrTargetCondition);
                ToJump(msg.hyperlinks, out nJumpUIType);

								ToIdAndValue(msg.lt_Reward, out lt_Reward);
            }
        }
        #endregion
        #region 追龙活动
        /// <summary>
        /// One chase-dragon award pairing static config with a server state, where the state is
        /// compared against E_DragonActivityState values.
        /// </summary>
        public class CChaseDragonAward
        {
            public CNewChaseDragonData data;
            public int activityState;
        }

        /// <summary>
        /// One chase-dragon task: the player's current points and the static task config.
        /// </summary>
        public class CChaseDragonTask
        {
            public int curTaskPoint;
            public CNewChaseDragonTaskData taskdata;

            /// <summary>
            /// Finished once the current points reach max_point; for example, max 100 with 100
            /// current is finished and 99 is not. A task without config counts as unfinished.
            /// </summary>
            public bool IsFinished()
            {
                if (null == taskdata)
                {
                    return false;
                }
                if (taskdata.max_point > curTaskPoint)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Gives 1 for a finished task and 0 otherwise; CompDragonTask uses it to place
            /// finished tasks after unfinished ones.
            /// </summary>
            public int SortFinished
            {
                get
                {
                    if (taskdata.max_point > curTaskPoint)
                    {
                        return 0;
                    }
                    return 1;
                }
            }
        }
        /// <summary>
        /// Chase-dragon state built from static config lists and a dynamic server snapshot. The
        /// task list is kept unfinished-first, and the award list is ordered can-receive, then
        /// not-yet-receivable, then received.
        /// </summary>
        public class CChaseDragonActivityInfo
        {
            public int curDragonPoint { get; private set; }
            public long EndTimeMS { get; private set; }

            /// <summary>
            /// Comparison for List.Sort: unfinished tasks come before finished ones, and within a
            /// group the order is ascending sort_id. The first and last branches give the same
            /// result for the both-finished and both-unfinished cases. A null on either side
            /// compares as equal.
            /// </summary>
            private int CompDragonTask(CChaseDragonTask a, CChaseDragonTask b)
            {
                if (null != a && null != b)
                {

                    if (a.SortFinished == 1 && b.SortFinished == 1)
                    {
                        return a.taskdata.sort_id - b.taskdata.sort_id;
                    }
                    else if (a.SortFinished == 1 && b.SortFinished == 0)
                    {
                        return 1;
                    }
                    else if (a.SortFinished == 0 && b.SortFinished == 1)
                    {
                        return -1;
                    }

                    return a.taskdata.sort_id - b.taskdata.sort_id;
                }

                return 0;
            }
            /// <summary>
            /// Orders awards by ascending sort_id; a null on either side compares as equal.
            /// </summary>
            private int CompDragonAward(CChaseDragonAward a, CChaseDragonAward b)
            {
                if (null != a && null != b)
                {
                    return a.data.sort_id - b.data.sort_id;
                }

                return 0;
            }

            public List<CChaseDragonAward> ltChaseDrgonAward = new List<CChaseDragonAward>();
            public List<CChaseDragonTask> ltChaseDrgonTask = new List<CChaseDragonTask>();

            /// <summary>
            /// Static config lists, empty until SetUpChaseDragonStaticData replaces them. Dynamic
            /// lookups made before that find nothing.
            /// </summary>
            public List<message.TimeLimitConfig> ltChaseDragonStaticAward = new List<message.TimeLimitConfig>();
            public List<message.TimeLimitTask> ltChaseDragonStaticTask = new List<message.TimeLimitTask>();

            /// <summary>
            /// True if any award is in the can-receive state.
            /// </summary>
            public bool IsHaveGetAward()
            {
                if (null != ltChaseDrgonAward)
                {
                    for (int i = 0; i < ltChaseDrgonAward.Count; ++i)
                    {
                        CChaseDragonAward award = ltChaseDrgonAward[i];
                        if (award.activityState == (int)E_DragonActivityState.EDAS_CanReceiveAward)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Stores the message's lists by reference, then swaps in fresh config for existing
            /// tasks and awards whose id is still present, leaving entries without a match
            /// unchanged. Tasks are re-sorted because finished state and sort_id can change with
            /// new config. The award list keeps its current order.
            /// </summary>
            public void SetUpChaseDragonStaticData(message.SRspTimeLimitActDataMsg1683 _msg)
            {
                ltChaseDragonStaticAward = _msg.configData;
                ltChaseDragonStaticTask = _msg.taskData;

                for (int i = 0; i < ltChaseDrgonTask.Count; ++i)
                {
                    CChaseDragonTask task = ltChaseDrgonTask[i];
                    if (null != task &&
                        null != task.taskdata)
                    {
                        // Looks up by the task's current config id, so a task keeps its identity
                        // across config reloads.
                        message.TimeLimitTask temptask = ltChaseDragonStaticTask.Find(p => p.id == task.taskdata.nID);
                        if (null != temptask)
                        {
                            task.taskdata = new CNewChaseDragonTaskData(temptask);
                        }
                    }
                }
                ltChaseDrgonTask.Sort(CompDragonTask);

                for (int i = 0; i < ltChaseDrgonAward.Count; ++i)
                {
                    CChaseDragonAward award = ltChaseDrgonAward[i];
                    if (null != award &&
                        null != award.data)
                    {
                        message.TimeLimitConfig tempAward = ltChaseDragonStaticAward.Find(p => p.id == award.data.nID);
                        if (null != tempAward)
                        {
                            award.data = new CNewChaseDragonData(tempAward);
                        }
                    }
                }
            }

            /// <summary>
            /// Rebuilds tasks and awards from the server snapshot. endTime arrives in seconds and
            /// is stored in milliseconds, so 1000 becomes 1,000,000. Entries with no matching
            /// static config are logged and skipped, which is why static data must be loaded first.
            /// </summary>
            public void SetupChaseDrgonDynamicData(message.SSendTimeLimitTaskActivityListMsg1660 _msg)
            {
                ltChaseDrgonTask.Clear();
                ltChaseDrgonAward.Clear();
                this.curDragonPoint = _msg.currPoint;
                this.EndTimeMS = _msg.endTime * 1000L;

                for (int i = 0; i < _msg.taskListInfo.Count; ++i)
                {
                    message.TimeLimitTaskInfo msgtask = _msg.taskListInfo[i];

                    CChaseDragonTask newtask = new CChaseDragonTask();
                    newtask.curTaskPoint = msgtask.currTaskPoint;

                    message.TimeLimitTask temptask = ltChaseDragonStaticTask.Find(p => p.id == msgtask.timeTaskId);
                    if (null != temptask)
                    {
                        newtask.taskdata = new CNewChaseDragonTaskData(temptask);
                        ltChaseDrgonTask.Add(newtask);
                    }
                    else
                    {
                        BLog.E(this, "DBG:静态数据找不到TimeLimitTaskInfo.id= " + msgtask.timeTaskId);
                    }
                }
                ltChaseDrgonTask.Sort(CompDragonTask);

                #region 这里需要进行状态排序，状态1的放前面，状态2的方后面
                // Awards are split into three buckets by state (a is can-receive, b is received, c
                // is not-yet-receivable), each bucket is sorted by sort_id, and they are joined as
                // a, c, b. An award whose state is none of these three goes into no bucket and is
                // left out of the list.
                List<CChaseDragonAward> a = new List<CChaseDragonAward>();
                List<CChaseDragonAward> b = new List<CChaseDragonAward>();
                List<CChaseDragonAward> c = new List<CChaseDragonAward>();
                for (int i = 0; i < _msg.activityListInfo.Count; ++i)
                {
                    message.TimeLimitActivityInfo msgaward = _msg.activityListInfo[i];
                    CChaseDragonAward newaeard = new CChaseDragonAward();
                    newaeard.activityState = msgaward.activityState;

                    message.TimeLimitConfig tempAward = ltChaseDragonStaticAward.Find(p => p.id == msgaward.activityId);
                    if (null != tempAward)
                    {
                        newaeard.data = new CNewChaseDragonData(tempAward);

                        if (msgaward.activityState == (int)E_DragonActivityState.EDAS_CanReceiveAward)
                        {
                            a.Add(newaeard);
                        }
                        else if (msgaward.activityState == (int)E_DragonActivityState.EDAS_HaveReceiveAward)
                        {
                            b.Add(newaeard);
                        }
                        else if (msgaward.activityState == (int)E_DragonActivityState.EDAS_DoNotReceiveAward)
                        {
                            c.Add(newaeard);
                        }
                    }
                    else
                    {
                        BLog.E(this, "DBG:静态数据找不到TimeLimitActivityInfo.id= " + msgaward.activityId);
                    }
                }

                a.Sort(CompDragonAward);
                c.Sort(CompDragonAward);
                b.Sort(CompDragonAward);

                this.ltChaseDrgonAward.Clear();
                this.ltChaseDrgonAward.AddRange(a);
                this.ltChaseDrgonAward.AddRange(c);
                this.ltChaseDrgonAward.AddRange(b);

                // AddRange copied the references into the main list, so clearing the temporary
                // lists does not affect it.
                a.Clear();
                c.Clear();
                b.Clear();
                #endregion
            }
            /// <summary>
            /// On a successful claim, marks the matching award as received and rebuilds the
            /// three-bucket order, so the claimed award moves into the received group at the end.
            /// An unsuccessful result leaves the list as it was.
            /// </summary>
            public void OnRecieveGetChaseDragonAwardMsg(message.SGetTimeLimitActivityResultMsg1662 _msg)
            {
                if(_msg.result)
                {
                    // Matches on the award's config id, which the message's activityId is compared
                    // against.
                    CChaseDragonAward award  = this.ltChaseDrgonAward.Find(p => p.data.nID == _msg.activityId);
                    if(null != award)
                    {
                        award.activityState = (int)E_DragonActivityState.EDAS_HaveReceiveAward;
                    }

                    #region 这里需要进行状态排序，状态1的放前面，状态2的方后面
                    List<CChaseDragonAward> a = new List<CChaseDragonAward>();
                    List<CChaseDragonAward> b = new List<CChaseDragonAward>();
                    List<CChaseDragonAward> c = new List<CChaseDragonAward>();
                    for (int i = 0; i < ltChaseDrgonAward.Count; ++i)
                    {
                        CChaseDragonAward msgaward = ltChaseDrgonAward[i];
                        if (msgaward.activityState == (int)E_DragonActivityState.EDAS_CanReceiveAward)
                        {
                            a.Add(msgaward);
                        }
                        else if (msgaward.activityState == (int)E_DragonActivityState.EDAS_HaveReceiveAward)
                        {
                            b.Add(msgaward);
                        }
                        else if (msgaward.activityState == (int)E_DragonActivityState.EDAS_DoNotReceiveAward)
                        {
                            c.Add(msgaward);
                        }
                    }
                    a.Sort(CompDragonAward);
                    c.Sort(CompDragonAward);
                    b.Sort(CompDragonAward);

                    this.ltChaseDrgonAward.Clear();
                    this.ltChaseDrgonAward.AddRange(a);
                    this.ltChaseDrgonAward.AddRange(c);
                    this.ltChaseDrgonAward.AddRange(b);

                    a.Clear();
                    c.Clear();
                    b.Clear();
                    #endregion
                }
            }
        }
        #endregion

        #region 富贵红包活动 排位活动接口
        /// <summary>
        /// A rank-battle button parsed from a table row, holding a localised label, a rank type, an
        /// id, a state and an open and close day.
        /// </summary>
        public class CRankBattleBtnInfo
        {
            public int _nOpenDay;
            public int _nCloseDay;

            /// <summary>
            /// Only the first comma-separated part of lifeCycle is read, and it is split on ':'
            /// into open day and close day. For example, "3:7,9:12" gives open 3 and close 7, "5"
            /// gives open 5 and close 0, and an empty string gives 0 and 0.
            /// </summary>
            public CRankBattleBtnInfo(message.SimpleActivityRankRewardTab _msg)
            {
                strBtnName = StringByCurLanguage.GetCurLanguageStr(_msg.classText);
                RankType = _msg.rankType;
                nId = _msg.id;
                State = _msg.state;

                // These locals have the same names as the fields and hide them; the parsed values
                // are copied into the fields at the end.
                int _nOpenDay = 0;
                int _nCloseDay = 0;

                string[] _lifeCycle1 = _msg.lifeCycle.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                if (_lifeCycle1.Length != 0)
                {
                    string[] _lifeCycle2 = _lifeCycle1[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A value that does not parse as an integer becomes 0.
                    int.TryParse(_lifeCycle2[0], out _nOpenDay);

                    if (_lifeCycle2.Length > 1)
                    {
                        int.TryParse(_lifeCycle2[1], out _nCloseDay);
                    }
                }

                this._nOpenDay = _nOpenDay;
                this._nCloseDay = _nCloseDay;
            }
            public int nOpenDay
            { get { return _nOpenDay; } }

            /// <summary>
            /// 排位活动结束开始显示上期排名 如果该值是0 那么一直显示
            /// </summary>
            public int nCloseDay
            { get { return _nCloseDay; } }

            public string strBtnName { get; private set; }
            /// <summary>
            /// rankType: 1.VIP等级,2.战力,3.等级, 富贵红包排位传此处静态表ID
            /// </summary>
            public int RankType { get; private set; }
            public int nId { get; private set; }
            public int State { get; private set; }

        }
        /// <summary>
        /// One row in a rank award list: a title plus parsed item id and count pairs.
        /// </summary>
        public class CRankBattleSingleAwardInfo
        {
            /// <summary>
            /// Rows built from a title and an award string get Int32.MaxValue as their id instead
            /// of a table id.
            /// </summary>
            public CRankBattleSingleAwardInfo(string _strTitle, string _award)
            {
                nId = Int32.MaxValue;
                this.strTitle = _strTitle;
                this.Prase(_award);
            }

            public CRankBattleSingleAwardInfo(message.ActivityRankLibData _msg)
            {
                this.nId = _msg.id;
                this.strTitle = StringByCurLanguage.GetCurLanguageStr(_msg.detail);
                this.Prase(_msg.reward);
            }

            /// <summary>
            /// Parses "id:count" pairs separated by commas into a new list. For example,
            /// "1001:5,1002" gives (1001,5) and (1002,0). A part that does not parse becomes 0, and
            /// an empty string gives an empty list.
            /// </summary>
            private void Prase(string _award)
            {
                this.ltItem = new List<IdAndIntValue>();
                string[] _sItem = _award.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < _sItem.Length; ++i)
                {
                    string[] sItemValue = _sItem[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int ItemID = 0;
                    int ItemValue = 0;
                    int.TryParse(sItemValue[0], out ItemID);
                    if (sItemValue.Length > 1)
                    {
                        int.TryParse(sItemValue[1], out ItemValue);
                    }

                    IdAndIntValue idAndValue = new IdAndIntValue();
                    idAndValue.nID = ItemID;
                    idAndValue.nValue = ItemValue;
                    ltItem.Add(idAndValue);
                }
            }
            public int nId { get; private set; }
            public string strTitle { get; private set; }
            public List<IdAndIntValue> ltItem { get; private set; }
        }
        #endregion
    }



    #endregion
}
