/*
 * Holds a notice's title and content. Both filled constructors pass each text through
 * CTools.GetMailContentByLanguage before storing it, while the property setters store values
 * unchanged.
 */
using UnityEngine;
public class CNoticeInfo
{
    public string strTitle
    {
        get { return m_strTitle; }
        set { m_strTitle = value; }
    }

    public string strContent
    {
        get { return m_strContent; }
        set { m_strContent = value; }
    }
    
    /// <summary>
    /// Title and content are passed through the language lookup so stored text is already
    /// localized.
    /// </summary>
    public CNoticeInfo(message.LoginNoticeInfo loginNoticeInfo)
    {
        m_strTitle = CTools.GetMailContentByLanguage(loginNoticeInfo.noticeTitle);
        m_strContent = CTools.GetMailContentByLanguage(loginNoticeInfo.noticeContent);
    }

    /// <summary>
    /// Unlike the message constructor, this one takes raw strings but still applies the same
    /// language lookup.
    /// </summary>
    public CNoticeInfo(string strTitle,string strContent)
    {
        m_strTitle = CTools.GetMailContentByLanguage(strTitle);
        m_strContent = CTools.GetMailContentByLanguage(strContent);
    }

    /// <summary>
    /// Leaves both fields null until the properties are set.
    /// </summary>
    public CNoticeInfo()
    {
    }

    private string m_strTitle;
    private string m_strContent;

}
