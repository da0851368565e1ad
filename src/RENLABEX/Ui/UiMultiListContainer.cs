/*
 * Keeps a flat list of top-level items and makes them behave as an accordion: when one item opens,
 * every other open item is closed, then the table is laid out again. Items report clicks through
 * their EventOnClick, which AddItem subscribes to; an item's Select raises it only when that item
 * has children. After a layout change the scroll view is reset when the content fits within the
 * visible area.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 多列表容器
    /// 支持展开菜单 一次只能展开一个
    /// 创建子菜单要用 UiMultiListItemPanel
    /// </summary>
    public class UiMultiListContainer : NGUIPanelBase
    {
        public UIScrollView         m_uiScrollViewContainer;
        public UITable              m_uiTableContainer;

        /// <summary>
        /// Created lazily by AddItem; null until the first add and again after Release.
        /// </summary>
        private List<UiMultiListItem>       m_ltChildPanels;
        
        /// <summary>
        /// 添加一个列表项
        /// </summary>
        /// <param name="aMultiListItem"></param>
        public void AddItem(UiMultiListItem aMultiListItem)
        {
            if (m_ltChildPanels == null)
            {
                m_ltChildPanels = new List<UiMultiListItem>();
            }

            // Subscribing here is what lets this container close sibling items; an item added by
            // other means is never closed by it.
            aMultiListItem.EventOnClick += OnClickExpand;

            m_ltChildPanels.Add(aMultiListItem);
        }

        /// <summary>
        /// 从容器里移除一个列表项
        /// </summary>
        /// <param name="aMultiListItem"></param>
        public void RemoveItem(UiMultiListItem aMultiListItem)
        {
            // 移除事件监听
            aMultiListItem.EventOnClick -= OnClickExpand;

            // 从列表中移除
            m_ltChildPanels.Remove(aMultiListItem);
        }

        /// <summary>
        /// 直接选中一个子面板
        /// </summary>
        /// <param name="nIdx"></param>
        public void SelectOne(int nIdx)
        {
            // Indices past the end are ignored. Selecting goes through the item's own Select,
            // which expands it and its first child.
            if (m_ltChildPanels != null && m_ltChildPanels.Count > nIdx)
            {
                m_ltChildPanels[nIdx].Select(true);
            }
        }

        /// <summary>
        /// 点击打开或者关闭
        /// </summary>
        /// <param name="aSender"></param>
        private void OnClickExpand(UiMultiListItem aSender)
        {
            if (m_ltChildPanels == null)
            {
                return;
            }

            // A collapsing item closes nothing else; only the layout is refreshed.
            if (aSender.IsExpand)
            {
                // 取消其他子菜单的展开
                UiMultiListItem aChildPanel = null;

                for (int i = 0; i < m_ltChildPanels.Count; i++)
                {
                    aChildPanel = m_ltChildPanels[i];

                    // 自己就不用重复设置了
                    if (aSender == aChildPanel)
                    {
                        continue;
                    }

                    // 确定是否已经展开
                    if (aChildPanel != null && aChildPanel.IsExpand)
                    {
                        // Set is used rather than Select so the closed item does not raise its own
                        // click event back into this handler.
                        aChildPanel.Set(false);
                    }
                }
            }

            // 重新设置一下容器的格子位置
            if (m_uiTableContainer != null)
            {
                m_uiTableContainer.Reposition();
            }

            // 需要重新设置一下滚动条的位置
            if (m_uiScrollViewContainer != null)
            {
                Bounds aSize = NGUIMath.CalculateRelativeWidgetBounds(m_uiTableContainer.transform);

                if (m_uiScrollViewContainer.panel != null)
                {
                    // When the content is no taller than the view, the scroll position is reset so
                    // the list does not stay scrolled away.
                    if (aSize.size.y <= m_uiScrollViewContainer.panel.GetViewSize().y)
                    {
                        m_uiScrollViewContainer.ResetPosition();
                    }
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Release()
        {
            if (m_ltChildPanels != null)
            {
                m_ltChildPanels.Clear();
                m_ltChildPanels = null;
            }

            base.Release();
        }
    }
}
