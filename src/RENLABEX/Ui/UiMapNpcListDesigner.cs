/*
 * Builds and keeps the list of NPC rows on the map panel. Init stores the logic object, fills the
 * rows from the world's mapnpc ids and subscribes to the logic's NPC-selection event so that the
 * highlighted row follows the selection. The panorama button passes its clicks on to the logic.
 * Release undoes the click handler and the subscription and clears the rows. The row list is the
 * state the methods share: setNpcList fills it, and GetNpcPanel searches it by NPC id whenever the
 * selection changes.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using LiteExtra;

using RENLABEX.Data;

//!UICoreDataGen,{"mUiType":0,"panelPCX":0,"panelPCY":0,"panelPCZ":0,"panelPUIX":0,"panelPUIY":0,"panelPUIZ":0,"panelMCX":0,"panelMCY":0,"panelMCZ":0,"panelMUIX":0,"panelMUIY":0,"panelMUIZ":0,"panelAnchor":0,"relativeScale":0,"commonPanelRes":"map/Panel_DragonVein","anchorPanelTap":"bag_panel_item","uiHide":1,"floatOuterLayerStyle":"4","mWidth":713,"mHeight":554,"panelColliderEnable":0,"panelType":0,"panelTypeFolder":"จbehave","panelTypeSubList":null,"panelList":null,"panelHeadResName":null,"uiCreateOpenAudio":0,"uiCloseOpenAudio":0,"uiAutoGenColor":3,"comSubUiIndex":2,"itemSelMaskAnchor":null,"objRegion":"","panelCustomizeOffset":0}
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapNpcListDesigner : NGUIPanelBase
    {
        [SerializeField] UITable        m_aNPCListTabel;          // 左  UITable --------> m_aNPCListTabel
        [SerializeField] UIScrollView   m_aNPCListScroll;         // 左  UIScrollView ----> m_aNPCListScroll
        [SerializeField] Transform      m_NPCListContainer;       // 左  Transform -------> m_NPCListContainer
        [SerializeField] UIButton       m_aPanoramaMapBtn;        // 右  UIButton --------> m_aPanoramaMapBtn

        UiMapLogic   m_iUiLogic;
        List<UiMapNpcListPanel> m_lMapNpcPanelList = null;

        public void Init(UiMapLogic logic, int worldId)
        {
            base.Init();

            // The logic must be stored before setNpcList runs, because that method passes it to
            // ClearPanelList and to each row's Init.
            this.m_iUiLogic = logic;
            this.setNpcList(worldId);
            // Removing before adding keeps a single subscription when Init is called again on the
            // same logic object.
            this.m_iUiLogic.EventDragonVeinNpcSelect -= this.SetSelectNpc;
            this.m_iUiLogic.EventDragonVeinNpcSelect += this.SetSelectNpc;

            if(null != m_aPanoramaMapBtn)
            {
                // Assigning with = replaces any earlier click handler, and Release removes this
                // one with -=.
                UIEventListener.Get(m_aPanoramaMapBtn.gameObject).onClick = OnClickPanoramaMapBtn;
            }
        }

        public override void Release()
        {
            if(null != m_aPanoramaMapBtn)
            {
                UIEventListener.Get(m_aPanoramaMapBtn.gameObject).onClick -= OnClickPanoramaMapBtn;
            }

            // This runs before the logic reference is set to null, because ClearPanelList receives
            // it.
            ToolsForUI.ClearPanelList(ref m_lMapNpcPanelList, this.m_iUiLogic);

            if(null != m_iUiLogic)
            {
                this.m_iUiLogic.EventDragonVeinNpcSelect -= this.SetSelectNpc;
                this.m_iUiLogic = null;
            }

            base.Release();
        }

        private void setNpcList(int worldId)
        {
            // An unknown world id returns at once and leaves the existing rows untouched.
            if (!AData<RENLABEX.Data.WorldData>.Dict.ContainsKey(worldId))
                return;

            RENLABEX.Data.WorldData curWorldData = AData<RENLABEX.Data.WorldData>.Dict[worldId];
            if (null == curWorldData)
                return;

            // Whatever state ClearPanelList leaves the reference in, the list ends up non-null and
            // empty before new rows are added.
            ToolsForUI.ClearPanelList(ref m_lMapNpcPanelList, this.m_iUiLogic);
            if(null == m_lMapNpcPanelList)
            {
                m_lMapNpcPanelList = new List<UiMapNpcListPanel>();
            }
            else
            {
                m_lMapNpcPanelList.Clear();
            }

            // A world with no mapnpc ids keeps an empty list, and the table and scroll view are
            // not laid out again.
            if (null == curWorldData.mapnpc)
                return;

            foreach(int npcId in curWorldData.mapnpc)
            {
                // Ids missing from NpcData are skipped, so the remaining ids keep the order of
                // mapnpc.
                if (!AData<RENLABEX.Data.NpcData>.Dict.ContainsKey(npcId))
                    continue;

                RENLABEX.Data.NpcData curNpcData = AData<RENLABEX.Data.NpcData>.Dict[npcId];
                if (null == curNpcData)
                    continue;

                GameObject npcPanel = null;

                if (null == npcPanel)
                    continue;

                UiMapNpcListPanel uiPanel = npcPanel.GetComponent<UiMapNpcListPanel>();
                if (null == uiPanel)
                    return;

                uiPanel.gameObject.SetActive(true);
                // Init must come before setNpcPanel, because setNpcPanel reads the NPC id that
                // Init stores.
                uiPanel.Init(m_iUiLogic, curNpcData.iId);
                uiPanel.setNpcPanel();
                m_lMapNpcPanelList.Add(uiPanel);
            }

            // Reposition lays out the table after rows are added, and ResetPosition then scrolls
            // the view back to its start.
            if (null != m_aNPCListTabel)
            {
                m_aNPCListTabel.Reposition();
            }

            if(null != m_aNPCListScroll)
            {
                m_aNPCListScroll.ResetPosition();
            }
        }

        /// <summary>
        /// The selection event calls this with the previous and the new id. If both ids are equal,
        /// the same row is cleared and then set, so it ends up selected. An id that has no row is
        /// ignored.
        /// </summary>
        private void SetSelectNpc(int oldNpcId, int newNpcId)
        {
            UiMapNpcListPanel oldNpcPanel = GetNpcPanel(oldNpcId);
            UiMapNpcListPanel newNpcPanel = GetNpcPanel(newNpcId);
            if(null != oldNpcPanel)
            {
                oldNpcPanel.setSelected(false);
            }

            if (null != newNpcPanel)
            {
                newNpcPanel.setSelected(true);
            }
        }

        /// <summary>
        /// A linear scan returns the first row whose npcId matches, so with duplicate ids the
        /// earliest row wins. It returns null when the list is null or nothing matches.
        /// </summary>
        private UiMapNpcListPanel GetNpcPanel(int npcId)
        {
            if (null == m_lMapNpcPanelList)
                return null;

            for(int i = 0; i < m_lMapNpcPanelList.Count; ++ i)
            {
                UiMapNpcListPanel pPanel = m_lMapNpcPanelList[i];
                if (null == pPanel)
                    continue;
                if (npcId == pPanel.npcId)
                    return pPanel;
            }

            return null;
        }

        void OnClickPanoramaMapBtn(GameObject go)
        {
            // After Release sets the logic to null, clicks do nothing.
            if(null != m_iUiLogic)
            {
                m_iUiLogic.OpenPanoramaMap();
            }
        }
    }
}
