/*
 * Shows a pop-up list of footprint properties taken from the logic's DicProp. Each ShowFinished
 * removes the old rows and adds one row per property with a PropertyData record, then lays out the
 * table and resets the scroll view. The close button asks the logic to close, and Release removes
 * the rows before dropping the logic reference.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization; 
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiFootMarkPropTipsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("足迹属性scorllView")]
        private UIScrollView m_uiScrollViewMountProp;

        [SerializeField]
        [Tooltip("足迹属性table")]
        private UITable m_uiTableFootMarkProp;


        [SerializeField]
        [Tooltip("关闭按钮")]
        private Transform m_traCloseBtn;

        private UiFootMarkPropTipsLogic m_iUiLogic;

        private List<UiEquipmentPropItemPanel> m_ltEquipmentPropItem;
        
        public override void Init()
        {
            base.Init();

            if (this.UiLogic != null)
            {
                // A direct cast, so a UiLogic of another type throws here instead of leaving the
                // field null.
                m_iUiLogic = (UiFootMarkPropTipsLogic)this.UiLogic;
            }

            if(m_traCloseBtn != null)
            {
                UIEventListener.Get(m_traCloseBtn.gameObject).onClick = OnClickClose;
            }
        }

        private void OnClickClose(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            Setup();
        }

        private void Setup()
        {
            // Nothing is built unless the table, scroll view, logic and DicProp are all present.
            if (m_uiTableFootMarkProp != null && m_uiScrollViewMountProp != null
                && m_iUiLogic != null && m_iUiLogic.DicProp != null)
            {
                Dictionary<int, float> _iDicProperty = m_iUiLogic.DicProp;
                RemoveItemList();
                // The list is created before any rows are added, because SetupFootMarkProperty
                // only records rows when the list exists.
                m_ltEquipmentPropItem = new List<UiEquipmentPropItemPanel>();
                foreach (KeyValuePair<int, float> kvProperty in _iDicProperty)
                {

                    int m_nPropertyType = kvProperty.Key;
                    // The float value is truncated toward zero before display; for example, 12.7
                    // shows as 12 and -0.5 shows as 0.
                    int _nPropertyValue = (int)kvProperty.Value;

                  
                    string m_iValue = _nPropertyValue.ToString();

                    int _iPropertyId = m_nPropertyType;
                    PropertyData _iData = AData<PropertyData>.Dict[_iPropertyId];
                    // Properties whose lookup yields no record get no row. Rows follow the
                    // dictionary's enumeration order.
                    if (_iData != null)
                    {
                        SetupFootMarkProperty(_iData, m_iValue);
                    }
                }
                m_uiTableFootMarkProp.Reposition();
                m_uiScrollViewMountProp.ResetPosition();
            }
        }

        /// <summary>
        /// 添加足迹属性信息
        /// </summary>
        private void SetupFootMarkProperty(PropertyData propertyData, string nValue)
        {
            UiEquipmentPropItemPanel _iItem = null;
            GameObject _objDgt = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_AttributeTips_AttributeModel.prefab",m_uiTableFootMarkProp.transform);
            if (_objDgt != null)
            {
                _iItem = _objDgt.GetComponent<UiEquipmentPropItemPanel>();
                if (_iItem != null)
                {
                    _iItem.UiLogic = this.UiLogic;
                    // Init runs before the row is filled with the property and its text value.
                    _iItem.Init();
                    _iItem.SetPorpertyInfoByStrValue(propertyData, nValue, false, false);
                    if (m_ltEquipmentPropItem != null)
                    {
                        m_ltEquipmentPropItem.Add(_iItem);
                    }
                }
            }
        }

        private void RemoveItemList()
        {
            if (m_ltEquipmentPropItem != null && m_ltEquipmentPropItem.Count > 0)
            {
                for (int i = 0; i < m_ltEquipmentPropItem.Count; i++)
                {
                    // Each row is removed through the logic first and then released. The list is
                    // cleared afterwards so a later Setup starts empty.
                    m_iUiLogic.RemovePanel(m_ltEquipmentPropItem[i].gameObject);
                    m_ltEquipmentPropItem[i].Release();

                }
                m_ltEquipmentPropItem.Clear();
            }
        }

        public override void Release()
        {
            // Rows are removed before m_iUiLogic is cleared, because RemoveItemList calls
            // RemovePanel through it.
            RemoveItemList();

            m_iUiLogic = null;
            base.Release();
        }

    }
}
