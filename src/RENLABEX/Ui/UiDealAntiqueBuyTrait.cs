/*
 * Shows one trait row in the antique deal screen: the trait name and a row of stars in which the
 * first level stars stay lit and the rest are greyed. A null data argument leaves the row as it
 * was.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 交易古董出售界面的特性列表
    /// </summary>
    public class UiDealAntiqueBuyTrait : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("Npc 特性背景")]
        private UISprite m_uiTraitBg = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("Npc 特性文本")]
        private UILabel m_uiTraitLabel = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("星级列表")]
        private RenlabexUISprite[] m_uiSpriteNpcStars = new RenlabexUISprite[3];

        public UiDealAntiqueBuyTrait()
        {
        }

        public void SetUp(AntiqueBuyTraitData data)
        {
            if (data == null)
            {
                return;
            }

            if (m_uiTraitLabel != null)
            {
                m_uiTraitLabel.text = data.nName;
            }

            if (m_uiSpriteNpcStars != null && m_uiSpriteNpcStars != null && m_uiSpriteNpcStars.Length > 0)
            {
                // 先设置高亮
                for (int i = 0; i < m_uiSpriteNpcStars.Length; i++)
                {
                    if (m_uiSpriteNpcStars[i] != null)
                    {
                        m_uiSpriteNpcStars[i].gray = false;
                    }
                }

                // 在设置灰色
                if (m_uiSpriteNpcStars.Length - data.level > 0)
                {
                    for (int i = 0; i < m_uiSpriteNpcStars.Length - data.level; i++)
                    {
                        if (m_uiSpriteNpcStars[m_uiSpriteNpcStars.Length - 1 - i] != null)
                        {
                            m_uiSpriteNpcStars[m_uiSpriteNpcStars.Length - 1 - i].gray = true;
                        }
                    }
                }
            }
        }
    }
}
