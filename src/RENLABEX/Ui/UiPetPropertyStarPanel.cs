/*
 * Draws one property row: the icon and name come from PropertyData looked up by nId, and fValue is
 * shown as stars, with a partial fill on the last star when the value is fractional. Every star
 * and every background sprite gets one of two sprite ids depending on isJewelPet, and the
 * backgrounds are grayed.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetPropertyStarPanel:NGUIPanelBase
    {
        [TooltipAttribute("属性的图片"), SerializeField] UISprite m_uiPropertyIcon = null;

        [TooltipAttribute("属性的名字"), SerializeField] UILabel m_uiPropertyName = null;

        [TooltipAttribute("属性的星级"), SerializeField] UISprite[] m_uiPropertyStar = null;

        [TooltipAttribute("属性的背景星级"), SerializeField] RenlabexUISprite[] m_uiStarBg = null;

        public void SetUp(Data.PetParamModel petParamModel,bool isJewelPet=false)
        {
            Data.PropertyData data = null;
            // If no PropertyData entry exists, the icon and name keep their previous content, but
            // the stars are still drawn.
            if (Data.PropertyData.Dict.TryGetValue(petParamModel.nId, out data) && null != data)
            {
                SetIcon(m_uiPropertyIcon, data.icon_id);
                if (null != m_uiPropertyName)
                {
                    m_uiPropertyName.text = data.clt_show;
                }
            }

            // For example, an fValue of 2.5 rounds up to 3, so stars 0 and 1 are full, star 2 is
            // filled to 0.5 and the rest are hidden. An fValue of 3 shows three full stars, 0
            // shows none, and a value above the array length shows every star.
            int nStarCount = Mathf.CeilToInt(petParamModel.fValue);
            if(null!= m_uiPropertyStar)
            {
                for (int n=0;n< m_uiPropertyStar.Length;n++)
                {
                    if(null != m_uiPropertyStar[n])
                    {
                        CommonDesigner.SetObjectVisable(m_uiPropertyStar[n].gameObject, (n < nStarCount));
                        // A partial fill applies only to the last visible star and only when
                        // fValue is not a whole number.
                        if(n== nStarCount-1 && nStarCount != petParamModel.fValue)
                        {
                            m_uiPropertyStar[n].fillAmount = petParamModel.fValue - (nStarCount - 1);
                        }
                        else
                        {
                            m_uiPropertyStar[n].fillAmount = 1;
                        }
                        if (isJewelPet)
                        {
                            SetIcon(m_uiPropertyStar[n], 91207005);
                        }
                        else
                        {
                            SetIcon(m_uiPropertyStar[n], 91205072);
                        }
                    }
                }
            }

            if(null != m_uiStarBg)
            {
                for(int n=0;n< m_uiStarBg.Length;n++)
                {
                    if (isJewelPet)
                    {
                        SetIcon(m_uiStarBg[n], 91207005);
                    }
                    else
                    {
                        SetIcon(m_uiStarBg[n], 91205072);
                    }
                    // The backgrounds are grayed after their sprite is set, whichever sprite id
                    // was chosen.
                    m_uiStarBg[n].gray = true;
                }
            }
        }
    }
}
