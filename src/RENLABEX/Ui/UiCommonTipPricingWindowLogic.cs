/*
 * Holds state for a pricing pop-up: the opening amount, a tip type, minimum and maximum bounds,
 * and a temporary price used for a converted description. Open(int, TipPriceType) stores the
 * amount and type before queuing the prefab and opening. The view reads them back through
 * CurrentPriceValue and CurrentTipPriceType. It reports a submitted value through
 * EnterToSubmitMoney, which forwards it to EventSubmitChangeMoney. Close resets the type, the
 * temporary price and the subscriber but leaves the bounds and the stored amount.
 */
using System;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiCommonTipPricingWindowLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonTipPricingWindow/ui_CommonTipPricingWindow.prefab";

        /// <summary>
        /// 当前输入的价格大小（没有手续费之前的金额）
        /// </summary>
        private int m_PriceVaule;

        /// <summary>
        /// 最小值
        /// </summary>
        private int m_nMinValue;
        /// <summary>
        /// 最大值
        /// </summary>
        private int m_nMaxValue;

        private TipPriceType m_currentTipType;

        /// <summary>
        /// 当前玩家输入的价格（没有扣减手续费之前的金额）
        /// </summary>
        public int CurrentPriceValue
        {
            get
            { 
                return m_PriceVaule;
            }
        }

        public TipPriceType CurrentTipPriceType
        {
            get
            { 
                return m_currentTipType;
            }
        }

        public delegate void DelegateSubmitChangeMoney(int Money);
        /// <summary>
        /// 提交改变监听
        /// </summary>
        public DelegateSubmitChangeMoney EventSubmitChangeMoney;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int MinValue
        {
            get { return m_nMinValue; }
            set { m_nMinValue = value; }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue
        {
            get { return m_nMaxValue; }
            set { m_nMaxValue = value; }
        }
        /// <summary>
        /// -1 means no temporary price has been set; Close restores it.
        /// </summary>
        private int tempPriceValue = -1;

        public UiCommonTipPricingWindowLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }


        /// <summary>
        /// The values are stored before the parameterless Open, so they are in place when the
        /// window loads.
        /// </summary>
        public void Open(int Money, TipPriceType tipType)
        {
            m_PriceVaule = Money;
            m_currentTipType = tipType;
            Open();
        }


        public override void Open()
        { 
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// Sets both bounds at once. Close does not reset them, so they carry over to the next
        /// opening.
        /// </summary>
        public void SetWithoutEdge(int nMinValue, int nMaxValue)
        {
            m_nMinValue = nMinValue;
            m_nMaxValue = nMaxValue;
        }

        public void SetTempPriceValue(int value)
        {
            tempPriceValue = value;
        }

        public string GetPricingDesc(TipPriceType tipType)
        {
            if (tipType == TipPriceType.UnionTicket)
            { 
                // Multiplies the union config ratio by the temporary price and rounds with
                // Math.Round's default half-to-even rule: a ratio of 0.5 with 101 gives 50.5,
                // which rounds to 50. If SetTempPriceValue has not been called since the last
                // Close, -1 is used.
                return CTools.GetTextByStrID(90092124, System.Math.Round((double)(RENLABEX.Data.UnionConfigData.GetData().stof_ratio * tempPriceValue)));
            }
            // Every other tip type has no description.
            return "";
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            m_currentTipType = TipPriceType.None;
            tempPriceValue = -1;
            // Clearing the subscriber means a caller must subscribe again after each opening.
            EventSubmitChangeMoney = null;
            base.Close();
        }
      

        /// <summary>
        /// 设置返回的银两
        /// </summary>
        /// <param name="ticket"></param>
        public void EnterToSubmitMoney(int ticket)
        {
            // The value is passed on unchanged; with no subscriber nothing happens.
            if (EventSubmitChangeMoney != null)
            {
                EventSubmitChangeMoney(ticket);
            }
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

    }
}
