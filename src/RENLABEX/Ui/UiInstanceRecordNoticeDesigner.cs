/*
 * Shows a timed popup for the first entry of the logic's m_arrRecordNoticeClass. Init chooses
 * between the common layout and the confession layout, sets the title icon and the display time by
 * notice type, and starts a one-shot timer that closes the window. If the list is null or empty,
 * the window closes at once. Clicks are accepted only after a delay, and depending on the type
 * they either close the popup or open the record window. Release stops the timers, detaches the
 * click handler and removes the effect.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiInstanceRecordNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [HeaderAttribute("标题")]
        public RenlabexUISprite m_Title;

        [SerializeField]
        [HeaderAttribute("内容")]
        public UILabel m_Content;

        [SerializeField]
        [HeaderAttribute("点击对象")]
        public GameObject m_ClickObj;

        [SerializeField]
        [HeaderAttribute("特效")]
        public GameObject m_uiEffect;

        [SerializeField]
        [HeaderAttribute("通用的公告节点")]
        public GameObject ConmmonNoticeObj;

        [SerializeField]
        [HeaderAttribute("表白结果通知音效")]
        public AudioSource ExpressSucNoticeSount;

        [SerializeField]
        [HeaderAttribute("表白的节点")]
        public GameObject ExpressSucNoticeObj;

        [SerializeField]
        [HeaderAttribute("表白对象文字")]
        public UILabel ExpressSucNameLabel;

        [SerializeField]
        [HeaderAttribute("表白的贺词文字")]
        public UILabel ExpressSucDescLabel;


        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so the state set on load is what
        /// removal sees.
        /// </summary>
        private bool EffectKey = false;

        UiInstanceRecordNoticeLogic mLogic;

        /// <summary>
        /// This is the minimum gap in CTools.TickCount units between accepted clicks.
        /// m_nCurTickCount holds the tick of the last accepted click and goes back to 0 in Release.
        /// </summary>
        int m_nDelayTime = 3000;
        int m_nCurTickCount = 0;

        RecordNoticeClass thisNoticeClass;

        /// <summary>
        /// Init sets this back to 10 before the switch. Only Record_World (3), Event (5) and
        /// ExpressSucNotice (5) shorten it.
        /// </summary>
        int m_nLastTime = 10;		// 显示秒数

        public override void Init()
        {
            base.Init();
            mLogic = (UiInstanceRecordNoticeLogic)UiLogic;
            if (m_ClickObj != null)
            {
                UIEventListener.Get(m_ClickObj).onClick = ClickMe;
            }
            if (mLogic.m_arrRecordNoticeClass != null && mLogic.m_arrRecordNoticeClass.Count > 0)
            {
                thisNoticeClass = mLogic.m_arrRecordNoticeClass[0];
                if (m_Content != null)
                {
                    // The content is set before the switch. The ExpressSucNotice case clears it
                    // again and moves m_strContent into the name label.
                    m_Content.text = thisNoticeClass.m_strContent; // 先设置内容
                }

                // Exactly one of the two nodes ends up active, depending on whether the type is
                // ExpressSucNotice.
                ToolsForUI.FastSetActive(ConmmonNoticeObj, thisNoticeClass.m_RecordNotice != RecordNotice.ExpressSucNotice);
                ToolsForUI.FastSetActive(ExpressSucNoticeObj, thisNoticeClass.m_RecordNotice == RecordNotice.ExpressSucNotice);

                m_nLastTime = 10;
                switch (thisNoticeClass.m_RecordNotice)
                {
                    case RecordNotice.SNew:
                        if (m_Title != null)
                            SetIcon(m_Title, 91203392);
                        break;
                    case RecordNotice.SBranch:
                        if (m_Title != null)
                            SetIcon(m_Title, 91203391);
                        break;
                    case RecordNotice.Record_Team:
                        if (m_Title != null)
                            SetIcon(m_Title, 91203391);
                        break;
                    case RecordNotice.Record_World:
                        m_nLastTime = 3;
                        if (m_Title != null)
                            SetIcon(m_Title, 91203390);
                        break;
                    case RecordNotice.Event:
                        m_nLastTime = 5;
                        if (m_Title != null)
                            SetIcon(m_Title, 91203392);
                        break;
                    case RecordNotice.ExpressSucNotice:
                        m_nLastTime = 5;
                        if (m_Content != null)
                            m_Content.text = string.Empty;
                        SetLabelText(ExpressSucNameLabel, thisNoticeClass.m_strContent);
                        SetLabelText(ExpressSucDescLabel, CTools.GetTextByStrID(90161778));
                        break;
                    default:
                        break;
                }
                // The timer is owned by this designer, so StopAllSelf(this) in Release cancels it.
                // A Record_World notice, for example, calls TimerClose after 3 seconds.
                TimeCallBack.BeginForNormalCallBack(this, m_nLastTime, TimerClose);
            }
            else
            {
                // There is nothing to show. The effect code below still runs after this call.
                mLogic.Close();
            }

            if (m_uiEffect != null)
            {
                LoadUiEffect(91101133, m_uiEffect.transform, ref EffectKey);
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            m_nCurTickCount = 0;
            if (m_ClickObj != null)
            {
                UIEventListener.Get(m_ClickObj).onClick = null;
            }

            if (m_uiEffect != null)
            {
                RemoveUiEffect(91101133, m_uiEffect.transform, ref EffectKey);
            }

            base.Release();
        }

        void ClickMe(GameObject go)
        {
            int tickcnt = CTools.TickCount();
            // Example: the first click compares against 0 and is accepted. A second click 1000
            // ticks later fails 1000 > 3000 and is ignored.
            if ((tickcnt - m_nCurTickCount) > m_nDelayTime)
            {
                m_nCurTickCount = tickcnt;
                
                if (mLogic != null)
                {
                    if (null != thisNoticeClass)
                    {
                        // These four types only close the popup. SNew, SBranch, any other type, or
                        // a null notice opens the record window.
                        if (thisNoticeClass.m_RecordNotice == RecordNotice.Record_Team
                            || thisNoticeClass.m_RecordNotice == RecordNotice.Record_World
                            || thisNoticeClass.m_RecordNotice == RecordNotice.Event
                            || thisNoticeClass.m_RecordNotice == RecordNotice.ExpressSucNotice)
                        {
                            mLogic.Close();
                            return;
                        }
                    }
                    mLogic.OpenInstanceRecordWindow();
                }
            }
        }


        /// <summary>
        /// The timer's target argument is not used; the callback only closes the window.
        /// </summary>
        void TimerClose(object _Target)
        {
            if (mLogic != null)
            {
                mLogic.Close();
            }
        }
    }
}
