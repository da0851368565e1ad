/*
 * Starts a reconnect through the game master's CLogicReConnect and shows the disconnect/reconnect
 * window. Opening queues the window prefab and subscribes to the reconnect logic's countdown and
 * confirm events. Those events are raised again through this class's own events of the same shape,
 * so listeners depend only on this class. Close removes both subscriptions before the base close,
 * so a hidden window no longer forwards updates.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDisConnecReConnecLogic:BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DisconnectionReconnectionWindow/ui_DisconnectionReconnectionWindow.prefab";

        public delegate void DelegateShowReConnectCD(int cd);

        public delegate void DelegateShowReConnectConfirm();
        
        public event DelegateShowReConnectCD EventDelegateShowReConnectCD;

        public event DelegateShowReConnectConfirm EventDelegateShowReConnectConfirms;

        private CGameMaster m_iGameMaster;

        public CGameMaster GameMaster
        {
            get
            {
                return m_iGameMaster;
            }
        }

        public UiDisConnecReConnecLogic(CGameMaster GameMaster)
        {
            m_iGameMaster = GameMaster;
        }

        public override void Open()
        {
            // The early return stops a second Open from restarting the reconnect and from adding
            // both handlers again. A second subscription would forward every countdown tick twice.
            if (IsShowing)
            {
                return;
            }
            // The reconnect starts before the handlers are attached. Any countdown or confirm
            // event raised synchronously inside this call is therefore not forwarded.
            m_iGameMaster.LogicReConnect.ReConnect();
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            m_iGameMaster.LogicReConnect.EventDelegateShowReConnectCD += new CLogicReConnect.DelegateShowReConnectCD(refreshReConnectCD);
            m_iGameMaster.LogicReConnect.EventDelegateShowReConnectConfirms += new CLogicReConnect.DelegateShowReConnectConfirm(refreshReConnectConfirm);
            base.Open();
        }

        public override void Close()
        {
            // Removing a freshly built delegate works because C# delegate equality compares target
            // and method. Removing a handler that was never added does nothing, so Close without a
            // prior Open throws nothing here.
            m_iGameMaster.LogicReConnect.EventDelegateShowReConnectCD -= new CLogicReConnect.DelegateShowReConnectCD(refreshReConnectCD);
            m_iGameMaster.LogicReConnect.EventDelegateShowReConnectConfirms -= new CLogicReConnect.DelegateShowReConnectConfirm(refreshReConnectConfirm);
            base.Close();

        }

        /// <summary>
        /// The level returned here is the disconnect level, separate from the main and popup levels
        /// used by the other windows.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_DisConnect;
        }

        /// <summary>
        /// 刷新重连CD
        /// </summary>
        /// <param name="cd">时间</param>
        private void refreshReConnectCD(int cd)
        {
            if (EventDelegateShowReConnectCD != null)
            {
                EventDelegateShowReConnectCD.Invoke(cd);
            }
        }

        /// <summary>
        /// 刷新重连确认界面
        /// </summary>
        private void refreshReConnectConfirm()
        {
            if (EventDelegateShowReConnectConfirms != null)
            {
                EventDelegateShowReConnectConfirms.Invoke();
            }
        }

        public override int GetUIGroup()
        {
            return -1;//重连界面永远在上面，不被其他界面的打开而关闭
        }
    }
}
