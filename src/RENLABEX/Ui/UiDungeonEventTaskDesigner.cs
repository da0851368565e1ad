/*
 * Drives the dungeon event task window. ShowFinished rebuilds the task list from the logic's
 * ltDungeonEvent, one item panel per event with its task state, and selects the entry matching the
 * logic's aDungeonEventData, or the first entry when that is null. Selecting an entry, by that
 * code or by the entry's click, stores its event data, fills the description and reward items, and
 * shows an action button for the task status; only the go button is wired, to OnClickDoTask. The
 * go button looks up the event's node, refuses when that node is the current world or a trial is
 * running, and otherwise requests the transfer and closes the window.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// UI_地宫事件任务window的Designer类.
    /// </summary>
    public class UiDungeonEventTaskDesigner : NGUIDesignerBase
    {
        #region 字段
        /// <summary>
        /// 地宫剧情任务列表table
        /// </summary>
        [SerializeField, Tooltip("地宫剧情任务列表table")]
        private global::UITable m_uiTableDungeonTask;

        /// <summary>
        /// 地宫剧情任务ScrollView
        /// </summary>
        [SerializeField, Tooltip("地宫剧情任务ScrollView")]
        private global::UIScrollView m_uiScollView;

        /// <summary>
        /// 任务描述
        /// </summary>
        [SerializeField, Tooltip("任务描述")]
        private global::UILabel m_uiLabelDungeonDes;

        /// <summary>
        /// 任务奖励预览
        /// </summary>
        [SerializeField, Tooltip("任务奖励预览")]
        private global::UITable m_uiTableRewardCosts;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField, Tooltip("前往按钮")]
        private global::UIButton m_uiButtonDoTask;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField, Tooltip("前往按钮")]
        private global::UIButton m_uiButtonDoingTask;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField, Tooltip("前往按钮")]
        private global::UIButton m_uiButtoFinishTask;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Tooltip("关闭按钮")]
        private global::UIButton m_uiButtonClose;

        /// <summary>
        /// Reward item panels of the selected event; SetReward replaces them and RemoveRewardList
        /// empties them.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCommonSmallItemPanel;

        /// <summary>
        /// Task entries in creation order; entries whose prefab or component failed to load are
        /// absent, so indices can differ from those of ltDungeonEvent.
        /// </summary>
        private List<UiDungeonEventTaskItemPanel> m_ltDungeonEventTaskItemPanel;

        /// <summary>
        /// The direct cast in Init throws if UiLogic is of another type; the field stays null when
        /// UiLogic is null.
        /// </summary>
        private UiDungeonEventTaskLogic m_iUiLogic;

        /// <summary>
        /// Event data of the selected entry; OnClickDoTask reads its iId to find the node.
        /// </summary>
        private DungeonEventData m_aDungeonEventData;
        #endregion

        #region 方法

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="UiDungeonEventTaskDesigner"/> class.
        /// 构造函数
        /// </summary>
        public UiDungeonEventTaskDesigner()
            : base()
        {
        }

        /// <summary>
        /// 通过KGUI.BomberUiPanelSetupDistributeModul.PanelEnter的反射调用。
        /// 不要随便改名字和参数。
        /// </summary>
        public override void Init()
        {
            if (this.UiLogic != null)
            {
                m_iUiLogic = (UiDungeonEventTaskLogic)this.UiLogic;
            }

            // All three action buttons start hidden; OnSelectEvent shows the one that fits the
            // selected task.
            if (m_uiButtonDoTask != null)
            {
                m_uiButtonDoTask.gameObject.SetActive(false);
            }

            if (m_uiButtonClose != null)
            {
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick = OnClickClose;
            }

            if (m_uiButtonDoingTask != null)
            {
                m_uiButtonDoingTask.gameObject.SetActive(false);
            }

            if (m_uiButtoFinishTask != null)
            {
                m_uiButtoFinishTask.gameObject.SetActive(false);
            }

            base.Init();
        }

        
        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// Shows the finished.
        /// </summary>
        public override void ShowFinished()
        {
            // The list is built only once the window has finished showing, and before
            // base.ShowFinished runs.
            this.SetTaskInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// 点击去做任务
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnClickDoTask(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // The selected entry's event id picks the node; OnSelectEvent sets
                // m_aDungeonEventData before it attaches this handler, and that is the only place
                // the handler is attached.
                CDungeonNodeInfo dungeonNode = m_iUiLogic.GetDungeonEventNode(m_aDungeonEventData.iId);

                // Same refusals as the transfer window: travel to the current world is refused
                // first, then travel during a trial.
                if (AData<WorldDungeonData>.Dict.ContainsKey(dungeonNode.WorldId) && AData<WorldDungeonData>.Dict[dungeonNode.WorldId].nWorldId == CGameMaster.Instance.MoudlePlay.CurWorldId)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099462, 0);
                    return;
                }
                else if (m_iUiLogic.MoudlePlay.TrialLogic.IsTrialing())
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(90100552, 0);
                    return;
                }
                CGameMaster.Instance.MoudlePlay.LogicDungeon.SendGoToDungeonWolrd(dungeonNode);

                if (this.UiLogic != null)
                {
                    this.UiLogic.Close();
                }
            }
        }

        /// <summary>
        /// 设置任务信息
        /// </summary>
        private void SetTaskInfo()
        {
            // Dropping the old entries first keeps repeated calls from stacking duplicate rows.
            RemoveList();
            Setup();
            if (m_ltDungeonEventTaskItemPanel != null && m_ltDungeonEventTaskItemPanel.Count > 0)
            {
                if (m_iUiLogic.aDungeonEventData != null)
                {
                    for (int i = 0; i < m_ltDungeonEventTaskItemPanel.Count; ++i)
                    {
                        // Entries are matched by iId; if none matches, nothing is selected.
                        if (m_ltDungeonEventTaskItemPanel[i].aDungeonEventData.iId == m_iUiLogic.aDungeonEventData.iId)
                        {
                            OnSelectEvent(m_ltDungeonEventTaskItemPanel[i]);
                            break;
                        }
                    }
                }
                else
                {
                    // Without a preferred event, the first entry is shown.
                    OnSelectEvent(m_ltDungeonEventTaskItemPanel[0]);
                }
            }
        }

        /// <summary>
        /// 设置奖励
        /// </summary>
        /// <param name="aDungeonEventData">A dungeon event data.</param>
        private void SetReward(DungeonEventData aDungeonEventData)
        {
            if (aDungeonEventData == null)
            {
                return;
            }

            // Shows the description, then rebuilds the reward row only when the event lists reward
            // ids; a null or empty id list leaves the row as it was.
            if (m_uiLabelDungeonDes != null && aDungeonEventData.desc != null)
            {
                m_uiLabelDungeonDes.text = aDungeonEventData.desc;
            }

            if (m_uiTableRewardCosts != null)
            {
                if (aDungeonEventData.arrRewardsItemID != null && aDungeonEventData.arrRewardsItemID.Length > 0)
                {
                    RemoveRewardList();

                    UiCommonSmallItemPanel panel = null;
                    m_ltCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
                    for (int i = 0; i < aDungeonEventData.arrRewardsItemID.Length; i++)
                    {
                        // Each id is read directly from the item table, and a panel is made only
                        // when the entry is not null, so the row can hold fewer items than ids.
                        ItemBaseData itemData = AData<ItemBaseData>.Dict[aDungeonEventData.arrRewardsItemID[i]];
                        if (itemData != null)
                        {
                            GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                                m_uiTableRewardCosts.transform);

                            if (go != null)
                            {
                                panel = go.GetComponent<UiCommonSmallItemPanel>();
                                if (panel != null)
                                {
                                    // UiLogic is assigned before Init and SetData, the same order
                                    // Setup uses for task entries.
                                    panel.UiLogic = this.UiLogic;
                                    panel.Init();
                                    panel.SetData(itemData);

                                    panel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                                    m_ltCommonSmallItemPanel.Add(panel);
                                }
                            }
                        }
                    }
                    m_uiTableRewardCosts.Reposition();
                }
            }
        }

        /// <summary>
        /// 构建
        /// </summary>
        private void Setup()
        {
            // Both the table and the scroll view are required; without either, no entries are
            // created.
            if (m_uiTableDungeonTask != null && m_uiScollView != null)
            {
                if (m_iUiLogic.ltDungeonEvent != null && m_iUiLogic.ltDungeonEvent.Count > 0)
                {
                    UiDungeonEventTaskItemPanel panel = null;
                    m_ltDungeonEventTaskItemPanel = new List<UiDungeonEventTaskItemPanel>();
                    for (int i = 0; i < m_iUiLogic.ltDungeonEvent.Count; ++i)
                    {
                        GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_DramaTaskWindow/DramaTask_tasklistModel.prefab",
                            m_uiTableDungeonTask.transform);

                        if (go != null)
                        {
                            panel = go.GetComponent<UiDungeonEventTaskItemPanel>();
                            if (panel != null)
                            {
                                panel.UiLogic = this.UiLogic;
                                panel.Init();

                                // The callback is set before Setup and SetState, and a click on
                                // the entry leads back to OnSelectEvent.
                                panel.EventSelectEvent = OnSelectEvent;
                                panel.Setup(m_iUiLogic.ltDungeonEvent[i].Data);
                                // The state text and the stored task info come from the logic's
                                // GetTaskInfoState for that event; a null result marks the entry
                                // as having no task info.
                                panel.SetState(m_iUiLogic.GetTaskInfoState(m_iUiLogic.ltDungeonEvent[i]));
                                m_ltDungeonEventTaskItemPanel.Add(panel);
                            }
                        }

                    }
                    m_uiTableDungeonTask.Reposition();
                    // Scrolling is reset after the table has been laid out, so the list opens at
                    // its start.
                    m_uiScollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Ignores a null panel or one without event data; otherwise marks the panel selected,
        /// shows its rewards and picks the action button.
        /// </summary>
        private  void OnSelectEvent(UiDungeonEventTaskItemPanel panel)
        {
            if (panel != null && panel.aDungeonEventData != null)
            {
                m_aDungeonEventData = panel.aDungeonEventData;
                panel.SetSelect();
                this.SetReward(panel.aDungeonEventData);

                if (panel.aTaskInfo != null)
                {
                    // Can shows the go button and attaches OnClickDoTask; Accept shows the
                    // in-progress button and detaches the handler; any other status leaves all
                    // three buttons as they were.
                    switch (panel.aTaskInfo.eStatus)
                    {
                        case E_TaskStatus.Can:
                            if (m_uiButtonDoTask != null)
                            {
                                m_uiButtonDoTask.gameObject.SetActive(true);
                                UIEventListener.Get(m_uiButtonDoTask.gameObject).onClick = OnClickDoTask;
                            }

                            if (m_uiButtonDoingTask != null)
                            {
                                m_uiButtonDoingTask.gameObject.SetActive(false);
                            }

                            if (m_uiButtoFinishTask != null)
                            {
                                m_uiButtoFinishTask.gameObject.SetActive(false);
                            }

                            break;
                        case E_TaskStatus.Accept:
                            if (m_uiButtonDoTask != null)
                            {
                                m_uiButtonDoTask.gameObject.SetActive(false);
                                UIEventListener.Get(m_uiButtonDoTask.gameObject).onClick = null;
                            }

                            if (m_uiButtonDoingTask != null)
                            {
                                m_uiButtonDoingTask.gameObject.SetActive(true);
                            }

                            if (m_uiButtoFinishTask != null)
                            {
                                m_uiButtoFinishTask.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
                else
                {
                    // With no task info, only the button in m_uiButtoFinishTask is shown, and the
                    // go handler is detached.
                    if (m_uiButtonDoTask != null)
                    {
                        m_uiButtonDoTask.gameObject.SetActive(false);
                        UIEventListener.Get(m_uiButtonDoTask.gameObject).onClick = null;
                    }

                    if (m_uiButtonDoingTask != null)
                    {
                        m_uiButtonDoingTask.gameObject.SetActive(false);
                    }

                    if (m_uiButtoFinishTask != null)
                    {
                        m_uiButtoFinishTask.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 清空奖励
        /// </summary>
        private void RemoveRewardList()
        {
            // ClearPanelList gets the list by ref, and the field is then set to null so the next
            // build starts a new list.
            if (m_ltCommonSmallItemPanel != null && m_ltCommonSmallItemPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItemPanel, m_iUiLogic);
                m_ltCommonSmallItemPanel = null;
            }
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        private void RemoveList()
        {
            if (m_ltDungeonEventTaskItemPanel != null && m_ltDungeonEventTaskItemPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiDungeonEventTaskItemPanel>(ref m_ltDungeonEventTaskItemPanel, m_iUiLogic);
                m_ltDungeonEventTaskItemPanel = null;
            }
        }

        #region BomberUiPanel接口
        /// <summary>
        /// 清理
        /// </summary>
        public override void Release()
        {
            // Only the task entries are cleared here; the logic reference is dropped after them
            // because RemoveList passes it to ClearPanelList.
            this.RemoveList();
            m_iUiLogic = null;
            base.Release();
        }

        #endregion
        #endregion
    }
}
