/*
 * Slides a single talk-notice panel from m_aStartPos to m_aEndPos whenever the logic raises
 * EventPopNotice, and snaps it back to the start on EventRemoveNotice. Init subscribes and Release
 * unsubscribes, so Release needs Init to have run first.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCommonTalkNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private Transform m_aParents = null;

        [SerializeField]
        private UiCommonTalkNoticePanel m_uiCommonTalkNoticePanel = null;

        private UiCommonTalkNoticeLogic m_iUiLogic = null;

        [SerializeField]
        private Vector3 m_aStartPos = Vector3.zero;

        [SerializeField]
        private Vector3 m_aEndPos = Vector3.zero;

        public override void Init()
        {
            base.Init();
            // The cast throws if UiLogic is not a UiCommonTalkNoticeLogic.
            m_iUiLogic = (UiCommonTalkNoticeLogic)UiLogic;
            m_iUiLogic.EventPopNotice += AddNotice;
            m_iUiLogic.EventRemoveNotice += RemoveNotice;

            if (null != m_uiCommonTalkNoticePanel)
            {
                m_uiCommonTalkNoticePanel.transform.localPosition = m_aStartPos;
            }
        }

        public override void Release()
        {
            m_iUiLogic.EventPopNotice -= AddNotice;
            m_iUiLogic.EventRemoveNotice -= RemoveNotice;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        private void AddNotice(UiCommonTalkNoticeInfo noticeInfo)
        {
            if(null == m_uiCommonTalkNoticePanel)
            {
                return;
            }
            m_uiCommonTalkNoticePanel.Init(m_iUiLogic, noticeInfo);

            TweenPosition tween = m_uiCommonTalkNoticePanel.gameObject.GetComponent<TweenPosition>();
            if(null == tween)
            {
                tween = m_uiCommonTalkNoticePanel.gameObject.AddComponent<TweenPosition>();
            }
            // The position is reset before the tween is set up, so a new notice always slides in
            // from the start, even if an earlier slide was still running.
            m_uiCommonTalkNoticePanel.transform.localPosition = m_aStartPos;            

            tween.from = m_aStartPos;
            tween.to = m_aEndPos;
            tween.ResetToBeginning();
            tween.method = UITweener.Method.EaseInOut;
            // Each notice takes 0.6 seconds to ease in and out to the end position.
            tween.duration = 0.6f;
            tween.PlayForward();
        }

        private void RemoveNotice()
        {
            // Only the position is reset; the panel and its text are left as they are.
            m_uiCommonTalkNoticePanel.transform.localPosition = m_aStartPos;
        }
    }
}
