/*
 * Shows one star slot: SetShow turns its lit icon and opening effect on or off together and
 * records the choice in IsShow. Release clears IsShow and releases the effect before the base
 * release.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAmuletStarItemPanel : NGUIPanelBase
    {

        /// <summary>
        /// 是否显示开启
        /// </summary>
        public bool IsShow { get; private set; }

        [UnityEngine.HeaderAttribute("开启icon")]
        [UnityEngine.SerializeField]
        public UISprite m_SpriteIcon;

        [UnityEngine.HeaderAttribute("背景")]
        [UnityEngine.SerializeField]
        public UISprite m_SpriteBg;
        /// <summary>
        /// 开启特效
        /// </summary>
        [UnityEngine.HeaderAttribute("开启特效")]
        [UnityEngine.SerializeField]
        public UiEffectLoadPanel m_effOpen;

        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="bIsShow"></param>
        public void SetShow(bool bIsShow)
        {
            // IsShow always mirrors the last value passed here, and it reads false after Release.
            IsShow = bIsShow;

            if (m_effOpen != null)
            {
                m_effOpen.SetActive(bIsShow);
            }

            // The icon's visibility follows the same flag as the effect.
            CommonDesigner.SetObjectVisable(m_SpriteIcon, bIsShow);
        }

        public override void Release()
        {
            IsShow = false;

            if (m_effOpen != null)
            {
                m_effOpen.Release();
            }

            base.Release();
        }
    }
}
