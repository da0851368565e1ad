/*---
 * 邀请好友
*/

using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 邀请好友
    /// </summary>
    public class UiInviteFriendPanel : UiWelfareBoardBase
    {
        [Header("每日领取按钮")]
        [SerializeField]
        private GameObject obj_GetBtn;

        [Header("未领取背景")]
        [SerializeField]
        private GameObject obj_Not;

        [Header("已领取背景")]
        [SerializeField]
        private GameObject obj_Done;

        [Header("无限列表")]
        [SerializeField]
        private RENLABEXListControl controlList;

        [Header("滚动条")]
        [SerializeField]
        private UIScrollView scrollview;

        [Header("邀请码")]
        [SerializeField]
        private UILabel m_inviteCodeL;

        [Header("领取集结奖励按钮")]
        [SerializeField]
        private GameObject obj_GetAssembly;

        [Header("集结奖励未领取背景")]
        [SerializeField]
        private GameObject obj_AssemblyNot;

        [Header("集结奖励已领取背景")]
        [SerializeField]
        private GameObject obj_AssemblyDone;

        [Header("已邀请人数")]
        [SerializeField]
        private UILabel m_numInviteFriend;

        [Header("复制按钮")]
        [SerializeField]
        private GameObject m_copyBtn;

        [Header("分享按钮")]
        [SerializeField]
        private GameObject m_sharedBtn;

        /// <summary>
        /// Set in Init; Release unsubscribes only when it is set, which matches the early return in
        /// Init.
        /// </summary>
        private UiWelfareLogic mLogic;
        /// <summary>
        /// Reads the invite state through the logic on each access, so it needs mLogic and always
        /// returns current data.
        /// </summary>
        public CInviteFriendsInfo mInviteFriendsInfo
        {
            get
            {
                return mLogic.MoudlePlay.LogicWelfare.WelfareState.mInviteFriendsInfo;
            }
        }

        /// <summary>
        /// Both popups are created on first use and kept for later clicks.
        /// </summary>
        UiWelfareGetInviteRewardLogic getInviteRewardUiLogic;
        UiSharePicLogic sharePicLogic;

        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);
            mLogic = iLogic;
            // Without logic nothing is subscribed or bound, which is why Release checks mLogic
            // before unsubscribing.
            if (mLogic == null)
            {
                return;
            }
            // Three welfare events drive the panel after Init: a taken invite reward, new invite
            // info that rebuilds the list, and a taken daily reward. All three are removed in
            // Release.
            mLogic.MoudlePlay.LogicWelfare.EventGetInviteReward += GetInviteRewardCallBack;
            mLogic.MoudlePlay.LogicWelfare.EventUpdateInviteInfo += UpdateList;
            mLogic.MoudlePlay.LogicWelfare.EventInviteFriendDailyReward += ChangeDayItem;

            if (m_inviteCodeL != null)
            {
                m_inviteCodeL.text = mInviteFriendsInfo.InviteCode;
            }
            // Exactly one of the two assembly backgrounds is active, following InviteRewardState;
            // GetInviteRewardCallBack repeats this when the reward is taken.
            CTools.SetActive(obj_AssemblyNot, !mInviteFriendsInfo.InviteRewardState);
            CTools.SetActive(obj_AssemblyDone, mInviteFriendsInfo.InviteRewardState);
            // Each button is bound only when it is assigned, so a prefab may leave any of them
            // out.
            if (m_copyBtn != null)
            {
                UIEventListener.Get(m_copyBtn).onClick = OnCopyBtnClick;
            }
            if (m_sharedBtn != null)
            {
                UIEventListener.Get(m_sharedBtn).onClick = OnShareBtnClick;
            }
            if (obj_GetBtn != null)
            {

                UIEventListener.Get(obj_GetBtn).onClick = ClickDayAward;
            }
            if (obj_GetAssembly != null)
            {
                UIEventListener.Get(obj_GetAssembly).onClick = OnAssemblyBtnClick;
            }

            ChangeDayItem();
            UpdateList();
        }

        public void SetControlListPanelDepth(int _depth)
        {
            if (scrollview != null)
            {
                UIPanel script = scrollview.GetComponent<UIPanel>();
                // Same offset as the growth fund list: the scroll panel sits 10 above the given
                // depth.
                script.depth = _depth + 10;
            }
        }

        /// <summary>
        /// Runs on the invite reward event: it refreshes the assembly backgrounds, then closes the
        /// reward popup if one was ever opened.
        /// </summary>
        void GetInviteRewardCallBack()
        {
            CTools.SetActive(obj_AssemblyNot, !mInviteFriendsInfo.InviteRewardState);
            CTools.SetActive(obj_AssemblyDone, mInviteFriendsInfo.InviteRewardState);
            if (getInviteRewardUiLogic != null)
            {
                getInviteRewardUiLogic.Close();
            }
        }

        private void OnCopyBtnClick(GameObject go)
        {
            string _ss = string.Empty;
            // The localized template receives the invite code as its first argument. The copy
            // happens only when the Android linker instance exists, but the notice is shown in
            // every case.
            _ss = string.Format(CTools.GetTextByStrID(90174066), mInviteFriendsInfo.InviteCode);
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(_ss);
            }
            CGameMaster.Instance.MoudlePlay.ShowNotice(90174065);
        }


        //领取每日奖励
        private void ClickDayAward(GameObject go)
        {
            // The request is handed to the welfare logic; the daily backgrounds change later, when
            // EventInviteFriendDailyReward calls ChangeDayItem.
            mLogic.GetInviteDailyReward();
        }

        /// <summary>
        /// 打开邀请好友上面的集结按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnAssemblyBtnClick(GameObject go)
        {
            // Created once and reused; a click while it is showing does nothing, so the popup is
            // not opened twice.
            if (getInviteRewardUiLogic == null)
            {
                getInviteRewardUiLogic = new UiWelfareGetInviteRewardLogic(mLogic);
            }
            if (getInviteRewardUiLogic.IsShowing)
            {
                return;
            }
            getInviteRewardUiLogic.Open();
        }

        private void OnShareBtnClick(GameObject go)
        {
            if (sharePicLogic == null)
            {
                // Same lazy pattern as the reward popup, opened in its invite mode.
                sharePicLogic = new UiSharePicLogic(mLogic.MoudlePlay);
            }
            if (sharePicLogic.IsShowing)
            {
                return;
            }
            sharePicLogic.Open(UiSharePicLogic.E_SharePicUI.Invite);
        }

        //每日的领取状态
        private void ChangeDayItem()
        {
            if (mInviteFriendsInfo != null)
            {
                CTools.SetActive(obj_Not, !mInviteFriendsInfo.BisGetDailyReward);
                CTools.SetActive(obj_Done, mInviteFriendsInfo.BisGetDailyReward);
            }
        }

        /// <summary>
        /// Also serves as the EventUpdateInviteInfo handler, so it rebuilds the list on every
        /// update. The invited count label is updated even when there is no list control; with no
        /// tasks the list is not refreshed and keeps its cells.
        /// </summary>
        private void UpdateList()
        {
            if (m_numInviteFriend != null)
            {
                m_numInviteFriend.text = CTools.GetTextByStrID(90192898, mInviteFriendsInfo.InvitationNum);
            }
            if (controlList == null)
            {
                return;
            }
            controlList.EventSetupObj = this.OnAddItem;
            if (mInviteFriendsInfo.LtInvitationTaskInfo.Count > 0)
            {
                controlList.RefreshCellCount(mInviteFriendsInfo.LtInvitationTaskInfo.Count, true, true);
            }
        }

        /// <summary>
        /// Mirrors the growth fund list: a queued free cell is reused before the task prefab is
        /// loaded. A cell without UiInviteFriendsTaskItemPanel, or with an index past the end of
        /// the task list, is removed and null is returned.
        /// </summary>
        private GameObject OnAddItem(int _nIndex)
        {
            GameObject itemObj = null;
            //先从缓存里面检查，有没有空闲的Item实体
            if (controlList.CellQueue.Count > 0)
            {
                itemObj = controlList.CellQueue.Dequeue();
            }
            if (itemObj == null)
            {
                itemObj = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_InvitationCodeLlistModel.prefab", controlList.transform);
            }
            if (itemObj != null)
            {
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                UiInviteFriendsTaskItemPanel script = itemObj.GetComponent<UiInviteFriendsTaskItemPanel>();
                if (script == null)
                {
                    base.UiLogic.RemovePanel(itemObj);
                    return null;
                }

                if (mInviteFriendsInfo.LtInvitationTaskInfo.Count > _nIndex)
                {
                    script.Init(m_iLogic, mInviteFriendsInfo.LtInvitationTaskInfo[_nIndex]);
                }
                else
                {
                    base.UiLogic.RemovePanel(itemObj);
                    return null;
                }
            }
            return itemObj;
        }

       public override void Release()
        {
            if (mLogic != null)
            {
                mLogic.MoudlePlay.LogicWelfare.EventGetInviteReward -= GetInviteRewardCallBack;
                mLogic.MoudlePlay.LogicWelfare.EventUpdateInviteInfo -= UpdateList;
                mLogic.MoudlePlay.LogicWelfare.EventInviteFriendDailyReward -= ChangeDayItem;
            }
            // The list is released whether or not logic was set, and each cell goes through
            // OnReleaseItemPanel.
            controlList.Release(OnReleaseItemPanel);
        }

        //释放物体
        private void OnReleaseItemPanel(GameObject aObj)
        {
            // The row's own Release runs before the panel is removed.
            UiInviteFriendsTaskItemPanel script = aObj.GetComponent<UiInviteFriendsTaskItemPanel>();
            if (script != null)
            {
                script.Release();
            }
            base.UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// 刷新 面板深度
        /// </summary>
        public override void RefreshPanelDepth(int nDepth)
        {
            SetControlListPanelDepth(nDepth);
            base.RefreshPanelDepth(nDepth);
        }
    }
}
