/*
 * Shows one property row: the property's display name, its value as "+number", and, on request, an
 * update effect that Release removes again.
 */
using UnityEngine;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性Model
    /// </summary>
    public class UiAmuletEquipPropertyModelPanel : NGUIPanelBase
    {
        [SerializeField, Header("属性名称")]
        UILabel m_labelPropertyName;

        [SerializeField, Header("增加属性数值")]
        UILabel m_labelPropertyNum;

        [SerializeField, Header("更新特效")]
        UiEffectLoadPanel m_updateEffect;

        public override void Init()
        {
            base.Init();
        }

        public void Setup(PropertyData propertyData, int number, int nextNumber, bool playEffect = false)
        {
            m_labelPropertyName.text = propertyData.clt_show;
            // The value is shown with a leading plus, e.g. 15 becomes "+15"; nextNumber is not
            // shown.
            m_labelPropertyNum.text = "+" + number;

            if (m_updateEffect != null && playEffect)
            {
                // The effect is only switched on here, never off; Release removes it.
                m_updateEffect.SetActive(true);
            }
        }

        public override void Release()
        {
            if (m_updateEffect)
            {
                m_updateEffect.RemoveUiEffect();
            }
            base.Release();
        }
    }
}
