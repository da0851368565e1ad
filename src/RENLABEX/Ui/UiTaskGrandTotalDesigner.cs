/*
 * Builds a result window for a grand-total special task from its logic object. The window shows an
 * icon per task type, the rounds done since the logic's starting count, a progress line, a
 * 20-round marker, one action button and two lists of reward item panels. Init casts the logic and
 * subscribes to its refresh event. ShowFinished and every refresh event run Setup, which destroys
 * the panels from the previous run and then rebuilds all content. The button either closes the
 * window or starts the task through the logic. Release clears the panels and the click handler,
 * then unsubscribes before dropping the logic.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 总账任务设计器
    /// </summary>
    public class UiTaskGrandTotalDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast from UiLogic in Init. Setup, the button handlers and SetItemList read it, and it is
        /// null after Release.
        /// </summary>
        private UiTaskGrandTotalLogic m_iUiLogic;
        [SerializeField, Tooltip("icon")]
        private RenlabexUISprite m_uiSpriteIcon;
        [SerializeField, Tooltip("完成几轮label")]
        private UILabel m_uiLabelFinishCount;
        [SerializeField, Tooltip("货币table")]
        private UITable m_uiTableCurrency;
        [SerializeField, Tooltip("道具table")]
        private UITable m_uiTableItem;
        [SerializeField, Tooltip("按钮")]
        private UIButton m_uiBtnSure;
        [SerializeField, Tooltip("20环标志")]
        private Transform m_traTwentyRoot;
        [SerializeField, Tooltip("今日完成次数")]
        private UILabel m_uiLabelFinshedCount;
        [SerializeField, Tooltip("按钮底图")]
        private RenlabexUISprite m_uiBtnBg;
        [SerializeField, Tooltip("按钮文字")]
        private UILabel m_uiLabelBtn;

        // 货币item列表
        private List<UiCommonSmallItemPanel> m_ltTaskCurrencyItemPanel;
        // 道具item列表
        private List<UiCommonSmallItemPanel> m_ltTaskItemPanel;

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiTaskGrandTotalLogic)UiLogic;
                // Every refresh event from the logic reruns Setup. Release removes this same
                // handler.
                m_iUiLogic.EventRefreshTaskTotalInfo += UpdateGrandTotalTaskInfo;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            Setup();
            base.ShowFinished();
        }

        void Setup()
        {
            // Destroys the reward panels built by the previous Setup before new ones are added, so
            // repeated refreshes do not stack duplicate items.
            RemoveItemList();

            E_SpecialTaskType eTaskType = 0;
            // icon
            if (m_uiSpriteIcon != null)
            {
                int nDataID = 0;
                eTaskType = m_iUiLogic.eSpecialTaskType;
                // Any type other than A or B leaves nDataID at 0, and SetIcon receives that value
                // unchanged.
                switch (eTaskType)
                {
                    case E_SpecialTaskType.GrandTotalTaskA:
                        nDataID = 91203246;
                        break;
                    case E_SpecialTaskType.GrandTotalTaskB:
                        nDataID = 91203245;
                        break;
                }
                SetIcon(m_uiSpriteIcon, nDataID);
            }

            // 完成几轮
            if (m_uiLabelFinishCount != null)
            {
                // 设置相对初始化任务结束数量
                m_uiLabelFinishCount.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90097974, m_iUiLogic.nProgressStep - m_iUiLogic.nInitTaskFinishCount);
            }

            // The button, progress text and 20-round marker are updated only when task and
            // property data exist. Otherwise they keep what an earlier Setup set.
            if (m_iUiLogic.aTaskData != null && m_iUiLogic.aTaskData.propData != null)
            {
                int nMaxTimes = 0;
                if (m_uiBtnSure != null && m_uiLabelBtn != null && m_uiBtnBg != null)
                {
                    // Resets the button's click delegate before a single handler is attached
                    // below.
                    UIEventListener.Get(m_uiBtnSure.gameObject).onClick = null;
                    int nProgressStep = m_iUiLogic.nProgressStep;
                    int nLen = m_iUiLogic.aTaskData.propData.maxTimesArr.Length;
                    // The last entry of maxTimesArr is taken as the total round count; for
                    // example, {5, 10, 20} gives 20.
                    nMaxTimes = m_iUiLogic.aTaskData.propData.maxTimesArr[nLen - 1];
                    // 任务完成
                    if (nProgressStep >= nMaxTimes)
                    {
                        // Once the step count reaches the total, the button only closes the
                        // window.
                        ToolsForUI.AddClickEvent(m_uiBtnSure.gameObject, OnClickSure);
                        m_uiLabelBtn.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90090046);
                        SetIcon(m_uiBtnBg, 91203067);
                    }
                    // 还没完成
                    else
                    {
                        // 接取
                        bool bTeamLeader = m_iUiLogic.MoudlePlay.TeamLogic.SelfIsLeader();
                        // For type B, only the team leader gets the start button and other members
                        // get the close button. Every other type always gets the start button.
                        if (eTaskType == E_SpecialTaskType.GrandTotalTaskB)
                        {
                            if (bTeamLeader == true)
                            {
                                ToolsForUI.AddClickEvent(m_uiBtnSure.gameObject, OnClickGo);
                                m_uiLabelBtn.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90094781);
                                SetIcon(m_uiBtnBg, 91203068);
                            }
                            else
                            {
                                ToolsForUI.AddClickEvent(m_uiBtnSure.gameObject, OnClickSure);
                                m_uiLabelBtn.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90090046);
                                SetIcon(m_uiBtnBg, 91203067);
                            }
                        }
                        else
                        {
                            ToolsForUI.AddClickEvent(m_uiBtnSure.gameObject, OnClickGo);
                            m_uiLabelBtn.text = CTools.GetTextByStrID((int)StringIdCommonData.id_90094781);
                            SetIcon(m_uiBtnBg, 91203068);
                        }
                    }
                }
                if (m_uiLabelFinshedCount != null)
                {
                    string strFinishedCount = string.Empty;
                    // Types other than A and B leave the text empty. nMaxTimes stays 0 unless the
                    // button block above read it from maxTimesArr.
                    switch (eTaskType)
                    {
                        // A类大总账
                        case E_SpecialTaskType.GrandTotalTaskA:
                            strFinishedCount = CTools.GetTextByStrID((int)StringIdCommonData.id_90097975, m_iUiLogic.nProgressStep, nMaxTimes);
                            break;

                        // B类大总账
                        case E_SpecialTaskType.GrandTotalTaskB:
                            strFinishedCount = CTools.GetTextByStrID((int)StringIdCommonData.id_90161231, m_iUiLogic.nProgressStep, nMaxTimes);
                            break;
                    }
                    m_uiLabelFinshedCount.text = strFinishedCount;
                }
                if (m_traTwentyRoot != null && m_iUiLogic.aTaskData.propData.maxTimesArr.Length > 0)
                {
                    // 设置相对初始化任务数量
                    int nDoneTimes = m_iUiLogic.nProgressStep - m_iUiLogic.nInitTaskFinishCount;
                    // Counts rounds relative to the starting count. The marker shows at 20, 40 and
                    // so on, and also at 0, since 0 % 20 == 0.
                    bool bShowExtraIcon = nDoneTimes % 20 == 0;
                    CommonDesigner.SetObjectVisable(m_traTwentyRoot.gameObject, bShowExtraIcon);
                }
            }

            // 奖励item
            m_ltTaskCurrencyItemPanel = new List<UiCommonSmallItemPanel>();
            m_ltTaskItemPanel = new List<UiCommonSmallItemPanel>();
            if (m_uiTableCurrency != null)
            {
                // Creates one panel per currency reward from the prefab under this table.
                // Reposition then lays out the new children.
                m_ltTaskCurrencyItemPanel = SetItemList(m_uiTableCurrency.transform, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/TaskSettlementTipsWindow_GetEconomicModel.prefab", m_iUiLogic.ltCurrencyRewardList);
                m_uiTableCurrency.Reposition();
            }
            if (m_uiTableItem != null)
            {
                // Same as the currency table, but for item rewards with the item prefab.
                m_ltTaskItemPanel = SetItemList(m_uiTableItem.transform, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/TaskSettlementTipsWindow_GetItemModel.prefab", m_iUiLogic.ltItemRewardList);
                m_uiTableItem.Reposition();
            }
        }

        /// <summary>
        /// Closes the window through the logic.
        /// </summary>
        void OnClickSure(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// Hands off to the logic's DoTask to start the task.
        /// </summary>
        void OnClickGo(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.DoTask();
            }
        }

        /// <summary>
        /// Builds panels in reward order through the same logic object. An entry is skipped when
        /// its prefab does not load or lacks UiCommonSmallItemPanel, so the returned list can be
        /// shorter than the rewards. A null reward list or null root returns an empty list.
        /// </summary>
        List<UiCommonSmallItemPanel> SetItemList(Transform m_traItemRoot, string strPath, List<CTaskRewardsInfo> ltTaskRewards)
        {
            List<UiCommonSmallItemPanel> ltPanel = new List<UiCommonSmallItemPanel>();
            if (ltTaskRewards != null && m_traItemRoot != null)
            {
                for (int i = 0; i < ltTaskRewards.Count; i++)
                {
                    UiCommonSmallItemPanel iPanel = null;
                    var traItem = m_iUiLogic.AddPanelWithPathAndLoacalData(strPath, m_traItemRoot);
                    if (traItem != null)
                    {
                        iPanel = traItem.GetComponent<UiCommonSmallItemPanel>();
                        if (iPanel != null)
                        {
                            // The logic is assigned before Init, the order the designers in this
                            // file rely on, because their Init reads UiLogic.
                            iPanel.UiLogic = UiLogic;
                            iPanel.Init();
                            iPanel.SetData(ltTaskRewards[i].aItemData, ltTaskRewards[i].nItemCount);
                            ltPanel.Add(iPanel);
                        }
                    }
                }
            }

            return ltPanel;
        }

        /// <summary>
        /// The event's type argument is not used; any refresh rebuilds the whole window.
        /// </summary>
        void UpdateGrandTotalTaskInfo(E_SpecialTaskType eType)
        {
            Setup();
        }

        /// <summary>
        /// Passes both panel lists to ToolsForUI.ClearPanelList along with the logic, then nulls
        /// them. It does nothing once the logic is null, so Release calls it before clearing
        /// m_iUiLogic.
        /// </summary>
        void RemoveItemList()
        {
            if (m_iUiLogic != null)
            {
                // 道具奖励列表
                if (m_ltTaskCurrencyItemPanel != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltTaskCurrencyItemPanel, m_iUiLogic);
                    m_ltTaskCurrencyItemPanel = null;
                }
                if (m_ltTaskItemPanel != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltTaskItemPanel, m_iUiLogic);
                    m_ltTaskItemPanel = null;
                }
            }
        }

        public override void Release()
        {
            RemoveItemList();
            if (m_uiBtnSure != null)
            {
                // Clears the click delegate so the button holds no handler into this released
                // designer.
                UIEventListener.Get(m_uiBtnSure.gameObject).onClick = null;
            }

            if (m_iUiLogic != null)
            {
                // Matches the subscription made in Init.
                m_iUiLogic.EventRefreshTaskTotalInfo -= UpdateGrandTotalTaskInfo;
            }
            m_iUiLogic = null;

            base.Release();
        }
    }
}
