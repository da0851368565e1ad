/*
 * Hosts the firework celebration window's tabs and sub-panels. Tab i and panel i share an index.
 * Init hooks the close event and button. ShowFinished shows only tabs that DicCeleToggleActive
 * marks active, hides every panel and opens the first active tab. Switching tabs hides and
 * releases the open panel, then shows and sets up the new one. Release unsubscribes and releases
 * every panel.
 */
using UnityEngine;
using LiteExtra;
using System.Collections.Generic;



namespace RENLABEX.Ui
{
    //烟花庆典
    public class UiFireworkCelebrationDesigner : NGUIDesignerBase
    {
        //刷新页签的Table
        [SerializeField]
        [Header("刷新页签的table")]
        private UITable m_uiToggleTable;

        //烟花庆典页签集合
        [SerializeField]
        [Header("烟花庆典页签集合")]
        private List<UIToggle> m_uiCelebrationTabList;

        //烟花庆典面板集合
        [SerializeField]
        [Header("烟花庆典面板集合")]
        public List<UiCelebrationSubPanelBase> m_uiCelebrationPanelList; 

        //关闭按钮
        [SerializeField]
        [Header("关闭按钮挂点")]
        private GameObject m_uiCloseBtn;

        /// <summary>
        /// Cast from UiLogic in Init. ShowFinished only builds the tabs once it is set.
        /// </summary>
        private UiFireworkCelebrationLogic m_Logic;

        /// <summary>
        /// Index of the open panel, or -1 when none is open.
        /// </summary>
        private int nSelectIndex = -1;

        public override void Init()
        {
            m_Logic = (UiFireworkCelebrationLogic)UiLogic;

            //关闭的监听
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventCloseCelebration += EventClose;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_Logic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        private void InitUi()
        {
            GameObject firstGo = null;
            for (int j = 0; j < m_uiCelebrationTabList.Count; j++)
            {
                if (m_uiCelebrationTabList[j] == null)
                    continue;
                //是否可用
                bool isToggleActive = false;
                // A tab index missing from the dictionary stays false, so that tab is hidden and
                // gets no click handler.
                m_Logic.DicCeleToggleActive.TryGetValue(j, out isToggleActive);
                CommonDesigner.SetObjectVisable(m_uiCelebrationTabList[j].gameObject, isToggleActive);
                if (isToggleActive == false)
                {
                    continue;
                }
                //添加事件
                if (firstGo == null)
                {
                    firstGo = m_uiCelebrationTabList[j].gameObject;
                }
                ToolsForUI.AddClickEvent(m_uiCelebrationTabList[j].gameObject, OnClickTag);
            }


            for (int j = 0; j < m_uiCelebrationPanelList.Count; j++)
            {
                if ( m_uiCelebrationPanelList[j] == null)
                    continue;
                // Each panel is switched on and then off, so all panels start hidden before a tab
                // is chosen.
                CommonDesigner.SetObjectVisable(m_uiCelebrationPanelList[j].gameObject, true);
                CommonDesigner.SetObjectVisable(m_uiCelebrationPanelList[j].gameObject, false);
            }

            if (m_uiToggleTable != null)
            {
                m_uiToggleTable.Reposition();
            }

            // If no tab is active, firstGo is null, no tab matches and no panel opens.
            OnClickTag(firstGo);
        }

        private void OnClickTag(GameObject go)
        {
            // The matching tab is marked selected. Its index is also the index of the panel to
            // open.
            int selectIndex = -1;   //选中的页签
            for (int i = 0;i< m_uiCelebrationTabList.Count;i++)
            {
                if (m_uiCelebrationTabList[i] != null && m_uiCelebrationTabList[i].gameObject == go)
                {
                    m_uiCelebrationTabList[i].Set(true);
                    selectIndex = i;
                    break;
                }
            }

            //如果点击的页签和当前是同一个，就不做处理
            if (nSelectIndex != -1 && nSelectIndex == selectIndex)
                return;

            //关掉之前的面板
            if (nSelectIndex>=0 && nSelectIndex < m_uiCelebrationPanelList.Count && m_uiCelebrationPanelList[nSelectIndex]!=null)
            {
                // The old panel is hidden and then released, which drops its event subscriptions
                // before the next panel subscribes.
                m_uiCelebrationPanelList[nSelectIndex].Hide();
                m_uiCelebrationPanelList[nSelectIndex].Release();
            }

            //打开新的面板
            nSelectIndex = selectIndex;

            //验证是否打开新的面板
            if (nSelectIndex >= 0 && nSelectIndex < m_uiCelebrationPanelList.Count && m_uiCelebrationPanelList[nSelectIndex] != null)
            {
                // The panel is activated before SetUp, so its countdown and content are filled
                // while visible.
                m_uiCelebrationPanelList[nSelectIndex].UpdateShow();
                m_uiCelebrationPanelList[nSelectIndex].SetUp(m_Logic);
            }

        }

        private void EventClose()
        {
            // The activity's close event goes through the same path as the close button.
            OnCloseBtnClick(null);
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.Close();
            }
        }

        public override void Release()
        {

            // Resetting the index lets the next ShowFinished open a tab as if nothing were
            // selected.
            nSelectIndex = -1;

            //取消监听
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventCloseCelebration -= EventClose;

            //释放掉挂在下面的子面板
            for (int i=0;i< m_uiCelebrationPanelList.Count;i++)
            {
                if (m_uiCelebrationPanelList[i] != null)
                {
                    m_uiCelebrationPanelList[i].Release();
                }
            }
            base.Release();
        }

    }
}
