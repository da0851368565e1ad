// 文件名（File Name）：        UiBossStarItemPanel.cs

using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Single star cell of a rating row. SetData is its only public member.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiBossStarItemPanel : NGUIPanelBase
    {
        [Header("星星")]
        [SerializeField]
        private RenlabexUISprite theStrat;


        public void SetData(bool isLight)
        {
            if (theStrat != null)
            {
                // isLight is written directly to the sprite's gray flag. Nothing happens if no
                // sprite is assigned.
                theStrat.gray=isLight;
            }

        }

        /// <summary>
        /// 设置Uilabel
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or a null message leaves the text unchanged.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }

        }

        /// <summary>
        /// 设置UiSprite
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // Resolves the source id to its SourceData path and sets the icon only when both
                // the entry and the path are non-null.
                if (AData<SourceData>.Dict[sourceID] != null)
                {

                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite,AData<SourceData>.Dict[sourceID].SourcePath );
                    }

                }
            }

        }


      /// <summary>
      /// 设置UiSprite
      /// </summary>
      private void SetUISprite(UISprite m_sprite, string sourcePath)
      {
        if (m_sprite != null)
        {
          if (sourcePath != null)
          {
          SetIcon(m_sprite, sourcePath);
          }

        }

      }

        /// <summary>
        /// 设置 texture 类型图片的
        /// </summary>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData m_sourceData;
            // An id missing from SourceData leaves the texture unchanged.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out m_sourceData))
            {

                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }



        }

    }
}
