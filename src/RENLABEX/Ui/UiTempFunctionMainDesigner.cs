/*
 * Gathers several function buttons into one panel. Init wires the close button to close the panel
 * through its logic. ShowFinished then gives each assigned button the main window from the logic's
 * MoudlePlay and repositions the table, so the layout matches the buttons' updated content.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 功能入口界面，用于将功能按钮集中放一起
    /// </summary>
    public class UiTempFunctionMainDesigner : NGUIDesignerBase
    {
        #region 序列化字段 control

        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Header("关闭按钮")]
        GameObject m_uiCloseBtn;

        /// <summary>
        /// 列表
        /// </summary>
        [SerializeField, Header("Table")]
        UITable m_uiTable;

        #endregion

        #region 序列化字段 其他功能按钮
        /// <summary>
        /// 功能按钮的挂点
        /// </summary>
        [SerializeField, Tooltip("功能按钮的挂点")]
        List<UiMainWndFuncButtonPanle> m_TempFuncButtonList = new List<UiMainWndFuncButtonPanle>();
        #endregion

        UiTempSystemEnterLogic m_uiLogic;

        public override void Init()
        {
            base.Init();

            // An "as" cast; if UiLogic is another type this is null, the close button does
            // nothing, and ShowFinished would fail on a non-empty list.
            m_uiLogic = UiLogic as UiTempSystemEnterLogic;

            /*关闭*/
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
        }

        void OnClickCloseBtn(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_TempFuncButtonList != null)
            {
                for (int i = 0; i < m_TempFuncButtonList.Count; i++)
                {
                    if (m_TempFuncButtonList[i] != null)
                    {
                        // Empty entries in the serialized list are skipped.
                        m_TempFuncButtonList[i].SetData(m_uiLogic.MoudlePlay.UIMainWnd);
                    }
                }
            }

            if (m_uiTable != null)
            {
                // This runs after every button is set, because UITable lays out children from
                // their current state.
                m_uiTable.Reposition();
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
