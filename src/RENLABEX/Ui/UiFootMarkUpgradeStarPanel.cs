/*
 * Drives one upgrade star: a sprite that shows lit or grayed, plus an optional effect under a
 * child transform. InitLogic shows the lit sprite and hides the effect. SetupLight and
 * SetupDefault switch the gray state and the lit flag. SetStarLightEffect loads and shows the
 * effect, and Release removes it.
 */
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiFootMarkUpgradeStarPanel : NGUIPanelBase
    {
        /// <summary>
        /// 底图星星
        /// </summary>
        [SerializeField, Tooltip("starBg")]
        public RenlabexUISprite m_uiSpriteBg;

        /// <summary>
        /// 点亮星星
        /// </summary>
        [SerializeField, Tooltip("star Up")]
        private RenlabexUISprite m_uiSpriteUp;

        /// <summary>
        /// 星星特效
        /// </summary>
        [SerializeField, Tooltip("星星特效")]
        Transform m_traStarEffect;

        /// <summary>
        /// Passed by reference to both the effect load and the effect remove call, so the two calls
        /// share its state.
        /// </summary>
        bool StarEffectKey = false;

        /// <summary>
        /// 当前星星是否处于激活状态
        /// </summary>
        bool m_bIsLight = false;
        public bool bIsLight { get { return m_bIsLight; } }
        public void InitLogic(UiFootMarkUpgradeLogic uiLogic = null) {
            if (m_uiSpriteUp != null)
            {
                m_uiSpriteUp.gameObject.SetActive(true);
            }
            if (m_traStarEffect != null)
            {
                m_traStarEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 点亮此星星
        /// </summary>
        public void SetupLight() {
            // SetupDefault always clears m_bIsLight, so the flag must be set after this call or it
            // would stay false.
            SetupDefault(true);
            m_bIsLight = true;
        }

        /// <summary>
        /// 添加星星特效
        /// </summary>
        public void SetStarLightEffect() {
            if (m_traStarEffect != null)
            {
                LoadUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
                m_traStarEffect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 设置星星为未亮灰度状态
        /// </summary>
        public void SetupDefault(bool IsTrue = false) {
            m_bIsLight = false;
            if (m_uiSpriteUp != null)
            {
                // Grays the sprite only when IsTrue is false: SetupDefault() grays it and
                // SetupDefault(true) shows it lit.
                m_uiSpriteUp.gray = IsTrue == false;
            }
        }
        /// <summary>
        /// 设置星级范围内显示
        /// </summary>
        /// <param name="bState"></param>
        public void ShowStar(bool bState) {
            this.gameObject.SetActive(bState);
        }

        /// <summary>
        /// Clears the lit flag and removes the same effect id loaded in SetStarLightEffect before
        /// the base release runs.
        /// </summary>
        public override void Release() {
            m_bIsLight = false;
            if (m_traStarEffect != null)
            {
                RemoveUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
            }
            base.Release();
        }
    }
}
