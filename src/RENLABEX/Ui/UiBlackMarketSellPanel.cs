/*
 * Sets up a black market listing: the quantity and start price setters, the total price and the
 * stall fee derived from it, and the confirm and cancel buttons. One Init overload prepares a new
 * listing of an owned item at the recommended price. The other reopens an existing listing, whose
 * quantity is fixed and whose buttons relist it or take it down. Both subscribe to the logic's
 * sell and put-down results, and a successful sale or a put-down closes the panel through
 * EventCancel. Price changes recompute the total, the label comparing the price with the
 * recommended one, and the price setter's step.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 黑市上架界面
    /// </summary>
    public class UiBlackMarketSellPanel : BomberUiPanel
    {
        /// <summary>
        /// 数量设置组件
        /// </summary>
        [SerializeField]
        [Tooltip("数量设置组件")]
        private UiValueSetter m_aNumSetter;

        /// <summary>
        /// 数量最大按钮
        /// </summary>
        [SerializeField]
        [Tooltip("数量最大按钮")]
        private GameObject m_maxnumbtn;
        /// <summary>
        /// 起始价设置组件
        /// </summary>
        [SerializeField]
        [Tooltip("起始价设置组件")]
        private UiValueSetter m_aStartPriceSetter;

        /// <summary>
        /// 起始价提价标签
        /// </summary>
        [SerializeField]
        [Tooltip("起始价提价标签")]
        private UILabel m_uiLabelStartPricePercent;

        /// <summary>
        /// 帐单总价
        /// </summary>
        [SerializeField]
        [Tooltip("总价")]
        private UILabel m_uiLabelTotalMoney;

        /// <summary>
        /// 摊位费数量
        /// </summary>
        [SerializeField]
        [Tooltip("摊位费数量")]
        private UILabel m_uiLabelNeedPay;

        /// <summary>
        /// 摊位费说明按钮
        /// </summary>
        [SerializeField]
        [Tooltip("摊位费说明按钮")]
        private UIButton m_uiBtnInfo;

        /// <summary>
        /// 右边按钮
        /// </summary>
        [SerializeField]
        [Tooltip("右边按钮")]
        private UIButton m_uiBtnPutOn;

        /// <summary>
        /// 右边上架文字
        /// </summary>
        [SerializeField]
        [Header("右边上架文字")]
        private UILabel right_puton;

        /// <summary>
        /// 左边按钮
        /// </summary>
        [SerializeField]
        [Tooltip("左边按钮")]
        private UIButton m_uiBtnCancel;
        /// <summary>
        /// 左边取消文字
        /// </summary>
        [SerializeField]
        [Header("左边取消文字")]
        private UILabel left_cancel;
        
        /// <summary>
        /// Raised to close the panel: on cancel of a new listing, after a successful sale and after
        /// a put-down.
        /// </summary>
        public Action EventCancel;

        /// <summary>
        /// 上架商品的资讯
        /// </summary>
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aResellItemInfo = null;

        /// <summary>
        /// 上架物品的信息
        /// </summary>
        private CItemBaseInfo m_aItem = null;
        private UiBlackMarketLogic m_iLogic = null;

        /// <summary>
        /// 建议售价
        /// </summary>
        private int m_nRecommendPrice = -1;

        /// <summary>
        /// 上一次的数量值
        /// </summary>
        private int m_nLastNumValue = 0;

        /// <summary>
        /// 上一次的价格值
        /// </summary>
        private int m_nLastPriceValue = 0;

        /// <summary>
        /// 总共金额
        /// </summary>
        private int _TotalMoney;
        /// <summary>
        /// The labels are refreshed only when the value changes, so a total equal to the stored
        /// one, including the initial 0, leaves them as they are.
        /// </summary>
        private int nTotalMoney
        {
            set
            {
                if (_TotalMoney != value)
                {
                    _TotalMoney = value;
                    if (m_uiLabelTotalMoney != null)
                    {
                        m_uiLabelTotalMoney.text = _TotalMoney.ToString();
                    }
                    if (m_uiLabelNeedPay != null)
                    {
                        m_uiLabelNeedPay.text = PutOnCost.ToString();
                    }
                }
            }
        }
        private int PutOnCost {
          get {
            // The fee is the configured tax times the total times 100, rounded up to a whole
            // number.
            return Mathf.CeilToInt(GameConfigData.Get().black_market_transaction_tax * _TotalMoney * 100);
          }
        }
        /// <summary>
        /// 是否在谈判中
        /// </summary>
        private bool bInReSellState = false;

        /// <summary>
        /// 出售价格
        /// </summary>
        private int nSoldPrice = 0;


        public void Init(CItemBaseInfo aItem, UiBlackMarketLogic iLogic, int nRecommandPrice)
        {
            base.Init();

            // On a null item or logic the method returns after base.Init, leaving earlier fields
            // and subscriptions as they were.
            if (aItem == null ||
                iLogic == null)
            {
                return;
            }
            m_iLogic = iLogic;
            m_aItem = aItem;
            m_aResellItemInfo = null;
            m_nRecommendPrice = nRecommandPrice;
            bInReSellState = false;
            nSoldPrice = 0;
            // A new listing starts at quantity 1.
            InitUi(1);
            AddCallBack();
        }

        public void Init(UiBlackMarketLogic.CBlackMarketItemInfo aItem, UiBlackMarketLogic iLogic, int nRecommandPrice)
        {
            base.Init();

            if (aItem == null ||
                iLogic == null)
            {
                return;
            }
            m_iLogic = iLogic;
            m_aItem = aItem.BaseItemInfo;
            m_aResellItemInfo = aItem;
            m_nRecommendPrice = nRecommandPrice;
            bInReSellState = true;
            nSoldPrice = aItem.m_nCurrPrice;
            // The relisted quantity is the listing's item count, or 1 when it carries no item
            // info; SetNum then pins the setter to that value.
            InitUi(aItem.m_aNormalItemInfo != null ? aItem.m_aNormalItemInfo.nCount : 1);
            AddCallBack();
        }


        void AddCallBack()
        {
            // Removing first keeps a single subscription to each event when Init is called again.
            RemoveCallBack();
            m_iLogic.EventSellItemResult += SellItemCallBack;
            m_iLogic.EventPutDownResult += PutDownCallBack;
        }

        void RemoveCallBack()
        {
            if (m_iLogic == null)
            {
                return;
            }
            m_iLogic.EventSellItemResult -= SellItemCallBack;
            m_iLogic.EventPutDownResult -= PutDownCallBack;
        }

        /// <summary>
        /// Reached through EventPutDownResult after the PutDownGood request made from the left
        /// button.
        /// </summary>
        void PutDownCallBack()
        {
            if (EventCancel != null)
            {
                EventCancel();
            }
        }

        void SellItemCallBack(UiBlackMarketLogic.EBlackSellItemReasonType eReason, UiBlackMarketLogic.CBlackMarketItemInfo aInfo)
        {
            // Results other than Success are ignored here, and the panel stays open.
            if (eReason == UiBlackMarketLogic.EBlackSellItemReasonType.Success)
            {
                UiBlackMarkeTipsLogic aLogic = new UiBlackMarkeTipsLogic();
                aLogic.Open();
                if (EventCancel != null)
                {
                    EventCancel();
                }
            }
        }

        void InitUi(int _num)
        {
            SetNum(_num);
            // New listings start at the recommended price, and relistings at the listing's current
            // price.
            if (!bInReSellState)
            {
                SetStartPrice(m_nRecommendPrice);
            }
            else
            {
                SetStartPrice(nSoldPrice);
            }

            if (m_uiLabelStartPricePercent)
            {
                // Until the price changes this label shows the recommended price; OnChangePrice
                // later replaces it with the percent text.
                m_uiLabelStartPricePercent.text = string.Format(CTools.GetTextByStrID(90090417), m_nRecommendPrice);
            }
            
            if (m_uiBtnInfo)
            {
                UIEventListener.Get(m_uiBtnInfo.gameObject).onClick = OnClickInfo;
            }

            if (m_uiBtnPutOn)
            {
                UIEventListener.Get(m_uiBtnPutOn.gameObject).onClick = OnClickRightBtn;
                // In the relisting state both buttons take different text IDs from a new listing.
                if (right_puton != null) right_puton.text = bInReSellState ? CTools.GetTextByStrID(90190122) : CTools.GetTextByStrID(90190123);
            }

            if (m_uiBtnCancel)
            {
                UIEventListener.Get(m_uiBtnCancel.gameObject).onClick = OnClickLeftBtn;
                if (left_cancel != null) left_cancel.text = bInReSellState ? CTools.GetTextByStrID(90190124) : CTools.GetTextByStrID(90090047);
            }
            
            if(m_maxnumbtn != null) {
              UIEventListener.Get(m_maxnumbtn).onClick = OnClickMaxNumBtn;
            }
        }

        /// <summary>
        /// 左边按钮点击以后的回调（取消闲置操作）
        /// </summary>
        /// <param name="go"></param>
        private void OnClickLeftBtn(GameObject go)
        {
            // For a new listing the left button just closes the panel. For a relisting it asks for
            // confirmation and then takes the listing down, and the panel closes when the put-down
            // result arrives.
            if (!bInReSellState)
            {
                if (EventCancel != null)
                {
                    EventCancel();
                }
                return;
            }
            if (m_iLogic != null && m_aResellItemInfo != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack eventSureQuit = () =>
                {
                    m_iLogic.PutDownGood(m_aResellItemInfo.m_strId);
                };

                UiMessageBoxLogic aBoxLogic = new UiMessageBoxLogic();
                aBoxLogic.OpenAskBox(90090227, eventSureQuit);
            }
        }

        /// <summary>
        /// 提交上架操作
        /// </summary>
        private void OnClickRightBtn(GameObject go)
        {
            UiMessageBoxLogic.DelegateBtnCallBack _cfmUpPutDelegate = () =>
           {
               // A new listing sends the item's uid, or null when it is empty, with an empty sell
               // id. A relisting sends a null uid with the listing's id.
               if (m_iLogic != null && m_aNumSetter != null && m_aStartPriceSetter != null)
               {
                   string nUid = null;
                   string strSellId = string.Empty;
                   if (!bInReSellState)
                   {
                       if (string.IsNullOrEmpty(m_aItem.strUid))
                       {
                           nUid = null;
                       }
                       else
                       {
                           nUid = m_aItem.strUid;
                       }
                   }
                   else
                   {
                       strSellId = m_aResellItemInfo.m_strId;
                   }
                   m_iLogic.SellItem(m_aItem.nModelId, nUid, m_aNumSetter.Value, m_aStartPriceSetter.Value, bInReSellState, strSellId);
               }
           };
            // When the player already holds MaxSellCount listings, a notice is shown instead of
            // the confirm box.
            if (m_iLogic.MySellItemList != null && m_iLogic.MySellItemList.Count >= m_iLogic.MaxSellCount)
            {
               m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090818), 0, true);
            }
            else
            {
                // Confirming the box runs the delegate above, which sends the sell request.
                m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(string.Format(CTools.GetTextByStrID(90090414), m_aItem.GetName()), _cfmUpPutDelegate);
            }
        }

        /// <summary>
        /// 打开帮助界面的说明
        /// </summary>
        /// <param name="goo"></param>
        private void OnClickInfo(GameObject goo)
        {
            UiCommenHelpDescLogic aLogic = new UiCommenHelpDescLogic();
            aLogic.Open("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarket_TipsWindow.prefab");
        }

        private void OnClickMaxNumBtn(GameObject go)
        {
          if (m_aNumSetter != null)
          {
            if(!bInReSellState) {
              // The maximum quantity is the smaller of the owned count and the configured sale
              // ceiling: 35 owned with a ceiling of 20 gives 20.
              m_aNumSetter.Value = Mathf.Min(m_aItem.nCount, GameConfigData.Get().saleceiling);
            }
            else {
              //谈判界面，点最大按钮的时候，出现提示
              OnKeepValue(true);
            }
          }
        }

        private void SetNum(int nNum)
        {
            if (m_aNumSetter)
            {
                if (!bInReSellState)
                {
                    if (m_aItem != null)
                    {
                        int nMaxValue = Mathf.Min(m_aItem.nCount, GameConfigData.Get().saleceiling);

                        m_aNumSetter.EventValueChanged = OnChangeNum;
                        // The setter runs from 1 to that maximum, and OnValueEdge shows a notice
                        // when the upper edge is hit.
                        m_aNumSetter.Init(nNum, 1, nMaxValue, false, OnValueEdge);
                    }

                }
                else
                {
                    m_aNumSetter.EventValueChanged = OnChangeNum;
                    // A relisting's quantity has its minimum and maximum equal to the current
                    // value, so it cannot change, and either edge shows the keep-value notice.
                    m_aNumSetter.Init(nNum, nNum, nNum, false, OnKeepValue);
                }
            }
        }

        private void OnKeepValue(bool bIsUpper)
        {
            m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190101), 0, true);
        }

        private void OnChangeNum(int nValue)
        {
            if (nValue != m_nLastNumValue)
            {
                // A change of quantity does not redo the percent label, which depends only on
                // the unit price.
                UpdateTotalMoney();
                m_nLastNumValue = nValue;
            }
        }

        private void OnValueEdge(bool bIsUpper)
        {
            // The lower edge, quantity 1, gives no notice.
            if (bIsUpper)
            {
                m_iLogic.MoudlePlay.ShowNotice(90096482);
            }
        }

        private void SetStartPrice(int nNum)
        {
            if (m_aStartPriceSetter)
            {
                m_aStartPriceSetter.EventValueChanged = OnChangePrice;
                // The price setter is bounded by MinPrice and MaxPrice, which read m_aItem and
                // m_nRecommendPrice, so both must be set before this call.
                m_aStartPriceSetter.Init(nNum, MinPrice, MaxPrice, false, OnPriceetterOver);
            }
        }

        private void OnPriceetterOver(bool bIsUpper)
        {
            if (m_iLogic != null)
            {
                // The upper edge and the lower edge each show their own notice.
                m_iLogic.MoudlePlay.ShowNotice(bIsUpper ? 90090221 : 90090220);
            }
        }


        private void OnChangePrice(int nValue)
        {
            if (m_nLastPriceValue != nValue)
            {
                // The last value is stored before SetSetterAddOnValue, which reads it to size the
                // step.
                m_nLastPriceValue = nValue;
                UpdateTotalMoney();
                UpdatePricePercentLabel();
                SetSetterAddOnValue();
            }
        }


        private void UpdateTotalMoney()
        {
            if (m_aStartPriceSetter != null && m_aNumSetter != null)
            {
                // The total is unit price times quantity: 120 times 5 gives 600, which the
                // nTotalMoney setter writes to the labels along with the fee.
                nTotalMoney = m_aStartPriceSetter.Value * m_aNumSetter.Value;
            }
        }

        private void UpdatePricePercentLabel()
        {
            if (m_uiLabelStartPricePercent)
            {
                // Without a positive recommended price the label is cleared, which also avoids
                // dividing by it.
                if (m_nRecommendPrice > 0)
                {

                    if (m_aStartPriceSetter && m_aNumSetter)
                    {
                        int nPercentResult = m_aStartPriceSetter.Value - m_nRecommendPrice;
                        if (nPercentResult >= 0)
                        {
                            // The percent is the price difference over the recommended price:
                            // price 120 and recommended 100
                            // give 20%.
                            m_uiLabelStartPricePercent.text = string.Format(CTools.GetTextByStrID(90090415), (nPercentResult / (float)m_nRecommendPrice).ToString("P0"));
                        }
                        else
                        {
                            // Below the recommendation the sign is flipped and the other text is
                            // used: price 80 with recommended 100 gives 20%. P0 rounds to a whole
                            // percent.
                            m_uiLabelStartPricePercent.text = string.Format(CTools.GetTextByStrID(90090416), (-(nPercentResult) / (float)m_nRecommendPrice).ToString("P0"));
                        }
                    }


                }
                else
                {
                    m_uiLabelStartPricePercent.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 一次加价幅度的最小百分比
        /// </summary>
        public float MinAddPercent
        {
            // raisepriceInt is read as a whole percent, so 5 gives 0.05.
            get { return GameConfigData.Get().raisepriceInt * 0.01f; }
        }

        /// <summary>
        /// 更新setter的步进
        /// </summary>
        private void SetSetterAddOnValue()
        {
            if (m_aStartPriceSetter)
            {
                // The step is the price times MinAddPercent, rounded up and at least 1: price 130
                // at 0.05 gives 7, and price 10 gives 1.
                m_aStartPriceSetter.m_nStepNum = (int)System.Math.Max(System.Math.Ceiling(m_nLastPriceValue * MinAddPercent), 1);
            }
        }

        public override void Release()
        {
            // Callbacks are removed before m_iLogic is cleared, since RemoveCallBack needs it.
            RemoveCallBack();
            m_aResellItemInfo = null;
            m_nRecommendPrice = -1;
            m_nLastPriceValue = 0;
            EventCancel = null;
            m_aItem = null;
            m_iLogic = null;
            bInReSellState = false;
            nSoldPrice = 0;
            base.Release();
        }

        /// <summary>
        /// 最低价格
        /// </summary>
        public int MinPrice
        {
            // gold_price acts as a percent of the recommended price, rounded up: 80 with
            // recommended 250 gives 200.
            get { return Mathf.CeilToInt(m_aItem.aModelData.gold_price * m_nRecommendPrice / 100f); }
        }

        /// <summary>
        /// 最高价格,取限定上限和高于
        /// </summary>
        public int MaxPrice
        {
            // gold_price_max is likewise a percent of the recommended price, rounded down and then
            // capped by maxoffer_bm: 150 with recommended 250 gives 375 unless the cap is lower.
            get { return Mathf.Min(GameConfigData.Get().maxoffer_bm, Mathf.FloorToInt(m_aItem.aModelData.gold_price_max / 100f * m_nRecommendPrice)); }
        }
    }
}
