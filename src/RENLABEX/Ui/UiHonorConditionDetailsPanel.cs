/*
 * Fills one name/value row of an honor panel, either from given strings or from a property bonus
 * whose name comes from the PropertyData table and whose value is shown as "+ n". The value always
 * gets the same color tag.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiHonorConditionDetailsPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("名字")]
        UILabel m_uiName;

        [SerializeField]
        [Tooltip("数值")]
        UILabel m_uiNum;

        public void SetUpConditionDetails(string strName,string strValue)
        {
            if(m_uiName != null)
            {
                m_uiName.text = strName;
            }

            if(m_uiNum != null)
            {
                m_uiNum.text = "[65B2D6]" + strValue;
            }
        }

        public void SetProperty(ItemNeed itemNeed)
        {
            PropertyData propertyData;
            // A property ID missing from the table leaves the name label unchanged.
            if (AData<PropertyData>.Dict.TryGetValue(itemNeed.nItemDataID, out propertyData) && propertyData != null)
            {
                if (m_uiName != null)
                    m_uiName.text = propertyData.clt_show;
            }

            if (m_uiNum != null)
                m_uiNum.text = "[65B2D6]+ " + itemNeed.nNumber;
        }
    }
}
