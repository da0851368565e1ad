/*
 * Handles the overseas operation activities: questionnaire, parkour, general activity, love wall
 * and fashion-buy. It registers server response handlers by message id and sends the matching
 * client requests through ATPackage. Most handlers pass the message to a lazily created info
 * object's SetUp, then raise a public System.Action so UI code can refresh. SetMainFunctionState
 * links the activities to main-function entries: it locks or unlocks an entry after checking role
 * level and asking the general activity info whether it owns that function. Register and release
 * methods must be called in pairs with the same handler methods. Release also drops cached data
 * and UI logic so later property reads build fresh objects.
 */
#define USEPACKEDCSVMANAGER

using System;
using System.Collections.Generic;

using LiteCommon;

using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Ui;
using message;
using RENLABEX.Net;



namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {
        #region 海外新问卷
        /// <summary>
        /// Prefix that CommitAnswer puts before a custom option's free text so the server can tell
        /// it apart from option ids; a custom answer "blue" is sent as "CustomOption:blue", while a
        /// normal option with id 3 is sent as "3".
        /// </summary>
        public const string CUSTOMOPTIONMARK = "CustomOption:";

        /// <summary>
        /// Binds each server message id to its handler; the id passed must match the generic
        /// message type. Every line here has a mirror in ReleaseOverseasNewScriptsMsg, and a
        /// handler added to one but not the other stays registered or is never reached.
        /// </summary>
        private void RegisterOverseasNewScriptsMsg()
        {
            ATPackage.Instance.RegistResponseCallback<SActivityQuestionResultMsg20100>(20100, HandlerSActivityQuestionResultMsg20100);
            ATPackage.Instance.RegistResponseCallback<SActivityQuestionSubmitResultMsg20102>(20102, HandlerSActivityQuestionSubmitResultMsg20102);
            ATPackage.Instance.RegistResponseCallback<SActivityQuestionReceiveRewardRstMsg20104>(20104, HandlerSActivityQuestionReceiveRewardRstMsg20104);
            ATPackage.Instance.RegistResponseCallback<SParkourInfoMsg20106>(20106, HandlerSParkourInfoMsg20106);
            ATPackage.Instance.RegistResponseCallback<SGeneralActivityInfoMsg20111>(20111, HandlerSGeneralActivityInfoMsg20111);
            ATPackage.Instance.RegistResponseCallback<SCloseGeneralActivityMsg20112>(20112, HandlerSCloseGeneralActivityMsg20112);
            ATPackage.Instance.RegistResponseCallback<SLoveWallOpenMsg20123>(20123, HandlerSLoveWallOpenMsg20123);
            ATPackage.Instance.RegistResponseCallback<SLoveWallDataMsg20125>(20125, HandlerSLoveWallDataMsg20125);
            ATPackage.Instance.RegistResponseCallback<SLoveWallJoinMsg20127>(20127, HandlerSLoveWallJoinMsg20127);
            ATPackage.Instance.RegistResponseCallback<SLoveWallLikeMsg20129>(20129, HandlerSLoveWallLikeMsg20129);
            ATPackage.Instance.RegistResponseCallback<SLoveWallAssignRoleListResult20131>(20131, HandlerSLoveWallAssignRoleListResult20131);
        }
        /// <summary>
        /// Removes the same method groups added in RegisterOverseasNewScriptsMsg, with the same ids
        /// and types, so each callback is found and unregistered.
        /// </summary>
        private void ReleaseOverseasNewScriptsMsg()
        {
            ATPackage.Instance.UnregistResponseCallBack<SActivityQuestionResultMsg20100>(20100, HandlerSActivityQuestionResultMsg20100);
            ATPackage.Instance.UnregistResponseCallBack<SActivityQuestionSubmitResultMsg20102>(20102, HandlerSActivityQuestionSubmitResultMsg20102);
            ATPackage.Instance.UnregistResponseCallBack<SActivityQuestionReceiveRewardRstMsg20104>(20104, HandlerSActivityQuestionReceiveRewardRstMsg20104);
            ATPackage.Instance.UnregistResponseCallBack<SParkourInfoMsg20106>(20106, HandlerSParkourInfoMsg20106);
            ATPackage.Instance.UnregistResponseCallBack<SGeneralActivityInfoMsg20111>(20111, HandlerSGeneralActivityInfoMsg20111);
            ATPackage.Instance.UnregistResponseCallBack<SCloseGeneralActivityMsg20112>(20112, HandlerSCloseGeneralActivityMsg20112);
            ATPackage.Instance.UnregistResponseCallBack<SLoveWallOpenMsg20123>(20123, HandlerSLoveWallOpenMsg20123);
            ATPackage.Instance.UnregistResponseCallBack<SLoveWallDataMsg20125>(20125, HandlerSLoveWallDataMsg20125);
            ATPackage.Instance.UnregistResponseCallBack<SLoveWallJoinMsg20127>(20127, HandlerSLoveWallJoinMsg20127);
            ATPackage.Instance.UnregistResponseCallBack<SLoveWallLikeMsg20129>(20129, HandlerSLoveWallLikeMsg20129);
            ATPackage.Instance.UnregistResponseCallBack<SLoveWallAssignRoleListResult20131>(20131, HandlerSLoveWallAssignRoleListResult20131);
        } 
        /// <summary>
        /// Drops the questionnaire and parkour data and closes and discards their UI logic objects,
        /// so the next property read builds new ones; general activity, love wall and fashion-buy
        /// state are left as they are.
        /// </summary>
        private void OverseasOperateActivityRelease()
        {
            // With this null, CommitAnswer and AnswerFinish return early and the submit handler
            // ignores replies until a new 20100 message arrives.
            m_questionnaireInfo = null;
            if(m_operateQuestionnaireLogic != null)
            {
                m_operateQuestionnaireLogic.Close();
                m_operateQuestionnaireLogic = null;
            }
            // The ParkourInfo getter builds a new empty CParkourInfo on its next read, so no
            // parkour data outlives a release.
            m_parkourInfo = null;
            if(m_uiParkourLogic != null)
            {
                m_uiParkourLogic.Close();
                m_uiParkourLogic = null;
            }
            if(m_uiParkourRewardDetailLogic != null)
            {
                m_uiParkourRewardDetailLogic.Close();
                m_uiParkourRewardDetailLogic = null;
            }
        }


        private UiOperateQuestionnaireLogic m_operateQuestionnaireLogic = null;
        /// <summary>
        /// Created on first read and reused until OverseasOperateActivityRelease clears it.
        /// </summary>
        public UiOperateQuestionnaireLogic OperateQuestionnaireLogic
        {
            get
            {
                if(m_operateQuestionnaireLogic == null)
                {
                    m_operateQuestionnaireLogic = new UiOperateQuestionnaireLogic(moudlePlay);
                }
                return m_operateQuestionnaireLogic;
            }
        }

        private CQuestionnaireInfo m_questionnaireInfo = null;
        /// <summary>
        /// Unlike ParkourInfo this is not created on demand: it is null before the first 20100
        /// message, after a successful reward claim and after release, so callers must check for
        /// null.
        /// </summary>
        public CQuestionnaireInfo QuestionnaireInfo
        {
            get
            {
                return m_questionnaireInfo;
            }
        }

        /// <summary>
        /// Raised when a questionnaire arrives and again after its reward is claimed, when
        /// QuestionnaireInfo has become null; listeners can read QuestionnaireInfo to decide
        /// whether to show the entrance.
        /// </summary>
        public System.Action EventOperateQuestionnaireEntrance;
        /// <summary>
        /// 处理获取问卷
        /// </summary>
        /// <param name="msg"></param>
        private void HandlerSActivityQuestionResultMsg20100(SActivityQuestionResultMsg20100 msg)
        {
            // An existing info object is reused and only refreshed by SetUp, so references held by
            // the UI stay valid across repeated 20100 messages.
            if(m_questionnaireInfo == null)
            {
                m_questionnaireInfo = new CQuestionnaireInfo();
            }
            m_questionnaireInfo.SetUp(msg);
            if(EventOperateQuestionnaireEntrance != null)
            {
                EventOperateQuestionnaireEntrance();
            }
        }

        /// <summary>
        /// 发送提交
        /// </summary>
        /// <param name="questionInfo"></param>
        public void CommitAnswer(CQuestionInfo questionInfo)
        {
            if(m_questionnaireInfo == null)
            {
                return;
            }
            // One submit carries the answers to a single question: id is the question id and qId
            // the current questionnaire id.
            CActivityQuestionSubmitMsg20101 cmsg = new CActivityQuestionSubmitMsg20101();
            cmsg.id = questionInfo.Id;
            cmsg.answers.Clear();
            cmsg.qId = m_questionnaireInfo.QuestionnaireId;
            // A narrative question sends its typed text as the only entry in answers.
            if(questionInfo.e_QuestionType == E_QuestionType.Narrate)
            {
                cmsg.answers.Add(questionInfo.NarrateAnswer);
            }
            else
            {
                // Otherwise one entry is added per chosen option, in list order: options [id 1
                // chosen, id 2 not chosen, custom "xyz" chosen] give answers ["1",
                // "CustomOption:xyz"]. If nothing is chosen the message is still sent with an
                // empty list.
                for(int i = 0; i < questionInfo.LtOption.Count; i++)
                {
                    if(questionInfo.LtOption[i].Choice)
                    {
                        if(questionInfo.LtOption[i].Custom)
                        {
                            cmsg.answers.Add(CUSTOMOPTIONMARK + questionInfo.LtOption[i].OptionDes);
                        }
                        else
                        {
                            cmsg.answers.Add(questionInfo.LtOption[i].Id.ToString());
                        }
                    }
                }
            }
            // The reply comes back as message 20102 and is handled by
            // HandlerSActivityQuestionSubmitResultMsg20102.
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        public System.Action EventCommitSuccess;
        /// <summary>
        /// 提交回应
        /// </summary>
        /// <param name="msg"></param>
        private void HandlerSActivityQuestionSubmitResultMsg20102(SActivityQuestionSubmitResultMsg20102 msg)
        {
            // Replies that arrive when no questionnaire is loaded are ignored.
            if(m_questionnaireInfo == null)        
            {
                return;
            }
            // A false result changes nothing and raises no event, so the question stays
            // uncommitted and can be submitted again.
            if(msg.result)
            {
                // A questionnaire id mismatch is only logged; the question with msg.id is still
                // marked committed below.
                if(m_questionnaireInfo.QuestionnaireId != msg.qId)
                {
                    BLog.E("问卷id不匹配！！！");
                }
                if(m_questionnaireInfo != null)
                {
                    // SetCommit marks the question named by the server's msg.id, not the one the
                    // UI last sent.
                    m_questionnaireInfo.SetCommit(msg.id);
                }
                if(EventCommitSuccess != null)
                {
                    EventCommitSuccess();
                }
            }
        }

        /// <summary>
        /// 发送问卷完成
        /// </summary>
        public void AnswerFinish()
        {
            if(m_questionnaireInfo == null)
            {
                return;
            }
            // Claims the reward for the whole questionnaire by its id; the result arrives as
            // message 20104.
            CActivityQuestionReceiveRewardMsg20103 cmsg = new CActivityQuestionReceiveRewardMsg20103();
            cmsg.qId = m_questionnaireInfo.QuestionnaireId;
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 处理完成问卷了
        /// </summary>
        /// <param name="msg"></param>
        private void HandlerSActivityQuestionReceiveRewardRstMsg20104(SActivityQuestionReceiveRewardRstMsg20104 msg)
        {
            // On success the questionnaire is dropped, its window closed and the entrance event
            // raised with QuestionnaireInfo now null; a false result leaves everything unchanged.
            if(msg.result)
            {
                m_questionnaireInfo = null;
                // Reading OperateQuestionnaireLogic builds a UI logic object first if none exists,
                // then closes it.
                OperateQuestionnaireLogic.Close();
                if(EventOperateQuestionnaireEntrance != null)
                {
                    EventOperateQuestionnaireEntrance();
                }
            }
        }
        #endregion
        #region 跑酷活动
        private UiParkourMainLogic m_uiParkourLogic = null;
        private UiParkourRewardDetailLogic m_uiParkourRewardDetailLogic = null;

        /// <summary>
        /// Created on first read and discarded by OverseasOperateActivityRelease.
        /// </summary>
        public UiParkourMainLogic ParkourMainUiLogic
        {
            get
            {
                if(m_uiParkourLogic == null)
                {
                    m_uiParkourLogic = new UiParkourMainLogic(moudlePlay);
                }
                return m_uiParkourLogic;
            }
        }

        public UiParkourRewardDetailLogic ParkourRewardDetailUiLogic
        {
            get
            {
                if(m_uiParkourRewardDetailLogic == null)
                {
                    m_uiParkourRewardDetailLogic = new UiParkourRewardDetailLogic(moudlePlay);
                }
                return m_uiParkourRewardDetailLogic;
            }
        }

        public System.Action EventReceiveParkourInfo;
        private CParkourInfo m_parkourInfo = null;
        /// <summary>
        /// Never returns null: an empty CParkourInfo is built on first read, so handlers and UI can
        /// call it without a null check.
        /// </summary>
        public CParkourInfo ParkourInfo
        {
            get
            {
                if(m_parkourInfo == null)
                {
                    m_parkourInfo = new CParkourInfo();
                }
                return m_parkourInfo;
            }
        }

        /// <summary>
        /// The request carries no fields; the server answers with message 20106.
        /// </summary>
        public void SendParkourInfoMsg()
        {
            CParkourInfoMsg20105 cmsg = new CParkourInfoMsg20105();
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        private void HandlerSParkourInfoMsg20106(SParkourInfoMsg20106 msg)
        {
            // An activityId of 0 locks the parkour entry and returns early, so the stored
            // ParkourInfo keeps its old data and EventReceiveParkourInfo is not raised.
            if(msg.activityId == 0)
            {
                SetMainFunctionState(79000270, false);
                return;
            }
            // Data is filled in before the entry is opened and listeners are told, so a listener
            // reading ParkourInfo sees the new values; the open request can still be refused by
            // SetMainFunctionState's level and general-activity checks.
            ParkourInfo.SetUp(msg);
            SetMainFunctionState(79000270, true);
            if(EventReceiveParkourInfo != null)
            {
                EventReceiveParkourInfo();
            }
        }
        #endregion


        #region 活动中通用后端传送
        private CGeneralActivityInfo m_GeneralActivityInfo = null;
        /// <summary>
        /// Created on first read; note that SetMainFunctionState reads the backing field, so it
        /// only consults the general activity after this getter or message 20111 has created it.
        /// </summary>
        public CGeneralActivityInfo GeneralActivityInfo
        {
            get
            {
                if(m_GeneralActivityInfo == null)
                {
                    m_GeneralActivityInfo = new CGeneralActivityInfo();
                }
                return m_GeneralActivityInfo;
            }
        }
        private UiGeneralActivityLogic m_UiGeneralActivityLogic = null;
        /// <summary>
        /// Created on first read; the close handler uses the backing field so it does not create
        /// one just to close it.
        /// </summary>
        public UiGeneralActivityLogic GeneralActivityUiLogic
        {
            get
            {
                if(m_UiGeneralActivityLogic == null)
                {
                    m_UiGeneralActivityLogic = new UiGeneralActivityLogic(moudlePlay);
                }
                return m_UiGeneralActivityLogic;
            }
        }
        public System.Action EventUpdateGeneralButtonState;
        /// <summary>
        /// After SetUp, a null TemplateData means nothing else happens. Otherwise the list overload
        /// of SetMainFunctionState runs over the template's function ids first, then one of two
        /// entries is opened depending on if_holi.
        /// </summary>
        private void HandlerSGeneralActivityInfoMsg20111(SGeneralActivityInfoMsg20111 msg)
        {
            GeneralActivityInfo.SetUp(msg);
            if(GeneralActivityInfo.TemplateData == null)
            {
                return;
            }
            SetMainFunctionState(GeneralActivityInfo.TemplateData.GetFunctionId());
            // if_holi equal to 1 selects entry 79000275; any other value selects 79000274. The
            // close handler must use the same rule to lock the same entry.
            if(GeneralActivityInfo.TemplateData.if_holi == 1)
            {
                SetMainFunctionState(79000275, true);
            }
            else
            {
                SetMainFunctionState(79000274, true);
            }
        }

        /// <summary>
        /// Does nothing if no general activity was set up. Otherwise it locks the entry that the
        /// open handler chose by if_holi and closes the window only if it exists and is showing.
        /// GeneralActivityInfo itself is kept, not cleared.
        /// </summary>
        private void HandlerSCloseGeneralActivityMsg20112(SCloseGeneralActivityMsg20112 msg)
        {
            if(m_GeneralActivityInfo == null || m_GeneralActivityInfo.TemplateData == null)
            {
                return;
            }
            if(GeneralActivityInfo.TemplateData.if_holi == 1)
            {
                SetMainFunctionState(79000275, false);
            }
            else
            {
                SetMainFunctionState(79000274, false);
            }
            if(m_UiGeneralActivityLogic != null && m_UiGeneralActivityLogic.IsShowing)
            {
                m_UiGeneralActivityLogic.Close();
            }
        }

        /// <summary>
        /// Looks up the entry; if none exists nothing happens and no event is raised. A requested
        /// open is turned off when open_level is above the role level: with open_level 20 and
        /// RoleLevel 15 the entry stays locked even if bOpen is true. The general activity is then
        /// told the resulting state; if it returns true it has taken over this function, so the
        /// entry is locked here and EventUpdateGeneralButtonState is raised.
        /// EventUpdateMainFunction is raised after every lock or unlock.
        /// </summary>
        public void SetMainFunctionState(int functionId, bool bOpen)
        {
            CMainFuncinfo mainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(functionId);
            if(mainFuncinfo != null)
            {
                if(mainFuncinfo.MainFuncData.open_level > moudlePlay.RoleInfo.RoleLevel)
                {
                    bOpen = false;
                }

                // The general activity receives the level-adjusted state, not the caller's
                // original bOpen.
                if(m_GeneralActivityInfo != null && m_GeneralActivityInfo.SetFunctionOpenState(functionId, bOpen))
                {
                    bOpen = false;
                    if(EventUpdateGeneralButtonState != null)
                    {
                        EventUpdateGeneralButtonState();
                    }
                }

                if(bOpen)
                {
                    mainFuncinfo.SetUnLock(functionId);
                }
                else
                {
                    mainFuncinfo.SetLock();
                }
                if(CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction();
                }
            }
        }
        /// <summary>
        /// For each id that has an entry, the entry's current state is handed to the general
        /// activity, and the entry is locked when it returns true. This overload never unlocks,
        /// skips the role-level check and does not raise EventUpdateGeneralButtonState.
        /// EventUpdateMainFunction is raised once after the loop, even for an empty list.
        /// </summary>
        public void SetMainFunctionState(List<int> arrFunctionId)
        {
            for(int i = 0; i < arrFunctionId.Count; i++)
            {
                CMainFuncinfo mainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(arrFunctionId[i]);
                if(mainFuncinfo != null && m_GeneralActivityInfo != null && m_GeneralActivityInfo.SetFunctionOpenState(mainFuncinfo.MainFuncId, mainFuncinfo.MainFuncState))
                {
                    mainFuncinfo.SetLock();
                }
            }

            if(CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction();
            }
        }
        #endregion

        #region 活动中表白墙
        #region 逻辑层
        private CConfessionWallInfo m_ConfessionWallInfo = null;
        /// <summary>
        /// Created on first read; the open, data and like handlers all write into this one object
        /// through SetUp.
        /// </summary>
        public CConfessionWallInfo ConfessionWallInfo
        {
            get
            {
                if(m_ConfessionWallInfo == null)
                {
                    m_ConfessionWallInfo = new CConfessionWallInfo();
                }
                return m_ConfessionWallInfo;
            }
        }

        private CConfessionAtFriendInfo m_ConfessionAtFriendInfo = null;
        /// <summary>
        /// Created on first read and filled by the assign-role-list reply 20131.
        /// </summary>
        public CConfessionAtFriendInfo ConfessionAtFriendInfo
        {
            get
            {
                if(m_ConfessionAtFriendInfo == null)
                {
                    m_ConfessionAtFriendInfo = new CConfessionAtFriendInfo();
                }
                return m_ConfessionAtFriendInfo;
            }
        }
        #endregion

        #region UI资源加载
        private UiConfessionWallLogic m_ConfessionWallUiLogic = null;
        /// <summary>
        /// Each UI logic object in this region is created on first read with moudlePlay and then
        /// reused.
        /// </summary>
        public UiConfessionWallLogic ConfessionWallUiLogic
        {
            get
            {
                if(m_ConfessionWallUiLogic == null)
                {
                    m_ConfessionWallUiLogic = new UiConfessionWallLogic(moudlePlay);
                }
                return m_ConfessionWallUiLogic;
            }
        }
        private UiConfessionWallAtFriendLogic m_ConfessionWallAtFriendUiLogic = null;
        public UiConfessionWallAtFriendLogic ConfessionWallAtFriendUiLogic
        {
            get
            {
                if(m_ConfessionWallAtFriendUiLogic == null)
                {
                    m_ConfessionWallAtFriendUiLogic = new UiConfessionWallAtFriendLogic(moudlePlay);
                }
                return m_ConfessionWallAtFriendUiLogic;
            }
        }
        private UiConfessionLogic m_ConfessionUiLogic = null;
        public UiConfessionLogic ConfessionUiLogic
        {
            get
            {
                if(m_ConfessionUiLogic == null)
                {
                    m_ConfessionUiLogic = new UiConfessionLogic(moudlePlay);
                }
                return m_ConfessionUiLogic;
            }
        }
        private UiConfessionRewardLogic m_ConfessionRewardUiLogic = null;
        public UiConfessionRewardLogic ConfessionRewardUiLogic
        {
            get
            {
                if(m_ConfessionRewardUiLogic == null)
                {
                    m_ConfessionRewardUiLogic = new UiConfessionRewardLogic(moudlePlay);
                }
                return m_ConfessionRewardUiLogic;
            }
        }
        #endregion

        #region 消息逻辑
        private void HandlerSLoveWallOpenMsg20123(SLoveWallOpenMsg20123 msg)
        {
            // SetUp runs for any id other than 0, including -1. The entry is locked only for -1:
            // id 0 opens the entry without loading data, and id -1 loads data but locks the entry.
            if(msg.id != 0)
            {
                ConfessionWallInfo.SetUp(msg);
            }
            SetMainFunctionState(79000276, msg.id != -1);
        }

        /// <summary>
        /// Number of wall entries asked for in each page request.
        /// </summary>
        private const int ConfessionWallRequestNum = 16;
        public void SendCLoveWallDataMsg20124(E_ConfessionWallTagType eConfessionWallTagType)
        {
            CLoveWallDataMsg20124 cmsg = new CLoveWallDataMsg20124();
            cmsg.type = (int)eConfessionWallTagType;
            // Asking again for the tab already held continues after the entries loaded so far:
            // with 32 entries loaded, startIndex is 32 and endIndex 48. Switching tabs starts
            // again at 0 to 16. The stored tab and list change only when the reply's SetUp runs,
            // so two requests sent before a reply ask for the same range.
            if(ConfessionWallInfo.ConfessionWallTagType == eConfessionWallTagType)
            {
                cmsg.startIndex = ConfessionWallInfo.LtConfessionTagInfo.Count;
                cmsg.endIndex = cmsg.startIndex + ConfessionWallRequestNum;
            }
            else
            {
                cmsg.startIndex = 0;
                cmsg.endIndex = ConfessionWallRequestNum;
            }
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        public System.Action<E_ConfessionWallTagType> EventRefreshConfessionWall;
        private void HandlerSLoveWallDataMsg20125(SLoveWallDataMsg20125 msg)
        {
            // The tab passed to listeners is the one stored by SetUp, not the one used in the
            // request.
            ConfessionWallInfo.SetUp(msg);
            if(EventRefreshConfessionWall != null)
            {
                EventRefreshConfessionWall(ConfessionWallInfo.ConfessionWallTagType);
            }
        }

        public System.Action EventConfessionSuccess;
        /// <summary>
        /// atIds gets each friend's RoleId in list order; a null or empty list sends none.
        /// </summary>
        public void SendCLoveWallJoinMsg20126(int txtId, List<CAtRoleInfo> arrAtFriend = null)
        {
            CLoveWallJoinMsg20126 cmsg = new CLoveWallJoinMsg20126();
            cmsg.txtId = txtId;
            if(arrAtFriend != null)
            {
                for(int i = 0; i < arrAtFriend.Count; i++)
                {
                    cmsg.atIds.Add(arrAtFriend[i].RoleId);
                }
            }
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// The reply's contents are not read; EventConfessionSuccess is raised for every 20127
        /// message received.
        /// </summary>
        private void HandlerSLoveWallJoinMsg20127(SLoveWallJoinMsg20127 msg)
        {
            if(EventConfessionSuccess != null)
            {
                EventConfessionSuccess();
            }
        }

        public System.Action EventRefreshConfessionTagGiveALikeState;
        /// <summary>
        /// Likes the wall entry with this uuid; the reply 20129 updates ConfessionWallInfo through
        /// SetUp.
        /// </summary>
        public void SendCLoveWallLikeMsg20128(string uuid)
        {
            CLoveWallLikeMsg20128 cmsg = new CLoveWallLikeMsg20128();
            cmsg.uuid = uuid;
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// SetUp stores the like result before listeners are told, so they read the updated state.
        /// </summary>
        private void HandlerSLoveWallLikeMsg20129(SLoveWallLikeMsg20129 msg)
        {
            ConfessionWallInfo.SetUp(msg);
            if(EventRefreshConfessionTagGiveALikeState != null)
            {
                EventRefreshConfessionTagGiveALikeState();
            }
        }

        /// <summary>
        /// The request carries no fields; the role list comes back as message 20131.
        /// </summary>
        public void SendCLoveWallAssignRoleList20130()
        {
            CLoveWallAssignRoleList20130 cmsg = new CLoveWallAssignRoleList20130();
            ATPackage.Instance.SendToServer(cmsg, moudlePlay.Master.NetGame, null);
        }

        public System.Action EventRefreshConfessionAtFriendInfo;
        /// <summary>
        /// SetUp fills ConfessionAtFriendInfo before EventRefreshConfessionAtFriendInfo is raised.
        /// </summary>
        private void HandlerSLoveWallAssignRoleListResult20131(SLoveWallAssignRoleListResult20131 msg)
        {
            ConfessionAtFriendInfo.SetUp(msg);
            if(EventRefreshConfessionAtFriendInfo != null)
            {
                EventRefreshConfessionAtFriendInfo();
            }
        }
        #endregion

        #endregion

        #region 赛车扭蛋
        public SResponseFashionBuyMsg2460 FashionBuyData
        { get; private set; }


        /// <summary>
        /// Set to null in UnRegistFashionBuyMsg, so subscribers must attach again after the
        /// fashion-buy messages are registered again.
        /// </summary>
        public System.Action<int, int, int> RefreshFashionBuyStateNotify = null;

        /// <summary>
        /// Also cleared in UnRegistFashionBuyMsg.
        /// </summary>
        public System.Action OpenFashionBuyWindowNofity = null;

        //打开购买界面
        private CRequestFashionBuyMsg2459 request2459= new CRequestFashionBuyMsg2459();

        /// <summary>
        /// Each call sends the same request2459 instance; the answer is handled by the 2460
        /// callback registered in RegistFashionBuyMsg.
        /// </summary>
        public void GetFashionBuyMsg2460()
        {
            ATPackage.Instance.SendToServer(request2459, moudlePlay.Master.NetGame, null);
        }

        //购买
        private CBuyFashionOnFashionBuyActMsg2461 request2461 = new CBuyFashionOnFashionBuyActMsg2461();


        private UiFashionBuyLogic uiFashionBuyLogic = null;
        public UiFashionBuyLogic UiFashionBuy
        {
            get
            {
                if(uiFashionBuyLogic == null)
                {
                    uiFashionBuyLogic = new UiFashionBuyLogic(moudlePlay);
                }
                return uiFashionBuyLogic;
            }
        }

        private const int fashionBuyFunctionId = 79000237;

        /// <summary>
        /// Must be paired with UnRegistFashionBuyMsg. A second call without unregistering adds
        /// OnCoinChanged to EventCoinNumChanged again, because a C# multicast delegate keeps
        /// duplicate entries.
        /// </summary>
        private void RegistFashionBuyMsg()
        {
            ATPackage.Instance.RegistResponseCallback<SResponseFashionBuyMsg2460>(2460, OnReciveSResponseFashionBuyMsg2460);
            ATPackage.Instance.RegistResponseCallback<SFashionBuyActbuyStateUpdateMsg2462>(2462, OnReciveSFashionBuyActbuyStateUpdateMsg2462);

            moudlePlay.EventCoinNumChanged += OnCoinChanged;
        }

        /// <summary>
        /// Undoes RegistFashionBuyMsg with the same method groups and also clears the two notify
        /// delegates, which RegistFashionBuyMsg does not set.
        /// </summary>
        private void UnRegistFashionBuyMsg()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseFashionBuyMsg2460>(2460, OnReciveSResponseFashionBuyMsg2460);
            ATPackage.Instance.UnregistResponseCallBack<SFashionBuyActbuyStateUpdateMsg2462>(2462, OnReciveSFashionBuyActbuyStateUpdateMsg2462);

            RefreshFashionBuyStateNotify = null;

            OpenFashionBuyWindowNofity = null;

            moudlePlay.EventCoinNumChanged -= OnCoinChanged;
        }

        #endregion

        private CGameMaster themaster;
        private float timeSpace;
        private bool bServerOpenAllEnd;
        private float timeSpaceMerge;
        private bool bServerMergeAllEnd;
        private SResponseOperation1262 theCurMessage;
        public System.Action RedPointAction;
        public System.Action<bool> RefreshTheRewardOrderFinish;
        public System.Action<bool, int, int, int> GetRewardNotice;
        public System.Action<OperationActivityInfo, bool> RefreshTheSmallAcitivities;
        /// <summary>
        /// These three lists start empty rather than null, so they can be read before any data is
        /// loaded.
        /// </summary>
        private List<OperationActivityInfo> LT_ServerOpenOperateInfo = new List<OperationActivityInfo>();
        private List<OperationActivityInfo> LT_ServerMergeOperateInfo = new List<OperationActivityInfo>();
        private List<OperationActivityInfo> LT_RegularOperateInfo = new List<OperationActivityInfo>();
        private string theActiveVerion_cache;
        private List<string> theAllFile_NeedDownload = new List<string>();
        private const string theActivityCSVData = "activity.data";
        private const string theActivityLibCSVData = "activity_library.data";
        /// <summary>
        /// Built once per instance as the persistent data folder, then "OperateActivity", with the
        /// platform separator before and after it; with persistentDataPath "/files" on a "/"
        /// platform it is "/files/OperateActivity/".
        /// </summary>
        private string theCSVSaveFilePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + "OperateActivity" + System.IO.Path.DirectorySeparatorChar;
        /// <summary>
        /// Created once and held for the life of this object.
        /// </summary>
        private System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        public System.Action<bool> theDataLoadFinish;
        private bool m_bHaveFirstLoadOperatData;
        private UiDrawResultLogic mDrawResultLogic;
        public System.Action<int> RefreshDrawNoity;
        private const int DrawDataId = 99000101;
        private float fCDTime;
        private bool bNeedUpdateDrawCD;
        public System.Action OnDrawCDEndNofity;
        private bool bShowDrawRedPoint;
        public System.Action ShowSevenDayUINotify;
        public System.Action<int, int, int> RefreshSevenDayGetAwardNotify;
        public System.Action<int> RefreshSevenDayRedPoint;
        public System.Action<int> RefreshPercentNotify;
        /// <summary>
        /// Unlike dic_Periodicitys below, this dictionary is not created here and is null until
        /// assigned.
        /// </summary>
        public Dictionary<int, CDailyTargetInfo> dic_7DaysTarget;
        /// <summary>
        /// Also left null until assigned.
        /// </summary>
        private List<CTargetGiftInfo> lt7DaysGift;
        public System.Action<List<int>> RefreshTargetStateNotify;
        private int mSevenDayTimer;
        /// <summary>
        /// Both periodicity dictionaries start empty, not null.
        /// </summary>
        public Dictionary<int, CPeriodicityTargetInfo> dic_Periodicitys = new Dictionary<int, CPeriodicityTargetInfo>();
        public Dictionary<int, CPeriodicityTargetLibInfo> dic_PeriodicityLibs = new Dictionary<int, CPeriodicityTargetLibInfo>();
        public System.Action ShowPeriodicityUINotify;
        public System.Action<int, int, int> RefreshPeriodicityGetAwardNotify;
        public System.Action<int> RefreshPeriodicityRedPoint;
        public System.Action<List<int>> RefreshPeriodicityTargetStateNotify;
        public List<int> lt_Btnlists = new List<int>();
        public Dictionary<int, CDailyTargetInfo> dic_Periodicity = new Dictionary<int, CDailyTargetInfo>();
        public System.Action<int> EventClickPlay;
        public long FreePlayCountDownTime;
        private float fFreeTimeCDCounting;
        public bool bLuckWheelFinished;
        private DateTime LuckWheelEndTime;
        private bool bFreedPlayLuckWheel;
        public SuperVipData superVipData;
        private CChaseDragonActivityInfo m_aServerOpenInfo = new CChaseDragonActivityInfo();
        private CChaseDragonActivityInfo m_aRegularInfo = new CChaseDragonActivityInfo();
        private CChaseDragonActivityInfo m_aServerMergeInfo = new CChaseDragonActivityInfo();
        public System.Action EventRefreshDragonDataNotify;
        public System.Action EventRefreshDragonAwardNotify;
        public int nNewServerRank;
        public int nNewServerRankCountDown;
        public System.Action EventNewServerRankInfoRefresh;
        public System.Action<List<CSingleGroupInfo>> EventRecieveGroupBuyListNotify;
        public System.Action<int, CUpdateGroupInfo> EventRecieveGroupBuyBuyResultNotify;
        /// <summary>
        /// Array with two slots, created once with this object.
        /// </summary>
        private string[] cacheStrings = new string[2];
        private bool bHaveServerOpenAward;
        private bool bHaveServerMergeAward;
        private bool bHaveRegularityAward;
        /// <summary>
        /// Constant value 600.
        /// </summary>
        private const float fConstTimerTime = 600f;
        private float fCheckTimerTime;
        private bool bNeedCheck;
        public const int ZeroBuyFunctionID = 79000189;
        private UiOperateZeroBuyLogic m_UiZeroBuyLogic;
        private object zerobuytcobj;
        private const int UpdateZeroBuyIntervalSeconds = 30;
        public System.Action<CZeroBuyData> EventRefreshZeroBuyStateNotify;
        private bool IsOpendZeroBuyWindow;
        public System.Action EventRefreshBoxChainUINotify;
        private UiOperateBoxChainLogic boxChainLogic;
        public System.Action EventRecieveDirectPurchasingListNotify;
        private List<DirectPurchasingData> m_ltDirectPurchasingData;
        public System.Action<bool, int> EventRecieveDirectPurchasingResultNotify;
        public System.Action<bool> EventRecieveUpdateDirectPurchasing;
        public System.Action EventCelebrationInfoRefresh;
        public System.Action EventCele1InfoRefresh;
        public System.Action EventCele2InfoRefresh;
        public System.Action EventCele3InfoRefresh;
        public System.Action EventCele4InfoRefresh;
        public System.Action EventCele5InfoRefresh;
        public System.Action<CeleRechargeInfo> EventAccumRechargeSuccess;
        public System.Action<Cele5ConfigInfo> EventGetGradeRewardSuccess;
        public System.Action EventCloseCelebration;
        public System.Action EventYlylcdInfoRefresh;
        public System.Action EventUseDrawCardCallBack;
        public System.Action EventGetRewardCallBack;
        public System.Action EventTreasureInfoRefresh;
        public System.Action EventSmashEggInfoRefresh;
        public System.Action<List<IdAndIntValue>, List<int>> EventSmashEggCallBack;
        public System.Action EventRefershEggsCallBack;
        public System.Action EventUpdateScore;
        public System.Action EventUpdateLog;
        public System.Action EventRefreshReturnUI;
        public System.Action EventBindCallBack;
        public System.Action EventRefreshBackflowRedPoint;
        public System.Action EventUpdateRecallInfo;
    }
}
