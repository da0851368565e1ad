/*
 * Runs the client side of a union party event. The constructor hooks two union-logic events and
 * seven server messages by number. Each handler writes into one shared CUnionPartyBuildInfo and
 * then sends a MessageDispatcher message so open windows can refresh. Message 815 runs Start,
 * which clears old state through ResetData before marking the party open. Update then swaps the
 * main party window for a timed notice, and back, as the player leaves or enters the party area.
 * Question messages arm one logic timer whose id lives in m_nTimerId, and Release undoes every
 * registration and deletes that timer.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using System;

namespace RENLABEX.Game
{
    public class CUnionPartyBuild
    {
        /// <summary>
        /// Shared state that every handler reads and writes; it is created once in the constructor,
        /// reset in place by ResetData, and set to null only by Release.
        /// </summary>
        CUnionPartyBuildInfo m_aPartyInfo;

        private UnionActivityData m_AUnionActivityData;

        private CLogicUnion m_aUnionLogic;

        /// <summary>
        /// Ask box for the current question, reused across questions while non-null; ResetData,
        /// CloseParty and the question-end timer all close it and set the field back to null.
        /// </summary>
        private UiMessageBoxLogic m_aQuesetionNoticUI;

        /// <summary>
        /// Main party window, created by Update the first time the player stands in the party area,
        /// and closed on leaving the area, leaving the union, a battle-server event or CloseParty.
        /// </summary>
        private UiUnionPartyMainWndLogic m_aPartyMainUI;

        public int m_nActivityId;

        /// <summary>
        /// Vitality list taken from the end message and held until ReplaceLastVitalityInfo copies
        /// it into PartyInfo; ResetData sets it back to null.
        /// </summary>
        private CUnionPartyBuildInfo.CVitalityInfo m_aVitalityInfoTmp;

        /// <summary>
        /// Becomes true once message 854 has filled LastVitalityInfo, after which
        /// RequestPartyLastVitalityInfo sends nothing; no code in this class sets it back to false.
        /// </summary>
        private bool m_bRequestLastVitality;

        public CUnionPartyBuildInfo PartyInfo
        {
            get
            {
                return m_aPartyInfo;
            }
        }

        #region 队伍信息
        private void TryInitPartyInfo()
        {
            m_aPartyInfo = new CUnionPartyBuildInfo(UnionConfigData.GetData());
        }
        #endregion

        /// <summary>
        /// Id of the question-end timer, or -1 when none is armed; every path that arms or clears
        /// it deletes the old id first, so this class keeps at most one such timer pending.
        /// </summary>
        private int m_nTimerId = -1;

        /// <summary>
        /// Party state is built before any hook is added, so the first callback already has a
        /// PartyInfo to write into; each registration here is undone in Release.
        /// </summary>
        public CUnionPartyBuild(CLogicUnion aLogic)
        {
            m_aUnionLogic = aLogic;
            TryInitPartyInfo();
            m_aUnionLogic.EventUpdateUnionActiveMsg += OnUpdateUnionActive;
            m_aUnionLogic.MoudlePlay.EventBattleServer += BattleServer;


            ATPackage.Instance.RegistResponseCallback<BOpenUnionPartyMsg815>(815, HandleUnionPartyOpen);
            ATPackage.Instance.RegistResponseCallback<SEndPartyMsg821>(821, HandleUnionPartyEnd);
            ATPackage.Instance.RegistResponseCallback<SUnionPartyActiveListMsg817>(817, HandleUnionCurVitalityInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<SLastPartyActiveResultListMsg854>(854, HandleUnionLastVitalityInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<SUnionPartyQuestionMsg820>(820, HandleUnionQuesetionUpdate);
            ATPackage.Instance.RegistResponseCallback<SUpdateBonfireInfoMsg819>(819, HandleUnionInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<SPartyQuestionResultMsg855>(855, HandleQuesetionResult);

	
        }
        /// <summary>
        /// Removes the constructor's hooks and deletes any pending question timer, then drops the
        /// party info and union logic, so the instance is not meant to be used afterwards.
        /// </summary>
        public void Release()
        {
            m_aUnionLogic.EventUpdateUnionActiveMsg -= OnUpdateUnionActive;
            m_aUnionLogic.MoudlePlay.EventBattleServer -= BattleServer;

            ATPackage.Instance.UnregistResponseCallBack<BOpenUnionPartyMsg815>(815, HandleUnionPartyOpen);
            ATPackage.Instance.UnregistResponseCallBack<SEndPartyMsg821>(821, HandleUnionPartyEnd);
            ATPackage.Instance.UnregistResponseCallBack<SUnionPartyActiveListMsg817>(817, HandleUnionCurVitalityInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SLastPartyActiveResultListMsg854>(854, HandleUnionLastVitalityInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SUnionPartyQuestionMsg820>(820, HandleUnionQuesetionUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateBonfireInfoMsg819>(819, HandleUnionInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateBonfireInfoMsg819>(819, HandleUnionInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SPartyQuestionResultMsg855>(855, HandleQuesetionResult);

            CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(m_nTimerId);
            m_nTimerId = -1;
            m_aPartyInfo = null;
            m_aUnionLogic = null;
        }

        /// <summary>
        /// Marks the party closed and hides the main window; with Open false, Update returns early
        /// and will not reopen the window until a new start message sets Open again.
        /// </summary>
        void BattleServer(bool IsEnter)
        {
            if (m_aPartyInfo!=null)
            {
                m_aPartyInfo.Open = false;
                if (m_aPartyMainUI != null && m_aPartyMainUI.IsShowing)
                {
                    m_aPartyMainUI.Close();
                }
            }
            
        }

        /// <summary>
        /// Only activity records whose id equals 6 are stored, so records for other union
        /// activities never replace UnionActivityInfo.
        /// </summary>
        private void OnUpdateUnionActive(CUnionActivityInfo aActivityInfo)
        {
            if (aActivityInfo.ActivityData.iId == 6)
            {
                m_aPartyInfo.UnionActivityInfo = aActivityInfo;
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_ActivityStateChange, null);
            }
        }

        private void HandleUnionPartyOpen(BOpenUnionPartyMsg815 obj)
        {
            Start(obj);
        }

        private void HandleUnionPartyEnd(SEndPartyMsg821 obj)
        {
            End(obj);
        }

        /// <summary>
        /// Replaces the current vitality list with a new object and hands that same object to
        /// listeners.
        /// </summary>
        private void HandleUnionCurVitalityInfoUpdate(SUnionPartyActiveListMsg817 obj)
        {
            m_aPartyInfo.CurVitalityInfo = new CUnionPartyBuildInfo.CVitalityInfo(obj.unionPartyActiveInfo);
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_CurVitalityInfoUpdate, m_aPartyInfo.CurVitalityInfo);
        }

        /// <summary>
        /// Stores the previous party's ranking and sets the flag that stops
        /// RequestPartyLastVitalityInfo from asking again.
        /// </summary>
        private void HandleUnionLastVitalityInfoUpdate(SLastPartyActiveResultListMsg854 obj)
        {
            m_bRequestLastVitality = true;
            m_aPartyInfo.LastVitalityInfo = new CUnionPartyBuildInfo.CVitalityInfo(obj.lastPartyActiveRankInfo);
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_LastVitalityInfoUpdate, m_aPartyInfo.LastVitalityInfo);
        }

        /// <summary>
        /// Wraps the question id and end time; SetCurQuesetion then stores it, shows prompts and
        /// arms the end timer.
        /// </summary>
        private void HandleUnionQuesetionUpdate(SUnionPartyQuestionMsg820 obj)
        {
            CUnionPartyBuildInfo.CUnionPartyQuestion aQuestion = new CUnionPartyBuildInfo.CUnionPartyQuestion(obj.questionId, obj.endTime);
            SetCurQuesetion(aQuestion);
        }

        /// <summary>
        /// Each entry carries a bonfire index and its cooldown end, and they are applied one at a
        /// time, so listeners receive one update per bonfire.
        /// </summary>
        private void HandleUnionInfoUpdate(SUpdateBonfireInfoMsg819 obj)
        {
            for (int i = 0; i < obj.fireCD.Count; i++)
            {
                SetBonfireCD(obj.fireCD[i].index, obj.fireCD[i].fireCD);
            }
        }

        private void HandleQuesetionResult(SPartyQuestionResultMsg855 obj)
        {
            if (obj.result)
            {
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_QuesetionResult, true);
            }
            else
            {
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_QuesetionResult, false);
            }
        }

        /// <summary>
        /// Any index at or beyond the bonfire array length is dropped: with 3 bonfires, index 3 is
        /// skipped. An accepted entry dispatches the updated bonfire object itself.
        /// </summary>
        void SetBonfireCD(int nId, int nCdEnd)
        {
            if (nId >= m_aPartyInfo.Bonfires.Length)
            {
                return;
            }
            m_aPartyInfo.Bonfires[nId].CDEndTime = nCdEnd;

            Singleton<MessageDispatcher>.Instance.DispatchMessage(
                    E_DISPATCHMSG.Function_Union_Party_BonfireCDUpdate, m_aPartyInfo.Bonfires[nId]);
        }


        /// <summary>
        /// Returns true only when the player controller and party info exist, the player is in a
        /// union, the world is loaded, its template id equals 32000011, and PartyInfo.InRange
        /// accepts the player's position. Start and Update use it to choose between the party
        /// window and a notice.
        /// </summary>
        public bool InPartyArea()
        {
            CWorldPlay aWorld = m_aUnionLogic.MoudlePlay.World;
            CPlayerController aPlayer = aWorld.SelfController;
            if (aPlayer == null || m_aPartyInfo == null)
            {
                return false;
            }

            if (!m_aUnionLogic.InUnion())
            {
                return false;
            }

            //同一场景
            if (!aWorld.IsWorldLoaded || aWorld.DatWorldTemplate.iId !=32000011 || !m_aPartyInfo.InRange(aPlayer.Position))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// On confirm the box closes only when GotoPartyArea returns true, so a refused trip leaves
        /// the question on screen.
        /// </summary>
        void OpenPartyStart()
        {
            UiMessageBoxLogic aUiMsg = new UiMessageBoxLogic();
            aUiMsg.OpenAskBox(CTools.GetTextByStrID(90095345), CTools.GetTextByStrID(90095695), 
                delegate
                {
                    if(GotoPartyArea())
                    {
                        aUiMsg.Close();
                    }
                }
                );
            return;
        }
        /// <summary>
        /// ResetData must run first: it ends in CloseParty, which sets Open to false, so Open is
        /// set only after it. OpenEndTime is then handled as an end time in whole server seconds.
        /// </summary>
        public void Start(BOpenUnionPartyMsg815 msg)
        {
           

            ResetData();
            m_aPartyInfo.Open = true;
            m_aPartyInfo.OpenEndTime = msg.partyResidueTime;

            if (!InPartyArea())
            {
                // Remaining seconds shown by the notice, e.g. OpenEndTime 1000 and CurServerTimeMS
                // 940500 give 1000 - 940 = 60. Inside the area no notice is added, because Update
                // opens the window instead.
                int aResidue = m_aPartyInfo.OpenEndTime - (int)(CGameMaster.Instance.MoudlePlay.Master.CurServerTimeMS / 1000);
                CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Party, () =>
                {
                    OpenPartyStart();
                }, false
                , aResidue);
            }

            //公会广播
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendChatOnlyDisplay(E_ChannelType.Family, 
                CTools.GetTextByStrID(90095695));

            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_Start, null);
        }


        /// <summary>
        /// Closes the question box only if it is showing, and closes the main window whenever it
        /// exists. It then removes the party notice and clears Open before listeners get the end
        /// message.
        /// </summary>
        public void CloseParty()
        {
            if (m_aQuesetionNoticUI != null && m_aQuesetionNoticUI.IsShowing)
            {
                m_aQuesetionNoticUI.Close();
                m_aQuesetionNoticUI = null;
            }
            if (m_aPartyMainUI != null)
            {
                m_aPartyMainUI.Close();
                m_aPartyMainUI = null;
            }
            CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Party);
            m_aPartyInfo.Open = false;

            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_End, null);
        }

        #region 战斗结束报名
        /// <summary>
        /// Keeps the final list aside instead of writing LastVitalityInfo, so the ranking already
        /// shown stays until ReplaceLastVitalityInfo is called.
        /// </summary>
        public void End(SEndPartyMsg821 msg)
        {
            m_aVitalityInfoTmp = new CUnionPartyBuildInfo.CVitalityInfo(msg.unionPartyActiveInfo);
            new UiUnionPartyEndLogic().Open();
        }

        /// <summary>
        /// Clears everything tied to a running party: the question box, the stashed list, the
        /// PartyInfo contents and the question timer. Listeners learn that the question ended and
        /// that the last vitality is now null, and CloseParty then closes the windows and sets Open
        /// to false.
        /// </summary>
        public void ResetData()
        {
            if (m_aQuesetionNoticUI != null)
            {
                m_aQuesetionNoticUI.Close();
                m_aQuesetionNoticUI = null;
            }
            m_aVitalityInfoTmp = null;
            m_aPartyInfo.ResetData();
            CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(m_nTimerId);
            m_nTimerId = -1;
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_QuesetionEnd, null);
            CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Answer);
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_LastVitalityInfoUpdate, null);
            CloseParty();
        }

        /// <summary>
        /// With nothing stashed, LastVitalityInfo becomes null; listeners are notified either way.
        /// </summary>
        public void ReplaceLastVitalityInfo()
        {
            m_aPartyInfo.LastVitalityInfo = null;
            if (m_aVitalityInfoTmp != null)
            {
                m_aPartyInfo.LastVitalityInfo = m_aVitalityInfoTmp;
            }
            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_LastVitalityInfoUpdate, m_aPartyInfo.LastVitalityInfo);
        }

        public CUnionPartyBuildInfo.CVitalityInfo VitalityInfoTmp
        {
            get { return m_aVitalityInfoTmp; }
        }
        #endregion

        /// <summary>
        /// Keeps the main window in step with membership and position. Leaving the union closes the
        /// window and removes both notices; while the party is closed nothing else happens.
        /// </summary>
        public void Update()
        {
            if (!m_aUnionLogic.InUnion())
            {
                if (m_aPartyMainUI != null && m_aPartyMainUI.IsShowing)
                {
                    m_aPartyMainUI.Close();
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Party);
                }
                CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Answer);
                return;
            }

            if (!m_aPartyInfo.Open)
            {
                return;
            }

            if (InPartyArea())
            {
                if (m_aPartyMainUI == null)
                {
                    m_aPartyMainUI = new UiUnionPartyMainWndLogic();
                }
                // The IsShowing check keeps this from repeating while the window stays open; each
                // opening swaps the notice for the window and asks the server for stale bonfire or
                // question data.
                if (!m_aPartyMainUI.IsShowing)
                {
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Party);
                    m_aPartyMainUI.Open();
                    RequestPartyInfo();
                }
            }
            else if (m_aPartyMainUI != null && m_aPartyMainUI.IsShowing)
            {
                // Leaving the area swaps the window for a notice that lasts the remaining party
                // seconds, worked out as in Start.
                m_aPartyMainUI.Close();
                int aResidue = m_aPartyInfo.OpenEndTime - (int)(CGameMaster.Instance.MoudlePlay.Master.CurServerTimeMS / 1000);
                CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Party, OpenPartyStart, false, aResidue);
            }
        }

        public void OpenPartyBuild()
        {
            OpenParty();
        }

        /// <summary>
        /// Reads the activity info through the global CGameMaster path, not this instance's field,
        /// and forwards its activity data only when it is present.
        /// </summary>
        public void OpenDetial()
        {
            CUnionActivityInfo aActivityInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild.PartyInfo.UnionActivityInfo;
            if (aActivityInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.OnActiveItemClick(aActivityInfo.ActivityData, null);
            }
        }

        #region 篝火点
        void SetCurQuesetion(CUnionPartyBuildInfo.CUnionPartyQuestion aQuestion)
        {
            // Unless the family chat page is already in front, the question is shown both as an
            // ask box and as a Union_Answer notice, and both open the family chat.
            m_aPartyInfo.SetCurQuesetion(aQuestion);

            //聊天面板界面
            UiChatMainLogic aChatUI = CGameMaster.Instance.MoudlePlay.SocialLogic.ChatMain;
            //显示提示
            if (aChatUI == null || !aChatUI.IsShowing || aChatUI.CurrShowType != E_ChannelShowType.Family)
            {
                if (m_aQuesetionNoticUI == null)
                {
                    m_aQuesetionNoticUI = new UiMessageBoxLogic();
                }
                // If the box is already showing an earlier question, no second box or notice is
                // added.
                if (!m_aQuesetionNoticUI.IsShowing)
                {
                    m_aQuesetionNoticUI.OpenAskBox(CTools.GetTextByStrID(90095697), CTools.GetTextByStrID(90095696), delegate
                    {
                        // aChatUI is captured when the question arrives; if it was null then,
                        // confirming only closes the box.
                        if (aChatUI != null)
                        {
                            CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Answer);
                            if (aChatUI.IsShowing)
                            {
                                aChatUI.Close();
                            }

                            aChatUI.CurrShowType = E_ChannelShowType.Family;
                            aChatUI.Open();
                        }
                        m_aQuesetionNoticUI.Close();
                    });
                    CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_Answer, delegate
                    {
                        if (aChatUI != null)
                        {
                            aChatUI.CurrShowType = E_ChannelShowType.Family;
                            aChatUI.Open();
                        }
                    }, true, 1);
                }
            }

            Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_QuesetionStart, null);


            //设置结束时间
            CGameMaster.Instance.MoudlePlay.LogicTimer.DelTimer(m_nTimerId);
            // Multiplying by 1000L makes the product a long, so large second values do not
            // overflow int. The timer replaces any earlier one. When it fires, it clears the
            // question, closes the box, tells listeners and removes the answer notice.
            m_nTimerId = CGameMaster.Instance.MoudlePlay.LogicTimer.AddTimer(aQuestion.EndTimeSv * 1000L, 
                delegate(CLogicTimer.CTimerInfo info)
            {
                m_aPartyInfo.SetCurQuesetion(null);
                if (m_aQuesetionNoticUI != null)
                {
                    m_aQuesetionNoticUI.Close();
                    m_aQuesetionNoticUI = null;
                }
                Singleton<MessageDispatcher>.Instance.DispatchMessage(E_DISPATCHMSG.Function_Union_Party_QuesetionEnd, null);
                CGameMaster.Instance.MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Answer);
            });
        }

        public void RequestPartyLastVitalityInfo()
        {
            if (m_bRequestLastVitality)
            {
                return;
            }
            CLastPartyActiveListMsg853 msg = new CLastPartyActiveListMsg853();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        public void RequestPartyCurVitalityInfo()
        {
            CUnionPartyActiveListMsg816 msg = new CUnionPartyActiveListMsg816();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Packs what is stale into a state value: a bonfire timeout adds 1 and a question timeout
        /// adds 2. With nothing stale nothing is sent, and one stale part sends 1 or 2. When both
        /// are stale nState is 3, which is sent as 0.
        /// </summary>
        public void RequestPartyInfo()
        {
            int nState = 0;
            if (m_aPartyInfo.IsBonfireTimeout())
            {
                nState += 1;
            }
            if (m_aPartyInfo.QuesetionTimeout())
            {
                nState += 2;
            }

            if (nState == 0)
            {
                return;
            }

            if (nState >= 3)
            {
                nState = 0;
            }

            CPartyInfoMsg856 msg = new CPartyInfoMsg856();
            msg.state = nState;
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }
        #endregion    

        #region 数据方报名
        public void AddFire()
        {
            // A fire can be added only after the soonest bonfire time has passed:
            // GetMinBonfiresTime 1200 at server time 1150 leaves 50, and that 50 is formatted into
            // the wait message.
            int aResidue = PartyInfo.GetMinBonfiresTime() - (int)CGameMaster.Instance.CurServerTime;
            if (aResidue <= 0)
            {
                UnionConfigData aConstData = UnionConfigData.GetData();
                // Gold is checked against nFirePrice. A shortfall shows a notice and opens the
                // exchange or recharge flow with that price instead of sending the request.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true) >= aConstData.nFirePrice)
                {
                    CAdditionFireMsg818 msg = new CAdditionFireMsg818();
                    ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90090214, 0);
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, aConstData.nFirePrice);
                }
            }
            else
            {
                string strShow = CTools.GetTextByStrID(90095338);
                CGameMaster.Instance.MoudlePlay.ShowNotice(string.Format(strShow, aResidue), 0);
            }
        }

        public void OpenBonfire()
        {
            new UiUnionPartyBonfireLogic().Open();
        }

        /// <summary>
        /// An already open party skips the checks and pathfinding starts at once. Otherwise the
        /// method returns false when there is no activity info, and shows a notice when the
        /// activity is not yet in time or JoinedMax is true. A FunctionNotOpen activity whose
        /// para_2 is missing from ActiveBaseData.Dict falls through and still paths.
        /// </summary>
        public bool GotoPartyArea()
        {
            if (!PartyInfo.Open)
            {
                if (PartyInfo.UnionActivityInfo == null)
                {
                    return false;
                }

                if (PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.OpenButTimeNotReady || PartyInfo.UnionActivityInfo.JoinedMax())
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90095337, 0);
                    return false;
                }

                if (PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.FunctionNotOpen)
                {
                    ActiveBaseData aActivityData;
                    if (ActiveBaseData.Dict.TryGetValue(PartyInfo.UnionActivityInfo.ActivityData.para_2, out aActivityData))
                    {
                        CLogicActivity aLogicActivity = CGameMaster.Instance.MoudlePlay.LogicActivity;

                        FunctionCondition aFc = aActivityData.FunctionCondition;
                        
                        if (aFc != null)
                        {
                            string aTxtShow = null;
                            string aStrTipShowContent = CTools.GetTextByStrID(90095446);
                            // string.Format throws on a malformed text, so a bad entry shows a
                            // fixed error notice and returns false instead of propagating.
                            try
                            {
                                aTxtShow = string.Format(aStrTipShowContent, aFc.nPare1);
                            }
                            catch (Exception)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice("Txt为90095446的文字格式异常", 0);
                                return false;
                            }

                            CGameMaster.Instance.MoudlePlay.ShowNotice(aTxtShow, 0);

                        }

                        // An activity whose function is not open yet and whose entry condition is
                        // found in the table stops here, whether or not a tip was shown.
                        return false;
                    }   
                }
            }
            CUnionFindPath aFindPath = new CUnionFindPath(E_FindPathLevel.User, 0);
            aFindPath.BSvPos = true;
            aFindPath.V3Set = UnionConfigData.GetData().v3PartyPos;
            m_aUnionLogic.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aFindPath);
            return true;
        }
        /// <summary>
        /// Unlike GotoPartyArea, an already open party returns false here. The same activity checks
        /// follow, and only a president or sub-president sends the open request and gets true.
        /// </summary>
        public bool OpenParty()
        {
            if (!PartyInfo.Open)
            {
                if (PartyInfo.UnionActivityInfo == null)
                {
                    return false;
                }

                if (PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.OpenButTimeNotReady || PartyInfo.UnionActivityInfo.JoinedMax())
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90095337, 0);
                    return false;
                }

                if (PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.FunctionNotOpen)
                {
                    ActiveBaseData aActivityData;
                    if (ActiveBaseData.Dict.TryGetValue(PartyInfo.UnionActivityInfo.ActivityData.para_2, out aActivityData))
                    {
                        CLogicActivity aLogicActivity = CGameMaster.Instance.MoudlePlay.LogicActivity;
                        
                        FunctionCondition aFc = aActivityData.FunctionCondition;
                        if (aFc != null)
                        {
                            string aTxtShow = null;
                            string aStrTipShowContent = CTools.GetTextByStrID(90095446);
                            try
                            {
                                aTxtShow = string.Format(aStrTipShowContent, aFc.nPare1);
                            }
                            catch (Exception)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice("Txt为90095446的文字格式异常", 0);
                                return false;
                            }

                            CGameMaster.Instance.MoudlePlay.ShowNotice(aTxtShow, 0);

                        }

                        return false;
                    }
                    
                }
            }
            else
            {
                return false;
            }

            // A null union logic, as after Release, returns false without sending.
            if (m_aUnionLogic != null)
            {
                if (m_aUnionLogic.IsPresident() || m_aUnionLogic.IsSubpresident())
                {
                    COpenUnionPartyMsg829 msg = new COpenUnionPartyMsg829();
                    ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
