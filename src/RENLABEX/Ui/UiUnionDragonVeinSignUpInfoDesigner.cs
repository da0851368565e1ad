/*
 * Lists the territories, taken from the dragon-vein map info, that are being attacked or can be
 * fought for, and shows a countdown to the end of the own dragon vein's current stage that updates
 * once a second. Init filters the territories and wires the scroll view into the list control.
 * ShowFinished starts the timer and, when any territory matched, has the list control build its
 * rows through SetupObjs, which reuses pooled cells or loads the row prefab. Release stops the
 * timer, empties the list and releases the list control.
 */
using RENLABEX.Game;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinSignUpInfoDesigner : NGUIDesignerBase
    {
        #region Attributes
        [SerializeField, Tooltip("关闭按钮")]
        public GameObject m_uiCloseBtn;


        [SerializeField, Tooltip("滑动的ScrollView")]
        public UIScrollView m_uiSignUpInfoView;

        [SerializeField, Tooltip("listControl")]
        public RENLABEXListControl m_aListControl;

        [SerializeField, Tooltip("报名倒计时")]
        public UILabel m_uiSignUpLeftTime;

        private UiUnionDragonVeinSignUpInfoLogic m_iUiLogic;
        private int m_nLeftTime;
        private List<CUnionTerritoyInfo> m_listUnionTerritoyInfo = new List<CUnionTerritoyInfo>();
        #endregion

        #region Implementation of ScriptForUiBase

        public override void Init()
        {
            // Stops any timer still registered for this object, so a repeated Init followed by
            // ShowFinished never leaves two countdowns running.
            TimeCallBack.StopAllSelf(this);

            m_iUiLogic = UiLogic as UiUnionDragonVeinSignUpInfoLogic;

            if (m_aListControl != null)
            {

                if (!m_aListControl.enabled)
                {
                    m_aListControl.enabled = true;
                }

                m_aListControl.m_uiScrollView = m_uiSignUpInfoView;
            }


            // Appends to m_listUnionTerritoyInfo without clearing it, so this relies on Release
            // having emptied the list since the last Init.
            SelectUsedTerritoyInfo();

            InitEvent();
            base.Init();
        }

        

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            m_listUnionTerritoyInfo.Clear();
            if (m_iUiLogic != null && m_aListControl != null)
            {
                m_aListControl.Release(UiLogic);
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            // Called once directly so that the label is filled at once rather than after the first
            // one-second tick.
            _FreshTime(null);
            TimeCallBack.BeginForNormalCallBack(this, 1f, this._FreshTime, TimeCallBack.E_Style.E_Style_Repeat);

            // With no matching territory the list control is not refreshed at all.
            if (m_listUnionTerritoyInfo.Count > 0)
            {
                RefreshListInfo();
            }

            base.ShowFinished();
        }

        #endregion

        #region Methods

        #region 事件回调
        public void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }
        #endregion
        public void InitEvent()
        {
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
        }
        #region ListViewInfo
        public void SelectUsedTerritoyInfo()
        {
            List<CUnionTerritoyInfo> DragonVeinInfo = m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.ltUnionTerritoyInfos;
            for (int j = 0; j < DragonVeinInfo.Count; j++)
            {
                // Only these two capture states are listed; territories in any other state are
                // skipped.
                if (DragonVeinInfo[j].state == E_DragonVeinTerritoryCaptureStatus.Attacking || DragonVeinInfo[j].state == E_DragonVeinTerritoryCaptureStatus.AttackableFightForIt)
                {
                    m_listUnionTerritoyInfo.Add(DragonVeinInfo[j]);
                }
            }
        }

        public void RefreshListInfo()
        {
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = SetupObjs;
                m_aListControl.RefreshCellCount(m_listUnionTerritoyInfo.Count, true, true);
            }
        }
        GameObject SetupObjs(int nIndex)
        {
            GameObject go = null;
            // Cells queued by the list control are reused before a new copy of the row prefab is
            // loaded under it.
            if (m_aListControl.CellQueue.Count > 0)
            {
                go = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SignUpListWindow_listmodel.prefab", m_aListControl.transform);
            }

            if (go != null)
            {
                UiUnionSignUpInfoItemPanel signupInfoItem = go.GetComponent<UiUnionSignUpInfoItemPanel>();
                if (signupInfoItem != null)
                {
                    // nIndex indexes m_listUnionTerritoyInfo, so it has to stay below the count
                    // passed to RefreshCellCount.
                    signupInfoItem.SetData(m_listUnionTerritoyInfo[nIndex]);
                }
                return go;
            }

            // Reached only when neither a pooled cell nor a loaded prefab was available; the list
            // control gets an exception instead of a null row.
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SignUpListWindow_listmodel.prefab" + "not found!!!");
        }

        #endregion

        #region 时间设置
        private void _FreshTime(object iTarget)
        {
            // Seconds left: for example, a stage end of 5000 and server time 4880 give 120, which
            // is shown through the formatted string.
            m_nLeftTime = (int)(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nCurrentStageEndTime - CGameMaster.Instance.CurServerTime);
            // At zero or below the value is clamped so that the label shows zero, and every timer
            // of this object stops.
            if (m_nLeftTime <= 0)
            {
                m_nLeftTime = 0;
                TimeCallBack.StopAllSelf(this);
            }

            if (m_uiSignUpLeftTime != null)
            {
                m_uiSignUpLeftTime.text = CTools.GetTextByStrID(90162217, new object[] { CTools.Get00_00TimeFormatBySeconds(m_nLeftTime) });
            }
        }

        #endregion

        #endregion
    }
}
