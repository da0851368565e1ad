/*
 * Shows one colored line on the star chart along with two optional effects: an activation effect
 * and a selection highlight. Init hides both effects. SetItem shows the line in the given color,
 * then turns each effect on or off from its flag. When an effect is turned off, it is hidden and
 * its UiEffectLoadPanel is released; Release does the same for both effects and also hides the
 * line.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureChartLinePanel : NGUIPanelBase
    {
        /// <summary>
        /// 星盘线
        /// </summary>
        [SerializeField, Tooltip("星盘线")] private RenlabexUISprite m_arrChartLine;

        /// <summary>
        /// 连线特效
        /// </summary>
        [SerializeField, Tooltip("星盘线本身特效(激活)")] 
        private Transform m_arrChartLineEffect;

        /// <summary>
        /// 连线被点亮特效
        /// </summary>
        [SerializeField, Tooltip("星盘线被点亮特效")] 
        private Transform m_arrChartLineLightEffect;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Both effects start hidden, so only SetItem can turn them on.
            CommonDesigner.SetObjectVisable(m_arrChartLineEffect, false);
            CommonDesigner.SetObjectVisable(m_arrChartLineLightEffect, false);

            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            CommonDesigner.SetObjectVisable(m_arrChartLine, false);
            CommonDesigner.SetObjectVisable(m_arrChartLineEffect, false);
            if (m_arrChartLineEffect != null && m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                // Releasing the effect loader as well as hiding the node frees the loaded effect
                // for a panel that is reused.
                m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>().Release();
            }

            CommonDesigner.SetObjectVisable(m_arrChartLineLightEffect, false);
            if (m_arrChartLineLightEffect != null && m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>().Release();
            }

            base.Release();
        }

        /// <summary>
        /// 设置连线
        /// </summary>
        /// <param name="color">颜色</param>
        /// <param name="isSelectState">是否选择状态</param>
        /// <param name="effectId">特效ID（多用于激活特效，选择线特效由UI预制体默认传输）</param>
        /// <param name="isActive">是否激活状态</param>
        public void SetItem(string color, bool isSelectState = false, int effectId = 0, bool isActive = false)
        {
            CommonDesigner.SetObjectVisable(m_arrChartLine, true);
            if (m_arrChartLine != null)
            {
                // The color is passed as a string directly to the sprite's SetColor.
                m_arrChartLine.SetColor(color);
            }

            // 是否是激活状态
            if (isActive)
            {
                // 激活星盘线-设置特效
                CommonDesigner.SetObjectVisable(m_arrChartLineEffect, true);
                if (m_arrChartLineEffect != null && m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel effectPanel = m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>();
                    // Only the activation effect is given an id; the effect id defaults to 0 when
                    // the caller leaves it out.
                    effectPanel.SetEffectIdAndParent(effectId);
                    effectPanel.SetActive(true);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_arrChartLineEffect, false);
                if (m_arrChartLineEffect != null && m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    // Turning activation off releases the loaded effect rather than only hiding
                    // it, so a later SetItem with isActive true loads it again.
                    m_arrChartLineEffect.GetComponent<UiEffectLoadPanel>().Release();
                }
            }

            if (isSelectState)
            {
                CommonDesigner.SetObjectVisable(m_arrChartLineLightEffect, true);
                if (m_arrChartLineLightEffect != null && m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    UiEffectLoadPanel effectPanel = m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>();
                    // The highlight keeps the effect its prefab is set up with; no id is given, it
                    // is only activated.
                    effectPanel.SetActive(true);
                }
            }
            else
            {
                // For example, SetItem(color, true) shows the line with the highlight on and the
                // activation effect released.
                CommonDesigner.SetObjectVisable(m_arrChartLineLightEffect, false);
                if (m_arrChartLineLightEffect != null && m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>() != null)
                {
                    m_arrChartLineLightEffect.GetComponent<UiEffectLoadPanel>().Release();
                }
            }
        }
    }
}
