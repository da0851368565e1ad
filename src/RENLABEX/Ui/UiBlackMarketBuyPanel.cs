/*
 * Dialog for buying a black-market item at its fixed price. Init stores the item and logic,
 * subscribes to the logic's item-refresh and price-result events, draws the UI and requests fresh
 * item info. Each refresh redraws the UI and restarts a looping timer, which closes the panel when
 * the sale ends and re-requests info near the end. Buying goes through a confirmation box, a gold
 * check and a fixed-price message to the server, and a matching server result closes the panel
 * through EventCloseMe. Release detaches the handlers and stops the timer.
 */
using System;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;

///////////////////////////////////////////////////////////////////
//
// purpose : 购买出售面板
//
///////////////////////////////////////////////////////////////////
namespace RENLABEX.Ui
{
    public class UiBlackMarketBuyPanel : NGUIPanelBase
    {
        #region SerializeField

        [SerializeField, Tooltip("单价")]
        private UILabel m_uiLabelCurrPrice;

        [SerializeField, Tooltip("总价")]
        private UILabel m_uiLabelFixedPrice;

        [SerializeField, Tooltip("设置数量组件")]
        private UiValueSetter m_aValueSetter;

        [SerializeField, Tooltip("最大数量按钮")]
        private GameObject m_maxnumbtn;

        [SerializeField, Tooltip("出价")]
        private UIButton m_uiBtnBuy;

        #endregion

        #region Method
        /// <summary>
        /// The panel never closes itself; CloseMe only raises this event, so the owner must
        /// subscribe to remove the panel.
        /// </summary>
        public System.Action EventCloseMe;
        /// <summary>
        /// 初始化列表
        /// </summary>
        public void Init(UiBlackMarketLogic.CBlackMarketItemInfo aInfo, UiBlackMarketLogic iLogic)
        {
            base.Init();

            // With a missing item or logic, Init returns after base.Init without subscribing,
            // drawing or requesting anything.
            if (aInfo == null || iLogic == null)
            {
                return;
            }

            m_iLogic = iLogic;

            m_aBlackItem = aInfo;

            m_iLogic.EventItemFresh -= this.UpdateUi;
            m_iLogic.EventItemFresh += this.UpdateUi;

            // These two are likewise removed before adding, and again in Release.
            m_iLogic.EventOfferPriceResult -= OffetPriceCallBack;
            m_iLogic.EventOfferPriceResult += OffetPriceCallBack;
            m_iLogic.EventBuyFixedPriceResult -= FixedPriceCallBack;
            m_iLogic.EventBuyFixedPriceResult += FixedPriceCallBack;

            // 默认是无请求过
            m_nLastFreshTime = CTools.TickCount() / 1000;

            // The first draw uses the data already held; the request below brings a refresh
            // through EventItemFresh.
            UpdateUi();

            // This is the request m_nLastFreshTime was just stamped for, so the timer waits at
            // least 10 TickCount()/1000 units before its own re-request.
            m_iLogic.GetSaleItemBaseInfo(aInfo.m_strId);
        }

        #endregion

        private void FixedPriceCallBack(string strId,
            bool bSuccess, UiBlackMarketLogic.EPriceReasonType eReasonType, int nCurrPrice)
        {
            // Closes only for this item and only when the reason is EPriceReasonType_None; any
            // other reason leaves the panel open.
            if (m_aBlackItem != null
                && strId == m_aBlackItem.m_strId
                && eReasonType == UiBlackMarketLogic.EPriceReasonType.EPriceReasonType_None)
            {
                CloseMe();
            }
        }

        private void OffetPriceCallBack(string strId,
            bool bSuccess, UiBlackMarketLogic.EPriceReasonType eReasonType, int nCurrPrice)
        {
            // Any result for this item closes the panel, whatever bSuccess or the reason.
            if (m_aBlackItem != null && strId == m_aBlackItem.m_strId)
            {
                CloseMe();
            }
        }

        private void UpdateUi()
        {
            // Runs on Init and on every EventItemFresh; an item no longer on sale shows a notice
            // and closes the panel instead of drawing.
            if (m_aBlackItem != null && !m_aBlackItem.m_bOnSale)
            {
                m_iLogic.MoudlePlay.ShowNotice(90090421, 0);

                CloseMe();

                return;
            }

            // 设置单价
            if (m_uiLabelCurrPrice)
            {
                m_uiLabelCurrPrice.text = m_aBlackItem.m_nCurrPrice.ToString();
            }

            if (m_aValueSetter)
            {
                m_aValueSetter.EventValueChanged = OnValueChanged;
                // Passes 1, 1 and the stack count to the setter, using 1 as the count when there
                // is no normal-item info, plus OnValueEdge, which reports reaching the upper or
                // lower bound.
                m_aValueSetter.Init(1, 1, m_aBlackItem.m_aNormalItemInfo != null ? m_aBlackItem.m_aNormalItemInfo.nCount : 1, false, OnValueEdge);
            }

            if (m_uiBtnBuy)
            {
                UIEventListener.Get(m_uiBtnBuy.gameObject).onClick = OnClickBuy;
            }

            if (m_maxnumbtn != null)
            {
                UIEventListener.Get(m_maxnumbtn).onClick = OnClickMaxNumBtn;
            }

            // This panel's timers are stopped first so repeated refreshes do not stack loops;
            // TimeUpdateUi runs once now, then on each tick.
            TimeCallBack.StopAllSelf(this);
            TimeUpdateUi(null);
            TimeCallBack.BeginForNormalCallBack(this, 1, TimeUpdateUi, TimeCallBack.E_Style.Loop);
        }

        private void OnClickMaxNumBtn(GameObject go)
        {
            //最大购买数量是可购买数量
            if (m_aValueSetter != null)
            {
                // Sets the count to the whole stack, or to 1 for an item without normal-item info,
                // the same upper value given to the setter.
                m_aValueSetter.Value = m_aBlackItem.m_aNormalItemInfo != null ? m_aBlackItem.m_aNormalItemInfo.nCount : 1;
            }
        }

        private void OnClickBuy(GameObject go)
        {
            if (m_aBlackItem != null && m_aValueSetter != null)
            {
                // Runs only when the confirmation box is accepted, so the gold check uses the
                // balance and count at that moment.
                UiMessageBoxLogic.DelegateBtnCallBack call = () =>
                {
                    int nHuangJinNum = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold);
                    int nCount = 1;
                    if (m_aValueSetter != null)
                    {
                        nCount = m_aValueSetter.Value;
                    }
                    // Total cost is price times count: at price 120 and count 3 it is 360, so a
                    // gold balance of 300 opens exchange or recharge for 360 instead of sending.
                    if (nHuangJinNum < m_aBlackItem.m_nCurrPrice * nCount)
                    {
                        m_iLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, m_aBlackItem.m_nCurrPrice * nCount, false);
                        return;
                    }
                    else
                    {
                        message.CBlackMarketBuyWithFixedPriceMsg198 msg = new message.CBlackMarketBuyWithFixedPriceMsg198();
                        msg.id = m_aBlackItem.m_strId;
                        if (m_aValueSetter != null)
                        {
                            msg.num = m_aValueSetter.Value;
                        }
                        else
                        {
                            msg.num = 1;
                        }
                        // The message carries the unit price that was shown, not the total.
                        msg.price = m_aBlackItem.m_nCurrPrice;
                        ATPackage.Instance.SendToServer(msg, m_iLogic.MoudlePlay.Master.NetGame, null);
                    }
                    return;
                };

                UiMessageBoxLogic logic = new UiMessageBoxLogic();

                string strContent = string.Empty;

                if (m_uiLabelFixedPrice != null)
                {
                    // The confirmation text is built from the total-price label, which
                    // OnValueChanged keeps at price times count.
                    strContent = CTools.GetTextByStrID(90090226, m_uiLabelFixedPrice.text);
                }

                logic.OpenAskBox(strContent, call);
            }
        }

        private void OnValueChanged(int nValue)
        {
            //更改价格文本
            if (m_uiLabelFixedPrice)
            {
                // For example, price 120 with count 4 shows 480.
                m_uiLabelFixedPrice.text = (m_aBlackItem.m_nCurrPrice * nValue).ToString();
            }
        }

        private void OnValueEdge(bool bIsUpper)
        {
            if (bIsUpper)
            {
                m_iLogic.MoudlePlay.ShowNotice(90094289, 0);
            }
            else
            {
                m_iLogic.MoudlePlay.ShowNotice(90094288, 0);
            }
        }

        #region Privates

        #region Datas
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aBlackItem;
        private UiBlackMarketLogic m_iLogic;
        private int m_nLastFreshTime;


        private int StartPrice
        {
            get
            {
                if (m_aBlackItem != null)
                {
                    return m_aBlackItem.m_nCurrPrice + MinAddValue;
                }

                return 0;
            }
        }

        public float MinAddPercent
        {
            // raisepriceInt is read as a percentage, so 5 becomes 0.05.
            get { return (float)(GameConfigData.Get().raisepriceInt * .01f); }
        }

        public int MinAddValue
        {
            // Rounds the raise up and never below 1: price 130 at 5% gives 6.5, which becomes 7;
            // price 10 gives 0.5, which becomes 1.
            get { return (int)Math.Max(Math.Ceiling(m_aBlackItem.m_nCurrPrice * MinAddPercent), 1); }
        }
        #endregion

        #region Mothods

        /// <summary>
        /// 点击信息键
        /// </summary>
        private void ShowInfo(GameObject go)
        {
            UiCommenHelpDescLogic iLogic = new UiCommenHelpDescLogic();
            iLogic.Open("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/ui_BlackMarket_TipsWindow.prefab");
        }
        /// <summary>
        /// 时间刷新,物品不存在，关闭界面
        /// </summary>
        /// <param name="iTarget"></param>
        private void TimeUpdateUi(object iTarget)
        {
            int nCurrTemp = CTools.TickCount() / 1000;

            int nLastDiff = nCurrTemp - m_nLastFreshTime;

            // Remaining time is the item's m_nEndTime minus the current TickCount()/1000 value; at
            // zero or below, the timer stops and the panel closes.
            int nLeftTime = m_aBlackItem.m_nEndTime - nCurrTemp;
            if (nLeftTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);

                CloseMe();

                return;
            }
            else if (m_aBlackItem != null && nLeftTime <= 60 && nLastDiff >= 10)
            {
                m_nLastFreshTime = nCurrTemp;

                m_iLogic.GetSaleItemBaseInfo(new string[] { m_aBlackItem.m_strId });
            }
        }

        #endregion

        #endregion

        private void CloseMe()
        {
            if (EventCloseMe != null)
            {
                EventCloseMe();

            }
        }

        public override void Release()
        {
            // Detaches the three handlers Init attached, so the logic stops calling into this
            // released panel, then stops its timers.
            m_iLogic.EventItemFresh -= this.UpdateUi;
            m_iLogic.EventOfferPriceResult -= OffetPriceCallBack;
            m_iLogic.EventBuyFixedPriceResult -= FixedPriceCallBack;

            TimeCallBack.StopAllSelf(this);

            EventCloseMe = null;

            base.Release();
        }
    }
}
