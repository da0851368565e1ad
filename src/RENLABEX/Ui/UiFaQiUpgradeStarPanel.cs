/*
 * Renders one star of the upgrade row. SetStarData grays the up sprite when the star is not lit
 * and records the lit state for bIsLight. SetStarEffectData does the same and also plays the star
 * effect when EffectIndex equals the given index and isUpgrade is true. Init shows the up sprite,
 * hides the effect and resets the index, and Release removes the effect.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    class UiFaQiUpgradeStarPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("starBg")]
        RenlabexUISprite m_uiSpriteBg;

        [SerializeField]
        [Tooltip("star Up")]
        RenlabexUISprite m_uiSpriteUp;

        [SerializeField]
        [Tooltip("星星特效")]
        Transform m_traStarEffect;

        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect for this star's effect.
        /// </summary>
        private bool StarEffectKey = false;
        private bool m_bIsLight = false;
        /// <summary>
        /// Set to -1 by Init and Release. SetStarEffectData assigns it before comparing it with
        /// EffectIndex.
        /// </summary>
        private int index = -1;
        public bool bIsLight
        {
            get { return m_bIsLight;}
        }

        public override void Init()
        {
            if (this.m_uiSpriteUp != null)
            {
                this.m_uiSpriteUp.gameObject.SetActive(true);
            }

            if (this.m_traStarEffect != null)
            {
                this.m_traStarEffect.gameObject.SetActive(false);
            }

            index = -1;

            base.Init();
        }

        public override void Release()
        {
            index = -1;
            this.m_bIsLight = false;
            if (this.m_traStarEffect != null)
            {
                RemoveUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
            }
            base.Release();
        }

        public void SetStarData(bool IsTrue = false)
        {
            if (this.m_uiSpriteUp != null)
            {
                this.m_uiSpriteUp.gray = !IsTrue;
            }

            this.m_bIsLight = IsTrue;
        }

        public void SetStarEffectData(int _index, int EffectIndex ,bool isUpgrade, bool IsTrue = false)
        {
            index = _index;
            if (this.m_uiSpriteUp != null)
            {
                this.m_uiSpriteUp.gray = !IsTrue;
            }

            this.m_bIsLight = IsTrue;
            if (EffectIndex == index)
            {
                if (isUpgrade)
                {
                    //播放特效
                    ShowLightEffect();
                }
            }
        }

        //播放特效
        public void ShowLightEffect()
        {
            if(this.m_traStarEffect != null)
            {
                LoadUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
                // The effect object is made visible after loading because Init hid it.
                this.m_traStarEffect.gameObject.SetActive(true);
            }
        }
    }
}
