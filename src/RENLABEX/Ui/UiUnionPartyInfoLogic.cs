/*
 * Drives the guild activity info window for the Party, Teach and Escort activity types. Open reads
 * the activity type and union activity id from Paras and passes them to OpenWindow. For Party,
 * OpenWindow also takes the party build, asks it for the last vitality info and registers two
 * dispatcher callbacks; Close removes them again. GetHintType works out a hint kind and leaves the
 * matching text in m_strHint for UnLockHint, and strUnionBtnText chooses the button text. GotoPage
 * sends the player to the chosen activity and closes both this window and the union main frame.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionPartyInfoLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_GuildParty_MainWindow.prefab";
        public const string const_strListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/activity_listModel.prefab";

        public delegate void DelegateLastVitalityInfoUpdate();
        /// <summary>
        /// Raised by OnLastVitalityInfoUpdate. The callback is registered only while a Party window
        /// is open, so views hear nothing for Teach or Escort.
        /// </summary>
        public DelegateLastVitalityInfoUpdate EventLastVitalityInfoUpdate;

        public delegate void DelegateUnionPartyActivityUpdate();
        /// <summary>
        /// Raised by OnUnionActivityUpdate for the activity-update message, under the same
        /// Party-only registration.
        /// </summary>
        public DelegateUnionPartyActivityUpdate EventUnionPartyActivityUpdate;

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Set only by OpenWindow for Party and cleared by Close for Party. It stays null for Teach
        /// and Escort, so the party members below that read it without checks need a Party window.
        /// </summary>
        private CUnionPartyBuild m_aPartyBuild;
        
        /// <summary>
        /// Written only by GetHintType and read by UnLockHint. UnLockHint therefore shows the text
        /// from the last GetHintType call, or null before the first call.
        /// </summary>
        private string m_strHint;

	    /// <summary>
	    /// Set together with m_aUnionActiveId in OpenWindow and never reset in Close. A later Open
	    /// without parameters keeps the previous type and id.
	    /// </summary>
	    private E_UnionActivityType m_aCurrentActivityType;
        private int m_aUnionActiveId;
	
        /// <summary>
        /// Has no null checks, so it needs a Party window whose build already holds party info.
        /// </summary>
        public CUnionPartyBuildInfo.CVitalityInfo LastVitalityInfo
        {
            get
            {
                return m_aPartyBuild.PartyInfo.LastVitalityInfo;
            }
        }

        public CUnionActivityInfo UnionActivityInfo
        {
            get
            {
                return m_aPartyBuild.PartyInfo.UnionActivityInfo;
            }
        }


	public UiUnionPartyInfoLogic(CMoudlePlay _iMoudle)
    {
        m_iMoudlePlay = _iMoudle;
    }

    public CMoudlePlay MoudlePlay
    {
        get
        {
            return m_iMoudlePlay;
        }
    }

    /// <summary>
    /// For Party, special text is returned only when all of these hold: activity info exists, the
    /// activity state is Open, it is not JoinedMax, the party itself is not yet open, and the
    /// player is president or subpresident. The text ID then depends on whether the player stands
    /// in the party area. Every other case, including Teach and Escort, ends at the default text ID
    /// 90090064.
    /// </summary>
    public string strUnionBtnText
    {
        get
        {
	        switch(m_aCurrentActivityType)
            {
                case E_UnionActivityType.Party:
                    {
                        if ((m_aPartyBuild != null) && (m_aPartyBuild.PartyInfo != null) && (m_aPartyBuild.PartyInfo.UnionActivityInfo != null))
                        {
                            if ((m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.Open) && (!m_aPartyBuild.PartyInfo.UnionActivityInfo.JoinedMax()) && (!m_aPartyBuild.PartyInfo.Open))
                            {
                                CLogicUnion aLogicUnion = CGameMaster.Instance.MoudlePlay.LogicUnion;
                                if (aLogicUnion.IsPresident() || aLogicUnion.IsSubpresident())
                                {

                                    if (m_aPartyBuild.InPartyArea())
                                    {
                                        return CTools.GetTextByStrID(90095729);
                                    }
                                    else
                                    {
                                        return CTools.GetTextByStrID(90090318);
                                    }
                            
                                }
                            }
                        }
                    }
                    // Leaving the switch here reaches the same default text as the default case.
                    break;
                default:
                    return CTools.GetTextByStrID(90090064);
            }

            return CTools.GetTextByStrID(90090064);    
        }
    }

        /// <summary>
        /// Takes the next-open lookup only when the activity is not Open, or is full, and the party
        /// is not open. The lookup uses para_2 of the activity data as the ActiveBaseData key and
        /// asks LogicActivity for the next opening. It falls back to the current local time, also
        /// when that key is missing from the table.
        /// </summary>
        public DateTime NextOpenTime
        {
            get
            {
                if ((m_aPartyBuild != null) && (m_aPartyBuild.PartyInfo != null) && (m_aPartyBuild.PartyInfo.UnionActivityInfo != null))
                {
                    if ((m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState != E_UnionActivityState.Open) || (m_aPartyBuild.PartyInfo.UnionActivityInfo.JoinedMax()))
                    {
                        if (!m_aPartyBuild.PartyInfo.Open)
                        {
                            int nActiveVoteID = m_aPartyBuild.PartyInfo.UnionActivityInfo.ActivityData.para_2;

                            ActiveBaseData aNextOpenActivityData = null;
                            if (AData<ActiveBaseData>.Dict.TryGetValue(nActiveVoteID, out aNextOpenActivityData))
                            {
                                return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(aNextOpenActivityData);
                            }
                        }
                    }
                }

                return System.DateTime.Now;
            }
        }

    /// <summary>
    /// Does the same para_2 lookup as NextOpenTime, but starts from a UnionActivityData row chosen
    /// by id, so it needs no party data. Teach and Escort use it this way. It returns the current
    /// local time if either table lookup fails.
    /// </summary>
    public DateTime GetNextOpenTimeByUnionActiveId(int unionActiveId)
    {
        UnionActivityData unionActivityData = null;
        if ( AData<UnionActivityData>.Dict.TryGetValue(unionActiveId,out unionActivityData) && unionActivityData != null )
        {
                int nActiveVoteID = unionActivityData.para_2;
                ActiveBaseData aNextOpenActivityData= null;

                if (AData<ActiveBaseData>.Dict.TryGetValue(nActiveVoteID, out aNextOpenActivityData))
                {
                    return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(aNextOpenActivityData);
                }
        }
        return System.DateTime.Now;
    }

    public string UnLockHint
    {
        get
        {
            return m_strHint;
        }
    }
        /// <summary>
        /// Result kinds of GetHintType; the text that goes with each result is left in UnLockHint.
        /// </summary>
        public enum E_HintType
        {
            None,                   // 没有

            NextOpenTime,           //下次开始时间
            NextOpenUnionLevel,     //下次开放公会等级功能
            ActivityOpenFunctionNotOpen,//活动表现开放,功能为开放
            Open,                    //无 进入
            // The party window's names of the hints above that its Go takes (a leader's start, the party open).
            Table_Card = ActivityOpenFunctionNotOpen,
            /// <summary>
            /// These aliases share Open's value, so a switch over E_HintType cannot list Open,
            /// Table_FirstPage and Table_FourthPage as separate cases.
            /// </summary>
            Table_FirstPage = Open,
            Table_FourthPage = Open,
        }

        /// <summary>
        /// The hint is cleared first, so every path that returns None without setting text leaves
        /// UnLockHint empty.
        /// </summary>
        public E_HintType GetHintType()
        {
            m_strHint = "";
	    switch(m_aCurrentActivityType)
	    {
		case E_UnionActivityType.Party:
		{
		    if ((m_aPartyBuild == null) || (m_aPartyBuild.PartyInfo == null) || (m_aPartyBuild.PartyInfo.UnionActivityInfo == null))
		    {
			    return E_HintType.None;
		    }
		
		    // This is checked before the activity state, so an open party always gives Open
		    // whatever that state is.
		    if (m_aPartyBuild.PartyInfo.Open)
    		    {
    			m_strHint = CTools.GetTextByStrID(90095314);
    			return E_HintType.Open;
    		    }
		
                if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.Open)
                {
                    if (!m_aPartyBuild.PartyInfo.UnionActivityInfo.JoinedMax())
                    {
                        m_strHint = CTools.GetTextByStrID(90095313);
                        return E_HintType.ActivityOpenFunctionNotOpen;
                    }
                    else
                    {
                        // Here the state is Open and JoinedMax is true, and the party is known not
                        // to be open. NextOpenTime's condition therefore holds, and it performs
                        // the table lookup instead of returning the current time.
                        string strTime = CTools.GetDeltaTimeFormated(NextOpenTime);
                        m_strHint = CTools.GetTextByStrID(90095363) + strTime;
                        return E_HintType.NextOpenTime;
                    }
                }
                else if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.OpenButTimeNotReady)
                {
                    // Because the state is not Open, NextOpenTime again takes its lookup path.
                    string strTime = CTools.GetDeltaTimeFormated(NextOpenTime);
                    m_strHint = CTools.GetTextByStrID(90095363) + strTime;
                    return E_HintType.NextOpenTime;
                }
                else if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.FunctionNotOpen)
                {

                    ActiveBaseData aActiveData = null;
			
                    // 活动没有没有开放！
                    if (AData<ActiveBaseData>.Dict.TryGetValue(m_aPartyBuild.PartyInfo.UnionActivityInfo.ActivityData.para_2, out aActiveData))
                    {
                        CLogicActivity aLogicActivity = CGameMaster.Instance.MoudlePlay.LogicActivity;
				
                        FunctionCondition aCondition = aActiveData.FunctionCondition;
                        if (aCondition != null)
                        {
                            string strTextFormat = CTools.GetTextByStrID(90095446);
                            // string.Format throws a FormatException if the looked-up text is
                            // malformed or uses a placeholder index other than {0}, such as {1}.
                            // The catch then shows a notice naming the text ID and returns None,
                            // with m_strHint still empty.
                            try
                            {
                                m_strHint = string.Format(strTextFormat, aCondition.nPare1);
                            }
                            catch (Exception)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice(String.Format("Txt为{0}的文字格式异常", 90095446));
                                return E_HintType.None;
                            }
				
                            return E_HintType.NextOpenUnionLevel;
                        }
                    }
                }
                break;
            }
            case E_UnionActivityType.Teach:
            case E_UnionActivityType.Escort:
            {
                // Teach and Escort ask the union logic whether the stored activity id is open, so
                // they work while m_aPartyBuild is null.
                if (m_iMoudlePlay.LogicUnion.CheckUnionActivityOpenState(m_aUnionActiveId))
                {
                    m_strHint = CTools.GetTextByStrID(90098109);
                    return E_HintType.Open;
                }
                else
                {
                    string strTime = CTools.GetDeltaTimeFormated(GetNextOpenTimeByUnionActiveId(m_aUnionActiveId));
                    m_strHint = CTools.GetTextByStrID(90095363) + strTime;
                    return E_HintType.NextOpenTime;
                }
            }
            default:
                break;
	    }
            return E_HintType.None;
        }

        public E_UnionActivityType GetCurrentActivityType
        {
            get
            {
                return m_aCurrentActivityType;
            }
        }

        public int GetUnionActiveID
        {
            get
            {
                return m_aUnionActiveId;
            }
        }

        /// <summary>
        /// Looks up the table row for the stored activity id on every read and returns null when
        /// the id is absent.
        /// </summary>
        public UnionActivityData m_aUnionActicityData
        {
            get
            {
                UnionActivityData data = null;
                if (AData<UnionActivityData>.Dict.TryGetValue(m_aUnionActiveId, out data))
                {
                    return data;
                }
                return null;
            }
        }
        /// <summary>
        /// Both values are stored before the switch, so every type records them. Only Party does
        /// any further setup.
        /// </summary>
        private void OpenWindow(E_UnionActivityType eType, int nUnionActiveId)
        {
            m_aCurrentActivityType = eType;
            m_aUnionActiveId = nUnionActiveId;
            switch (eType)
            {
                case E_UnionActivityType.Party:
                    {
                        m_aPartyBuild = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild;
                        m_aPartyBuild.RequestPartyLastVitalityInfo();

                        // Close unregisters with the same service, handler and trailing 0; a
                        // change here must be matched there.
                        Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(MessageDispatcher.EService.SGGUILD_ACTIVE_LAST_CONTRUTION_RANK,OnLastVitalityInfoUpdate,0);
                        Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(
                        MessageDispatcher.EService.SGGUILD_ACTIVE_ACTIVITY_UPDATE,
                        OnUnionActivityUpdate, 0);
                    }
                    break;
                case E_UnionActivityType.Teach:
                    break;
                default:
                    break;
            }  
        }

        /// <summary>
        /// Closing a window that is already showing runs the Party unregistration before OpenWindow
        /// registers the callbacks again. Without it, each handler would be registered twice.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                this.Close();
            }

            this.AddNeedResources(UiUnionPartyInfoLogic.const_strListPanel, TUiResourceType.EPanel);
            this.AddNeedResources(UiUnionPartyInfoLogic.const_strDesignerPath, TUiResourceType.EUi);
            // With fewer than two parameters, OpenWindow is skipped. The type and id from the
            // previous opening stay, and the party build stays null if that opening was a Party.
            if ((Paras != null) && (Paras.Length >= 2))
            {
                OpenWindow((E_UnionActivityType)(Paras[0]), (int)(Paras[1])); 
            }
            base.Open();
        }

        public override void Close()
        {
            // Only Party registered anything in OpenWindow, so only it unregisters and drops the
            // party build; Teach and Escort have nothing to undo.
            switch (m_aCurrentActivityType)
            {
                case E_UnionActivityType.Party:
                {
                    Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(
                        MessageDispatcher.EService.SGGUILD_ACTIVE_LAST_CONTRUTION_RANK, 
                        OnLastVitalityInfoUpdate,0);
                    Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(
                        MessageDispatcher.EService.SGGUILD_ACTIVE_ACTIVITY_UPDATE,
                        OnUnionActivityUpdate,0);
                    m_aPartyBuild = null;
                }
                    break;
                case E_UnionActivityType.Teach:
                    break;
                case E_UnionActivityType.Escort:
                    break;
                default:
                    break;
            }
            base.Close();
        }

        /// <summary>
        /// Ignores the message content and only tells the view to re-read LastVitalityInfo.
        /// </summary>
        private void OnLastVitalityInfoUpdate(Delegram delegram)
        {
            if (EventLastVitalityInfoUpdate != null)
            {
                EventLastVitalityInfoUpdate();
            }
        }

        /// <summary>
        /// Ignores the message content and only tells the view that the activity info has changed.
        /// </summary>
        private void OnUnionActivityUpdate(Delegram delegram)
        {
            if (EventUnionPartyActivityUpdate != null)
            {
                EventUnionPartyActivityUpdate();
            }
        }
        /// <summary>
        /// A president or subpresident inside the area first tries to open the party while it is
        /// still closed. They return whether or not that succeeds, so a failed open does not fall
        /// back to walking to the area. Everyone else, or anyone once the party is open, is sent
        /// toward the area. The windows close only if the called action returns true.
        /// </summary>
        public void GotoPartyArea()
        {
            if (!m_aPartyBuild.PartyInfo.Open)
            {
                CLogicUnion aLogicUnion = CGameMaster.Instance.MoudlePlay.LogicUnion;
                if (aLogicUnion.IsPresident() || aLogicUnion.IsSubpresident())
                {

                    if (m_aPartyBuild.InPartyArea())
                    {
                        if (m_aPartyBuild.OpenParty())
                        {
                            this.Close();
                            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
                        }
                        return;
                    }
                 
                }
            }
            if (m_aPartyBuild.GotoPartyArea())
            {
                this.Close();
                CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
            }
        }

        /// <summary>
        /// Refused with a notice while the player is already in the union teaching state. Otherwise
        /// the player is sent toward the configured entrance position at User path level, and both
        /// windows close at once without waiting for the walk to finish.
        /// </summary>
        public void GotoTeachPage()
        {
            if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
            {
                m_iMoudlePlay.ShowNotice(90095315);
                return;
            }
            CUnionFindPath aFindSpPath = new CUnionFindPath(E_FindPathLevel.User, 0);
            aFindSpPath.BSvPos = true;
            aFindSpPath.V3Set = UnionConfigData.GetData().entrance_position;

            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { aFindSpPath });
            this.Close();
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

        /// <summary>
        /// Uses the same teaching-state check and notice as GotoTeachPage, then sends the player
        /// toward the configured escort start NPC.
        /// </summary>
        public void GotoEscortPage()
        {
            if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
            {
                m_iMoudlePlay.ShowNotice(90095315);
                return;
            }
            m_iMoudlePlay.LogicUnion.FindPathInUnion(UnionConfigData.GetData().escort_start_npc_id);
            this.Close();
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

        /// <summary>
        /// Chooses the action by the type stored at Open; any other type does nothing.
        /// </summary>
        public void GotoPage()
        {
            switch (this.GetCurrentActivityType)
            {
                case E_UnionActivityType.Party:
                    GotoPartyArea();
                    break;
                case E_UnionActivityType.Teach:
                    GotoTeachPage();
                    break;
                case E_UnionActivityType.Escort:
                    GotoEscortPage();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Opens the help entry for the stored activity type and does nothing for other types.
        /// </summary>
        public void OpenHelp()
        {
            switch (this.GetCurrentActivityType)
            {
                case E_UnionActivityType.Party:
                    m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionParty);
                    break;
                case E_UnionActivityType.Teach:
                    m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionTeachSecondPage);
                    break;
                case E_UnionActivityType.Escort:
                    m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionEscortSecondPage);
                    break;
                default:
                    break;
            }
        }
    }
}
