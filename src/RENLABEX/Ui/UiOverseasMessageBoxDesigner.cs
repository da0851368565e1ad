/*
 * Fills a message box from its logic object and sends button presses back to that logic. Init
 * copies the title and message and clears the toggle. It then hides the single-button, two-button
 * and toggle roots, hooks all three buttons, and shows again only the roots the logic's style asks
 * for: One shows the centre button, Two shows left and right, and Two_Toggle adds the toggle. The
 * centre button reuses the left button's label and action, and in Two_Toggle the right button also
 * passes the toggle's state. A click on the background closes the box only when the logic allows
 * it.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiOverseasMessageBoxDesigner : NGUIDesignerBase
    {
        #region o 根结点
        //o ======================== 根结点部分 ========================
        [Header("根结点部分")]
        [SerializeField]
        [Header("单个按钮根结点")]
        GameObject m_rootSignleBtn = default;
        /// <summary>
        /// 两个按钮根结点
        /// </summary>
        [SerializeField]
        [Header("两个按钮根结点")]
        GameObject m_rootTwoBtn = default;
        /// <summary>
        /// 单选框根结点
        /// </summary>
        [SerializeField]
        [Header("单选框根结点")]
        GameObject m_rootToggle = default;
        #endregion

        #region o 元素
        //o ======================== 元素部分 ========================
        /// <summary>
        /// 标题文字
        /// </summary>
        [Header("元素部分")]
        [SerializeField]
        [Header("标题文字")]
        UILabel m_UILabelTitle = default;
        /// <summary>
        /// 消息文字
        /// </summary>
        [SerializeField]
        [Header("消息文字")]
        UILabel m_UILabelMsgContent = default;
        /// <summary>
        /// 左按钮文字
        /// </summary>
        [SerializeField]
        [Header("左按钮文字")]
        UILabel m_UILabelLeftBtnText = default;
        /// <summary>
        /// 右按钮文字
        /// </summary>
        [SerializeField]
        [Header("右按钮文字")]
        UILabel m_UILabelRightBtnText = default;
        /// <summary>
        /// 中间按钮文字
        /// </summary>
        [SerializeField]
        [Header("中间按钮文字")]
        UILabel m_UILabelCenterBtnText = default;


        /// <summary>
        /// 左按钮
        /// </summary>
        [SerializeField]
        [Header("左按钮")]
        GameObject m_objLeftBtn = default;
        /// <summary>
        /// 右按钮
        /// </summary>
        [SerializeField]
        [Header("右按钮")]
        GameObject m_objRightBtn = default;
        /// <summary>
        /// 中间按钮
        /// </summary>
        [SerializeField]
        [Header("中间按钮")]
        GameObject m_objCenterBtn = default;

        /// <summary>
        /// 单选框
        /// </summary>
        [SerializeField]
        [Header("单选框")]
        UIToggle m_objToggle = default;
        /// <summary>
        /// 单选框文字
        /// </summary>
        [SerializeField]
        [Header("单选框文字")]
        UILabel m_uiLabelToggle = default;
        #endregion

        /// <summary>
        /// Cast from UiLogic in Init. Every click handler reads the style and the callbacks from
        /// it, so it is null until Init has run.
        /// </summary>
        UiOverseasMessageBoxLogic m_Logic = default;

        public override void Init()
        {
            base.Init();

            m_Logic = (UiOverseasMessageBoxLogic)UiLogic;

            if (m_UILabelTitle != null)
            {
                m_UILabelTitle.text = m_Logic.Title;
            }

            if (m_UILabelMsgContent != null)
            {
                m_UILabelMsgContent.text = m_Logic.Msg;
            }

            // Reset on every Init so that a reused box never opens with the toggle still ticked
            // from an earlier showing.
            m_objToggle.value = false;

            // All three roots are hidden first, so the switch below only has to turn on the ones
            // its style needs. A style that matches no case leaves the box with no buttons at all.
            CTools.SetActive(m_rootSignleBtn, false);
            CTools.SetActive(m_rootTwoBtn, false);
            CTools.SetActive(m_rootToggle, false);

            // Handlers are attached to all three buttons whatever the style. Which of them the
            // player can reach depends on which root the switch makes visible.
            ToolsForUI.AddClickEvent(m_objLeftBtn, OnLeftBtnClick);
            ToolsForUI.AddClickEvent(m_objRightBtn, OnRightBtnClick);
            ToolsForUI.AddClickEvent(m_objCenterBtn, OnCenterBtnClick);

            switch (m_Logic.MessageBoxStyle)
            {
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.One:
                    // The single-button layout shows the centre label but fills it from
                    // LeftBtnText. This matches OnCenterBtnClick, which also runs the left-button
                    // action.
                    if (m_UILabelCenterBtnText != null)
                    {
                        m_UILabelCenterBtnText.text = m_Logic.LeftBtnText;
                    }
                    CTools.SetActive(m_rootSignleBtn, true);
                    break;
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.Two:
                    if (m_UILabelLeftBtnText != null)
                    {
                        m_UILabelLeftBtnText.text = m_Logic.LeftBtnText;
                    }
                    if (m_UILabelRightBtnText != null)
                    {
                        m_UILabelRightBtnText.text = m_Logic.RightBtnText;
                    }
                    CTools.SetActive(m_rootTwoBtn, true);
                    break;
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.Two_Toggle:
                    if (m_UILabelLeftBtnText != null)
                    {
                        m_UILabelLeftBtnText.text = m_Logic.LeftBtnText;
                    }
                    if (m_UILabelRightBtnText != null)
                    {
                        m_UILabelRightBtnText.text = m_Logic.RightBtnText;
                    }

                    CTools.SetActive(m_rootTwoBtn, true);
                    CTools.SetActive(m_rootToggle, true);
                    break;
            }
        }

        /// <summary>
        /// 背景点击
        /// </summary>
        /// <param name="go"></param>
        protected override void ClickMyBack(GameObject go)
        {
            // Skips the base close when the logic forbids closing from the background, or when
            // Init has not yet set the logic.
            if (m_Logic != null && m_Logic.CanClickBackClose)
            {
                base.ClickMyBack(go);
            }
        }

        /// <summary>
        /// 左按钮点击
        /// </summary>
        /// <param name="go"></param>
        void OnLeftBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.LeftBtnClick();
            }
        }

        /// <summary>
        /// 右按钮点击
        /// </summary>
        /// <param name="go"></param>
        void OnRightBtnClick(GameObject go)
        {
            // Only Two_Toggle passes the toggle's current value, so a ticked toggle sends true to
            // RightBtnClickToggle. One and Two call the plain right-button action.
            switch (m_Logic.MessageBoxStyle)
            {
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.One:
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.Two:
                    if (m_Logic != null)
                    {
                        m_Logic.RightBtnClick();
                    }
                    break;
                case UiOverseasMessageBoxLogic.E_OverseaMessageBoxStyle.Two_Toggle:
                    if (m_Logic != null)
                    {
                        m_Logic.RightBtnClickToggle(m_objToggle.value);
                    }
                    break;
            }
        }

        /// <summary>
        /// 中间按钮
        /// </summary>
        /// <param name="go"></param>
        void OnCenterBtnClick(GameObject go)
        {
            // Calls LeftBtnClick rather than a separate centre action, because in the One style
            // the lone centre button stands in for the left button.
            if (m_Logic != null)
            {
                m_Logic.LeftBtnClick();
            }
        }
    }
}
