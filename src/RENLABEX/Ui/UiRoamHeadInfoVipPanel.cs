/*
 * Shows a VIP icon in a roaming head display: SetData makes it visible with the given icon,
 * SetActive follows the panel, and Release hides it.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoVipPanel : NGUIPanelBase
    {
        [SerializeField] private UISprite m_IconSprite;
        public void SetData(int _nIconId)
        {
            // IDs of zero or below leave the sprite as it was, neither shown nor changed.
            if (_nIconId > 0 && m_IconSprite != null)
            {
                m_IconSprite.gameObject.SetActive(true);
                base.SetIcon(m_IconSprite, _nIconId);
            }
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (m_IconSprite != null)
            {
                ToolsForUI.FastSetActive(m_IconSprite, active);
            }
        }

        public override void Release()
        {
            if (m_IconSprite != null)
            {
                m_IconSprite.gameObject.SetActive(false);
            }

            base.Release();
        }
    }
}
