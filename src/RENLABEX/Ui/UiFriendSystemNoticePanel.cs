/*
 * Fills a notice panel's title and content labels from text-table entries chosen by ID. SetData
 * resolves each ID on its own through AData<TxtData>.Dict and CTools.GetTextByTxtData, then writes
 * the result through SetUIlabel. An ID with no table entry leaves that label's current text as it
 * was, and so does an unbound label or a null resolved string. The sprite and texture helpers in
 * the designer region take resource IDs or SourceData and pass them on to the base class's SetIcon
 * and SetTexture.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiFriendSystemNoticePanel : NGUIPanelBase
	{
        [Header("标题")]
        [SerializeField]
        private UILabel theTitle;

        [Header("内容")]
        [SerializeField]
        private UILabel theContent;

		public UiFriendSystemNoticePanel()
		{
			
		}
        
        /// <summary>
        /// Title and content are looked up independently, so a missing title ID still lets the
        /// content be set, and the reverse.
        /// </summary>
        public void SetData(int _titleID,int _ContentID)
        {
            TxtData _titleData;
            if (AData<TxtData>.Dict.TryGetValue(_titleID, out _titleData))
            {
                SetUIlabel(theTitle, CTools.GetTextByTxtData(_titleData.Txt));
            }
            TxtData _ContentData;
            if (AData<TxtData>.Dict.TryGetValue(_ContentID, out _ContentData))
            {
                SetUIlabel(theContent, CTools.GetTextByTxtData(_ContentData.Txt));
            }
        }

        #region designer component

        /// <summary>
        /// Both checks are needed because a failed lookup or an unbound label must leave the
        /// existing text rather than clear it.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        this.SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the ID overload, this one only skips a null SourceData and passes its SourcePath
        /// on unchecked.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, SourceData source)
        {
            if (m_sprite != null)
            {
                if (source != null)
                {
                    this.SetIcon(m_sprite, source.SourcePath);
                }
            }
        }

        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData sourceData;
            // The lookup only gates the call; the entry is then fetched again by key and handed
            // whole to SetTexture.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out sourceData))
            {
                this.SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }
        #endregion
	}
}
