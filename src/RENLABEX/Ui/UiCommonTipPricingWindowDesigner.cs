/*
 * Binds the pricing tip window's widgets to its logic object. It shows the current price, wires
 * the consider and confirm buttons, and drives a value setter for choosing a new price. Init must
 * run first, because it fetches the logic from UiLogic and every later handler uses it. Setter
 * changes flow into the logic as a temporary price and refresh the description. Confirming submits
 * the setter's current value, and Release detaches the change handler.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiCommonTipPricingWindowDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("我在想想")]
        UIButton m_uiConsiderbutton;
        [SerializeField][Tooltip("就这价了")]
        UIButton m_uiEnsurebutton;
        [SerializeField][Tooltip("当前钱币数量")]
        UILabel m_uiPricevaule;
        [SerializeField][Tooltip("当前价格后面的图标")]
        UISprite m_uiPriceIcon;
        [SerializeField][Tooltip("价格下面的描述")]
        UILabel m_uiLabelDesc;
        [SerializeField][Tooltip("设定价格")]
        UiValueSetter m_aTicketSetter;

        /// <summary>
        /// Set in Init by casting UiLogic; it is null if the attached logic is of another type.
        /// </summary>
        UiCommonTipPricingWindowLogic m_Logic;

        public delegate void DelegateChangeMoney(int Money);
        public DelegateChangeMoney EventChangeMoney;

        // Use this for initialization
        public override void Init()
        {
            base.Init();

            m_Logic = UiLogic as UiCommonTipPricingWindowLogic;

            if (m_uiPricevaule != null)
            {
                m_uiPricevaule.text = m_Logic.CurrentPriceValue.ToString();
            }

            if (m_uiConsiderbutton != null)
            {
                ToolsForUI.AddClickEvent(m_uiConsiderbutton.gameObject, Considerbutton);
            }

            if (m_uiEnsurebutton != null)
            {
                ToolsForUI.AddClickEvent(m_uiEnsurebutton.gameObject, Ensurebutton);
            }
            // The icon is replaced only for gold pricing; other types keep the prefab's sprite.
            if (m_uiPriceIcon != null && m_Logic.CurrentTipPriceType == TipPriceType.Gold)
            {
                SetIcon(m_uiPriceIcon, 91201282);
            }
            if (null != m_aTicketSetter)
            {
                m_aTicketSetter.EventValueChanged += OnTicketValueChange;
                // The setter starts at the union's current ticket value and is bounded by the
                // logic's min and max. OnJadeEdge is handed in as the bound callback with a flag
                // for which limit was reached.
                m_aTicketSetter.Init(m_Logic.MoudlePlay.LogicUnion.UnionHomeLandInfo.UnionTicket, m_Logic.MinValue, m_Logic.MaxValue, false, OnJadeEdge);
                // The step size comes from the union config's coin_unit.
                m_aTicketSetter.m_nStepNum = UnionConfigData.GetData().coin_unit;
            }
        }
        void OnJadeEdge(bool bIsUpper)
        {
            // Notices are shown only for gold pricing; the upper and lower limits show different
            // messages.
            if (m_Logic.CurrentTipPriceType == TipPriceType.Gold)
            {
                if (bIsUpper)
                {
                    m_Logic.MoudlePlay.ShowNotice(90092462);
                }
                else
                {
                    m_Logic.MoudlePlay.ShowNotice(90092463);
                }
            }
        }
        void OnTicketValueChange(int nvalue)
        {
            if (m_Logic != null && m_aTicketSetter != null)
            {
                // The value is stored in the logic before the description is fetched, and the
                // description is always requested for gold pricing whatever the window's type.
                m_Logic.SetTempPriceValue(nvalue);
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = m_Logic.GetPricingDesc(TipPriceType.Gold);
                }
            }
        }

        void Considerbutton(GameObject go)
        {
            m_Logic.Close();
        }
        void Ensurebutton(GameObject go)
        {
            // Submits the setter's value rather than CurrentPriceValue.
            m_Logic.EnterToSubmitMoney(m_aTicketSetter.Value);            
        }

        public override void Release()
        {
            if (m_aTicketSetter != null)
            {
                // Removes the handler added in Init before the base release.
                m_aTicketSetter.EventValueChanged -= OnTicketValueChange;
            }
            base.Release();
        }
    }
}
