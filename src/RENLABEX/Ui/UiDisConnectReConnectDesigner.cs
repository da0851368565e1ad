/*
 * View for the disconnect/reconnect panel. Init casts the panel logic and subscribes two handlers,
 * and Release removes them before the base release. The countdown event shows the countdown group,
 * hides the confirm group and formats a table text with the value it receives; the confirm event
 * swaps the two groups and sets a fixed table text. The reconnect button forwards to the game
 * master's reconnect logic.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDisConnectReConnectDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private GameObject      m_aReConnectCDObj;
        [SerializeField]
        private UILabel         m_aReConnectTxt;

        [SerializeField]
        private GameObject      m_aReConnectConfirmObj;
        [SerializeField]
        private UILabel         m_aReConnectConfirmTxt;

        private UiDisConnecReConnecLogic     m_iUiLogic;

        public override void Init()
        {
            base.Init();
            // The direct cast requires UiLogic to be a UiDisConnecReConnecLogic; any other type
            // throws here.
            m_iUiLogic = (UiDisConnecReConnecLogic)base.UiLogic;
            m_iUiLogic.EventDelegateShowReConnectCD += refreshReconnectCD;
            m_iUiLogic.EventDelegateShowReConnectConfirms += refreshReconnectConfirm;
        }

        public override void Release()
        {
            // Unsubscribing mirrors Init, so the logic keeps no delegates pointing at a released
            // panel.
            m_iUiLogic.EventDelegateShowReConnectCD -= refreshReconnectCD;
            m_iUiLogic.EventDelegateShowReConnectConfirms -= refreshReconnectConfirm;
            base.Release();
        }

        //刷新充连CD
        private void refreshReconnectCD(int cd)
        {
            if (null != m_aReConnectCDObj)
            {
                m_aReConnectCDObj.SetActive(true);
            }
            if (null != m_aReConnectConfirmObj)
            {
                m_aReConnectConfirmObj.SetActive(false);
            }
            // The label is set only when the text entry exists and the label is assigned; the
            // entry's {0} placeholder receives cd.
            if (AData<TxtData>.Dict.ContainsKey(90090548) && null != m_aReConnectTxt)
            {
                m_aReConnectTxt.text = string.Format(AData<TxtData>.Dict[90090548].Txt, cd);
            }
        }
        //刷新充连界面（请求充连的
        private void refreshReconnectConfirm()
        {
            if (null != m_aReConnectCDObj)
            {
                m_aReConnectCDObj.SetActive(false);
            }
            if (null != m_aReConnectConfirmObj)
            {
                m_aReConnectConfirmObj.SetActive(true);  
            }
            // Only one of the two groups is visible at a time, so the confirm text is refreshed
            // whenever this group is shown.
            if (AData<TxtData>.Dict.ContainsKey(90090549) && null != m_aReConnectConfirmTxt)
            {
                m_aReConnectConfirmTxt.text = AData<TxtData>.Dict[90090549].Txt;
            }
        }
        #region 按钮事件
        [BomberUiMethodEditor]
        public void ClickReConnect()
        {
            // Does nothing when the logic or its reconnect component is absent.
            if (m_iUiLogic != null && m_iUiLogic.GameMaster.LogicReConnect != null)
            { 
                m_iUiLogic.GameMaster.LogicReConnect.ReConnect();
            }
        }
        #endregion
    }//UiDisConnectReConnectDesigner end
}


//namespace Ui
