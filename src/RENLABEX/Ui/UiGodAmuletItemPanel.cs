/*
 * Switches one amulet icon between its lit and unlit look, showing only the lit object for true
 * and only the dark one for false.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiGodAmuletItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("未点亮")]
        private GameObject m_uiDark;
        [SerializeField]
        [Tooltip("点亮")]
        private GameObject m_uiLight;


        public void ChangeGodAmuletState(bool active)
        {
            CTools.SetActive(m_uiDark, !active);
            CTools.SetActive(m_uiLight, active);
        }

    }
}
