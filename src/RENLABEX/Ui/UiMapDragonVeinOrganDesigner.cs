/*
 * Side list for the map screen in dragon-vein mode: it keeps a list of organ entry panels,
 * highlights the organ chosen through the logic's EventDragonVeinOrganSelect, and opens the
 * panorama map from a button. Init(logic) must be called with the UiMapLogic before anything else,
 * because building the list and handling selection both go through it. UiMapDesigner calls it when
 * mapType is E_DRAGON. Release clears the panel list and removes the event and button handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapDragonVeinOrganDesigner : NGUIPanelBase
    {
        [SerializeField]
        private UITable m_aDragonVeinOragonTabel;

        [SerializeField]
        private UIScrollView m_aDragonVeinOragonScroll;

        [SerializeField]
        private UIButton m_aPanoramaMapBtn;

        private UiMapLogic m_iUiLogic;

        /// <summary>
        /// GetNpcPanel searches these entries; they are cleared through ToolsForUI.ClearPanelList
        /// when the list is rebuilt and on Release.
        /// </summary>
        private List<UiMapDragonVeinOrganPanel> m_lMapDragonVeinOrganPanelList;

        public void Init(UiMapLogic logic)
        {
            Init();
            // The logic is stored before setDragonVeinOrganInfo, which reads MoudlePlay through
            // this field.
            m_iUiLogic = logic;
            setDragonVeinOrganInfo();

            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventDragonVeinOrganSelect += SetSelectOrgan;
            }

            if (m_aPanoramaMapBtn != null)
            {
                // Assigning onClick replaces any handler already on the button, so calling Init
                // again does not stack clicks.
                UIEventListener.Get(m_aPanoramaMapBtn.gameObject).onClick = OnClickPanoramaMapBtn;
            }
        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_lMapDragonVeinOrganPanelList, m_iUiLogic);
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventDragonVeinOrganSelect -= SetSelectOrgan;
            }

            if(m_aPanoramaMapBtn != null)
            {
                UIEventListener.Get(m_aPanoramaMapBtn.gameObject).onClick -= OnClickPanoramaMapBtn;
            }
            base.Release();
        }
        /// <summary>
        /// Returns early when the current dragon vein id has no config entry, which leaves the
        /// existing list untouched.
        /// </summary>
        private void setDragonVeinOrganInfo()
        {

            if (!AData<DragonVeinConfigData>.Dict.ContainsKey(m_iUiLogic.MoudlePlay.LogicDragonVein.curDragonVeinId)) { return; }
            DragonVeinConfigData dragonVeinData = AData<DragonVeinConfigData>.Dict[m_iUiLogic.MoudlePlay.LogicDragonVein.curDragonVeinId];
            if (dragonVeinData == null) { return; }

            ToolsForUI.ClearPanelList(ref m_lMapDragonVeinOrganPanelList, m_iUiLogic);

            // The list can be null here, either after ClearPanelList or on first use, so it is
            // created or emptied before new entries are added.
            if (m_lMapDragonVeinOrganPanelList == null)
            {
                m_lMapDragonVeinOrganPanelList = new List<UiMapDragonVeinOrganPanel>();
            }
            else
            {
                m_lMapDragonVeinOrganPanelList.Clear();
            }

            List<DragonVeinOragonInfo> dragonVeinOragonInfoLst = new List<DragonVeinOragonInfo>();

            foreach (var item in dragonVeinOragonInfoLst)
            {
                GameObject uiObj = null;
                if (null == uiObj)
                {
                    continue;
                }
                UiMapDragonVeinOrganPanel aPanel = uiObj.GetComponent<UiMapDragonVeinOrganPanel>();
                if (null == aPanel)
                {
                    return;
                }
                aPanel.gameObject.SetActive(true);
                aPanel.Init(m_iUiLogic, item.orgaonId, item.organPos);
                aPanel.setPanel();
                m_lMapDragonVeinOrganPanelList.Add(aPanel);
            }

            // After the entries change, the table is repositioned and the scroll view is reset to
            // its start.
            if (null != m_aDragonVeinOragonTabel)
            {
                m_aDragonVeinOragonTabel.Reposition();
            }
            if (null != m_aDragonVeinOragonScroll)
            {
                m_aDragonVeinOragonScroll.ResetPosition();
            }
        }
        /// <summary>
        /// Deselects the old organ, then selects the new one; an id with no entry is skipped. When
        /// old and new are the same id, the panel is deselected and then selected again, so it ends
        /// up selected.
        /// </summary>
        private void SetSelectOrgan(int oldOrganId, int newOrganId)
        {

            var oldOrganPanel = GetNpcPanel(oldOrganId);
            var newOrganPanel = GetNpcPanel(newOrganId);

            if (null != oldOrganPanel)
            {
                oldOrganPanel.setSelected(false);
            }
            if (null != newOrganPanel)
            {
                newOrganPanel.setSelected(true);
            }       
        }
        /// <summary>
        /// Returns the first non-null panel whose organId matches, or null when the list is null or
        /// nothing matches.
        /// </summary>
        private UiMapDragonVeinOrganPanel GetNpcPanel(int organId)
        {
            if (m_lMapDragonVeinOrganPanelList == null) { return null; }

            for (int i = 0; i< m_lMapDragonVeinOrganPanelList.Count; i++)
            {
                UiMapDragonVeinOrganPanel mapPanel = m_lMapDragonVeinOrganPanelList[i];
                if (null == mapPanel)
                {
                    continue;
                }

                if (organId== mapPanel.organId)
                {
                    return mapPanel;
                }
            }

            return null;
        }

        private void OnClickPanoramaMapBtn(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OpenPanoramaMap();
            }
        }
    }
}
