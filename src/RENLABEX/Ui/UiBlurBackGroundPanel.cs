/*
 * Controls a background texture drawn behind a panel, showing or hiding it and setting its alpha.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiBlurBackGroundPanel : NGUIPanelBase
    {
        public UITexture m_Black;
        public override void Init()
        {
            base.Init();
        }
        public void SetBlackBagColor(bool m_bShowBlackBackground,bool bSetColor,float floColor)
        {
            if (m_Black != null)
            {
                CommonDesigner.SetObjectVisable(m_Black.gameObject, m_bShowBlackBackground);
                // When the texture is hidden its colour is left unchanged; with a null texture
                // nothing is shown or coloured.
                if(m_bShowBlackBackground == false)
                {
                    return;
                }
            }
            // Only the alpha varies, with RGB kept at white: floColor when bSetColor is true,
            // otherwise a fixed default.
            if (bSetColor)
            {
                if (m_Black != null)
                {
                    m_Black.color = new Color(1, 1, 1, floColor);
                }
            }
            else
            {
                if (m_Black != null)
                {
                    m_Black.color = new Color(1, 1, 1, 0.7058824f);
                }
            }
        }
        public override void Release()
        {
            UiLogic = null;
            base.Release();
        }
    }
}
