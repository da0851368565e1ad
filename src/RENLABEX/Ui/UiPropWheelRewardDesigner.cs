using LiteExtra;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// View of the prize wheel's reward (ui_GodWheel_RewardWindow), in its plainest form: the property the spin won (the
    /// logic's RewardProp: its name and value) and a close button.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPropWheelRewardDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("属性名字")]
        private UILabel m_uiLabelName;
        [SerializeField, Tooltip("属性数值")]
        private UILabel m_uiLabelValue;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        private UiPropWheelRewardLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiPropWheelRewardLogic;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
            IdAndFloatValue aProp = m_iLogic.RewardProp;
            if (aProp == null)
            {
                return;
            }
            PropertyData aPropertyData;
            AData<PropertyData>.Dict.TryGetValue(aProp.nID, out aPropertyData);
            if (m_uiLabelName != null && aPropertyData != null)
            {
                m_uiLabelName.text = aPropertyData.clt_show;
            }
            if (m_uiLabelValue != null)
            {
                m_uiLabelValue.text = aProp.fValue.ToString();
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }
    }
}
