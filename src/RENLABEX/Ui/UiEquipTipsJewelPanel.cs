/*
 * Fills one jewel slot in an equipment tip. SetupJewel shows a socketed jewel's icon, a quality
 * frame chosen from the jewel's item quality, and its first property's name and value.
 * SetJewelOpenState shows an empty or unopened slot, SetJewelLinkProp a linked property, and
 * SetDragonDevourJewel a devour slot with its level. SetSpriteGray toggles gray on the icon and
 * the frame, and Init and SetupJewel both reset it to colored. Release shows the frame again
 * because SetDragonDevourJewel hides it; otherwise a reused panel would keep the frame hidden.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiEquipTipsJewelPanel : NGUIPanelBase
    {
        [Tooltip("宝石属性sprite")]
        public RenlabexUISprite m_uiSpriteJewelIcon;
        [Tooltip("宝石属性Name")]
        public UILabel m_uiLabelJewelPropName;
        [Tooltip("宝石属性值")]
        public UILabel m_uiLabelJewelPropValue;
        [Tooltip("宝石品质bg")]
        public RenlabexUISprite m_uiLabelJewelQualityBg;

        private DynamicTable<UiEquipmentPropItemPanel> m_ltPropItems;
        public override void Init()
        {
            SetSpriteGray(false);
            base.Init();
        }

        public override void Release()
        {
            if (m_ltPropItems != null)
            {
                m_ltPropItems.Clear();
                m_ltPropItems = null;
            }
            CommonDesigner.SetObjectVisable(m_uiLabelJewelQualityBg,true);
            base.Release();
        }

        public void SetupJewel(JewelPositionStructure aJewelInfo)
        {
            // Null info leaves the panel untouched. Null jewel data leaves the texts unchanged but
            // still clears the gray state.
            if (aJewelInfo != null)
            {
                JewelData jewelData = aJewelInfo.JewelData;
                if (jewelData != null)
                {
                    ///1.宝石icon
                    if (m_uiSpriteJewelIcon != null)
                    {
                        SetIcon(m_uiSpriteJewelIcon, jewelData.little_icon);
                    }

                    ///宝石icon阴影框
                    CommonDesigner.SetObjectVisable(m_uiLabelJewelQualityBg,true);
                    if (m_uiLabelJewelQualityBg != null)
                    {
                        ItemBaseData itemBase = AData<ItemBaseData>.Dict[jewelData.JewelItemID];
                        if(itemBase!=null)
                        {
                            // Qualities without a case in GetJewelIconSourceId produce an icon id
                            // of 0.
                            SetIcon(m_uiLabelJewelQualityBg, GetJewelIconSourceId(itemBase.quality));
                        }

                    }

                    ///2.宝石属性
                    if (m_uiLabelJewelPropName != null && m_uiLabelJewelPropValue != null && jewelData.JewelProperties != null && jewelData.JewelProperties.Count > 0)
                    {
                        int itemBaseId = jewelData.JewelProperties[0].nID;
                         PropertyData propertyData = null;
                        AData<PropertyData>.Dict.TryGetValue(itemBaseId, out propertyData);
                        if (propertyData != null)
                        {
                            m_uiLabelJewelPropName.text = "[ededed]" + propertyData.clt_show + "[-]"; 
                        }
                        m_uiLabelJewelPropValue.gameObject.SetActive(true);
                        m_uiLabelJewelPropValue.text = "[ededed]" + "+" + jewelData.JewelProperties[0].nValue.ToString() + "[-]";
                    }
                }
                SetSpriteGray(false);
            }
        }

        /// <summary>
        /// Unlike SetupJewel, the value is written without color tags or a plus sign, and the value
        /// label is not reactivated, so it stays hidden after SetJewelOpenState.
        /// </summary>
        public void SetJewelLinkProp(int nLinkId, int nValue)
        {
            if (m_uiLabelJewelPropName != null && m_uiLabelJewelPropValue != null)
            {
                int itemBaseId = nLinkId;
                PropertyData propertyData = null;
                AData<PropertyData>.Dict.TryGetValue(itemBaseId, out propertyData);
                if (propertyData != null)
                {
                    m_uiLabelJewelPropName.text = "[ededed]" + propertyData.clt_show + "[-]";
                }
                m_uiLabelJewelPropValue.text = nValue.ToString();
            }
        }

        /// <summary>
        /// Graying also swaps the icon to a fixed sprite id, and ungraying does not restore the
        /// jewel icon. SetupJewel and SetDragonDevourJewel set their icon before they ungray.
        /// </summary>
        public void SetSpriteGray(bool IsGray)
        {
            if (m_uiSpriteJewelIcon != null && IsGray)
            {
                SetIcon(m_uiSpriteJewelIcon, 91202745);
            }
            if (m_uiSpriteJewelIcon != null)
            {
                m_uiSpriteJewelIcon.gray = IsGray;
            }
            if (m_uiLabelJewelQualityBg != null)
            {
                m_uiLabelJewelQualityBg.gray = IsGray;
            }
        }

        /// <summary>
        /// 未镶嵌宝石格式
        /// </summary>
        public void SetJewelOpenState(bool IsNotMosaic)
        {
            // true shows the not-socketed text from the string table, and false shows a fixed
            // unopened label. Either way the value label is hidden.
            if (m_uiLabelJewelPropName != null)
            {
                if (IsNotMosaic)
                {
                    m_uiLabelJewelPropName.text = "[acb7d4]"+CTools.GetTextByStrID(90096039)+"[-]";//未镶嵌
                }
                else
                {
                    m_uiLabelJewelPropName.text = "[acb7d4]未开启[-]";//未开启
                }
            }
            if (m_uiLabelJewelPropValue != null)
            {
                m_uiLabelJewelPropValue.gameObject.SetActive(false);
            }
        }

        public void SetDragonDevourJewel(int nLevel)
        {
            ///1.宝石icon
            SetIcon(m_uiSpriteJewelIcon, 91205095);
            SetSpriteGray(false);

            ///2.宝石名称icon
            if (m_uiLabelJewelPropName != null)
            {
                //吞噬
                m_uiLabelJewelPropName.text = CTools.GetTextByStrID(90172077);
            }

            // The value label is shown again, since an open-state setup may have hidden it. The
            // level is passed as a format argument to the text lookup.
            CommonDesigner.SetObjectVisable(m_uiLabelJewelPropValue, true);
            if (m_uiLabelJewelPropValue != null)
            {
                m_uiLabelJewelPropValue.text = CTools.GetTextByStrID(90161728, nLevel);//吞噬等级
            }
            
            ///3.icon框
            CommonDesigner.SetObjectVisable(m_uiLabelJewelQualityBg,false);
        }

        private int GetJewelIconSourceId(int nQuality)
        {
            // The raw item quality is cast to E_Quality. Each listed quality maps to its frame
            // sprite id, and any other value, including gray, returns 0.
            E_Quality quality = (E_Quality)nQuality;
            int nIconId = 0;

            switch (quality)
            {
                //白
                case E_Quality.E_Quality_White:
                    {
                        nIconId = 91202688;
                    }
                    break;

                //绿
                case E_Quality.E_Quality_Green:
                    {
                        nIconId = 91202687;
                    }
                    break;

                //紫
                case E_Quality.E_Quality_Purple:
                    {
                        nIconId = 91202690;
                    }
                    break;

                //蓝
                case E_Quality.E_Quality_Blue:
                    {
                        nIconId = 91202689;
                    }
                    break;

                //桔
                case E_Quality.E_Quality_Orange:
                    {
                        nIconId = 91202691;
                    }
                    break;
                /////粉
                case E_Quality.Pink:
                    {
                        nIconId = 91204323;
                    }
                    break;

                ///金
                case E_Quality.E_Quality_Gold:
                    {
                        nIconId = 91204324;
                    }
                    break;

                default:
                    break;
            }

            return nIconId;
        }
    }
}
