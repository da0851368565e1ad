/*
 * Reward window with tabs. m_uiTabs and m_uiAwardPanels are matched by index, and clicking a tab
 * shows the panel at the same index and hides the others. Init gives each non-null panel the
 * window logic before initializing it. ShowFinished selects the first tab. Release releases the
 * panels and clears the selection, so the next showing starts from the first tab again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarRewardWndDesigner : NGUIDesignerBase
    {
        #region 显示控件
        [SerializeField]
        [Header("奖励的页签(与面板顺序一一对应)")]
        List<UIToggle> m_uiTabs;
        [SerializeField]
        [Header("奖励的内容面板")]
        List<UiNewUnionWarAwardBasePanel> m_uiAwardPanels; 
        #endregion

        #region 逻辑
        private UiNewUnionWarRewardWndLogic m_Logic;
        /// <summary>
        /// -1 means no tab is selected yet. OnClickTag uses this value to skip a click on the tab
        /// that is already selected.
        /// </summary>
        private int nSelectIndex = -1;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            //初始化逻辑
            m_Logic = (UiNewUnionWarRewardWndLogic)UiLogic;
 
            //初始化面板
            if (m_uiAwardPanels != null)
            {
                for (int i = 0; i < m_uiAwardPanels.Count; i++)
                {
                    if (m_uiAwardPanels[i] == null)
                    {
                        continue;
                    }
                    // UiLogic must be assigned before Init, because the base panel's Init casts it
                    // to the reward window logic.
                    m_uiAwardPanels[i].UiLogic = UiLogic;
                    m_uiAwardPanels[i].Init();
                }
            }

            //初始化tab
            if (m_uiTabs != null)
            {
                for (int i = 0; i < m_uiTabs.Count; i++)
                {
                    if (m_uiTabs[i] == null)
                    {
                        continue;
                    }
                    // One handler serves all tabs. It works out the selected index by matching the
                    // clicked object against the tab list.
                    ToolsForUI.AddClickEvent(m_uiTabs[i].gameObject, OnClickTag);
                }
            }
            base.Init();
        }

        /// <summary>
        /// 显示结束
        /// </summary>
        public override void ShowFinished()
        {
            if (m_Logic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        void InitUi()
        {
            //选中奖励项中的第一个页签
            if(m_uiTabs.Count>0 && m_uiTabs[0]!=null)
            {
                // Goes through the click handler, so the first tab's toggle is set and its panel
                // is shown the same way as after a user click.
                OnClickTag(m_uiTabs[0].gameObject);
            }
        }

        #region 监听事件
        /// <summary>
        /// 点击页签
        /// </summary>
        /// <param name="go"></param>
        void OnClickTag(GameObject go)
        {
            int n_index = -1;
            for (int i = 0; i < m_uiTabs.Count; i++)
            {
                if (m_uiTabs[i] != null && m_uiTabs[i].gameObject == go)
                {
                    m_uiTabs[i].Set(true);
                    n_index = i;
                    break;
                }
            }
            // A repeated click on the current tab returns here, so that panel's Show is not called
            // again.
            if (nSelectIndex != -1 && nSelectIndex == n_index) { return; }
            nSelectIndex = n_index;
            // If go matched no tab, n_index is -1 and every panel is hidden. Example: with three
            // tabs, clicking the second shows panel 1 and hides panels 0 and 2.
            for (int i = 0, iMax = m_uiAwardPanels.Count; i < iMax; i++)
            {
                UiNewUnionWarAwardBasePanel aPanel = m_uiAwardPanels[i];
                if (i == nSelectIndex)
                {
                    aPanel.Show();
                }
                else
                {
                    aPanel.Hide();
                }
            }
        }
        #endregion

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Reset before the panels are released, so the first-tab selection in the next
            // ShowFinished is not skipped as a repeat.
            nSelectIndex = -1;
            for (int i = 0; i < m_uiAwardPanels.Count; i++)
            {
                if (m_uiAwardPanels[i] != null)
                {
                    m_uiAwardPanels[i].Release();
                }
            }
            base.Release();
        }
    }
}
