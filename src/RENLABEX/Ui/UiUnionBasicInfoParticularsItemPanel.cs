/*
 * Fills one icon-and-text row: SetupItemInfo sets the sprite from iconId and the label from the
 * text for strId formatted with param, skipping any widget left unassigned.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionBasicInfoParticularsItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("图标")]
        public UISprite m_uiIcon;

        [SerializeField]
        [Tooltip("文字")]
        public UILabel m_uiLabel;

        public void SetupItemInfo(int iconId, int strId, string param)
        {
            if (m_uiIcon != null)
            {
                SetIcon(m_uiIcon, iconId, null);
            }
            if(m_uiLabel != null)
            {
                m_uiLabel.text = CTools.GetTextByStrID(strId, param);
            }
        }
    }
}
