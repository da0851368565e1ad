/*
 * Builds a help window from the HelpTxtData held by the UiCommonExplainLogic. Init casts UiLogic,
 * hooks the close button and calls SetupPanel, which frees old entries, spawns one prefab panel
 * per title, lets each panel fill itself by index, then resets the scroll and sets the heading.
 * ShowFinished calls SetHideSceneTween(true); ClosePage calls it with false and then schedules
 * Close. Release frees the spawned entries.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Help window listing one title/content entry per element of the help data titles.
    /// </summary>
    public class UiCommonExplainDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [Tooltip("关闭按钮")]
        public GameObject m_aObjClose;

        /// <summary>
        /// 标题
        /// </summary>
        [Tooltip("帮助标题")]
        public UILabel    m_aTitle;

        /// <summary>
        /// 滚屏
        /// </summary>
        [Tooltip("UIScrollView")]
        public UIScrollView m_aScrollView;

        /// <summary>
        /// 表格
        /// </summary>
        [Tooltip("Table")]
        public UITable		m_aTable;

        private UiCommonExplainLogic m_uiCommonExplainLogic;

        private List<UiCommonExplainTxtModelPanel> m_ltExplainModelPanels;

        public override void Init()
        {
            // base.Init runs before the UiLogic check, so it runs even when nothing is built.
            base.Init();
            if(UiLogic == null)
            {
                // Without a UiLogic, no close handler is hooked and nothing is built.
                return;
            }
            // A UiLogic of any other type makes this cast throw InvalidCastException.
            m_uiCommonExplainLogic = (UiCommonExplainLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_aObjClose, ClosePage);
            SetupPanel();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetHideSceneTween(true);
        }

        /// <summary>
        /// 创建面板
        /// </summary>
        private void SetupPanel()
        {
            // Old entries are freed first so that calling SetupPanel again does not stack entries.
            ToolsForUI.ClearPanelList<UiCommonExplainTxtModelPanel>(ref m_ltExplainModelPanels, UiLogic);
            // The list is created before the data check, so Release and later calls still find a
            // list when the method returns early.
            m_ltExplainModelPanels = new List<UiCommonExplainTxtModelPanel>();

            if(m_uiCommonExplainLogic == null || m_uiCommonExplainLogic.m_aHelpExplainTxtData == null)
            {
                return;
            }
            HelpTxtData _helpData = m_uiCommonExplainLogic.m_aHelpExplainTxtData;
            // The delegate captures _helpData, so every entry reads the same data object.
            DelegateNGUIDesignerUpdatePanel<UiCommonExplainTxtModelPanel> _updateNGUIPanelDelegate = delegate(UiCommonExplainTxtModelPanel aPanel, int nIndex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    // Each panel gets the whole help data and its own index, and picks its title
                    // and content from them.
                    aPanel.SetupTitleAndContent(_helpData, nIndex);
                }
            };

            if(m_aTable != null)
            {
                if (_helpData.titles != null)
                {
                    // The entry count comes from titles; each entry checks its index against
                    // contents itself.
                    ToolsForUI.AddPanelList(ref m_ltExplainModelPanels, UiLogic, _helpData.titles.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonExplainWindow/CommonExplainWindow_model.prefab", m_aTable.gameObject.transform, _updateNGUIPanelDelegate);
                }
                // Reposition still runs when titles is null, so the emptied table is laid out
                // again.
                m_aTable.Reposition();
            }
            if(m_aScrollView != null)
            {
                // Runs after the table is rebuilt, so the view lines up with the new content.
                m_aScrollView.ResetPosition();
            }
            if(m_aTitle != null)
            {
                // The heading comes from real_title, not from any entry in titles.
                m_aTitle.text = _helpData.real_title;
            }
        }

        private void ClosePage(GameObject go)
        {
            SetHideSceneTween(false);
            // Close is delayed by 0.3 so the hide tween can play first.
            TimeCallBack.BeginForNormalCallBack(this, 0.3f, Close, TimeCallBack.E_Style.E_Style_Once);
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiCommonExplainTxtModelPanel>(ref m_ltExplainModelPanels, UiLogic);
            base.Release();
        }
    }
}
