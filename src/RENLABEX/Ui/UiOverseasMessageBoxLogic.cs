/*
 * Holds the text and button callbacks for a two-button message box with a toggle, and opens its
 * prefab. OpenTwoBtnAndToggle closes any box already showing, stores literal strings, wires the
 * callbacks and then calls Open, which queues the prefab before base.Open. Title, Msg, LeftBtnText
 * and RightBtnText return a stored string when one is set and otherwise look up the matching text
 * id. Each click handler invokes its stored callback and then calls Close, which clears every
 * callback, id and string so the next open starts from empty state.
 */
using System;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiOverseasMessageBoxLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Prefab queued by Open as the window resource.
        /// </summary>
        public const string const_StrUiPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/ui_LuckGoldenEggsTipWindow.prefab";
        /// <summary>
        /// One, Two and Two_Toggle share the values of CenterBtn, TwoBtn and TwoBtnAndToggle, so
        /// either name compares equal.
        /// </summary>
        public enum E_OverseaMessageBoxStyle
        {
            None,
            CenterBtn,
            TwoBtn,
            TwoBtnAndToggle,
            One = CenterBtn,
            Two = TwoBtn,
            Two_Toggle = TwoBtnAndToggle,
        }

        public delegate void DelegateBtnCallBack();

        /// <summary>
        /// Text ids read by the getters only when the matching string field is null; Close resets
        /// them to 0.
        /// </summary>
        private int m_nTitleTxtId;
        private int m_nMsgContentId;
        private int m_nLeftBtnTextId;
        private int m_nRightBtnTextId;

        private string m_titleTxt;
        private string m_msgContent;
        private string m_leftBtnText;
        private string m_rightBtnText;

        private DelegateBtnCallBack EventLeftBtn;
        private DelegateBtnCallBack EventRightBtn;
        public Action<bool> EventToggleValue;
        public E_OverseaMessageBoxStyle MessageBoxStyle { get; private set; }
        public bool CanClickBackClose
        {
            get { return m_bClickClose; }
        }

        public string Title
        {
            get
            {
                // A non-null stored string wins even when it is empty; only null falls back to the
                // text-id lookup.
                if (m_titleTxt != null)
                    return m_titleTxt;
                return CTools.GetTextByStrID(m_nTitleTxtId);
            }
        }

        public string Msg
        {
            get
            {
                if (m_msgContent != null)
                    return m_msgContent;
                return CTools.GetTextByStrID(m_nMsgContentId);
            }
        }

        public string LeftBtnText
        {
            get
            {
                if (m_leftBtnText != null)
                    return m_leftBtnText;
                return CTools.GetTextByStrID(m_nLeftBtnTextId);
            }
        }

        public string RightBtnText
        {
            get
            {
                if (m_rightBtnText != null)
                    return m_rightBtnText;
                return CTools.GetTextByStrID(m_nRightBtnTextId);
            }
        }

        public void OpenTwoBtnAndToggle(string strTitleTxt, string strMsgContentTxt, string strLeftBtnText,
            string strRightBtnText, DelegateBtnCallBack eventLeftBtn, Action<bool> eventRightBtn,bool bClickBackCanClose = true)
        {
            // Close does not reset MessageBoxStyle, so setting it before the Close below keeps the
            // new style.
            MessageBoxStyle = E_OverseaMessageBoxStyle.TwoBtnAndToggle;
            // Close nulls every string and callback, so it must run before the arguments are
            // stored; reversing the order would wipe the values just assigned.
            if (IsShowing)
                Close();

            m_titleTxt = strTitleTxt;
            m_msgContent = strMsgContentTxt;
            m_leftBtnText = strLeftBtnText;
            m_rightBtnText = strRightBtnText;

            // With no left callback, Close itself is subscribed, so a left click runs Close from
            // the delegate and then again in LeftBtnClick.
            if (eventLeftBtn != null)
                EventLeftBtn += eventLeftBtn;
            else
                EventLeftBtn += Close;

            // The right-side argument is an Action<bool> and goes to EventToggleValue, which
            // RightBtnClickToggle invokes; only when it is null does EventRightBtn get Close for
            // RightBtnClick.
            if (eventRightBtn != null)
                EventToggleValue += eventRightBtn;
            else
                EventRightBtn += Close;

            // Exposed through CanClickBackClose; Close restores it to true.
            m_bClickClose = bClickBackCanClose;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi,false);
            base.Open();
        }
        private bool m_bClickClose = true;
        public override void Close()
        {
            EventLeftBtn = null;
            EventRightBtn = null;
            EventToggleValue = null;

            m_nTitleTxtId = 0;
            m_nMsgContentId = 0;
            m_nLeftBtnTextId = 0;
            m_nRightBtnTextId = 0;

            m_titleTxt = null;
            m_msgContent = null;
            m_leftBtnText = null;
            m_rightBtnText = null;
            m_bClickClose = true;
            base.Close();
        }


        public void LeftBtnClick()
        {
            if (EventLeftBtn != null)
                EventLeftBtn();

            Close();
        }

        /// <summary>
        /// The toggle state reaches the listeners before Close drops their subscription.
        /// </summary>
        public void RightBtnClickToggle(bool bValue)
        {
            if (EventToggleValue != null)
                EventToggleValue(bValue);

            Close();
        }

        public void RightBtnClick()
        {
            if (EventRightBtn != null)
                EventRightBtn();

            Close();
        }

    }
}
