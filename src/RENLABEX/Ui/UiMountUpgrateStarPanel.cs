/*
 * Drives one star icon of the mount upgrade panel. InitLogic shows the upper sprite and hides the
 * effect holder; SetupDefault greys that sprite and clears the lit flag, while SetupLight un-greys
 * it and marks it lit. SetStarLightEffect loads and shows the star effect under the effect holder,
 * and Release removes that same effect before the base release.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑星星升阶面板;
    /// </summary>
    public class UiMountUpgrateStarPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("starBg")]
        public RenlabexUISprite m_uiSpriteBg;
        [SerializeField, Tooltip("star Up")]
        private RenlabexUISprite m_uiSpriteUp;
        [SerializeField, Tooltip("星星特效")]
        private Transform m_traStarEffect;

        /// <summary>
        /// Passed by ref to both the load and the remove call, so both calls for effect 91101168
        /// work on the same state.
        /// </summary>
        private bool StarEffectKey = false;

        private bool m_bIsLight = false;
        public bool bIsLight
        {
            get
            {
                return m_bIsLight;
            }
        }

        public void InitLogic(UiMountUpgrateLogic uiLogic = null)
        {
            if(m_uiSpriteUp != null)
                m_uiSpriteUp.gameObject.SetActive(true);
            if (m_traStarEffect != null)
            {
                m_traStarEffect.gameObject.SetActive(false);
            }
          
        }

        public void SetupLight()
        {
            // SetupDefault always clears m_bIsLight, so the flag must be set after this call and
            // not before it.
            SetupDefault(true);

            m_bIsLight = true;
        }

        public void SetStarLightEffect()
        {
            if (m_traStarEffect != null)
            {
                LoadUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
                m_traStarEffect.gameObject.SetActive(true);
            }
        }

        public void SetupDefault(bool IsTrue = false)
        {
            m_bIsLight = false;

            // A plain SetupDefault() passes false and greys the sprite; SetupLight passes true and
            // clears the grey.
            if (m_uiSpriteUp != null)
                m_uiSpriteUp.gray = !IsTrue;
        }

        public override void Release()
        {
            m_bIsLight = false;

            if(m_traStarEffect != null)
            {
                RemoveUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
            }

            base.Release();
        }
    }
}
