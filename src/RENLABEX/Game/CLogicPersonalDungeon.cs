/*
 * Client-side controller for the personal dungeon: it sends request messages to the game server,
 * handles the responses registered in Create, and keeps the grade progress list, the opened
 * dungeon's node layout and the chosen grade for the UI windows it opens. Grade progress arrives
 * in HandlePersonalDungeonMainInfo and goes into a list built once from the grade table.
 * OpenPersonalDungeonModel saves the chosen grade's table row before the server reply builds
 * CPersonalDungeonInfo. End results are kept in fields so that a timed callback can open the
 * settlement window later. World sprite events are followed to track the dungeon boss and re-raise
 * its HP changes. Create must run before other members because it captures the play module that
 * the handlers use, and Release undoes its registrations and drops the cached state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 个人秘境.
    /// </summary>
    public class CLogicPersonalDungeon : CLogicBase
    {
        /// <summary>
        /// One progress entry per grade, built once from every key in the grade table and sorted by
        /// the table's sort column. It is null until the first main-info reply arrives, so the Is*
        /// queries and GetDeathTime depend on that reply.
        /// </summary>
        private List<CPersonalDungeonMainInfo> m_arrPersonalDungeonGradeInfo;
        /// <summary>
        /// Node layout of the currently opened dungeon. Each model result or update message
        /// replaces it with a fresh object rather than patching it.
        /// </summary>
        private CPersonalDungeonInfo m_aPersonalDungeonInfo;
        /// <summary>
        /// Table row of the grade the player last asked to open. It is set before the server
        /// answers and is read by end handling, death time, travel and retry requests.
        /// </summary>
        private PersonalDungeonGradeData m_curDungeonGradeData;
        /// <summary>
        /// Play module captured in Create and handed to the window logics that are built lazily
        /// below.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        private Ui.UiPersonalDungeonLogic m_uiPersonalDungeonLogic;
        private Ui.UiPersonalDungeonMainLogic m_uiPersonalMainDungeonLogic;
        private Ui.UiPersonalDungeonSettleLogic m_uiPersonalDungeonSettleLogic;
        private Ui.UiDungeonMainWndLogic m_uiPersonalDungeonMainWndLogic;

        public List<CPersonalDungeonMainInfo> LtPersonalDungeonGradeInfo
        {
            get { return m_arrPersonalDungeonGradeInfo; }
        }

        public CPersonalDungeonInfo PersonalDungeonInfo
        {
            get { return m_aPersonalDungeonInfo; }
        }
        
        public PersonalDungeonGradeData CurDungeonGradeData
        {
            get { return m_curDungeonGradeData; }
        }
        
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Each window logic below is created on first access and kept until Release closes it and
        /// clears the field.
        /// </summary>
        public Ui.UiPersonalDungeonLogic PersonalDungeonLogic
        {
            get
            {
                if (m_uiPersonalDungeonLogic == null)
                {
                    m_uiPersonalDungeonLogic = new Ui.UiPersonalDungeonLogic(MoudlePlay);
                }
                return m_uiPersonalDungeonLogic;
            }
        }

        public Ui.UiPersonalDungeonMainLogic PersonalMainDungeonLogic
        {
            get
            {
                if (m_uiPersonalMainDungeonLogic == null)
                {
                    m_uiPersonalMainDungeonLogic = new Ui.UiPersonalDungeonMainLogic(MoudlePlay);
                }
                return m_uiPersonalMainDungeonLogic;
            }
        }

        public Ui.UiPersonalDungeonSettleLogic PersonalDungeonSettleLogic
        {
            get
            {
                if (m_uiPersonalDungeonSettleLogic == null)
                {
                    m_uiPersonalDungeonSettleLogic = new Ui.UiPersonalDungeonSettleLogic(MoudlePlay);
                }
                return m_uiPersonalDungeonSettleLogic;
            }
        }

        public Ui.UiDungeonMainWndLogic PersonalDungeonMainWndLogic
        {
            get
            {
                if (m_uiPersonalDungeonMainWndLogic == null)
                {
                    m_uiPersonalDungeonMainWndLogic = new Ui.UiDungeonMainWndLogic();
                }
                return m_uiPersonalDungeonMainWndLogic;
            }
        }
        
        /// <summary>
        /// Handle of the pending once-only timer that opens the settlement window. While it is
        /// non-null, StartOpenSettle does not queue a second timer.
        /// </summary>
        private TimeCallBack.CNormalCallBackInfo m_aOpenSettleCallBackInfo;
        /// <summary>
        /// The end result and the following grade row are saved so that the delayed
        /// OpenSettleCallBack can build the same settlement model the failure path builds at once.
        /// </summary>
        private SPersonalDungeonEndInfoMsg20029 m_sSPersonalDungeonEndInfoMsg20029;
        private PersonalDungeonGradeData m_aPersonalDungeonGradeData;
        /// <summary>
        /// Raised with the rebuilt dungeon info after a model result or an update message.
        /// </summary>
        public Action<CPersonalDungeonInfo> EventDungeonInfoUpdate;
        public Action EventGetDungeonInfoCallBack;
        public Action EventFirestRewardCallBack;
        public Action EventBossPropertyUpdate;
        /// <summary>
        /// Boss NPC whose HP callbacks are hooked. It changes only through SetBossSprite, so the
        /// callbacks move with it.
        /// </summary>
        private CNpcSprite m_aBossSprite;

        public override void Create()
        {
            // The current module is cast before base.Create and the registrations, because every
            // handler and the World events below go through it.
            m_aMoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;
            base.Create();
            ATPackage.Instance.RegistResponseCallback<SPersonalDungeonMainInfoMsg20026>(20026, HandlePersonalDungeonMainInfo);
            ATPackage.Instance.RegistResponseCallback<SPersonalDungeonModelResultMsg20028>(20028, HandlePersonalDungeonModelResult);
            ATPackage.Instance.RegistResponseCallback<SPersonalDungeonEndInfoMsg20029>(20029, HandlePersonalDungeonEndInfo);
            ATPackage.Instance.RegistResponseCallback<SGainPDFirestRewardResultMsg20031>(20031, HandleGainPDFirestRewardResult);
            ATPackage.Instance.RegistResponseCallback<SUpdatePDInfoMsg20032>(20032, HandleUpdatePDInfo);
            ATPackage.Instance.RegistResponseCallback<SResetPlayPDResultMsg20034>(20034, HandleSResetPlayPDResultMsg20034);
            // Removing the handler before adding it keeps the scene-enter handler from being
            // attached twice if Create runs again.
            m_aMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            m_aMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
            m_aMoudlePlay.World.EventOnAddSprite += OnAddSprite;
            m_aMoudlePlay.World.EventOnRemoveSprite += OnRemoveSprite;
        }

        /// <summary>
        /// Mirrors Create: unregisters each response and world handler, unhooks the boss through
        /// SetBossSprite so its HP callbacks are removed, cancels a pending settlement timer and
        /// closes any window logic that was created.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SPersonalDungeonMainInfoMsg20026>(20026, HandlePersonalDungeonMainInfo);
            ATPackage.Instance.UnregistResponseCallBack<SPersonalDungeonModelResultMsg20028>(20028, HandlePersonalDungeonModelResult);
            ATPackage.Instance.UnregistResponseCallBack<SPersonalDungeonEndInfoMsg20029>(20029, HandlePersonalDungeonEndInfo);
            ATPackage.Instance.UnregistResponseCallBack<SGainPDFirestRewardResultMsg20031>(20031, HandleGainPDFirestRewardResult);
            ATPackage.Instance.UnregistResponseCallBack<SUpdatePDInfoMsg20032>(20032, HandleUpdatePDInfo);
            ATPackage.Instance.UnregistResponseCallBack<SResetPlayPDResultMsg20034>(20034, HandleSResetPlayPDResultMsg20034);
            m_aMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            m_aMoudlePlay.World.EventOnAddSprite -= OnAddSprite;
            m_aMoudlePlay.World.EventOnRemoveSprite -= OnRemoveSprite;
            SetBossSprite(null);
            // Stopping the timer prevents OpenSettleCallBack from running after this object's
            // state is cleared.
            TimeCallBack.Stop(m_aOpenSettleCallBackInfo);
            m_aOpenSettleCallBackInfo = null;
            m_arrPersonalDungeonGradeInfo = null;
            m_aPersonalDungeonInfo = null;
            m_curDungeonGradeData = null;
            if (m_uiPersonalDungeonLogic != null)
            {
                m_uiPersonalDungeonLogic.Close();
                m_uiPersonalDungeonLogic = null;
            }
            if (m_uiPersonalMainDungeonLogic != null)
            {
                m_uiPersonalMainDungeonLogic.Close();
                m_uiPersonalMainDungeonLogic = null;
            }
            if (m_uiPersonalDungeonSettleLogic != null)
            {
                m_uiPersonalDungeonSettleLogic.Close();
                m_uiPersonalDungeonSettleLogic = null;
            }
            if (m_uiPersonalDungeonMainWndLogic != null)
            {
                m_uiPersonalDungeonMainWndLogic.Close();
                m_uiPersonalDungeonMainWndLogic = null;
            }
            base.Release();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }

        /// <summary>
        /// 根据Id判定是否通关.
        /// </summary>
        /// <param name="gradeId">等级ID.</param>
        public bool IsClearance(int gradeId)
        {
            // A grade counts as cleared when its progress reaches 1.0 or more: 0.75 is not cleared
            // and 1.0 is. An id that is not in the list gives false.
            for (int i = 0; i < m_arrPersonalDungeonGradeInfo.Count; i++)
            {
                if (m_arrPersonalDungeonGradeInfo[i].GradeId == gradeId)
                {
                    return m_arrPersonalDungeonGradeInfo[i].ProgressNum >= 1.0f;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据Id判定是否开启.
        /// </summary>
        /// <param name="gradeId">等级ID.</param>
        public bool IsOpen(int gradeId)
        {
            // Linear search by grade id. An unknown id gives false, the same default the other
            // queries use.
            for (int i = 0; i < m_arrPersonalDungeonGradeInfo.Count; i++)
            {
                if (m_arrPersonalDungeonGradeInfo[i].GradeId == gradeId)
                {
                    return m_arrPersonalDungeonGradeInfo[i].BIsCan;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据Id判定是否锁住.
        /// </summary>
        /// <param name="gradeId">等级ID.</param>
        public bool IsLock(int gradeId)
        {
            // Returns the lock flag of the first entry with that grade id, or false when no entry
            // matches.
            for (int i = 0; i < m_arrPersonalDungeonGradeInfo.Count; i++)
            {
                if (m_arrPersonalDungeonGradeInfo[i].GradeId == gradeId)
                {
                    return m_arrPersonalDungeonGradeInfo[i].BIsLock;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据Id判定是否领取奖励.
        /// </summary>
        /// <param name="moudleID">等级ID.</param>
        public bool IsReceive(int moudleID)
        {
            // The parameter is matched against GradeId, and the grade's first-reward flag is
            // returned.
            for (int i = 0; i < m_arrPersonalDungeonGradeInfo.Count; i++)
            {
                if (m_arrPersonalDungeonGradeInfo[i].GradeId == moudleID)
                {
                    return m_arrPersonalDungeonGradeInfo[i].BFirstReward;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取当前等级的死亡时间.
        /// </summary>
        public int GetDeathTime()
        {
            // Looks up the grade chosen in OpenPersonalDungeonModel and returns its death_time
            // from the grade table row. -1 means that grade is not in the list.
            for (int i = 0; i < m_arrPersonalDungeonGradeInfo.Count; i++)
            {
                if (m_arrPersonalDungeonGradeInfo[i].GradeId == CurDungeonGradeData.iId)
                {
                    return m_arrPersonalDungeonGradeInfo[i].GradeData.death_time;
                }
            }
            return -1;
        }

        private void OnSelfEnterScene()
        {
            ChangeWorld();
        }

        /// <summary>
        /// Runs on each scene entry. World type 25, the same test IsInPersonalDungeon uses, opens
        /// the dungeon main window. Any other world closes the window only if it was created and is
        /// showing, so leaving never creates a window just to close it.
        /// </summary>
        private void ChangeWorld()
        {
            WorldData worldTemplate = m_aMoudlePlay.World.DatWorldTemplate;
            if (worldTemplate != null)
            {
                if (worldTemplate.world_type == 25)
                {
                    PersonalDungeonMainWndLogic.Open(E_MainWndType.PersonalDungeon);
                }
                else
                {
                    if (m_uiPersonalDungeonMainWndLogic != null && m_uiPersonalDungeonMainWndLogic.IsShowing)
                    {
                        PersonalDungeonMainWndLogic.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 请求个人秘境主界面信息.
        /// </summary>
        public void OpenPersonalDungeonMain()
        {
            // The request carries no fields. HandlePersonalDungeonMainInfo handles the reply.
            COpenPersonalDungeonMainMsg20025 sCOpenPersonalDungeonMainMsg20025 = new COpenPersonalDungeonMainMsg20025();
            ATPackage.Instance.SendToServer(sCOpenPersonalDungeonMainMsg20025, CGameMaster.Instance.NetGame);
        }

        private void HandlePersonalDungeonMainInfo(SPersonalDungeonMainInfoMsg20026 msg)
        {
            // The list is built only on the first reply. Later replies update the existing
            // entries, so grades keep their sorted order and entries the server does not mention
            // keep their previous state.
            if (m_arrPersonalDungeonGradeInfo == null)
            {
                m_arrPersonalDungeonGradeInfo = new List<CPersonalDungeonMainInfo>();
                List<int> gradeId = AData<PersonalDungeonGradeData>.Dict.Keys.ToList();

                for (int i = 0; i < gradeId.Count; i++)
                {
                    m_arrPersonalDungeonGradeInfo.Add(new CPersonalDungeonMainInfo(gradeId[i]));
                }
                
                // Sorts by the table's sort column, so rows with sort 3, 1, 2 end up in order 1,
                // 2, 3. HandlePersonalDungeonEndInfo relies on this order to find the next grade.
                m_arrPersonalDungeonGradeInfo.Sort((info1, info2) => info1.GradeData.sort.CompareTo(info2.GradeData.sort));
            }

            // Each server entry is matched against every list entry with the same grade id. Server
            // ids that are absent from the table are ignored.
            for (int i = 0; i < msg.infoList.Count; i++)
            {
                for (int j = 0; j < m_arrPersonalDungeonGradeInfo.Count; j++)
                {
                    if (m_arrPersonalDungeonGradeInfo[j].GradeId == msg.infoList[i].gradeId)
                    {
                        m_arrPersonalDungeonGradeInfo[j].SetUp(msg.infoList[i]);
                    }
                }
            }

            // Listeners are notified once, after every entry has been updated.
            if (EventGetDungeonInfoCallBack != null)
            {
                EventGetDungeonInfoCallBack.Invoke();
            }
        }
        
        /// <summary>
        /// 打开秘境界面.
        /// </summary>
        public void OpenPersonalDungeonModel(int gradeId)
        {
            COpenPersonalDungeonModelMsg20027 sCOpenPersonalDungeonModelMsg20027 = new COpenPersonalDungeonModelMsg20027();
            sCOpenPersonalDungeonModelMsg20027.gradeId = gradeId;
            // The grade row is stored before sending so later handlers know which grade is active.
            // If the id is not in the table, TryGetValue leaves the field null.
            AData<PersonalDungeonGradeData>.Dict.TryGetValue(gradeId, out m_curDungeonGradeData);
            ATPackage.Instance.SendToServer(sCOpenPersonalDungeonModelMsg20027, CGameMaster.Instance.NetGame);
        }

        private void HandlePersonalDungeonModelResult(SPersonalDungeonModelResultMsg20028 msg)
        {
            // A model id of 0 is ignored: the previous dungeon info stays and no window opens.
            if (msg.modelInfo.modelId == 0)
            {
                return;
            }

            m_aPersonalDungeonInfo = new CPersonalDungeonInfo();
            m_aPersonalDungeonInfo.SetUp(msg.modelInfo);

            // Each node from the message is added in message order, with null as the fourth
            // argument.
            for (int i = 0; i < msg.modelInfo.noteList.Count; i++)
            {
                CPersonalDungeonNodeInfo worldNodeInfo = new CPersonalDungeonNodeInfo();
                m_aPersonalDungeonInfo.AddNode(msg.modelInfo.noteList[i].nodeId, msg.modelInfo.noteList[i].worldId, msg.modelInfo.noteList[i].exWorldId, null, ref worldNodeInfo);
            }
            
            // The main dungeon window opens before listeners receive the new info.
            PersonalMainDungeonLogic.Open();
            if (EventDungeonInfoUpdate != null)
            {
                EventDungeonInfoUpdate.Invoke(m_aPersonalDungeonInfo);
            }

        }

        /// <summary>
        /// 发送去秘境世界消息.
        /// </summary>
        public void SendGoToDungeonWorld(CPersonalDungeonNodeInfo m_aDungeonNodeInfo)
        {
            // Being on an escort or in a team stops the travel request. CheckIsBusy has already
            // shown the notice.
            if (CheckIsBusy())
            {
                return;
            }

            CTranPersonalDungeonWolrdMsg20035 sCTranPersonalDungeonWolrdMsg20035 = new CTranPersonalDungeonWolrdMsg20035();
            // The node id and its server world id identify the target. The grade comes from the
            // row saved by OpenPersonalDungeonModel.
            sCTranPersonalDungeonWolrdMsg20035.noteId = m_aDungeonNodeInfo.Id;
            sCTranPersonalDungeonWolrdMsg20035.dungeonWorldId = m_aDungeonNodeInfo.ServerWorldId;
            sCTranPersonalDungeonWolrdMsg20035.gradeId = CurDungeonGradeData.iId;
            ATPackage.Instance.SendToServer(sCTranPersonalDungeonWolrdMsg20035, CGameMaster.Instance.NetGame);
        }

        private void HandlePersonalDungeonEndInfo(SPersonalDungeonEndInfoMsg20029 msg)
        {
            PersonalDungeonGradeData personalDungeonGradeData = null;
            // Finds the grade after the current one in sort order, which the settlement model uses
            // as the next grade. With grades sorted A, B, C and current B, C is chosen. With
            // current C there is no successor, so the value stays null.
            for (int i = 0; i < LtPersonalDungeonGradeInfo.Count; i++)
            {
                if (LtPersonalDungeonGradeInfo[i].GradeId == CurDungeonGradeData.iId && i < LtPersonalDungeonGradeInfo.Count - 1)
                {
                    personalDungeonGradeData = LtPersonalDungeonGradeInfo[i + 1].GradeData;
                }
            }

            m_sSPersonalDungeonEndInfoMsg20029 = msg;
            m_aPersonalDungeonGradeData = personalDungeonGradeData;
            // A win waits for the timer before the settlement window opens. A loss opens it
            // immediately and also sends the request that turns auto fight off.
            if (msg.isSuccess)
            {
                StartOpenSettle();
            }
            else
            {
                PersonalDungeonSettleLogic.SetDataAndOpen(
                    new RENLABEX.Ui.PersonalDungeonSettleModel(
                        m_sSPersonalDungeonEndInfoMsg20029,
                        m_aPersonalDungeonInfo.aDungeonData.score,
                        m_aPersonalDungeonGradeData));
                ClearAutoFightState();
            }
            
        }

        private void StartOpenSettle()
        {
            // Only one timer runs at a time. A second win result while one is pending does not
            // restart it, but its message has already replaced the saved one, so the later data is
            // shown.
            if (m_aOpenSettleCallBackInfo == null)
                m_aOpenSettleCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 3f, new TimeCallBack.DelegateNormalCallBack(OpenSettleCallBack), TimeCallBack.E_Style.E_Style_Once);
        }

        private void OpenSettleCallBack(object oTarget)
        {
            // Clearing the handle first lets a later win schedule a new timer.
            m_aOpenSettleCallBackInfo = null;
            PersonalDungeonSettleLogic.SetDataAndOpen(
                new RENLABEX.Ui.PersonalDungeonSettleModel(
                    m_sSPersonalDungeonEndInfoMsg20029,
                    m_aPersonalDungeonInfo.aDungeonData.score,
                    m_aPersonalDungeonGradeData));

            
        }

        public void ClearAutoFightState()
        {
            // Sends an on-hook state of false to the server.
            CSyncOnHookStateMsg633 sSyncOnHookStateMsg633 = new CSyncOnHookStateMsg633();
            sSyncOnHookStateMsg633.onHookState = false;
            ATPackage.Instance.SendToServer(sSyncOnHookStateMsg633, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// 首通奖励请求.
        /// </summary>
        public void SendGainPDFirestReward(int gradeId)
        {
            CGainPDFirestRewardMsg20030 aCGainPDFirestRewardMsg20030 = new CGainPDFirestRewardMsg20030();
            aCGainPDFirestRewardMsg20030.gradeId = gradeId;
            ATPackage.Instance.SendToServer(aCGainPDFirestRewardMsg20030, CGameMaster.Instance.NetGame);
        }

        private void HandleGainPDFirestRewardResult(SGainPDFirestRewardResultMsg20031 msg)
        {
            // A false result changes nothing on the client.
            if (msg.result)
            {
                // 显示领取到的物品.
                CPersonalDungeonMainInfo sCurPersonalDungeonGradeData = m_uiPersonalDungeonLogic.CurPersonalDungeonGradeData;
                // The items shown are those in first_reward of the grade selected in the dungeon
                // window, one entry per element.
                if (sCurPersonalDungeonGradeData != null)
                {
                    List<UiGetMulit_ItemLogic.TheItemInfo> showList = new List<UiGetMulit_ItemLogic.TheItemInfo>();
                    int length = sCurPersonalDungeonGradeData.GradeData.first_reward.Length;
                    for (int i = 0; i < length; i++)
                    {
                        UiGetMulit_ItemLogic.TheItemInfo aItemInfo = new UiGetMulit_ItemLogic.TheItemInfo(sCurPersonalDungeonGradeData.GradeData.first_reward[i]);
                        showList.Add(aItemInfo);
                    }
                    
                    MoudlePlay.GetMulit_ItemLogic.Open(showList, 91203465, 90090206, null, null);
                }
                
                // 刷新数据
                if (PersonalDungeonLogic.IsShowing)
                {
                    // Entries are refreshed only while the dungeon window is showing. SetUp with
                    // no argument re-reads that grade's state, the search stops at the first
                    // match, and then listeners are told.
                    for (int i = 0; i < LtPersonalDungeonGradeInfo.Count; i++)
                    {
                        if (LtPersonalDungeonGradeInfo[i].GradeId == PersonalDungeonLogic.CurPersonalDungeonGradeData.GradeId)
                        {
                            LtPersonalDungeonGradeInfo[i].SetUp();
                            break;
                        }
                    }

                    if (EventFirestRewardCallBack != null)
                    {
                        EventFirestRewardCallBack.Invoke();
                    }
                }
                
            }
        }

        private void HandleUpdatePDInfo(SUpdatePDInfoMsg20032 msg)
        {
            // Unlike the model result, there is no zero-id check and no window opening: the info
            // is replaced and listeners are told.
            m_aPersonalDungeonInfo = new CPersonalDungeonInfo();
            m_aPersonalDungeonInfo.SetUp(msg.modelInfo);

            for (int i = 0; i < msg.modelInfo.noteList.Count; i++)
            {
                CPersonalDungeonNodeInfo worldNodeInfo = new CPersonalDungeonNodeInfo();
                m_aPersonalDungeonInfo.AddNode(msg.modelInfo.noteList[i].nodeId, msg.modelInfo.noteList[i].worldId, msg.modelInfo.noteList[i].exWorldId, null, ref worldNodeInfo);
            }

            if (EventDungeonInfoUpdate != null)
            {
                EventDungeonInfoUpdate.Invoke(m_aPersonalDungeonInfo);
            }
        }

        /// <summary>
        /// 再刷一次.
        /// </summary>
        public void SendChallengeAgainMsg()
        {
            CResetPlayPDMsg20033 aCResetPlayPDMsg20033 = new CResetPlayPDMsg20033();
            // Retries the grade saved by OpenPersonalDungeonModel.
            aCResetPlayPDMsg20033.gradeId = CurDungeonGradeData.iId;
            ATPackage.Instance.SendToServer(aCResetPlayPDMsg20033, CGameMaster.Instance.NetGame);
        }

        private void HandleSResetPlayPDResultMsg20034(SResetPlayPDResultMsg20034 msg)
        {
            // A successful reset closes the settlement window if it is showing. A failed reset
            // leaves it open.
            if (msg.result)
            {
                if (PersonalDungeonSettleLogic.IsShowing)
                {
                    PersonalDungeonSettleLogic.Close();
                }
            }
        }

        /// <summary>
        /// 检查玩家是否繁忙.
        /// </summary>
        private bool CheckIsBusy()
        {
            #region 正在护送
            // Both checks show the same notice id. Escort is checked first, so only one notice
            // appears.
            if (MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                MoudlePlay.ShowNotice(90161095, 0);
                return true;
            }
            #endregion

            #region 在队伍中
            if (MoudlePlay.TeamLogic.IsHaveTeam())
            {
                MoudlePlay.ShowNotice(90161095, 0);
                return true;
            }
            #endregion
            return false;
        }
    
    
        /// <summary>
        /// The boss of a personal dungeon is the boss-level NPC sprite that enters its world; its HP
        /// changes are passed on through EventBossPropertyUpdate.
        /// </summary>
        private void OnAddSprite(CSprite aSprite)
        {
            // A sprite is tracked only when it is a boss-level monster that appears while the
            // world has the personal-dungeon world type. A later boss replaces the earlier one.
            CNpcSprite aNpc = aSprite as CNpcSprite;
            if (aNpc != null && aNpc.DataMonster != null && aNpc.DataMonster.eLevel == MonsterData.EType.Boss && IsInPersonalDungeon)
            {
                SetBossSprite(aNpc);
            }
        }

        private void OnRemoveSprite(CSprite aSprite)
        {
            // Only removal of the tracked boss clears the hook. Other removals are ignored.
            if (aSprite != null && aSprite == m_aBossSprite)
            {
                SetBossSprite(null);
            }
        }

        private void SetBossSprite(CNpcSprite aBoss)
        {
            // The old boss's HpCur and hpMax hooks are removed before the field changes, and only
            // then is the new boss hooked, so at most one sprite reports. The event fires even
            // when the boss becomes null, which lets listeners hide boss info.
            if (m_aBossSprite != null)
            {
                m_aBossSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpCur, OnBossHpChange);
                m_aBossSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnBossHpChange);
            }
            m_aBossSprite = aBoss;
            if (m_aBossSprite != null)
            {
                m_aBossSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.HpCur, OnBossHpChange);
                m_aBossSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.hpMax, OnBossHpChange);
            }
            if (EventBossPropertyUpdate != null)
            {
                EventBossPropertyUpdate.Invoke();
            }
        }

        private void OnBossHpChange(float fOld, float fNew)
        {
            // The old and new values are not passed on. Listeners read them back through
            // GetBossCurHp and GetBossAllHp.
            if (EventBossPropertyUpdate != null)
            {
                EventBossPropertyUpdate.Invoke();
            }
        }

        /// <summary>
        /// 是否有BOSS属性.
        /// </summary>
        public bool GetBossPropertyState()
        {
            // True only when a boss is tracked and it has template data.
            return m_aBossSprite != null && m_aBossSprite.TemplateData != null;
        }

        /// <summary>
        /// BOSS的Npc表Id.
        /// </summary>
        public int GetBossId()
        {
            // Returns 0 when no boss is tracked or it has no template data.
            return GetBossPropertyState() ? m_aBossSprite.TemplateData.iId : 0;
        }

        public int GetBossCurHp()
        {
            // The float property is truncated to int, so 1234.9 becomes 1234. Returns 0 without a
            // boss.
            return m_aBossSprite != null ? (int)m_aBossSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HpCur] : 0;
        }

        public int GetBossAllHp()
        {
            // Same truncation as GetBossCurHp, applied to the maximum HP. Returns 0 without a
            // boss.
            return m_aBossSprite != null ? (int)m_aBossSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax] : 0;
        }

        /// <summary>
        /// 是否在个人秘境中
        /// </summary>
        public bool IsInPersonalDungeon
        {
            get { 
                // Reads the current world template directly and tests for world type 25, the same
                // value ChangeWorld uses to open the dungeon main window.
                return m_aMoudlePlay.World.DatWorldTemplate.world_type == 25;
            }
        }
    }
}
