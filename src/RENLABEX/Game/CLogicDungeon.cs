/*
 * Keeps the client-side state of a union dungeon and of its per-grade difficulty rewards. Server
 * messages registered in Create, and removed in Release, rebuild or patch a CDungeonInfo with its
 * nodes and events, track the close time and progress, store end awards and ranking rows, and then
 * raise delegate events that UI logic listens to. Update runs each frame: it derives the remaining
 * seconds from the server clock, opens each countdown tip once, and shows or hides the open panel
 * based on union membership, role, location and activity state. Grade requests store the requested
 * id in a field, and the matching result handler reads that id back.
 */
using message;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using static RENLABEX.Ui.UiMainWndLogic;
using RENLABEX.Map;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENLABEX.Game
{

    /// <summary>
    /// Create must run before any handler or lazy UI getter is used, because they all reach the
    /// play module through the m_aMoudlePlay field that Create captures.
    /// </summary>
    public class CLogicDungeon : CLogicBase
    {
       #region 监听器声明
        /// <summary>
        /// Backing fields for the lazily built panels below; each stays null until its property is
        /// first read.
        /// </summary>
        private UiUnionPartyOpenLogic m_uiUnionDungeonOpenLogic;
        private UiUnionDungeonLogic m_uiUnionDungeonLogic;
        private UiUnionDungeonCloseLogic m_UiUnionDungeonCloseLogic;
        /// <summary>
        /// Builds the open panel on first read, so the getter never returns null.
        /// </summary>
        public UiUnionPartyOpenLogic UnionDungeonOpenLogic
        {
            get
            {
                if (m_uiUnionDungeonOpenLogic == null)
                {
                    m_uiUnionDungeonOpenLogic = new UiUnionPartyOpenLogic();
                }
                return m_uiUnionDungeonOpenLogic;
            }
        }
        /// <summary>
        /// Built with the play module on first read, so it must not be read before Create has set
        /// m_aMoudlePlay.
        /// </summary>
        public UiUnionDungeonLogic UnionDungeonLogic
        {
            get
            {
                if (m_uiUnionDungeonLogic == null)
                {
                    m_uiUnionDungeonLogic = new UiUnionDungeonLogic(MoudlePlay);
                }
                return m_uiUnionDungeonLogic;
            }
        }
         /// <summary>
         /// Built on first read with the play module; UnionDungeonEndMsg1392 opens it once the end
         /// awards are stored.
         /// </summary>
         public UiUnionDungeonCloseLogic UnionDungeonCloseLogic
         {
            get
            {
                if (m_UiUnionDungeonCloseLogic == null)
                {
                    m_UiUnionDungeonCloseLogic = new UiUnionDungeonCloseLogic(MoudlePlay);
                }
                return m_UiUnionDungeonCloseLogic;
            }
        }
        #endregion

         #region  成员声明
        /// <summary>
        /// Signatures for the events below; each event is a plain delegate field and is invoked
        /// only after a null check.
        /// </summary>
        public delegate void DelegateDungeonUpdate(CDungeonInfo aDungeonInfo);
        public delegate void DelegateDungeonEventUpdate(int nNodeId);
        public delegate void DelegateDungeonRedPoint();
        public delegate void DelegateUnionDungeonFoundInfoUpdate();
        public delegate void DelegateDungeonNextTimeUpdate();
         public delegate void DelegateChangeDungeonGardeModel();
        public delegate void DelegateUpdateDungeonMapOrganIcon(COrganSpriteBase organ, CDungeonOrganInfo organinfo);

        /// <summary>
        /// Raised with the current CDungeonInfo after a full refresh or a node update; a node
        /// update that arrives with no dungeon raises it with null.
        /// </summary>
        public DelegateDungeonUpdate EventDungeonUpdate;

        /// <summary>
        /// Raised with the node id after every event message, whatever its update type.
        /// </summary>
        public DelegateDungeonEventUpdate EventDungeonEventUpdate;

        /// <summary>
        /// Raised at the end of SetDunegonRedPoint, after m_DungeonRedPoint has been recomputed.
        /// </summary>
        public DelegateDungeonRedPoint EventDungeonRedPoint;

        /// <summary>
        /// Raised after the ranking list has been rebuilt from a found-info message.
        /// </summary>
        public DelegateUnionDungeonFoundInfoUpdate EventUnionDungeonFoundInfoUpdate;

        /// <summary>
        /// Raised after the close time has been reset from a server countdown message.
        /// </summary>
        public DelegateDungeonNextTimeUpdate EventDungeonNextTimeUpdate;


        // 副本容器
        private CDungeonInfo m_aDungeonInfo = null;
        /// <summary>
        /// Null until an info message with a non-zero dungeon id arrives; a zero id or ClearDungeon
        /// sets it back to null.
        /// </summary>
        public CDungeonInfo DungeonInfo { get { return m_aDungeonInfo; } }
       
        /// <summary>
        /// Raised only when the server accepts a difficulty change.
        /// </summary>
        public DelegateChangeDungeonGardeModel EventChangeDungeonGardeModel;
        public DelegateUpdateDungeonMapOrganIcon EventAddMapOrganIcon;
        /// <summary>
        /// Created lazily by the DungeonOrganLog property and closed when a refresh reports the
        /// dungeon as not open.
        /// </summary>
        private CDungeonOrganLog m_dungeonOrganShow = null;

        
        /// <summary>
        /// Stays null until the first SDungeonInfoResultMsg1485, then holds every row of the grade
        /// table; SetDunegonRedPoint walks it directly, so that reply must come before any reward
        /// claim result.
        /// </summary>
        public List<WorlddungeonGradeData> m_arrWorlddungeonGradeData = null;
        /// <summary>
        /// Ids of the grades that have been cleared; isClearance tests membership here.
        /// </summary>
        public List<int> m_arrRewardModelId = new List<int>();
        /// <summary>
        /// Grade ids listed as open by the server; isLock tests membership here.
        /// </summary>
        public List<int> m_arrOpenModelId = new List<int>();
        /// <summary>
        /// Ids of the grades whose reward this player has already claimed; each accepted claim
        /// appends one id.
        /// </summary>
        public List<int> m_arrOwnerRewardModelId = new List<int>();
        /// <summary>
        /// An extra grade id that isLock also accepts while it is positive; -1 matches nothing.
        /// </summary>
        public int m_nNeedOpendModelId = -1;
        /// <summary>
        /// Grade id set from the info reply and replaced by an accepted difficulty change.
        /// </summary>
        public int m_nNextOpenModelId = 0;
        /// <summary>
        /// Copied from lastChangeModelTime in the info reply.
        /// </summary>
        public long m_nOpenTime = 0;

        /// <summary>
        /// False when no dungeon info is held, otherwise the open flag of the held dungeon.
        /// </summary>
        public bool OpenDungeon { get { return m_aDungeonInfo == null ? false : m_aDungeonInfo.IsOpen; } }

        /// <summary>
        /// Auction awards from the end message, holding raw item counts.
        /// </summary>
        public List<UnionRewardInfo> m_arrDungeonEndUnionAward = new List<UnionRewardInfo>();
        /// <summary>
        /// The player's own end awards, converted to standard weight values.
        /// </summary>
        public List<UnionRewardInfo> m_arrDungeonEndMySelfAward = new List<UnionRewardInfo>();


        /// <summary>
        /// Set directly by a server red point push, or recomputed from the grade lists by
        /// SetDunegonRedPoint.
        /// </summary>
        public bool m_DungeonRedPoint=false;
        /// <summary>
        /// Ranking rows from the last found-info message; each message replaces the whole list.
        /// </summary>
        public List<UnionDungeonFoundInfo> m_arrUnionDungeonFoundInfo = new List<UnionDungeonFoundInfo>();

        /// <summary>
        /// Assigned only by OnUpdateUnionActive, and only for activity data id 14.
        /// </summary>
        public CUnionActivityInfo UnionActivityInfo { get; set; }

        /// <summary>
        /// Progress points; reset to 0 when a refresh reports the dungeon open, set by message 461,
        /// and divided by score_totle in GetUnionRewardInfo.
        /// </summary>
        public int Progress { get; set; }
       
        /// <summary>
        /// Seconds spent inside the dungeon: seeded from joinDungeonTime, then grown by the frame
        /// delta while the dungeon is open and the player is in a type 2 world.
        /// </summary>
        public float m_InDungeonTime = 0;

        /// <summary>
        /// Remaining seconds until close, recomputed every frame from m_CloseCurTime.
        /// </summary>
        public float m_CloseDungeonTime = 0;

        /// <summary>
        /// Absolute close time on the same clock as CurServerTime, set by HandleDungeonNextTime.
        /// </summary>
        public long m_CloseCurTime;

        public float m_Schedule = 0;

        /// <summary>
        /// Invoked after an activity 14 update and after each full dungeon refresh.
        /// </summary>
        public Action ActivityInfoUpData;

        /// <summary>
        /// One-shot flags so that each countdown tip opens once per open dungeon;
        /// HandleDungeonUpdate sets all three back to true whenever the dungeon is open.
        /// </summary>
        private bool DownTime60 = true;
        private bool DownTime30 = true;
        private bool DownTime10 = true;

        private UiDungeonCloseDelayTipsLogic DCloseDelayTipsLogic;
        CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Rebuilt from scratch on every GetUnionRewardInfo call.
        /// </summary>
        private List<UnionRewardInfo> m_arrUnionRewardInfo;
        /// <summary>
        /// Reward ratio taken from the end message.
        /// </summary>
        public float m_fRewardRatio = 0;

        /// <summary>
        /// Main dungeon window; shown in type 2 worlds, hidden elsewhere, and closed on Release.
        /// </summary>
        private UiDungeonMainWndLogic m_aUiDungeonMainWnd = null;
        private UiDungeonMainLogic m_aUiDungeonMain = null;

        /// <summary>
        /// True only while the current world type is 2; it is set on each scene entry and gates the
        /// countdowns, event ticks and the open panel in Update.
        /// </summary>
        public bool isNeedRefreshTheCurProgress = false;

        /// <summary>
        /// Last ranking row carrying the player's role id; it is not reset when the list is
        /// rebuilt, so the previous row stays if the player is absent.
        /// </summary>
        public UnionDungeonFoundInfo m_DungeonRankMySelf = null;
        //副本的开启提示面板
        private UiDungeonOpenTipsLogic DungeonOpenTipsLogic;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        #endregion

        #region 事件类
        /// <summary>
        /// Captures the play module first, because the subscriptions below and every handler reach
        /// the world, union and UI through it.
        /// </summary>
        public override void Create()
        {
            m_aMoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
            base.Create();
           
            // Each registration here has a matching unregister with the same handler in Release,
            // so adding or removing a message means editing both lists.
            ATPackage.Instance.RegistResponseCallback<SDungeonInfoMsg157>((ushort)ProtocolId.Server.SDungeonInfoMsg157, HandleDungeonUpdate);
            ATPackage.Instance.RegistResponseCallback<SDungeonNoteUpdateMsg460>((ushort)ProtocolId.Server.SDungeonNoteUpdateMsg460, HandleDungeonNodeUpdate);
            ATPackage.Instance.RegistResponseCallback<SDungeonProgressUpdateMsg461>((ushort)ProtocolId.Server.SDungeonProgressUpdateMsg461, HandleDungeonProgressUpdate);
            ATPackage.Instance.RegistResponseCallback<SDungeonEventUpdateMsg464>((ushort)ProtocolId.Server.SDungeonEventUpdateMsg464, HandleDungeonEventUpdate);
            ATPackage.Instance.RegistResponseCallback<SDungeonCDSecondsMsg476>((ushort)ProtocolId.Server.SDungeonCDSecondsMsg476, HandleDungeonNextTime);
            ATPackage.Instance.RegistResponseCallback<SDGOpenMsg734>((ushort)ProtocolId.Server.SDGOpenMsg734, HandleDungeonSTitleOpenMsg);
            
            ATPackage.Instance.RegistResponseCallback<BUpdateDungeonFoundInfoMsg1391>((ushort)ProtocolId.Server.BUpdateDungeonFoundInfoMsg1391, UpdateDungeonFoundInfoMsg1391);
            ATPackage.Instance.RegistResponseCallback<SUnionDungeonEndMsg1392>((ushort)ProtocolId.Server.SUnionDungeonEndMsg1392, UnionDungeonEndMsg1392);
            ATPackage.Instance.RegistResponseCallback<SUnionDungeonEndMsg1393>((ushort)ProtocolId.Server.SUnionDungeonEndMsg1393, UnionDungeonEndMsg1393);
            //获取副本简介
            ATPackage.Instance.RegistResponseCallback<SDungeonInfoResultMsg1485>((ushort)ProtocolId.Server.SDungeonInfoResultMsg1485, DungeonInfoResultMsg1485);
            //领取难度模式
            ATPackage.Instance.RegistResponseCallback<SGetDungeonFitsetRewardResultMsg1480>((ushort)ProtocolId.Server.SGetDungeonFitsetRewardResultMsg1480, DungeonFitsetRewardResultMsg1480);
            ATPackage.Instance.RegistResponseCallback<SChangeDungeonGardeModelResultMsg1482>((ushort)ProtocolId.Server.SChangeDungeonGardeModelResultMsg1482, DungeonGardeModelResultMsg1482);
            ATPackage.Instance.RegistResponseCallback<SDungeonRewardRedPointMsg1483>((ushort)ProtocolId.Server.SDungeonRewardRedPointMsg1483, DungeonRewardRedPointMsg1483);
           
            // Scene entry drives _ChangeWorld, which sets isNeedRefreshTheCurProgress and shows or
            // hides the main window.
            m_aMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;

            // LogicUnion may not exist yet at this point, so the subscription is skipped then;
            // Release runs the same check before unsubscribing.
            if (MoudlePlay.LogicUnion != null)
            {
                MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg += OnUpdateUnionActive;
            }
        }

        /// <summary>
        /// Marks the dungeon as closed and closes the windows held here, then unregisters in the
        /// same order as Create before handing off to base.Release.
        /// </summary>
        public override void Release()
        {
            // Clearing the flag makes OpenDungeon report false for anything that still holds the
            // instance.
            if (m_aDungeonInfo != null)
            {
                m_aDungeonInfo.IsOpen = false;
            }
             if (m_aUiDungeonMainWnd != null)
             {
                 m_aUiDungeonMainWnd.Close();
                 m_aUiDungeonMainWnd = null;
             }
             if (DungeonOpenTipsLogic != null)
             {
                 DungeonOpenTipsLogic.Close();
             }
             if (DCloseDelayTipsLogic != null)
             {
                 DCloseDelayTipsLogic.Close();
             }
             ATPackage.Instance.UnregistResponseCallBack<SDungeonInfoMsg157>((ushort)ProtocolId.Server.SDungeonInfoMsg157, HandleDungeonUpdate);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonNoteUpdateMsg460>((ushort)ProtocolId.Server.SDungeonNoteUpdateMsg460, HandleDungeonNodeUpdate);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonProgressUpdateMsg461>((ushort)ProtocolId.Server.SDungeonProgressUpdateMsg461, HandleDungeonProgressUpdate);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonEventUpdateMsg464>((ushort)ProtocolId.Server.SDungeonEventUpdateMsg464, HandleDungeonEventUpdate);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonCDSecondsMsg476>((ushort)ProtocolId.Server.SDungeonCDSecondsMsg476, HandleDungeonNextTime);
             ATPackage.Instance.UnregistResponseCallBack<SDGOpenMsg734>((ushort)ProtocolId.Server.SDGOpenMsg734, HandleDungeonSTitleOpenMsg);
             
             ATPackage.Instance.UnregistResponseCallBack<BUpdateDungeonFoundInfoMsg1391>((ushort)ProtocolId.Server.BUpdateDungeonFoundInfoMsg1391, UpdateDungeonFoundInfoMsg1391);
             ATPackage.Instance.UnregistResponseCallBack<SUnionDungeonEndMsg1392>((ushort)ProtocolId.Server.SUnionDungeonEndMsg1392, UnionDungeonEndMsg1392);
             ATPackage.Instance.UnregistResponseCallBack<SUnionDungeonEndMsg1393>((ushort)ProtocolId.Server.SUnionDungeonEndMsg1393, UnionDungeonEndMsg1393);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonInfoResultMsg1485>((ushort)ProtocolId.Server.SDungeonInfoResultMsg1485, DungeonInfoResultMsg1485);
             ATPackage.Instance.UnregistResponseCallBack<SGetDungeonFitsetRewardResultMsg1480>((ushort)ProtocolId.Server.SGetDungeonFitsetRewardResultMsg1480, DungeonFitsetRewardResultMsg1480);
             ATPackage.Instance.UnregistResponseCallBack<SChangeDungeonGardeModelResultMsg1482>((ushort)ProtocolId.Server.SChangeDungeonGardeModelResultMsg1482, DungeonGardeModelResultMsg1482);
             ATPackage.Instance.UnregistResponseCallBack<SDungeonRewardRedPointMsg1483>((ushort)ProtocolId.Server.SDungeonRewardRedPointMsg1483, DungeonRewardRedPointMsg1483);
             
             // Detaches from the world using the same m_aMoudlePlay captured in Create.
             m_aMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;

             if (MoudlePlay.LogicUnion != null) {
                 MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg -= OnUpdateUnionActive;
             }
            base.Release();
        }

        /// <summary>
        /// After this OpenDungeon is false and Update no longer ticks events; the next info message
        /// builds a new instance.
        /// </summary>
        public void ClearDungeon() {
            m_aDungeonInfo = null;
        }


        /// <summary>
        /// joinDungeonTime replaces the in-dungeon time; a value of 1 also opens the intro panel,
        /// which FirstOpen does only while the dungeon is open.
        /// </summary>
        void UnionDungeonEndMsg1393(SUnionDungeonEndMsg1393 obj)
        {
            m_InDungeonTime = obj.joinDungeonTime;
            if (obj.joinDungeonTime == 1) {
                FirstOpen();
            }
        }

        /// <summary>
        /// Rebuilds both award lists and then opens the close panel. A list is replaced only when
        /// the message carries it, so an absent list keeps its previous contents.
        /// </summary>
        void UnionDungeonEndMsg1392(SUnionDungeonEndMsg1392 obj)
        {
            UnionRewardInfo unionRewardInfo = null;
            
            if (obj.ownerAwards != null) {
                if (m_arrDungeonEndMySelfAward == null) {
                    m_arrDungeonEndMySelfAward = new List<UnionRewardInfo>();
                }
                m_arrDungeonEndMySelfAward.Clear();
                for (int i = 0; i < obj.ownerAwards.Count; i++) {
                    // Own awards skip item id 50000662 and store the standard weight value in
                    // place of the count; the auction loop below keeps every item and its raw
                    // count.
                    if (obj.ownerAwards[i].itemId != 50000662) {
                        unionRewardInfo = new UnionRewardInfo();
                        unionRewardInfo.m_itemID = obj.ownerAwards[i].itemId;
                        unionRewardInfo.m_value = MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, obj.ownerAwards[i].itemId, obj.ownerAwards[i].num);
                        m_arrDungeonEndMySelfAward.Add(unionRewardInfo);
                    }
                }
            }
            if (obj.auctionAwards != null) {
                if (m_arrDungeonEndUnionAward == null) {
                    m_arrDungeonEndUnionAward = new List<UnionRewardInfo>();
                }
                m_arrDungeonEndUnionAward.Clear();
                for (int i = 0; i < obj.auctionAwards.Count; i++) {
                    unionRewardInfo = new UnionRewardInfo();
                    unionRewardInfo.m_itemID = obj.auctionAwards[i].itemId;
                    unionRewardInfo.m_value = obj.auctionAwards[i].num;
                    m_arrDungeonEndUnionAward.Add(unionRewardInfo);
                }
            }
            // Stored so the close panel can read it when it opens on the next line.
            m_fRewardRatio = obj.rewardRatio;
            UnionDungeonCloseLogic.Open();
        }
        /// <summary>
        /// Replaces the ranking list wholesale and records the player's own row, then notifies
        /// listeners once the loop is done.
        /// </summary>
        void UpdateDungeonFoundInfoMsg1391(BUpdateDungeonFoundInfoMsg1391 obj)
        {
            if (m_arrUnionDungeonFoundInfo == null) {
                m_arrUnionDungeonFoundInfo = new List<UnionDungeonFoundInfo>();
            }
            m_arrUnionDungeonFoundInfo.Clear();
            for (int i = 0; i < obj.dungeonFoundInfo.Count; i++) {
                UnionDungeonFoundInfo aInfo = new UnionDungeonFoundInfo(obj.dungeonFoundInfo[i].roleName, obj.dungeonFoundInfo[i].value, obj.dungeonFoundInfo[i].roleId, obj.dungeonFoundInfo[i].index);
                m_arrUnionDungeonFoundInfo.Add(aInfo);
                // Matching by role id means a later row with the same id would replace an earlier
                // one as the player's row.
                if (aInfo.m_roleId == MoudlePlay.RoleInfo.RoleId) {
                    m_DungeonRankMySelf = aInfo; 
                }
            }
            if (EventUnionDungeonFoundInfoUpdate != null) {
                EventUnionDungeonFoundInfoUpdate();
            }
        }
        /// <summary>
        /// Only the union activity with data id 14 is handled; while it is Open a Dungeon notice is
        /// posted with DungeonCallBack as its click action, and in any other state the notice is
        /// removed.
        /// </summary>
        void OnUpdateUnionActive(CUnionActivityInfo activityInfo)
        {
            if (activityInfo.ActivityData.iId == 14) {
                UnionActivityInfo = activityInfo;
                if (UnionActivityInfo.ActiveState == E_UnionActivityState.Open) {
                    MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Dungeon, DungeonCallBack, false, 1);
                } else {
                    MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Dungeon);
                }
                if (ActivityInfoUpData != null) {
                    ActivityInfoUpData();
                }
            }
        }
        /// <summary>
        /// Notice click action: it does nothing while a union war is running; with no open dungeon
        /// it opens the union activity page for activity 14, and otherwise the dungeon list.
        /// </summary>
        void DungeonCallBack()
        {
            if (!CGameMaster.Instance.MoudlePlay.LogicUnionWar.IsInUnionWar) {
                if (DungeonInfo == null || !DungeonInfo.IsOpen) {
                    MoudlePlay.OpenUiForType(E_UIForType.UI_UnionActive, 14);
                    return;
                }
                    MoudlePlay.OpenUiForType(E_UIForType.UI_DungeonList);
            }
        }
        //完成副本领到的开启时间
        public DateTime NextOpenTime
        {
            // Takes para_2 of the union activity data as an activity id and asks the activity
            // logic for its next opening; it falls back to DateTime.Now when there is no activity
            // info or that id is not in the table.
            get {
                if (UnionActivityInfo != null) {
                    if (UnionActivityInfo != null) {
                        int iOpenActiveId = UnionActivityInfo.ActivityData.para_2;
                        ActiveBaseData activeData = null;
                        if (ActiveBaseData.Dict.TryGetValue(iOpenActiveId, out activeData))
                        {
                            return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(activeData);
                        }
                    }
                }
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Fraction of the configured duration that has elapsed; for example, time 600000 gives 600
        /// seconds, and with 150 seconds left the result is (600 − 150) / 600 = 0.75. It returns 0
        /// without dungeon data.
        /// </summary>
        public float GetDungeonSchedule()
        {
            if (m_aDungeonInfo == null || m_aDungeonInfo.aDungeonData == null) { return 0; }
            float aa= (m_aDungeonInfo.aDungeonData.time / 1000);
            return (aa - m_CloseDungeonTime) / aa;
        }
        /// <summary>
        /// Elapsed seconds, meaning the configured duration in seconds minus the remaining time;
        /// with time 600000 and 150 seconds left this gives 450. It returns 0 without dungeon data.
        /// </summary>
        public float GetDungeonRunTime()
        {
            if (m_aDungeonInfo == null || m_aDungeonInfo.aDungeonData == null) { return 0; }
            return (m_aDungeonInfo.aDungeonData.time / 1000f) - m_CloseDungeonTime;
        }

        // 帧更新
        public override void Update(float fDeltaTime)
        {
            // Order per frame: remaining time, countdown tips, in-dungeon timer, then the panel
            // and event handling, which is skipped outside a union or outside a dungeon world.
            base.Update(fDeltaTime);
            // Both operands are on the server clock in seconds; closing at 10000 with the clock at
            // 9955 leaves 45, so the 60 tip fires but the 30 tip does not.
            m_CloseDungeonTime = m_CloseCurTime - MoudlePlay.Master.CurServerTime;//时间结束刷新
            if (m_aDungeonInfo != null && m_aDungeonInfo.IsOpen && isNeedRefreshTheCurProgress) {
                // The thresholds are tested independently, so if the first frame seen has 12
                // seconds left, all three tips fire in that same frame.
                if (m_CloseDungeonTime <= 60 && DownTime60)
                {
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.BroadcastingNumber, 60);
                    DownTime60 = false;
                }
                if (m_CloseDungeonTime <= 30 && DownTime30)
                {
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.BroadcastingNumber, 30);
                    DownTime30 = false;
                }
                // The final tip opens at 15 seconds or fewer and passes the actual remaining time
                // as its first argument, with type End and a last argument of 10.
                if (m_CloseDungeonTime <= 15 && DownTime10)
                {
                    MoudlePlay.UICountDownLogic.Open(m_CloseDungeonTime, E_CountDownType.End, 10);
                    DownTime10 = false;
                }
                // Accumulates only while the dungeon is open and the player is in a type 2 world;
                // GetUnionRewardInfo divides this by the run time.
                m_InDungeonTime += fDeltaTime;
            }            
            // Outside a union or outside a dungeon world, the open, close and first-open panels
            // are all hidden and the rest of the frame is skipped.
            if (MoudlePlay == null || MoudlePlay.LogicUnion == null ||!MoudlePlay.LogicUnion.InUnion () || !isNeedRefreshTheCurProgress) {
                if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                    UnionDungeonOpenLogic.Close();
                }
                if (UnionDungeonCloseLogic != null && UnionDungeonCloseLogic.IsShowing) {
                    UnionDungeonCloseLogic.Close();
                }
                if (MoudlePlay.DungeonFirstOpenLogic.IsShowing) {
                    MoudlePlay.DungeonFirstOpenLogic.Close();
                }
                return;         
            }
            // Each held event is ticked once per frame, only on frames that pass the check above.
            if (m_aDungeonInfo != null && m_aDungeonInfo.m_arrDungeonEvent != null) {
                for (int i = 0; i < m_aDungeonInfo.m_arrDungeonEvent.Count; i++) {
                    m_aDungeonInfo.m_arrDungeonEvent[i].UpDate();
                }
            }
            //自己是否有副本进入/创建副本
            if (!MoudlePlay.LogicUnion.InUnion()) {
                if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                    UnionDungeonOpenLogic.Close();
                }
                return;
            }
            // The open panel is shown only in the world tested by InPartyArea; elsewhere it is
            // hidden.
            if (!InPartyArea()) {
                if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                    UnionDungeonOpenLogic.Close();
                }
                return;
            }
            // The open panel appears only when no dungeon is open, the activity is Open, and the
            // player is president or subpresident; its two callbacks send the open request and
            // show the details panel. Every other branch hides it.
            if (m_aDungeonInfo == null || !m_aDungeonInfo.IsOpen) {

                if (UnionActivityInfo != null) {
                    if (UnionActivityInfo.ActiveState == E_UnionActivityState.Open) {
                        if (MoudlePlay.LogicUnion.IsPresident() ||
                            MoudlePlay.LogicUnion.IsSubpresident()) {
                            // The IsShowing guard keeps Open from being called again on every
                            // frame while the panel is up.
                            if (!UnionDungeonOpenLogic.IsShowing) {
                                UnionDungeonOpenLogic.Open(new UiUnionPartyOpenLogic.DelegateUnionActivity(SendOpenDungeon),
                                   new UiUnionPartyOpenLogic.DelegateUnionActivity(OpenDungeonDetails),
                                   CTools.GetTextByStrID(90099304), 0);
                            }
                        }
                        else {
                            if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                                UnionDungeonOpenLogic.Close();
                            }
                        }
                    }
                    else {
                        if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                            UnionDungeonOpenLogic.Close();
                        }
                    }
                }
                else {
                    if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                        UnionDungeonOpenLogic.Close();
                    }
                }
            }
            else {
                if (UnionDungeonOpenLogic != null && UnionDungeonOpenLogic.IsShowing) {
                    UnionDungeonOpenLogic.Close();
                }
            }
        }
        /// <summary>
        /// True only when the current world template id is 32000011.
        /// </summary>
        public bool InPartyArea()
        {
            CWorldPlay aWorld = MoudlePlay.World;
            CPlayerController aControl = aWorld.SelfController;
            return (aWorld.DatWorldTemplate.iId == 32000011);
        }

        /// <summary>
        /// Sends an open request that carries no fields on the game connection of the play module.
        /// </summary>
        public void SendOpenDungeon()
        {
            COpenDungeonMsg159 msg = new COpenDungeonMsg159();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        public void OpenDungeonDetails() {
            // Opens the lazily built details panel; it is passed as the second callback to the
            // open panel.
            UnionDungeonLogic.Open();
        }
        #endregion

        #region 消息处理部分
        /// <summary>
        /// closeTime arrives in milliseconds; 90000 becomes 90 seconds, so with the clock at 5000
        /// the close time is 5090 and 90 seconds remain.
        /// </summary>
        private void HandleDungeonNextTime(SDungeonCDSecondsMsg476 msg)
        {
            m_CloseCurTime = MoudlePlay.Master.CurServerTime + msg.closeTime / 1000;
            m_CloseDungeonTime = msg.closeTime/1000;
            if (EventDungeonNextTimeUpdate != null)
            {
                EventDungeonNextTimeUpdate();
            }
        }
        /// <summary>
        /// Returns null for a null message. NodeID defaults to 0, so events built from a node list
        /// carry 0, while those from message 464 carry the message node id.
        /// </summary>
        private CDungeonEvent ConvertEventFromMsg(DungeonEventInfo aEventMsg, int NodeID = 0)
        {
            if (aEventMsg == null)
            {
                return null;
            }
            return new CDungeonEvent()
            {
                Id = aEventMsg.eventId,
                Progress = aEventMsg.finishNum.ToArray(),
                EnevtPoint = aEventMsg.sEventId,
                NodeID=NodeID
            };
        }

        /// <summary>
        /// Returns null, not an empty array, for a null or empty list, so AddNode can receive null
        /// events.
        /// </summary>
        private CDungeonEvent[] ConvertEventArrayFromMsg(IList<DungeonEventInfo> ltDungeonEvent)
        {
            if (ltDungeonEvent == null || ltDungeonEvent.Count == 0)
            {
                return null;
            }
            CDungeonEvent[] arrEvent = new CDungeonEvent[ltDungeonEvent.Count];
            for (int i = 0; i < ltDungeonEvent.Count; i++)
            {
                arrEvent[i] = ConvertEventFromMsg(ltDungeonEvent[i]);
            }
            return arrEvent;
        }
        //副本
        private void HandleDungeonUpdate(SDungeonInfoMsg157 msg)
        {
            // 更新Dungeon节点
            if (msg.dungeonId == 0)
            {
                // A dungeon id of 0 means there is no dungeon; the state is dropped and no event
                // or UI follows.
                m_aDungeonInfo = null;
                return;
            }
            // Each refresh replaces the whole object, so anyone holding the old instance keeps
            // stale data until EventDungeonUpdate hands out the new one.
            m_aDungeonInfo = new CDungeonInfo();
            m_aDungeonInfo.DungeonId = msg.dungeonId;

            // State 1 means open, and progress is reset only in that case.
            m_aDungeonInfo.IsOpen = (msg.dungeonState == 1);
            if (msg.dungeonState == 1) {
                Progress = 0;
            }
            // Each entry becomes a node holding its world id, extra world id and converted events.
            for (int i = 0; i < msg.notes.Count; i++)
            {
                CDungeonNodeInfo aNode = new CDungeonNodeInfo();
                m_aDungeonInfo.AddNode(msg.notes[i].nodeId, msg.notes[i].worldId, msg.notes[i].exWorldId, ConvertEventArrayFromMsg(msg.notes[i].eventInfo), ref aNode);
            }
            if (EventDungeonUpdate != null)
            {
                EventDungeonUpdate(m_aDungeonInfo);
            }
            // The organ log is closed whenever the refreshed dungeon is not open.
            if (!m_aDungeonInfo.IsOpen) {
                DungeonOrganLog.Close();
            }
            if (MoudlePlay.LogicTask.EventTaskUpdate != null) {
                MoudlePlay.LogicTask.EventTaskUpdate(true);
            }
            if (ActivityInfoUpData != null)
            {
                ActivityInfoUpData();
            }
            // When the dungeon opens, the countdown tips are re-armed; the prompt is skipped
            // during a union war or while another message box is showing, and its right button
            // opens the dungeon list.
            if (m_aDungeonInfo.IsOpen) {
               
                DownTime60 = true;
                DownTime30 = true;
                DownTime10 = true;
                if (MoudlePlay.LogicUnionWar.IsInUnionWar) {
                    return;
                }
                if (!MoudlePlay.UiMessageBoxLogic.IsShowing) {
                    UiMessageBoxLogic.DelegateBtnCallBack leftDelegateBtnCallBack = () =>
                    {
                        MoudlePlay.UiMessageBoxLogic.Close();
                    };
                    UiMessageBoxLogic.DelegateBtnCallBack rightDelegateBtnCallBack = () =>
                    {
                        MoudlePlay.OpenUiForType(E_UIForType.UI_DungeonList);
                        MoudlePlay.UiMessageBoxLogic.Close();
                    };
                    MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90090884, 90099593, 90099594, 90099595, leftDelegateBtnCallBack, rightDelegateBtnCallBack, true);
                } 
            }
        }

        /// <summary>
        /// A single node is added to the existing dungeon; with no dungeon it is ignored, yet
        /// EventDungeonUpdate is still raised, with null.
        /// </summary>
        private void HandleDungeonNodeUpdate(SDungeonNoteUpdateMsg460 msg)
        {
            if (m_aDungeonInfo != null)
            {
                CDungeonNodeInfo aNode = new CDungeonNodeInfo();
                m_aDungeonInfo.AddNode(msg.notes.nodeId, msg.notes.worldId, msg.notes.exWorldId, ConvertEventArrayFromMsg(msg.notes.eventInfo), ref aNode);
            }
            if (EventDungeonUpdate != null)
            {
                EventDungeonUpdate(m_aDungeonInfo);
            }
        }

        /// <summary>
        /// Progress is kept only while a dungeon exists; otherwise the update is dropped.
        /// </summary>
        private void HandleDungeonProgressUpdate(SDungeonProgressUpdateMsg461 msg)
        {
            if (m_aDungeonInfo == null)
            {
                return;
            }
            Progress = msg.currProgressPoint;
        }

        /// <summary>
        /// Update type 0 removes an event, 1 and 2 update or add it, and any other value only
        /// refreshes the UI and raises the event. A missing dungeon is replaced by an empty
        /// CDungeonInfo, so DungeonInfo is no longer null after this message.
        /// </summary>
        private void HandleDungeonEventUpdate(SDungeonEventUpdateMsg464 msg)
        {
            if (m_aDungeonInfo == null)
            {
                m_aDungeonInfo = new CDungeonInfo();
            }
            CDungeonEvent aEvent = ConvertEventFromMsg(msg.eventInfo, msg.nodeId);
            bool bRemove = msg.undateType == 0;
            bool bUpdate = msg.undateType == 1 || msg.undateType == 2;

            // 更新副本事件列表
            if (bRemove || bUpdate)
            {
                // The flat event list is matched on event id and node id together; the node's own
                // list below is matched on event id only.
                int nIndex = -1;
                for (int i = 0; i < m_aDungeonInfo.m_arrDungeonEvent.Count; i++)
                {
                    CDungeonEvent aExist = m_aDungeonInfo.m_arrDungeonEvent[i];
                    if (aExist.Id == msg.eventInfo.eventId && aExist.NodeID == msg.nodeId)
                    {
                        nIndex = i;
                        break;
                    }
                }
                if (bRemove)
                {
                    if (nIndex >= 0)
                    {
                        m_aDungeonInfo.m_arrDungeonEvent.RemoveAt(nIndex);
                    }
                }
                else if (nIndex >= 0)
                {
                    // An existing entry is updated in place and reused as aEvent, so the effect
                    // below reads data from the stored instance.
                    aEvent = m_aDungeonInfo.m_arrDungeonEvent[nIndex];
                    aEvent.Progress = msg.eventInfo.finishNum.ToArray();
                }
                else
                {
                    m_aDungeonInfo.m_arrDungeonEvent.Add(aEvent);
                }
            }
            if (UIDungeonMain != null && UIDungeonMain.EventDungeonMainUpData != null)
            {
                UIDungeonMain.EventDungeonMainUpData();
            }

            // 更新节点上的事件
            CDungeonNodeInfo aNode = m_aDungeonInfo.GetNode(msg.nodeId);
            // The node's own event copy is kept separately from the flat list, and is updated,
            // added or removed to match it.
            if (aNode != null)
            {
                if (bRemove)
                {
                    aNode.RemoveEvent(msg.eventInfo.eventId);
                }
                else if (bUpdate)
                {
                    CDungeonEvent aNodeEvent = aNode.GetEvent(msg.eventInfo.eventId);
                    if (aNodeEvent != null)
                    {
                        aNodeEvent.Progress = msg.eventInfo.finishNum.ToArray();
                    }
                    else
                    {
                        aNode.AddEvent(aEvent);
                    }
                }
            }
            // Type 1 plays one of two effect ids for 3 seconds, chosen by whether the event type
            // is 300.
            if (msg.undateType == 1)
            {
                int nEffectId = aEvent.Data.nEventType == 300 ? 91101434 : 91101433;
                MoudlePlay.UICommonNotice.PlayEffect(nEffectId, 3f, UnityEngine.Vector3.zero);
            }
            // Types 0 and 1 refresh the task display; type 2 changes progress without a task
            // refresh.
            if (msg.undateType == 0 || msg.undateType == 1)
            {
                if (MoudlePlay.LogicTask.EventTaskUpdate != null)
                {
                    MoudlePlay.LogicTask.EventTaskUpdate(true);
                }
            }
            if (EventDungeonEventUpdate != null)
            {
                EventDungeonEventUpdate(msg.nodeId);
            }
        }

        /// <summary>
        /// Estimates the union reward as standard weight value × (time inside ÷ run time) ×
        /// (progress ÷ score_totle), truncated to an int. For example, value 1000, 300 of 450
        /// seconds and 50 of 100 points give 1000 × 0.667 × 0.5 = 333.
        /// </summary>
        public List<UnionRewardInfo> GetUnionRewardInfo() {
            m_arrUnionRewardInfo = new List<UnionRewardInfo>();
            if (m_arrUnionDungeonFoundInfo != null) {
                for (int i = 0; i < m_arrUnionDungeonFoundInfo.Count; i++) {
                    if (m_arrUnionDungeonFoundInfo[i].m_roleId == MoudlePlay.RoleInfo.RoleId) {
                        break;
                    }
                }
            }
            //进入的时间百分比
            float fRunTime = GetDungeonRunTime();
            // Guarded so that a run time of zero or less gives a time factor of 0 rather than a
            // division by zero.
            float Time = fRunTime > 0 ? (float)m_InDungeonTime / fRunTime : 0;
            float Time2 = 0;
            if (m_aDungeonInfo != null && m_aDungeonInfo.aDungeonData != null) {
                 Time2 = (float)Progress / (float)m_aDungeonInfo.aDungeonData.score_totle;
            }
            
            // The base rows come from config entry 33040001, which must exist because the
            // dictionary indexer throws when the key is absent; item 50000662 is skipped as in the
            // end awards.
            List<UnionTransferInfo> arrReward = DungeonConfigData.Dict[33040001].basic_reward;
            for (int i = 0; i < arrReward.Count; i++) {
                if (arrReward[i].ItemId != 50000662) {
                    UnionRewardInfo unionRewardInfo = new UnionRewardInfo();
                    unionRewardInfo.m_itemID = arrReward[i].ItemId;
                    unionRewardInfo.m_value = (int)(MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, arrReward[i].ItemId, arrReward[i].ItemNum) * Time * Time2);
                    m_arrUnionRewardInfo.Add(unionRewardInfo);
                }
            }
            return m_arrUnionRewardInfo;
        }

        /// <summary>
        /// 寻找副本入口
        /// </summary>
        /// <param name="nDungeonId"></param>
        /// <returns></returns>
        public bool FindWay(int nDungeonId)
        {
            // The argument is used as a node id, and the request carries that node's world id;
            // this needs a dungeon holding that node, and the method returns true once the request
            // is sent.
            message.CRequestDungeonEntryPosMsg166 aMsg = new message.CRequestDungeonEntryPosMsg166();
            aMsg.dungeonId = m_aDungeonInfo.GetNode(nDungeonId).WorldId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMsg, CGameMaster.Instance.NetGame);
            return true;
        }

        #endregion

        /// <summary>
        /// Created on first read; HandleDungeonEventUpdate invokes its update event after each
        /// event change.
        /// </summary>
        public UiDungeonMainLogic UIDungeonMain
        {
            get
            {
                if (m_aUiDungeonMain == null)
                {
                    m_aUiDungeonMain = new UiDungeonMainLogic();
                }
                return m_aUiDungeonMain;
            }
        }

        /// <summary>
        /// World type 2 sets the refresh flag and creates and shows the main window; any other type
        /// clears the flag and hides it. A null template leaves both the flag and the window
        /// unchanged.
        /// </summary>
        private void _ChangeWorld()
        {
            WorldData adatWorld = m_aMoudlePlay.World.DatWorldTemplate;

            if (adatWorld != null) {
                    if (adatWorld.world_type == 2) {
                    isNeedRefreshTheCurProgress = true;
                    if (m_aUiDungeonMainWnd == null) {
                        m_aUiDungeonMainWnd = new UiDungeonMainWndLogic();
                    }
                    if (!m_aUiDungeonMainWnd.IsShowing) {
                        m_aUiDungeonMainWnd.Open();
                    }
                }
                else {
                    isNeedRefreshTheCurProgress = false;
                    if (m_aUiDungeonMainWnd != null && m_aUiDungeonMainWnd.IsShowing) {
                        m_aUiDungeonMainWnd.Close();
                    }
                }                
            }
        }

        private void OnSelfEnterScene()
        {
            _ChangeWorld();
        }
        /// <summary>
        /// Created on first read; a refresh that reports the dungeon as not open closes it.
        /// </summary>
        public CDungeonOrganLog DungeonOrganLog {
            get {
                if (m_dungeonOrganShow == null) {
                    m_dungeonOrganShow = new CDungeonOrganLog();
                }
                return m_dungeonOrganShow;
            }
        }

        #region 副本精英怪
        private void HandleDungeonSTitleOpenMsg(SDGOpenMsg734 msg)
        {
        }
        #endregion

        //打开副本介绍页面
        public void FirstOpen() {
            // Opens the intro panel only while a dungeon is held and open.
            if (m_aDungeonInfo != null && m_aDungeonInfo.IsOpen) {
                MoudlePlay.DungeonFirstOpenLogic.Open();
            }
        }

        #region 新版副本协议

        /// <summary>
        /// 手直接到副本节点处
        /// </summary>
        /// <param name="m_aDungeonNodeInfo"></param>
        public void SendGoToDungeonWolrd(CDungeonNodeInfo m_aDungeonNodeInfo)
        {
            // Blocked while the player is escorting; a system notice is shown and no request is
            // sent.
            if (MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                MoudlePlay.ShowNotice(90161070, (int)E_NoticeType.System);
                return;
            }
            // The request carries the node id and the node's server world id.
            message.CTranDungeonWolrdMsg1066 msg = new message.CTranDungeonWolrdMsg1066();
            msg.noteId = m_aDungeonNodeInfo.Id;
            msg.dungeonWorldId = m_aDungeonNodeInfo.ServerWorldId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// 副本简介页面信息获取
        /// </summary>
        public void SendGetDungeonInfo()
        {
            // Sends an info request with no fields on the game connection.
            message.CDungeonInfoMsg1484 msg = new message.CDungeonInfoMsg1484();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// 请求领取阶段奖励
        /// </summary>
        public void SendDungeonGetFirstReward(int DungeonGradeId)
        {
            // The grade id is stored before sending, because the result message carries only a
            // success flag; a second request sent before the reply overwrites it.
            FitsetRewardResult = DungeonGradeId;
            message.CDungeonGetFirstRewardMsg1479 msg = new message.CDungeonGetFirstRewardMsg1479();
            msg.worldDungeonGradeId = DungeonGradeId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// 请求更改难度模式
        /// </summary>
        public void SendChangeDungeonGardeModel(int DungeonGradeId)
        {
            // Stored for the same reason as FitsetRewardResult: the reply reports only success.
            ChangeDungeonGardeModel = DungeonGradeId;
            message.CChangeDungeonGardeModelMsg1481 msg = new message.CChangeDungeonGardeModelMsg1481();
            msg.worldDungeonGradeId = DungeonGradeId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        //领取阶段奖励
        int FitsetRewardResult;
        /// <summary>
        /// On success, with a stored id other than 0, the id is appended to the claimed list, the
        /// red point is recomputed, and the grade's first_reward items are shown; failure changes
        /// nothing.
        /// </summary>
        void DungeonFitsetRewardResultMsg1480(SGetDungeonFitsetRewardResultMsg1480 obj)
        {
            if (obj.result)
            {
                
                if (m_arrOwnerRewardModelId == null)
                {
                    m_arrOwnerRewardModelId = new List<int>();
                }
                if (FitsetRewardResult != 0)
                {
                    m_arrOwnerRewardModelId.Add(FitsetRewardResult);
                    SetDunegonRedPoint();
                    
                    WorlddungeonGradeData worlddungeonGradeData = GetAWorlddungeonGradeData(FitsetRewardResult);
                    if (worlddungeonGradeData != null)
                    {
                        List<UiGetMulit_ItemLogic.TheItemInfo> arrItemInfo = new List<UiGetMulit_ItemLogic.TheItemInfo>();
                        // One display entry per first_reward element, kept in table order.
                        for (int i = 0, n = worlddungeonGradeData.first_reward.Length; i < n; i++)
                        {
                            UiGetMulit_ItemLogic.TheItemInfo item = new UiGetMulit_ItemLogic.TheItemInfo(worlddungeonGradeData.first_reward[i]);
                            arrItemInfo.Add(item);
                        }
                        MoudlePlay.GetMulit_ItemLogic.Open(arrItemInfo, 91203465, 90090206);
                    }
                }
            }
        }


        //改变难度模式回顶
        int ChangeDungeonGardeModel;
        /// <summary>
        /// On success the stored grade becomes m_nNextOpenModelId and listeners are told; on
        /// failure the current grade stays.
        /// </summary>
        void DungeonGardeModelResultMsg1482(SChangeDungeonGardeModelResultMsg1482 obj)
        {
            if (obj.result)
            {
                m_nNextOpenModelId = ChangeDungeonGardeModel;
                if (EventChangeDungeonGardeModel != null)
                {
                    EventChangeDungeonGardeModel();
                }
            }
        }
        /// <summary>
        /// A server push forces the red point on without recomputing it from the grade lists.
        /// </summary>
        void DungeonRewardRedPointMsg1483(SDungeonRewardRedPointMsg1483 obj)
        {
            m_DungeonRedPoint = true;
            MoudlePlay.LogicRedPoint.CheckUnionBigActivityRedPoint();
        }
        /// <summary>
        /// The grade table is copied once, on the first reply; later replies reuse that copy. The
        /// three id lists are cleared and refilled each time, and a null list in the reply leaves
        /// its list empty.
        /// </summary>
        void DungeonInfoResultMsg1485(SDungeonInfoResultMsg1485 obj)
        {
            if (m_arrWorlddungeonGradeData == null)
            {
                m_arrWorlddungeonGradeData = new List<WorlddungeonGradeData>();
                List<int> arrWorld = LiteExtra.AData<WorlddungeonGradeData>.Dict.Keys.ToList();
                for (int i = 0; i < arrWorld.Count; i++)
                {
                    m_arrWorlddungeonGradeData.Add(LiteExtra.AData<WorlddungeonGradeData>.Dict[arrWorld[i]]);
                }
            }
            m_nNextOpenModelId = obj.currModelId;
            
            if (m_arrRewardModelId == null)
            {
                m_arrRewardModelId = new List<int>();
            }
            m_arrRewardModelId.Clear();
            if (obj.rewardModelId != null)
            {
                for (int i = 0; i < obj.rewardModelId.Count; i++)
                {
                    m_arrRewardModelId.Add(obj.rewardModelId[i]);
                }
            }




            if (m_arrOpenModelId == null)
            {
                m_arrOpenModelId = new List<int>();
            }
            m_arrOpenModelId.Clear();
            if (obj.openModelId != null)

            {
                for (int i = 0; i < obj.openModelId.Count; i++)
                {
                    m_arrOpenModelId.Add(obj.openModelId[i]);
                }
            }
            if (m_arrOwnerRewardModelId == null)
            {
                m_arrOwnerRewardModelId = new List<int>();
            }
            m_arrOwnerRewardModelId.Clear();
            if (obj.ownerRewardModelId != null)
            {
                for (int i = 0; i < obj.ownerRewardModelId.Count; i++)
                {
                    m_arrOwnerRewardModelId.Add(obj.ownerRewardModelId[i]);
                }
            }
            // Both values are copied as sent; isLock reads m_nNeedOpendModelId.
            m_nNeedOpendModelId = obj.needOpendModelId;
            m_nOpenTime = obj.lastChangeModelTime;
            // The red point is recomputed from the fresh lists before the union dungeon UI opens.
            SetDunegonRedPoint();
            MoudlePlay.OpenUiForType(E_UIForType.UI_UnionDungeon);
        }
        /// <summary>
        /// The red point is on when any grade has been cleared but not claimed; with cleared {1, 2}
        /// and claimed {1}, grade 2 turns it on and the loop stops there.
        /// </summary>
        public void SetDunegonRedPoint()
        {
            m_DungeonRedPoint = false;
            for (int i = 0; i < m_arrWorlddungeonGradeData.Count; i++)
            {
                bool judgeIfComplete = isClearance(m_arrWorlddungeonGradeData[i].iId);
                bool judgeIfGet = isReceive(m_arrWorlddungeonGradeData[i].iId);
                if (judgeIfComplete && !judgeIfGet)
                {
                    m_DungeonRedPoint = true;
                    break;
                }
            }
            MoudlePlay.LogicRedPoint.CheckUnionBigActivityRedPoint();
            //副本红点
            if (EventDungeonRedPoint != null)
            {
                EventDungeonRedPoint();
            }
        }
        /// <summary>
        /// Linear search by iId; it returns null when the table is not loaded yet or the id is
        /// absent.
        /// </summary>
        public WorlddungeonGradeData GetAWorlddungeonGradeData(int MoudleID)
        {
            WorlddungeonGradeData worlddungeonGradeData = null;
            if (m_arrWorlddungeonGradeData != null)
            {
                for (int i = 0; i < m_arrWorlddungeonGradeData.Count; i++)
                {
                    if (m_arrWorlddungeonGradeData[i].iId == MoudleID)
                    {
                        return m_arrWorlddungeonGradeData[i];
                    }
                }
            }
            return worlddungeonGradeData;
        }
        /// <summary>
        /// True when the id is in m_arrRewardModelId; with cleared {3, 5}, isClearance(5) is true
        /// and isClearance(4) is false.
        /// </summary>
        public bool isClearance(int moudleID)
        {
            if (m_arrRewardModelId != null)
            {
                for (int i = 0; i < m_arrRewardModelId.Count; i++)
                {
                    if (m_arrRewardModelId[i] == moudleID)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the id is in m_arrOpenModelId, or equals m_nNeedOpendModelId while that is
        /// positive; with open {1, 2} and 5 as that value, isLock(5) is true and isLock(3) is
        /// false.
        /// </summary>
        public bool isLock(int moudleID)
        {
            if (m_arrOpenModelId != null)
            {
                for (int i = 0; i < m_arrOpenModelId.Count; i++)
                {
                    if (m_arrOpenModelId[i] == moudleID)
                        return true;
                }
            }
            if (m_nNeedOpendModelId > 0 && m_nNeedOpendModelId == moudleID)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when the id is in m_arrOwnerRewardModelId, which grows by one with each accepted
        /// claim and is replaced by each info reply.
        /// </summary>
        public bool isReceive(int moudleID)
        {
            if (m_arrOwnerRewardModelId != null)
            {
                for (int i = 0; i < m_arrOwnerRewardModelId.Count; i++)
                {
                    if (m_arrOwnerRewardModelId[i] == moudleID)
                        return true;
                }
            }
            return false;
        }
        #endregion

    }
}
