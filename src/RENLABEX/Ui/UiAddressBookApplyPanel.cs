/*
 * Handles friend applications in the address book. Accepting sends handle code 1, and refusing
 * sends code 2. When the applicant is already a friend, the accept shows a notice and sends a
 * refusal, which removes the application. The one-key button sends a single agree-all message, or
 * shows a notice when the application list is empty.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAddressBookApplyPanel : UiAddressBookPanelBase
    {
        public UIButton m_uiButtonOneKeyAgree;

        public override void Init()
        {
            base.Init();
            if (m_uiButtonOneKeyAgree != null)
            {
                // The handler is removed in Release, so repeated Init and Release calls do not
                // stack it.
                UIEventListener.Get(m_uiButtonOneKeyAgree.gameObject).onClick += OnClickOnekeyAgree;
            }
        }

        public override void Release()
        {
            if (m_uiButtonOneKeyAgree != null)
            {
                UIEventListener.Get(m_uiButtonOneKeyAgree.gameObject).onClick -= OnClickOnekeyAgree;
            }

            base.Release();
        }

        public void OnClickReceive(FriendInfo aFriendInfo)
        {
            if (m_aUiLogic != null && aFriendInfo != null)
            {
                if (m_aUiLogic.LogicSocial.IsMyFriend(aFriendInfo.RoleId))
                {
                    //提示玩家已经成为好友
                    m_aUiLogic.ModulePlay.ShowNotice(90090538, 0);

                    //把该对象申请移除
                    OnClickRefuse(aFriendInfo); //已经是好友不能继续接受，可以拒绝申请
                    return;
                }

                // Reached only when the applicant is not already a friend.
                m_aUiLogic.LogicSocial.SendHandleApplyMsg(aFriendInfo.RoleId, 1);
            }
        }

        public void OnClickRefuse(FriendInfo aFriendInfo)
        {
            if (m_aUiLogic != null && aFriendInfo != null)
            {
                m_aUiLogic.LogicSocial.SendHandleApplyMsg(aFriendInfo.RoleId, 2);
            }
        }

        private void OnClickOnekeyAgree(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.LogicSocial != null)
            {
                // An empty list gives a notice instead of an agree-all message.
                if (m_aUiLogic.LogicSocial.ApplyFriendList.Count <= 0)
                {
                    if (m_aUiLogic.ModulePlay != null)
                    {
                        m_aUiLogic.ModulePlay.ShowNotice(90090441, 0);
                    }
                    return;
                }
                m_aUiLogic.LogicSocial.SendAgreeAllFriendMsg();
            }
        }
    }
}
