/*
 * Shows one equipment property row in the combine screen, with a quality frame, a quality-coloured
 * name, the value and the lock state, all read from a PropertyCanLock model. The row redraws
 * through Setup both when a model is attached and when the model signals an update. A tap on the
 * click object only dispatches event 0 to the model, and the panel changes nothing itself on
 * click.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiEquipCombinePropPanel : UiDataModelBasePanel<UiEquipCombineLogic.PropertyCanLock>
    {
        public UiEquipCombinePropPanel()
        {
        }

        [SerializeField, Header("品质框")]
        private UISprite m_spriteQuality;
        [SerializeField, Header("属性名字")]
        private UILabel m_labelName;
        [SerializeField, Header("属性值")]
        private UILabel m_labelValue;
        [SerializeField, Header("未鎖定狀態下的鎖")]
        private GameObject m_objUnSelected;
        [SerializeField, Header("选中")]
        private GameObject m_objSelected;
        [SerializeField, Header("选择碰撞")]
        private GameObject m_objClick;

        private void OnClickSelect(GameObject go)
        {
            Model.Dispatch(0);
        }

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objClick, OnClickSelect);
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Enables or disables taps by toggling the Collider on the click object, and does nothing
        /// if that object has no Collider. m_objClick must be assigned, because it is used without
        /// a check.
        /// </summary>
        public void SetCollider(bool bCollider)
        {
            if (m_objClick.GetComponent<Collider>() != null)
            {
                m_objClick.GetComponent<Collider>().enabled = bCollider;
            }
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            Setup();
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            Setup();
        }

        private void Setup()
        {
            PropertyData oData;
            // The row is drawn only when the property id is found in the PropertyData table. For
            // an unknown id every widget keeps what it showed before.
            if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(Model.Prop.nPropId, out oData))
            {
                //品质
                SetIcon(m_spriteQuality, ToolsForUI.GetSourceidByQuality(Model.Prop.nPropQuility));
                //名字
                if (m_labelName)
                {
                    m_labelName.text = ToolsForUI.GetColorByQuality(Model.Prop.nPropQuility, oData.clt_show);
                }
                //属性值
                if (m_labelValue)
                {
                    // The float is printed with the default ToString formatting, with no rounding
                    // or units added.
                    m_labelValue.text = Model.Prop.fPropValue.ToString();
                }
                //选中状态啊
                if (m_objSelected)
                {
                    // The selected and unselected lock markers take opposite values of the same
                    // Lock flag, so exactly one of them is visible when both are assigned.
                    m_objSelected.SetActive(Model.Lock);
                }
                //未选中状态
                if (m_objUnSelected)
                {
                    m_objUnSelected.SetActive(!Model.Lock);
                }
            }
        }        
    }
}
