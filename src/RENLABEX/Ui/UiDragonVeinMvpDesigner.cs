/*
 * Drives the dragon vein MVP result view, which holds two panels: a list of MVPs and the player's
 * own result. Init passes the UI logic to both panels, sets their button callbacks, and subscribes
 * to the dragon vein logic's MVP-list open event, which it forwards to the self panel. Pressing
 * continue on the list panel sets bIsShowSelfPanel, and RefreshUi then hides and releases the list
 * panel and plays the self panel's show tween. The self panel's close button exits the UI logic,
 * and Release unsubscribes and releases both panels.
 */
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonVeinMvpDesigner : NGUIDesignerBase
    {
        #region View

        [SerializeField, Tooltip("Mvp界面")]
        private UiDragonVeinMvpListPanel m_aUiDragonVeinMvpListPanel;
        [SerializeField, Tooltip("个人信息")]
        private UiDragonVeinMvpSelfPanel m_aUiDragonVeinMvpSelfPanel;

        /// <summary>
        /// Chooses which panel RefreshUi shows, where false means the list panel. Only the continue
        /// click sets it to true, and Release resets it, so each fresh showing starts on the list.
        /// </summary>
        private bool bIsShowSelfPanel = false;
        #endregion

        #region Data

        private UiDragonVeinMvpLogic m_aUiLogic;

        #endregion

        #region Method

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The cast has to come before the panel Init calls because they receive m_aUiLogic. If
            // UiLogic is not a UiDragonVeinMvpLogic, the cast gives null and the next line throws.
            m_aUiLogic = UiLogic as UiDragonVeinMvpLogic;
            base.Init();
            CLogicDragonVein aLogicDragonVein = m_aUiLogic.MoudlePlay.LogicDragonVein;
            // Release removes this same handler, so the logic does not keep calling into a
            // released view.
            aLogicDragonVein.EventDragonVeinOpenMVPListChange += OnRankListOpenChange;
            if (null != m_aUiDragonVeinMvpListPanel)
            {
                // UiLogic is assigned before Init because the list panel's Init reads UiLogic
                // rather than its argument.
                m_aUiDragonVeinMvpListPanel.UiLogic = UiLogic;
                m_aUiDragonVeinMvpListPanel.Init(m_aUiLogic);
                m_aUiDragonVeinMvpListPanel.ButtonClickDelegate = OnClickContinueDelegate;
            }
            if (null != m_aUiDragonVeinMvpSelfPanel)
            {
                m_aUiDragonVeinMvpSelfPanel.UiLogic = UiLogic;
                m_aUiDragonVeinMvpSelfPanel.Init(m_aUiLogic);
                m_aUiDragonVeinMvpSelfPanel.ButtonClickDelegate = OnClickCloseDelegate;
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            bIsShowSelfPanel = false;
            CLogicDragonVein aLogicDragonVein = m_aUiLogic.MoudlePlay.LogicDragonVein;
            aLogicDragonVein.EventDragonVeinOpenMVPListChange -= OnRankListOpenChange;
            if (null != m_aUiDragonVeinMvpListPanel)
            {
                m_aUiDragonVeinMvpListPanel.Release();
            }
            if (null != m_aUiDragonVeinMvpSelfPanel)
            {
                m_aUiDragonVeinMvpSelfPanel.Release();
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // On the first show the flag is false, so this makes only the list panel visible.
            RefreshUi();
        }

        private void RefreshUi()
        {
            // Exactly one of the two panels is visible at a time, decided by the flag.
            CommonDesigner.SetObjectVisable(m_aUiDragonVeinMvpListPanel, !bIsShowSelfPanel);
            CommonDesigner.SetObjectVisable(m_aUiDragonVeinMvpSelfPanel, bIsShowSelfPanel);
            if (bIsShowSelfPanel)
            {
                if (m_aUiDragonVeinMvpListPanel != null)
                {
                    // After the switch the list panel is released and not shown again until the
                    // view is reinitialised. The self panel's tween finish then loads its role
                    // model.
                    m_aUiDragonVeinMvpListPanel.Release();
                }
                if (m_aUiDragonVeinMvpSelfPanel != null)
                {
                    m_aUiDragonVeinMvpSelfPanel.Show();
                }
            }
        }


        #endregion

        #region Event

        private void OnClickContinueDelegate()
        {
            bIsShowSelfPanel = true;
            RefreshUi();
        }

        private void OnClickCloseDelegate()
        {
            // The self panel's close button closes the whole view, not just that panel.
            m_aUiLogic.Exit();
        }

        private void OnRankListOpenChange(bool bIsOpen)
        {
            if (m_aUiDragonVeinMvpSelfPanel != null)
            {
                m_aUiDragonVeinMvpSelfPanel.OnRankListOpenChange(bIsOpen);
            }
        }

        #endregion
    }
}
