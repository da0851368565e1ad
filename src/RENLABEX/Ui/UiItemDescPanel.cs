/*
 * Shows description text in a label, given either the text itself or a string id resolved through
 * CTools.GetTextByStrID; nothing happens when no label is assigned.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    internal class UiItemDescPanel : NGUIPanelBase
    {
        public UILabel uiLabelDesc;

        public void Setup(int nStrId)
        {
            Setup(CTools.GetTextByStrID(nStrId));
        }

        public void Setup(string str)
        {
            if (uiLabelDesc != null)
            {
                uiLabelDesc.text = str;
            }
        }
    }
}
