/*
 * Client-side controller for the cross-server new-server union war. Create registers handlers for
 * server messages and Release removes them. Send methods build request messages and put them on
 * the game connection. Reply handlers store data either in the lazily built CNewUnionWarInfo
 * holder or in the schedule, record and shop collections here, then notify UI code through the
 * public Action events, each raised only when it has a subscriber. Entering the battle hooks
 * map-change events, so leaving the battle map drops the battle info and closes every window.
 * Window logic objects are created on first access and discarded by CloseAllNewUnionWarWindow.
 */
using System;
using System.Collections.Generic;
using message;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    // 跨服新服会战逻辑
    public class CLogicNewUnionWar : CLogicBase
    {
        /// <summary>
        /// Module this logic belongs to. Every send goes through MoudlePlay.Master.NetGame, and
        /// every window logic below is constructed with this module.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Only stores the module. No server handler is attached until Create runs.
        /// </summary>
        public CLogicNewUnionWar(CMoudlePlay aMoudlePlay) { m_iMoudlePlay = aMoudlePlay; }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        #region 数据定义

        // 跨服新服会战模块数据
        private CNewUnionWarInfo m_newUnionWarInfo;

        /// <summary>
        /// Lazily creates the holder on first read. OnChangeMapLeaveBattle and
        /// ReleaseAllNewUnionWarInfo set the field back to null, so the next read returns a fresh
        /// empty instance; callers should not keep the returned object across a battle exit.
        /// </summary>
        public CNewUnionWarInfo NewUnionWarInfo
        {
            get
            {
                if (null == m_newUnionWarInfo)
                {
                    m_newUnionWarInfo = new CNewUnionWarInfo();
                }

                return m_newUnionWarInfo;
            }
        }

        /// <summary>
        /// Backing field and property share one value. The type-3 branch of
        /// HandleSReponseUnionBattleTowerCreateResultMsg reads it to pick the week list for
        /// incoming rank rows, so it must be set before that reply arrives. Values 1 to 4 are
        /// handled; any other value only removes that key from aWeekTypeRecordDict and raises no
        /// event.
        /// </summary>
        public int weekType;
        public int WeekType
        {
            get { return weekType; }
            set { weekType = value; }
        }
        
        // 淘汰赛信息，key 2：决赛，4 ：淘汰赛第4组
        public Dictionary<int, List<CNewUnionBattleCreateInfo>> aEliminationDict;
        // 循环赛信息
        public List<CNewUnionBattleCreateInfo> aCirculationList;

        // 新服会战记录
        public Dictionary<int, List<CNewUnionBattlePointRank>> aWeekTypeRecordDict = new Dictionary<int, List<CNewUnionBattlePointRank>>();
        /// <summary>
        /// The per-week lists (1, 2, 3, and 4 for all weeks) are rebuilt on each matching type-3
        /// reply and are the same objects stored as values in aWeekTypeRecordDict. A reply with no
        /// rows leaves the list null.
        /// </summary>
        public List<CNewUnionBattlePointRank> aOneWeekRecordList;
        public List<CNewUnionBattlePointRank> aTwoWeekRecordList;
        public List<CNewUnionBattlePointRank> aThreeWeekRecordList;
        public List<CNewUnionBattlePointRank> aAllWeekRecordList;
        // 商店兑换
        public List<ShopDataAndBuyLimit> aShopItemIdAndLimit;
        // 个人商店兑换
        public List<PersonalMobaShopDataAndBuyLimit> m_ltPersonalMobaShopItemIdAndLimit;
        #endregion

        #region 界面逻辑

        // 展示详情界面
        private UiNewUnionWarDisplayDetailsLogic m_UiNewUnionWarDisplayDetailsLogic;
        /// <summary>
        /// Every window getter follows the same pattern: create on first access, return the cached
        /// instance afterwards. CloseAllNewUnionWarWindow nulls the field, so the next access
        /// builds a new instance. Reading IsShowing through a getter therefore creates the object
        /// if it does not exist yet.
        /// </summary>
        public UiNewUnionWarDisplayDetailsLogic UiNewUnionWarDisplayDetailsLogic
        {
            get
            {
                if (null == m_UiNewUnionWarDisplayDetailsLogic)
                {
                    m_UiNewUnionWarDisplayDetailsLogic = new UiNewUnionWarDisplayDetailsLogic(MoudlePlay);
                }
                return m_UiNewUnionWarDisplayDetailsLogic;
            }
        }

        // 战斗主界面
        private UiNewUnionWarMainFramLogic m_uiNewUnionWarMainFramLogic;
        /// <summary>
        /// Opened by HandleSEnterUnionBattleTowerMsg once the battle info has been set up.
        /// </summary>
        public UiNewUnionWarMainFramLogic UiNewUnionWarMainFramLogic
        {
            get
            {
                if (null == m_uiNewUnionWarMainFramLogic)
                {
                    m_uiNewUnionWarMainFramLogic = new UiNewUnionWarMainFramLogic(MoudlePlay);
                }
                return m_uiNewUnionWarMainFramLogic;
            }
        }

        // 兑换功界面
        private UiNewUnionWarShopLogic m_uiNewUnionWarShopLogic;
        /// <summary>
        /// Opened when a shared-shop open reply arrives. A purchase reply updates its
        /// m_ShopDataAndBuyLimit entries in place.
        /// </summary>
        public UiNewUnionWarShopLogic UiNewUnionWarShopLogic
        {
            get
            {
                if (null == m_uiNewUnionWarShopLogic)
                {
                    m_uiNewUnionWarShopLogic = new UiNewUnionWarShopLogic(MoudlePlay);
                }
                return m_uiNewUnionWarShopLogic;
            }
        }

        // 自己死亡界面
        private UiNewUnionWarSelfDeadLogic m_uiNewUnionWarSelfDeadLogic;
        public UiNewUnionWarSelfDeadLogic UiNewUnionWarSelfDeadLogic
        {
            get
            {
                if (null == m_uiNewUnionWarSelfDeadLogic)
                {
                    m_uiNewUnionWarSelfDeadLogic = new UiNewUnionWarSelfDeadLogic(MoudlePlay);
                }
                return m_uiNewUnionWarSelfDeadLogic;
            }
        }

        // 战斗结果界面--自己
        private UiNewUnionWarResultLogic m_uiNewUnionWarResultLogic;
        /// <summary>
        /// Opened by HandleSEndUnionBattleTowerRewardMsg after the end-of-battle window has been
        /// filled.
        /// </summary>
        public UiNewUnionWarResultLogic UiNewUnionWarResultLogic
        {
            get
            {
                if (null == m_uiNewUnionWarResultLogic)
                {
                    m_uiNewUnionWarResultLogic = new UiNewUnionWarResultLogic(MoudlePlay);
                }
                return m_uiNewUnionWarResultLogic;
            }
        }

        // 战斗结束界面
        private UiNewUnionWarWindUpLogic m_uiNewUnionWarWindUpLogic;
        /// <summary>
        /// Receives the end-of-battle result through SetupEndUnionBattleWarResultInfo before the
        /// result window opens.
        /// </summary>
        public UiNewUnionWarWindUpLogic UiNewUnionWarWindUpLogic
        {
            get
            {
                if (null == m_uiNewUnionWarWindUpLogic)
                {
                    m_uiNewUnionWarWindUpLogic = new UiNewUnionWarWindUpLogic(MoudlePlay);
                }
                return m_uiNewUnionWarWindUpLogic;
            }
        }

        // 对阵列表界面
        private UiNewUnionWarAgainstListLogic m_uiNewUnionWarAgainstListLogic;
        public UiNewUnionWarAgainstListLogic UiNewUnionWarAgainstListLogic
        {
            get
            {
                if (null == m_uiNewUnionWarAgainstListLogic)
                {
                    m_uiNewUnionWarAgainstListLogic = new UiNewUnionWarAgainstListLogic(MoudlePlay);
                }
                return m_uiNewUnionWarAgainstListLogic;
            }
        }

        // 积分榜详细排行界面
        private UiNewUnionWarDetailRankLogic m_uiNewUnionWarDetailRankLogic;
        /// <summary>
        /// HandleSendUnionBattleTowerRankMsg checks the backing field before using this getter, so
        /// a detail-rank message never creates this window on its own.
        /// </summary>
        public UiNewUnionWarDetailRankLogic UiNewUnionWarDetailRankLogic
        {
            get
            {
                if (null == m_uiNewUnionWarDetailRankLogic)
                {
                    m_uiNewUnionWarDetailRankLogic = new UiNewUnionWarDetailRankLogic(MoudlePlay);
                }
                return m_uiNewUnionWarDetailRankLogic;
            }
        }

		// 战报
        private UiNewUnionWarRewardWndLogic m_UiNewUnionWarRewardWndLogic;
        public  UiNewUnionWarRewardWndLogic UiNewUnionWarRewardWndLogic
        {
            get
            {
                if (null == m_UiNewUnionWarRewardWndLogic)
                {
                    m_UiNewUnionWarRewardWndLogic = new UiNewUnionWarRewardWndLogic(MoudlePlay);
                }
                return m_UiNewUnionWarRewardWndLogic;
            }
        }

        // 战斗商店
        private UiBattleShopLogic m_UiBattleShopLogic;
        public UiBattleShopLogic UiBattleShopLogic
        {
            get
            {
                if (null == m_UiBattleShopLogic)
                {
                    m_UiBattleShopLogic = new UiBattleShopLogic(MoudlePlay);
                }
                return m_UiBattleShopLogic;
            }
        }

        // 万圣节化妆界面
        private UiNewUnionWarPlayFaceFigureLogic m_UiNewUnionWarPlayFaceFigureLogic;
        /// <summary>
        /// Opened on battle entry unless it is already showing.
        /// </summary>
        public UiNewUnionWarPlayFaceFigureLogic UiNewUnionWarPlayFaceFigureLogic
        {
            get {
                if (null == m_UiNewUnionWarPlayFaceFigureLogic)
                {
                    m_UiNewUnionWarPlayFaceFigureLogic = new UiNewUnionWarPlayFaceFigureLogic(MoudlePlay);
                }
                return m_UiNewUnionWarPlayFaceFigureLogic;
            }
        }

        // 战场个人商店
        private UiNewUnionWarPersonalShopLogic m_uiNewUnionWarPersonalShopLogic;
        /// <summary>
        /// Opened when a personal-shop open reply arrives. Purchase replies update its
        /// m_ltPersonalMobaShopDataAndBuyLimit entries in place.
        /// </summary>
        public UiNewUnionWarPersonalShopLogic UiNewUnionWarPersonalShopLogic
        {
            get {
                if (null == m_uiNewUnionWarPersonalShopLogic)
                {
                    m_uiNewUnionWarPersonalShopLogic = new UiNewUnionWarPersonalShopLogic(MoudlePlay);
                }
                return m_uiNewUnionWarPersonalShopLogic;
            }
        }

        // 画圈圈语音信号界面
        private UiNewUnionWarVoiceSignalLogic m_uiNewUnionWarVoiceSignalLogic;
        public UiNewUnionWarVoiceSignalLogic UiNewUnionWarVoiceSignalLogic
        {
            get {
                if (null == m_uiNewUnionWarVoiceSignalLogic)
                {
                    m_uiNewUnionWarVoiceSignalLogic = new UiNewUnionWarVoiceSignalLogic(MoudlePlay);
                }
                return m_uiNewUnionWarVoiceSignalLogic;
            }
        }
        
        // 龙刷新界面
        private UiNewUnionWarDragonRefreshNoticeLogic m_uiNewUnionWarDragonRefreshNoticeLogic;
        /// <summary>
        /// Opened each time a boss-born message arrives.
        /// </summary>
        public UiNewUnionWarDragonRefreshNoticeLogic UiNewUnionWarDragonRefreshNoticeLogic
        {
            get {
                if (null == m_uiNewUnionWarDragonRefreshNoticeLogic)
                {
                    m_uiNewUnionWarDragonRefreshNoticeLogic = new UiNewUnionWarDragonRefreshNoticeLogic(MoudlePlay);
                }
                return m_uiNewUnionWarDragonRefreshNoticeLogic;
            }
        }

        // 队伍信息 Ex界面
        private UiNewUnionWarTeamExDisplayLogic m_uiNewUnionWarTeamExDisplayLogic;
        public UiNewUnionWarTeamExDisplayLogic UiNewUnionWarTeamExDisplayLogic
        {
            get
            {
                if (null == m_uiNewUnionWarTeamExDisplayLogic)
                {
                    m_uiNewUnionWarTeamExDisplayLogic = new UiNewUnionWarTeamExDisplayLogic(MoudlePlay);
                }
                return m_uiNewUnionWarTeamExDisplayLogic;
            }
        }

        /// <summary>
        /// Closed and discarded along with the other windows in CloseAllNewUnionWarWindow.
        /// </summary>
        private UiTemporaryGsValueChangeLogic m_uiTemporaryGsValueChangeLogic;

        public UiTemporaryGsValueChangeLogic UiTemporaryGsValueChangeLogic
        {
            get
            {
                if (null == m_uiTemporaryGsValueChangeLogic)
                {
                    m_uiTemporaryGsValueChangeLogic = new UiTemporaryGsValueChangeLogic(MoudlePlay);
                }
                return m_uiTemporaryGsValueChangeLogic;
            }
        }

        #endregion

        #region 回调

        //更新战场简要排行榜回调
        public Action<E_REQUESTLIST_TYPE> EventSimpleRankRefresh;
        //再刷新自己数据的委托
        public Action EventSelfBattleInfoRefresh;
        //再刷新自己的击杀数
        public Action EventKillHeadNumRefresh;
        //进入跨服帝国战成功
        public Action EventEnterBattleGroundSuccess;
        // 刷新周记录战况积分榜数据
        public Action<Dictionary<int,List<CNewUnionBattlePointRank>>> EventWeekTypeRecordBattlePointRank;
        // 刷新循环赛节目列表
        public Action<List<CNewUnionBattleCreateInfo>> EventUnionCirculationInfo;
        // 刷新淘汰赛节目列表
        public Action<Dictionary<int, List<CNewUnionBattleCreateInfo>>> EventUnionEliminationInfo;
        // 刷新跨服会战战争币消耗
        public Action<int> EventRefreshWarCurrency;
        // 刷新兑换物品最新数据
        public Action<ShopDataAndBuyLimit> EventRefreshBuyLimit;
        // 刷新个人商店兑换物品最新数据
        public Action<PersonalMobaShopDataAndBuyLimit> EventRefreshPersonalBuyLimit;
        // 战斗结束
        public Action EventEndBattle;

        // 第三个贡献币主界面刷新回调
        public Action EventContributeSuccess;
        #endregion


        /// <summary>
        /// Orders point-rank entries by the rank field, smaller values first. Each week's record
        /// list is sorted with it after a type-3 reply.
        /// </summary>
        public class Comparer : IComparer<CNewUnionBattlePointRank>
        {
            /// <summary>
            /// A single shared instance, so sorting allocates no comparer.
            /// </summary>
            public static Comparer Instance = new Comparer();
            public int Compare(CNewUnionBattlePointRank x, CNewUnionBattlePointRank y)
            {
                // A null on either side compares as equal, which leaves null entries unordered
                // relative to their neighbours.
                if (null == x || null == y)
                {
                    return 0;
                }
                if (x == y)
                {
                    return 0;
                }

                int xrank = x.rank;
                int yrank = y.rank;

                // Worked case: x.rank 3 against y.rank 1 returns 1, so the entry with rank 1 sorts
                // ahead of the one with rank 3.
                if (xrank > yrank)
                {
                    return 1;
                }
                return -1;
            }
        }

        /// <summary>
        /// 循环赛比较器
        /// </summary>
        public class ComparerCirculation : IComparer<CNewUnionBattleCreateInfo>
        {
            /// <summary>
            /// A single shared instance used to sort the round-robin list.
            /// </summary>
            public static ComparerCirculation Instance = new ComparerCirculation();

            /// <summary>
            /// Orders round-robin entries by BattleTime ascending. Equal times return 0.
            /// </summary>
            public int Compare(CNewUnionBattleCreateInfo x, CNewUnionBattleCreateInfo y)
            {
                if (null == x || null == y)
                {
                    return 0;
                }
                if (x == y)
                {
                    return 0;
                }

                int time1 = x.BattleTime;
                int time2 = y.BattleTime;

                if (time1 > time2)
                {
                    return 1;
                }
                // Worked case: times 1200 and 1800 give -1, so the 1200 match comes first; 1800
                // against 1800 gives 0.
                return time1 < time2 ? -1 : 0;
            }
        }
        #region 重载

        // 创建
        public override void Create()
        {
            // Each server message id is bound to its handler here. Release must remove the same id
            // and handler pairs, or a handler stays attached after this logic is released.
            ATPackage.Instance.RegistResponseCallback<SSendUnionBattleTowerRankMsg2241>((int)ProtocolId.Server.SSendUnionBattleTowerRankMsg2241, HandleSendUnionBattleTowerRankMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateUnionBattleTowerPointMsg2242>((int)ProtocolId.Server.SUpdateUnionBattleTowerPointMsg2242, HandleSUpdateUnionBattleTowerPointMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateRoleUnionBattleTowerPointMsg2243>((int)ProtocolId.Server.SUpdateRoleUnionBattleTowerPointMsg2243, HandleSUpdateRoleUnionBattleTowerPointMsg);
            ATPackage.Instance.RegistResponseCallback<SEnterUnionBattleTowerMsg2244>((int)ProtocolId.Server.SEnterUnionBattleTowerMsg2244, HandleSEnterUnionBattleTowerMsg);
            ATPackage.Instance.RegistResponseCallback<SEndUnionBattleTowerRewardMsg2245>((int)ProtocolId.Server.SEndUnionBattleTowerRewardMsg2245, HandleSEndUnionBattleTowerRewardMsg);
            ATPackage.Instance.RegistResponseCallback<SReqContributionBattleMoneyMsg2247>((int)ProtocolId.Server.SReqContributionBattleMoneyMsg2247, HandleSReqContributionBattleMoneyMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionBattleTowerInfoResultMsg2249>((int)ProtocolId.Server.SResponseUnionBattleTowerInfoResultMsg2249, HandleSResponseUnionBattleTowerInfoResultMsg);
            ATPackage.Instance.RegistResponseCallback<SReponseUnionBattleTowerCreateResultMsg2252>((int)ProtocolId.Server.SReponseUnionBattleTowerCreateResultMsg2252, HandleSReponseUnionBattleTowerCreateResultMsg);
            ATPackage.Instance.RegistResponseCallback<SReqBuyContributionBattleItemResultMsg2254>((int)ProtocolId.Server.SReqBuyContributionBattleItemResultMsg2254, HandleSReponseUnionOpenOrBuyItemResultMsg);
            ATPackage.Instance.RegistResponseCallback<SReqChangeUnionBattleTowerContentResultMsg2256>((int)ProtocolId.Server.SReqChangeUnionBattleTowerContentResultMsg2256, HandleSReqChangeUnionBattleTowerContentResultMsg2256);
            ATPackage.Instance.RegistResponseCallback<SRequestUnionBattleTowerVoicerRstMsg2271>((int)ProtocolId.Server.SRequestUnionBattleTowerVoicerRstMsg2271, SRequestUnionBattleTowerVoicerRstMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionBattleTowerBossBornMsg2272>((int)ProtocolId.Server.SUnionBattleTowerBossBornMsg2272, SUnionBattleTowerBossBornMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionBattleTowerOrganOrBuffRemoveMsg2273>((int)ProtocolId.Server.SUnionBattleTowerOrganOrBuffRemoveMsg2273, SUnionBattleTowerOrganOrBuffRemoveMsg);
            // The base class is created only after all handlers are registered.
            base.Create();
        }

        // 释放
        public override void Release()
        {
            // Mirrors the registrations in Create, one removal per message id.
            ATPackage.Instance.UnregistResponseCallBack<SSendUnionBattleTowerRankMsg2241>((int)ProtocolId.Server.SSendUnionBattleTowerRankMsg2241, HandleSendUnionBattleTowerRankMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateUnionBattleTowerPointMsg2242>((int)ProtocolId.Server.SUpdateUnionBattleTowerPointMsg2242, HandleSUpdateUnionBattleTowerPointMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateRoleUnionBattleTowerPointMsg2243>((int)ProtocolId.Server.SUpdateRoleUnionBattleTowerPointMsg2243, HandleSUpdateRoleUnionBattleTowerPointMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEnterUnionBattleTowerMsg2244>((int)ProtocolId.Server.SEnterUnionBattleTowerMsg2244, HandleSEnterUnionBattleTowerMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEndUnionBattleTowerRewardMsg2245>((int)ProtocolId.Server.SEndUnionBattleTowerRewardMsg2245, HandleSEndUnionBattleTowerRewardMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReqContributionBattleMoneyMsg2247>((int)ProtocolId.Server.SReqContributionBattleMoneyMsg2247, HandleSReqContributionBattleMoneyMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionBattleTowerInfoResultMsg2249>((int)ProtocolId.Server.SResponseUnionBattleTowerInfoResultMsg2249, HandleSResponseUnionBattleTowerInfoResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReponseUnionBattleTowerCreateResultMsg2252>((int)ProtocolId.Server.SReponseUnionBattleTowerCreateResultMsg2252, HandleSReponseUnionBattleTowerCreateResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReqBuyContributionBattleItemResultMsg2254>((int)ProtocolId.Server.SReqBuyContributionBattleItemResultMsg2254, HandleSReponseUnionOpenOrBuyItemResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReqChangeUnionBattleTowerContentResultMsg2256>((int)ProtocolId.Server.SReqChangeUnionBattleTowerContentResultMsg2256, HandleSReqChangeUnionBattleTowerContentResultMsg2256);
            ATPackage.Instance.UnregistResponseCallBack<SRequestUnionBattleTowerVoicerRstMsg2271>((int)ProtocolId.Server.SRequestUnionBattleTowerVoicerRstMsg2271, SRequestUnionBattleTowerVoicerRstMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionBattleTowerBossBornMsg2272>((int)ProtocolId.Server.SUnionBattleTowerBossBornMsg2272, SUnionBattleTowerBossBornMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionBattleTowerOrganOrBuffRemoveMsg2273>((int)ProtocolId.Server.SUnionBattleTowerOrganOrBuffRemoveMsg2273, SUnionBattleTowerOrganOrBuffRemoveMsg);
            // Stored data is released first, which also clears the round-robin and elimination
            // event subscribers. Every window is closed after that.
            ReleaseAllNewUnionWarInfo();
            CloseAllNewUnionWarWindow();
            base.Release();
        }

        // 重连成功
        public override void ReconnectSuccess()
        {
            // Only forwards to the base class. No data is requested again after a reconnect.
            base.ReconnectSuccess();
        }

        #endregion

        #region 请求及发送消息

        //发送请求积分排名信息
        public void SendCRequestUnionBattleTowerInfoMsg2248()
        {
            // The request carries no fields and is sent on the game connection.
            var msg = new CRequestUnionBattleTowerInfoMsg2248();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        // 发送帝国战   进入战场
        public void SendCPlayerEnterUnionBattleTowerMsg2250()
        {
            // When the configured graphics channel is not Fastest and the device is not rated
            // Best, a two-button box is shown before entering. Both callbacks end by sending the
            // enter request. The second callback first saves the current channel through
            // SetTempGraphicsType, then switches to Fastest and syncs the settings page. If either
            // condition fails, the request is sent at once.
            if (MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel != E_GraphicsType.Fastest
                && PerformanceDeviceManager.GetInstance().GetGraphicType() != E_GraphicsType.Best)
            {
                UiMessageBoxLogic messageBoxLogic = new UiMessageBoxLogic();
                messageBoxLogic.OpenForLeftAndRightBtn(
                            90096008,
                            90174200,
                            90090047,
                            90090046,
                            delegate()
                            {
                                DoSendCPlayerEnterUnionBattleTowerMsg2250();
                            },
                            delegate()
                            {
                                // The current channel is read before it is overwritten, so the
                                // setting module keeps the value the player had.
                                E_GraphicsType temp = MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel;
                                MoudlePlay.Master.LogicSetting.SetTempGraphicsType(temp);
                                MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel = E_GraphicsType.Fastest;
                                MoudlePlay.Master.LogicSetting.SyncAudioPage();
                                DoSendCPlayerEnterUnionBattleTowerMsg2250();
                            },
                            false
                        );
                // Returning here stops the direct send below, so the request goes out only from a
                // dialog callback.
                return;
            }
            DoSendCPlayerEnterUnionBattleTowerMsg2250();
        }

        private void DoSendCPlayerEnterUnionBattleTowerMsg2250()
        {
            // The player joins the current union room before the enter request goes out.
            MoudlePlay.SocialLogic.JoinCurrUnionRoom();

            // 发送消息
            var msg = new CPlayerEnterUnionBattleTowerMsg2250();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        // 发送帝国战  修改战争宣言
        public void SendCReqChangeUnionBattleTowerContentMsg2255(string strContent)
        {
            var msg = new CReqChangeUnionBattleTowerContentMsg2255();
            // The text is sent exactly as given; this method does no length or content check.
            msg.content = strContent;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        // 请求简易会战积分排名信息
        public void SendCRequestUnionBattleTowerPointList2240(E_REQUESTLIST_TYPE type, bool bIsDetailRank = false)
        {
            var msg = new CRequestUnionBattleTowerPointList2240();
            // listType carries the enum value. isAll is 1 only for the detailed list.
            // HandleSendUnionBattleTowerRankMsg branches on the same two fields in the rank
            // message it receives.
            msg.listType = (int)type;
            msg.isAll = bIsDetailRank ? 1 : 0;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        // 请求跨服新服战令信息
        public void SendCReqContributionBattleMoneyMsg2246()
        {
            var msg = new CReqContributionBattleMoneyMsg2246();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        // 返回城市发送消息 
        public void SendBackHomeMsg()
        {
            // Movement is stopped before the transfer loading starts, but only when a world and a
            // self controller exist.
            if (MoudlePlay.World != null && MoudlePlay.World.SelfController != null)
            {
                MoudlePlay.World.Self.Stop();
            }
            // The relive position message is sent only when the loading callback reports bEndLoad
            // as true. If loading does not finish, nothing is sent.
            MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, delegate(bool bEndLoad)
            {
                if (bEndLoad)
                {
                    var sendMsg = new CChoseRelivePostionMsg306();
                    sendMsg.reliveType = 3;
                    ATPackage.Instance.SendToServer(sendMsg, MoudlePlay.Master.NetGame);
                }
            });
        }

        // 请求发送语音
        public void SendRequestPlayUnionBattleVoiceMsg(int voiceDataId)
        {
            // The sound plays and the notice shows locally only when the id exists in the
            // MobaCommandData table. The request to the server is sent in every case, including
            // ids missing from the table.
            MobaCommandData data = null;
            if(AData<MobaCommandData>.Dict.TryGetValue(voiceDataId, out data))
            {
                MoudlePlay.World.AudioPlay.Play(data.voice, CLogicAudioPlay.AudioType.Effect);
            }
            // 项目组要求添加语音提示
            if (null != data)
            {
                MoudlePlay.ShowNotice(data.show_txtid, 0);
            }

            var msg = new CRequestUnionBattleTowerVoiceMsg2270();
            msg.id = voiceDataId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        #endregion

        #region 处理回消息

        // 获取新服会战每周信息详情处理
        public void HandleSResponseUnionBattleTowerInfoResultMsg(SResponseUnionBattleTowerInfoResultMsg2249 msg)
        {
            // The reply is passed on only while the details window is showing. Reading IsShowing
            // goes through the lazy getter, so it creates the window logic if none exists.
            if (UiNewUnionWarDisplayDetailsLogic.IsShowing)
            {
                UiNewUnionWarDisplayDetailsLogic.HandleSResponseUnionBattleTowerInfoResultMsg2249(msg);
            }
        }

        // 处理进入跨服帝国战
        public void HandleSEnterUnionBattleTowerMsg(SEnterUnionBattleTowerMsg2244 msg)
        {
            // 设置战斗核心信息
            NewUnionWarInfo.SetupDanymicBattleInfo(msg);

            UiNewUnionWarMainFramLogic.Open();
            // Each handler is removed before it is added, so repeated enter messages leave exactly
            // one subscription. Removing a handler that is not subscribed does nothing.
            MoudlePlay.EventChangingMapFinish -= OnChangeMapLeaveBattle;
            MoudlePlay.EventChangingMapFinish += OnChangeMapLeaveBattle;

            // CloseAllNewUnionWarWindow now runs at the start of every map change while this hook
            // is in place.
            MoudlePlay.EventChangingMap -= CloseAllNewUnionWarWindow;
            MoudlePlay.EventChangingMap += CloseAllNewUnionWarWindow;

            // 隐藏帮助按钮
            if (MoudlePlay.UISmallMap.IsShowing)
            {
                // When the small map is showing it is switched to its detail mode.
                MoudlePlay.UISmallMap.OpenDetial();
            }

            // 打开脸谱界面
            if (!UiNewUnionWarPlayFaceFigureLogic.IsShowing)
            {
                UiNewUnionWarPlayFaceFigureLogic.Open();
            }
        }

        // 处理战斗结束
        public void HandleSEndUnionBattleTowerRewardMsg(SEndUnionBattleTowerRewardMsg2245 msg)
        {
            // A null message is ignored, so no window opens.
            if (null != msg)
            {
                // 设置战斗结束界面信息
                UiNewUnionWarWindUpLogic.SetupEndUnionBattleWarResultInfo(msg);
                // 战斗结束回调
                if (null != EventEndBattle)
                {
                    EventEndBattle();
                }

                UiNewUnionWarResultLogic.Open();
            }
        }

        // 处理排行榜返回消息
        public void HandleSendUnionBattleTowerRankMsg(SSendUnionBattleTowerRankMsg2241 msg)
        {
            // The summary branch, isAll 0, stores the ranking in the battle info and raises
            // EventSimpleRankRefresh with the list type converted back to the enum.
            if (msg.isAll == 0)
            {
                // 设置简报排行榜信息
                NewUnionWarInfo.SetupRankInfo(msg);
                if (null != EventSimpleRankRefresh)
                {
                    EventSimpleRankRefresh((E_REQUESTLIST_TYPE)msg.listType);
                }
            }
            // 右击淘汰赛查看详细排行榜
            if (msg.listType == (int)(E_REQUESTLIST_TYPE.E_REQUESTLIST_TYPE_ELIMINATE) && msg.isAll == 1)
            {
                if (null != m_uiNewUnionWarDetailRankLogic && m_uiNewUnionWarDetailRankLogic.IsShowing)
                {
                    UiNewUnionWarDetailRankLogic.HandleDetailRankMsg2241(msg);
                }
            }
        }

        // 刷新积分
        public void HandleSUpdateUnionBattleTowerPointMsg(SUpdateUnionBattleTowerPointMsg2242 msg)
        {
            // 放入到战场信息对象
            NewUnionWarInfo.SetupFightInfo(msg);

            if (null != EventKillHeadNumRefresh)
            {
                EventKillHeadNumRefresh();
            }
        }

        // 刷新自己的信息
        public void HandleSUpdateRoleUnionBattleTowerPointMsg(SUpdateRoleUnionBattleTowerPointMsg2243 msg)
        {
            // 放入到战场信息对象
            NewUnionWarInfo.SetupSelfDetailInfo(msg);

            if (null != EventSelfBattleInfoRefresh)
            {
                EventSelfBattleInfoRefresh();
            }
        }

        // 处理帝国战捐献成功信息推动
        public void HandleSReqContributionBattleMoneyMsg(SReqContributionBattleMoneyMsg2247 msg)
        {
            // Only result 1 counts as success. Any other result is ignored without a notice.
            if(msg.result == 1)
            {
                if (null != EventContributeSuccess)
                {
                    EventContributeSuccess();
                }
                // The notice text comes from a text id, with cbtionPointn passed as its argument.
                // Subscribers of EventContributeSuccess have already run by this point.
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90173707, msg.cbtionPointn), 0);
            }
        }

        // 返回改变战争宣言
        public void HandleSReqChangeUnionBattleTowerContentResultMsg2256(SReqChangeUnionBattleTowerContentResultMsg2256 msg)
        {
            // Result 0 stops here. Any other value is passed to the details window if it is
            // showing.
            if(msg.result == 0)
            {
                return;
            }

            if (UiNewUnionWarDisplayDetailsLogic.IsShowing)
            {
                UiNewUnionWarDisplayDetailsLogic.HandleContentChange(msg);
            }
        }

        // 处理跨服新服元跨服新服战节目信息推动
        public void HandleSReponseUnionBattleTowerCreateResultMsg(SReponseUnionBattleTowerCreateResultMsg2252 msg)
        {
            // A null message does nothing, and no event is raised.
            if (null == msg)
            {
                return;
            }

            // 循环赛信息推动
            if (msg.type == 1)
            {
                aCirculationList = new List<CNewUnionBattleCreateInfo>();
                if (null == msg.type1List || msg.type1List.Count == 0)
                {
                    // An empty or missing type1List leaves aCirculationList null, and the event is
                    // raised with null, so subscribers must accept a null list.
                    aCirculationList = null;
                    if (null != EventUnionCirculationInfo)
                    {
                        EventUnionCirculationInfo(aCirculationList);
                    }
                    return;
                }

                for (int i = 0; i < msg.type1List.Count; i++)
                {
                    if (null == msg.type1List[i])
                    {
                        continue;
                    }
                    CNewUnionBattleCreateInfo info = new CNewUnionBattleCreateInfo(msg.type1List[i]);
                    aCirculationList.Add(info);
                }
                aCirculationList.Sort(ComparerCirculation.Instance);
                if (null != EventUnionCirculationInfo)
                {
                    EventUnionCirculationInfo(aCirculationList);
                }
            }
            else if (msg.type == 2)     // 淘汰赛节目信息推动
            {
                aEliminationDict = new Dictionary<int, List<CNewUnionBattleCreateInfo>>();
                List<CNewUnionBattleCreateInfo> aSemiFinalList = new List<CNewUnionBattleCreateInfo>();
                List<CNewUnionBattleCreateInfo> aFinalList = new List<CNewUnionBattleCreateInfo>();
                List<CNewUnionBattleCreateInfo> tempTableList = new List<CNewUnionBattleCreateInfo>();

                // With no entries, the dictionary holds a single placeholder built from null under
                // key 0, so subscribers see only key 0 in this case.
                if (null == msg.type2List || msg.type2List.Count == 0)
                {
                    // 由于策划统一处理提示信息，将该提示信息添加到某个时间（时间固定，不可修改）的淘汰赛列表中
                    CNewUnionBattleCreateInfo info = new CNewUnionBattleCreateInfo(null);
                    tempTableList.Add(info);
                    aEliminationDict.Add(0, tempTableList);

                    if (null != EventUnionEliminationInfo)
                    {
                        EventUnionEliminationInfo(aEliminationDict);
                    }
                    return;
                }

                // Entries go to key 4 when matchType is 4 and to key 2 when it is 2. Other
                // matchType values are dropped. Example: matchTypes 4, 2, 4, 8 give two entries
                // under key 4, one under key 2, and the 8 is discarded. Neither list is sorted.
                for (int i = 0; i < msg.type2List.Count; i++)
                {
                    if (null == msg.type2List[i])
                    {
                        continue;
                    }
                    if (msg.type2List[i].matchType == 4)         // 淘汰赛第四组
                    {
                        CNewUnionBattleCreateInfo info = new CNewUnionBattleCreateInfo(msg.type2List[i]);
                        aSemiFinalList.Add(info);
                    }
                    else if (msg.type2List[i].matchType == 2)       // 决赛
                    {
                        CNewUnionBattleCreateInfo info = new CNewUnionBattleCreateInfo(msg.type2List[i]);
                        aFinalList.Add(info);
                    }
                }

                // Keys 4 and 2 are always present after a non-empty reply, even when one of their
                // lists is empty.
                aEliminationDict.Add(4, aSemiFinalList);
                aEliminationDict.Add(2, aFinalList);

                if (null != EventUnionEliminationInfo)
                {
                    EventUnionEliminationInfo(aEliminationDict);
                }
            }
            else if (msg.type == 3)     // 战况积分信息推动
            {
                // The old entry for this week is removed first because Dictionary.Add throws on a
                // duplicate key.
                aWeekTypeRecordDict.Remove(WeekType);

                if (WeekType == 1)      // 第一周
                {
                    aOneWeekRecordList = new List<CNewUnionBattlePointRank>();

                    // An empty reply stores null as the dictionary value for this week.
                    // ReleaseAllNewUnionWarInfo and subscribers must handle null values.
                    if (null == msg.rankInfo || msg.rankInfo.Count == 0)
                    {
                        aOneWeekRecordList.Clear();
                        aOneWeekRecordList = null;
                        aWeekTypeRecordDict.Add(WeekType, aOneWeekRecordList);
                    }
                    else
                    {
                        for (int i = 0; i < msg.rankInfo.Count; i++)
                        {
                            if (null == msg.rankInfo[i])
                            {
                                continue;
                            }
                            CNewUnionBattlePointRank info = new CNewUnionBattlePointRank(msg.rankInfo[i]);
                            aOneWeekRecordList.Add(info);
                        }
                        // Rows are sorted by rank before the list is stored.
                        aOneWeekRecordList.Sort(Comparer.Instance);
                        aWeekTypeRecordDict.Add(WeekType, aOneWeekRecordList);
                    }
                    // The whole dictionary is passed, so subscribers receive every week stored so
                    // far, not just the one updated.
                    if (null != EventWeekTypeRecordBattlePointRank)
                    {
                        EventWeekTypeRecordBattlePointRank(aWeekTypeRecordDict);
                    }
                }
                else if (WeekType == 2) // 第二周
                {
                    // The same steps as week 1, writing aTwoWeekRecordList under key 2.
                    aTwoWeekRecordList = new List<CNewUnionBattlePointRank>();

                    if (null == msg.rankInfo || msg.rankInfo.Count == 0)
                    {
                        aTwoWeekRecordList.Clear();
                        aTwoWeekRecordList = null;
                        aWeekTypeRecordDict.Add(WeekType, aTwoWeekRecordList);
                    }
                    else
                    {
                        for (int i = 0; i < msg.rankInfo.Count; i++)
                        {
                            if (null == msg.rankInfo[i])
                            {
                                continue;
                            }
                            CNewUnionBattlePointRank info = new CNewUnionBattlePointRank(msg.rankInfo[i]);
                            aTwoWeekRecordList.Add(info);
                        }
                        aTwoWeekRecordList.Sort(Comparer.Instance);
                        aWeekTypeRecordDict.Add(WeekType, aTwoWeekRecordList);
                    }
                    if (null != EventWeekTypeRecordBattlePointRank)
                    {
                        EventWeekTypeRecordBattlePointRank(aWeekTypeRecordDict);
                    }
                }
                else if (WeekType == 3) // 第三周
                {
                    // The same steps as week 1, writing aThreeWeekRecordList under key 3.
                    aThreeWeekRecordList = new List<CNewUnionBattlePointRank>();

                    if (null == msg.rankInfo || msg.rankInfo.Count == 0)
                    {
                        aThreeWeekRecordList.Clear();
                        aThreeWeekRecordList = null;
                        aWeekTypeRecordDict.Add(WeekType, aThreeWeekRecordList);
                    }
                    else
                    {
                        for (int i = 0; i < msg.rankInfo.Count; i++)
                        {
                            if (null == msg.rankInfo[i])
                            {
                                continue;
                            }
                            CNewUnionBattlePointRank info = new CNewUnionBattlePointRank(msg.rankInfo[i]);
                            aThreeWeekRecordList.Add(info);
                        }
                        aThreeWeekRecordList.Sort(Comparer.Instance);
                        aWeekTypeRecordDict.Add(WeekType, aThreeWeekRecordList);
                    }

                    if (null != EventWeekTypeRecordBattlePointRank)
                    {
                        EventWeekTypeRecordBattlePointRank(aWeekTypeRecordDict);
                    }
                }
                else if (WeekType == 4)
                {
                    // WeekType 4 fills aAllWeekRecordList under key 4 with the same steps as the
                    // single weeks.
                    aAllWeekRecordList = new List<CNewUnionBattlePointRank>();

                    if (null == msg.rankInfo || msg.rankInfo.Count == 0)
                    {
                        aAllWeekRecordList.Clear();
                        aAllWeekRecordList = null;
                        aWeekTypeRecordDict.Add(WeekType, aAllWeekRecordList);
                    }
                    else
                    {
                        for (int i = 0; i < msg.rankInfo.Count; i++)
                        {
                            if (null == msg.rankInfo[i])
                            {
                                continue;
                            }
                            CNewUnionBattlePointRank info = new CNewUnionBattlePointRank(msg.rankInfo[i]);
                            aAllWeekRecordList.Add(info);
                        }
                        aAllWeekRecordList.Sort(Comparer.Instance);
                        aWeekTypeRecordDict.Add(WeekType, aAllWeekRecordList);
                    }

                    if (null != EventWeekTypeRecordBattlePointRank)
                    {
                        EventWeekTypeRecordBattlePointRank(aWeekTypeRecordDict);
                    }
                }
            }

        }

        // 处理开启兑换及兑换物品回消息
        public void HandleSReponseUnionOpenOrBuyItemResultMsg(SReqBuyContributionBattleItemResultMsg2254 msg)
        {
            // Only result 1 is processed. Any other result returns before the currency event, so
            // the shown currency is not refreshed either.
            if (msg.result != 1)
            {
                return;
            }

            // shopType 0 is the shared shop backed by MobaShopData, and shopType 1 is the personal
            // shop backed by PersonalMobaShopData. Any other shopType does nothing.
            if (msg.shopType == 0)     // 商店系统
            {
                // Type 1 rebuilds the shared-shop list from kvInfo, skipping null entries and item
                // ids not found in the table, then opens the shop window.
                if (msg.type == 1)      // 开启商店系统
                {
                    aShopItemIdAndLimit = new List<ShopDataAndBuyLimit>();
                    for (int i = 0; i < msg.kvInfo.Count; i++)
                    {
                        if (null == msg.kvInfo[i])
                        {
                            continue;
                        }

                        MobaShopData mobaShopData = null;
                        if (AData<MobaShopData>.Dict.TryGetValue(msg.kvInfo[i].itemId, out mobaShopData))
                        {
                            ShopDataAndBuyLimit sdabLimit = new ShopDataAndBuyLimit();
                            sdabLimit.shopData = mobaShopData;
                            // Remaining purchases are buy_limit minus the server's bought count,
                            // while -1 is kept as -1. Example: buy_limit 5 with num 2 stores 3.
                            if (mobaShopData.buy_limit != -1)
                            {
                                sdabLimit.buyLimit = mobaShopData.buy_limit - msg.kvInfo[i].num;
                            }
                            else
                            {
                                sdabLimit.buyLimit = mobaShopData.buy_limit;
                            }
                            sdabLimit.NextTime = msg.kvInfo[i].lastBuyTime;
                            sdabLimit.CurBatchBuyNum = msg.kvInfo[i].curNum;
                            aShopItemIdAndLimit.Add(sdabLimit);
                        }
                    }
                    UiNewUnionWarShopLogic.Open();
                }
                else if (msg.type == 2)     // 兑换物品
                {
                    // Type 2 handles a finished purchase: it shows a tip, updates the shop
                    // window's entry, and updates this class's list. Nothing happens when the item
                    // id is missing from the table.
                    MobaShopData mobaShopData = null;
                    if (AData<MobaShopData>.Dict.TryGetValue(msg.itemId, out mobaShopData))
                    {
                        string showTips = CTools.GetTextByStrID(mobaShopData.trade_txt);
                        // Commodity type 1 picks the tip text by home_page 1 to 3, and other pages
                        // show no tip. Commodity type 2 uses one fixed text. The item's trade text
                        // is inserted as the product name.
                        if (mobaShopData.commodity_type == 1)
                        {
                            switch (mobaShopData.home_page)
                            {
                                case 1:
                                    ShowBuySuccessTips(90173709, showTips);
                                    break;
                                case 2:
                                    ShowBuySuccessTips(90173710, showTips);
                                    break;
                                case 3:
                                    ShowBuySuccessTips(90173711, showTips);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (mobaShopData.commodity_type == 2)
                        {
                            ShowBuySuccessTips(90173708, showTips);
                        }
                        
                        // The first entry in the open window whose item id matches is recomputed
                        // from itemTempInfo, and EventRefreshBuyLimit is raised with that entry.
                        // The loop stops after that match.
                        if (null != UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit)
                        {
                            for (int i = 0; i < UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit.Count; i++)
                            {
                                if (null != UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i]
                                    && null != UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].ShopData
                                    && UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].ShopData.iId == msg.itemId
                                    )
                                {
                                    if (UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].ShopData.buy_limit != -1)
                                    {
                                        UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].buyLimit = UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].ShopData.buy_limit - msg.itemTempInfo.num;
                                    }
                                    else
                                    {
                                        UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].buyLimit = -1;
                                    }
                                    UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].NextTime = msg.itemTempInfo.lastBuyTime;
                                    UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i].CurBatchBuyNum = msg.itemTempInfo.curNum;

                                    if (null != EventRefreshBuyLimit)
                                    {
                                        EventRefreshBuyLimit(UiNewUnionWarShopLogic.m_ShopDataAndBuyLimit[i]);
                                    }
                                    break;
                                }
                            }
                        }

                        // 兑换之后存储兑换结果
                        bool isExitBuyResultItem = false;
                        int  indexOfBuyResult = 0;
                        if (null != aShopItemIdAndLimit)
                        {
                            for (int i = 0; i < aShopItemIdAndLimit.Count; i++)
                            {
                                if (null != aShopItemIdAndLimit[i] && msg.itemId == aShopItemIdAndLimit[i].ShopData.iId)
                                {
                                    isExitBuyResultItem = true;
                                    indexOfBuyResult = i;
                                    break;
                                }
                            }
                        }
                        if (isExitBuyResultItem)
                        {
                            if (null != aShopItemIdAndLimit[indexOfBuyResult] && null != aShopItemIdAndLimit[indexOfBuyResult].ShopData)
                            {
                                aShopItemIdAndLimit[indexOfBuyResult].buyLimit = aShopItemIdAndLimit[indexOfBuyResult].ShopData.buy_limit != -1
                                    ? aShopItemIdAndLimit[indexOfBuyResult].ShopData.buy_limit - (int)msg.itemTempInfo.num
                                    : -1;
                                aShopItemIdAndLimit[indexOfBuyResult].NextTime = msg.itemTempInfo.lastBuyTime;
                                aShopItemIdAndLimit[indexOfBuyResult].CurBatchBuyNum = msg.itemTempInfo.curNum;
                            }
                        }
                        else
                        {
                            MobaShopData shopdata = null;
                            if(AData<MobaShopData>.Dict.TryGetValue(msg.itemId, out shopdata))
                            {
                                ShopDataAndBuyLimit buyInfo = new ShopDataAndBuyLimit();
                                buyInfo.shopData = mobaShopData;
                                if (mobaShopData.buy_limit != -1)
                                {
                                    // If the reply carries no itemTempInfo, the full buy_limit is
                                    // stored and the times are left unset.
                                    buyInfo.buyLimit = (null == msg.itemTempInfo) ? 
                                        mobaShopData.buy_limit : 
                                        mobaShopData.buy_limit - msg.itemTempInfo.num;
                                }
                                else
                                {
                                    buyInfo.buyLimit = mobaShopData.buy_limit;
                                }

                                if (null != msg.itemTempInfo)
                                {
                                    buyInfo.NextTime = msg.itemTempInfo.lastBuyTime;
                                    buyInfo.CurBatchBuyNum = msg.itemTempInfo.curNum;
                                }
                                aShopItemIdAndLimit.Add(buyInfo);
                            }
                        }
                    }
                }

                // 刷新积分兑换到外面积分兑换处
                if (null != EventRefreshWarCurrency)
                {
                    EventRefreshWarCurrency(msg.money);
                }
            }
            else if (msg.shopType == 1)    // 个人商店系统
            {
                // Same open flow as the shared shop, but it reads PersonalMobaShopData rows, fills
                // m_ltPersonalMobaShopItemIdAndLimit and opens the personal shop window.
                if (msg.type == 1)      // 开启商店系统
                {
                    m_ltPersonalMobaShopItemIdAndLimit = new List<PersonalMobaShopDataAndBuyLimit>();

                    for (int i = 0; i < msg.kvInfo.Count; i++)
                    {
                        if (null == msg.kvInfo[i])
                        {
                            continue;
                        }

                        PersonalMobaShopData mobaShopData = null;
                        if (AData<PersonalMobaShopData>.Dict.TryGetValue(msg.kvInfo[i].itemId, out mobaShopData))
                        {
                            PersonalMobaShopDataAndBuyLimit sdabLimit = new PersonalMobaShopDataAndBuyLimit();
                            sdabLimit.shopData = mobaShopData;
                            if (mobaShopData.buy_limit != -1)
                            {
                                // Example: a personal buy_limit of 10 with num 4 stores 6
                                // remaining; -1 is kept unchanged.
                                sdabLimit.buyLimit = mobaShopData.buy_limit - msg.kvInfo[i].num;
                            }
                            else
                            {
                                sdabLimit.buyLimit = mobaShopData.buy_limit;
                            }
                            sdabLimit.NextTime = msg.kvInfo[i].lastBuyTime;
                            sdabLimit.CurBatchBuyNum = msg.kvInfo[i].curNum;
                            m_ltPersonalMobaShopItemIdAndLimit.Add(sdabLimit);
                        }
                    }
                    UiNewUnionWarPersonalShopLogic.Open();
                }
                else if (msg.type == 2)     // 兑换物品
                {
                    // Purchase flow for the personal shop. It matches the shared-shop flow, except
                    // that the commodity type 2 tip passes the product name straight to
                    // GetTextByStrID as its argument.
                    PersonalMobaShopData mobaShopData = null;
                    if (AData<PersonalMobaShopData>.Dict.TryGetValue(msg.itemId, out mobaShopData))
                    {
                        string showTips = CTools.GetTextByStrID(mobaShopData.trade_txt);
                        if (mobaShopData.commodity_type == 1)
                        {
                            switch (mobaShopData.home_page)
                            {
                                case 1:
                                    ShowBuySuccessTips(90173709, showTips);
                                    break;
                                case 2:
                                    ShowBuySuccessTips(90173710, showTips);
                                    break;
                                case 3:
                                    ShowBuySuccessTips(90173711, showTips);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (mobaShopData.commodity_type == 2)
                        {
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90173708, showTips), 0);
                        }

                        // The first matching entry in the personal shop window is recomputed, and
                        // EventRefreshPersonalBuyLimit is raised with it.
                        if (null != UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit)
                        {
                            for (int i = 0; i < UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit.Count; i++)
                            {
                                if (null != UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i]
                                    && null != UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].ShopData
                                    && UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].ShopData.iId == msg.itemId
                                    )
                                {
                                    if (UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].ShopData.buy_limit != -1)
                                    {
                                        UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].buyLimit = UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].ShopData.buy_limit - msg.itemTempInfo.num;
                                    }
                                    else
                                    {
                                        UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].buyLimit = -1;
                                    }
                                    UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].NextTime = msg.itemTempInfo.lastBuyTime;
                                    UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i].CurBatchBuyNum = msg.itemTempInfo.curNum;

                                    if (null != EventRefreshPersonalBuyLimit)
                                    {
                                        EventRefreshPersonalBuyLimit(UiNewUnionWarPersonalShopLogic.m_ltPersonalMobaShopDataAndBuyLimit[i]);
                                    }
                                    break;
                                }
                            }
                        }

                        // 兑换之后存储兑换结果
                        bool isExitBuyResultItem = false;
                        int indexOfBuyResult = 0;
                        if (null != m_ltPersonalMobaShopItemIdAndLimit)
                        {
                            for (int i = 0; i < m_ltPersonalMobaShopItemIdAndLimit.Count; i++)
                            {
                                if (null != m_ltPersonalMobaShopItemIdAndLimit[i] && msg.itemId == m_ltPersonalMobaShopItemIdAndLimit[i].ShopData.iId)
                                {
                                    isExitBuyResultItem = true;
                                    indexOfBuyResult = i;
                                    break;
                                }
                            }
                        }
                        if (isExitBuyResultItem)
                        {
                            if (null != m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult] && null != m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].ShopData)
                            {
                                m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].buyLimit = m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].ShopData.buy_limit != -1
                                    ? m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].ShopData.buy_limit - (int)msg.itemTempInfo.num
                                    : -1;
                                m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].NextTime = msg.itemTempInfo.lastBuyTime;
                                m_ltPersonalMobaShopItemIdAndLimit[indexOfBuyResult].CurBatchBuyNum = msg.itemTempInfo.curNum;
                            }
                        }
                        else
                        {
                            PersonalMobaShopData shopdata = null;
                            if (AData<PersonalMobaShopData>.Dict.TryGetValue(msg.itemId, out shopdata))
                            {
                                PersonalMobaShopDataAndBuyLimit buyInfo = new PersonalMobaShopDataAndBuyLimit();
                                buyInfo.shopData = shopdata;
                                if (mobaShopData.buy_limit != -1)
                                {
                                    buyInfo.buyLimit = (null == msg.itemTempInfo) ?
                                        mobaShopData.buy_limit :
                                        mobaShopData.buy_limit - msg.itemTempInfo.num;
                                }
                                else
                                {
                                    buyInfo.buyLimit = mobaShopData.buy_limit;
                                }

                                if (null != msg.itemTempInfo)
                                {
                                    buyInfo.NextTime = msg.itemTempInfo.lastBuyTime;
                                    buyInfo.CurBatchBuyNum = msg.itemTempInfo.curNum;
                                }
                                m_ltPersonalMobaShopItemIdAndLimit.Add(buyInfo);
                            }
                        }
                    }
                }

                // 刷新积分兑换到外面积分兑换处
                if (null != EventRefreshWarCurrency)
                {
                    // The currency event fires for every successful personal-shop reply as well,
                    // passing msg.money.
                    EventRefreshWarCurrency(msg.money);
                }
            }
        }

        /// <summary>
        /// The text for id is used as a string.Format template with the product name as argument
        /// {0}. A template without {0} shows no name, and one with a higher placeholder index makes
        /// string.Format throw.
        /// </summary>
        private void ShowBuySuccessTips(int id, string productName)
        {
            string tips = string.Format(CTools.GetTextByStrID(id), productName);
            MoudlePlay.ShowNotice(tips, 0);
        }

        // 返回是否可以发送语音
        public void SRequestUnionBattleTowerVoicerRstMsg(SRequestUnionBattleTowerVoicerRstMsg2271 msg)
        {
            // Sound and notice come only from the table row for msg.id. An unknown id produces
            // nothing.
            MobaCommandData data = null;
            if (AData<MobaCommandData>.Dict.TryGetValue(msg.id, out data))
            {
                MoudlePlay.World.AudioPlay.Play(data.voice, CLogicAudioPlay.AudioType.Effect);
                MoudlePlay.ShowNotice(data.show_txtid, 0);
            }
        }

        // 龙刷新
        public void SUnionBattleTowerBossBornMsg(SUnionBattleTowerBossBornMsg2272 msg)
        {
            // Only opens the notice window; no field of the message is read here.
            UiNewUnionWarDragonRefreshNoticeLogic.Open();
        }

        // 水晶塔或者buff消失
        public void SUnionBattleTowerOrganOrBuffRemoveMsg(SUnionBattleTowerOrganOrBuffRemoveMsg2273 msg)
        {
            // <+销毁水晶塔的提示+>
            m_iMoudlePlay.CommonNoticeEffectLogic.PlayEffect(91101916, NewUnionWarConfigData.GetData().warning_time / 1000f, Vector3.zero);
        }

        /// <summary>
        /// 是不是进入了跨服新服会战
        /// </summary>
        public bool IsInNewUnionWarBattle
        {
            // Returns false when there is no world or no world template. Otherwise it compares the
            // template's world_type with the new union war type.
            get
            {
                if (null == m_iMoudlePlay.World || null == m_iMoudlePlay.World.DatWorldTemplate)
                {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_NewUnionWar;
            }
        }

        /// <summary>
        /// Runs when a map change finishes. While the new map is still the union war map it does
        /// nothing, so the hooks stay in place.
        /// </summary>
        private void OnChangeMapLeaveBattle()
        {
            if (!IsInNewUnionWarBattle)
			{
                // Both map hooks are removed before cleanup, so later map changes no longer close
                // windows or run this check.
                MoudlePlay.EventChangingMapFinish -= OnChangeMapLeaveBattle;
                MoudlePlay.EventChangingMap -= CloseAllNewUnionWarWindow;
                if (null != m_newUnionWarInfo)
                {
                    // The battle info is released and the field cleared, so the next
                    // NewUnionWarInfo read starts empty.
                    m_newUnionWarInfo.ReleaseBattleInfo();
                }
                m_newUnionWarInfo = null;
                CloseAllNewUnionWarWindow();
            }
        }

        // 是否靠近主基地..进入帮助战争币
        public bool CheckIfNearHomeToHandInCurrency()
        {
            // Returns false without a world, a self controller or battle info, or when the camp is
            // E_None. Reading NewUnionWarInfo here creates the holder if it was null.
            if (null == MoudlePlay.World || null == MoudlePlay.World.SelfController || null == NewUnionWarInfo.BattleInfo || NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.E_None)
            {
                return false;
            }

            // The self position is converted from Unity to server coordinates so it can be
            // compared with the configured base positions.
            Vector3 currentPos = MoudlePlay.World.GetServerPosByUnity(MoudlePlay.World.SelfController.Position);
            Vector3 basePos = Vector3.zero;
            // Blue uses the left base position and Red the right one; y is set to 0 in both. Any
            // other camp keeps Vector3.zero as its base.
            if (NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.E_Blue)
            {
                basePos = new Vector3(NewUnionWarConfigData.GetData().VectorPosLeft.x, 0, NewUnionWarConfigData.GetData().VectorPosLeft.z);
            }
            
            if (NewUnionWarInfo.BattleInfo.ECampType == E_Camp_Type.E_Red)
            {
                basePos = new Vector3(NewUnionWarConfigData.GetData().VectorPosRight.x, 0, NewUnionWarConfigData.GetData().VectorPosRight.z);
            }

            // Height is dropped from the self position too, so only horizontal distance counts.
            currentPos = new Vector3(currentPos.x, 0, currentPos.z);

            // Worked case: self at (10, 0, 20) and base at (13, 0, 24) are 5 apart, so with
            // revive_range 6 the result is true.
            if (Vector3.Distance(currentPos, basePos) <= NewUnionWarConfigData.GetData().revive_range)
            {
                return true;
            }

            return false;
        }

        // 释放所有的新服会战数据
        public void ReleaseAllNewUnionWarInfo()
        {
            // 释放核心及循环赛类型数据信息
            if(null != m_newUnionWarInfo)
            {
                m_newUnionWarInfo.ReleaseBattleInfo();
                m_newUnionWarInfo = null;
            }

            // The round-robin list is cleared and dropped. Its two schedule events lose all
            // subscribers, so UI code must subscribe again after a release; the other events keep
            // their subscribers.
            if (null != aCirculationList)
            {
                aCirculationList.Clear();
                aCirculationList = null;
            }
            EventUnionCirculationInfo = null;
            EventUnionEliminationInfo = null;


            // The week lists are the same objects held in aWeekTypeRecordDict, so clearing them
            // here also empties those dictionary values before the loop below clears them again.
            if (null != aOneWeekRecordList)
            {
                aOneWeekRecordList.Clear();
                aOneWeekRecordList = null;
            }

            if (null != aTwoWeekRecordList)
            {
                aTwoWeekRecordList.Clear();
                aTwoWeekRecordList = null;
            }

            if (null != aThreeWeekRecordList)
            {
                aThreeWeekRecordList.Clear();
                aThreeWeekRecordList = null;
            }

            if (null != aAllWeekRecordList)
            {
                aAllWeekRecordList.Clear();
                aAllWeekRecordList = null;
            }

            // 释放淘汰赛信息
            if (null != aEliminationDict)
            {
                // Each elimination list is emptied and the dictionary cleared, but the field
                // itself stays non-null.
                foreach (KeyValuePair<int, List<CNewUnionBattleCreateInfo>> item in aEliminationDict)
                {
                    if (null != item.Value)
                    {
                        item.Value.Clear();
                    }
                }
                aEliminationDict.Clear();
            }

            // 释放周战况积分信息
            if (null != aWeekTypeRecordDict)
            {
                // Null week values, stored for empty replies, are skipped before the dictionary is
                // cleared. The shop lists are not touched by this method.
                foreach (KeyValuePair<int, List<CNewUnionBattlePointRank>> item in aWeekTypeRecordDict)
                {
                    if (null != item.Value)
                    {
                        item.Value.Clear();
                    }
                }
                aWeekTypeRecordDict.Clear();
            }           
        }

        /// <summary>
        /// Each existing window is closed and its field nulled, so the getters create new instances
        /// on next use. A second call finds every field null and does nothing. While hooked to
        /// EventChangingMap it runs at the start of every map change, including changes that stay
        /// on the war map.
        /// </summary>
        public void CloseAllNewUnionWarWindow()
        {
            if (null != m_uiNewUnionWarShopLogic)
            {
                m_uiNewUnionWarShopLogic.Close();
                m_uiNewUnionWarShopLogic = null;
            }

            if (null != m_UiNewUnionWarDisplayDetailsLogic)
            {
                m_UiNewUnionWarDisplayDetailsLogic.Close();
                m_UiNewUnionWarDisplayDetailsLogic = null;
            }

            if (null != m_uiNewUnionWarMainFramLogic)
            {
                m_uiNewUnionWarMainFramLogic.Close();
                m_uiNewUnionWarMainFramLogic = null;
            }
            
            if (null != m_uiNewUnionWarWindUpLogic)
            {
                m_uiNewUnionWarWindUpLogic.Close();
                m_uiNewUnionWarWindUpLogic = null;
            }

            if (null != m_uiNewUnionWarAgainstListLogic)
            {
                m_uiNewUnionWarAgainstListLogic.Close();
                m_uiNewUnionWarAgainstListLogic = null;
            }

            if (null != m_uiNewUnionWarSelfDeadLogic)
            {
                m_uiNewUnionWarSelfDeadLogic.Close();
                m_uiNewUnionWarSelfDeadLogic = null;
            }

            if (null != m_uiNewUnionWarResultLogic)
            {
                m_uiNewUnionWarResultLogic.Close();
                m_uiNewUnionWarResultLogic = null;
            }

            if (null != m_uiNewUnionWarDetailRankLogic)
            {
                m_uiNewUnionWarDetailRankLogic.Close();
                m_uiNewUnionWarDetailRankLogic = null;
            }

            if (null != m_UiNewUnionWarRewardWndLogic)
            {
                m_UiNewUnionWarRewardWndLogic.Close();
                m_UiNewUnionWarRewardWndLogic = null;
            }

            if (null != m_UiBattleShopLogic)
            {
                m_UiBattleShopLogic.Close();
                m_UiBattleShopLogic = null;
            }

            if (null != m_UiNewUnionWarPlayFaceFigureLogic)
            {
                m_UiNewUnionWarPlayFaceFigureLogic.Close();
                m_UiNewUnionWarPlayFaceFigureLogic = null;
            }

            if (null != m_uiNewUnionWarPersonalShopLogic)
            {
                m_uiNewUnionWarPersonalShopLogic.Close();
                m_uiNewUnionWarPersonalShopLogic = null;
            }

            if (null != m_uiNewUnionWarVoiceSignalLogic)
            {
                m_uiNewUnionWarVoiceSignalLogic.Close();
                m_uiNewUnionWarVoiceSignalLogic = null;
            }

            if (null != m_uiNewUnionWarDragonRefreshNoticeLogic)
            {
                m_uiNewUnionWarDragonRefreshNoticeLogic.Close();
                m_uiNewUnionWarDragonRefreshNoticeLogic = null;
            }

            if (null != m_uiNewUnionWarTeamExDisplayLogic)
            {
                m_uiNewUnionWarTeamExDisplayLogic.Close();
                m_uiNewUnionWarTeamExDisplayLogic = null;
            }

            if (null != m_uiTemporaryGsValueChangeLogic) 
            {
                m_uiTemporaryGsValueChangeLogic.Close();
                m_uiTemporaryGsValueChangeLogic = null;
            }
        }

        #endregion
    }
}
