/*
 * Draws a connecting line between acupoints; its lit sprite is hidden on Init and on Release, and
 * nothing in this class shows it again.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;

    /*
   * description:穴位连线
   */
    public class UiAcupointLineItemPanel : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("点亮之后的图标")]
        public UISprite m_lightUpObj;

        public override void Init()
        {
            CommonDesigner.SetObjectVisable(m_lightUpObj, false);
            base.Init();
        }

        public override void Release()
        {
            CommonDesigner.SetObjectVisable(m_lightUpObj, false);
            base.Release();
        }
    }
}
