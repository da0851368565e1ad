/*
 * Logic for the flag-capture main window. Each Open sends the activity-panel request and the
 * auto-battle state request, then queues the window prefab and calls the base Open. The remaining
 * methods turn button actions into LogicFlagCapture requests or open the award and help windows.
 */
using System;
using UnityEngine;
using LiteExtra;
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFlagCaptureMainLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_MainWindow.prefab";


        public CMoudlePlay m_iMoudlePlay = null;

        public UiFlagCaptureMainLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        //划界面调
        public override void Open()
        {
            // Both requests go out on every Open, before the window resources are queued.
            SendUpdatePanelMsg();
            m_iMoudlePlay.LogicFlagCapture.CGetAutoSeizeFlagBattleStateMsg2781();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        //划界面调
        public override void Close()
        {
            base.Close();
        }


        public void OpenAwardShow()
        {
            // Opens the award window held by the flag-capture logic, not one owned by this class.
            m_iMoudlePlay.LogicFlagCapture.UiFlagCaptureAwardLogic.Open();
        }


        public void SendApplyMsg()
        {
            m_iMoudlePlay.LogicFlagCapture.CStartSignSeizeFlagMsg2772();
        }
        /// <summary>
        /// In a team, the enter request is wrapped in an action and handed to
        /// TeamLogic.EnterSingleCopy together with a text id, so it is sent only if that call runs
        /// the action. Without a team it is sent straight away.
        /// </summary>
        public void SendEnterBattleMsg()
        {
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                Action act = delegate ()
                {
                    m_iMoudlePlay.LogicFlagCapture.CEnterSeizeFlagWorldMsg2778();
                };
                m_iMoudlePlay.TeamLogic.EnterSingleCopy(act, 90175730);
            }
            else
            {
                m_iMoudlePlay.LogicFlagCapture.CEnterSeizeFlagWorldMsg2778();
            }

        }

        public void SendAutoApplyMsg()
        {
            m_iMoudlePlay.LogicFlagCapture.CAutoSeizeFlagOperateMsg2774();
        }


        public void SendUpdatePanelMsg()
        {
            m_iMoudlePlay.LogicFlagCapture.CRequestSeizeFlagActMsg2775();
        }

        public void OpenHelpShow()
        {
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.FlagCapture);
        }


    }
}
