/*
 * Runs the pet draw screen, which has a low tier and a high tier, each with a single-draw and a
 * ten-draw button, a costs display and an archive button. Init hooks the logic's events and
 * ShowFinished fills icons, costs and click handlers. RefreshPetJqueryrotate, raised by the pet
 * logic or by item updates, marks each tier's single draw as paid, counting down or free. While
 * any countdown runs, a repeating 0.2 second timer updates it. When the logic reports a draw,
 * ObtainDrawCardAward plays the tier's effect and blocks the page with a collider, then asks the
 * logic to show the reward once the effect time ends or the player clicks. Release stops both
 * timers and unhooks the events.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Inspector-bound widgets for both tiers, the red points, switches and effects; any of them
	/// may be left empty, and most uses check for null first.
	/// </summary>
	public class UiPetDrawCardDesigner : NGUIDesignerBase
	{
        //低级抽卡图片1次
        [SerializeField,TooltipAttribute("低级抽卡图片1次")]
        UISprite m_uiLosDrawCardIcon1;
        //低级抽卡图片1次消耗的钱
        [SerializeField,TooltipAttribute("低级抽卡图片1次消耗的钱")]
        UILabel m_uiLosDrawCardOneMoneyNum;
        //低级抽卡免费时间的文字
        [SerializeField,TooltipAttribute("低级抽卡免费时间的文字")]
        UILabel m_uiLosDrawCardGratisTime;
        //低级抽卡图片10次
        [SerializeField,TooltipAttribute("低级抽卡图片10次")]
        UISprite m_uiLosDrawCardIcon2;
        //低级抽卡图片10次消耗的钱
        [SerializeField,TooltipAttribute("低级抽卡图片10次消耗的钱")]
        UILabel m_uiLosDrawCardTenMoneyNum;
        //低级抽卡奖励的按钮
        [SerializeField,TooltipAttribute("低级抽卡奖励的按钮")]
        GameObject m_uiCheckLosAward;
        //低级抽卡奖励的按钮(10次)
        [SerializeField,TooltipAttribute("低级抽卡奖励的按钮(10次)")]
        GameObject m_uiCheckLosTenAward;
        //低级图鉴
        [SerializeField,TooltipAttribute("低级图鉴")]
        GameObject m_uiCheckLosArchive;

        //高级抽卡图片1次
        [HeaderAttribute("高级抽卡")]
        [SerializeField,TooltipAttribute("高级抽卡图片1次")]
        UISprite m_uiHighDrawCardIcon1;
        //高级抽卡图片1次消耗的钱
        [SerializeField,TooltipAttribute("高级抽卡图片1次消耗的钱")]
        UILabel m_uiHighDrawCardOneMoneyNum;
        //高级抽卡免费时间的文字
        [SerializeField,TooltipAttribute("高级抽卡免费时间的文字")]
        UILabel m_uiHighDrawCardGratisTime;
        //高级抽卡图片10次
        [SerializeField,TooltipAttribute("高级抽卡图片10次")]
        UISprite m_uiHighDrawCardIcon2;
        //高级抽卡图片10次消耗的钱
        [SerializeField,TooltipAttribute("高级抽卡图片10次消耗的钱")]
        UILabel m_uiHighDrawCardTenMoneyNum;
        //高级抽卡奖励的按钮
        [SerializeField,TooltipAttribute("高级抽卡奖励的按钮")]
        GameObject m_uiCheckHighAward;
        //高级抽卡奖励的按钮(10次)
        [SerializeField,TooltipAttribute("高级抽卡奖励的按钮(10次)")]
        GameObject m_uiCheckHighTenAward;
        //高级图鉴
        [SerializeField,TooltipAttribute("高级图鉴")]
        GameObject m_uiCheckHighArchive;

        //低级免费抽卡红点
        [HeaderAttribute("红点")]
        [SerializeField,TooltipAttribute("低级免费抽卡红点")]
        GameObject m_uiLowDrawCardRedPoint;
        //高级免费抽卡红点
        [SerializeField,TooltipAttribute("高级免费抽卡红点")]
        GameObject m_uiHighDrawCardRedPoint;
        //低级十次抽卡红点
        [SerializeField,TooltipAttribute("低级十次抽卡红点")]
        GameObject m_uiLowDrawCardTenRedPoint;
        //高级十次抽卡红点
        [SerializeField,TooltipAttribute("高级十次抽卡红点")]
        GameObject m_uiHighDrawCardTenRedPoint;

        //低级免费时间开关
        [HeaderAttribute("开关")]
        [SerializeField,TooltipAttribute("低级免费时间开关")]
        GameObject m_uiLowGratisTimeSwitch;
        //高级免费时间开关
        [SerializeField,TooltipAttribute("高级免费时间开关")]
        GameObject m_uiHighGratisTimeSwitch;
        //炉子的开关
        [SerializeField,TooltipAttribute("炉子的开关")]
        GameObject m_uistoveSwitch;
        //遮挡所有的碰撞
        [SerializeField,TooltipAttribute("遮挡所有的碰撞")]
        BoxCollider m_uiCollider;
        //鬼宠特效_香炉_普通抽卡
        [HeaderAttribute("特效")]
        [SerializeField,TooltipAttribute("鬼宠特效_香炉_普通抽卡")]
        UiEffectLoadPanel  m_uiDrawCardLowEffect;
        //鬼宠特效_香炉_普通抽卡时间
        [SerializeField,TooltipAttribute("鬼宠特效_香炉_普通抽卡时间")]
        float m_uiDrawCardLowEffectTime = 3.5f;
        //鬼宠特效_香炉_高级抽卡
        [SerializeField,TooltipAttribute("鬼宠特效_香炉_高级抽卡")]
        UiEffectLoadPanel  m_uiDrawCardHighEffect;
        //鬼宠特效_香炉_高级抽卡时间
        [SerializeField, TooltipAttribute("鬼宠特效_香炉_高级抽卡时间")]
        float m_uiDrawCardHighEffectTime = 3.5f;

        //剩余几次必出XX宠的提示
        [HeaderAttribute("Other")]
        [SerializeField, TooltipAttribute("剩余几次必出XX宠的提示")]
        UILabel m_uiResiduePetTips;
        //低级免费次数已用完
        [SerializeField, TooltipAttribute("低级免费次数已用完")]
        UILabel m_uiLowFreeText;

        /// <summary>
        /// Panels showing how many of each tier's draw item the player holds; they are set up in
        /// InitLowDrawCard and InitHighDrawCard and updated by RefreshCoinChanged.
        /// </summary>
        [HeaderAttribute("新增")]
        //低级抽卡的花费钱币的当前拥有值
        [SerializeField, TooltipAttribute("低级抽卡的花费钱币的当前拥有值")]
        UiCurrencyPanel m_uiLowDrawCardHasItemNum;
        //高级级抽卡的花费钱币的当前拥有值
        [SerializeField, TooltipAttribute("高级级抽卡的花费钱币的当前拥有值")]
        UiCurrencyPanel m_uiHighDrawCardHasItemNum;

        /// 逻辑类对象
        private UiPetDrawCardLogic m_aUiLogic;
        /// 鬼宠抽卡对象集
        private object objObtainDrawCard = new object();

        /// 标记低级刷新
        private bool _bRefreshLow = false;
        /// <summary>
        /// Setting this shows or hides the low-tier countdown object; unlike bRefreshHigh, it
        /// leaves the low red point alone.
        /// </summary>
        private bool bRefreshLow { get { return _bRefreshLow; } set { _bRefreshLow = value; CommonDesigner.SetObjectVisable(m_uiLowGratisTimeSwitch, _bRefreshLow); } }
        /// 标记高级刷新
        private bool _bRefreshHigh = false;
        /// <summary>
        /// Setting this toggles the high-tier countdown object and sets the high free red point to
        /// the opposite, so true hides the red point while counting down and false shows it.
        /// </summary>
        private bool bRefreshHigh { get { return _bRefreshHigh; } set { _bRefreshHigh = value; CommonDesigner.SetObjectVisable(m_uiHighDrawCardRedPoint, !_bRefreshHigh); CommonDesigner.SetObjectVisable(m_uiHighGratisTimeSwitch, _bRefreshHigh); } }

        /// <summary>
        /// Every subscription added here is removed in Release; the effect panels receive this
        /// designer's UiLogic before base.Init runs.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetDrawCardLogic;
            if (null != m_aUiLogic)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventPetJqueryrotate += RefreshPetJqueryrotate;
                m_aUiLogic.EventObtainDrawCardAward += ObtainDrawCardAward;
                // Removing before adding leaves a single coin handler even if Init runs more than
                // once.
                m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateGoodItems;
            }
            if (null != m_uiDrawCardLowEffect)
            {
                m_uiDrawCardLowEffect.UiLogic = UiLogic;
                m_uiDrawCardLowEffect.Init();
            }
            if (null != m_uiDrawCardHighEffect)
            {
                m_uiDrawCardHighEffect.UiLogic = UiLogic;
                m_uiDrawCardHighEffect.Init();
            }
            base.Init();
        }

        //show finished
        public override void ShowFinished()
        {
            // Tiers are filled and buttons wired only when UiLogic was a UiPetDrawCardLogic; the
            // cost strings stored here are read later by RefreshPetJqueryrotate.
            if (null != m_aUiLogic)
            {
                InitLowDrawCard();
                InitHighDrawCard();

                if (null != m_uiCollider)
                {
                    // Clicking the covering collider ends the draw effect early through
                    // ObtainDrawCardAward.
                    UIEventListener.Get(m_uiCollider.gameObject).onClick = OnClickCollider;
                }

                // The collider starts off, so the page takes input normally; it is switched on
                // only while a draw effect plays.
                SetUpNoEnableTouch(false);
            }
            base.ShowFinished();
        }

        //release
        public override void Release()
        {
            // Two timer keys are in use: objObtainDrawCard for the delayed reward and this for the
            // countdown, so both are stopped before the handlers are unhooked.
            TimeCallBack.StopAllSelf(objObtainDrawCard);
            TimeCallBack.StopAllSelf(this);
            SetUpNoEnableTouch(false);
            if (null != m_aUiLogic)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventPetJqueryrotate -= RefreshPetJqueryrotate;
                m_aUiLogic.EventObtainDrawCardAward -= ObtainDrawCardAward;
                m_aUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateGoodItems;
            }
            if (null != m_uiDrawCardLowEffect)
            {
                m_uiDrawCardLowEffect.Release();
            }

            if (null != m_uiDrawCardHighEffect)
            {
                m_uiDrawCardHighEffect.Release();
            }
            base.Release();
        }

        /// 设置单页面的是否可以响应功能
        private void SetUpNoEnableTouch(bool bEnableTouch)
        {
            // Passing true enables the covering collider, which blocks the page and routes clicks
            // to OnClickCollider; false removes it, despite the method's name.
            if (null != m_uiCollider)
            {
                m_uiCollider.enabled = bEnableTouch;
            }
        }

        private void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            // Only the two draw-item coin types update a panel; every other coin type is ignored.
            if (eCoinType == E_CoinType.PetLowDrawACardItem)
            {
                if (null != m_uiLowDrawCardHasItemNum)
                {
                    m_uiLowDrawCardHasItemNum.UpdateCurrency(nNowNum);
                }
            }
            else if (eCoinType == E_CoinType.PetHighDrawACardItem)
            {
                if (null != m_uiHighDrawCardHasItemNum)
                {
                    m_uiHighDrawCardHasItemNum.UpdateCurrency(nNowNum);
                }
            }
        }

        /// 获取抽卡奖励
        private void ObtainDrawCardAward(RENLABEX.Game.E_PetJqueryrotateType eType, bool bMoreJqueryrotate)
        {
            // The tier's effect duration is also the delay before the reward shows; a type other
            // than eLow or eHigh gives 0. For example, a low draw with the default 3.5 shows the
            // low effect, hides the stove and blocks touches for 3.5 seconds.
            float fTimeCallBack = SetUpDrawCardEffectSwitch(eType, true);
            SetUpNoEnableTouch(true);
            // Stored because the delayed callback and the collider click both call the
            // parameterless overload, which needs the type to switch the right effect off.
            eObtainDrawCardAwardType = eType;
            // Keyed on objObtainDrawCard so it can be cancelled on its own, without touching the
            // countdown timer keyed on this.
            TimeCallBack.BeginForNormalCallBack(objObtainDrawCard, fTimeCallBack, (obj) => { ObtainDrawCardAward(); }); 
        }

        private RENLABEX.Game.E_PetJqueryrotateType eObtainDrawCardAwardType;
        /// 获取抽卡奖励
        private void ObtainDrawCardAward()
        {
            // Cancelling first means that if a collider click ends the wait early, the pending
            // callback scheduled under objObtainDrawCard is stopped, leaving this click as the one
            // that shows the reward.
            TimeCallBack.StopAllSelf(objObtainDrawCard);
            SetUpDrawCardEffectSwitch(eObtainDrawCardAwardType, false);
            SetUpNoEnableTouch(false);
            if (null != m_aUiLogic)
            {
                // Runs after the effect is hidden, the stove is shown again and the collider is
                // off.
                m_aUiLogic.PlayShowDrawCardAward();
            }
        }
        
        /// 设置抽卡特效开关和相关的按钮开关
        private float SetUpDrawCardEffectSwitch(RENLABEX.Game.E_PetJqueryrotateType eType, bool bShow)
        {
            // The stove is always shown as the opposite of bShow, whatever the type.
            float fTimeCallBack = 0f;
            //设置炉子的开关
            CommonDesigner.SetObjectVisable(m_uistoveSwitch, !bShow);
            switch (eType)
            {
                case RENLABEX.Game.E_PetJqueryrotateType.eLow:
                    fTimeCallBack = m_uiDrawCardLowEffectTime;
                    if (null != m_uiDrawCardLowEffect)
                    {
                        m_uiDrawCardLowEffect.SetUpEffectShowSwitch(bShow);
                    }
                    break;
                case RENLABEX.Game.E_PetJqueryrotateType.eHigh:
                    fTimeCallBack = m_uiDrawCardHighEffectTime;
                    if (null != m_uiDrawCardHighEffect)
                    {
                        m_uiDrawCardHighEffect.SetUpEffectShowSwitch(bShow);
                    }
                    break;
            }
            return fTimeCallBack;
        }

        /// 鬼宠抽卡物品刷新
        private void UpdateGoodItems(int id = 0)
        {
            // The id is ignored; any material update triggers a full redraw. m_aUiLogic is used
            // without a check because this handler is only hooked when it is non-null.
            RefreshPetJqueryrotate();
            m_aUiLogic.MoudlePlay.PetLogic.RefreshCountRedPoint();
        }

        /// 鬼宠抽卡刷新
        private void RefreshPetJqueryrotate()
        {
            // Both flags are cleared first, which hides both countdown objects and shows the high
            // red point; the checks below then set the real state.
            bRefreshHigh = false;
            bRefreshLow = false;
            bool bIsLowFree = false, bIsHighFree = false;
            string strLosDrawNw = strLosDrawNum;
            // Each tier has three states. No free draws left means the cached paid cost shows.
            // Free draws left with time remaining means a countdown. Free draws left with no time
            // remaining means the free text and the red point. For example, nFreeResidueCount 2
            // with nNextFreeResidueTime 120 starts the countdown.
            if (m_aUiLogic.PetLowJqueryrotateParam.nFreeResidueCount > 0)//低级
            {
                if (m_aUiLogic.PetLowJqueryrotateParam.nNextFreeResidueTime > 0)
                {
                    bRefreshLow = true;
                }
                else//免费
                {
                    bIsLowFree = true;
                    strLosDrawNw = CTools.GetTextByStrID(90098489);
                }
            }
            if (null != m_uiLosDrawCardOneMoneyNum)
            {
                m_uiLosDrawCardOneMoneyNum.text = strLosDrawNw;
            }
            if (null != m_uiLowFreeText)
            {
                // Only the low tier has a text for when free draws are used up; it is empty while
                // any free draw remains.
                m_uiLowFreeText.text = (m_aUiLogic.PetLowJqueryrotateParam.nFreeResidueCount > 0 ? string.Empty : CTools.GetTextByStrID(90098495));
            }

            // The local string is reused for the high tier, starting from its cached paid cost.
            strLosDrawNw = strHighDrawNum;
            if (m_aUiLogic.PetHighJqueryrotateParam.nFreeResidueCount > 0)//高级
            {
                if (m_aUiLogic.PetHighJqueryrotateParam.nNextFreeResidueTime > 0)
                {
                    bRefreshHigh = true;
                }
                else//免费
                {
                    bIsHighFree = true;
                    strLosDrawNw = CTools.GetTextByStrID(90098489);
                }
            }
            if (null != m_uiHighDrawCardOneMoneyNum)
            {
                m_uiHighDrawCardOneMoneyNum.text = strLosDrawNw;
            }

            if (null != m_uiResiduePetTips)
            {
                // Text 90098488 is formatted with the high tier's nNextGetPreciousCount.
                m_uiResiduePetTips.text = CTools.GetTextByStrID(90098488, m_aUiLogic.PetHighJqueryrotateParam.nNextGetPreciousCount);
            }

            // Any running countdown is stopped before it may be restarted below, so repeated
            // refreshes do not stack repeating timers.
            TimeCallBack.StopAllSelf(this);
            CommonDesigner.SetObjectVisable(m_uiLowDrawCardRedPoint, bIsLowFree);
            CommonDesigner.SetObjectVisable(m_uiHighDrawCardRedPoint, bIsHighFree);
            // The ten-draw red points depend only on GetIsHadCount(): 9 or more shows one, so 9
            // shows it and 8 hides it.
            CommonDesigner.SetObjectVisable(m_uiLowDrawCardTenRedPoint, m_aUiLogic.PetLowJqueryrotateParam.GetIsHadCount() >= 9);
            CommonDesigner.SetObjectVisable(m_uiHighDrawCardTenRedPoint, m_aUiLogic.PetHighJqueryrotateParam.GetIsHadCount() >= 9);
            // The repeating timer starts only while at least one tier is counting down.
            if(bRefreshLow || bRefreshHigh) TimeCallBack.BeginForNormalCallBack(this, 0.2f, RefreshPetJqueryrotateTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// 鬼宠抽卡刷新计时
        private void RefreshPetJqueryrotateTime(object iTarget)
        {
            // Each tick reads the current remaining time from the logic instead of counting down
            // itself, then shows it or handles expiry.
            if(bRefreshHigh)
            {
                //高级
                int nHighTime = m_aUiLogic.PetHighJqueryrotateParam.nNextFreeResidueTime;
                // On expiry the tier switches to the free text and shows its red point. Clearing
                // the flag hides the countdown object and stops this branch on later ticks.
                // DrawCardLight is then called.
                if (nHighTime <= 0)
                {
                    if (null != m_uiHighDrawCardGratisTime)
                    {
                        m_uiHighDrawCardGratisTime.text = string.Empty;
                    }
                    if (null != m_uiHighDrawCardOneMoneyNum)
                    {
                        m_uiHighDrawCardOneMoneyNum.text = CTools.GetTextByStrID(90098489);
                    }
                    CommonDesigner.SetObjectVisable(m_uiHighDrawCardRedPoint, true);
                    CommonDesigner.SetObjectVisable(m_uiHighDrawCardTenRedPoint, m_aUiLogic.PetHighJqueryrotateParam.GetIsHadCount() >= 9);
                    bRefreshHigh = false;
                    if(null != m_aUiLogic)m_aUiLogic.DrawCardLight();
                }
                else
                {
                    if (null != m_uiHighDrawCardGratisTime)
                    {
                        // The remaining time is multiplied by 1000 before formatting, so 120
                        // becomes 120000.
                        m_uiHighDrawCardGratisTime.text = CTools.Get00_00_00TimeFormat(nHighTime * 1000);
                    }
                    // The ten-draw red point is rechecked on every tick, so it follows count
                    // changes during the countdown.
                    CommonDesigner.SetObjectVisable(m_uiHighDrawCardTenRedPoint, m_aUiLogic.PetHighJqueryrotateParam.GetIsHadCount() >= 9);
                }
            }

            if(bRefreshLow)
            {
                //低级
                int nLowTime = m_aUiLogic.PetLowJqueryrotateParam.nNextFreeResidueTime;
                // Same expiry handling as the high tier, using the low widgets and flag.
                if (nLowTime <= 0)
                {
                    if (null != m_uiLosDrawCardGratisTime)
                    {
                        m_uiLosDrawCardGratisTime.text = string.Empty;
                    }

                    if (null != m_uiLosDrawCardOneMoneyNum)
                    {
                        m_uiLosDrawCardOneMoneyNum.text = CTools.GetTextByStrID(90098489);
                    }

                    CommonDesigner.SetObjectVisable(m_uiLowDrawCardRedPoint, true);
                    CommonDesigner.SetObjectVisable(m_uiLowDrawCardTenRedPoint, m_aUiLogic.PetLowJqueryrotateParam.GetIsHadCount() >= 9);
                    bRefreshLow = false;
                    if(null != m_aUiLogic)m_aUiLogic.DrawCardLight();
                }
                else
                {
                    if (null != m_uiLosDrawCardGratisTime)
                    {
                        m_uiLosDrawCardGratisTime.text = CTools.Get00_00_00TimeFormat(nLowTime * 1000);
                    }
                    CommonDesigner.SetObjectVisable(m_uiLowDrawCardTenRedPoint, m_aUiLogic.PetLowJqueryrotateParam.GetIsHadCount() >= 9);
                }
            }

            // The timer stops itself once neither tier is counting down; a later
            // RefreshPetJqueryrotate can start it again.
            if (!bRefreshHigh && !bRefreshLow)
            {
                TimeCallBack.StopAllSelf(this);
            }
        }


        /// 初始化低级抽卡
        private void InitLowDrawCard()
        {
            //低级抽卡
            RENLABEX.Data.PetParamModel oneLow = RENLABEX.Data.PetConfigData.Get().GetPeJqueryrotate(RENLABEX.Game.E_PetJqueryrotateType.eLow, false);
            // false fetches the single-draw config and true the ten-draw config; either may be
            // null, and then that part is skipped.
            RENLABEX.Data.PetParamModel tenLow = RENLABEX.Data.PetConfigData.Get().GetPeJqueryrotate(RENLABEX.Game.E_PetJqueryrotateType.eLow, true);
            if (null != m_uiLowDrawCardHasItemNum)
            {
                m_uiLowDrawCardHasItemNum.UiLogic = UiLogic;
                m_uiLowDrawCardHasItemNum.Init();
                // The panel starts with the player's current count of the low draw item, and
                // clicking it opens quick buy.
                m_uiLowDrawCardHasItemNum.SetUp(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem), this.m_aUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.PetLowDrawACardItem));
                m_uiLowDrawCardHasItemNum.EventOnClickCurrency = OnClickPetLowDrawACardItem;
            }
            if (null != oneLow)
            {
                RENLABEX.Data.ItemBaseData item = null;
                // An icon is set only when the config's nId is found in ItemBaseData.Dict with a
                // non-null entry.
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(oneLow.nId, out item) && null != item)
                {
                    SetIcon(m_uiLosDrawCardIcon1, item.icon);
                }
                // The single-draw cost is cached as a string so RefreshPetJqueryrotate can show it
                // whenever the draw is not free. The ten-draw cost label below is written once
                // here, and the refresh does not touch it.
                strLosDrawNum = oneLow.nValue.ToString();
            }
            if (null != tenLow)
            {
                RENLABEX.Data.ItemBaseData item = null;
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(tenLow.nId, out item) && null != item)
                {
                    SetIcon(m_uiLosDrawCardIcon2, item.icon);
                }
                m_uiLosDrawCardTenMoneyNum.text = tenLow.nValue.ToString();
            }
            if (null != m_uiCheckLosAward)
            {
                UIEventListener.Get(m_uiCheckLosAward).onClick = OnClickOneDrawCard;
            }
            if (null != m_uiCheckLosTenAward)
            {
                UIEventListener.Get(m_uiCheckLosTenAward).onClick = OnClickTanDrawCard;
            }
            if (null != m_uiCheckLosArchive)
            {
                UIEventListener.Get(m_uiCheckLosArchive).onClick = OnClickLosArchive;
            }
        }

        void OnClickPetLowDrawACardItem(GameObject obj)
        {
            if (null != m_aUiLogic)
            {
                // Opens quick buy for the low draw item, passing 0 and the Default type.
                this.m_aUiLogic.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetLowDrawACardItem), 0, UiQuickBuyItemLogic.EQuickBuyItemType.Default);
            }
        }

        /// 点击碰撞事件
        private void OnClickCollider(GameObject go)
        {
            // The same path the delayed callback takes, so a click simply shortens the effect.
            ObtainDrawCardAward();
        }

        /// 点击低级抽卡图鉴事件
        private void OnClickLosArchive(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.OpenArchive(PetArchiveType.LowJqueryrotate);
            }
        }

        private void OnClickTanDrawCard(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                // The low ten-draw always passes false as the third argument.
                m_aUiLogic.OnClickDrawCard(RENLABEX.Game.E_PetJqueryrotateType.eLow, true, false);
            }
        }

        private void OnClickOneDrawCard(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                // The low single draw passes the tier's BRedPoint() result as the third argument.
                m_aUiLogic.OnClickDrawCard(RENLABEX.Game.E_PetJqueryrotateType.eLow, false, m_aUiLogic.PetLowJqueryrotateParam.BRedPoint());
            }
        }

        #region 初始化高级抽卡
        /// <summary>
        /// Paid single-draw costs filled by the two init methods; they stay null when a tier has no
        /// single-draw config.
        /// </summary>
        string strLosDrawNum;
        string strHighDrawNum;
        /// 初始化高级抽卡
        private void InitHighDrawCard()
        {
            //高级抽卡
            RENLABEX.Data.PetParamModel oneHigh = RENLABEX.Data.PetConfigData.Get().GetPeJqueryrotate(RENLABEX.Game.E_PetJqueryrotateType.eHigh, false);
            // Mirrors InitLowDrawCard for the high tier, with its own icons, cost, currency panel
            // and buttons.
            RENLABEX.Data.PetParamModel tenHigh = RENLABEX.Data.PetConfigData.Get().GetPeJqueryrotate(RENLABEX.Game.E_PetJqueryrotateType.eHigh, true);
            if (null != m_uiHighDrawCardHasItemNum)
            {
                m_uiHighDrawCardHasItemNum.UiLogic = UiLogic;
                m_uiHighDrawCardHasItemNum.Init();
                // The panel starts with the player's current count of the high draw item, and
                // clicking it opens quick buy.
                m_uiHighDrawCardHasItemNum.SetUp(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem), this.m_aUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.PetHighDrawACardItem));
                m_uiHighDrawCardHasItemNum.EventOnClickCurrency = OnClickPetHighDrawACardItem;
            }
            if (null != oneHigh)
            {
                RENLABEX.Data.ItemBaseData item = null;
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(oneHigh.nId, out item) && null != item)
                {
                    SetIcon(m_uiHighDrawCardIcon1, item.icon);
                }
                // Cached for RefreshPetJqueryrotate, which shows it whenever the high single draw
                // is not free.
                strHighDrawNum = oneHigh.nValue.ToString();
            }
            if (null != tenHigh)
            {
                RENLABEX.Data.ItemBaseData item = null;
                if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(tenHigh.nId, out item) && null != item)
                {
                    SetIcon(m_uiHighDrawCardIcon2, item.icon);
                }
                m_uiHighDrawCardTenMoneyNum.text = tenHigh.nValue.ToString();
            }
            if (null != m_uiCheckHighAward)
            {
                UIEventListener.Get(m_uiCheckHighAward).onClick = OnClickHighOneDrawCard;
            }
            if (null != m_uiCheckHighTenAward)
            {
                UIEventListener.Get(m_uiCheckHighTenAward).onClick = OnClickHighTanDrawCard;
            }
            if (null != m_uiCheckHighArchive)
            {
                UIEventListener.Get(m_uiCheckHighArchive).onClick = OnClickHighArchive;
            }
        }

        void OnClickPetHighDrawACardItem(GameObject obj)
        {
            if (null != m_aUiLogic)
            {
                // Opens quick buy for the high draw item, passing 0 and the Default type.
                this.m_aUiLogic.MoudlePlay.M_uiQuickBuyItemLogic.Open(CTools.GetCurrencyId(E_CoinType.PetHighDrawACardItem), 0, UiQuickBuyItemLogic.EQuickBuyItemType.Default);
            }
        }

        /// 打开高级抽卡图鉴
        private void OnClickHighArchive(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.OpenArchive(PetArchiveType.HighJqueryrotate);
            }
        }

        /// 点击单次高级抽卡
        private void OnClickHighOneDrawCard(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                // The high single draw passes the tier's BRedPoint() result, as the low tier does.
                m_aUiLogic.OnClickDrawCard(RENLABEX.Game.E_PetJqueryrotateType.eHigh, false, m_aUiLogic.PetHighJqueryrotateParam.BRedPoint());
            }
        }

        /// 点击十连高级抽卡
        private void OnClickHighTanDrawCard(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                // The high ten-draw always passes false as the third argument.
                m_aUiLogic.OnClickDrawCard(RENLABEX.Game.E_PetJqueryrotateType.eHigh, true, false);
            }
        }
        #endregion
    }
}
