/*
 * Fills one row with a property's name, its value before and after an upgrade, and a direction
 * arrow. SetUp looks up PropertyData by the item's data id, reads the current value from the fight
 * mechanism using that id as the property type, and subtracts nNumber to get the earlier value. If
 * property is null or no data exists, SetUp returns without touching any label.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 荣耀的升级属性Panel
    /// </summary>
    public class UiHonorUpLevelPropertyPanel : NGUIPanelBase
    {
        #region UI挂件

        [SerializeField, Tooltip("属性名字")]
        UILabel m_uiPropertyName;

        [SerializeField, Tooltip("属性升级之前的值")]
        UILabel m_uiAgoProperty;

        [SerializeField, Tooltip("属性升级之后的值")]
        UILabel m_uiNowProperty;

        [SerializeField, Tooltip("属性升级值的对比箭头")]
        UiArrows m_uiPropertyArrows;
        #endregion


        #region 设置函数

        public void SetUp(CPropertyFightMechanism property, RENLABEX.Data.ItemNeed itemNeed)
        {
            if (property == null)
            {
                return;
            }

            RENLABEX.Data.PropertyData temp;

            if (!LiteExtra.AData<RENLABEX.Data.PropertyData>.Dict.TryGetValue(itemNeed.nItemDataID, out temp) || temp == null)
            {
                return;
            }

            if (m_uiPropertyName != null)
            {
                m_uiPropertyName.text = temp.clt_show;
            }

            if (m_uiAgoProperty != null)
            {
                // For example, a current value of 250 with nNumber 30 shows 220 here and 250 in
                // the "now" label.
                m_uiAgoProperty.text = (property[(CPropertyFightMechanism.TPropertyType)(itemNeed.nItemDataID)] - itemNeed.nNumber).ToString();
            }

            if (m_uiNowProperty != null)
            {
                m_uiNowProperty.text = property[(CPropertyFightMechanism.TPropertyType)(itemNeed.nItemDataID)].ToString();
            }

            //启用升级箭头或者下降箭头
            if (m_uiPropertyArrows != null)
            {
                // Only a positive change shows the up arrow. Zero or negative shows the down
                // arrow.
                m_uiPropertyArrows.SetUp(itemNeed.nNumber > 0);
            }
        }
        #endregion
    }
}
