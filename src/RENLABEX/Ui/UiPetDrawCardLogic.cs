/*
 * Drives the pet card-draw shop window. Opening queues the shop prefab, and once the prefab has
 * loaded, pet logic is asked to send the draw parameters. A draw click looks up the cost for the
 * chosen draw type and count, then takes one of several routes: a direct draw request, an auto-buy
 * draw after a currency check, a confirmation box for paying with jade, the exchange or recharge
 * window, or quick-buy with a callback that resends the draw. Rewards from the server are stored
 * only while the window shows and announced through EventObtainDrawCardAward.
 * PlayShowDrawCardAward later displays them, with buttons that draw again or discard them.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using message;

namespace RENLABEX.Ui
{
    public class UiPetDrawCardLogic : UiFrameViewLogic
    {
        /// <summary>
        /// Shop window prefab, queued as the UI resource on every Open.
        /// </summary>
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_ShopWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiPetDrawCardLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        private PetJqueryrotate aPetLowJqueryrotateParam;
        /// <summary>
        /// Fetched from pet logic on the first read and cached after that; a null from pet logic is
        /// not cached, so the next read asks again.
        /// </summary>
        public PetJqueryrotate PetLowJqueryrotateParam
        {
            get
            {
                if (aPetLowJqueryrotateParam == null)
                {
                    aPetLowJqueryrotateParam = MoudlePlay.PetLogic.PetLowJqueryrotate;
                }
                return aPetLowJqueryrotateParam;
            }
        }

        private PetJqueryrotate aPetHighJqueryrotateParam;
        /// <summary>
        /// Cached the same way as the low-tier parameters, but from pet logic's high-tier draw
        /// value.
        /// </summary>
        public PetJqueryrotate PetHighJqueryrotateParam
        {
            get
            {
                if (aPetHighJqueryrotateParam == null)
                {
                    aPetHighJqueryrotateParam = MoudlePlay.PetLogic.PetHighJqueryrotate;
                }
                return aPetHighJqueryrotateParam;
            }
        }

        public override void Open()
        {
            // Closing first when already showing means Close also empties any stored rewards
            // before the window is rebuilt.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            // Draw parameters are requested only after the prefab has finished loading, and before
            // the base load handling runs.
            MoudlePlay.PetLogic.SendPetDrawParam();
            base.DesignerLoadFinish();
        }

        public override void Close()
        {
            // Stored rewards are dropped before the base close, so a reward list received while
            // open does not survive closing.
            ClearItemAward();
            base.Close();
        }

        #region ObtainItem
        /// <summary>
        /// Rewards of the latest draw; the list is created once, then refilled by ObtainDrawCard
        /// and emptied by ClearItemAward rather than released.
        /// </summary>
        private List<UiGetMulit_ItemLogic.TheItemInfo> m_ltGetItem = null;

        /// <summary>
        /// Draw type of the stored rewards, reused by the draw-again button; None when nothing is
        /// stored.
        /// </summary>
        private E_PetJqueryrotateType m_eAwardType = E_PetJqueryrotateType.None;

        public delegate void DelegateObtainDrawCardAward(E_PetJqueryrotateType eType, bool bMoreJqueryrotate);
        /// <summary>
        /// Invoked by ObtainDrawCard with the draw type and whether more than one reward came back.
        /// </summary>
        public DelegateObtainDrawCardAward EventObtainDrawCardAward;

        public void ClearItemAward()
        {
            if (m_ltGetItem != null)
            {
                m_ltGetItem.Clear();
            }
            m_eAwardType = E_PetJqueryrotateType.None;
        }
        #endregion

        /// <summary>
        /// 抽卡有红点
        /// </summary>
        public void DrawCardLight()
        {
            // Turns the pet draw-card red point on, with false passed as the third argument.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PetDrawCard, true, false);
        }

        /// <summary>
        /// 点击抽卡
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="bMoreJqueryrotate"></param>
        /// <param name="bFree"></param>
        public void OnClickDrawCard(E_PetJqueryrotateType eType, bool bMoreJqueryrotate = false, bool bFree = false)
        {
            //点击免费抽卡或者说道具数目足够直接抽取
            PetParamModel aModel = PetConfigData.Get().GetPeJqueryrotate(eType, bMoreJqueryrotate);
            // With no cost entry or a missing item or pet module, the click does nothing.
            if (aModel == null || MoudlePlay.ItemLogic == null || MoudlePlay.PetLogic == null)
            {
                return;
            }
            int nHasNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aModel.nId, false);
            if (aModel != null)
            {
                // Example: a cost of 10 items with 10 held, or a free click, sends the draw with
                // the auto-buy flag false.
                if (bFree || nHasNum >= aModel.nValue)
                {
                    MoudlePlay.PetLogic.SendPetDrawACard(eType, bMoreJqueryrotate, false);
                }
                else
                {
                    // Saved so QuickBuyFinshDrawCard can resend this same draw after a quick
                    // purchase.
                    m_bMoreJqueryrotate = bMoreJqueryrotate;
                    m_eSelectType = eType;
                    bool bAutuBuy = false;
                    E_CoinType eType_ConinType = CTools.GetCurrencyType(aModel.nId);
                    bool bTipBuy = false;
                    // Auto-buy applies only when the cost item maps to the low or high draw-item
                    // currency and that tier's auto-buy flag is on; the tier's tips flag is then
                    // read as well.
                    if (eType_ConinType == E_CoinType.PetLowDrawACardItem && MoudlePlay.PetLogic.BAutoBuyPetLowDrawCard)//低级道具用银两购买
                    {
                        bAutuBuy = true;
                        bTipBuy = MoudlePlay.PetLogic.BAutoBuyPetLowDrawCardTips;
                    }
                    else if (eType_ConinType == E_CoinType.PetHighDrawACardItem && MoudlePlay.PetLogic.BAutoBuyPetHighDrawCard)//高级道具用金锭购买
                    {
                        bAutuBuy = true;
                        bTipBuy = MoudlePlay.PetLogic.BAutoBuyPetHighDrawCardTips;
                    }
                    bool bHasJadeEnough = false;
                    if (bAutuBuy)
                    {
                        // Draws with auto-buy when HasNeedCoin finds enough currency, or when the
                        // tips flag is already set, which skips the currency result; HasNeedCoin
                        // also fills bHasJadeEnough.
                        if (HasNeedCoin(aModel, nHasNum, eType_ConinType, ref bHasJadeEnough) || bTipBuy)
                        {
                            MoudlePlay.PetLogic.SendPetDrawACard(eType, bMoreJqueryrotate, true);
                        }
                        else if (bHasJadeEnough)
                        {
                            // When only jade would cover the shortfall, ask box 90160550 appears;
                            // confirming sends the draw and sets the tier's tips flag, so later
                            // shortfalls of that tier draw without asking.
                            MoudlePlay.UiMessageBoxLogic.OpenAskBox(90160550,
                                delegate()
                                {
                                    MoudlePlay.PetLogic.SendPetDrawACard(eType, bMoreJqueryrotate, true);   //购买并抽卡
                                    switch (eType_ConinType)
                                    {
                                        case E_CoinType.PetLowDrawACardItem:
                                            MoudlePlay.PetLogic.BAutoBuyPetLowDrawCardTips = true;
                                            break;
                                        case E_CoinType.PetHighDrawACardItem:
                                            MoudlePlay.PetLogic.BAutoBuyPetHighDrawCardTips = true;
                                            break;
                                    }
                                }, "");
                        }
                        else
                        {
                            // Neither regular currency nor jade covers the cost, so the exchange
                            // or recharge window opens.
                            MoudlePlay.OpenExchangeOrRecharge(E_CoinType.None, 0, true);
                        }
                    }
                    else
                    {
                        // Without auto-buy, quick-buy opens for the missing count; for example,
                        // needing 10 items with 3 held asks for 7, and QuickBuyFinshDrawCard
                        // resends the draw.
                        MoudlePlay.M_uiQuickBuyItemLogic.Open(aModel.nId, aModel.nValue - nHasNum, 
                            UiQuickBuyItemLogic.EQuickBuyItemType.PetSpecial, QuickBuyFinshDrawCard);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a mall entry by draw-item tier (id 0 for other types), then checks whether the
        /// shortfall can be paid in that entry's price currency. It returns true when it can, and
        /// sets bHasJadeEnough when jade converted at the configured ratio would cover what is
        /// left.
        /// </summary>
        private bool HasNeedCoin(PetParamModel aModel, int nNum, E_CoinType eType, ref bool bHasJadeEnough)
        {
            int nMallId = 0;
            switch (eType)
            {
                case E_CoinType.PetLowDrawACardItem:
                    nMallId = PetConfigData.Get().autoBugLowShopId;
                    break;
                case E_CoinType.PetHighDrawACardItem:
                    nMallId = PetConfigData.Get().autoBugHighShopId;
                    break;
            }
            MallData aMalldata = null;
            // No mall entry sets bHasJadeEnough and returns false, which leads the caller to the
            // confirmation box.
            if (MallData.Dict.TryGetValue(nMallId, out aMalldata) && aMalldata != null)
            {
                if (aMalldata.price_silver != 0)
                {
                    // The shortfall uses fValue, not nValue: a silver price of 100, fValue 10 and
                    // 4 held gives 600 silver, truncated to int.
                    int nNeedAllSilver = (int) (aMalldata.price_silver*(aModel.fValue - nNum));//所有差的钱，转换成银两
                    int nPlayerHasSilver = MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Silver, true);//玩家银两数目
                    if (nPlayerHasSilver >= nNeedAllSilver)
                    {
                        return true;
                    }
                    // Example: 600 needed with 200 silver held leaves 400; gold is then converted
                    // at goldtosilver_ratio and subtracted, and any positive remainder is compared
                    // with converted jade.
                    nNeedAllSilver -= nPlayerHasSilver;
                    int nPlayerHasGoldToSilver = MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true) *GameConfigData.Get().goldtosilver_ratio;//玩家金币能换的银两数目
                    nNeedAllSilver -= nPlayerHasGoldToSilver;
                    if (nNeedAllSilver <= 0)
                    {
                        return true;
                    }
                    int nPlayerHasJadeToSilver = MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true) * GameConfigData.Get().guyutosilver_ratio;//玩家金锭能换的银两数目
                    bHasJadeEnough = nPlayerHasJadeToSilver >= nNeedAllSilver;
                    return false;
                }
                // Reached only when the silver price is zero; gold held is subtracted from the
                // gold cost.
                if (aMalldata.price_gold != 0)
                {
                    int nNeedAllGold = (int) (aMalldata.price_gold*(aModel.fValue - nNum));
                    nNeedAllGold -= MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true);//玩家金币数目
                    // At exactly zero remaining, the jade check still runs but the method returns
                    // true.
                    if (nNeedAllGold >= 0)
                    {
                        int nPlayerHasJadeToGold = MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true) * GameConfigData.Get().guyutogold_ratio;//玩家金锭能换的金币数目
                        bHasJadeEnough = nPlayerHasJadeToGold >= nNeedAllGold;
                    }
                    return nNeedAllGold <= 0;
                }
            }
            else
            {
                bHasJadeEnough = true;
                return false;
            }
            // An entry with both prices zero returns false and leaves bHasJadeEnough false, which
            // leads to exchange or recharge.
            return false;
        }

        /// <summary>
        /// Draw type and multi-draw flag recorded by OnClickDrawCard before quick-buy opens.
        /// </summary>
        E_PetJqueryrotateType m_eSelectType;
        private bool m_bMoreJqueryrotate = false;

        private void QuickBuyFinshDrawCard(int nItemId, bool bAutoChangeMoney)
        {
            // The quick-buy result flag is passed through as the auto-buy flag of the draw
            // request.
            MoudlePlay.PetLogic.SendPetDrawACard(m_eSelectType, m_bMoreJqueryrotate, bAutoChangeMoney);
        }

        /// <summary>
        /// 打开对应图鉴功能
        /// </summary>
        /// <param name="eType"></param>
        public void OpenArchive(PetArchiveType eType)
        {
            MoudlePlay.PetLogic.UIPetArchiveLogic.Open(eType);
        }

        #region OnAward
        /// <summary>
        /// Rewards are ignored unless the window is showing; otherwise they replace the previous
        /// list, and rewards must not be null.
        /// </summary>
        public void ObtainDrawCard(E_PetJqueryrotateType eType, List<openBoxItem> rewards)
        {
            if (IsShowing)
            {
                m_eAwardType = eType;
                if (m_ltGetItem == null)
                {
                    m_ltGetItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();
                }
                m_ltGetItem.Clear();
                for (int i = 0; i < rewards.Count; i++)
                {
                    UiGetMulit_ItemLogic.TheItemInfo aItemInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                    aItemInfo.ItemID = rewards[i].itemId;
                    aItemInfo.num = rewards[i].num;
                    aItemInfo.isLock = rewards[i].isbind;
                    m_ltGetItem.Add(aItemInfo);
                }
                if (EventObtainDrawCardAward != null)
                {
                    // More than one reward is reported as a multi draw.
                    EventObtainDrawCardAward(eType,m_ltGetItem.Count>1);
                }
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void PlayShowDrawCardAward()
        {
            // Nothing is shown when no rewards are stored.
            if (m_ltGetItem != null && m_ltGetItem.Count > 0 )
            {
                string aStrTitle = CTools.GetTextByStrID(90097174);
                UiMessageBoxWithItemLogic.DelegateBtnCallback aCancleCallBack = delegate()
                {
                    ClearItemAward();
                };
                UiMessageBoxWithItemLogic.DelegateBtnCallback aEatCallBack = delegate()
                {
                    // Draw-again reuses the stored type and treats more than one reward as a multi
                    // draw; the count is read before ClearItemAward empties the list.
                    OnClickDrawCard(m_eAwardType, m_ltGetItem.Count > 1);
                    ClearItemAward();
                };
                MoudlePlay.GetMulit_ItemLogic.Open(m_ltGetItem, 91203465, new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098490), aEatCallBack),new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098491), aCancleCallBack), new GetMulit_ItemPetModel());
                // The close handler removes itself and then discards the rewards, so closing the
                // item window by any route drops them.
                MoudlePlay.GetMulit_ItemLogic.EventClose = delegate
                {
                    MoudlePlay.GetMulit_ItemLogic.EventClose = null;
                    ClearItemAward();
                };               
            }
        }
        #endregion
	
    }
}
