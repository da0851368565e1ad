using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// View of the prize wheel (ui_GodWheel_MainWindow), in its plainest form: the wheel itself (UiPropWheelRollPanel, its
    /// places and spins left), a row a way to more spins (the wheel's recharge_behavior, UiPropWheelBuyItemPanel on the
    /// logic's strBuyItemPath), the properties the role won (a UiPropWheelRollItemPanel each on strPropItemPath) and a
    /// close button. A spin's answer turns the wheel to the place won; when it stops, the reward window opens.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPropWheelDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("转盘")]
        private UiPropWheelRollPanel m_aRollPanel;
        [SerializeField, Tooltip("充值项列表")]
        private UITable m_uiBuyTable;
        [SerializeField, Tooltip("已获得属性列表")]
        private UITable m_uiGotPropTable;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        private UiPropWheelLogic m_iLogic;
        private List<UiPropWheelBuyItemPanel> m_ltBuyItems = new List<UiPropWheelBuyItemPanel>();
        private List<UiPropWheelRollItemPanel> m_ltGotProps = new List<UiPropWheelRollItemPanel>();

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiPropWheelLogic;
            if (m_aRollPanel != null)
            {
                m_aRollPanel.UiLogic = UiLogic;
                m_aRollPanel.Init();
                m_aRollPanel.EventRollFinish = OnRollFinish;
                m_aRollPanel.RefreshUi();
            }
            m_iLogic.MoudlePlay.LogicOperateExtend.EventRefreshPropWheelInfo += OnRefreshPropWheelInfo;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
            SetBuyItems();
            SetGotProps();
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicOperateExtend.EventRefreshPropWheelInfo -= OnRefreshPropWheelInfo;
            if (m_aRollPanel != null)
            {
                m_aRollPanel.HideEffect();
                m_aRollPanel.Release();
            }
            foreach (UiPropWheelBuyItemPanel item in m_ltBuyItems)
            {
                item.Release();
                m_iLogic.RemovePanel(item.gameObject);
            }
            m_ltBuyItems.Clear();
            ReleaseGotProps();
            base.Release();
        }

        /// <summary>A spin turns the wheel to the place won; any other answer shows the wheel as it is now.</summary>
        private void OnRefreshPropWheelInfo(bool bIsRun, int nGotIndex)
        {
            if (m_aRollPanel == null)
            {
                return;
            }
            if (bIsRun && nGotIndex >= 0)
            {
                m_aRollPanel.StartRoll(nGotIndex);
            }
            else
            {
                m_aRollPanel.RefreshUi();
                SetGotProps();
            }
        }

        private void OnRollFinish()
        {
            m_aRollPanel.SetUi();
            SetGotProps();
            m_iLogic.MoudlePlay.LogicOperateExtend.OpenPropWheelRewardWnd();
        }

        /// <summary>The ways to more spins: a row each of the wheel's recharge_behavior (its picture and text).</summary>
        private void SetBuyItems()
        {
            PropWheelData aData = m_iLogic.PropWheelInfo != null ? m_iLogic.PropWheelInfo.PropWheelData : null;
            if (aData == null || aData.recharge_behavior_icon == null || m_uiBuyTable == null)
            {
                return;
            }
            foreach (IdAndIntValue behavior in aData.recharge_behavior_icon)
            {
                UiPropWheelBuyItemPanel item = ToolsForUI.LoadPanel<UiPropWheelBuyItemPanel>(m_iLogic, UiPropWheelLogic.strBuyItemPath, m_uiBuyTable.transform);
                if (item != null)
                {
                    item.SetData(behavior);
                    m_ltBuyItems.Add(item);
                }
            }
            m_uiBuyTable.Reposition();
        }

        /// <summary>The properties the role won on the wheel, a row each.</summary>
        private void SetGotProps()
        {
            ReleaseGotProps();
            if (m_iLogic.PropWheelInfo == null || m_iLogic.PropWheelInfo.ltGotProps == null || m_uiGotPropTable == null)
            {
                return;
            }
            foreach (IdAndFloatValue prop in m_iLogic.PropWheelInfo.ltGotProps)
            {
                UiPropWheelRollItemPanel item = ToolsForUI.LoadPanel<UiPropWheelRollItemPanel>(m_iLogic, UiPropWheelLogic.strPropItemPath, m_uiGotPropTable.transform);
                if (item != null)
                {
                    item.SetData(prop, 0);
                    m_ltGotProps.Add(item);
                }
            }
            m_uiGotPropTable.Reposition();
        }

        private void ReleaseGotProps()
        {
            foreach (UiPropWheelRollItemPanel item in m_ltGotProps)
            {
                item.Release();
                m_iLogic.RemovePanel(item.gameObject);
            }
            m_ltGotProps.Clear();
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }
    }
}
