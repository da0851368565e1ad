/*
 * Builds the scrolling list of dungeon entry panels for the dungeon selection screen and keeps it
 * in step with the data. Init takes the screen's UiDungeonSelectLogic. ShowFinished fills the list
 * from the logic's current ArrDungeonList, then subscribes to EventReceiveDungeonInfo so later
 * updates go through the same OnReceiveDungeonInfo. That method reuses entry panels by index,
 * creates missing ones from the logic's content path and removes surplus ones, then repositions
 * the table and resets the scroll. Release unsubscribes and returns each entry panel to the logic
 * before dropping the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDungeonSelectDesigner : NGUIDesignerBase
    {
        [SerializeField]
        UITable m_aSelectTabel;
        [SerializeField]
        UIScrollView m_aSelectScroll;
        [SerializeField]
        Transform m_transContainer;

        List<UiDungeonSelectContentPanel> m_ltDungeonSelect;

        UiDungeonSelectLogic m_iUiLogic;
       
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iUiLogic = (UiDungeonSelectLogic)UiLogic;
            }
        }
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventReceiveDungeonInfo -= OnReceiveDungeonInfo;
            }

            if ((m_iUiLogic != null)&&(m_ltDungeonSelect != null))
            {
                for (int i = 0; i < m_ltDungeonSelect.Count; i++)
                {
                    if (m_ltDungeonSelect[i] != null)
                    {
                        m_iUiLogic.RemovePanel(m_ltDungeonSelect[i].gameObject);
                    }
                }                
            }

            if (m_ltDungeonSelect != null)
            {
                m_ltDungeonSelect.Clear();
                m_ltDungeonSelect = null;
            }
            m_iUiLogic = null;

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_iUiLogic != null)
            {
                // The list is drawn from the current data before subscribing, so the screen is
                // filled even if no event fires.
                OnReceiveDungeonInfo(m_iUiLogic.ArrDungeonList);
                m_iUiLogic.EventReceiveDungeonInfo += OnReceiveDungeonInfo;
            }
        }
        void OnReceiveDungeonInfo(UiDungeonSelectLogic.DungeonData[] arrInfo)
        {
            if (arrInfo == null)
            {
                return;
            }
            if (m_ltDungeonSelect == null)
            {
                m_ltDungeonSelect = new List<UiDungeonSelectContentPanel>();
            }

            // The loop runs to the larger of the two counts, so one pass both grows and shrinks
            // the list; e.g. 5 panels and 3 records reinitialize indices 0 to 2 and remove 3 and
            // 4.
            for (int i = 0; i < Math.Max(m_ltDungeonSelect.Count, arrInfo.Length); i++)
            {
                if (i >= m_ltDungeonSelect.Count)
                {
                    var aTmp = m_iUiLogic.AddPanelWithPathAndLoacalData(m_iUiLogic.StrDugeonSelectContentPath, m_transContainer);
                    // If the panel fails to load an empty slot is added, so the list keeps
                    // pace with i and the indexing below stays in range.
                    if (aTmp != null)
                    {
                        m_ltDungeonSelect.Add(aTmp.GetComponent<UiDungeonSelectContentPanel>());
                    }
                    else
                    {
                        m_ltDungeonSelect.Add(null);
                    }
                }
                if (m_ltDungeonSelect[i] == null)
                {                    
                    continue; 
                }
                if (i < arrInfo.Length)
                {
                    // A null record leaves the panel at that index as it was, neither hidden nor
                    // reinitialized.
                    if (arrInfo[i] == null)
                    {
                        continue;
                    }
                    m_ltDungeonSelect[i].gameObject.SetActive(true);
                    // The entry panel gets the same logic both as its UiLogic and through Init,
                    // where it keeps it for OnClickMe.
                    m_ltDungeonSelect[i].UiLogic = m_iUiLogic;
                    m_ltDungeonSelect[i].Init(m_iUiLogic, arrInfo[i]);
                }
                else
                {
                    m_iUiLogic.RemovePanel(m_ltDungeonSelect[i].gameObject);                    
                }
            }
            // Trims the slots whose panels were just removed, so the list length matches arrInfo
            // again; null slots from failed loads within that length remain.
            if (m_ltDungeonSelect.Count > arrInfo.Length)
            {
                m_ltDungeonSelect.RemoveRange(arrInfo.Length, m_ltDungeonSelect.Count - arrInfo.Length);
            }

            // Reposition lays out the newly activated and removed entries, and ResetPosition moves
            // the scroll view back to its start.
            if (m_aSelectTabel != null)
            {
                m_aSelectTabel.Reposition();
            }

            if(m_aSelectScroll != null)
            {                
                m_aSelectScroll.ResetPosition();
            }
        }
        [BomberUiMethodEditor]
        void CloseMe()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
    }
}
