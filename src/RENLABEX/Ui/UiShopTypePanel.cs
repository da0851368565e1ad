/*
 * A top-level shop category item in the multi-level list. Setup stores the category data and
 * writes its sort name into both the normal and selected labels, while expansion and child
 * handling come from UiMultiListItem. Release drops the stored data before the base reset.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 商城类目选择
    /// </summary>
    public class UiShopTypePanel : UiMultiListItem
    {
        private CShopItemByType             m_aShopItemsByType;

        public UILabel                      m_uiLabelName;
        public UILabel                      m_uiLabelNameSeleced;

        /// <summary>
        /// 点击切换
        /// </summary>
        [BomberUiMethodEditor]
        public override void OnClickToggle()
        {
            base.OnClickToggle();
        }

        public void Setup(CShopItemByType aShopItemsByType)
        {
            m_aShopItemsByType = aShopItemsByType;
            if (m_uiLabelName != null && m_uiLabelNameSeleced != null)
            {
                // aShopItemsByType has to be non-null whenever both labels exist, since its nType
                // is read here.
                string strType = ItemSortData.GetSortName(aShopItemsByType.nType);

                m_uiLabelName.text = strType;
                m_uiLabelNameSeleced.text = strType;
            }
        }

        public override void Release()
        {
            m_aShopItemsByType = null;
            base.Release();
        }
    }
}
