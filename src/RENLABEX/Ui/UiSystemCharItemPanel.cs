/*
 * Chat-list cell for a system message. SetUpData writes the message text into the content label,
 * then calls UpdateAnchors on each listed rect so that widgets anchored to the label follow its
 * new size. Null entries and an unbound list are skipped.
 */
using System.Collections.Generic;

using static RENLABEX.Game.CLogicSocial;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSystemCharItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("内容文本")]
        private UILabel m_uiContentText;
    
        [SerializeField]
        [Tooltip("刷新的锚点")]
        private List<UIRect> m_uiRefreshAnchor;


        public void SetUpData(CChatMsgInfo aInfo)
        {
            if(m_uiContentText!=null)
            {
                m_uiContentText.text = aInfo.m_strContent;   
            }
            
            if(m_uiRefreshAnchor!=null)
            {
                for (int i = 0; i < m_uiRefreshAnchor.Count;i++)
                {
                    if (m_uiRefreshAnchor[i]!=null)
                    {
                        m_uiRefreshAnchor[i].UpdateAnchors();
                    }
                }
            }
        }
    }
}
