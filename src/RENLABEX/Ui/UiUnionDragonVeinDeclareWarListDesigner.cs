/*
 * Lists dragon-vein records in one of two modes chosen by the logic's WindowType. Mode 1 shows
 * DragonWarAuctionListInfo and mode 2 shows DragonVeinEventListInfo, each with its own title and
 * empty-list text. Init sets up the title, list control, scroll view and empty display, binds
 * close and subscribes RefreshListInfo to EventRefreshDeclareWarList; Release unsubscribes and
 * frees the cells. ShowFinished does the first fill, and later event calls refill with the list
 * the event passes. For any other WindowType no title is set and no list is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinDeclareWarListDesigner : NGUIDesignerBase
    {
        #region 属性

        #region 界面挂点

        [SerializeField]
        [Tooltip("事件标题")]
        public UILabel m_uilabelTitle;

        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_uicloseBtn;

        [SerializeField]
        [Tooltip("时间")]
        public UILabel m_uilabelTime;

        [SerializeField]
        [Tooltip("事件")]
        public UILabel m_uilabelEvent;

        [SerializeField]
        [Tooltip("空列表说明")]
        public GameObject m_uiEmptyListDisplay;

        [SerializeField]
        [Tooltip("空列表文字说明")]
        public UILabel m_uiEmptyListCharacter;

        [SerializeField]
        [Tooltip("滑动的ScrollView")]
        public UIScrollView m_uiTerritoryEventView;

        [SerializeField]
        [Tooltip("listControl")]
        public RENLABEXListControl m_aListControl;

        #endregion

        #endregion

        /// <summary>
        /// Null when UiLogic is another type; only the title code in Init checks for that, and
        /// InitEvent and ShowFinished dereference it directly.
        /// </summary>
        UiUnionDragonVeinDeclareWarListLogic m_iUiLogic;

        #region 方法

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionDragonVeinDeclareWarListLogic;
            if (m_iUiLogic != null&&m_uilabelTitle!=null)
            {
                // Mode 1 and mode 2 each get their own title; any other value leaves the title
                // text as it is.
                if (m_iUiLogic.WindowType == 1)
                {
                    m_uilabelTitle.text = CTools.GetTextByStrID(90162274);
                }
                if (m_iUiLogic.WindowType == 2)
                {
                    m_uilabelTitle.text = CTools.GetTextByStrID(90162275);
                }
            }
            if (m_aListControl != null)
            {
                // The list control is switched on if the prefab left it disabled, then linked to
                // this window's scroll view.
                if (!m_aListControl.enabled)
                {
                    m_aListControl.enabled = true;
                }
                m_aListControl.m_uiScrollView = m_uiTerritoryEventView;
            }
            // Starts hidden; RefreshListInfo turns it on or off to match the list.
            ToolsForUI.FastSetActive(m_uiEmptyListDisplay, false);
            // Events are bound before base initialisation, so a refresh raised afterwards already
            // reaches this window.
            InitEvent();
            base.Init();
        }

        public override void ShowFinished()
        {
            // The first fill passes the mode's own list from LogicUnionDragonVein.
            if (m_iUiLogic.WindowType == 1)
            {
                RefreshListInfo(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonWarAuctionListInfo);
            }
            if (m_iUiLogic.WindowType == 2)
            {
                RefreshListInfo(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonVeinEventListInfo);
            }

            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                if (m_aListControl != null)
                {
                    m_aListControl.Release(UiLogic);
                }
                // Removes the subscription made in InitEvent, so refresh events no longer reach a
                // released window.
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshDeclareWarList -= RefreshListInfo;
            }
            base.Release();
        }

        #region 按键响应函数

        public void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        #endregion

        #region 初始化


        public void InitEvent()
        {
            ToolsForUI.AddClickEvent(m_uicloseBtn, OnClickClose);
            m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshDeclareWarList += RefreshListInfo;
        }

        public void RefreshListInfo(List<Game.CDragonWarAuctionListInfo> listinfo)
        {
            // The empty-state logic runs only when both the display and its label are assigned.
            if (m_uiEmptyListDisplay != null && m_uiEmptyListCharacter != null)
            {
                ToolsForUI.FastSetActive(m_uiEmptyListDisplay, false);
                // The check reads the mode's list on the logic, not the passed listinfo. For
                // example, mode 2 with an empty event list shows its own empty text.
                if (m_iUiLogic.WindowType == 1 && m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonWarAuctionListInfo.Count == 0)
                {
                    ToolsForUI.FastSetActive(m_uiEmptyListDisplay, true);
                    m_uiEmptyListCharacter.text = CTools.GetTextByStrID(90162529);
                }
                if (m_iUiLogic.WindowType == 2&&m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonVeinEventListInfo.Count==0)
                {
                    ToolsForUI.FastSetActive(m_uiEmptyListDisplay, true);
                    m_uiEmptyListCharacter.text = CTools.GetTextByStrID(90162531);
                }
            }
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = SetupObjs;
                // The cell count comes from the passed list, while SetupObjs reads each entry by
                // index from the mode's list on the logic.
                m_aListControl.RefreshCellCount(listinfo.Count, true, true);
            }
        }

        GameObject SetupObjs(int nIndex)
        {
            GameObject obj = null;
            // Pooled cells are reused first; a new prefab instance is loaded only when the queue
            // is empty.
            if (m_aListControl.CellQueue.Count > 0)
            {
                obj = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryEventWindow_listmodel.prefab", m_aListControl.transform);
            }
            if (obj != null)
            {
                UiTerritoryEventInfoPanel eventPanel = obj.GetComponent<UiTerritoryEventInfoPanel>();
                if (eventPanel != null)
                {
                    // Each cell is filled from the mode's list at the same index.
                    if (m_iUiLogic.WindowType == 1)
                    {
                        eventPanel.SetData(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonWarAuctionListInfo[nIndex]);
                    }
                    if (m_iUiLogic.WindowType == 2)
                    {
                        eventPanel.SetData(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonVeinEventListInfo[nIndex]);
                    }
                }
                return obj;
            }
            else
            {
                // A failed prefab load throws here, stopping the refresh, instead of returning
                // null.
                throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryEventWindow_listmodel.prefabnot found!!!");
            }


        }


        #endregion

        #endregion
    }
}
