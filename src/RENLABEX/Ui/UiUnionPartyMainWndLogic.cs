/*
 * Backs the main-screen window shown during a guild party fight. Open stores the party build and
 * registers the contribution-update and question-start messages. These are forwarded to the view
 * as EventBonfireCDUpdate and EventQuesetionTimeUpdate. The properties read bonfires and party and
 * question times from the build's party info, giving null or 0 when that info is missing. Close
 * unregisters both messages.
 */
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiUnionPartyMainWndLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/ui_GuildParty_MainFightWindow.prefab";
        CUnionPartyBuild m_aPartyBuild;

#region IUiLogic接口实现
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Like the time properties below, this checks PartyInfo but not m_aPartyBuild, so it needs
        /// an Open that found a party build.
        /// </summary>
        public CUnionPartyBuildInfo.CBonfire[] Bonfires
        {
            get
            {
                if (m_aPartyBuild.PartyInfo != null)
                {
                    return m_aPartyBuild.PartyInfo.Bonfires;
                }
                return null;
            }
        }

        public int PartyEndTime
        {
            get
            {
                if (m_aPartyBuild.PartyInfo != null)
                {
                    return m_aPartyBuild.PartyInfo.OpenEndTime;
                }
                return 0;
            }
        }

        public int PartyQuesetionEndTime
        {
            get
            {
                if (m_aPartyBuild.PartyInfo != null)
                {
                    return m_aPartyBuild.PartyInfo.GetCurQuestingTime();
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 both when party info is missing and when no next question exists, so the value
        /// alone cannot tell these cases apart.
        /// </summary>
        public int PartyNextQuestionTime
        {
            get
            {
                if (m_aPartyBuild.PartyInfo !=null)
                {
                    if (!m_aPartyBuild.PartyInfo.HaveNextQuestion())
                    {
                        return 0;
                    }
                   return m_aPartyBuild.PartyInfo.GetNextQuestingTime();
                }
                return 0;
            }
        }

        public override void Open()
        {
            CUnionPartyBuild aPartyBuild = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild;
            if (aPartyBuild == null)
            {
                // Returning here skips registration and base.Open, so the window is not shown and
                // m_aPartyBuild keeps any earlier value.
                return;
            }

            m_aPartyBuild = aPartyBuild;
            
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(MessageDispatcher.EService.SGGUILD_ACTIVE_CONTRIBUTION_UPDATE, OnBonfireCDUpdate,0);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(MessageDispatcher.EService.SGGUILD_ACTIVE_START_QUESTION, OnQuesetionStart, 0);
            this.AddNeedResources(UiUnionPartyMainWndLogic.const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(MessageDispatcher.EService.SGGUILD_ACTIVE_CONTRIBUTION_UPDATE, OnBonfireCDUpdate, 0);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(MessageDispatcher.EService.SGGUILD_ACTIVE_START_QUESTION, OnQuesetionStart, 0);
            base.Close();
        }

#endregion

        public delegate void DelegateBonfireCDUpdate(CUnionPartyBuildInfo.CBonfire aBonfire);
        public DelegateBonfireCDUpdate EventBonfireCDUpdate;

        public delegate void DelegateQuesetionTimeUpdate(int nEndTime);
        public DelegateQuesetionTimeUpdate EventQuesetionTimeUpdate;

        private void OnBonfireCDUpdate(Delegram delegram)
        {
            if (EventBonfireCDUpdate != null)
            {
                // The as cast gives null when ObjPara is not a CBonfire, and handlers then receive
                // null.
                EventBonfireCDUpdate(delegram.ObjPara as CUnionPartyBuildInfo.CBonfire);
            }
        }

        private void OnQuesetionStart(Delegram delegram)
        {
            if (EventQuesetionTimeUpdate != null)
            {
                // The message payload is not used. The end time is read again from party info, so
                // handlers get 0 once that info is gone.
                EventQuesetionTimeUpdate(PartyQuesetionEndTime);
            }
        }

        public void OpenBonfire()
        {
            // Passes the request to the party build; this logic keeps no state of its own about
            // bonfires.
            m_aPartyBuild.OpenBonfire();
        }
    }
}
