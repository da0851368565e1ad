/*
 * Shows one of two common properties from UIPartJewelLogic's CurrentConfigData: a row of
 * jewel-type icons for its activation conditions, plus the property's icon, name and value. Index
 * 0 reads the first set of conditions and properties, and index 1 reads the second.
 * CurrentServerData decides whether this property is the active one; if it is, the entry for the
 * server level is shown in white, otherwise the level 1 entry is shown with a fixed RGB tint.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{

    public class UIJewelCommonPropertyItemPanel : NGUIPanelBase
    {

        [SerializeField, Header("宝石类型Icons")]
        private List<UISprite> m_TypeIcons = new List<UISprite>();

        [SerializeField, Header("属性图标")]
        private UISprite m_PropertyIcon;

        [SerializeField, Header("属性名称")]
        private UILabel m_PropertyLabel;

        [SerializeField, Header("属性值")]
        private UILabel m_PropertyValue;

        [SerializeField, Header("激活Obj")]
        private GameObject m_ActiveObj;


        /// <summary>
        /// Typed as UIPartJewelLogic, the source of both the config and the server state read in
        /// InitData.
        /// </summary>
        UIPartJewelLogic CombineLogic;
        /// <summary>
        /// Position 0 or 1 in the config; the server's CommonPropertyId counts from 1, so index 0
        /// matches id 1.
        /// </summary>
        int CommonPropertyIndex = 0;

        /// <summary>
        /// Each entry pairs a jewel type id with how many jewels of that type are required.
        /// </summary>
        List<IdAndIntValue> ActivateCommonConditions;
        /// <summary>
        /// Outer list by level starting at level 1, inner list of properties; only the first inner
        /// entry is displayed.
        /// </summary>
        List<List<IdAndIntValue>> CommonProperties;

        int nMinLevel;

        public override void Init()
        {
            CombineLogic = base.UiLogic as UIPartJewelLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }

        public void InitData(int nIndex)
        {
            CommonPropertyIndex = nIndex;
            // Any index other than 0 or 1 leaves the lists from an earlier call in place.
            if (CommonPropertyIndex == 0)
            {
                ActivateCommonConditions = CombineLogic.CurrentConfigData.ActivateCommonConditions1;
                CommonProperties = CombineLogic.CurrentConfigData.CommonProperties1;
           }
            else if (CommonPropertyIndex == 1)
            {
                ActivateCommonConditions = CombineLogic.CurrentConfigData.ActivateCommonConditions2;
                CommonProperties = CombineLogic.CurrentConfigData.CommonProperties2;
            }
            int _TypeIndex = 0;
            // Lays out one icon per required jewel in order, e.g. (Attack, 2) then (Defence, 1)
            // fills slots 0 and 1 with the attack icon and slot 2 with defence, so m_TypeIcons
            // needs at least the sum of the counts; unused slots keep their old sprite.
            for (int i = 0; i < ActivateCommonConditions.Count; i++)
            {
                for (int j = 0; j < ActivateCommonConditions[i].nValue; j++)
                {
                    SetIcon(m_TypeIcons[_TypeIndex], GetJewelTypeIcon(ActivateCommonConditions[i].nID));
                    _TypeIndex++;
                }
            }
            CommonDesigner.SetObjectVisable(m_ActiveObj, false);
            // Active only when the server's 1-based CommonPropertyId equals this index plus one.
            if (CombineLogic.CurrentServerData.CommonPropertyId == CommonPropertyIndex + 1)//已经激活
            {                
                         
                CommonDesigner.SetObjectVisable(m_ActiveObj, true);
                // The level counts from 1, so level 3 reads CommonProperties[2][0] and the label
                // reads "LV3" followed by the property name.
                IdAndIntValue _CommonProperty = CommonProperties[CombineLogic.CurrentServerData.CommonPropertyLevel - 1][0];
                PropertyData _CommonData = null;
                if (PropertyData.Dict.TryGetValue(_CommonProperty.nID, out _CommonData))
                {
                    SetIcon(m_PropertyIcon, _CommonData.icon_id);
                    m_PropertyLabel.text = "LV" + CombineLogic.CurrentServerData.CommonPropertyLevel + _CommonData.clt_show;
                    m_PropertyValue.text = _CommonProperty.nValue.ToString();
                }
                for (int i = 0; i < m_TypeIcons.Count; i++)
                {
                    if (m_TypeIcons[i] != null)
                    {
                        m_TypeIcons[i].color = Color.white;
                    }
                }
                if (m_PropertyIcon != null)
                {
                    m_PropertyIcon.color = Color.white;
                }
                if (m_PropertyLabel != null)
                {
                    m_PropertyLabel.color = Color.white;
                }
                if (m_PropertyValue != null)
                {
                    m_PropertyValue.color = Color.white;
                }
            }
            else
            {
                // When inactive, the level 1 entry is shown as a preview with a fixed "LV1"
                // prefix.
                IdAndIntValue _CommonProperty = CommonProperties[0][0];
                PropertyData _CommonData = null;
                if (PropertyData.Dict.TryGetValue(_CommonProperty.nID, out _CommonData))
                {
                    SetIcon(m_PropertyIcon, _CommonData.icon_id);
                    m_PropertyLabel.text = "LV1" + _CommonData.clt_show;
                    m_PropertyValue.text = _CommonProperty.nValue.ToString();
                }

                CommonDesigner.SetObjectVisable(m_ActiveObj, false);
                for (int i = 0; i < m_TypeIcons.Count; i++)
                {
                    if (m_TypeIcons[i] != null)
                    {
                        // Every widget in the row gets the same RGB tint, while the active branch
                        // sets white.
                        m_TypeIcons[i].color = new Color(163 / 255.0f, 166 / 255.0f, 185 / 255.0f);
                    }
                }
                if (m_PropertyIcon != null)
                {
                    m_PropertyIcon.color = new Color(163 / 255.0f, 166 / 255.0f, 185 / 255.0f);
                }
                if (m_PropertyLabel != null)
                {
                    m_PropertyLabel.color = new Color(163 / 255.0f, 166 / 255.0f, 185 / 255.0f);
                }
                if (m_PropertyValue != null)
                {
                    m_PropertyValue.color = new Color(163 / 255.0f, 166 / 255.0f, 185 / 255.0f);
                }
            }
        }

        int GetJewelTypeIcon(int nJewelType)
        {
            // Unlisted type values fall back to the same sprite as E_SolAttack.
            EJewelType _Type = (EJewelType)nJewelType;
            switch (_Type)
            {
                case EJewelType.E_Attack:
                    return 91202744;
                case EJewelType.E_Defence:
                    return 91202745;
                case EJewelType.E_Life:
                    return 91202746;
                case EJewelType.E_LifeExtract:
                    return 91202748;
                case EJewelType.E_SolAttack:
                    return 91202747;
                case EJewelType.E_SolDefence:
                    return 91202749;
            }
            return 91202747;
        }

        void GetMinLevel()
        {
        }
	}
}
