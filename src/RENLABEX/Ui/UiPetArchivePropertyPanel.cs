/*
 * Fills one attribute row by looking up the property's icon and display name by id, and shows the
 * value truncated to an int.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物属性的面板
    /// </summary>
    public class UiPetArchivePropertyPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性名字")]
        public UILabel m_aAttrName;

        [SerializeField]
        [Tooltip("属性值")]
        public UILabel m_aAttrValue;

        [SerializeField]
        [Tooltip("属性图片")]
        public UISprite m_aIcon;

        public void SetUp(PetParamModel petParamModel)
        {
            PropertyData aData = null;
            // If no PropertyData exists for the id, the row is left exactly as it was.
            if (AData<PropertyData>.Dict.TryGetValue(petParamModel.nId, out aData) && aData != null)
            {
                SetIcon(m_aIcon, aData.icon_id);

                if (m_aAttrName != null)
                {
                    m_aAttrName.text = aData.clt_show;
                }

                if (m_aAttrValue != null)
                {
                    // The cast truncates toward zero, so 12.9 shows as "12" and -3.7 as "-3".
                    m_aAttrValue.text = ((int)petParamModel.fValue).ToString();
                }
            }
        }
    }
}
