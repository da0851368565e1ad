/*
 * Shows the details of one dragon-team task (name, description plus a grouping hint, reward items
 * and a Progress/Finish/Awarded button set) and forwards button clicks to
 * UiMyDragonTeamDetailsLogic. SetUp must run first: it stores the logic and the task model that
 * UpdateParam, the click handlers and the reward builder read later. InitAward creates reward item
 * panels from a prefab under the reward table and keeps them in m_ltRewards, which Release later
 * clears through the same logic. The red point on the go-to button is refreshed at the end of each
 * SetUp call and can also be refreshed on its own through UpdateRedPoint.
 */
using LiteCommon;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;


namespace RENLABEX.Ui
{

    /// <summary>
    /// 寻龙团详情界面内容里的任务信息
    /// </summary>
    public class UIMyDragonTeamDetailsByTaskInfoPanel : UiMyDragonTeamActivityInfoPanel
    { 
        [SerializeField]
        [Tooltip("任务面板")]
        GameObject m_objTaskPanel;
        [SerializeField]
        [Tooltip("任务名字")]
        UILabel m_uiTaskName;
        [SerializeField]
        [Tooltip("任务形式")]
        private UILabel m_uiTaskType;
        [SerializeField]
        [Tooltip("任务描述")]
        private UILabel m_uiTaskDepict;
        [SerializeField]
        [Tooltip("任务奖励挂点")]
        private UITable m_uiTaskAwarkPoint;
        [SerializeField]
        [Tooltip("查看所有寻龙团人员的任务进度")]
        private GameObject m_uiLookAllTeamTaskProgress;
        [SerializeField]
        [Tooltip("前往按钮")]
        private GameObject m_uiGotoTask;
        [SerializeField]
        [Tooltip("领取按钮")]
        private GameObject m_uiGetTask;
        [SerializeField]
        [Tooltip("已领取显示开关")]
        private GameObject m_uiAgoGetTask;
        [SerializeField]
        [Tooltip("任务描述的滑动")]
        private UIScrollView m_uiTaskDepictScrollView;
        [SerializeField]
        [Tooltip("前往按钮上的红点")]
        private GameObject m_uiGotoTaskRedPoint;
        /// <summary>
        /// Owning logic; set by SetUp and used for loading and removing panels, navigation, reward
        /// claims and red-point queries.
        /// </summary>
        UiMyDragonTeamDetailsLogic m_iUiLogic;
        /// <summary>
        /// Reward item panels created by InitAward, in creation order; cleared and rebuilt on each
        /// InitAward and on Release.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltRewards;
        /// <summary>
        /// Last valid task model passed to SetUp; the go-to and claim handlers read its nTaskId,
        /// and UpdateParam re-reads its eTaskState.
        /// </summary>
        RENLABEX.Game.DragonTeamTaskModel aDragonTeamTaskModel;

        //初始化任务详情信息，界面控件赋值
        public void SetUp(UiMyDragonTeamDetailsLogic aUiLogic, RENLABEX.Game.DragonTeamTaskModel aTaskModel)
        {
            // The logic is stored before the check, so a null argument also clears the previous
            // reference and makes later UpdateRedPoint and UpdateParam calls skip their
            // logic-dependent work.
            m_iUiLogic = aUiLogic;
            if (null == m_iUiLogic)
            { return; }

            RENLABEX.Data.TaskTemplate aTemplate = null;
            // The model is kept only when it has a template; otherwise an error is logged and the
            // previously stored model and widgets stay unchanged.
            if (null != aTaskModel && null != aTaskModel.TempLate)
            {
                aDragonTeamTaskModel = aTaskModel;
                aTemplate = aTaskModel.TempLate;

                if (null != m_uiTaskName)
                {
                    m_uiTaskName.text = aTemplate.propData.namei18nTxt;
                }

                if (null != m_uiTaskDepict)
                {
                    // The description text is followed directly by the grouping hint from
                    // GetTaskTypeReferral.
                    m_uiTaskDepict.text = aTemplate.propData.desci18nTxt + GetTaskTypeReferral(aTemplate);
                }

                if (null != m_uiTaskType)
                {
                    // The task-type label is always hidden here, whatever the task's data holds.
                    CommonDesigner.SetObjectVisable(m_uiTaskType.gameObject, false);
                }

                if (null != m_uiTaskDepictScrollView)
                {
                    // Resets the description scroll view, so a new description does not open at
                    // the scroll offset left by the previous task.
                    m_uiTaskDepictScrollView.ResetPosition();
                }

                if (null != m_iUiLogic)
                {
                    // Rewards are built with the model's task level, which InitAward passes on to
                    // each item's display.
                    InitAward(aTemplate, aTaskModel.nTaskLevel);

                    // Handlers are assigned with "=" in InitBtn, so calling SetUp repeatedly
                    // replaces them instead of stacking them.
                    InitBtn();
                }

                SetUpBtnState(aTaskModel.eTaskState);
            }
            else
            {
                if (null != aTaskModel)
                {
                    BLog.E("任务数据为空 " + aTaskModel.nTaskId);
                }
                else { BLog.E("任务数据为空 aTaskModel is Null"); }
                
            }

            UpdateRedPoint();
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        public void UpdateRedPoint()
        {
            if (null != m_iUiLogic)
            {
                // The red point shows only while the dragon logic reports the TaskIsCanTracking
                // red-point type as active.
                CommonDesigner.SetObjectVisable(m_uiGotoTaskRedPoint, m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(RENLABEX.Game.EDragonTeamRedPointType.TaskIsCanTracking));
            }
        }
        /// <summary>
        /// 刷新按钮显示状态
        /// </summary>
        public void UpdateParam()
        {
            if (null != aDragonTeamTaskModel)
            {
                // Reads the stored model again, so it picks up any state change made to that
                // object since SetUp.
                SetUpBtnState(aDragonTeamTaskModel.eTaskState);
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltRewards, m_iUiLogic);
        }

        /// <summary>
        /// 前往、领取、已领取按钮显示状态
        /// </summary>
        /// <param name="eType"></param>
        public void SetUpBtnState(RENLABEX.Game.E_TaskStatus eType)
        {
            // At most one of the three buttons is visible: Progress shows go-to, Finish shows
            // claim, Awarded shows the claimed mark; any other state hides all three.
            CommonDesigner.SetObjectVisable(m_uiGotoTask, eType == RENLABEX.Game.E_TaskStatus.Progress);
            CommonDesigner.SetObjectVisable(m_uiGetTask, eType == RENLABEX.Game.E_TaskStatus.Finish);
            CommonDesigner.SetObjectVisable(m_uiAgoGetTask, eType == RENLABEX.Game.E_TaskStatus.Awarded);
        }

        #region 界面控件数据计算与赋值
        /// <summary>
        /// 获得任务类型推荐语
        /// </summary>
        /// <returns></returns>
        string GetTaskTypeReferral(RENLABEX.Data.TaskTemplate aData)
        {
            // The member-count text is chosen only when grouping is required and more than one
            // member is needed; for example bNeedGroupTeam true with needGroupMemberNum 3 uses the
            // first text ID with 3 as its argument, while a count of 1 or bNeedGroupTeam false
            // uses the second text ID.
            if (aData.propData.bNeedGroupTeam && aData.propData.needGroupMemberNum > 1)
            {
                return CTools.GetTextByStrID(90095726, aData.propData.needGroupMemberNum);
            }
            else
            {
                return CTools.GetTextByStrID(90095725);
            }
        }

        /// <summary>
        /// 初始化按钮事件
        /// </summary>
        private void InitBtn()
        {
            if (null != m_uiGotoTask)
            {
                UIEventListener.Get(m_uiGotoTask).onClick = OnClickGotoTask;
            }
            
            if (null != m_uiGetTask)
            {
                UIEventListener.Get(m_uiGetTask).onClick = OnClickGetTask;
            }

            if (null != m_uiLookAllTeamTaskProgress)
            {
                UIEventListener.Get(m_uiLookAllTeamTaskProgress).onClick = OnClickLookTeamTaskProgress;
            }
        }

        /// <summary>
        /// 查看团队任务进度
        /// </summary>
        /// <param name="go"></param>
        private void OnClickLookTeamTaskProgress(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.GetAllUnFinishedTask();
            }
        }
        /// <summary>
        /// 前往按钮事件
        /// </summary>
        private void OnClickGotoTask(GameObject go)
        {
            m_iUiLogic.GotoTask(aDragonTeamTaskModel.nTaskId);
        }
        /// <summary>
        /// 领取按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGetTask(GameObject go)
        {
            m_iUiLogic.GetTask(aDragonTeamTaskModel.nTaskId);
        }
        /// <summary>
        /// 初始化奖励信息
        /// </summary>
        /// <param name="aTaskData"></param>
        /// <returns></returns>
        private void InitAward(RENLABEX.Data.TaskTemplate aTaskData, int nTaskLevel = 0)
        {
            // Nothing is rebuilt unless the local player, its role data and the reward table all
            // exist; in that case the previous reward panels stay on screen.
            RENLABEX.Game.CMoudlePlay aMoudlePlay = m_iUiLogic.MoudlePlay;
            if (null != aMoudlePlay.World.Self && null != aMoudlePlay.World.Self.DataRoleBase && null != m_uiTaskAwarkPoint)
            {
                // Rewards are selected by the local player's career, cast from the role data to
                // the E_Carrer enum.
                RENLABEX.Data.TaskReward[] aReward = aTaskData.GetRewardsByCarrer((RENLABEX.Data.E_Carrer)aMoudlePlay.World.Self.DataRoleBase.career);
                // Old reward panels are cleared before new ones are created; the list is created
                // afresh when it is null afterwards.
                ToolsForUI.ClearPanelList(ref m_ltRewards, m_iUiLogic);
                if (m_ltRewards == null)
                {
                    m_ltRewards = new List<UiCommonSmallItemPanel>();
                }
                if (null != aReward && aReward.Length > 0)
                {
                    UiCommonSmallItemPanel aTaskAwardItem = null;
                    RENLABEX.Data.ItemBaseData aItemBaseData = null;
                    for (int i = 0; i < aReward.Length; i++)
                    {
                        //打开道具预制体
                        GameObject aResult = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiTaskAwarkPoint.transform);
                        if (null != aResult && null != (aTaskAwardItem = aResult.GetComponent<UiCommonSmallItemPanel>()))
                        {
                            aTaskAwardItem.UiLogic = m_iUiLogic;
                            aTaskAwardItem.Init();

                            // A missing item ID leaves aItemBaseData null and it is passed on as
                            // null.
                            AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(aReward[i].itemId, out aItemBaseData);
                            int nTrackCount = aMoudlePlay.LogicTask.GetTaskTrackCount(aTaskData.iId);
                            // The amount shown is taken from the reward's numArray at the index
                            // the template derives from the track count that LogicTask reports for
                            // this task; if that index returned 2, numArray[2] is shown.
                            int nItemCount = aReward[i].numArray[aTaskData.GetItemIndexByFinishCount(nTrackCount)];
                            aTaskAwardItem.SetNomalItemNums(RENLABEX.Data.E_WeightOrLevel.Weight, nTaskLevel, aItemBaseData, nItemCount);
                            aTaskAwardItem.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                            // Zeroing the local position gives each item the same starting point
                            // before the table's Reposition lays them out.
                            aTaskAwardItem.transform.localPosition = Vector3.zero;
                            // Only instances that carry UiCommonSmallItemPanel are recorded.
                            m_ltRewards.Add(aTaskAwardItem);
                        }
                    }
                    // Lays out all new items once, after the loop.
                    m_uiTaskAwarkPoint.Reposition();
                }
            }
        }
        #endregion
    }
}
