/*
 * Draws one row of a black-market listing: item icon, current price, bidding and own-sale markers,
 * a favorite meter and a remaining-time countdown. Init stores the item and logic, fills the
 * widgets and starts a TimeCallBack tied to this panel that reruns UpdateRemainTime. That method
 * turns the seconds left into text, stops the panel's timers once the relevant times are over, and
 * calls EventTimeToFresh or EventDisplayTimeToEnd. The select toggle's onChange feeds
 * onChangeState, which raises EventSelectMe only when the toggle turns on. Release stops the
 * timers and drops the handlers so that a pooled panel can be reused.
 */
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System;
    using UnityEngine;

    public class UiBlackMarketGoodsPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("物品图标组件")]
        private UiCommonSmallItemPanel m_aItemPanel;
        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel m_aRemainTime;
        [SerializeField]
        [Tooltip("当前价")]
        private UILabel m_aCurrPrice;
        [SerializeField]
        [Tooltip("出价中")]
        private Transform m_aPricing;
        [SerializeField]
        [Tooltip("关注度精灵图")]
        private UISprite m_aFavoritePercentSpr;
        [SerializeField]
        [Tooltip("关注度按钮")]
        private UIButton m_aFavorite;
        [SerializeField]
        [Tooltip("单选组件")]
        private UIToggle m_aSelectToggle;
        [SerializeField]
        [Tooltip("出售中")]
        private Transform m_aMySelling;

        [SerializeField]
        [Tooltip("竞价冷却")]
        private UILabel m_aCoolingAuction;

        [SerializeField]
        [Tooltip("展示剩余时间")]
        UILabel m_aRemainDisplayTime;

        [SerializeField]
        [Tooltip("展示中图标")]
        private Transform m_aDisplayIcon;

        public DelegateOnSelectMe EventSelectMe;
        public DelegateOnTimeToFresh EventTimeToFresh;
        public DelegateOnDisplayTimeToEnd EventDisplayTimeToEnd;

        /// <summary>
        /// Public so that owners can read the item from the panel passed to EventSelectMe.
        /// </summary>
        public UiBlackMarketLogic.CBlackMarketItemInfo m_aItemInfo = null;
        private UiBlackMarketLogic m_iLogic = null;


        public void Init(UiBlackMarketLogic.CBlackMarketItemInfo aInfo, UiBlackMarketLogic iLogic, 
            DelegateOnSelectMe eventSelectMe, bool bFavoriteMode, 
            DelegateOnTimeToFresh eventTimeToFresh = null, DelegateOnDisplayTimeToEnd eventDisplayTimeToEnd = null,
            E_BlackMarketType eMarketType = E_BlackMarketType.Taobao)
        {
            // With a null item or a null logic the panel is left untouched.
            if (aInfo == null || iLogic == null)
            {
                return;
            }
            // The display widgets start hidden. UpdateRemainTime shows them while display time
            // remains.
            CommonDesigner.SetObjectVisable(m_aDisplayIcon, false);
            CommonDesigner.SetObjectVisable(m_aRemainDisplayTime, false);

            m_aItemInfo = aInfo;
            m_iLogic = iLogic;
            if (m_aItemPanel)
            {
                m_aItemPanel.UiLogic = UiLogic;
                m_aItemPanel.SetData(aInfo);
                m_aItemPanel.AddClickEvent(iLogic.MoudlePlay, iLogic);
            }
            // This first pass runs before the event handlers are stored at the end of Init. It
            // therefore calls the handlers left from an earlier Init, or none after Release or on
            // a new panel.
            UpdateRemainTime(eMarketType, bFavoriteMode);
            TimeCallBack.DelegateNormalCallBack aCallBack = new TimeCallBack.DelegateNormalCallBack(
                (nv) => 
                {
                    UpdateRemainTime(eMarketType, bFavoriteMode);
                }
            );
            // Stopping this panel's timers first keeps a reused panel from running more than one
            // countdown.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 1f, aCallBack, TimeCallBack.E_Style.E_Style_Once);

            if (m_aCurrPrice)
            {
                m_aCurrPrice.text = m_aItemInfo.m_nCurrPrice.ToString();
            }
            if (m_aPricing)
            {
                m_aPricing.gameObject.SetActive(m_aItemInfo.m_bPricing);
            }
            if (m_aFavoritePercentSpr)
            {
                m_aFavoritePercentSpr.type = UIBasicSprite.Type.Filled;
                m_aFavoritePercentSpr.fillDirection = UIBasicSprite.FillDirection.Vertical;
                // Float division gives the fill ratio: 30 favorites with followfull 100 fill 0.3,
                // where integer division would give 0.
                m_aFavoritePercentSpr.fillAmount = (float)m_aItemInfo.m_nFavoriteTime / (float)GameConfigData.Get().followfull;
            }
            if (m_aFavorite)
            {
                UIEventListener.Get(m_aFavorite.gameObject).onClick = OnClickFavorite;
            }
            if (m_aSelectToggle)
            {
                // The toggle is cleared before the listener is added.
                m_aSelectToggle.value = false;
                EventDelegate.Add(m_aSelectToggle.onChange, onChangeState);
            }
            if (m_aMySelling)
            {
                // An own listing shows the selling marker only when it is not on display.
                m_aMySelling.gameObject.SetActive(m_aItemInfo.m_bIsMySell && !m_aItemInfo.IsDisplay);
            }
            EventSelectMe = eventSelectMe;
            EventTimeToFresh = eventTimeToFresh;
            EventDisplayTimeToEnd = eventDisplayTimeToEnd;
            base.Init();
        }

        public override void Release()
        {
            if (m_aSelectToggle)
            {
                m_aSelectToggle.Set(false);
            }   
            TimeCallBack.StopAllSelf(this);
            EventSelectMe = null;
            EventTimeToFresh = null;
            EventDisplayTimeToEnd = null;
            CommonDesigner.SetObjectVisable(m_aDisplayIcon, false);
            CommonDesigner.SetObjectVisable(m_aRemainDisplayTime, false);
            base.Release();
        }

        /// <summary>
        /// Switching an off toggle on raises onChange, which already calls onChangeState. The early
        /// return therefore avoids a second EventSelectMe.
        /// </summary>
        public void DirectSelectMe()
        {
            if (m_aSelectToggle)
            {
                if (!m_aSelectToggle.value)
                {
                    m_aSelectToggle.value = true;
                    return;
                }
            }
            // Reached when the toggle is already on or unassigned. Without a toggle, onChangeState
            // does nothing.
            onChangeState();
        }

        public void DirectDeselectMe()
        {
            m_aSelectToggle.value = false;
        }
        void onChangeState()
        {
            if (m_aSelectToggle && m_aSelectToggle.value)
            {
                if (EventSelectMe != null)
                {
                    EventSelectMe(this);
                }
            }
        }

        public void ResetToggleState()
        {
            if (m_aSelectToggle != null)
            {
                m_aSelectToggle.Set(false);
            }
        }

        void OnClickFavorite(GameObject go)
        {
            if (m_iLogic != null && m_iLogic.MoudlePlay != null)
            {
                m_iLogic.MoudlePlay.ShowNotice(
                    string.Format(CTools.GetTextByStrID(90090408), m_aItemInfo.m_nFavoriteTime), 0, true);
            }
        }

        private void UpdateRemainTime(E_BlackMarketType eMarketType = E_BlackMarketType.Taobao, 
            bool bFavoriteMode = false)
        {
            if (m_aItemInfo != null)
            {
                // Both sides are in seconds, because the tick count is divided by 1000 before it
                // is subtracted from m_nEndTime.
                int iCurTime = CTools.TickCount() / 1000;
                int iLeftTime = m_aItemInfo.m_nEndTime - iCurTime;
                
                // Seconds until m_nBeginTime on server time. For example, a begin time of 1000 at
                // server time 400 leaves 600 seconds of display.
                int iDisplayLeftTime = (int)(m_aItemInfo.m_nBeginTime - CGameMaster.Instance.CurServerTime);
                string sRemainTime = string.Empty;

                // Whole units round down: 90000 s shows 1 day, 7200 s shows 2 hours and 3599 s
                // shows 59 minutes. Anything from 1 to 60 s shows a fixed text.
                if (iLeftTime > 60 * 60 * 24)
                {
                    sRemainTime = string.Format(CTools.GetTextByStrID(90090409), iLeftTime / (60 * 60 * 24));
                }
                else if (iLeftTime > 60 * 60)
                {
                    sRemainTime = string.Format(CTools.GetTextByStrID(90090410), iLeftTime / (60 * 60));
                }
                else if (iLeftTime > 60)
                {
                    sRemainTime = string.Format(CTools.GetTextByStrID(90090411), iLeftTime / 60);
                }
                else if (iLeftTime > 0)
                {
                    sRemainTime = CTools.GetTextByStrID(90090412);
                }
                else
                {
                    // At zero or below, the ended text shows and EventTimeToFresh fires on this
                    // pass.
                    sRemainTime = CTools.GetTextByStrID(90090413);
                    if (EventTimeToFresh != null)
                    {
                        EventTimeToFresh();
                    }
                }

                if (m_aRemainTime)
                {
                    m_aRemainTime.text = sRemainTime;
                }

                // In the display market or in favorite mode, the timers keep running until both
                // the display time and the sale time are over.
                if (eMarketType == E_BlackMarketType.DisplayType || bFavoriteMode)
                {
                    if (iDisplayLeftTime <= 0 && iLeftTime <= 0)
                    {
                        TimeCallBack.StopAllSelf(this);
                    }

                    
                    CommonDesigner.SetObjectVisable(m_aDisplayIcon, iDisplayLeftTime > 0);
                    CommonDesigner.SetObjectVisable(m_aRemainDisplayTime, iDisplayLeftTime > 0);

                    if (iDisplayLeftTime <= 0)
                    {
                        // Raised on each pass in which the display time is not positive.
                        if (EventDisplayTimeToEnd != null)
                        {
                            EventDisplayTimeToEnd();
                        }
                    }
                    else if (m_aRemainDisplayTime != null)
                    {

                        // The countdown helper takes milliseconds, so 600 s is passed as 600000.
                        m_aRemainDisplayTime.text = CTools.GetTextByStrID(90200038, CTools.Get00_00_00TimeFormat(iDisplayLeftTime * 1000));
                    }
                }
                else
                {
                    // Other markets stop once the sale time ends and never show the display
                    // widgets.
                    if (iLeftTime <= 0)
                    {
                        TimeCallBack.StopAllSelf(this);
                    }

                    CommonDesigner.SetObjectVisable(m_aDisplayIcon, false);
                    CommonDesigner.SetObjectVisable(m_aRemainDisplayTime, false);
                }
            }
        }

        /// <summary>
        /// Raised by UpdateRemainTime when the sale time reaches zero.
        /// </summary>
        public delegate void DelegateOnTimeToFresh();
        public delegate void DelegateOnSelectMe(UiBlackMarketGoodsPanel aPanel);
        public delegate void DelegateOnDisplayTimeToEnd();
    }
}
