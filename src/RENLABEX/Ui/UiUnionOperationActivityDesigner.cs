/*
 * A union operation activity window built from a recycled list of activity entries, a sign-up
 * button and its gray variant, a join-union button and a sign-up count. Init gives the list
 * control its scroll view and its cell factory, SetupObj, and subscribes to the activity module's
 * refresh events. ShowFinished hides all three buttons and renders from the logic's current
 * UnionOperationInfo. RefreshActiveStateInfo replaces activeInfoList, which SetupObj indexes
 * whenever the list control asks for a cell. It then resizes the list, updates the count label and
 * picks which buttons are visible. Clicking an entry branches on its state, and Release
 * unsubscribes from the events and releases the list cells.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionOperationActivityDesigner : NGUIDesignerBase
    {
        [Tooltip("m_uiScrolView")]
        public UIScrollView m_uiScrolView;

        [Tooltip("ListControl")]
        public RENLABEXListControl m_uiListControl;

        [Tooltip("报名按钮")]
        public GameObject m_uiSignUpBtn;

        [Tooltip("报名灰色")]
        public GameObject m_uiSignUpGray;

        [Tooltip("报名按钮图片")]
        public RenlabexUISprite m_uiBtnSprite;

        [Tooltip("加入公会")]
        public GameObject m_uiJoinUnion;

        [Tooltip("报名人数")]
        public UILabel m_uiJoinNumLabel;

        [Tooltip("关闭")]
        public GameObject m_uiClose;

        private UiUnionOperationActivityLogic m_iUiLogic;

        /// <summary>
        /// The data behind the list cells. SetupObj indexes it by cell index, so it must be
        /// replaced before RefreshCellCount asks for cells.
        /// </summary>
        private System.Collections.Generic.List<UnionOperationActivityStateInfo> activeInfoList;

        #region Message

        /// <summary>
        /// 初始化接口
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiUnionOperationActivityLogic;

            if (m_uiListControl != null)
            {
                // The list control scrolls this view and calls SetupObj for each cell it needs.
                m_uiListControl.m_uiScrollView = m_uiScrolView;
                m_uiListControl.EventSetupObj = SetupObj;
            }

            // Module refreshes update the window while it is open. Both handlers are removed in
            // Release.
            m_iUiLogic.m_iMoudlePlay.LogicUnion.UnionOperationActivity.EventRefreshActiveStateInfo += RefreshActiveStateInfo;
            m_iUiLogic.m_iMoudlePlay.LogicUnion.UnionOperationActivity.EventRefreshJoinState += RefreshJoinStateInfo;

            ToolsForUI.AddClickEvent(m_uiSignUpBtn, OnClickSignUp);
            ToolsForUI.AddClickEvent(m_uiJoinUnion, OnClickJoinUnion);
            ToolsForUI.AddClickEvent(m_uiClose, OnClickClose);
        }

        /// <summary>
        /// 显示完成接口
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            // These stay hidden until SetBtnState decides which ones to show.
            CommonDesigner.SetObjectVisable(m_uiJoinUnion, false);//默认隐藏
            CommonDesigner.SetObjectVisable(m_uiSignUpBtn, false);//默认隐藏
            CommonDesigner.SetObjectVisable(m_uiSignUpGray, false);//默认隐藏
            activeInfoList = m_iUiLogic.UnionOperationActivityInfo.ActivityStateInfo;

            // Passing true resets the list position and then jumps to the first entry that is
            // waiting for a reward.
            RefreshActiveStateInfo(m_iUiLogic.UnionOperationActivityInfo,true);
        }

        public override void Release()
        {
            m_iUiLogic.m_iMoudlePlay.LogicUnion.UnionOperationActivity.EventRefreshActiveStateInfo -= RefreshActiveStateInfo;
            m_iUiLogic.m_iMoudlePlay.LogicUnion.UnionOperationActivity.EventRefreshJoinState -= RefreshJoinStateInfo;

            if (m_uiListControl != null)
            {
                // Removes the cell factory, then releases the list's cells through the logic.
                m_uiListControl.EventSetupObj -= SetupObj;
                m_uiListControl.Release(m_iUiLogic);
            }

            base.Release();
        }

        #endregion

        /// <summary>
        /// 显示面板
        /// </summary>
        private GameObject SetupObj(int nindex)
        {
            GameObject gob = null;
            // A pooled cell from CellQueue is reused before a new instance of the prefab is
            // loaded.
            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0)
            {
                gob = m_uiListControl.CellQueue.Dequeue();
            }

            if (gob == null)
            {
                gob = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildOperation/Guild_operationItem.prefab", m_uiListControl.transform);
            }

            if (gob != null)
            {
                UiUnionOperationActivityItemPanel item = gob.GetComponent<UiUnionOperationActivityItemPanel>();
                if (item != null)
                {
                    item.UiLogic = UiLogic;
                    // The item is set up again every time, because a reused cell may have shown a
                    // different entry before.
                    item.Init();
                    item.EventOnActiveItemClick = OnActivityitemClick;
                    // nindex must be lower than the count last given to RefreshCellCount.
                    item.SetUp(activeInfoList[nindex]);                    
                }
            }

            return gob;
        }

        /// <summary>
        /// 加入公会
        /// </summary>
        private void OnClickJoinUnion(GameObject go)
        { 
            m_iUiLogic.m_iMoudlePlay.OpenFunction(E_UIForType.UI_Union);
            m_iUiLogic.Close();
        }

        /// <summary>
        /// 报名
        /// </summary>
        private void OnClickSignUp(GameObject go)
        {
            m_iUiLogic.RequestApplyJoinMsg();
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// 点击了活动信息
        /// </summary>
        private void OnActivityitemClick(UnionOperationActivityStateInfo activityinfo)
        {
            // InProgress and NextRound go to the activity and close the window. WaitForReward
            // requests the join reward and keeps the window open. Every other state does nothing.
            switch (activityinfo.ActiveState)
            {
                case UnionOperationActivityState.InProgress:
                case UnionOperationActivityState.NextRound:
                    {
                        m_iUiLogic.GotoActivity(activityinfo.m_UnionActivityData);
                        m_iUiLogic.Close();
                        break;
                    }
                case UnionOperationActivityState.WaitForReward:
                    {
                        m_iUiLogic.RequestGetJoinRewardMsg(activityinfo.ActiveId);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新是否报名了
        /// </summary>
        private void RefreshJoinStateInfo()
        {
            SetBtnState();
            if (m_uiJoinNumLabel != null)
            {
                // The count label is a localized string with the current join number as its
                // argument.
                m_uiJoinNumLabel.text = CTools.GetTextByStrID(90161347,m_iUiLogic.UnionOperationActivityInfo.JoinNum);
            }
        }

        /// <summary>
        /// 刷新活动信息
        /// </summary>
        private void RefreshActiveStateInfo(UnionOperationInfo info,bool resetPos)
        {
            // A null info is ignored, and the list that is already shown stays as it is.
            if (info==null)
            {
                return;
            }

            activeInfoList = info.ActivityStateInfo;
            // The cell count equals the number of entries, and resetPos is passed on to the list
            // control unchanged.
            m_uiListControl.RefreshCellCount(activeInfoList.Count, resetPos, true);
            if (resetPos)
            {
                // For example, states [InProgress, WaitForReward, WaitForReward] give index 1, so
                // the list jumps to the second entry. With no such entry the result is -1 and
                // there is no jump.
                int index = activeInfoList.FindIndex(i => i.ActiveState == UnionOperationActivityState.WaitForReward);
                if (index!=-1)
                {
                    m_uiListControl.GotoIndex(index);
                }
            }
            
            if (m_uiJoinNumLabel != null)
            {
                m_uiJoinNumLabel.text = CTools.GetTextByStrID(90161347, info.JoinNum);
            }
            SetBtnState();
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void SetBtnState()
        {
            // A player who is not in a union sees only the join-union button.
            if (!m_iUiLogic.m_iMoudlePlay.LogicUnion.InUnion())
            {
                CommonDesigner.SetObjectVisable(m_uiJoinUnion, true);
                CommonDesigner.SetObjectVisable(m_uiSignUpBtn,false);
                CommonDesigner.SetObjectVisable(m_uiSignUpGray, false);
                return;
            }       
            
            CommonDesigner.SetObjectVisable(m_uiJoinUnion, false);

            if (m_uiSignUpGray!=null)
            {
                // Both sign-up objects follow IsJoin with opposite values. When joined, only the
                // gray one shows; otherwise only the active one shows.
                CommonDesigner.SetObjectVisable(m_uiSignUpGray, m_iUiLogic.UnionOperationActivityInfo.IsJoin);
            }

            if (m_uiSignUpBtn != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSignUpBtn, !m_iUiLogic.UnionOperationActivityInfo.IsJoin);
            }        
        }
    }
}
