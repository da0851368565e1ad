/*
 * Designer that, after base initialisation, fills its one label with the localised string for a
 * fixed text ID and skips an unbound label.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 设计器
    /// </summary>
    public class UiFullLevelTipsDesigner : NGUIDesignerBase
    {
        public UILabel m_uiLabelText;

        public override void Init()
        {
            base.Init();


            if (m_uiLabelText!=null)
            {
                m_uiLabelText.text = CTools.GetTextByStrID(90090230);
            }
        }
    }
}
