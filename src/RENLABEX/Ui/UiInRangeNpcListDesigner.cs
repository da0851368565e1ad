/*
 * Builds a list of clickable entries, one for each NPC that the NPC logic reports as in service
 * range, and sizes the scroll area to fit them. Init takes the NPC logic from the owning
 * UiInRangeNpcListLogic and calls Setup. Setup frees the old panels, creates one prefab panel per
 * NPC under the table, and gives each panel the shared UiLogic before its Init and Setup run. The
 * table's height is measured after layout and capped at m_nMaxHeight. That height then sets the
 * scroll panel's clip and places the scroll view's parent relative to the bottom anchor.
 */
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiInRangeNpcListDesigner : NGUIDesignerBase
    {
        public UITable m_uiTableNpcs;
        public UIProgressBar m_uiProgressBar;
        public UIScrollView m_uiScrollView;
        public Transform m_trsScrollViewParent;
        public Transform m_trsBottomAnchor;

        /// <summary>
        /// Upper limit, in UI units, on the visible list height; a taller table keeps this height
        /// and has to be scrolled.
        /// </summary>
        public int m_nMaxHeight = 360;

        private CLogicNpc m_aLogicNpc;
        private List<UiNpcPanel> m_ltNpcPanels;
        #region
        public override void Init()
        {
            base.Init();

            m_aLogicNpc = (this.UiLogic as UiInRangeNpcListLogic).MoudlePlay.LogicNpc;

            Setup();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltNpcPanels, this.UiLogic, OnReleaseOne);
            base.Release();
        }
        #endregion

        private void Setup()
        {
            if (null == m_aLogicNpc) { return; }

            // Freeing the current panels first means a second call to Setup replaces the rows
            // instead of adding to them.
            ToolsForUI.ClearPanelList(ref m_ltNpcPanels, this.UiLogic, OnReleaseOne);

            CNpcSprite[] ltNpcs = m_aLogicNpc.GetInServiceRangeNpcList();
            if (null != ltNpcs && null != m_uiTableNpcs)
            {
                // Runs once per created panel; nIndex matches the index into ltNpcs, so panel i
                // shows ltNpcs[i].
                DelegateNGUIDesignerUpdatePanel<UiNpcPanel> aUpdate = (aPanel, nIndex)=> 
                {
                    if (null == aPanel) { return; }

                    aPanel.UiLogic = UiLogic; 
                    aPanel.Init();
                    aPanel.Setup(ltNpcs[nIndex]); 
                };

                ToolsForUI.AddPanelList(ref m_ltNpcPanels, this.UiLogic, ltNpcs.Length, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskOptionWindow_NPCListModel.prefab", 
                    m_uiTableNpcs.transform, aUpdate);
                // Layout must run before the bounds are measured, or the height would not reflect
                // the placed rows.
                m_uiTableNpcs.Reposition();

                Bounds aBoundsSelf = NGUIMath.CalculateRelativeWidgetBounds(m_uiTableNpcs.transform);
                float fHeight = aBoundsSelf.size.y;
                // Example: rows totalling 480 units high give fHeight 360 with the default cap; a
                // 200-unit list keeps 200.
                if (fHeight > m_nMaxHeight) { fHeight = m_nMaxHeight; }
                if (null != m_uiScrollView)
                {
                    m_uiScrollView.panel.SetRect(0, 0, m_uiScrollView.panel.width, fHeight);
                }
                if (null != m_trsScrollViewParent)
                {
                    // Raises the parent by half the clipped height above the bottom anchor, e.g.
                    // 180 units for a 360-unit list.
                    m_trsScrollViewParent.localPosition = m_trsBottomAnchor.localPosition + new Vector3(0, fHeight / 2);
                }
            }

            if (null != m_uiProgressBar)
            {
                // Resets the scroll bar and the table offset so a rebuilt list does not keep the
                // old scroll position.
                m_uiProgressBar.value = 0f;
            }

            if (null != m_uiTableNpcs)
            {
                m_uiTableNpcs.transform.localPosition = Vector3.zero;
            }
        }

        private void OnReleaseOne(UiNpcPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
    }

}
