/*
 * Lets callers switch the effect loader on or off, and does nothing when no loader is assigned.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEffectItemPanel : UiCommonSmallItemPanel
    {
        [SerializeField]
        private UiEffectLoadPanel m_effectLoader;

        public void SetEffectActive(bool active)
        {
            if (m_effectLoader)
            {
                m_effectLoader.SetActive(active);
            }
        }
    }
}
