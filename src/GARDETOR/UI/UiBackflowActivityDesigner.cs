/*
 * Drives the backflow activity window, which has two tabs: a returning-player panel and a
 * recall-friend panel. Init casts the UiLogic to UiBackflowActivityLogic, subscribes
 * RefreshRedPoint to EventRefreshBackflowRedPoint and wires the click handlers. It then uses
 * BackflowReturnInfo.BReturnPlayer to choose the starting tab, lays out the toggle table and
 * paints the red points. The buttons forward to the logic object, the toggles only swap which
 * panel root is active, and Release removes the event subscription.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX;

namespace GARDETOR.UI
{
    public class UiBackflowActivityDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("刷新toggle table")]
        UITable m_uiTogglesTable;

        [SerializeField]
        [Header("玩家回归toggle")]
        UIToggle m_uiTogglePlayerReturn;

        [SerializeField]
        [Header("玩家回归面板")]
        GameObject m_uiTogglePlayerReturnPanelRoot;

        [SerializeField]
        [Header("玩家回归toggle红点")]
        GameObject m_uiPlayerReturnToggleRedPoint;

        [SerializeField]
        [Header("好友召回toggle")]
        UIToggle m_uiToggleRecallFriend;

        [SerializeField]
        [Header("好友召回面板")]
        GameObject m_uiToggleRecallFriendPanelRoot;

        [SerializeField]
        [Header("召回老友toggle红点")]
        GameObject m_uiRecallFriendToggleRedPoint;

        [SerializeField]
        [Header("回归玩家按钮挂点")]
        GameObject m_uiPlayerReturnBtn;

        [SerializeField]
        [Header("回归玩家按钮红点")]
        GameObject m_uiPlayerReturnRedPoint;

        [SerializeField]
        [Header("召回老友按钮挂点")]
        GameObject m_uiRecallFriendBtn;

        [SerializeField]
        [Header("召回老友按钮红点")]
        GameObject m_uiRecallFriendRedPoint;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiBtnClose;

        /// <summary>
        /// Holds the typed view of the base UiLogic. It is assigned only in Init, so it stays null
        /// until Init runs, which is why Release checks it.
        /// </summary>
        UiBackflowActivityLogic m_uiLogic;

        public override void Init()
        {
            // Init requires UiLogic to already be a UiBackflowActivityLogic, because the explicit
            // cast throws for any other type.
            m_uiLogic = (UiBackflowActivityLogic)UiLogic;

            // Removing the handler before adding it keeps one subscription when Init runs more
            // than once. Removing a handler that was never attached does nothing.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshBackflowRedPoint -= RefreshRedPoint;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshBackflowRedPoint += RefreshRedPoint;

            ToolsForUI.AddClickEvent(m_uiPlayerReturnBtn, OnPlayReturnBtnClick);
            ToolsForUI.AddClickEvent(m_uiRecallFriendBtn, OnRecallFriendBtnClick);
            // The toggle handlers never read their GameObject argument, which lets Init call them
            // below with null.
            ToolsForUI.AddClickEvent(m_uiToggleRecallFriend, OnRecallFriendToggleClick);
            ToolsForUI.AddClickEvent(m_uiTogglePlayerReturn, OnPlayerReturnToggleClick);
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);

            // A returning player starts on the player-return tab and sees its toggle. Everyone
            // else starts on the recall-friend tab, and the player-return toggle is hidden.
            if(m_uiLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.BReturnPlayer)
            {
                if (m_uiToggleRecallFriend != null)
                {
                    m_uiTogglePlayerReturn.Set(true);
                    // The panel roots are switched by calling the click handler directly rather
                    // than relying on the toggle's own events.
                    OnPlayerReturnToggleClick(null);
                }
                CTools.SetActive(m_uiTogglePlayerReturn.gameObject, true);
            }
            else
            {
                if(m_uiToggleRecallFriend != null)
                {
                    m_uiToggleRecallFriend.Set(true);
                    OnRecallFriendToggleClick(null);
                }
                CTools.SetActive(m_uiTogglePlayerReturn.gameObject, false);
            }

            // The table is repositioned after the player-return toggle has just been shown or
            // hidden, so the layout matches the toggles now present.
            if(m_uiTogglesTable != null)
            {
                m_uiTogglesTable.Reposition();              // 刷新toggle table
            }

            // Paints the red points once at open; after that they change only when
            // EventRefreshBackflowRedPoint fires.
            RefreshRedPoint();

            base.Init();
        }

        /// <summary>
        /// Each flag from BackflowReturnInfo drives two markers: the one on the panel's button and
        /// the one on its tab toggle. This keeps the two markers for a feature in agreement.
        /// </summary>
        void RefreshRedPoint()
        {
            CTools.SetActive(m_uiPlayerReturnRedPoint, m_uiLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.GetPlayerReturnRedPoint());
            CTools.SetActive(m_uiRecallFriendRedPoint, m_uiLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.GetRecallFriendRedPoint());

            CTools.SetActive(m_uiPlayerReturnToggleRedPoint, m_uiLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.GetPlayerReturnRedPoint());
            CTools.SetActive(m_uiRecallFriendToggleRedPoint, m_uiLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.GetRecallFriendRedPoint());
        }

        void OnPlayReturnBtnClick(GameObject go)
        {
            m_uiLogic.OnReturnPlayerBtnClick();
        }

        void OnRecallFriendBtnClick(GameObject go)
        {
            m_uiLogic.OnRecallFriendBtnClick();
        }

        /// <summary>
        /// After either toggle handler runs, exactly one of the two panel roots is active.
        /// </summary>
        void OnRecallFriendToggleClick(GameObject go)
        {
            CTools.SetActive(m_uiTogglePlayerReturnPanelRoot, false);
            CTools.SetActive(m_uiToggleRecallFriendPanelRoot, true);
        }

        void OnPlayerReturnToggleClick(GameObject go)
        {
            CTools.SetActive(m_uiTogglePlayerReturnPanelRoot, true);
            CTools.SetActive(m_uiToggleRecallFriendPanelRoot, false);
        }

        void OnCloseBtnClick(GameObject go)
        {
            m_uiLogic.Close();
        }

        /// <summary>
        /// Unsubscribes only when Init assigned m_uiLogic, and then hands off to base.Release.
        /// </summary>
        public override void Release()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshBackflowRedPoint -= RefreshRedPoint;
            }

            base.Release();
        }
     }
}
