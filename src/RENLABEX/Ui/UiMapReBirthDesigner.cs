/*
 * Keeps a rebirth-point selection panel in step with a UiMapLogic. Init stores the logic,
 * subscribes to its selection, list-change and highlight events and to the two rebirth buttons,
 * then builds the list once. Release removes every one of those handlers, clears the panel list
 * and stops this object's timed callbacks, so the two calls must be paired.
 * setReBirthOrganListInfo rebuilds m_lMapReBirthPanelList from the logic's reBirthPointList and
 * highlights the entry whose template id equals curRebirthOragonId. Later highlight changes arrive
 * as an old and new id pair and are applied to existing panels found through GetNpcPanel, without
 * rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapReBirthDesigner : NGUIPanelBase
    {
        [SerializeField]
        private UITable                 m_aReBirthTabel;
        [SerializeField]
        private UIScrollView            m_aReBirthScroll;
        [SerializeField]
        private UITable                 m_aCDTable;
        [SerializeField]
        private UILabel                 m_aReBirthNameLabel;

        [SerializeField]
        private UISprite                m_aReBirthCostItemIcon;
        [SerializeField]
        private UILabel                 m_aReBirthCostItemCount;

        [SerializeField]
        private UIButton                m_aLocalRebirthBtn;
        [SerializeField]
        private UIButton                m_aBackCityRebirthBtn;

        private UiMapLogic              m_iUiLogic;

        /// <summary>
        /// Child panels currently shown, at most one per rebirth point; GetNpcPanel searches this
        /// list from the start by template id.
        /// </summary>
        private List<UiMapReBirthPanel> m_lMapReBirthPanelList;

        public void Init(UiMapLogic logic)
        {
            base.Init();

            m_iUiLogic = logic;
            this.UiLogic = m_iUiLogic;
            m_iUiLogic.EventReBirthOrganChange += DelegateSelectOragonChange;

            m_iUiLogic.EventReBirthOrganListChange += setReBirthOrganListInfo;

            m_iUiLogic.EventDragonVeinRebirthOrganSelect += SetSelectRebirthOragon;

            if (null != m_aLocalRebirthBtn)
            {
                UIEventListener.Get(m_aLocalRebirthBtn.gameObject).onClick += OnClickLocalReBirth;
            }

            if (null != m_aBackCityRebirthBtn)
            {
                UIEventListener.Get(m_aBackCityRebirthBtn.gameObject).onClick += OnClickBackCityRebirth;
            }
            // Both builds run only after every subscription is attached, and
            // setReBirthOrganListInfo returns early, leaving the list untouched, when the logic or
            // its point list is null.
            refreshReBirthInfo();

            setReBirthOrganListInfo();
        }

        public override void Release()
        {
            if (null != m_aLocalRebirthBtn)
            {
                UIEventListener.Get(m_aLocalRebirthBtn.gameObject).onClick -= OnClickLocalReBirth;
            }

            if (null != m_aBackCityRebirthBtn)
            {
                UIEventListener.Get(m_aBackCityRebirthBtn.gameObject).onClick -= OnClickBackCityRebirth;
            }

            // Panels are cleared while m_iUiLogic is still set, because the helper receives the
            // logic along with the list.
            ToolsForUI.ClearPanelList(ref m_lMapReBirthPanelList, m_iUiLogic);

            // Stops timed callbacks registered for this object, the same step the back-to-city
            // click takes.
            TimeCallBack.StopAllSelf(this);

            // Only the event unsubscription is guarded, so Release still runs its other steps when
            // Init never set the logic.
            if (null != m_iUiLogic)
            {
                m_iUiLogic.EventReBirthOrganChange -= DelegateSelectOragonChange;

                m_iUiLogic.EventReBirthOrganListChange -= setReBirthOrganListInfo;

                m_iUiLogic.EventDragonVeinRebirthOrganSelect -= SetSelectRebirthOragon;
            }
            base.Release();
        }

        private void refreshReBirthInfo()
        {
        }

        private void DelegateNormalCallBack(object iTarget)
        { 
        }

        private void setReBirthOrganListInfo()
        {
            if (null == m_iUiLogic || null == m_iUiLogic.reBirthPointList)
            {
                return;
            }
            // The helper may leave the list null or not, so the two branches below both end with
            // an empty, non-null list before refilling.
            ToolsForUI.ClearPanelList(ref m_lMapReBirthPanelList, m_iUiLogic);

            if (null == m_lMapReBirthPanelList)
            {
                m_lMapReBirthPanelList = new List<UiMapReBirthPanel>();
            }
            else
            {
                m_lMapReBirthPanelList.Clear();
            }
            // Null entries are skipped, so the panel list can end up shorter than
            // reBirthPointList.
            foreach(COrganSpriteBase iSprite in m_iUiLogic.reBirthPointList)
            {
                if(null == iSprite)
                {
                    continue;
                }
                GameObject showGo = null;
                if(null == showGo)
                {
                    continue;
                }
                UiMapReBirthPanel panel = showGo.GetComponent<UiMapReBirthPanel>();
                if(null == panel)
                {
                    return;
                }
                panel.gameObject.SetActive(true);

                // Init must come before setPanel, which reads the point passed here; a panel is
                // added to the list only after both have run.
                panel.Init(m_iUiLogic, iSprite);
                panel.setPanel();

                // With curRebirthOragonId 5, only a point whose template iId is 5 gets the
                // highlight, and every other panel is explicitly turned off rather than left in
                // whatever state its object had.
                if (iSprite.TemplateData.iId == m_iUiLogic.curRebirthOragonId)
                {
                    panel.setSelected(true);
                }
                else
                {
                    panel.setSelected(false);
                }

                m_lMapReBirthPanelList.Add(panel);
            }
            // Layout runs once after the loop: the rebirth table repositions its children, the
            // scroll view then resets its position, and the cooldown table repositions last.
            if (null != m_aReBirthTabel)
            {
                m_aReBirthTabel.Reposition();
            }

            if (null != m_aReBirthScroll)
            {
                m_aReBirthScroll.ResetPosition();
            }

            if (null != m_aCDTable)
            {
                m_aCDTable.Reposition();
            }
        }

        private void DelegateSelectOragonChange(int oragonId)
        {

            // An id missing from the OrganData table leaves the label unchanged instead of
            // throwing on the dictionary index below.
            if (AData<OrganData>.Dict.ContainsKey(oragonId) && null != m_aReBirthNameLabel)
            {
                m_aReBirthNameLabel.text = AData<OrganData>.Dict[oragonId].name;
            }
        }

        /// <summary>
        /// Moving from id 3 to id 7 turns off the panel for 3 and turns on the panel for 7. An id
        /// with no panel is ignored, and equal ids leave that panel selected because the true call
        /// runs last.
        /// </summary>
        private void SetSelectRebirthOragon(int oldId, int newId)
        {
            UiMapReBirthPanel oldPanel = GetNpcPanel(oldId);
            UiMapReBirthPanel newPanel = GetNpcPanel(newId);
            if(null != oldPanel)
            {
                oldPanel.setSelected(false);
            }
            if (null != newPanel)
            {
                newPanel.setSelected(true);
            }
        }

        /// <summary>
        /// Returns the first non-null panel whose oragonId equals the argument, or null when the
        /// list is unbuilt or nothing matches; duplicate ids resolve to the earliest panel.
        /// </summary>
        private UiMapReBirthPanel GetNpcPanel(int oragonId)
        {
            if (null == m_lMapReBirthPanelList)
            {
                return null;
            }

            for (int i = 0; i < m_lMapReBirthPanelList.Count; i++)
            {
                UiMapReBirthPanel iBagItem = m_lMapReBirthPanelList[i];
                if (null == iBagItem)
                {
                    continue;
                }
                if (oragonId == iBagItem.oragonId)
                {
                    return iBagItem;
                }
            }
            return null;
        }

        private void OnClickLocalReBirth(GameObject go)
        {
        }

        private void OnClickBackCityRebirth(GameObject go)
        {
            // Pending timed callbacks for this object are stopped before the logic is asked for
            // the back-to-city rebirth.
            TimeCallBack.StopAllSelf(this);
            if (null != m_iUiLogic)
            {
                m_iUiLogic.SetMapBackCityReBirth();
            }
        }
    }
}
