/*
 * Logic for a pop-up list of union escort teams. InitLogic registers a handler for the server's
 * team list message and then asks the union escort module for the list. Each reply replaces
 * EscortTeams with EscortTeamInfo entries copied field by field from the message, then fires
 * OnEscortTeamUpdate so the view can redraw. Close unregisters the handler. CreateTeam sends the
 * player along a path to the configured escort start NPC and closes the list, unless the player is
 * in the union teaching state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Map;
using RENLABEX.Engine;


namespace RENLABEX.Ui
{
    public class UiUnionEscortListLogic : BomberUiLogicBase
    {
        public Action OnEscortTeamUpdate;

        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscorTeamTipsWindow.prefab";
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscorTeamTipsWindow_TeamModel.prefab";

        /// <summary>
        /// Rebuilt wholesale on every list reply; it stays empty until the first reply arrives.
        /// </summary>
        public List<EscortTeamInfo> EscortTeams = new List<EscortTeamInfo>();

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionEscortListLogic(CMoudlePlay cMoudlePlay)
        {
            m_iMoudlePlay = cMoudlePlay;
        }

        public override void InitLogic()
        {
            // The handler is registered before the request goes out, so the reply finds a callback
            // waiting.
            ATPackage.Instance.RegistResponseCallback<message.SDartTeamListResultMsg1447>((ushort)ProtocolId.Server.SDartTeamListResultMsg1447, HandleSDartTeamListResultMsg);
            m_iMoudlePlay.LogicUnion.UnionEscort.RequireEscortList();
            base.InitLogic();
        }
        public override void Open()
        {
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Removing the handler here means replies that arrive after closing no longer touch
            // EscortTeams or fire the update.
            ATPackage.Instance.UnregistResponseCallBack<message.SDartTeamListResultMsg1447>((ushort)ProtocolId.Server.SDartTeamListResultMsg1447, HandleSDartTeamListResultMsg);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private void HandleSDartTeamListResultMsg(message.SDartTeamListResultMsg1447 msg)
        {
            // Clearing first means a reply with zero teams leaves an empty list rather than stale
            // entries.
            EscortTeams.Clear();
            for (int i = 0; i < msg.dartTeamInfo.Count; i++)
            {
                message.TeamListItemInfo temp = msg.dartTeamInfo[i];
                EscortTeamInfo tempInfo = new EscortTeamInfo();
                {
                    tempInfo.leaderName = temp.leaderName;
                    tempInfo.leaderId = temp.leaderId;
                    tempInfo.leaderSex = temp.sex;
                    tempInfo.leaderCareer = temp.leadercareer;
                    tempInfo.carModelId = temp.carModelId;
                    tempInfo.teamMemberNum = temp.teamNums;
                    tempInfo.teamId = temp.nTeamId;
                }
                EscortTeams.Add(tempInfo);
            }
            {

				// The update fires once per reply, after the whole list is rebuilt, even when the
				// list is empty.
				if(OnEscortTeamUpdate!=null)
				{
					OnEscortTeamUpdate();
				}
            }
        }

        public void CreateTeam()
        {
            // In the teaching state only a notice is shown; no path is started and the window
            // stays open.
            if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
            {
                m_iMoudlePlay.ShowNotice(90095315,0);
                return;
            }
            m_iMoudlePlay.LogicUnion.FindPathInUnion(UnionConfigData.GetData().escort_start_npc_id);
            // The window closes straight after the path request, without waiting for the player to
            // arrive.
            Close();
        }
    }
}
