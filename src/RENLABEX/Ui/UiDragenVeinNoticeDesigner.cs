/*
 * Shows dragon-vein notices on one of two kill panels: notices for one person go to the lower
 * panel, all others to the upper one. Init hides both panels and subscribes AddDragonVeinNotice to
 * the logic's event, and Release stops the timers and unsubscribes, so Init must run first. Each
 * notice hides the panel used last. If that panel was showing, the new panel appears after a
 * one-shot 0.2 s timer keyed on objRefreshNotice; otherwise it appears at once. A newer notice
 * cancels a delayed show that is still pending.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragenVeinNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("上面的击杀面板")]
        UiDragonVeinNoticePanel m_uiDragonVeinUpKill = null;

        [SerializeField, Tooltip("下面的击杀面板")]
        UiDragonVeinNoticePanel m_uiDragonVeinDownKillPanel = null;

        /// <summary>
        /// Whichever of the two panels the latest notice used.
        /// </summary>
        UiDragonVeinNoticePanel m_uiDragonVeinNoticePanel = null;

        UiDragonVeinNoticeLogic m_iUiLogic = null;

        /// <summary>
        /// Its own timer key, so a pending delayed show can be cancelled without touching other
        /// timers on this object.
        /// </summary>
        object objRefreshNotice = new object();

        public override void Init()
        {
            base.Init();
            // This is a direct cast, so a UiLogic of another type throws here instead of leaving
            // the field null.
            m_iUiLogic = (UiDragonVeinNoticeLogic)UiLogic;
            if (m_uiDragonVeinUpKill != null)
                CommonDesigner.SetObjectVisable(m_uiDragonVeinUpKill.gameObject, false);

            if (m_uiDragonVeinDownKillPanel != null)
                CommonDesigner.SetObjectVisable(m_uiDragonVeinDownKillPanel.gameObject, false);

            //初始化比较耗时，那么先会掩藏当前节点再去添加
            m_iUiLogic.EventAddDragonVeinNotice += AddDragonVeinNotice;
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            // The delayed show is keyed on objRefreshNotice, not this, so stopping by this alone
            // would leave it pending after release.
            TimeCallBack.StopAllSelf(objRefreshNotice);
            // This undoes the subscription made in Init, so no notice reaches a released designer.
            m_iUiLogic.EventAddDragonVeinNotice -= AddDragonVeinNotice;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        private void AddDragonVeinNotice(CDragonVeinNoticeInfo noticeInfo)
        {
            // This drops a delayed show queued by an earlier notice, so only the newest notice is
            // ever displayed.
            TimeCallBack.StopAllSelf(objRefreshNotice);
            // The last panel is always hidden first, so a null notice just clears the display.
            bool bSelfVisable = false;
            if (null != m_uiDragonVeinNoticePanel)
            {
                // Visibility is read before the panel is hidden. On the first notice there is no
                // previous panel, so the flag stays false and the new panel shows at once.
                bSelfVisable = m_uiDragonVeinNoticePanel.gameObject.activeSelf;
                CommonDesigner.SetObjectVisable(m_uiDragonVeinNoticePanel.gameObject, false);
            }

            if (noticeInfo == null)
                return;

            //选择需要刷新的面板
            if (noticeInfo.IsOnePerson)
            {
                // Notices for one person use the lower panel, and every other notice uses the
                // upper panel.
                m_uiDragonVeinNoticePanel = m_uiDragonVeinDownKillPanel;
            }
            else
            {
                m_uiDragonVeinNoticePanel = m_uiDragonVeinUpKill;
            }
            //根据可见性显示该面板
            if (bSelfVisable)
            {
                TimeCallBack.StopAllSelf(objRefreshNotice);
                // Copied out so the delayed call uses this notice's data.
                CDragonVeinNoticeInfo anoticeInfo = noticeInfo;
                TimeCallBack.DelegateNormalCallBack normalCallBack = new TimeCallBack.DelegateNormalCallBack((obj) =>
                {
                    //0.2秒后再显示
                    if (m_uiDragonVeinNoticePanel != null)
                    {
                        // The panel is read when the timer fires. A later notice stops this timer
                        // before it reassigns the field, so the field still holds this notice's
                        // panel.
                        CommonDesigner.SetObjectVisable(m_uiDragonVeinNoticePanel.gameObject, true);
                        m_uiDragonVeinNoticePanel.UiLogic = m_iUiLogic;
                        m_uiDragonVeinNoticePanel.Init(m_iUiLogic, anoticeInfo);
                    }
                }
                );
                // The timer fires once after 0.2 seconds and is not rearmed.
                TimeCallBack.BeginForNormalCallBack(objRefreshNotice, 0.2f, normalCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                // The null check covers a serialized panel left unassigned in the inspector, in
                // which case the notice is dropped.
                if (m_uiDragonVeinNoticePanel != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiDragonVeinNoticePanel.gameObject, true);
                    m_uiDragonVeinNoticePanel.UiLogic = m_iUiLogic;
                    // UiLogic is assigned before Init, so the panel has its logic while it
                    // initialises.
                    m_uiDragonVeinNoticePanel.Init(m_iUiLogic, noticeInfo);
                }
            }
        }
    }
}
