/*
 * Drives a marriage-anniversary panel with two parts: a weekly free-reward slot and a paid gift
 * slot that shows either a day gift or a month gift. Init casts the UI logic and subscribes to the
 * marriage logic's weekly-refresh event, and Release removes that subscription. ShowFinished and
 * the same event both rebuild the two slots from the logic's info objects. The paid slot runs a
 * one-second repeating timer that counts down to the gift's end time. A click on the weekly slot
 * sends a claim request or shows a wait notice, and a click on the gift slot opens the gift view
 * for the active gift's model id.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMarriageMemorialDayDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("周纪念Root")]
        private GameObject m_uiWeekendRoot;
        [SerializeField]
        [Header("特惠Root")]
        private GameObject m_uiMonthRoot;
        [SerializeField]
        [Header("周纪念按钮")]
        private GameObject m_uiWeekendBtn;
        [SerializeField]
        [Header("特惠按钮")]
        private GameObject m_uiMonthBtn;
        [SerializeField]
        [Header("周纪念Item")]
        private UiCommonSmallItemPanel m_weekendItemPanel;
        [SerializeField]
        [Header("特惠Item")]
        private UiCommonSmallItemPanel m_monthItemPanel;
        [SerializeField]
        [Header("周纪念倒计时")]
        private UILabel m_weekendTimeDownLabel;
        [SerializeField]
        [Header("特惠倒计时")]
        private UILabel m_monthItemTimeDownLabel;
        [SerializeField]
        [Header("可领取特效")]
        private GameObject m_uiEffObj;

        /// <summary>
        /// Set in Init from UiLogic; every other method dereferences it, so Init must run before
        /// ShowFinished or Release.
        /// </summary>
        private UiMarriageMemorialDayLogic m_iLogic;
        /// <summary>
        /// Model id sent with the weekly claim request; captured on show and again after each
        /// weekly refresh.
        /// </summary>
        private int curModelId = 0;
        /// <summary>
        /// Passed as the last argument of the weekly claim request; only Release writes it,
        /// resetting it to 0.
        /// </summary>
        private int getNum = 0;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiMarriageMemorialDayLogic;
            // Paired with the unsubscribe in Release; without it the handler would keep rebuilding
            // a released panel.
            m_iLogic.MarriageLogic.EventRefreshMarrySouvenirWeek += RefreshMarrySouvenirWeek;
        }

        public override void Release()
        {
            curModelId = 0;
            getNum = 0;
            // Turns the claimable effect off so a reused panel does not start with it showing.
            if (m_uiEffObj != null)
            {
                UiEffectLoadPanel load = m_uiEffObj.GetComponent<UiEffectLoadPanel>();
                if (load != null)
                {
                    load.SetActive(false);
                }
                m_uiEffObj.gameObject.SetActive(false);
            }
            m_iLogic.MarriageLogic.EventRefreshMarrySouvenirWeek -= RefreshMarrySouvenirWeek;
            base.Release();
        }

        public override void ShowFinished()
        {
            // Captured before the slots are built so the weekly claim uses the model id the info
            // held when the panel appeared.
            curModelId = m_iLogic.MarriageMemorialDayInfo.ModelId;
            base.ShowFinished();
            ShowWeekItem();
            ShowGiftItem();
        }

        /// <summary>
        /// Chooses the paid slot's content from the day info's gift type: None hides the root,
        /// DayGift reads the day info's week data and buy count, and MonthGift reads the month
        /// logic's info. The overloads below may hide the root again when the gift is used up, and
        /// RefreshGiftLabel starts the countdown. When the day info is null, nothing changes.
        /// </summary>
        void ShowGiftItem()
        {
            if (m_iLogic.MarriageMemorialDayInfo != null)
            {
                int cnt = 0;
                switch (m_iLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType)
                {
                    case MarriageMemorialGiftType.None:
                        CTools.SetActive(m_uiMonthRoot, false);
                        break;
                    case MarriageMemorialGiftType.DayGift:
                        CTools.SetActive(m_uiMonthRoot, true);                        
                        cnt = m_iLogic.MarriageMemorialDayInfo.SouvenirDayBuyNum;
                        ShowGiftItem(m_iLogic.MarriageMemorialDayInfo.MarryWeekData, cnt);
                        RefreshGiftLabel(MarriageMemorialGiftType.DayGift);
                        break;
                    case MarriageMemorialGiftType.MonthGift:
                        CTools.SetActive(m_uiMonthRoot, true);
                        cnt = m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.SouvenirDayBuyNum;
                        ShowGiftItem(m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.MarryMonthData, cnt);
                        RefreshGiftLabel(MarriageMemorialGiftType.MonthGift);
                        break;
                }
            }
                
        }

        /// <summary>
        /// Day-gift variant: the slot is hidden when gift_num equals the day buy count. Otherwise
        /// SetData gets gift_num minus cnt as its second argument, e.g. 3 allowed and 1 bought
        /// gives 2. Init and AddClickEvent run on every call.
        /// </summary>
        void ShowGiftItem(MarryGiftBoxWeekData marryGiftData, int cnt)
        {
            if (marryGiftData != null && m_monthItemPanel != null)
            {
                if (marryGiftData.gift_num == m_iLogic.MarriageMemorialDayInfo.SouvenirDayBuyNum)
                {
                    CTools.SetActive(m_uiMonthRoot, false);
                    return;
                }
                CTools.SetActive(m_uiMonthRoot, true);
                m_monthItemPanel.gameObject.SetActive(true);
                m_monthItemPanel.UiLogic = m_iLogic;
                m_monthItemPanel.Init();
                // Reads gift_num from the day info's week data; in the DayGift call this is the
                // same object as the parameter.
                int buyID = m_iLogic.MarriageMemorialDayInfo.MarryWeekData.gift_num - cnt;
                m_monthItemPanel.SetData(marryGiftData.gift_pay, buyID);
                m_monthItemPanel.AddClickEvent(OnClickMonthBtn);
            }
        }

        /// <summary>
        /// Month-gift variant with the same used-up check, against the month info's buy count; e.g.
        /// gift_num 5 and cnt 2 passes 3 to SetData.
        /// </summary>
        void ShowGiftItem(MarryGiftBoxMonthData marryGiftData, int cnt)
        {
            if (marryGiftData != null && m_monthItemPanel != null)
            {
                if (marryGiftData.gift_num == m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.SouvenirDayBuyNum)
                {
                    CTools.SetActive(m_uiMonthRoot, false);
                    return;
                }
                CTools.SetActive(m_uiMonthRoot, true);
                m_monthItemPanel.gameObject.SetActive(true);
                m_monthItemPanel.UiLogic = m_iLogic;
                m_monthItemPanel.Init();
                int buyID = marryGiftData.gift_num - cnt;
                m_monthItemPanel.SetData(marryGiftData.gift_pay, buyID);
                m_monthItemPanel.AddClickEvent(OnClickMonthBtn);
            }
        }

        /// <summary>
        /// Restarts the countdown for the given gift type. Stopping this owner's timers first keeps
        /// repeated refreshes from stacking callbacks. The immediate RefreshTime call hides the
        /// label and stops the timers if the time is already up. The label is then written from the
        /// chosen end time and the repeating timer started.
        /// </summary>
        void RefreshGiftLabel(MarriageMemorialGiftType _type)
        {
            TimeCallBack.StopAllSelf(this);
            RefreshTime(null);
            long time = 0;

            if (_type == MarriageMemorialGiftType.MonthGift)
            {
                time = m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.MonthDaySurPlus;
            }
            else if (_type == MarriageMemorialGiftType.DayGift)
            {
                time = m_iLogic.MarriageMemorialDayInfo.MonthDaySurPlus;
            }
            
            if (m_monthItemTimeDownLabel != null)
            {
                CommonDesigner.SetObjectVisable(m_monthItemTimeDownLabel, true);
                // End times are in milliseconds while CurServerTime is scaled by 1000, so it
                // counts seconds; e.g. an end time 125,000 ms past now shows 125 seconds.
                long distance = time - CGameMaster.Instance.CurServerTime * 1000;
                m_monthItemTimeDownLabel.text = CTools.Get00_00TimeFormatBySeconds((int)(distance / 1000));
            }
            // Repeats every second, each tick calling RefreshTime.
            TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary>
        /// Timer tick that re-reads the end time from whichever info matches the current gift type,
        /// so a type change between ticks is picked up. Once the end time has passed, it stops
        /// every timer owned by this panel and hides the label. Otherwise it writes the remaining
        /// whole seconds.
        /// </summary>
        void RefreshTime(object iTarget)
        {
            long time = 0;
            if (m_iLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.MonthGift)
            {
                time = m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.MonthDaySurPlus;
            }
            else if (m_iLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.DayGift)
            {
                time = m_iLogic.MarriageMemorialDayInfo.MonthDaySurPlus;
            }

            long distance = time - CGameMaster.Instance.CurServerTime * 1000;
            if (distance < 0)
            {
                distance = 0;
                TimeCallBack.StopAllSelf(this);
                CommonDesigner.SetObjectVisable(m_monthItemTimeDownLabel, false);
                return;
            }
            else if (m_monthItemTimeDownLabel != null)
            {
                CommonDesigner.SetObjectVisable(m_monthItemTimeDownLabel, true);
                m_monthItemTimeDownLabel.text = CTools.Get00_00TimeFormatBySeconds((int)(distance / 1000));
            }
        }

        /// <summary>
        /// Rebuilds the weekly slot. It hides the claimable effect, fills the item panel from the
        /// week gift row found by the info's reward id, and hooks the click. It then updates the
        /// wait label and shows the effect again if the reward can be claimed.
        /// </summary>
        void ShowWeekItem()
        {
            if (m_uiEffObj != null)
            {
                m_uiEffObj.gameObject.SetActive(false);
            }
            if (m_weekendItemPanel != null)
            {
                m_weekendItemPanel.gameObject.SetActive(true);
                m_weekendItemPanel.UiLogic = m_iLogic;
                m_weekendItemPanel.Init();
                int rewardId = m_iLogic.MarriageMemorialDayInfo.RewardId;
                MarryGiftBoxWeekData marryGiftData = null;
                // An unknown reward id leaves the panel without item data, but it is still given
                // the click handler.
                if(LiteExtra.AData<MarryGiftBoxWeekData>.Dict.TryGetValue(rewardId, out marryGiftData))
                {
                    // SetData is called once per free entry, always on the same single panel.
                    for (int i = 0; i < marryGiftData.ltGiftFree.Count; ++i)
                    {
                        m_weekendItemPanel.SetData(marryGiftData.ltGiftFree[i].nID, marryGiftData.ltGiftFree[i].nValue);
                    }
                }
                m_weekendItemPanel.AddClickEvent(OnClickWeekendBtn);
            }
            ShowWeekDayLabel();
            ShowCanGetEff();
        }

        /// <summary>
        /// A DayRewardState of 1 is the only state that turns the effect on; other states leave it
        /// hidden as ShowWeekItem left it.
        /// </summary>
        void ShowCanGetEff()
        {
            if (m_iLogic.MarriageMemorialDayInfo.DayRewardState == 1)
            {
                UiEffectLoadPanel load = m_uiEffObj.GetComponent<UiEffectLoadPanel>();
                if (load != null)
                {
                    load.SetActive(true);                    
                }
                m_uiEffObj.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the label when SurPlusWeekDay is 0. State 1 shows a fixed text. Otherwise it shows
        /// the days still to wait, counting a started day as a whole one. 86400000 is one day in
        /// milliseconds, so 90,000,000 ms left gives 1 + 1 = 2, and a passed time clamps to 0 and
        /// still shows 1.
        /// </summary>
        void ShowWeekDayLabel()
        {
            long time = m_iLogic.MarriageMemorialDayInfo.SurPlusWeekDay;
            CommonDesigner.SetObjectVisable(m_weekendTimeDownLabel, time != 0);
            if (time != 0)
            {
                if (m_iLogic.MarriageMemorialDayInfo.DayRewardState == 1)
                {
                    SetLabelText(m_weekendTimeDownLabel, CTools.GetTextByStrID(90161933));
                    return;                    
                }
                int distance = (int)(time - CGameMaster.Instance.CurServerTime * 1000);
                distance = Mathf.Max(distance, 0);
                int waitDays = distance / 86400000 + 1;
                SetLabelText(m_weekendTimeDownLabel, CTools.GetTextByStrID(90200871, waitDays));
            }
        }

        /// <summary>
        /// Handler for the weekly-refresh event; rebuilds both slots, then stores the new model id
        /// for the next claim.
        /// </summary>
        void RefreshMarrySouvenirWeek()
        {
            ShowWeekItem();
            ShowGiftItem();
            curModelId = m_iLogic.MarriageMemorialDayInfo.ModelId;
        }

        /// <summary>
        /// State 1 sends the claim with the stored model id; any other state shows a notice with
        /// the same day count that ShowWeekDayLabel computes.
        /// </summary>
        void OnClickWeekendBtn(UiCommonSmallItemPanel panel)
        {
            if (m_iLogic.MarriageMemorialDayInfo.DayRewardState == 1)
            {
                m_iLogic.MarriageLogic.SendMarrySouvenirDayGetGift2613(curModelId, 1, getNum);
            }
            else 
            {
                long time = m_iLogic.MarriageMemorialDayInfo.SurPlusWeekDay;
                int distance = (int)(time - CGameMaster.Instance.CurServerTime * 1000);
                distance = Mathf.Max(distance, 0);
                int waitDays = distance / 86400000 + 1;
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90200871, waitDays));
            }
            
        }

        /// <summary>
        /// Picks the model id of the active gift type and opens the gift view with it; with type
        /// None the id stays 0.
        /// </summary>
        void OnClickMonthBtn(UiCommonSmallItemPanel panel)
        {
            int id = 0;
            if (m_iLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.MonthGift)
            {
                id = m_iLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.ModelId;
            }
            else if (m_iLogic.MarriageMemorialDayInfo.MarriageMemorialGiftType == MarriageMemorialGiftType.DayGift)
            {
                id = m_iLogic.MarriageMemorialDayInfo.ModelId;
            }
            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.OpenMarriageMemorialDayGiftLogic(id);
        }

        /// <summary>
        /// Public click callback type that passes a shop item info.
        /// </summary>
        public delegate void DelegateClick(CShopItemInfoBase aShopItemInfo);
        public DelegateClick EventClick;
    }
}
