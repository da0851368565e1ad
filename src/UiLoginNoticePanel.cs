/*
 * Fills one login notice entry with a title and a content label, passing the content through
 * CTools.GetTextByText first. If either string is null or empty, Setup returns before touching
 * either label, so both keep their previous text.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiLoginNoticePanel : NGUIPanelBase {
    
    [SerializeField,Tooltip("公告title")]
    private UILabel m_uiLabelNoticeTitle;

    [SerializeField,Tooltip("公告内容")]
    private UILabel m_uiLabekNoticeContent;

    public void Setup(string strTitle,string strContent)
    {
        if (string.IsNullOrEmpty(strTitle) || string.IsNullOrEmpty(strContent))
            return;

        if(m_uiLabelNoticeTitle != null)
        {
            m_uiLabelNoticeTitle.text = strTitle;
        }

        if(m_uiLabekNoticeContent != null)
        {
            m_uiLabekNoticeContent.text = CTools.GetTextByText(strContent);
        }
    }
}
