/*
 * Address book blacklist panel. It writes the blacklist count as current/max before the shared
 * list setup, and sends a remove message for a chosen entry.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiAddressBookBlacklistPanel : UiAddressBookPanelBase
    {
        public UILabel m_uiLabelFriendNum;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Setup(List<FriendInfo> lsFriendInfo, DelegateUpdateFriendInfo eventUpdateFriendInfo)
        {
            if (m_uiLabelFriendNum != null)
            {
                // For example, 3 blocked out of a limit of 50 shows "3/50". The label is updated
                // whenever Setup runs.
                m_uiLabelFriendNum.text = m_aUiLogic.LogicSocial.BlacklistCount + "/" +
                                          m_aUiLogic.LogicSocial.MaxFriendBlackListCount;
            }

            base.Setup(lsFriendInfo, eventUpdateFriendInfo);
        }

        public void OnClickRemove(FriendInfo aFriendInfo)
        {
            // Sends the request only; the list is rebuilt when Setup runs again.
            m_aUiLogic.LogicSocial.SendCRemoveBlackMsg(aFriendInfo.RoleId);
        }
    }
}
