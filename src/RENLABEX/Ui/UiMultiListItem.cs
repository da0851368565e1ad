/*
 * A node in a tree of expandable list items driven by a UIToggle. Selecting a node opens it, shows
 * its direct children and selects the first child, which repeats the same steps further down. Set
 * keeps m_bIsExpand and the toggle value in step, while SetChildVisible shows or hides the
 * children and, on hiding, closes every descendant. Nodes with children notify an owning container
 * through EventOnClick so it can close sibling branches. OnSelected is the hook subclasses
 * override to react to selection.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 多列表Item
    /// 用于显示一个类目
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMultiListItem : NGUIPanelBase
    {
        public UIToggle     m_uiToggle;

        /// <summary>
        /// Direct child items, created lazily by AddItem. A node without children selects on every
        /// click instead of toggling.
        /// </summary>
        private List<UiMultiListItem>       m_ltChildPanels;

        public DelegateOnClick              EventOnClick;

        /// <summary>
        /// 是否正在展开
        /// </summary>
        private bool        m_bIsExpand;

        /// <summary>
        /// 是否当前选中状态
        /// </summary>
        public bool IsExpand
        {
            get{ return m_bIsExpand; }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            m_bIsExpand = false;
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(false);  // 重置所有状态
            }

            if(m_ltChildPanels != null)
            {
                m_ltChildPanels.Clear();
            }

            base.Release();
        }

        /// <summary>
        /// 选中切换--子类通常需要重载它
        /// </summary>
        [BomberUiMethodEditor]
        public virtual void OnClickToggle()
        {
            bool bPop = true;

            // Only nodes with children toggle; a leaf is selected on every click.
            if (m_ltChildPanels != null && m_ltChildPanels.Count > 0)
            {
                // 如果当前就是展开的,点击就需要取消展开
                bPop = !m_bIsExpand;
            }

            Select(bPop);
        }

        public void SelectChild(int nIndex)
        {
            if (m_ltChildPanels != null)
            {
                if (nIndex < m_ltChildPanels.Count)
                {
                    m_ltChildPanels[nIndex].Select(true);
                }
            }
        }

        /// <summary>
        /// 选中
        /// </summary>
        /// <param name="bSelected"></param>
        public void Select(bool bSelected)
        {
            Set(bSelected);
            // The event fires after Set, so the container sees the updated IsExpand.
            if (m_ltChildPanels != null && m_ltChildPanels.Count > 0 && EventOnClick != null)
            {
                EventOnClick(this);
            }

            if (bSelected)
            {
                OnSelected();
                // Example: A has children B (which has C and D) and E. Selecting A shows B and E,
                // then selects B, which shows C and D and selects C.
                SelectChild(0);
            }
        }

        protected virtual void OnSelected()
        {
        }

        public void Set(bool bVisible)
        {
            m_bIsExpand = bVisible;
            if (m_uiToggle != null)
            {
                m_uiToggle.value = bVisible;
            }

            SetChildVisible(m_bIsExpand);
        }

        /// <summary>
        /// 设置列表项可见
        /// </summary>
        /// <param name="bVisible"></param>
        public void SetChildVisible(bool bVisible)
        {
            if (m_ltChildPanels == null)
            {
                return;
            }

            UiMultiListItem aChildPanel = null;
            for (int i = 0; i < m_ltChildPanels.Count; i++)
            {
                aChildPanel = m_ltChildPanels[i];
                if (aChildPanel != null)
                {
                    if (!bVisible)
                    {
                        // 先关闭子孙节点
                        aChildPanel.SetChildVisible(false);
                        if (aChildPanel.m_uiToggle != null)
                        {
                            aChildPanel.m_uiToggle.Set(false);
                        }
                    }

                    // Every child's flag is cleared on both show and hide, so a freshly shown
                    // child starts collapsed until SelectChild reopens the first one.
                    aChildPanel.m_bIsExpand = false;
                    aChildPanel.gameObject.SetActive(bVisible);
                }
            }
        }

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

            m_ltChildPanels.Add(aMultiListItem);
        }

        public void RemoveItem(UiMultiListItem aMultiListItem)
        {
            m_ltChildPanels.Remove(aMultiListItem);
        }

        #region 委托定义
        /// <summary>
        /// 点击回调--由列表容器调用
        /// </summary>
        /// <param name="aSender"></param>
        public delegate void DelegateOnClick(UiMultiListItem aSender);
        #endregion
    }
}
