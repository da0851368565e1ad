/*
 * Holds two labels, one shown as the selected name and one as the normal name, together with an
 * integer bag id; it has no behavior of its own.
 */
using System;
using LiteExtra;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0168
#pragma warning disable 0219

namespace RENLABEX
{
    namespace Ui
    {
        [Serializable]
        public class UiBagButton
        {
            public UILabel m_uiLabelBagNameSelected;
            public UILabel m_uiLabelBagNameNormal;
            public int m_nBagId;
        }
    }
}
#pragma warning restore 0168
#pragma warning restore 0219
