/*
 * Runs the friend-selection window used to tag up to three roles on a confession. Open stores the
 * mode and the result callback, subscribes RealOpen to the refresh event and asks the server for
 * the role list; the window is loaded only once that event fires. SelectRole keeps the chosen
 * roles within the mode's limit, and SendAtRoleEvent hands them to the callback and closes the
 * window, which resets the mode, the selection and the callback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiConfessionWallAtFriendLogic : BomberUiLogicBase
    {
        private const string strPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ui_ConfessionWall_CheckWindow.prefab";
        public const string strPanelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ConfessionWall_Check_List.prefab";
        CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public CLogicOperateActivity.CConfessionAtFriendInfo ConfessionAtFriendInfo
        {
            get
            {
                if (this.MoudlePlay != null)
                {
                    return this.MoudlePlay.LogicOperateActivity.ConfessionAtFriendInfo;
                }
                return null;
            }
        }
        public int SelectRoleLimit
        {
            get
            {
                // Both known modes allow three roles; None and any other value give 0, which
                // blocks every selection.
                switch (this.EAtType)
                {
                    case E_AtType.Search:
                        //最多三个人一起告白
                        return 3;
                    case E_AtType.SendConfessionTag:
                        //最多三个人一起告白
                        return 3;
                    default:
                        return 0;
                }
            }
        }
        public E_AtType EAtType;
        public UiConfessionWallAtFriendLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }
        void RealOpen()
        {
            // Unsubscribing first makes RealOpen run only once, so a later refresh of the friend
            // info does not load the window again.
            this.MoudlePlay.LogicOperateActivity.EventRefreshConfessionAtFriendInfo -= this.RealOpen;
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);
            // Calls the base Open directly, because the public Open only prepares the state and
            // waits for the server's reply.
            base.Open();
        }
        public override void Close()
        {
            // Dropping the callback and the list here means nothing is reported to the caller
            // after the window has closed.
            EAtType = E_AtType.None;
            LtSelectRoleInfo = null;
            EventSelectAtRole = null;
            base.Close();
        }
        private List<CLogicOperateActivity.CAtRoleInfo> LtSelectRoleInfo = null;
        private System.Action<List<CLogicOperateActivity.CAtRoleInfo>> EventSelectAtRole = null;
        public void Open(E_AtType eAtType, System.Action<List<CLogicOperateActivity.CAtRoleInfo>> eventSelectAtRole)
        {
            // While the window is showing, a new request is ignored and the first caller's mode
            // and callback are kept.
            if (IsShowing)
            {
                return;
            }
            EAtType = eAtType;
            EventSelectAtRole = eventSelectAtRole;
            // Removing before adding keeps a single subscription, even if Open is called again
            // before the reply arrives.
            this.MoudlePlay.LogicOperateActivity.EventRefreshConfessionAtFriendInfo -= RealOpen;
            this.MoudlePlay.LogicOperateActivity.EventRefreshConfessionAtFriendInfo += RealOpen;
            this.MoudlePlay.LogicOperateActivity.SendCLoveWallAssignRoleList20130();
        }
        /// <summary>
        /// Once the list is full, only selecting is blocked, so a role can still be removed at the
        /// limit. In a mode with limit zero, the very first select already hits the limit.
        /// </summary>
        public void SelectRole(CLogicOperateActivity.CAtRoleInfo roleInfo, bool bSelect)
        {
            if (LtSelectRoleInfo == null)
            {
                LtSelectRoleInfo = new List<CLogicOperateActivity.CAtRoleInfo>();
            }
            if (bSelect && LtSelectRoleInfo.Count == SelectRoleLimit)
            {
                MoudlePlay.ShowNotice(0, 0);
                return;
            }
            // The role's own selected flag changes before the list does; removing a role that is
            // not in the list still clears its flag.
            roleInfo.Select(bSelect);
            if (bSelect)
            {
                LtSelectRoleInfo.Add(roleInfo);
            }
            else
            {
                LtSelectRoleInfo.Remove(roleInfo);
            }
        }
        public void SendAtRoleEvent()
        {
            // An empty selection closes the window without calling the callback, so the caller
            // gets no result rather than an empty list.
            if (LtSelectRoleInfo == null || LtSelectRoleInfo.Count <= 0)
            {
                this.Close();
                return;
            }
            if (EventSelectAtRole != null)
            {
                // The callback receives the list instance itself; Close then only clears the
                // field, so the caller keeps the roles.
                EventSelectAtRole(LtSelectRoleInfo);
            }
            this.Close();
        }
    }

}
