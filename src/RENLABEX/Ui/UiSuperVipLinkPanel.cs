/*
 * Shows one super VIP contact entry: SetData writes the given title and content into their labels.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Ui;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 超级会员联系方式道具
    /// </summary>
    public class UiSuperVipLinkPanel : NGUIPanelBase
    {
        #region public Function
        /// <summary>
        /// Either label may be unassigned, and a missing one is skipped; the texts are written
        /// exactly as given.
        /// </summary>
        public void SetData(string linkTitle, string linkContent)
        {
            if (m_linkTitle != null)
            {
                this.m_linkTitle.text = linkTitle;
            }
            if (m_linkContent != null)
            {
                this.m_linkContent.text = linkContent;
            }

        }
        #endregion

        #region privite Function

        #endregion

        #region variable
        /// <summary>
        /// 联系方式名称
        /// </summary>
        [SerializeField, Tooltip("联系方式名称")]
        private UILabel m_linkTitle;

        /// <summary>
        /// 联系方式内容
        /// </summary>
        [SerializeField, Tooltip("联系方式内容")]
        private UILabel m_linkContent;
        #endregion
    }
}
