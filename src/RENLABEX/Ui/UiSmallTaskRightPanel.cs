/*
 * Shows the current dungeon's events beside the small task list. Init casts UiLogic to
 * UiMainWndLeftLogic, adds TaskUpdate to the task logic's EventTaskUpdate and builds once. Each
 * task update clears the event panels, creates one per entry in the dungeon info's event list,
 * fills them through DungeonEventPanel, then lays out the table and scroll view. Release clears
 * the panels and removes the handler, so UiLogic must be assigned before Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TimeCallBack = global::TimeCallBack;
using LiteCommon;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 小任务攻略栏
    /// </summary>
    public class UiSmallTaskRightPanel : NGUIPanelBase
    {
        /// <summary>
        /// 挂点
        /// </summary>
        [SerializeField]
        [HeaderAttribute("挂点")]
        public UITable m_aHangingPoint;
        /// <summary>
        /// 挂点
        /// </summary>
        [SerializeField]
        [HeaderAttribute("挂点ScrollView")]
        public UIScrollView m_aHangingPointScrollView;

        /// <summary>
        /// Taken from UiLogic in Init; Release checks it for null before unsubscribing.
        /// </summary>
        UiMainWndLeftLogic m_uiMainWndLogic;

        /// <summary>
        /// Kept so DungeonEventPanel can fill panel nIndex from entry nIndex.
        /// </summary>
        List<CDungeonEvent> m_arrDungeonEvent = null; //副本事件列表
        List<UiUnionDungeonEventPanel> m_arrUiUnionDungeonEventPanel = new List<UiUnionDungeonEventPanel>(); //挂载的副本列表

        // 生命周期起始
        public override void Init()
        {
        

            m_uiMainWndLogic = (UiMainWndLeftLogic)UiLogic;

            CLogicTask aLogicTask = m_uiMainWndLogic.MoudlePlay.LogicTask;
            // The handler is added here and removed again in Release.
            aLogicTask.EventTaskUpdate = (CLogicTask.DelegateTaskUpdate)Delegate.Combine(aLogicTask.EventTaskUpdate, new CLogicTask.DelegateTaskUpdate(TaskUpdate));
            // Builds at once instead of waiting for the first task update.
            TaskUpdate(true);

            base.Init();

        }

        void TaskUpdate(bool bSortChange)
        {
            // Old panels are cleared on every update, whatever bSortChange says, so the list
            // follows the current events.
            if (null != m_arrUiUnionDungeonEventPanel && m_arrUiUnionDungeonEventPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiUnionDungeonEventPanel>(ref m_arrUiUnionDungeonEventPanel, m_uiMainWndLogic);
            }
            if (null != this.m_aHangingPoint)
            {
                // With no dungeon info or no events the table stays empty but is still laid out.
                if (null != m_uiMainWndLogic.MoudlePlay.LogicDungeon.DungeonInfo)
                {
                    m_arrDungeonEvent = m_uiMainWndLogic.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent;
                    if (null != m_arrDungeonEvent && m_arrDungeonEvent.Count > 0)
                    {
                        ToolsForUI.AddPanelList<UiUnionDungeonEventPanel>(ref m_arrUiUnionDungeonEventPanel, m_uiMainWndLogic, m_arrDungeonEvent.Count,
                              "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle_TaskList_ViewModle.prefab", m_aHangingPoint.transform, DungeonEventPanel);
                    }
                }
                m_aHangingPoint.Reposition();
                if (null != m_aHangingPointScrollView)
                {
                    m_aHangingPointScrollView.ResetPosition();
                }
            }
        }

        void DungeonEventPanel(UiUnionDungeonEventPanel aPanel, int nIndex)
        {
            // nIndex indexes m_arrDungeonEvent, whose count sized the panel list.
            aPanel.SetData(m_arrDungeonEvent[nIndex]);
        }

        public override void Release()
        {
            if (null != m_arrUiUnionDungeonEventPanel && m_arrUiUnionDungeonEventPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiUnionDungeonEventPanel>(ref m_arrUiUnionDungeonEventPanel, m_uiMainWndLogic);
            }
            if (null != m_uiMainWndLogic)
            {
                CLogicTask aLogicTask = m_uiMainWndLogic.MoudlePlay.LogicTask;
                // Delegate.Remove with a new delegate on the same method and target drops the
                // handler Init added.
                aLogicTask.EventTaskUpdate = (CLogicTask.DelegateTaskUpdate)Delegate.Remove(aLogicTask.EventTaskUpdate, new CLogicTask.DelegateTaskUpdate(TaskUpdate));
            }
            base.Release();
        }

        // 生命周期结束
    }
}
