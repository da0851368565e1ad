/*
 * Client-side state and network handling for a union territory war. Handlers registered in Create
 * turn server messages into updates of the player's own status (OwnDragonVeinInfo), the territory
 * map (DragonMapInfos), record lists and player snapshots, then raise the public events and open
 * lazily built windows. The public Send methods only build request packets and hand them to
 * ATPackage on the game connection, so no local state changes at send time; all changes happen in
 * the handlers. OpenMapUiParam is shared between callers and HandleDragonAllInfoMsg, which reads
 * it to choose what follows the map window and then resets it to 0. Release unregisters every
 * handler Create registered and drops the cached map, server and own-status objects; the map and
 * own-status getters rebuild them empty on next use.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Net;
    using LiteCommon;
    using message;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Create and Release must be paired, since the handlers registered in Create stay bound to
    /// this instance until Release removes them.
    /// </summary>
    public class CLogicUnionDragonVein : CLogicBase
    {
        /// <summary>
        /// Bid records for one territory, rebuilt from scratch by
        /// HandleDragonWarAuctionListResultMsg; the same list object is kept for the life of the
        /// instance and exposed by DragonWarAuctionListInfo, so holders of the reference see each
        /// rebuild.
        /// </summary>
        private List<CDragonWarAuctionListInfo> m_DragonWarAuctionListInfo = new List<CDragonWarAuctionListInfo>();
        /// <summary>
        /// History entries reuse the bid record type; filled by HandleUnionDragonHistoryMsg and
        /// cleared at the start of each non-null reply.
        /// </summary>
        private List<CDragonWarAuctionListInfo> m_DragonVeinEventListInfo = new List<CDragonWarAuctionListInfo>();
        /// <summary>
        /// Battle report entries, one per rewardInfo element of the last reward reply; emptied
        /// before each rebuild so reports never accumulate across replies.
        /// </summary>
        private List<CDragonVeinSingleTerritoryReport> m_ltDragonVeinBattleReport = new List<CDragonVeinSingleTerritoryReport>();
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Replaced, not updated, on every war-state reply; null until the first one arrives, so
        /// DragonVeinMainWndStateInfo can return null.
        /// </summary>
        private DragonVeinStateInfo m_DragonVeinMainWndInfo;
        /// <summary>
        /// Territory the last enter-people list belongs to; it is null when the map has no entry
        /// for that reply's capture id.
        /// </summary>
        private CUnionTerritoyInfo m_UnionTerritoyInfo;
        /// <summary>
        /// Snapshot of sign-up players for one territory, replaced by HandleDragonBattleDetailMsg
        /// and then edited in place by HandleLeaderSetSignDragonCaptureListResultMsg.
        /// </summary>
        private CUnionDragonVeinCurrentSignInfo m_unionDragonVeinCurrentSignInfo;
        /// <summary>
        /// Same type as the sign snapshot but holds the enter list from
        /// HandleSendEnterDragonCaptureListMsg; leader enter changes remove players from this one.
        /// </summary>
        private CUnionDragonVeinCurrentSignInfo m_unionDragonVeinCurrentEnterInfo;
        private CDragonMapInfo m_CDragonMapInfo;
        /// <summary>
        /// Null until a reply reports the activity closed; from then on it holds one entry per
        /// server listed in the latest such reply.
        /// </summary>
        private List<CServerDragonVeinOpenInfo> m_ltServerOpenInfos;
        private COwnDragonVeinInfo m_ownDragonVeinInfo;
        /// <summary>
        /// Backing value of DailyRewardRedPointState; the handlers write it only through the
        /// property so EventRewardRedPoint fires.
        /// </summary>
        private bool m_bDailyRewardRedPoingState;
        /// <summary>
        /// Capture ids that received a sign money update, kept without duplicates; this class adds
        /// entries but never removes them, so clearing is left to users of LtAuctionNotice.
        /// </summary>
        private List<int> m_ltAuctionNotice = new List<int>();
        /// <summary>
        /// Local settings key; IsHideAdPage repeats the same text as a literal, so both must be
        /// changed together or the setting splits into two keys.
        /// </summary>
        public const string STR_LOCAL_HIDEDRAGONADPAGE = "hideDragonAdPage";
        /// <summary>
        /// The window logic fields below start null and are created on first access by their
        /// matching properties, then reused.
        /// </summary>
        private RENLABEX.Ui.UiUnionDragonVeinTerritoryListLogic m_uiUnionDragonVeinTerritoryListLogic;
        private RENLABEX.Ui.UiUnionDragonVeinMainWndLogic m_uiUnionDragonVeinMainWndLogic;
        private RENLABEX.Ui.UiUnionVsDetailLogic _mUiUnionVsDetailLogic;
        private RENLABEX.Ui.UiUnionDragonVeinEventRecordLogic m_uiUnionDragonVeinEventRecordLogic;
        private RENLABEX.Ui.UiUnionDragonVeinSignUpLogic m_uiUnionDragonVeinSignUpLogic;
        private RENLABEX.Ui.UiUnionDragonVeinRewardWndLogic m_uiUnionDragonVeinRewardWndLogic;
        private RENLABEX.Ui.UiUnionDragonVeinAuctionLogic m_uiUnionDragonVeinAuctionLogic;
        private RENLABEX.Ui.UiUnionWarDeclareLogic m_uiUnionWarDeclareLogic;
        private RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic m_uiUnionDragonVeinDeclareWarListLogic;
        private RENLABEX.Ui.UiUnionDragonVeinTerritoryMapLogic m_uiUnionDragonVeinTerritoryMapLogic;
        private RENLABEX.Ui.UiUnionDragonVeinBattleReportLogic m_uiUnionDragonVeinBattleReportLogic;
        private RENLABEX.Ui.UiUnionDragonVeinTerritoryTrusteeshipLogic m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic;
        private RENLABEX.Ui.UiUnionDragonVeinEnterPeopleLogic m_uiUiUnionDragonVeinEnterPeopleLogic;
        private RENLABEX.Ui.UiUnionDragonVeinTerritoryStayLogic m_uiUnionDragonVeinTerritoryStayLogic;
        private RENLABEX.Ui.UiUnionDragonVeinServerStatusLogic m_uiUnionDragonVeinServerStatusLogic;
        private RENLABEX.Ui.UiDragonVeinFightingLogic m_uiUiDragonVeinFightingLogic;
        private RENLABEX.Ui.UiDragonVeinAuctionNoticeLogic m_uiDragonVeinAuctionNoticeLogic;
        /// <summary>
        /// The events are plain delegate fields, so each raise site checks for null first, and any
        /// code holding this object can replace all subscribers by assignment.
        /// </summary>
        public DelegateRefreshUnionDragonWarMainWnd EventRefreshUnionDragonWarMainWnd;
        public DelegateRefreshUnionWarDeclare EventRefreshUnionWarDeclare;
        public DelegateRefreshDeclareWarList EventRefreshDeclareWarList;
        /// <summary>
        /// Raised after every handler change to OwnDragonVeinInfo, passing the same cached object
        /// each time rather than a copy made here.
        /// </summary>
        public Action<COwnDragonVeinInfo> EventOwnDragonVeinInfoChange;
        public DelegateRefreshSignDetailInfo EventRefreshSignDetailInfo;
        public DelegateRefreshEnterPeopleWnd EventDelegateRefreshEnterPeopleWnd;
        /// <summary>
        /// Raised from the DailyRewardRedPointState setter on every assignment, even when the value
        /// does not change.
        /// </summary>
        public DelegateGetDailyRewardResult EventRewardRedPoint;

        public CLogicUnionDragonVein(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Registers the server message handlers with ATPackage. The keys mix hex and decimal, but
        /// each equals the number in its message type's name, e.g. 0x503 is 1283 and 0x519 is 1305.
        /// base.Create runs after all handlers are in place.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SResponseUnionDragonInfoMsg1281>(1281, new Action<SResponseUnionDragonInfoMsg1281>(this.HandleUnionDragonInfoMsg));
            ATPackage.Instance.RegistResponseCallback<SAuctionDragonCaptureResultMsg1283>(0x503, new Action<SAuctionDragonCaptureResultMsg1283>(this.HandleAuctionDragonCaptureResultMsg));
            ATPackage.Instance.RegistResponseCallback<SSendDragonUnionBattleBeginMsg1759>(1759, new Action<SSendDragonUnionBattleBeginMsg1759>(this.HandleDragonUnionBattleBeginMsg));
            ATPackage.Instance.RegistResponseCallback<SSignDragonBattleResultMsg1288>(0x508, new Action<SSignDragonBattleResultMsg1288>(this.HandleSignDragonBattleResultMsg));
            ATPackage.Instance.RegistResponseCallback<SSendDragonBattleDetailMsg1290>(0x50a, new Action<SSendDragonBattleDetailMsg1290>(this.HandleDragonBattleDetailMsg));
            ATPackage.Instance.RegistResponseCallback<SSendDragonWarRewardResultMsg1293>(0x50d, new Action<SSendDragonWarRewardResultMsg1293>(this.HandleDragonWarRewardResultMsg));
            ATPackage.Instance.RegistResponseCallback<SResponseDragonAllInfoMsg1295>(0x50f, new Action<SResponseDragonAllInfoMsg1295>(this.HandleDragonAllInfoMsg));
            ATPackage.Instance.RegistResponseCallback<SResponseUnionDragonHistoryMsg1305>(0x519, new Action<SResponseUnionDragonHistoryMsg1305>(this.HandleUnionDragonHistoryMsg));
            ATPackage.Instance.RegistResponseCallback<SResponseUnionDragonWarMsg1578>(1578, new Action<SResponseUnionDragonWarMsg1578>(this.HandleUnionDragonWarMsg));
            ATPackage.Instance.RegistResponseCallback<SResponseDragonWarAuctionListResultMsg1725>(1725, new Action<SResponseDragonWarAuctionListResultMsg1725>(this.HandleDragonWarAuctionListResultMsg));
            ATPackage.Instance.RegistResponseCallback<SSelectEnterDragonCaptureResultMsg1727>(1727, new Action<SSelectEnterDragonCaptureResultMsg1727>(this.HandleSelectEnterDragonCaptureResultMsg));
            ATPackage.Instance.RegistResponseCallback<SRewardEnterDragonCaptureResultMsg1729>(1729, new Action<SRewardEnterDragonCaptureResultMsg1729>(this.HandleRewardEnterDragonCaptureResultMsg));
            ATPackage.Instance.RegistResponseCallback<SSendEnterDragonCaptureListMsg1731>(1731, new Action<SSendEnterDragonCaptureListMsg1731>(this.HandleSendEnterDragonCaptureListMsg));
            ATPackage.Instance.RegistResponseCallback<SLeaderSetEnterDragonCaptureListResultMsg1733>(1733, new Action<SLeaderSetEnterDragonCaptureListResultMsg1733>(this.HandleLeaderSetEnterDragonCaptureListResultMsg));
            ATPackage.Instance.RegistResponseCallback<SLeaderSetSignDragonCaptureListResultMsg1735>(1735, new Action<SLeaderSetSignDragonCaptureListResultMsg1735>(this.HandleLeaderSetSignDragonCaptureListResultMsg));
            ATPackage.Instance.RegistResponseCallback<SDragonUnionBattleIconStateMsg1756>(1756, new Action<SDragonUnionBattleIconStateMsg1756>(this.HandleDragonVeinIconStateMsg));
            ATPackage.Instance.RegistResponseCallback<SSendCaptureSignMoneyUpdateMsg1771>(1771, new Action<SSendCaptureSignMoneyUpdateMsg1771>(this.HandleCaptureSignMoneyUpdateMsg));
            ATPackage.Instance.RegistResponseCallback<SSendCaptureDailyCanRewardMsg1772>(1772, new Action<SSendCaptureDailyCanRewardMsg1772>(this.HandleCaptureDailyCanRewardMsg));
            ATPackage.Instance.RegistResponseCallback<SRewardCaptureDailyRewardResultMsg1774>(1774, new Action<SRewardCaptureDailyRewardResultMsg1774>(this.HandleCaptureDailyRewardResult));
            base.Create();
        }

        /// <summary>
        /// Comparator for the union territory list: ascending state first, then the territory the
        /// player chose to enter, then ascending captureId. Example: both states equal, chosen id
        /// 7, a.captureId 7 and b.captureId 3 gives -1, so 7 sorts first; with no choice made (id
        /// 0) the same pair gives 1 and 3 comes first.
        /// </summary>
        private int SortTerritoryList(CUnionTerritoyInfo a, CUnionTerritoyInfo b)
        {
            if (a.state < b.state)
            {
                return -1;
            }
            if (a.state > b.state)
            {
                return 1;
            }
            // The chosen territory is lifted ahead only among territories in the same state and
            // only when a choice exists (id not 0); the list is not re-sorted by itself when that
            // choice later changes.
            if ((this.OwnDragonVeinInfo.nSelectEnterCaptureId != 0) && (a.captureId != b.captureId))
            {
                if (a.captureId == this.OwnDragonVeinInfo.nSelectEnterCaptureId)
                {
                    return -1;
                }
                if (b.captureId == this.OwnDragonVeinInfo.nSelectEnterCaptureId)
                {
                    return 1;
                }
            }
            // Final tie-break on captureId; equal ids return 0, so the comparison is consistent
            // for List.Sort.
            if (a.captureId < b.captureId)
            {
                return -1;
            }
            if (a.captureId == b.captureId)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// On result 1 the bid total is taken from the server, and the type decides the list
        /// changes: 1 marks the territory ToAttack and adds it to both the union list and the
        /// declare-war list, 2 only shows a notice, 3 resets it to None and removes it from both
        /// lists.
        /// </summary>
        private void HandleAuctionDragonCaptureResultMsg(SAuctionDragonCaptureResultMsg1283 msg)
        {
            if (msg.result == 1)
            {
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                if (territoyInfo != null)
                {
                    // signAllMoney is updated for every type, before the type is checked.
                    territoyInfo.signAllMoney = msg.currAllMoney;
                    if (msg.type == 1)
                    {
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162455), 0, true, false);
                        territoyInfo.state = E_DragonVeinTerritoryCaptureStatus.ToAttack;
                        // The Contains checks keep a territory from being listed twice when the
                        // same type 1 result arrives again.
                        if ((this.DragonMapInfos.ltUnionTerritoyInfos != null) && !this.DragonMapInfos.ltUnionTerritoyInfos.Contains(territoyInfo))
                        {
                            this.DragonMapInfos.ltUnionTerritoyInfos.Add(territoyInfo);
                            // Re-sorted only when more than one entry exists, keeping the order
                            // SortTerritoryList defines after the insertion.
                            if (this.DragonMapInfos.ltUnionTerritoyInfos.Count > 1)
                            {
                                this.DragonMapInfos.ltUnionTerritoyInfos.Sort(new Comparison<CUnionTerritoyInfo>(this.SortTerritoryList));
                            }
                        }
                        if ((this.DragonMapInfos.m_ltDeclareWarTerritoryList != null) && !this.DragonMapInfos.m_ltDeclareWarTerritoryList.Contains(territoyInfo))
                        {
                            this.DragonMapInfos.m_ltDeclareWarTerritoryList.Add(territoyInfo);
                        }
                        if (!territoyInfo.BeDeclareWar)
                        {
                            territoyInfo.BeDeclareWar = true;
                        }
                    }
                    if (msg.type == 2)
                    {
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162463), 0, true, false);
                    }
                    if (msg.type == 3)
                    {
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162521), 0, true, false);
                        // Type 3 undoes type 1's list changes but leaves BeDeclareWar as it was.
                        territoyInfo.state = E_DragonVeinTerritoryCaptureStatus.None;
                        if ((this.DragonMapInfos.ltUnionTerritoyInfos != null) && this.DragonMapInfos.ltUnionTerritoyInfos.Contains(territoyInfo))
                        {
                            this.DragonMapInfos.ltUnionTerritoyInfos.Remove(territoyInfo);
                        }
                        if ((this.DragonMapInfos.m_ltDeclareWarTerritoryList != null) && this.DragonMapInfos.m_ltDeclareWarTerritoryList.Contains(territoyInfo))
                        {
                            this.DragonMapInfos.m_ltDeclareWarTerritoryList.Remove(territoyInfo);
                        }
                    }
                    // Listeners get the territory for every type, including values other than 1, 2
                    // and 3; when the capture id is not on the map, nothing happens at all, not
                    // even a notice.
                    if (this.EventRefreshUnionWarDeclare != null)
                    {
                        this.EventRefreshUnionWarDeclare(territoyInfo);
                    }
                }
            }
            else
            {
                // Any result other than 1 only shows a failure notice; no local state changes.
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162568), 0, true, false);
            }
        }

        /// <summary>
        /// False when the player has no union; otherwise true only when the union level reaches the
        /// configured attend_guild_level, e.g. level 5 against a required 5 passes, 4 does not.
        /// </summary>
        public bool AttendUnionLevelCondition()
        {
            if (!this.m_iMoudlePlay.LogicUnion.InUnion())
            {
                return false;
            }
            return (this.m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl >= DragonVeinWarConfigData.GetData().attend_guild_level);
        }

        /// <summary>
        /// Sends the enter request with no checks; SendEnterDragonBattleMsg is the public path that
        /// may first ask about graphics settings.
        /// </summary>
        private void DoSendEnterDragonBattleMsg(int nTerritoryId)
        {
            CEnterDragonBattleMsg1291 pkg = new CEnterDragonBattleMsg1291 {
                captureId = nTerritoryId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Unregisters the same handlers Create registered, then clears the cached data objects.
        /// </summary>
        public override void Release()
        {
            // Unregistering with fresh delegate instances works because delegates compare equal
            // when their target and method match.
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionDragonInfoMsg1281>(1281, new Action<SResponseUnionDragonInfoMsg1281>(this.HandleUnionDragonInfoMsg));
            ATPackage.Instance.UnregistResponseCallBack<SAuctionDragonCaptureResultMsg1283>(0x503, new Action<SAuctionDragonCaptureResultMsg1283>(this.HandleAuctionDragonCaptureResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendDragonUnionBattleBeginMsg1759>(1759, new Action<SSendDragonUnionBattleBeginMsg1759>(this.HandleDragonUnionBattleBeginMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSignDragonBattleResultMsg1288>(0x508, new Action<SSignDragonBattleResultMsg1288>(this.HandleSignDragonBattleResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendDragonBattleDetailMsg1290>(0x50a, new Action<SSendDragonBattleDetailMsg1290>(this.HandleDragonBattleDetailMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendDragonWarRewardResultMsg1293>(0x50d, new Action<SSendDragonWarRewardResultMsg1293>(this.HandleDragonWarRewardResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SResponseDragonAllInfoMsg1295>(0x50f, new Action<SResponseDragonAllInfoMsg1295>(this.HandleDragonAllInfoMsg));
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionDragonHistoryMsg1305>(0x519, new Action<SResponseUnionDragonHistoryMsg1305>(this.HandleUnionDragonHistoryMsg));
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionDragonWarMsg1578>(1578, new Action<SResponseUnionDragonWarMsg1578>(this.HandleUnionDragonWarMsg));
            ATPackage.Instance.UnregistResponseCallBack<SResponseDragonWarAuctionListResultMsg1725>(1725, new Action<SResponseDragonWarAuctionListResultMsg1725>(this.HandleDragonWarAuctionListResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSelectEnterDragonCaptureResultMsg1727>(1727, new Action<SSelectEnterDragonCaptureResultMsg1727>(this.HandleSelectEnterDragonCaptureResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SRewardEnterDragonCaptureResultMsg1729>(1729, new Action<SRewardEnterDragonCaptureResultMsg1729>(this.HandleRewardEnterDragonCaptureResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendEnterDragonCaptureListMsg1731>(1731, new Action<SSendEnterDragonCaptureListMsg1731>(this.HandleSendEnterDragonCaptureListMsg));
            ATPackage.Instance.UnregistResponseCallBack<SLeaderSetEnterDragonCaptureListResultMsg1733>(1733, new Action<SLeaderSetEnterDragonCaptureListResultMsg1733>(this.HandleLeaderSetEnterDragonCaptureListResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SLeaderSetSignDragonCaptureListResultMsg1735>(1735, new Action<SLeaderSetSignDragonCaptureListResultMsg1735>(this.HandleLeaderSetSignDragonCaptureListResultMsg));
            ATPackage.Instance.UnregistResponseCallBack<SDragonUnionBattleIconStateMsg1756>(1756, new Action<SDragonUnionBattleIconStateMsg1756>(this.HandleDragonVeinIconStateMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendCaptureSignMoneyUpdateMsg1771>(1771, new Action<SSendCaptureSignMoneyUpdateMsg1771>(this.HandleCaptureSignMoneyUpdateMsg));
            ATPackage.Instance.UnregistResponseCallBack<SSendCaptureDailyCanRewardMsg1772>(1772, new Action<SSendCaptureDailyCanRewardMsg1772>(this.HandleCaptureDailyCanRewardMsg));
            ATPackage.Instance.UnregistResponseCallBack<SRewardCaptureDailyRewardResultMsg1774>(1774, new Action<SRewardCaptureDailyRewardResultMsg1774>(this.HandleCaptureDailyRewardResult));
            // After this, DragonMapInfos and OwnDragonVeinInfo build new empty objects on next
            // access, while LtServerOpenInfos returns null until a closed-activity reply arrives
            // again.
            this.m_CDragonMapInfo = null;
            this.m_ltServerOpenInfos = null;
            this.m_ownDragonVeinInfo = null;
            // Of the window objects, only the territory list is closed here, and its reference is
            // cleared only when it was showing at that moment.
            if ((this.m_uiUnionDragonVeinTerritoryListLogic != null) && this.m_uiUnionDragonVeinTerritoryListLogic.IsShowing)
            {
                this.m_uiUnionDragonVeinTerritoryListLogic.Close();
                this.m_uiUnionDragonVeinTerritoryListLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Opens the window chosen by GetTerritoryDetailWndEnum: DeclareWar and Auction share the
        /// declare window, which also gets the current stage; SignUp and Battle share the vs-detail
        /// window; Stay opens the stay window; None opens nothing. The return value is null in
        /// every case.
        /// </summary>
        public RENLABEX.Ui.BomberUiLogicBase OpenUiByTerritoryInfo(CUnionTerritoyInfo info)
        {
            switch (this.GetTerritoryDetailWndEnum(info))
            {
                case E_TerritoryDetailWndEnum.DeclareWar:
                    this.UiUnionWarDeclareLogic.Open(info, this.OwnDragonVeinInfo.eActivityStage);
                    break;

                case E_TerritoryDetailWndEnum.Auction:
                    this.UiUnionWarDeclareLogic.Open(info, this.OwnDragonVeinInfo.eActivityStage);
                    break;

                case E_TerritoryDetailWndEnum.SignUp:
                    this.UnionVsDetailLogic.Open(info);
                    break;

                case E_TerritoryDetailWndEnum.Battle:
                    this.UnionVsDetailLogic.Open(info);
                    break;

                case E_TerritoryDetailWndEnum.Stay:
                    this.UnionDragonVeinTerritoryStayLogic.Open(info);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Picks a detail window from the territory's capture state and the player's activity
        /// stage. None gives DeclareWar in the declare stage and Stay otherwise; ToAttack maps each
        /// of the four stages to its own window; Captured gives Stay; a state outside these four
        /// gives None.
        /// </summary>
        public E_TerritoryDetailWndEnum GetTerritoryDetailWndEnum(CUnionTerritoyInfo info)
        {
            E_DragonVeinActivityStage eActivityStage = this.OwnDragonVeinInfo.eActivityStage;
            switch (info.state)
            {
                case E_DragonVeinTerritoryCaptureStatus.None:
                    if (eActivityStage == E_DragonVeinActivityStage.DeclareWar)
                    {
                        return E_TerritoryDetailWndEnum.DeclareWar;
                    }
                    return E_TerritoryDetailWndEnum.Stay;

                case E_DragonVeinTerritoryCaptureStatus.ToAttack:
                    if (eActivityStage == E_DragonVeinActivityStage.DeclareWar)
                    {
                        return E_TerritoryDetailWndEnum.DeclareWar;
                    }
                    if (eActivityStage == E_DragonVeinActivityStage.Auction)
                    {
                        return E_TerritoryDetailWndEnum.Auction;
                    }
                    if (eActivityStage == E_DragonVeinActivityStage.SignUp)
                    {
                        return E_TerritoryDetailWndEnum.SignUp;
                    }
                    if (eActivityStage == E_DragonVeinActivityStage.Battle)
                    {
                        return E_TerritoryDetailWndEnum.Battle;
                    }
                    // A ToAttack territory in any other stage is logged and mapped to None, which
                    // OpenUiByTerritoryInfo ignores.
                    BLog.E(this, "[Milo]Wrong Stage Match!" + ((object) info.state) + eActivityStage);
                    return E_TerritoryDetailWndEnum.None;

                // ToDefend gives SignUp in the sign-up stage and Stay in the declare and auction
                // stages.
                case E_DragonVeinTerritoryCaptureStatus.ToDefend:
                    if (eActivityStage == E_DragonVeinActivityStage.SignUp)
                    {
                        return E_TerritoryDetailWndEnum.SignUp;
                    }
                    // The battle view opens only for the territory the player signed up for; e.g.
                    // nSignCaptureId 4 and a ToDefend territory 9 in the Battle stage gives Stay.
                    if ((eActivityStage == E_DragonVeinActivityStage.Battle) && (info.captureId == this.OwnDragonVeinInfo.nSignCaptureId))
                    {
                        return E_TerritoryDetailWndEnum.Battle;
                    }
                    return E_TerritoryDetailWndEnum.Stay;

                case E_DragonVeinTerritoryCaptureStatus.Captured:
                    return E_TerritoryDetailWndEnum.Stay;
            }
            return E_TerritoryDetailWndEnum.None;
        }

        /// <summary>
        /// Sets the flag through the property, so EventRewardRedPoint fires before the red point
        /// system is told.
        /// </summary>
        private void HandleCaptureDailyCanRewardMsg(SSendCaptureDailyCanRewardMsg1772 msg)
        {
            this.DailyRewardRedPointState = true;
            this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.DragonVeinDailyReward, this.DailyRewardRedPointState, true);
        }

        /// <summary>
        /// Clears the flag the same way, then also rechecks the union activity red point, which the
        /// can-reward handler does not do.
        /// </summary>
        private void HandleCaptureDailyRewardResult(SRewardCaptureDailyRewardResultMsg1774 msg)
        {
            this.DailyRewardRedPointState = false;
            this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.DragonVeinDailyReward, this.DailyRewardRedPointState, true);
            this.MoudlePlay.LogicRedPoint.CheckUnionBigActivityRedPoint();
        }

        /// <summary>
        /// Collects the territory id once and adds a single main notice; later updates for other
        /// territories only grow LtAuctionNotice, e.g. updates for 3, 5 and 3 leave ids 3 and 5
        /// behind one notice.
        /// </summary>
        private void HandleCaptureSignMoneyUpdateMsg(SSendCaptureSignMoneyUpdateMsg1771 msg)
        {
            if (!this.m_ltAuctionNotice.Contains(msg.captureId))
            {
                this.m_ltAuctionNotice.Add(msg.captureId);
            }
            if (!this.MoudlePlay.UiMainNoticeLogic.IsHasANotice(RENLABEX.Ui.NoticType.DragonVeinNotify))
            {
                this.MoudlePlay.UiMainNoticeLogic.AddNotice(RENLABEX.Ui.NoticType.DragonVeinNotify, 1);
            }
        }

        /// <summary>
        /// isOpen 0 takes the closed path, which lists per-server status and opens the status
        /// window; any other value refreshes own status and the map, opens the map window, and then
        /// runs the follow-up chosen by OpenMapUiParam.
        /// </summary>
        private void HandleDragonAllInfoMsg(SResponseDragonAllInfoMsg1295 msg)
        {
            if (msg.isOpen == 0)
            {
                // The list object is created once and then reused by clearing, so a reference
                // obtained earlier stays valid; a null serverOpenInfo leaves it empty.
                if (this.m_ltServerOpenInfos == null)
                {
                    this.m_ltServerOpenInfos = new List<CServerDragonVeinOpenInfo>();
                }
                else
                {
                    this.m_ltServerOpenInfos.Clear();
                }
                if (msg.serverOpenInfo != null)
                {
                    int num = msg.serverOpenInfo.Count;
                    for (int i = 0; i < num; i++)
                    {
                        this.m_ltServerOpenInfos.Add(new CServerDragonVeinOpenInfo(msg.serverOpenInfo[i]));
                    }
                }
                this.UnionDragonVeinServerStatusLogic.Open();
                // Resetting here means a later map open with no parameter set does not repeat an
                // old follow-up.
                this.OpenMapUiParam = 0;
            }
            else
            {
                // Own status is set up before the map refresh and before the event, so listeners
                // already see the new stage and ids.
                this.OwnDragonVeinInfo.Setup(msg);
                if (this.EventOwnDragonVeinInfoChange != null)
                {
                    this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                }
                this.DragonMapInfos.RefreshMapInfo(msg);
                // The flag passed to the map window is true for parameter 0, or for 2 when the ad
                // page is hidden; e.g. parameter 2 with IsHideAdPage false gives false and the
                // fighting window opens afterwards.
                bool bIsGuild = (this.OpenMapUiParam == 0) || ((this.OpenMapUiParam == 2) && this.IsHideAdPage);
                this.UnionDragonVeinTerritoryMapLogic.Open(bIsGuild);
                // Parameter 1 requests union territory info, whose handler opens the territory
                // list; 3 requests history, whose handler opens the list window in mode 2; other
                // values add nothing.
                if (this.OpenMapUiParam == 1)
                {
                    this.SendRequestUnionTerritoryInfoMsg();
                }
                else if (this.OpenMapUiParam == 2)
                {
                    if (!this.IsHideAdPage)
                    {
                        this.UiDragonVeinFightingLogic.Open();
                    }
                }
                else if (this.OpenMapUiParam == 3)
                {
                    this.SendRequestUnionDragonHistoryMsg();
                }
                // Callers set OpenMapUiParam before requesting the full info; it is consumed by
                // one reply and reset to 0.
                this.OpenMapUiParam = 0;
            }
        }

        /// <summary>
        /// A reply without player data is ignored, keeping the previous snapshot; otherwise the
        /// snapshot is replaced before the trusteeship window opens so the window reads the new
        /// data.
        /// </summary>
        private void HandleDragonBattleDetailMsg(SSendDragonBattleDetailMsg1290 msg)
        {
            if (msg.player != null)
            {
                this.m_unionDragonVeinCurrentSignInfo = new CUnionDragonVeinCurrentSignInfo(msg);
                this.UiUnionDragonVeinTerritoryTrusteeshipLogic.Open();
            }
        }

        /// <summary>
        /// The box's button sends the enter request through SendEnterDragonBattleMsg, so the
        /// graphics prompt can still appear; msg.captureId is captured by the callback.
        /// </summary>
        private void HandleDragonUnionBattleBeginMsg(SSendDragonUnionBattleBeginMsg1759 msg)
        {
            this.MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90096057, CTools.GetTextByStrID(90162567), 90090046, delegate {
                this.SendEnterDragonBattleMsg(msg.captureId);
            }, true, true);
        }

        /// <summary>
        /// Ignored while the activity is not in effect; icon state 1 adds the main notice, 0
        /// removes it, and any other value changes nothing.
        /// </summary>
        private void HandleDragonVeinIconStateMsg(SDragonUnionBattleIconStateMsg1756 msg)
        {
            if (this.IsDragonVeinActivityOpen)
            {
                if (msg.iconState == 1)
                {
                    this.MoudlePlay.UiMainNoticeLogic.AddNotice(RENLABEX.Ui.NoticType.UnionDragonVein, 1);
                }
                else if (msg.iconState == 0)
                {
                    this.MoudlePlay.UiMainNoticeLogic.RemoveNotice(RENLABEX.Ui.NoticType.UnionDragonVein);
                }
            }
        }

        /// <summary>
        /// The list is rebuilt from each reply's records and then sorted by recordTime descending,
        /// newest first. When recordInfo is null, nothing is refreshed and no window opens.
        /// </summary>
        private void HandleDragonWarAuctionListResultMsg(SResponseDragonWarAuctionListResultMsg1725 msg)
        {
            if (msg.recordInfo != null)
            {
                this.m_DragonWarAuctionListInfo.Clear();
                for (int i = 0; i < msg.recordInfo.Count; i++)
                {
                    CDragonWarAuctionListInfo item = new CDragonWarAuctionListInfo {
                        recordTime = msg.recordInfo[i].recordTime,
                        txtId = msg.recordInfo[i].txtId
                    };
                    // Each text parameter is converted to a display string here, so listeners
                    // receive ready strings rather than raw parameter data.
                    for (int j = 0; j < msg.recordInfo[i].txtParamId.Count; j++)
                    {
                        item.txtParamId.Add(CTools.GetStringByTxtParamData(msg.recordInfo[i].txtParamId[j]));
                    }
                    this.m_DragonWarAuctionListInfo.Add(item);
                }
                if (this.m_DragonWarAuctionListInfo.Count >= 2)
                {
                    // List.Sort is not stable, so records with equal times may end in any order;
                    // e.g. times 100, 300, 200 become 300, 200, 100.
                    this.m_DragonWarAuctionListInfo.Sort((a , b) => ((a.recordTime > b.recordTime) ? -1 : ((a.recordTime == b.recordTime) ? 0 : 1)));
                }
                if (this.EventRefreshDeclareWarList != null)
                {
                    this.EventRefreshDeclareWarList(this.DragonWarAuctionListInfo);
                }
                // Mode 1 selects bid records in the shared list window, which opens after
                // listeners already have the new list.
                this.UiUnionDragonVeinDeclareWarListLogic.Open(1);
            }
        }

        /// <summary>
        /// Rebuilds the report list from the reply and opens the report window.
        /// </summary>
        private void HandleDragonWarRewardResultMsg(SSendDragonWarRewardResultMsg1293 msg)
        {
            if (this.LtDragonVeinBattleReport.Count > 0)
            {
                this.LtDragonVeinBattleReport.Clear();
            }
            if (msg.rewardInfo != null)
            {
                int num = msg.rewardInfo.Count;
                for (int i = 0; i < num; i++)
                {
                    this.LtDragonVeinBattleReport.Add(new CDragonVeinSingleTerritoryReport(msg.rewardInfo[i]));
                }
            }
            // The window opens even when rewardInfo is null, and then shows an empty list.
            this.UnionDragonVeinBattleReportLogic.Open();
        }

        /// <summary>
        /// On success a leader removed a player from a territory's enter list: the player leaves
        /// the local snapshot, the territory takes the server's count, and own status is refreshed
        /// when the player is the local one; a failed result changes nothing and shows nothing.
        /// </summary>
        private void HandleLeaderSetEnterDragonCaptureListResultMsg(SLeaderSetEnterDragonCaptureListResultMsg1733 msg)
        {
            if (msg.result)
            {
                this.MoudlePlay.ShowNotice(90162516, 0);
                // The enter snapshot is dereferenced directly, so it must already have been filled
                // by HandleSendEnterDragonCaptureListMsg.
                for (int i = 0; i < this.m_unionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList.Count; i++)
                {
                    if (this.m_unionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList[i].roleId == msg.roleId)
                    {
                        this.m_unionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList.Remove(this.m_unionDragonVeinCurrentEnterInfo.m_unionDragonVeinPlayerInfoList[i]);
                        // Stopping after the first match keeps the index loop valid after Remove.
                        break;
                    }
                }
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                if (territoyInfo != null)
                {
                    // The count comes from the server rather than being lowered locally, so it
                    // stays right even when the removed player was not in the snapshot.
                    territoyInfo.currEnterCaptureNum = msg.currNum;
                }
                if (msg.roleId == this.MoudlePlay.RoleInfo.RoleId)
                {
                    this.OwnDragonVeinInfo.RefreshOwnInfo(msg);
                    if (this.EventOwnDragonVeinInfoChange != null)
                    {
                        this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                    }
                }
                if (this.EventDelegateRefreshEnterPeopleWnd != null)
                {
                    this.EventDelegateRefreshEnterPeopleWnd();
                }
            }
        }

        /// <summary>
        /// On success a leader changed a player's sign-up: the territory takes the server's battle
        /// count, own status is refreshed for the local player, and the sign snapshot entries for
        /// that role are updated; a failed result only shows a notice.
        /// </summary>
        private void HandleLeaderSetSignDragonCaptureListResultMsg(SLeaderSetSignDragonCaptureListResultMsg1735 msg)
        {
            if (msg.result)
            {
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                if (territoyInfo != null)
                {
                    territoyInfo.currBattleNum = msg.currNum;
                }
                if (msg.roleId == this.MoudlePlay.RoleInfo.RoleId)
                {
                    this.OwnDragonVeinInfo.RefreshOwnInfo(msg);
                    if (this.EventOwnDragonVeinInfoChange != null)
                    {
                        this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                    }
                }
                if (this.m_unionDragonVeinCurrentSignInfo != null)
                {
                    List<CUnionDragonVeinPlayerInfo> unionDragonVeinPlayerInfoList = this.m_unionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList;
                    int num = unionDragonVeinPlayerInfoList.Count;
                    // There is no break, so every entry with the role id is updated and a notice
                    // is shown once per matching entry.
                    for (int i = 0; i < num; i++)
                    {
                        if (unionDragonVeinPlayerInfoList[i].roleId == msg.roleId)
                        {
                            // setType 1 stores signType 3 and setType 2 stores signType 2; any
                            // other setType leaves signType unchanged but still shows the notice.
                            if (msg.setType == 1)
                            {
                                unionDragonVeinPlayerInfoList[i].signType = 3;
                            }
                            if (msg.setType == 2)
                            {
                                unionDragonVeinPlayerInfoList[i].signType = 2;
                            }
                            this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162344), 0, true, false);
                        }
                    }
                }
                // Listeners are told even when the snapshot is null or held no matching role.
                if (this.EventRefreshSignDetailInfo != null)
                {
                    this.EventRefreshSignDetailInfo();
                }
            }
            else
            {
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162345), 0, true, false);
            }
        }

        /// <summary>
        /// On success the territory's reward flag is cleared so it cannot be offered again locally,
        /// and own status is refreshed; a failed result is ignored silently.
        /// </summary>
        private void HandleRewardEnterDragonCaptureResultMsg(SRewardEnterDragonCaptureResultMsg1729 msg)
        {
            if (msg.result)
            {
                this.MoudlePlay.ShowNotice(90162512, 0);
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                if (territoyInfo != null)
                {
                    territoyInfo.CanGetReward = false;
                }
                this.OwnDragonVeinInfo.RefreshOwnInfo(msg);
                if (this.EventOwnDragonVeinInfoChange != null)
                {
                    this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                }
            }
        }

        /// <summary>
        /// On result 1 the player moved to another territory or left one; the counts are adjusted
        /// locally before own status takes the new selection.
        /// </summary>
        private void HandleSelectEnterDragonCaptureResultMsg(SSelectEnterDragonCaptureResultMsg1727 msg)
        {
            if (msg.result == 1)
            {
                // The old territory is read before RefreshOwnInfo runs, because afterwards
                // nSelectEnterCaptureId may already hold the new id.
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(this.OwnDragonVeinInfo.nSelectEnterCaptureId);
                if (territoyInfo != null)
                {
                    // Clamped at 0; e.g. old territory 5 with 3 entrants and new territory 8 with
                    // 1 gives 2 and 2 after a type 1 move. A missing territory skips the step.
                    territoyInfo.currEnterCaptureNum = Math.Max(0, territoyInfo.currEnterCaptureNum - 1);
                }
                if (msg.type == 1)
                {
                    this.MoudlePlay.ShowNotice(90162509, 0);
                    CUnionTerritoyInfo info2 = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                    if (info2 != null)
                    {
                        info2.currEnterCaptureNum++;
                    }
                }
                else
                {
                    this.MoudlePlay.ShowNotice(90162515, 0);
                }
                this.OwnDragonVeinInfo.RefreshOwnInfo(msg);
                if (this.EventOwnDragonVeinInfoChange != null)
                {
                    this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                }
            }
        }

        /// <summary>
        /// Replaces the enter snapshot and the matching territory before opening the window, so the
        /// window reads the new list; the territory may be null.
        /// </summary>
        private void HandleSendEnterDragonCaptureListMsg(SSendEnterDragonCaptureListMsg1731 msg)
        {
            this.m_unionDragonVeinCurrentEnterInfo = new CUnionDragonVeinCurrentSignInfo(msg);
            this.m_UnionTerritoyInfo = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
            this.UiUnionDragonVeinEnterPeopleLogic.Open();
        }

        /// <summary>
        /// On result 1 the player's battle sign-up moves: the old territory's count drops by one if
        /// above 0, the new one takes the server's count, and only then does own status take the
        /// new sign id.
        /// </summary>
        private void HandleSignDragonBattleResultMsg(SSignDragonBattleResultMsg1288 msg)
        {
            if (msg.result == 1)
            {
                // Read before RefreshOwnInfo so this is still the previously signed territory.
                CUnionTerritoyInfo territoyInfo = this.DragonMapInfos.GetTerritoyInfo(this.OwnDragonVeinInfo.nSignCaptureId);
                if ((territoyInfo != null) && (territoyInfo.currBattleNum > 0))
                {
                    territoyInfo.currBattleNum--;
                }
                CUnionTerritoyInfo info2 = this.DragonMapInfos.GetTerritoyInfo(msg.captureId);
                if (info2 != null)
                {
                    info2.currBattleNum = msg.currNum;
                }
                this.OwnDragonVeinInfo.RefreshOwnInfo(msg);
                if (this.EventOwnDragonVeinInfoChange != null)
                {
                    this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
                }
                // signType 1 and 2 each show their own notice; other values show none.
                if (msg.signType == 1)
                {
                    this.MoudlePlay.ShowNotice(90162469, 0);
                }
                else if (msg.signType == 2)
                {
                    this.MoudlePlay.ShowNotice(90162470, 0);
                }
            }
        }

        /// <summary>
        /// History entries are rebuilt from each reply and sorted newest first, like the bid list.
        /// The shared list window is opened in mode 2, while bid records use mode 1.
        /// </summary>
        private void HandleUnionDragonHistoryMsg(SResponseUnionDragonHistoryMsg1305 msg)
        {
            if (msg.hisoryInfo != null)
            {
                this.m_DragonVeinEventListInfo.Clear();
                for (int i = 0; i < msg.hisoryInfo.Count; i++)
                {
                    CDragonWarAuctionListInfo item = new CDragonWarAuctionListInfo {
                        recordTime = msg.hisoryInfo[i].recordTime,
                        txtId = msg.hisoryInfo[i].txtId
                    };
                    for (int j = 0; j < msg.hisoryInfo[i].txtParamId.Count; j++)
                    {
                        item.txtParamId.Add(CTools.GetStringByTxtParamData(msg.hisoryInfo[i].txtParamId[j]));
                    }
                    this.m_DragonVeinEventListInfo.Add(item);
                }
                if (this.m_DragonVeinEventListInfo.Count >= 2)
                {
                    this.m_DragonVeinEventListInfo.Sort((a , b) => ((a.recordTime > b.recordTime) ? -1 : ((a.recordTime == b.recordTime) ? 0 : 1)));
                }
                if (this.EventRefreshDeclareWarList != null)
                {
                    // The same event carries both this history list and the bid list, so a
                    // listener cannot tell from the event alone which list it got.
                    this.EventRefreshDeclareWarList(this.DragonVeinEventListInfo);
                }
                this.UiUnionDragonVeinDeclareWarListLogic.Open(2);
            }
        }

        /// <summary>
        /// Sets up own status, then refreshes the map's entries that relate to the player's union,
        /// sorts the union list and opens the territory list window.
        /// </summary>
        private void HandleUnionDragonInfoMsg(SResponseUnionDragonInfoMsg1281 msg)
        {
            this.OwnDragonVeinInfo.Setup(msg);
            if (this.EventOwnDragonVeinInfoChange != null)
            {
                this.EventOwnDragonVeinInfoChange(this.OwnDragonVeinInfo);
            }
            this.DragonMapInfos.RefreshSelfRelateInfos(msg);
            if ((this.DragonMapInfos.ltUnionTerritoyInfos != null) && (this.DragonMapInfos.ltUnionTerritoyInfos.Count > 1))
            {
                // Setup must run first because SortTerritoryList reads
                // OwnDragonVeinInfo.nSelectEnterCaptureId.
                this.DragonMapInfos.ltUnionTerritoyInfos.Sort(new Comparison<CUnionTerritoyInfo>(this.SortTerritoryList));
            }
            this.UnionDragonVeinTerritoryListLogic.Open();
        }

        /// <summary>
        /// A new state object is built for each reply, so listeners holding an older one keep stale
        /// data.
        /// </summary>
        private void HandleUnionDragonWarMsg(SResponseUnionDragonWarMsg1578 msg)
        {
            this.m_DragonVeinMainWndInfo = new DragonVeinStateInfo(msg);
            if (this.EventRefreshUnionDragonWarMainWnd != null)
            {
                this.EventRefreshUnionDragonWarMainWnd(this.m_DragonVeinMainWndInfo);
            }
        }

        /// <summary>
        /// Only sends the bid; the map and bid totals change when the result handler runs.
        /// </summary>
        public void SendAuctionDragonCaptureMsg(int territoryId, int auctionPrice, int currenttype)
        {
            CAuctionDragonCaptureMsg1282 pkg = new CAuctionDragonCaptureMsg1282 {
                captureId = territoryId,
                currMoney = auctionPrice,
                type = currenttype
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Asks before entering when the graphics setting is not Fastest and the device does not
        /// report Best; e.g. setting Best on a device reporting Best sends at once, while setting
        /// Best on a lower device shows the box.
        /// </summary>
        public void SendEnterDragonBattleMsg(int nTerritoryId)
        {
            if ((this.MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel != E_GraphicsType.Fastest) && (PerformanceDeviceManager.GetInstance().GetGraphicType() != E_GraphicsType.Best))
            {
                RENLABEX.Ui.UiMessageBoxLogic messageBox = new RENLABEX.Ui.UiMessageBoxLogic();
                // The first callback enters with the current setting; the second first switches to
                // Fastest and then enters.
                messageBox.OpenForLeftAndRightBtn(90096008, 90172817, 90090047, 90090046, delegate {
                    this.DoSendEnterDragonBattleMsg(nTerritoryId);
                }, delegate {
                    E_GraphicsType graphicsType = this.MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel;
                    // The previous setting is stored as a temporary type before being overwritten,
                    // and the settings page is synced so it shows Fastest.
                    this.MoudlePlay.Master.LogicSetting.SetTempGraphicsType(graphicsType);
                    this.MoudlePlay.Master.LogicSetting.AudioConfigSetter.GraphicsChannel = E_GraphicsType.Fastest;
                    this.MoudlePlay.Master.LogicSetting.SyncAudioPage();
                    this.DoSendEnterDragonBattleMsg(nTerritoryId);
                }, false);
            }
            else
            {
                this.DoSendEnterDragonBattleMsg(nTerritoryId);
            }
        }

        /// <summary>
        /// The reward reply rebuilds the battle report list and opens its window.
        /// </summary>
        public void SendGetDragonWarRewardMsg()
        {
            CGetDragonWarRewardMsg1292 pkg = new CGetDragonWarRewardMsg1292();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Requests the enter list for one territory; its handler replaces the enter snapshot.
        /// </summary>
        public void SendGetEnterDragonCaptureListMsg(int captureId)
        {
            CGetEnterDragonCaptureListMsg1730 pkg = new CGetEnterDragonCaptureListMsg1730 {
                captureId = captureId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendGetEnterDragonCaptureRewardMsg(int territoryId)
        {
            CGetEnterDragonCaptureRewardMsg1728 pkg = new CGetEnterDragonCaptureRewardMsg1728 {
                captureId = territoryId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// setType and roleId are passed through unchanged; the server's result carries the new
        /// count that the handler applies.
        /// </summary>
        public void SendLeaderSetEnterDragonCaptureListMsg(int captureId, int setType, int roleId)
        {
            CLeaderSetEnterDragonCaptureListMsg1732 pkg = new CLeaderSetEnterDragonCaptureListMsg1732 {
                captureId = captureId,
                setType = setType,
                roleId = roleId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// The result handler maps setType 1 and 2 to local signType values 3 and 2.
        /// </summary>
        public void SendLeaderSetSignDragonCaptureListMsg(int captureId, int setType, int roleId)
        {
            CLeaderSetSignDragonCaptureListMsg1734 pkg = new CLeaderSetSignDragonCaptureListMsg1734 {
                captureId = captureId,
                setType = setType,
                roleId = roleId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendRequestCaptureDailyRewardMsg()
        {
            CRewardCaptureDailyRewardMsg1773 pkg = new CRewardCaptureDailyRewardMsg1773();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// HandleDragonAllInfoMsg reads OpenMapUiParam when the reply comes, so set it before
        /// calling this.
        /// </summary>
        public void SendRequestDragonAllInfoMsg()
        {
            CRequestDragonAllInfoMsg1294 pkg = new CRequestDragonAllInfoMsg1294();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendRequestDragonBattleDetailMsg(int territoryId)
        {
            CRequestDragonBattleDetailMsg1289 pkg = new CRequestDragonBattleDetailMsg1289 {
                captureId = territoryId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendRequestDragonWarAuctionListMsg(int territoryId)
        {
            CRequestDragonWarAuctionListMsg1724 pkg = new CRequestDragonWarAuctionListMsg1724 {
                captureId = territoryId
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendRequestUnionDragonHistoryMsg()
        {
            CRequestUnionDragonHistoryMsg1304 pkg = new CRequestUnionDragonHistoryMsg1304();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendRequestUnionDragonWarStateMsg()
        {
            CRequestUnionDragonWarStateMsg1577 pkg = new CRequestUnionDragonWarStateMsg1577();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Its handler sorts the territory list and opens the list window.
        /// </summary>
        public void SendRequestUnionTerritoryInfoMsg()
        {
            CRequestUnionDragonInfoMsg1280 pkg = new CRequestUnionDragonInfoMsg1280();
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// bIsStay true sends type 1, false sends type 2; the result handler raises the new
        /// territory's count only for type 1.
        /// </summary>
        public void SendSelectEnterDragonCaptureMsg(int territoryId, bool bIsStay = true)
        {
            CSelectEnterDragonCaptureMsg1726 pkg = new CSelectEnterDragonCaptureMsg1726 {
                captureId = territoryId,
                type = bIsStay ? 1 : 2
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// signType defaults to 1; the result handler shows a separate notice for 1 and 2.
        /// </summary>
        public void SendSignDragonBattleMsg(int territoryId, int signType = 1)
        {
            CSignDragonBattleMsg1287 pkg = new CSignDragonBattleMsg1287 {
                captureId = territoryId,
                signType = signType
            };
            ATPackage.Instance.SendToServer(pkg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// True only when the configured activity id is found, its data is not null and is_effect
        /// equals 1; a missing id gives false.
        /// </summary>
        public bool IsDragonVeinActivityOpen
        {
            get
            {
                ActiveBaseData data;
                return ((LiteExtra.AData<ActiveBaseData>.Dict.TryGetValue(DragonVeinWarConfigData.GetData().activity_id, out data) && (data != null)) && (data.is_effect == 1));
            }
        }

        /// <summary>
        /// Follow-up for the next full-info reply: 0 opens only the map, 1 also requests territory
        /// info, 2 may open the fighting window, 3 requests history. The reply resets it to 0.
        /// </summary>
        public int OpenMapUiParam { get; set; }

        /// <summary>
        /// Stored in local settings, so it persists across sessions; defaults to false when never
        /// set.
        /// </summary>
        public bool IsHideAdPage
        {
            get
            {
                return LocalSettingHelper.GetBool("hideDragonAdPage", false);
            }
            set
            {
                LocalSettingHelper.SetBool("hideDragonAdPage", value);
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public DragonVeinStateInfo DragonVeinMainWndStateInfo
        {
            get
            {
                return this.m_DragonVeinMainWndInfo;
            }
        }

        public CUnionTerritoyInfo UnionTerritoyInfo
        {
            get
            {
                return this.m_UnionTerritoyInfo;
            }
        }

        public List<CDragonWarAuctionListInfo> DragonWarAuctionListInfo
        {
            get
            {
                return this.m_DragonWarAuctionListInfo;
            }
        }

        public List<CDragonWarAuctionListInfo> DragonVeinEventListInfo
        {
            get
            {
                return this.m_DragonVeinEventListInfo;
            }
        }

        public CUnionDragonVeinCurrentSignInfo UnionDragonVeinCurrentSignInfo
        {
            get
            {
                return this.m_unionDragonVeinCurrentSignInfo;
            }
        }

        public CUnionDragonVeinCurrentSignInfo UnionDragonVeinCurrentEnterInfo
        {
            get
            {
                return this.m_unionDragonVeinCurrentEnterInfo;
            }
        }

        public List<CDragonVeinSingleTerritoryReport> LtDragonVeinBattleReport
        {
            get
            {
                return this.m_ltDragonVeinBattleReport;
            }
        }

        /// <summary>
        /// Never returns null: a missing map object, including after Release, is replaced by a new
        /// empty one.
        /// </summary>
        public CDragonMapInfo DragonMapInfos
        {
            get
            {
                if (this.m_CDragonMapInfo == null)
                {
                    this.m_CDragonMapInfo = new CDragonMapInfo();
                }
                return this.m_CDragonMapInfo;
            }
        }

        /// <summary>
        /// Null until the first closed-activity reply and again after Release; callers must check.
        /// </summary>
        public List<CServerDragonVeinOpenInfo> LtServerOpenInfos
        {
            get
            {
                return this.m_ltServerOpenInfos;
            }
        }

        /// <summary>
        /// Built on demand like the map, so handlers can call Setup and RefreshOwnInfo without null
        /// checks.
        /// </summary>
        public COwnDragonVeinInfo OwnDragonVeinInfo
        {
            get
            {
                if (this.m_ownDragonVeinInfo == null)
                {
                    this.m_ownDragonVeinInfo = new COwnDragonVeinInfo();
                }
                return this.m_ownDragonVeinInfo;
            }
        }

        /// <summary>
        /// The setter stores the value and then raises EventRewardRedPoint with it.
        /// </summary>
        public bool DailyRewardRedPointState
        {
            get
            {
                return this.m_bDailyRewardRedPoingState;
            }
            set
            {
                this.m_bDailyRewardRedPoingState = value;
                if (this.EventRewardRedPoint != null)
                {
                    this.EventRewardRedPoint(this.m_bDailyRewardRedPoingState);
                }
            }
        }

        /// <summary>
        /// Returns the live list, so changes by callers are seen by the sign money handler.
        /// </summary>
        public List<int> LtAuctionNotice
        {
            get
            {
                return this.m_ltAuctionNotice;
            }
        }

        /// <summary>
        /// Each window property below builds its logic object on first access and keeps it; only
        /// the territory list can be cleared, in Release.
        /// </summary>
        public RENLABEX.Ui.UiUnionDragonVeinTerritoryListLogic UnionDragonVeinTerritoryListLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinTerritoryListLogic == null)
                {
                    this.m_uiUnionDragonVeinTerritoryListLogic = new RENLABEX.Ui.UiUnionDragonVeinTerritoryListLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinTerritoryListLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinMainWndLogic UnionDragonVeinMainWndLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinMainWndLogic == null)
                {
                    this.m_uiUnionDragonVeinMainWndLogic = new RENLABEX.Ui.UiUnionDragonVeinMainWndLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinMainWndLogic;
            }
        }

        public RENLABEX.Ui.UiUnionVsDetailLogic UnionVsDetailLogic
        {
            get
            {
                if (this._mUiUnionVsDetailLogic == null)
                {
                    this._mUiUnionVsDetailLogic = new RENLABEX.Ui.UiUnionVsDetailLogic(this.MoudlePlay);
                }
                return this._mUiUnionVsDetailLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinEventRecordLogic UnionDragonVeinEventRecordLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinEventRecordLogic == null)
                {
                    // This and the next two window objects are built without the play module,
                    // unlike the rest.
                    this.m_uiUnionDragonVeinEventRecordLogic = new RENLABEX.Ui.UiUnionDragonVeinEventRecordLogic();
                }
                return this.m_uiUnionDragonVeinEventRecordLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinSignUpLogic UnionDragonVeinSignUpLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinSignUpLogic == null)
                {
                    this.m_uiUnionDragonVeinSignUpLogic = new RENLABEX.Ui.UiUnionDragonVeinSignUpLogic();
                }
                return this.m_uiUnionDragonVeinSignUpLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinRewardWndLogic UnionDragonVeinRewardWndLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinRewardWndLogic == null)
                {
                    this.m_uiUnionDragonVeinRewardWndLogic = new RENLABEX.Ui.UiUnionDragonVeinRewardWndLogic();
                }
                return this.m_uiUnionDragonVeinRewardWndLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinAuctionLogic UnionDragonVeinAuctionLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinAuctionLogic == null)
                {
                    this.m_uiUnionDragonVeinAuctionLogic = new RENLABEX.Ui.UiUnionDragonVeinAuctionLogic();
                }
                return this.m_uiUnionDragonVeinAuctionLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinTerritoryMapLogic UnionDragonVeinTerritoryMapLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinTerritoryMapLogic == null)
                {
                    this.m_uiUnionDragonVeinTerritoryMapLogic = new RENLABEX.Ui.UiUnionDragonVeinTerritoryMapLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinTerritoryMapLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinBattleReportLogic UnionDragonVeinBattleReportLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinBattleReportLogic == null)
                {
                    this.m_uiUnionDragonVeinBattleReportLogic = new RENLABEX.Ui.UiUnionDragonVeinBattleReportLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinBattleReportLogic;
            }
        }

        public RENLABEX.Ui.UiUnionWarDeclareLogic UiUnionWarDeclareLogic
        {
            get
            {
                if (this.m_uiUnionWarDeclareLogic == null)
                {
                    this.m_uiUnionWarDeclareLogic = new RENLABEX.Ui.UiUnionWarDeclareLogic(this.MoudlePlay);
                }
                return this.m_uiUnionWarDeclareLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic UiUnionDragonVeinDeclareWarListLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinDeclareWarListLogic == null)
                {
                    this.m_uiUnionDragonVeinDeclareWarListLogic = new RENLABEX.Ui.UiUnionDragonVeinDeclareWarListLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinDeclareWarListLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinTerritoryTrusteeshipLogic UiUnionDragonVeinTerritoryTrusteeshipLogic
        {
            get
            {
                if (this.m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic == null)
                {
                    this.m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic = new RENLABEX.Ui.UiUnionDragonVeinTerritoryTrusteeshipLogic(this.MoudlePlay);
                }
                return this.m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinEnterPeopleLogic UiUnionDragonVeinEnterPeopleLogic
        {
            get
            {
                if (this.m_uiUiUnionDragonVeinEnterPeopleLogic == null)
                {
                    this.m_uiUiUnionDragonVeinEnterPeopleLogic = new RENLABEX.Ui.UiUnionDragonVeinEnterPeopleLogic(this.MoudlePlay);
                }
                return this.m_uiUiUnionDragonVeinEnterPeopleLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinTerritoryStayLogic UnionDragonVeinTerritoryStayLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinTerritoryStayLogic == null)
                {
                    this.m_uiUnionDragonVeinTerritoryStayLogic = new RENLABEX.Ui.UiUnionDragonVeinTerritoryStayLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinTerritoryStayLogic;
            }
        }

        public RENLABEX.Ui.UiUnionDragonVeinServerStatusLogic UnionDragonVeinServerStatusLogic
        {
            get
            {
                if (this.m_uiUnionDragonVeinServerStatusLogic == null)
                {
                    this.m_uiUnionDragonVeinServerStatusLogic = new RENLABEX.Ui.UiUnionDragonVeinServerStatusLogic(this.MoudlePlay);
                }
                return this.m_uiUnionDragonVeinServerStatusLogic;
            }
        }

        public RENLABEX.Ui.UiDragonVeinFightingLogic UiDragonVeinFightingLogic
        {
            get
            {
                if (this.m_uiUiDragonVeinFightingLogic == null)
                {
                    this.m_uiUiDragonVeinFightingLogic = new RENLABEX.Ui.UiDragonVeinFightingLogic(this.MoudlePlay);
                }
                return this.m_uiUiDragonVeinFightingLogic;
            }
        }

        public RENLABEX.Ui.UiDragonVeinAuctionNoticeLogic DragonVeinAuctionNoticeLogic
        {
            get
            {
                if (this.m_uiDragonVeinAuctionNoticeLogic == null)
                {
                    this.m_uiDragonVeinAuctionNoticeLogic = new RENLABEX.Ui.UiDragonVeinAuctionNoticeLogic(this.MoudlePlay);
                }
                return this.m_uiDragonVeinAuctionNoticeLogic;
            }
        }

        /// <summary>
        /// Receives the new daily reward flag from the DailyRewardRedPointState setter.
        /// </summary>
        public delegate void DelegateGetDailyRewardResult(bool state);

        /// <summary>
        /// Receives either the bid record list or the history list, from the same event.
        /// </summary>
        public delegate void DelegateRefreshDeclareWarList(List<CDragonWarAuctionListInfo> list);

        public delegate void DelegateRefreshEnterPeopleWnd();

        public delegate void DelegateRefreshSignDetailInfo();

        public delegate void DelegateRefreshUnionDragonWarMainWnd(DragonVeinStateInfo info);

        /// <summary>
        /// Receives the territory changed by an auction result of any type.
        /// </summary>
        public delegate void DelegateRefreshUnionWarDeclare(CUnionTerritoyInfo info);
    }
}
