/*
 * Collects the unread, non-history @ messages from the social logic's AtList and groups them per
 * sender and channel under one int key. Each key maps to a cached sender record, the two-way
 * messages with that player in the matching channel, and a reply sent on that channel.
 * GetCurAtListRoleIds builds the key list and fills the cache that GetAtRoleInfoByNewRoleId reads,
 * and a lookup that misses rebuilds it once. Close clears the cache and input, asks the social
 * logic to drop read and history @ entries, and then raises EventUpdateAtInfos so listeners redraw
 * from the trimmed list.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// @消息快捷回复：按@我的玩家和频道列出未读的@消息，显示与其在该频道的往来消息，并回复
    /// 玩家用 newRoleId = 角色ID * 10 + 频道(EAtChatType) 区分同一玩家在不同频道的@
    /// </summary>
    public class UiChatQuickAtFriendLogic : BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/ui_BigChat_AtNewsWindow.prefab";
        private const string strListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_List.prefab";
        private const string strTimePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChatWndow_timeModel.prefab";
        private const string strSelfChatPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_SelfChat_Model.prefab";
        private const string strOtherChatPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_AtNews_OtherChat_Model.prefab";
        private const string strFacePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMainWindow_Friend_faceModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// The cache is filled only by GetCurAtListRoleIds and emptied only by Close. Keys from
        /// earlier calls stay in it until the window closes.
        /// </summary>
        private Dictionary<int, CAtRoleInfo> m_dicAtRoleInfo = new Dictionary<int, CAtRoleInfo>();

        /// <summary>
        /// 输入框内容
        /// </summary>
        public string m_strInputMsg = "";

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiChatQuickAtFriendLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening an open window goes through Close, so read @ messages are cleared and
                // the cache is emptied before the resources load again.
                Close();
            }

            // The window prefab is registered as the UI, and the list, time, self, other and face
            // models are registered as panels. All of them are queued before base.Open.
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strListPath, TUiResourceType.EPanel);
            AddNeedResources(strTimePath, TUiResourceType.EPanel);
            AddNeedResources(strSelfChatPath, TUiResourceType.EPanel);
            AddNeedResources(strOtherChatPath, TUiResourceType.EPanel);
            AddNeedResources(strFacePath, TUiResourceType.EPanel);

            base.Open();
        }

        /// <summary>
        /// 关闭时把已读的@消息移出@列表
        /// </summary>
        public override void Close()
        {
            m_dicAtRoleInfo.Clear();
            m_strInputMsg = "";
            // The list is trimmed before the event fires, so handlers of EventUpdateAtInfos
            // already see the shortened AtList.
            m_aMoudlePlay.SocialLogic.ClearReadAndHistoryChatInAtChatList();
            if (m_aMoudlePlay.SocialLogic.EventUpdateAtInfos != null)
            {
                m_aMoudlePlay.SocialLogic.EventUpdateAtInfos();
            }
            base.Close();
        }

        /// <summary>
        /// @我的玩家，最新的在前
        /// </summary>
        public List<int> GetCurAtListRoleIds()
        {
            List<int> ltRoleIds = new List<int>();
            List<CLogicSocial.CChatMsgInfo> ltAtInfos = m_aMoudlePlay.SocialLogic.AtList;
            if (ltAtInfos == null)
            {
                return ltRoleIds;
            }
            // The loop walks AtList from its end, so the keys come out in the reverse of AtList
            // order. The first message met for a key supplies the cached sender data.
            for (int i = ltAtInfos.Count - 1; i >= 0; i--)
            {
                CLogicSocial.CChatMsgInfo aInfo = ltAtInfos[i];
                if (aInfo == null || aInfo.BRead || aInfo.IsHistory)
                {
                    continue;
                }
                // For example, role 1234 in a channel whose value is 1 gives key 12341.
                // GetLtChatInfoByRoleId splits it back with /10 and %10, which holds only while
                // channel values stay within 0 to 9.
                int newRoleId = aInfo.m_nRoleId * 10 + (int)aInfo.eAtChatType;
                if (!ltRoleIds.Contains(newRoleId))
                {
                    ltRoleIds.Add(newRoleId);
                    m_dicAtRoleInfo[newRoleId] = new CAtRoleInfo(aInfo.m_nRoleId, aInfo.m_strFromName, aInfo.m_nRoleCareer, aInfo.m_nFromSex,
                        aInfo.LevelNum, aInfo.PeakLevelNum, aInfo.eAtChatType);
                }
            }
            return ltRoleIds;
        }

        public CAtRoleInfo GetAtRoleInfoByNewRoleId(int newRoleId)
        {
            CAtRoleInfo aRoleInfo = null;
            // On a miss the list is rebuilt once and the lookup retried. The result is still null
            // when no unread @ message carries that key.
            if (!m_dicAtRoleInfo.TryGetValue(newRoleId, out aRoleInfo))
            {
                GetCurAtListRoleIds();
                m_dicAtRoleInfo.TryGetValue(newRoleId, out aRoleInfo);
            }
            return aRoleInfo;
        }

        /// <summary>
        /// 与该玩家在该频道的往来消息：他@我的和我@他的
        /// </summary>
        public List<CLogicSocial.CChatMsgInfo> GetLtChatInfoByRoleId(int newRoleId)
        {
            List<CLogicSocial.CChatMsgInfo> ltResult = new List<CLogicSocial.CChatMsgInfo>();
            // Without the player's own sprite there is no self id to match, so the result is
            // empty.
            if (m_aMoudlePlay.World == null || m_aMoudlePlay.World.Self == null)
            {
                return ltResult;
            }
            int nSelfId = m_aMoudlePlay.World.Self.SpriteId;
            int nRoleId = newRoleId / 10;
            List<CLogicSocial.CChatMsgInfo> ltChat = null;
            // Only World and Union map to a chat list. Any other channel digit leaves ltChat null
            // and returns an empty list.
            switch ((EAtChatType)(newRoleId % 10))
            {
                case EAtChatType.World:
                    ltChat = m_aMoudlePlay.SocialLogic.WorldChatList;
                    break;
                case EAtChatType.Union:
                    ltChat = m_aMoudlePlay.SocialLogic.FamilyChatList;
                    break;
                default:
                    break;
            }
            if (ltChat == null)
            {
                return ltResult;
            }
            for (int i = 0; i < ltChat.Count; i++)
            {
                CLogicSocial.CChatMsgInfo aInfo = ltChat[i];
                if (aInfo == null || aInfo.ltAssignIds == null)
                {
                    continue;
                }
                // A message is kept when that player sent it and assigned the self id, or when the
                // player's own message assigned that role. The order of the channel list is
                // preserved.
                if ((aInfo.m_nRoleId == nRoleId && aInfo.ltAssignIds.Contains(nSelfId))
                    || (aInfo.m_nRoleId == nSelfId && aInfo.ltAssignIds.Contains(nRoleId)))
                {
                    ltResult.Add(aInfo);
                }
            }
            return ltResult;
        }

        public void SetReadStatus(CLogicSocial.CChatMsgInfo aInfo)
        {
            if (aInfo != null)
            {
                aInfo.SetReadThisChat(true);
            }
        }

        /// <summary>
        /// 在该频道回复，bIsAt 时@该玩家
        /// </summary>
        public void SendMessage(EAtChatType eAtChatType, string strMsg, int nRoleId, bool bIsAt)
        {
            if (bIsAt)
            {
                // When bIsAt is set, the role is handed to the social logic before the text is
                // sent. Without it, only the text goes.
                m_aMoudlePlay.SocialLogic.GetSelectRoldId(nRoleId);
            }
            // The cast goes through int, so the EAtChatType value is reused directly as the
            // E_ChannelType value.
            m_aMoudlePlay.SocialLogic.SendMessage((E_ChannelType)(int)eAtChatType, strMsg);
        }

        /// <summary>
        /// 频道名
        /// </summary>
        public string GetStrByEAtChatType(EAtChatType eAtChatType)
        {
            return ToolsForUI.GetChannelNameByChannelType((E_ChannelType)(int)eAtChatType);
        }
    }
}
