/*
 * Shows one buff in the shop's buff strip. SetData hands the buff to UpdateBuffData, which stores
 * it and, when a template exists, fills the icon, name and layer count. BuffID reads the stored
 * buff back, and Release clears it.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 战场商店底部的buff：图标、名字和层数
    /// </summary>
    public class UiNewUnionWarMobaShopBuffItem : NGUIPanelBase
    {
        [SerializeField, Tooltip("buff图标")]
        private UISprite m_uiSpriteIcon = null;
        [SerializeField, Tooltip("buff名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("buff层数")]
        private UILabel m_uiLabelCount = null;

        /// <summary>
        /// This is kept even when the template is missing, so BuffID still reports that buff.
        /// </summary>
        private CBuffData m_aBuffData;

        /// <summary>
        /// 没有数据时为0
        /// </summary>
        public int BuffID
        {
            get { return m_aBuffData != null ? m_aBuffData.nBuffID : 0; }
        }

        public override void Release()
        {
            m_aBuffData = null;
            base.Release();
        }

        public void SetData(CBuffData aBuffData)
        {
            UpdateBuffData(aBuffData);
        }

        /// <summary>
        /// 没有模板的buff只记下数据，不改显示
        /// </summary>
        public void UpdateBuffData(CBuffData aBuffData)
        {
            // A null buff is ignored, and the previous buff and display stay in place.
            if (aBuffData == null)
            {
                return;
            }
            m_aBuffData = aBuffData;
            if (aBuffData.Template == null)
            {
                return;
            }
            if (m_uiSpriteIcon != null)
            {
                SetIcon(m_uiSpriteIcon, aBuffData.Template.icon);
            }
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = aBuffData.Template.namei18nByLanguage;
            }
            if (m_uiLabelCount != null)
            {
                // The count label is shown only above one layer. Three layers show "X3". A single
                // layer hides the label, though its text is still set to "X1".
                CommonDesigner.SetObjectVisable(m_uiLabelCount, aBuffData.nBuffLayerNum > 1);
                m_uiLabelCount.text = "X" + aBuffData.nBuffLayerNum.ToString();
            }
        }
    }
}
