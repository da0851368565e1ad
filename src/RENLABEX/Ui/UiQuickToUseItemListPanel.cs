/*
 * Builds and keeps the health pool item rows for the quick-use window. SetData stores the logic
 * object, starts a new row list, fills it from HealthPoolItemList, and then lays out the table and
 * resets the scroll view. Release returns the rows to the pool through ToolsForUI.ClearPanelList
 * before the base release.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiQuickToUseItemListPanel : UiItemCommonPanelBase
    {

        #region 组件

        [SerializeField]
        [Tooltip("血池道具列表")]
        private UITable m_TBHealthPoolItem = null; // 道具列表

        [SerializeField]
        [Tooltip("血池道具ScrollView")]
        private UIScrollView m_SVHealthPoolItem = null;
        #endregion 组件

        UiQuickToUesLogic m_iUiLogic = null; // 数据与逻辑
        /// <summary>
        /// Replaced by every SetData call and null before the first one.
        /// </summary>
        private List<UiQuickToUseItemPanel> m_ltItemPanel = null;  // 道具列表

        #region 方法

        public void SetData(UiQuickToUesLogic _uiLogic)
        {
            m_iUiLogic = _uiLogic;
            // Because the list starts empty here, every index in UpdateItemList creates a new
            // panel.
            m_ltItemPanel = new List<UiQuickToUseItemPanel>();
            UpdateItemList();

            if(m_TBHealthPoolItem != null)
            {
                m_TBHealthPoolItem.Reposition();
            }
            if(m_SVHealthPoolItem != null)
            {
                m_SVHealthPoolItem.ResetPosition();
            }
        }

        public override void Release()
        {
            ReleaseItemPanelList();
            base.Release();
        }

        #endregion 方法

        #region 逻辑
        /// <summary>
        /// 根据数据表更新道具列表
        /// </summary>
        private void UpdateItemList()
        {
            // Indexes past the current panel count get a new panel, and lower indexes reuse the
            // one already stored.
            for (int index = 0; index < m_iUiLogic.HealthPoolItemList.Count; index++)
            {
                UiQuickToUseItemPanel _panel = null;
                // 如果_panel是null则从池中创建
                if (index >= m_ltItemPanel.Count)
                {
                    _panel = CreateItemPanel();
                }
                else//不为null则设置数据
                {
                    _panel = m_ltItemPanel[index];
                }
                //刷新数据
                if (_panel != null)
                {
                    // 重写一下UiLogic，因为父类中获取UiLogic只获取了一遍
                    _panel.UiLogic = m_iUiLogic;
                    // A null panel is skipped, so the row list can end up shorter than
                    // HealthPoolItemList.
                    _panel.SetUp(m_iUiLogic.HealthPoolItemList[index], m_iUiLogic);
                    m_ltItemPanel.Add(_panel);
                }
            }
        }

        UiQuickToUseItemPanel CreateItemPanel()
        {
            // m_TBHealthPoolItem must be assigned, because its transform is used here without a
            // check.
            GameObject objPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/QuickuseSetWindow_quickbloodpoollistModel.prefab", m_TBHealthPoolItem.transform);
            if (objPanel != null)
            {
                UiQuickToUseItemPanel  uiPanel = objPanel.GetComponent<UiQuickToUseItemPanel>();
                if (uiPanel != null)
                {
                    uiPanel.Release();
                    return uiPanel;
                }
                else
                {
                    // A prefab without the row component is handed back to the logic, and null is
                    // returned.
                    m_iUiLogic.RemovePanel(objPanel);
                }
            }
            return null;
        }

        /// <summary>
        /// 释放道具panel
        /// </summary>
        void ReleaseItemPanelList()
        {
            // The rows go back through the logic's pool helper, which takes the list by ref.
            ToolsForUI.ClearPanelList(ref m_ltItemPanel, m_iUiLogic);
        }

        #endregion 逻辑

    }
}
