/*
 * Shows horn chat notices one at a time from the social logic's queue. ShowFinished subscribes
 * ChangeHornNotice to EvtShowHornChat and tries once immediately. ShowNotice takes the queue head,
 * creates or reuses a single item panel, and starts an m_fHornChangeTime timer. That timer's
 * callback clears bIsShowing, drops the head and shows the next entry. bIsShowing stops a new
 * notice from replacing the current one before the timer fires.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiHornChatNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("喇叭信息挂点")]
        Transform HornChatNoticeTS;

        [SerializeField, Tooltip("喇叭Item")]
        UiHornChatNoticeLogic m_uiLogic;
        UiHornChatNoticeItemPanel NoticePanel;

        [SerializeField, Tooltip("喇叭互顶时间")]
        float m_fHornChangeTime = 2f;
        bool bIsShowing = false;

        public override void Init()
        {
            base.Init();

            m_uiLogic = UiLogic as UiHornChatNoticeLogic;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Relies on m_uiLogic having been set in Init. It pairs with the unsubscription in
            // Release.
            m_uiLogic.MoudlePlay.SocialLogic.EvtShowHornChat += ChangeHornNotice;

            ChangeHornNotice();
        }

        public override void Release()
        {
            base.Release();
            m_uiLogic.MoudlePlay.SocialLogic.EvtShowHornChat -= ChangeHornNotice;

            TimeCallBack.StopAllSelf(this);

            ReleaseNornChatItem();
        }

        public void ShowNotice()
        {
            if (bIsShowing)
            {
                return;
            }

            var Info = m_uiLogic.MoudlePlay.SocialLogic.GetHornChatInfo();

            if (Info == null)
            {
                return;
            }

            bIsShowing = true;

            if (NoticePanel == null)
            {
                NoticePanel = ToolsForUI.CreateOnePanel<UiHornChatNoticeItemPanel>(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mainwindow_HornHookwindow/HornHookwindow_HornChatModel.prefab",
                    m_uiLogic, HornChatNoticeTS);
            }

            if (NoticePanel != null)
            {
                NoticePanel.transform.localPosition = Vector3.zero;

                NoticePanel.SetPanelDepth(this.iPanel.depth + 20);

                // Passing ReleaseNornChatItem lets the item's own self-destroy timer remove it.
                NoticePanel.SetData(m_uiLogic, Info, 99999, ReleaseNornChatItem);
            }

            // Restarts the switch timer so each notice gets the full m_fHornChangeTime.
            TimeCallBack.StopAllSelf(this);

            TimeCallBack.BeginForNormalCallBack(
                this, m_fHornChangeTime, ChangeHornNoticeCallBack);
        }

        public void ChangeHornNoticeCallBack(object obj)
        {
            bIsShowing = false;
            // The head is dropped only here and in ReleaseNornChatItem. ShowNotice just reads it.
            m_uiLogic.MoudlePlay.SocialLogic.RemoveFirstHornChatInfo();

            ChangeHornNotice();
        }

        public void ChangeHornNotice()
        {
            if (bIsShowing)
            {
                return;
            }

            if (m_uiLogic.MoudlePlay.SocialLogic.EvtChangeHornChat != null)
                m_uiLogic.MoudlePlay.SocialLogic.EvtChangeHornChat();

            ShowNotice();
        }

        void ReleaseNornChatItem()
        {
            if (m_uiLogic.MoudlePlay.SocialLogic.EvtDestoryHornChat != null)
                m_uiLogic.MoudlePlay.SocialLogic.EvtDestoryHornChat();

            if (NoticePanel != null)
            {
                // The head is removed here as well, but only when a panel exists.
                m_uiLogic.MoudlePlay.SocialLogic.RemoveFirstHornChatInfo();

                NoticePanel.Release();

                m_uiLogic.RemovePanel(NoticePanel.gameObject);

                NoticePanel = null;
            }
        }
    }
}
