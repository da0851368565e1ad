/*
 * Shows a monster passive's name in a label and widens the background sprite so it fits the text.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiMonsterPassivePanel : NGUIPanelBase
    {
        public UILabel m_aPassiveTxt; 
        public UISprite m_aBackSpr; 
        public override void Init()
        {
            base.Init();

        }
        public void SetContent(string strBuffName)
        {
            if (m_aPassiveTxt)
            {
                m_aPassiveTxt.text = strBuffName;
                if (m_aBackSpr)
                {
                    // The width is the sprite's minWidth plus the label width; for example, 40 +
                    // 120 gives 160.
                    m_aBackSpr.width =  m_aBackSpr.minWidth + m_aPassiveTxt.width;
                }
            }
        }
        public override void Release()
        {
            base.Release();
        }

    }
}
