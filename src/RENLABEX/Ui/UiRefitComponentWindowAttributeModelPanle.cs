/*
 * Shows one equipment property as a name and a whole-number value. SetData looks up the property's
 * display name by id. If that id has no PropertyData entry, nothing is changed and the labels keep
 * their earlier text.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRefitComponentWindowAttributeModelPanle : NGUIPanelBase
    {
        [SerializeField, Tooltip("属性名字")] public UILabel m_uiAttributeName;
        [SerializeField, Tooltip("属性值")] public UILabel m_uiAttributeVaule;

        private int m_nAttributeVaule;
        private string m_sAttributeName = string.Empty;

        public void SetData(CEquipItemPropInfo data)
        {
            if (AData<PropertyData>.Dict.ContainsKey(data.nPropId)) {
                PropertyData _tmpData = AData<PropertyData>.Dict[data.nPropId];
                m_sAttributeName = _tmpData.clt_show;
                // The cast to int drops the fractional part, so 12.7 shows as "12" and -3.9 shows
                // as "-3".
                m_nAttributeVaule = (int)data.fPropValue;
                if (m_uiAttributeName != null) {
                    m_uiAttributeName.text = m_sAttributeName;
                }

                if (m_uiAttributeVaule != null) {
                    m_uiAttributeVaule.text = m_nAttributeVaule.ToString();
                }
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
