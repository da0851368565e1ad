/*
 * Client-side logic for cross-server boss battles. It registers handlers for the battle's server
 * replies and stores their data in a map list (CAllHieronInfo, CHieronInfo, CHieronBossInfo) and
 * in per-visit battle state (CCrossBattleInfo), then raises public events so open panels can
 * redraw. Outgoing requests cover the map list, map entry, boss blood and goods logs. Entry may
 * first ask the player about graphics settings or go through the team flow. Create must run before
 * any reply can arrive and Release undoes it. Pathfinding to a boss either starts at once or waits
 * for a map change to finish.
 */
using message;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Engine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// Owns cross battle state for one play module. Each handler first writes the reply into
    /// CrossBattleInfo or AllHieronInfo and only then fires its event, so listeners always read the
    /// new values.
    /// </summary>
    public class CLogicCrossBattle : CLogicBase
    {
        #region 属性

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private CAllHieronInfo m_AllHieronInfo;
        /// <summary>
        /// Per-visit battle state. The CrossBattleInfo property creates it on first read. Release
        /// and OnChangeMapLeaveBattle set it back to null, so the next read after either one starts
        /// from an empty instance.
        /// </summary>
        private CCrossBattleInfo m_aCrossBattleInfo;
        private UiCrossBattleMainLogic m_UiCrossBattleMainLogic;
        private UiCrossBattleFightLogic m_UiCrossBattleFightLogic;
        private UiCrossBattleRecordLogic m_UiCrossBattleRecordLogic;

        public CLogicCrossBattle(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public delegate void DelegateEnterCrossBattle(int nMapId);
        public DelegateEnterCrossBattle EventEnterCrossBattle;
        public Action EventRankRefresh;
        public Action EventFirstKnifeRefresh;
        /// <summary>
        /// The int argument is a single boss id from an update push, or 0 when the whole list or
        /// the blood values changed.
        /// </summary>
        public Action<int> EventBossListRefresh;
        public Action EventPortalRefresh;
        public Action EventRewardLeftNumRefresh;
        /// <summary>
        /// Raised with the cross map id whose bought reward count changed.
        /// </summary>
        public Action<int> EventBuyRewardNumRefresh;

        public CAllHieronInfo AllHieronInfo
        {
            get
            {
                return m_AllHieronInfo;
            }
        }

        /// <summary>
        /// Never returns null: it builds an empty instance on first read and after each reset, so
        /// handlers can write into it without checks.
        /// </summary>
        public CCrossBattleInfo CrossBattleInfo
        {
            get
            {
                if (m_aCrossBattleInfo == null)
                {
                    m_aCrossBattleInfo = new CCrossBattleInfo();
                }
                return m_aCrossBattleInfo;
            }
        }

        /// <summary>
        /// True only when the current world template's world_type equals 20. It is false while no
        /// world or template is loaded, for example in the middle of a map change.
        /// </summary>
        public bool IsInCrossBattle
        {
            get
            {
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
                {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == 20;
            }
        }

        /// <summary>
        /// The panels are built on first access and cached. Release closes and clears the main
        /// panel, and clears the fight panel only when it is showing.
        /// </summary>
        public UiCrossBattleMainLogic UiCrossBattleMainLogic
        {
            get
            {
                if (m_UiCrossBattleMainLogic == null)
                {
                    m_UiCrossBattleMainLogic = new UiCrossBattleMainLogic(MoudlePlay);
                }
                return m_UiCrossBattleMainLogic;
            }
        }

        public UiCrossBattleFightLogic CrossBattleFightLogic
        {
            get
            {
                if (m_UiCrossBattleFightLogic == null)
                {
                    m_UiCrossBattleFightLogic = new UiCrossBattleFightLogic(MoudlePlay);
                }
                return m_UiCrossBattleFightLogic;
            }
        }

        public UiCrossBattleRecordLogic CrossBattleRecordLogic
        {
            get
            {
                if (m_UiCrossBattleRecordLogic == null)
                {
                    m_UiCrossBattleRecordLogic = new UiCrossBattleRecordLogic(MoudlePlay);
                }
                return m_UiCrossBattleRecordLogic;
            }
        }

        #endregion

        #region 重载

        /// <summary>
        /// Each registration here has a matching unregistration in Release with the same id and
        /// handler. The id passed must be the one the message type arrives under, or the handler is
        /// never called.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SRespHieronInterface2216>(2216, HandleSRespHieronInterface2216);
            ATPackage.Instance.RegistResponseCallback<SBossHurtInfo2218>(2218, HandleSBossHurtInfo2218);
            ATPackage.Instance.RegistResponseCallback<SBossFirstKnife2220>(2220, HandleSBossFirstKnife2220);
            ATPackage.Instance.RegistResponseCallback<SBossList2222>(2222, HandleSBossList2222);
            ATPackage.Instance.RegistResponseCallback<SRespEnterHieron2224>(2224, HandleSRespEnterHieron2224);
            ATPackage.Instance.RegistResponseCallback<SUpdateHieronBossList2230>(2230, HandleSUpdateHieronBossList2230);
            ATPackage.Instance.RegistResponseCallback<SRespHieronBossBlood2232>(2232, HandleSRespHieronBossBlood2232);
            ATPackage.Instance.RegistResponseCallback<SRespHieronGoodsLogs2234>(2234, HandleSRespHieronGoodsLogs2234);
            ATPackage.Instance.RegistResponseCallback<SHieronRewardCount2236>(2236, HandleSHieronRewardCount2236);
            ATPackage.Instance.RegistResponseCallback<SIncreaseHieronCount2430>(2430, HandleSIncreaseHieronCount2430);

            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SRespHieronInterface2216>(2216, HandleSRespHieronInterface2216);
            ATPackage.Instance.UnregistResponseCallBack<SBossHurtInfo2218>(2218, HandleSBossHurtInfo2218);
            ATPackage.Instance.UnregistResponseCallBack<SBossFirstKnife2220>(2220, HandleSBossFirstKnife2220);
            ATPackage.Instance.UnregistResponseCallBack<SBossList2222>(2222, HandleSBossList2222);
            ATPackage.Instance.UnregistResponseCallBack<SRespEnterHieron2224>(2224, HandleSRespEnterHieron2224);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateHieronBossList2230>(2230, HandleSUpdateHieronBossList2230);
            ATPackage.Instance.UnregistResponseCallBack<SRespHieronBossBlood2232>(2232, HandleSRespHieronBossBlood2232);
            ATPackage.Instance.UnregistResponseCallBack<SRespHieronGoodsLogs2234>(2234, HandleSRespHieronGoodsLogs2234);
            ATPackage.Instance.UnregistResponseCallBack<SHieronRewardCount2236>(2236, HandleSHieronRewardCount2236);
            ATPackage.Instance.UnregistResponseCallBack<SIncreaseHieronCount2430>(2430, HandleSIncreaseHieronCount2430);

            // Either map-change listener may still be attached if the module is released
            // mid-transition. Removing a delegate that is not attached has no effect in C#.
            MoudlePlay.EventChangingMapFinish -= OnChangeMapLeaveBattle;
            MoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;

            // With the fields nulled, reading CrossBattleInfo afterwards yields a fresh empty
            // instance, and a pending boss search is forgotten.
            m_AllHieronInfo = null;
            m_aCrossBattleInfo = null;
            m_findBossInfo = null;

            if (m_UiCrossBattleMainLogic != null)
            {
                m_UiCrossBattleMainLogic.Close();
                m_UiCrossBattleMainLogic = null;
            }
            if (m_UiCrossBattleFightLogic != null && m_UiCrossBattleFightLogic.IsShowing)
            {
                m_UiCrossBattleFightLogic.Close();
                m_UiCrossBattleFightLogic = null;
            }

            base.Release();
        }

        /// <summary>
        /// A pending boss search is dropped after reconnecting, so a later map change cannot resume
        /// an outdated path.
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            m_findBossInfo = null;
        }
        #endregion

        #region 入口请求

        /// <summary>
        /// Asks for the list of battle maps. The reply arrives in HandleSRespHieronInterface2216.
        /// </summary>
        public void SendCReqHieronInterface2215()
        {
            CReqHieronInterface2215 rMsg = new CReqHieronInterface2215();
            ATPackage.Instance.SendToServer(rMsg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Each reply replaces the whole map list, then opens the main panel with only the maps of
        /// the highest difficulty. For example, maps with difficulties 1, 2 and 3 show only the
        /// difficulty 3 maps. An empty list opens no panel, but the empty snapshot is still kept.
        /// </summary>
        void HandleSRespHieronInterface2216(SRespHieronInterface2216 msg)
        {
            if (msg != null)
            {
                m_AllHieronInfo = new CAllHieronInfo(msg);
                if (AllHieronInfo.HieronInfoList.Count > 0)
                {
                    UiCrossBattleMainLogic.Open(AllHieronInfo.GetHieronInfoListByDifficulty(AllHieronInfo.MaxDifficulty));
                }
            }
        }

        /// <summary>
        /// Rank data is stored before the event fires so listeners read the updated values.
        /// </summary>
        void HandleSBossHurtInfo2218(SBossHurtInfo2218 msg)
        {
            CrossBattleInfo.SetRankInfos(msg);
            if (EventRankRefresh != null)
            {
                EventRankRefresh();
            }
        }

        void HandleSBossFirstKnife2220(SBossFirstKnife2220 msg)
        {
            CrossBattleInfo.SetFirstKnifeInfo(msg);
            if (EventFirstKnifeRefresh != null)
            {
                EventFirstKnifeRefresh();
            }
        }

        /// <summary>
        /// A full boss list passes 0 as the boss id, so no single boss is singled out, and it also
        /// refreshes the portals.
        /// </summary>
        void HandleSBossList2222(SBossList2222 msg)
        {
            CrossBattleInfo.SetBossListInfos(msg);

            if (EventBossListRefresh != null)
            {
                EventBossListRefresh(0);
            }

            if (EventPortalRefresh != null)
            {
                EventPortalRefresh();
            }
        }

        #endregion

        #region 进入副本

        /// <summary>
        /// If the graphics channel is not Fastest and the device type is not Best, a two-button
        /// dialog comes first. One button enters unchanged. The other saves the current channel
        /// through SetTempGraphicsType, switches to Fastest, syncs the settings page and then
        /// enters. In every other case the request goes out at once.
        /// </summary>
        public void SendCReqEnterHieron2223(int nCrossMapId)
        {
            if (MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel != E_GraphicsType.Fastest && PerformanceDeviceManager.GetInstance().GetGraphicType() != E_GraphicsType.Best)
            {
                UiMessageBoxLogic tUiMessageBoxLogic = new UiMessageBoxLogic();
                tUiMessageBoxLogic.OpenForLeftAndRightBtn(90096008, 90174201, 90090047, 90090046, () => { DoSendCReqEnterHieron2223(nCrossMapId); }, () =>
                {
                    E_GraphicsType tType = MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel;
                    MoudlePlay.Master.LogicSetting.SetTempGraphicsType(tType);
                    MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel = E_GraphicsType.Fastest;
                    MoudlePlay.Master.LogicSetting.SyncAudioPage();
                    DoSendCReqEnterHieron2223(nCrossMapId);
                }, false);
            }
            else
            {
                DoSendCReqEnterHieron2223(nCrossMapId);
            }
        }

        /// <summary>
        /// In a team, the send is wrapped as a callback and handed to TeamLogic.EnterSingleCopy
        /// with a text id, so it runs only when that flow calls it. Players without a team send
        /// immediately.
        /// </summary>
        void DoSendCReqEnterHieron2223(int nCrossMapId)
        {
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                Action tCall = () =>
                {
                    CReqEnterHieron2223 rMsg = new CReqEnterHieron2223();
                    rMsg.mapId = nCrossMapId;
                    ATPackage.Instance.SendToServer(rMsg, MoudlePlay.Master.NetGame, null);
                };
                m_iMoudlePlay.TeamLogic.EnterSingleCopy(tCall, 90175730);
            }
            else
            {
                CReqEnterHieron2223 rMsg = new CReqEnterHieron2223();
                rMsg.mapId = nCrossMapId;
                ATPackage.Instance.SendToServer(rMsg, MoudlePlay.Master.NetGame, null);
            }
        }

        /// <summary>
        /// A mapId of 0 means no entry took place, and the reply is ignored. On success the state
        /// is filled from the reply before the portal and enter events fire, and the fight panel
        /// opens only if it is not already showing.
        /// </summary>
        void HandleSRespEnterHieron2224(SRespEnterHieron2224 msg)
        {
            if (msg.mapId != 0)
            {
                CrossBattleInfo.SetByEnterMsg(msg);
                if (EventPortalRefresh != null)
                {
                    EventPortalRefresh();
                }
                if (!CrossBattleFightLogic.IsShowing)
                {
                    CrossBattleFightLogic.Open();
                }
                if (EventEnterCrossBattle != null)
                {
                    EventEnterCrossBattle(msg.mapId);
                }
                // Removing before adding keeps exactly one subscription even when several enter
                // replies arrive.
                MoudlePlay.EventChangingMapFinish -= OnChangeMapLeaveBattle;
                MoudlePlay.EventChangingMapFinish += OnChangeMapLeaveBattle;
            }
        }

        /// <summary>
        /// A push for one boss. It updates the stored state and then names that boss in the event
        /// so listeners can refresh just it. Pushes without bossInfo are dropped before any state
        /// changes.
        /// </summary>
        void HandleSUpdateHieronBossList2230(SUpdateHieronBossList2230 msg)
        {
            if (msg.bossInfo == null)
            {
                return;
            }
            CrossBattleInfo.SetBossRefresh(msg);
            if (EventBossListRefresh != null)
            {
                EventBossListRefresh(msg.bossInfo.bossId);
            }
            if (EventPortalRefresh != null)
            {
                EventPortalRefresh();
            }
        }

        /// <summary>
        /// Sends CrossBattleInfo.CrossMapId, which holds whatever the battle state currently stores
        /// for the map entered.
        /// </summary>
        public void SendCReqHieronBossBlood2231()
        {
            CReqHieronBossBlood2231 rMsg = new CReqHieronBossBlood2231();
            rMsg.crossMapId = CrossBattleInfo.CrossMapId;
            ATPackage.Instance.SendToServer(rMsg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Blood updates refresh the whole boss list with id 0 but, unlike list pushes, leave the
        /// portals alone. Replies without bossInfo are dropped.
        /// </summary>
        void HandleSRespHieronBossBlood2232(SRespHieronBossBlood2232 msg)
        {
            if (msg.bossInfo == null)
            {
                return;
            }
            CrossBattleInfo.SetBossBloodRefresh(msg);
            if (EventBossListRefresh != null)
            {
                EventBossListRefresh(0);
            }
        }

        public void SendCRequHieronGoodsLogs2233()
        {
            CRequHieronGoodsLogs2233 rMsg = new CRequHieronGoodsLogs2233();
            ATPackage.Instance.SendToServer(rMsg, MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Goods log replies go straight to the record panel logic, which is built on first use if
        /// needed.
        /// </summary>
        void HandleSRespHieronGoodsLogs2234(SRespHieronGoodsLogs2234 msg)
        {
            CrossBattleRecordLogic.HandleMsg(msg);
        }

        void HandleSHieronRewardCount2236(SHieronRewardCount2236 msg)
        {
            CrossBattleInfo.SetRewardLeftNumMsg(msg);
            if (EventRewardLeftNumRefresh != null)
            {
                EventRewardLeftNumRefresh();
            }
        }

        /// <summary>
        /// Writes the bought reward count in place on the cached map entry with the matching map
        /// id. If the map list was never loaded or holds no such map, nothing changes and no event
        /// fires.
        /// </summary>
        void HandleSIncreaseHieronCount2430(SIncreaseHieronCount2430 msg)
        {
            if (AllHieronInfo != null && AllHieronInfo.HieronInfoList != null)
            {
                CHieronInfo findItem = AllHieronInfo.HieronInfoList.Find(p => p.MapId == msg.crossMapId);
                if (findItem != null)
                {
                    findItem.nHaveBuyCount = msg.crossRewardCount;
                    if (EventBuyRewardNumRefresh != null)
                    {
                        EventBuyRewardNumRefresh(msg.crossMapId);
                    }
                }
            }
        }

        #endregion

        #region 跨服寻路

        /// <summary>
        /// The boss still waiting for a path after a map change. It is set only when FindBossPath
        /// must switch maps first. A direct path, Release and a reconnect clear it.
        /// </summary>
        CHieronBossInfo m_findBossInfo;
        /// <summary>
        /// Looks up the boss's layer in the CrossBattleMapData table. If that map's world is the
        /// current world, it stops the roaming sprite's skill, applies a user-level find-path
        /// control toward the boss position and closes the main panel. Otherwise it remembers the
        /// boss, requests entry to the layer map and leaves the path to OnChangingMapFinish. A null
        /// boss, missing boss data or an unknown layer does nothing.
        /// </summary>
        public void FindBossPath(CHieronBossInfo bossInfo)
        {
            if (bossInfo != null && bossInfo.CurCrossBattleBossData != null)
            {
                CrossBattleMapData mapData;
                if (AData<CrossBattleMapData>.Dict.TryGetValue(bossInfo.CurCrossBattleBossData.layer, out mapData))
                {
                    if (mapData.world_id == MoudlePlay.CurWorldId)
                    {
                        m_findBossInfo = null;
                        if (MoudlePlay.World.SelfController != null)
                        {
                            CSPFindPath ls = new CSPFindPath(0, E_FindPathLevel.User, bossInfo.CurCrossBattleBossData.VectorPos);
                            ls.Level = E_FindPathLevel.User;
                            if (MoudlePlay.World.SelfController.RoamSprite != null)
                            {
                                MoudlePlay.World.SelfController.RoamSprite.MechSkill.StopSkill();
                            }
                            MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, ls);

                            if (UiCrossBattleMainLogic.IsShowing)
                            {
                                UiCrossBattleMainLogic.Close();
                            }
                        }
                        else
                        {
                            // The error is logged and nothing else happens; the main panel stays
                            // open.
                            BLog.E("寻路失败，SelfController为空");
                            return;
                        }
                    }
                    else
                    {
                        m_findBossInfo = bossInfo;
                        // The layer value serves both as the map table key above and as the cross
                        // map id of the enter request. The request may still pass through the
                        // graphics dialog or the team flow first.
                        SendCReqEnterHieron2223(bossInfo.CurCrossBattleBossData.layer);
                        // Removing before adding avoids a double subscription when the player asks
                        // for several bosses before the map change ends.
                        MoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;
                        MoudlePlay.EventChangingMapFinish += OnChangingMapFinish;
                    }
                }
            }
        }

        /// <summary>
        /// A one-shot listener: it detaches at once, so only the first map change after a
        /// FindBossPath request is handled. If the new map is still not the target world, it logs
        /// the target world id and gives up. m_findBossInfo is left as it was in that case.
        /// </summary>
        void OnChangingMapFinish()
        {
            MoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;
            if (m_findBossInfo != null && m_findBossInfo.CurCrossBattleBossData != null)
            {
                CrossBattleMapData mapData;
                if (AData<CrossBattleMapData>.Dict.TryGetValue(m_findBossInfo.CurCrossBattleBossData.layer, out mapData))
                {
                    if (mapData.world_id == MoudlePlay.CurWorldId)
                    {
                        if (MoudlePlay.World.SelfController != null)
                        {
                            CSPFindPath ls = new CSPFindPath(0, E_FindPathLevel.User, m_findBossInfo.CurCrossBattleBossData.VectorPos);
                            ls.Level = E_FindPathLevel.User;
                            if (MoudlePlay.World.SelfController.RoamSprite != null)
                            {
                                MoudlePlay.World.SelfController.RoamSprite.MechSkill.StopSkill();
                            }
                            MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, ls);
                        }
                        else
                        {
                            BLog.E("寻路失败，SelfController为空");
                            return;
                        }
                    }
                    else
                    {
                        BLog.E("寻路失败，当前地图不是要寻路的目标地图" + mapData.world_id);
                    }
                }
            }
        }

        /// <summary>
        /// Stays attached through map changes inside the battle. The first change that lands
        /// outside the battle detaches it and discards the per-visit state.
        /// </summary>
        void OnChangeMapLeaveBattle()
        {
            if (!IsInCrossBattle)
            {
                MoudlePlay.EventChangingMapFinish -= OnChangeMapLeaveBattle;
                m_aCrossBattleInfo = null;
            }
        }

        /// <summary>
        /// Compares only x and z in server coordinates: the player's Unity position is converted,
        /// then both heights are set to 0. A boss counts as near when the flat distance is at most
        /// 1.1 times its distance_boss. For example, a distance_boss of 10 allows up to 11 units.
        /// Returns true on the first match, and false when there are no bosses, no world or no
        /// controller.
        /// </summary>
        public bool CheckIfNearByBoss()
        {
            if (CrossBattleInfo.LtMapBoss == null || CrossBattleInfo.LtMapBoss.Count == 0 || MoudlePlay.World == null || MoudlePlay.World.SelfController == null)
            {
                return false;
            }
            UnityEngine.Vector3 tVec = MoudlePlay.World.GetServerPosByUnity(MoudlePlay.World.SelfController.Position);
            tVec = new UnityEngine.Vector3(tVec.x, 0, tVec.z);
            foreach (var item in CrossBattleInfo.LtMapBoss)
            {
                if (item.CurCrossBattleBossData != null)
                {
                    UnityEngine.Vector3 tBossVec = item.CurCrossBattleBossData.VectorPos;
                    tBossVec = new UnityEngine.Vector3(tBossVec.x, 0, tBossVec.z);
                    if (UnityEngine.Vector3.Distance(tVec, tBossVec) <= item.CurCrossBattleBossData.distance_boss * 1.1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Events fire only when state exists and its ClearRankAndFKnifeData returns true. Reading
        /// the field rather than the property avoids creating an instance just to clear it.
        /// </summary>
        public void ClearRankAndFKnifeData()
        {
            if (m_aCrossBattleInfo != null && m_aCrossBattleInfo.ClearRankAndFKnifeData())
            {
                if (EventRankRefresh != null)
                {
                    EventRankRefresh();
                }
                if (EventFirstKnifeRefresh != null)
                {
                    EventFirstKnifeRefresh();
                }
            }
        }

        public void OpenCrossRecord()
        {
            CrossBattleRecordLogic.Open();
        }

        /// <summary>
        /// Outside the battle this sends nothing. Inside it, it sends a log report of type 69 with
        /// two parameters in order: the current server time as yyyy-MM-dd HH:mm:ss and the world
        /// template id.
        /// </summary>
        public void DaDianCrossBattleLog()
        {
            if (IsInCrossBattle)
            {
                CLogReportMsg1202 aMsg = new CLogReportMsg1202();
                aMsg.type = 69;
                String sTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS).ToString("yyyy-MM-dd HH:mm:ss");
                aMsg.paramList.Add(sTime);
                aMsg.paramList.Add(MoudlePlay.World.DatWorldTemplate.iId.ToString());
                ATPackage.Instance.SendToServer(aMsg, CGameMaster.Instance.NetGame, null);
            }
        }

        #endregion
    }

    /// <summary>
    /// A snapshot of one map list reply: the entries sorted by map id, the distinct difficulties
    /// sorted ascending, and the highest difficulty.
    /// </summary>
    public class CAllHieronInfo
    {
        /// <summary>
        /// Stays 0 when the reply holds no maps.
        /// </summary>
        int nMaxDifficulty = 0;
        List<CHieronInfo> ltHieronInfo = new List<CHieronInfo>();
        List<int> ltAllDifficulty = new List<int>();

        public CAllHieronInfo()
        {
        }

        public CAllHieronInfo(SRespHieronInterface2216 msg)
        {
            if (ltHieronInfo.Count > 0)
            {
                ltHieronInfo.Clear();
            }

            if (ltAllDifficulty.Count > 0)
            {
                ltAllDifficulty.Clear();
            }

            for (int i = 0; i < msg.hieronInfo.Count; i++)
            {
                CHieronInfo newInfo = new CHieronInfo(msg.hieronInfo[i]);
                ltHieronInfo.Add(newInfo);
                // Each map id in the reply must have a CrossBattleMapData row, because its
                // difficulty is read from that row.
                if (!ltAllDifficulty.Contains(newInfo.CrossBattleMapData.difficulty))
                {
                    ltAllDifficulty.Add(newInfo.CrossBattleMapData.difficulty);
                }
            }

            // After sorting, the last element is the largest. For example, difficulties 3, 1, 2
            // become 1, 2, 3, so MaxDifficulty is 3.
            ltAllDifficulty.Sort();
            if (ltAllDifficulty.Count > 0)
            {
                nMaxDifficulty = ltAllDifficulty[ltAllDifficulty.Count - 1];
            }
            // Sorting by map id fixes the order that GetHieronInfoListByDifficulty and the panel
            // see.
            ltHieronInfo.Sort((CHieronInfo a, CHieronInfo b) =>
            {
                return a.MapId.CompareTo(b.MapId);
            });
        }

        public int MaxDifficulty
        {
            get { return nMaxDifficulty; }
        }

        public List<int> AllDirricultyList
        {
            get { return ltAllDifficulty; }
        }

        public List<CHieronInfo> HieronInfoList
        {
            get { return ltHieronInfo; }
        }

        /// <summary>
        /// Builds a new list each call, so callers may change it without touching the cached
        /// entries. Entries keep the map id order, and the list is empty when no map has that
        /// difficulty.
        /// </summary>
        public List<CHieronInfo> GetHieronInfoListByDifficulty(int nDifficulty)
        {
            List<CHieronInfo> ltInfo = new List<CHieronInfo>();
            for (int i = 0; i < ltHieronInfo.Count; i++)
            {
                if (ltHieronInfo[i].CrossBattleMapData.difficulty == nDifficulty)
                {
                    ltInfo.Add(ltHieronInfo[i]);
                }
            }
            return ltInfo;
        }
    }

    /// <summary>
    /// One battle map's state as sent by the server. The bought and max counts are public fields,
    /// and the count increase push writes nHaveBuyCount on the cached entry directly.
    /// </summary>
    public class CHieronInfo
    {
        int mapId;
        public int MapId
        {
            get { return mapId; }
        }

        int challengeCount;
        public int ChallengeCount
        {
            get { return challengeCount; }
        }

        long hyperchannelTime;
        public long HyperchannelTime
        {
            get { return hyperchannelTime; }
        }
        public int nHaveBuyCount;
        public int nMaxCount;

        List<CHieronBossInfo> ltBoosInfo = new List<CHieronBossInfo>();

        public List<CHieronBossInfo> BoosInfoList
        {
            get { return ltBoosInfo; }
        }

        CrossBattleMapData m_CrossBattleMapData;
        /// <summary>
        /// Looked up by map id on first read and cached. If no row exists it stays null, and each
        /// later read tries the lookup again.
        /// </summary>
        public CrossBattleMapData CrossBattleMapData
        {
            get
            {
                if (m_CrossBattleMapData == null)
                {
                    AData<CrossBattleMapData>.Dict.TryGetValue(mapId, out m_CrossBattleMapData);
                }
                return m_CrossBattleMapData;
            }
        }

        /// <summary>
        /// Milliseconds left until hyperchannelTime by the server clock, clamped at 0, with 0 also
        /// meaning no time was set. For example, a time 5000 ms ahead gives 5000, and a past time
        /// gives 0. The long difference is cast to int before the sign test.
        /// </summary>
        public int ReCloseTime
        {
            get
            {
                if (hyperchannelTime == 0)
                {
                    return 0;
                }
                int tTime = (int)(hyperchannelTime - CGameMaster.Instance.CurServerTimeMS);
                if (tTime >= 0)
                {
                    return tTime;
                }
                return 0;
            }
        }

        public CHieronInfo()
        {
        }

        public CHieronInfo(HieronInfo msg)
        {
            mapId = msg.mapId;
            challengeCount = msg.challengeCount;
            hyperchannelTime = msg.hyperchannelTime;
            nHaveBuyCount = msg.havebuycount;
            nMaxCount = msg.maxCount;
            if (ltBoosInfo.Count > 0)
            {
                ltBoosInfo.Clear();
            }

            // Each boss entry takes its raw values from the message. Its table rows are looked up
            // lazily later.
            for (int i = 0; i < msg.boosInfo.Count; i++)
            {
                CHieronBossInfo newInfo = new CHieronBossInfo(msg.boosInfo[i]);
                ltBoosInfo.Add(newInfo);
            }
            // Bosses are sorted by BossId, the monster id from the boss table rather than the
            // message's bossId. Bosses with no table row sort as 0.
            ltBoosInfo.Sort((CHieronBossInfo a, CHieronBossInfo b) =>
            {
                return a.BossId.CompareTo(b.BossId);
            });
        }
    }

    /// <summary>
    /// One boss's live state. bossInfoId keys the CrossBattleBossData row, while BossId is that
    /// row's boss_id, which is used to look up MonsterData.
    /// </summary>
    public class CHieronBossInfo
    {
        int bossInfoId;
        public int BossInfoId
        {
            get { return bossInfoId; }
        }

        /// <summary>
        /// Returns 0 when the boss table has no row for bossInfoId. CurBossData then looks up
        /// monster 0.
        /// </summary>
        public int BossId
        {
            get
            {
                if (CurCrossBattleBossData == null)
                {
                    return 0;
                }
                return CurCrossBattleBossData.boss_id;
            }
        }

        long bloodVolume;
        public long BloodVolume
        {
            get { return bloodVolume; }
        }

        long refreshTime;

        public long RefreshTime
        {
            get { return refreshTime; }
        }

        long maxBlood;

        public long MaxBlood
        {
            get { return maxBlood; }
        }

        /// <summary>
        /// Same countdown rule as ReCloseTime, applied to refreshTime: milliseconds until the boss
        /// returns, or 0 if it is already due or no time is set.
        /// </summary>
        public int ReLiveTime
        {
            get
            {
                if (refreshTime == 0)
                {
                    return 0;
                }
                int tTime = (int)(refreshTime - CGameMaster.Instance.CurServerTimeMS);
                if (tTime >= 0)
                {
                    return tTime;
                }
                return 0;
            }
        }
        CrossBattleBossData m_CrossBattleBossData;
        public CrossBattleBossData CurCrossBattleBossData
        {
            get
            {
                if (m_CrossBattleBossData == null)
                {
                    AData<CrossBattleBossData>.Dict.TryGetValue(bossInfoId, out m_CrossBattleBossData);
                }
                return m_CrossBattleBossData;
            }
        }
        /// <summary>
        /// Depends on BossId, so it is valid only after CurCrossBattleBossData resolves. SetUp
        /// clears it when the row key changes.
        /// </summary>
        MonsterData m_bossData;
        public MonsterData CurBossData
        {
            get
            {
                if (m_bossData == null)
                {
                    AData<MonsterData>.Dict.TryGetValue(BossId, out m_bossData);
                }
                return m_bossData;
            }
        }

        public CHieronBossInfo()
        {
        }

        public CHieronBossInfo(HieronBossInfo msg)
        {
            bossInfoId = msg.bossId;
            bloodVolume = msg.bloodVolume;
            refreshTime = msg.refreshTime;
            maxBlood = msg.maxBloodVolume;
        }

        /// <summary>
        /// A null message leaves everything unchanged. When the row key changes, both cached table
        /// rows are cleared so the next reads look up the new ids.
        /// </summary>
        public void SetUp(HieronBossInfo msg)
        {
            if (msg == null)
            {
                return;
            }
            if (bossInfoId != msg.bossId)
            {
                m_CrossBattleBossData = null;
                m_bossData = null;
            }
            bossInfoId = msg.bossId;
            bloodVolume = msg.bloodVolume;
            refreshTime = msg.refreshTime;
            maxBlood = msg.maxBloodVolume;
        }

        /// <summary>
        /// Computed in float and truncated to a whole percent; for example, 333 of 1000 gives 33.
        /// Returns 0 when max blood is 0 or less, or when current blood is negative.
        /// </summary>
        public long GetBloodPercent()
        {
            long numPercent = 0;
            if (MaxBlood > 0 && BloodVolume >= 0)
            {
                numPercent = (long)((float)BloodVolume / (float)MaxBlood * 100f);
            }
            return numPercent;
        }
    }


}
