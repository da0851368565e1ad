/*
 * Drives one shared message box window. Each opener first closes any box already showing, then
 * stores either text ids or literal strings along with the left and right button callbacks, and
 * then calls Open, which registers the tooltip window prefab before the base open runs. Title, Msg
 * and the two button-text properties prefer a stored string and fall back to a text-id lookup.
 * Clicks arrive through LeftBtnClick and RightBtnClick, which run the stored handler and then
 * Close. Close returns every field to its default, and both Open and Close bump a static counter
 * that callers read through OpenIndex.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 消息弹框(模型)
    /// </summary>
    public class UiMessageBoxLogic : BomberUiLogicBase
    {
        private const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonTooltipWindow/ui_commonTooltipWindow.prefab";

        public delegate void DelegateBtnCallBack();
        /// <summary>
        /// Static, so every instance shares it, and it is incremented on each Open and on each
        /// Close. Example: at 4, an open makes it 5 and the string opener returns 5. A later Close
        /// makes it 6, so a caller still holding 5 can tell its box is no longer the one shown.
        /// </summary>
        private static int m_nOpenIndex = 0;

        private int m_nTitleTxtId;
        private int m_nMsgContentId;
        private int m_nLeftBtnTextId;
        private int m_nRightBtnTextId;
        /// <summary>
        /// When non-null, these strings override the matching text ids in the properties below.
        /// Close sets them to null, so a later id-based open falls back to the ids.
        /// </summary>
        private string m_titleTxt;
        private string m_msgContent;
        private string m_leftBtnText;
        private string m_rightBtnText;
        private bool m_bSingleBtn = false;
        private bool m_bClickClose = true;

        /// <summary>
        /// Close sets both handlers to null, so the += in the openers starts from an empty list
        /// after a Close.
        /// </summary>
        private DelegateBtnCallBack EventLeftBtn;
        private DelegateBtnCallBack EventRightBtn;

        /// <summary>
        /// Close restores this to -1 and each opener closes a showing box first, so set it through
        /// SetUpRemaining after the opener call, not before.
        /// </summary>
        public int nRemainingTime = -1;
        public bool bRemainingPosByRight = false;

        private bool m_bIsShowEffect = false;

        /// <summary>
        /// Close also resets HoldTop and AutoPopUI to false, so they too must be set after the
        /// opener call. AutoPop reports AutoPopUI.
        /// </summary>
        public bool HoldTop = false;
        private bool m_bUseGuideGroup;
        public bool AutoPopUI = false;

        public bool CanClickBackClose
        {
            get
            {
                return m_bClickClose;
            }
        }

        public string Title
        {
            get
            {
                if (null != m_titleTxt)
                {
                    return m_titleTxt;
                }
                // Example: OpenSingleBtnBox(string) sets the title to an empty string, which is
                // not null, so the lookup is skipped and the title shows empty. After Close the
                // string is null and the id is 0, so the lookup is for id 0.
                return CTools.GetTextByStrID(m_nTitleTxtId);
            }
        }

        public string Msg
        {
            get
            {
                if (null != m_msgContent)
                {
                    return m_msgContent;
                }
                return CTools.GetTextByStrID(m_nMsgContentId);
            }
        }

        public string LeftBtnText
        {
            get
            {
                if (null != m_leftBtnText)
                {
                    return m_leftBtnText;
                }
                return CTools.GetTextByStrID(m_nLeftBtnTextId);
            }
        }

        public string RightBtnText
        {
            get
            {
                if (null != m_rightBtnText)
                {
                    return m_rightBtnText;
                }
                return CTools.GetTextByStrID(m_nRightBtnTextId);
            }
        }

        public bool SingleBtn
        {
            get
            {
                return m_bSingleBtn;
            }
        }

        public bool IsShowEffect
        {
            get
            {
                return m_bIsShowEffect;
            }
        }

        /// <summary>
        /// Both values last only until the next Close.
        /// </summary>
        public void SetUpRemaining(int nTime, bool _bRemainingPosByRight = false)
        {

            nRemainingTime = nTime;
            bRemainingPosByRight = _bRemainingPosByRight;
        }

        /// <summary>
        /// The four ids are resolved only when the properties are read. A null callback is replaced
        /// by Close. LeftBtnClick and RightBtnClick call Close after the handler in any case, so a
        /// button without a callback just closes the box. Close has set the literal strings to
        /// null, so the ids are what the properties use.
        /// </summary>
        public void OpenForLeftAndRightBtn(int nTitleTxtId, int nMsgContentTxtId, int nLeftBtnTextId, int nRightBtnTextId, DelegateBtnCallBack eventLeftBtn, DelegateBtnCallBack eventRightBtn, bool bClickBackCanClose = true)
        {
            if (IsShowing)
            {
                Close();
            }
            
            m_nTitleTxtId = nTitleTxtId;
            m_nMsgContentId = nMsgContentTxtId;
            m_nLeftBtnTextId = nLeftBtnTextId;
            m_nRightBtnTextId = nRightBtnTextId;

            if (null != eventLeftBtn)
            {
                EventLeftBtn += eventLeftBtn;
            }
            else
            {
                EventLeftBtn += Close;
            }

            if (null != eventRightBtn)
            {
                EventRightBtn += eventRightBtn;
            }
            else
            {
                EventRightBtn += Close;
            }

            m_bClickClose = bClickBackCanClose;
            Open();
        }

        public int OpenIndex
        {
            get { return m_nOpenIndex; }
        }

        /// <summary>
        /// String-based counterpart that also chooses the guide group for GetUIGroup. It returns
        /// OpenIndex as read right after Open; comparing that value with OpenIndex later shows
        /// whether anything has opened or closed since.
        /// </summary>
        public int OpenForLeftAndRightBtn(string strTitleTxt, string strMsgContentTxt, string strLeftBtnText, string strRightBtnText, DelegateBtnCallBack eventLeftBtn, DelegateBtnCallBack eventRightBtn, bool bClickBackCanClose = true, bool bUseGuideGroup = false)
        {
            if (IsShowing)
            {
                Close();
            }

            m_bUseGuideGroup = bUseGuideGroup;
            m_titleTxt = strTitleTxt;
            m_msgContent = strMsgContentTxt;
            m_leftBtnText = strLeftBtnText;
            m_rightBtnText = strRightBtnText;

            if (null != eventLeftBtn)
            {
                EventLeftBtn += eventLeftBtn;
            }
            else
            {
                EventLeftBtn += Close;
            }

            if (null != eventRightBtn)
            {
                EventRightBtn += eventRightBtn;
            }
            else
            {
                EventRightBtn += Close;
            }

            m_bClickClose = bClickBackCanClose;
            Open();

            return m_nOpenIndex ;
        }

        /// <summary>
        /// 确认框
        /// </summary>
        public void OpenAskBox(int nId, DelegateBtnCallBack eventSure, string strTitle = "")
        {
            if (IsShowing)
            {
                Close();
            }
            // Resolves the content id to text and hands it to the string overload, which repeats
            // the IsShowing check.
            OpenAskBox(CTools.GetTextByStrID(nId), eventSure, strTitle);
        }

        /// <summary>
        /// 确认框
        /// </summary>
        public void OpenAskBox(string strContent, DelegateBtnCallBack eventSure, string strTitle = "")
        {
            if (IsShowing)
            {
                Close();
            }
            // A null or empty title is replaced by the text for id 90096008.
            if (string.IsNullOrEmpty(strTitle))
            {
                strTitle = CTools.GetTextByStrID(90096008);
            }
            // Wraps the confirm handler so that a null handler is tolerated and the box closes
            // after it runs. The left button gets the text for id 90090047 and only Close; the
            // right button gets the text for id 90090046 and this wrapper.
            DelegateBtnCallBack btnCallback = () =>  {if (eventSure != null)eventSure();Close();};
            OpenForLeftAndRightBtn(strTitle, strContent, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), Close, btnCallback);
        }

        /// <summary>
        /// 确认框
        /// </summary>
        public void OpenAskBox(string strContent, DelegateBtnCallBack eventSure, DelegateBtnCallBack eventCannel, string strTitle = "")
        {
            if (IsShowing)
            {
                Close();
            }
            if (string.IsNullOrEmpty(strTitle))
            {
                strTitle = CTools.GetTextByStrID(90096008);
            }
            DelegateBtnCallBack btnCallback = () => { if (eventSure != null)eventSure(); Close(); };
            // Same layout as the two-argument ask box, except that the left button also runs the
            // cancel handler before closing.
            DelegateBtnCallBack btnCallback2 = () => { if (eventCannel != null)eventCannel(); Close(); };
            OpenForLeftAndRightBtn(strTitle, strContent, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), btnCallback2, btnCallback);
        }

        /// <summary>
        /// 单按钮提示框
        /// </summary>
        public void OpenSingleBtnBox(string strContent)
        {
            if (IsShowing)
            {
                Close();
            }

            // Only the left callback is wired, even though both button texts are filled. The left
            // text uses id 90090046, which the ask boxes put on their right, confirm-side button.
            m_bSingleBtn = true;
            m_titleTxt = "";
            m_leftBtnText = CTools.GetTextByStrID(90090046);
            m_rightBtnText = CTools.GetTextByStrID(90090047);
            m_msgContent = strContent;
            EventLeftBtn += Close;
            Open();
        }

        /// <summary>
        /// 单按钮提示框
        /// </summary>
        public void OpenSingleBtnBox(string strContent, string nTitleTxtId)
        {
            if (IsShowing)
            {
                Close();
            }

            m_bSingleBtn = true;
            // The second argument is stored as literal title text; it is not looked up as an id.
            m_titleTxt = nTitleTxtId;
            m_leftBtnText = CTools.GetTextByStrID(90090046);
            m_rightBtnText = CTools.GetTextByStrID(90090047);
            m_msgContent = strContent;
            EventLeftBtn += Close;
            Open();
        }

        /// <summary>
        /// 单按钮带回调提示框
        /// </summary>
        public void OpenSingleBtnBox(int nTitleTxtId, string strContent, int nLeftBtnTextId, DelegateBtnCallBack eventLeftBtn = null, bool isShowEffect = false ,bool bClickBackCanClose = true)
        {
            if (IsShowing)
            {
                Close();
            }

            // Title and left-button text come from ids and the message from a string, while the
            // right button's text and callback stay unset. A null eventLeftBtn leaves EventLeftBtn
            // empty, so the left button only closes. A null strContent makes Msg fall back to the
            // message id, which Close left at 0.
            m_bSingleBtn = true;
            m_nTitleTxtId = nTitleTxtId;
            m_msgContent = strContent;
            m_nLeftBtnTextId = nLeftBtnTextId;

            EventLeftBtn += eventLeftBtn;
            m_bIsShowEffect = isShowEffect;
            m_bClickClose = bClickBackCanClose;
            Open();
        }

        /// <summary>
        /// 确认框
        /// </summary>
        public void OpenAskBox(string strTitle, string strContent, DelegateBtnCallBack eventSure)
        {
            if (IsShowing)
            {
                Close();
            }

            // The title is used as given, with no default for an empty one. The buttons are set as
            // in the other ask boxes.
            DelegateBtnCallBack btnCallback = () => { if (eventSure != null)eventSure(); Close(); };
            OpenForLeftAndRightBtn(strTitle, strContent, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), Close, btnCallback);
        }

        public override void Open()
        {
            // Counts this open in the shared index, then registers the message box prefab as a
            // needed resource before the base open runs.
            m_nOpenIndex++;
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            // Bumps the shared index and returns every setting to its default. The next opener
            // therefore starts from defaults for any field it does not set itself.
            m_nOpenIndex++;
            m_bUseGuideGroup = false;
            m_bSingleBtn = false;
            EventLeftBtn = null;
            EventRightBtn = null;
            m_nTitleTxtId = 0;
            m_nMsgContentId = 0;
            m_nLeftBtnTextId = 0;
            m_nRightBtnTextId = 0;
            m_titleTxt = null;
            m_msgContent = null;
            m_leftBtnText = null;
            m_rightBtnText = null;
            m_bClickClose = true;
            HoldTop = false;
            nRemainingTime = -1;
            AutoPopUI = false;
            m_bIsShowEffect = false;
            bRemainingPosByRight = false;
            
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        
        public override int GetUIGroup()
        {
            // Boxes in the guide group report -1; all others report 0 | 2, which is 2.
            int group = 0;
            if (m_bUseGuideGroup)
            {
                //强引导
                return -1;
            }
            return group | 2;
        }

        public override bool AutoPop()
        {
            return AutoPopUI;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_MessageBox;
        }

        public void LeftBtnClick()
        {
            // The handler runs first and Close follows. If the handler is Close or a wrapper
            // ending in Close, Close runs a second time and bumps OpenIndex again. A box reopened
            // through an opener from inside the handler is closed by the Close that follows.
            if (null != EventLeftBtn)
            {
                EventLeftBtn();  
            }
            Close();
        }

        public void RightBtnClick()
        {
            
            if (null != EventRightBtn)
            {
                EventRightBtn();
            }
            Close();
        }
    }
}
