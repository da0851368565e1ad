/*
 * Sets up the amulet main window: a currency bar, a task list and a main display area, each filled
 * from a model on UiAmuletMainLogic, plus close, help and detail buttons whose clicks are passed
 * to that logic. Init also hands the serialized upgrade refresh delay to the logic as
 * EffectPlayTime, and Release sets it back to 0 and releases the three sub-panels before the base.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAmuletMainDesigner : NGUIDesignerBase
    {
        [SerializeField, HeaderAttribute("货币挂点")]
        private UiCommonCurrencyPanel m_uiCommonCurrencyPanel;

        [SerializeField, HeaderAttribute("任务列表")]
        private UiAmuletTaskListPanel m_aTaskListPanel;

        [SerializeField, HeaderAttribute("主显示区")]
        private UiAmuletMainShowPanel m_aMainShowPanelPanel;

        [SerializeField, HeaderAttribute("关闭按钮")]
        private GameObject m_objClose;

        [SerializeField, HeaderAttribute("帮助按钮")]
        private GameObject m_objHelp;

        [SerializeField, HeaderAttribute("详情按钮")]
        private GameObject m_objDetail;

        /// <summary>
        /// Seconds handed to the logic as EffectPlayTime; defaults to 1 unless set on the prefab.
        /// </summary>
        [SerializeField, HeaderAttribute("进阶后刷新界面时间")]
        private float m_fUpgradeTime = 1f;

        private UiAmuletMainLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            // The cast result is used right away without a null check, so this designer must be
            // paired with a UiAmuletMainLogic.
            m_iLogic = UiLogic as UiAmuletMainLogic;
            m_iLogic.EffectPlayTime = m_fUpgradeTime;
            if (m_uiCommonCurrencyPanel != null)
            {
                m_uiCommonCurrencyPanel.Init(base.UiLogic);
                m_uiCommonCurrencyPanel.Setup(m_iLogic.ShowCurrency);
            }

            if (m_aTaskListPanel != null)
            {
                // Each sub-panel gets its UiLogic before Init and its model in Setup, in that
                // order.
                m_aTaskListPanel.UiLogic = base.UiLogic;
                m_aTaskListPanel.Init();
                m_aTaskListPanel.Setup(m_iLogic.TaskListModel);
            }

            if (m_aMainShowPanelPanel != null)
            {
                m_aMainShowPanelPanel.UiLogic = base.UiLogic;
                m_aMainShowPanelPanel.Init();
                m_aMainShowPanelPanel.Setup(m_iLogic.MainModel);
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objHelp, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objDetail, OnClickDetail);
        }

        private void OnClickHelp(GameObject go)
        {
            m_iLogic.OnClickHelp();
        }

        private void OnClickDetail(GameObject go)
        {
            m_iLogic.OnClickDetail();
        }

        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        public override void Release()
        {
            // Resets the delay on the logic, which may outlive this designer, before the
            // sub-panels are released.
            m_iLogic.EffectPlayTime = 0;
            if (m_uiCommonCurrencyPanel != null)
            {
                m_uiCommonCurrencyPanel.Release();
            }

            if (m_aTaskListPanel != null)
            {
                m_aTaskListPanel.Release();
            }

            if (m_aMainShowPanelPanel != null)
            {
                m_aMainShowPanelPanel.Release();
            }

            base.Release();
        }
    }
}
