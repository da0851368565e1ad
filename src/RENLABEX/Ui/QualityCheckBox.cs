/*
 * Serializable pairing of a quality value with the toggle that selects it.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [Serializable]
    public class QualityCheckBox
    {
        public E_Quality m_eQualityType;

        public UIToggle m_uiToggleCheck;
    }
}
