/*
 * Fills one help entry, made of an icon with a title and a content text, from HelpTxtData. index
 * selects the same position in the parallel titles and contents arrays, and the string "-1" in
 * either array hides that part.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiCommonExplainTxtModelPanel : NGUIDesignerBase
    {
        /// <summary>
        /// 标题 icon
        /// </summary>
        [Tooltip("icon")]
        public UISprite m_aIconSprite;

        /// <summary>
        /// 标题文字
        /// </summary>
        [Tooltip("标题")]
        public UILabel	m_aTitleLabel;

        /// <summary>
        /// 规则内容文字
        /// </summary>
        [Tooltip("内容")]
        public UILabel	m_aContentLabel;

        public override void Init()
        {
            base.Init();
        }

        public void SetupTitleAndContent(HelpTxtData _data, int index)
        {
            // Null data or a null array leaves the labels unchanged.
            if (_data == null
                || _data.titles == null || _data.contents == null)
            {
                return;
            }

            // index must fit both arrays. For example, 3 titles, 2 contents and index 2 logs the
            // config error and changes nothing.
            if (index < _data.titles.Length && index < _data.contents.Length)
            {
                // The icon and title are handled only when both are assigned, because they are
                // shown or hidden together.
                if (m_aIconSprite != null && m_aTitleLabel != null)
                {
                    if (_data.titles[index] == "-1")
                    {
                        m_aIconSprite.gameObject.SetActive(false);
                        m_aTitleLabel.gameObject.SetActive(false);
                        m_aTitleLabel.text = string.Empty;
                    }
                    else
                    {
                        m_aIconSprite.gameObject.SetActive(true);
                        m_aTitleLabel.gameObject.SetActive(true);
                        m_aTitleLabel.text = CTools.GetTextByText(_data.titles[index]);
                    }
                    
                }
                if (m_aContentLabel != null)
                {
                    // Content is handled on its own, so an entry can have a title with no content,
                    // or the reverse.
                    if (_data.contents[index] == "-1")
                    {
                        m_aContentLabel.text = string.Empty;
                        ToolsForUI.FastSetActive(m_aContentLabel, false);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_aContentLabel, true);
                        m_aContentLabel.text = CTools.GetTextByText(_data.contents[index]);
                    }
                }
            }
            else
            {
                BLog.EI("检查HelpTxtData 配置表");
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
