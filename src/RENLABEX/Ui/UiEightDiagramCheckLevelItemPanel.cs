/*
 * Fills a name label with text looked up by string ID and a level label with a level string,
 * skipping any label left unassigned.
 */
using UnityEngine;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEightDiagramCheckLevelItemPanel : NGUIPanelBase
    {
        [SerializeField,Header("名字")]
        public UILabel m_uiName;

        [SerializeField, Header("等级")]
        public UILabel m_uiLevel;

        public void SetData(Int32 nNameId,Int32 nLevel)
        {
            if (null != m_uiName)
            {
                m_uiName.text = CTools.GetTextByStrID(nNameId);
            }
            if(null != m_uiLevel)
            {
                // No space is added, so level 5 shows "Lv5".
                m_uiLevel.text = "Lv" + nLevel.ToString();
            }
        }
    }
}
