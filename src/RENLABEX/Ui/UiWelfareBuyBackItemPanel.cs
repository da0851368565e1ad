/*
 * Shows one entry of a welfare buy-back list and handles the two purchase buttons, one paying in
 * silver and one in gold. InitData looks up the activity config, works out both costs and up to
 * four reward entries, then hands them to _InitData, which fills the labels, cost objects, the
 * already-retrieved marker and the reward slots. A fixed activity ID (isOffLineSystem) takes a
 * separate path: its costs and rewards scale with the remaining count and come from GameConfigData
 * and WeightToLevelData, not from the activity record. The click handlers use TheCurCount,
 * theactivityID and my_data, so InitData must run before any button is pressed.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiWelfareBuyBackItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Label filled with the activity name from the config record.
        /// </summary>
        [SerializeField, Header("活动名字")] UILabel theAcitveName;

        /// <summary>
        /// Label filled with a localized text whose {0} placeholder receives the remaining count.
        /// </summary>
        [SerializeField, Header("找回次数")] UILabel theCountLeft;
        [SerializeField, Header("银币消耗")] UILabel theCostOfSilver;
        [SerializeField, Header("古玉消耗")] UILabel theCostOfRMB;

        /// <summary>
        /// Parent object of the silver cost; shown only while the remaining count is above zero.
        /// </summary>
        [SerializeField, Header("银币消耗——obj")] GameObject theCostOfSilver_obj;
        [SerializeField, Header("古玉消耗——obj")] GameObject theCostOfRMB_obj;

        /// <summary>
        /// Four reward slots, matching the four entries of TempIdandValues; unused slots are hidden
        /// on every _InitData.
        /// </summary>
        [SerializeField, Header("奖励物品")] UiCommonSmallItemPanel[] allTheRewardInfo = new UiCommonSmallItemPanel[4];

        /// <summary>
        /// Shown instead of both cost objects once the remaining count reaches zero.
        /// </summary>
        [SerializeField, Header("已找回状态")] GameObject haveGet_obj;

        /// <summary>
        /// Remaining buy-back count from the last InitData; the click handlers buy against this
        /// value.
        /// </summary>
        private int TheCurCount;
        private int theactivityID;

        ActiveBaseData my_data;

        /// <summary>
        /// Last non-zero count passed on the offline path, so rewards can still be computed when
        /// the count drops to 0.
        /// </summary>
        private int n_cache;

        /// <summary>
        /// Writes text only when both the label and the text are non-null; a null text leaves the
        /// label's current content as it is.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// 给ui赋相关信息
        /// </summary>
        /// <param name="strBuyBackName">马上的活动名称</param>
        /// <param name="nLeftCount">剩余的找回次数</param>
        /// <param name="nSliverOneCost">银币消耗</param>
        /// <param name="nRMBOneCost">古玉消耗</param>
        /// <param name="arrItems">奖励信息</param>
        /// <param name="nItemCount">奖励信息个数</param>
        void _InitData(string strBuyBackName, int nBackContentTxtId, int nLeftCount, int nSliverOneCost,
                                                int nRMBOneCost, IdAndIntValue[] arrItems, int nItemCount, bool isItem)
        {
            // Fills the whole panel from already-computed values and performs no config lookups
            // except the item lookup for each reward.
            SetUIlabel(theAcitveName, strBuyBackName);

            try
            {
                // A localized string with a bad format pattern throws FormatException; the catch
                // logs the text ID and leaves theCountLeft unchanged.
                string contentDes = string.Format(CTools.GetTextByStrID(nBackContentTxtId), nLeftCount);
                SetUIlabel(theCountLeft, contentDes);
            }
            catch (System.Exception)
            {
                BLog.E("给定的找回内容描述无法匹配：" + nBackContentTxtId);
            }
            // Both cost objects are hidden together when nothing is left to buy, e.g. nLeftCount 0
            // hides both and shows haveGet_obj.
            CommonDesigner.SetObjectVisable(theCostOfSilver_obj, nLeftCount > 0);
            CommonDesigner.SetObjectVisable(theCostOfRMB_obj, nLeftCount > 0);

            CommonDesigner.SetObjectVisable(haveGet_obj, nLeftCount <= 0);

            SetUIlabel(theCostOfSilver, nSliverOneCost.ToString());
            SetUIlabel(theCostOfRMB, nRMBOneCost.ToString());

            // Hides every slot first, so slots filled by an earlier call with more rewards do not
            // stay visible.
            if (allTheRewardInfo != null)
            {
                for (int i = 0; i < allTheRewardInfo.Length; i++)
                {
                    if (allTheRewardInfo[i] != null)
                    {
                        allTheRewardInfo[i].SetActive(false);
                    }
                }
            }

            // Only the first nItemCount entries are valid; e.g. arrItems of length 4 with
            // nItemCount 3 shows slots 0 to 2.
            int mShowLimit = Mathf.Min(arrItems.Length, nItemCount);

            for (int i = 0; i < mShowLimit; i++)
            {
                if (allTheRewardInfo[i] == null || arrItems[i] == null)
                {
                    continue;
                }
                // The slot is activated and initialized before the item lookup, so it stays
                // visible even if the item ID is not in the item table.
                allTheRewardInfo[i].SetActive(true);
                allTheRewardInfo[i].UiLogic = this.UiLogic;
                allTheRewardInfo[i].Init();

                ItemBaseData mItemBaseData;

                if (AData<ItemBaseData>.Dict.TryGetValue(arrItems[i].nID, out mItemBaseData))
                {
                    // The offline path sets a plain ID and amount; other activities pass the
                    // role's weight and the item record so the slot can display an amount that
                    // depends on weight.
                    if (isItem)
                    {
                        allTheRewardInfo[i].SetData(arrItems[i].nID, arrItems[i].nValue);
                    }
                    else
                    {
                        allTheRewardInfo[i].SetNomalItemNums(E_WeightOrLevel.Weight, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, mItemBaseData, arrItems[i].nValue);
                    }

                    // The click event is attached only to slots whose item ID was found.
                    allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                }
            }
        }

        /// <summary>
        /// 这里尽量不要修改任何的配置数据，所以用临时赋值
        /// </summary>
        private static IdAndIntValue[] static_idandValues = null;
        /// <summary>
        /// Shared scratch buffer of four entries used by every instance; InitData overwrites it and
        /// _InitData reads it within the same call.
        /// </summary>
        private static IdAndIntValue[] TempIdandValues
        {
            get
            {
                // Created on first access, with every element allocated, so callers can assign nID
                // and nValue directly.
                if (static_idandValues == null)
                {
                    static_idandValues = new IdAndIntValue[4];
                    for (int i = 0; i < static_idandValues.Length; i++)
                    {
                        static_idandValues[i] = new IdAndIntValue();
                    }
                }
                return static_idandValues;
            }
        }

        /// <summary>
        /// Does nothing if the activity ID is not in the ActiveBaseData table; my_data then keeps
        /// its earlier value.
        /// </summary>
        public void InitData(int _acitvityID, int _leftCount)
        {
            // This fixed activity ID selects the offline branch used for costs, rewards, text ID
            // and the click handlers.
            bool isOffLineSystem = (_acitvityID == 94000041);
            TheCurCount = _leftCount;
            theactivityID = _acitvityID;
            ActiveBaseData mActiveBaseData = null;
            if (AData<ActiveBaseData>.Dict.TryGetValue(_acitvityID, out mActiveBaseData))
            {
                my_data = mActiveBaseData;
                int nSliverOneCost = 0;

                // On the offline branch the value is a total, e.g. offline_costs_silver 100 with 3
                // left gives 300; otherwise it is the single entry of buyback_cheap, and 0 if that
                // list is null or does not have exactly one entry.
                if (isOffLineSystem == true)
                {
                    nSliverOneCost = GameConfigData.Get().offline_costs_silver * _leftCount;
                }
                else if (mActiveBaseData.buyback_cheap != null && mActiveBaseData.buyback_cheap.Count == 1)
                {
                    nSliverOneCost = mActiveBaseData.buyback_cheap[0].theValue;
                }

                // Same rule as the silver cost, using the gold config values and
                // buyback_expensive.
                int nRMBOnecost = 0;
                if (isOffLineSystem == true)
                {
                    nRMBOnecost = GameConfigData.Get().offline_costs_gold * _leftCount;
                }
                else if (mActiveBaseData.buyback_expensive != null && mActiveBaseData.buyback_expensive.Count == 1)
                {
                    nRMBOnecost = mActiveBaseData.buyback_expensive[0].theValue;
                }

                int nItemLen = 0;

                if (isOffLineSystem == true)
                {
                    // When the count is 0 the cache is kept, so rewards are computed from the last
                    // non-zero count, e.g. InitData(id, 3) and then InitData(id, 0) both use 3.
                    if (_leftCount != 0)
                    {
                        n_cache = _leftCount;
                    }
                    int nBackCount = _leftCount == 0 ? n_cache : _leftCount;
                    // Reward amounts come from the row matching the role's current weight; if
                    // there is no row, nItemLen stays 0 and no rewards are shown.
                    WeightToLevelData mWeightToLevelData = WeightToLevelData.GetWeightDataByWeightLevel(CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight);

                    if (mWeightToLevelData != null)
                    {
                        // Slots 0 and 1 hold two fixed item IDs for the per-count exp and soul
                        // amounts, e.g. offline_exp 50 times 3 gives 150.
                        TempIdandValues[0].nID = 50000004;
                        TempIdandValues[0].nValue = mWeightToLevelData.offline_exp * nBackCount;
                        TempIdandValues[1].nID = 50000084;
                        TempIdandValues[1].nValue = mWeightToLevelData.offline_soul * nBackCount;

                        if (mWeightToLevelData.offline_item != null)
                        {
                            // Only two slots remain after the two fixed rewards, so at most two
                            // offline items are taken from offline_item.
                            int mMax = TempIdandValues.Length - 2;
                            int mLengthLimit = Mathf.Min(mMax, mWeightToLevelData.offline_item.Length);

                            for (int i = 0; i < mLengthLimit; i++)
                            {
                                if (mWeightToLevelData.offline_item[i] == null)
                                {
                                    continue;
                                }
                                TempIdandValues[2 + i].nID = mWeightToLevelData.offline_item[i].nItemDataID;
                                TempIdandValues[2 + i].nValue = nBackCount * mWeightToLevelData.offline_item[i].nNumber;
                            }
                            // The count includes slots whose source item was null and skipped;
                            // those slots keep whatever an earlier call wrote.
                            nItemLen = 2 + mLengthLimit;
                        }
                    }
                }
                else
                {
                    // Money entries fill slots from 0; nItemLen is still 0 here, so nItemLen + i
                    // is just i.
                    if (mActiveBaseData.buyback_money != null)
                    {
                        for (int i = 0; i < mActiveBaseData.buyback_money.Count; i++)
                        {
                            if (mActiveBaseData.buyback_money[i] == null)
                            {
                                continue;
                            }
                            TempIdandValues[nItemLen + i].nID = mActiveBaseData.buyback_money[i].theKey;
                            TempIdandValues[nItemLen + i].nValue = mActiveBaseData.buyback_money[i].theValue;
                        }
                        nItemLen = mActiveBaseData.buyback_money.Count;
                    }

                    if (mActiveBaseData.buyback_box != null)
                    {
                        for (int i = 0; i < mActiveBaseData.buyback_box.Count; i++)
                        {
                            if (mActiveBaseData.buyback_box[i] == null)
                            {
                                continue;
                            }
                            // Box entries are placed after the money entries, e.g. two money
                            // entries put the first box in slot 2.
                            TempIdandValues[nItemLen + i].nID = mActiveBaseData.buyback_box[i].theKey;
                            TempIdandValues[nItemLen + i].nValue = mActiveBaseData.buyback_box[i].theValue;
                        }

                        nItemLen += mActiveBaseData.buyback_box.Count;
                    }
                }

                // On the offline branch the displayed count is multiplied by offline_reward_cycle,
                // e.g. 3 left times cycle 2 shows 6, and rewards use SetData; other activities
                // show the raw count and use the weight-based display.
                _InitData(my_data.activityName, isOffLineSystem ? 90099050 : 90097796, isOffLineSystem ? _leftCount * GameConfigData.Get().offline_reward_cycle : _leftCount, nSliverOneCost, nRMBOnecost, TempIdandValues, nItemLen, isOffLineSystem ? true : false);
            }
        }
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Buys every remaining count at once or none; coinValue is the cost of one count, and
        /// nothing happens when TheCurCount is below 1.
        /// </summary>
        private void TimeBuyBack(E_CoinType e_CoinType, CLogicWelfare.theType_buyBack b_CoinType, int coinValue)
        {
            int mCount = TheCurCount;

            if (TheCurCount >= 1)
            {
                // e.g. coinValue 100 and 3 left needs 300; with less, the exchange or recharge
                // window opens for the full 300.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(e_CoinType) >= coinValue * mCount)
                {
                    CGameMaster.Instance.MoudlePlay.LogicWelfare.RequestTheBuyBackInfo(b_CoinType, mCount, theactivityID);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(e_CoinType, coinValue * mCount);
                }
            }
        }

        /// <summary>
        /// Used for activities other than the offline one; unless the auto buy-back flag is set,
        /// the quick-buy window opens with the current count and no request is sent here.
        /// </summary>
        private void BuyBackAddCount(E_CoinType e_CoinType, CLogicWelfare.theType_buyBack b_CoinType, int coinValue)
        {
            int mCount = 0;
            if (CGameMaster.Instance.MoudlePlay.LogicWelfare.IsAutoBuyBackTheInfo == false)
            {
                CGameMaster.Instance.MoudlePlay.M_uiQuickBuyItemLogic.Open(UiQuickBuyItemLogic.theOpenType.buyback, e_CoinType, theactivityID, TheCurCount);
            }
            else
            {
                // With one count the choice is only whether one unit is affordable; mCount is set
                // but only the request reads it.
                if (TheCurCount == 1)
                {
                    //1次的话不存在 兼得的行为
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(e_CoinType) >= coinValue)
                    {
                        mCount = 1;
                        CGameMaster.Instance.MoudlePlay.LogicWelfare.RequestTheBuyBackInfo(b_CoinType, mCount, theactivityID);
                    }
                    else
                    {
                        mCount = 0;
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(e_CoinType, coinValue);
                    }
                }
                else
                {
                    // If the player cannot afford all counts, as many as the currency allows are
                    // requested.
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(e_CoinType) >= coinValue * TheCurCount)
                    {
                        mCount = TheCurCount;
                        CGameMaster.Instance.MoudlePlay.LogicWelfare.RequestTheBuyBackInfo(b_CoinType, mCount, theactivityID);
                    }
                    else
                    {
                        // e.g. 250 silver at 100 per count with 5 left requests 2; if even one is
                        // not affordable, the recharge window opens for the full total of 500.
                        mCount = theCurCanGetNums(e_CoinType);

                        if (mCount == 0)
                        {
                            CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(e_CoinType, coinValue * TheCurCount);
                        }
                        else
                        {
                            CGameMaster.Instance.MoudlePlay.LogicWelfare.RequestTheBuyBackInfo(b_CoinType, mCount, theactivityID);
                        }
                    }
                }
            }
        }

        [BomberUiMethodEditor]
        void OnClickTheSliverBack()
        {
            // The offline activity passes the per-count config cost, while others pass the first
            // buyback_cheap entry, which must exist or indexing throws.
            if (theactivityID == 94000041)
            {
                TimeBuyBack(E_CoinType.Silver, CLogicWelfare.theType_buyBack.theSlivers, GameConfigData.Get().offline_costs_silver);
            }
            else
            {
                // Reads my_data, which is set only by a successful InitData.
                BuyBackAddCount(E_CoinType.Silver, CLogicWelfare.theType_buyBack.theSlivers, my_data.buyback_cheap[0].theValue);
            }
        }

        [BomberUiMethodEditor]
        void OnClickTheRMBBack()
        {
            // Same split as the silver handler, using the gold config cost and buyback_expensive.
            if (theactivityID == 94000041)
            {
                TimeBuyBack(E_CoinType.Gold, CLogicWelfare.theType_buyBack.theRMB, GameConfigData.Get().offline_costs_gold);
            }
            else
            {
                BuyBackAddCount(E_CoinType.Gold, CLogicWelfare.theType_buyBack.theRMB, my_data.buyback_expensive[0].theValue);
            }
        }

        /// <summary>
        /// 获得 当前可以购买回来的次数
        /// </summary>
        /// <param name="_thjECoinType"></param>
        /// <returns></returns>
        private int theCurCanGetNums(E_CoinType _thjECoinType)
        {
            // Integer division rounds down, e.g. 350 gold at 100 per count gives 3; it assumes the
            // first cost entry exists.
            if (_thjECoinType == E_CoinType.Gold)
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold) / my_data.buyback_expensive[0].theValue;
            }
            else if (_thjECoinType == E_CoinType.Silver)
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Silver) / my_data.buyback_cheap[0].theValue;
            }
            else
            {
                // Any other currency type reports 1 affordable count.
                return 1;
            }
        }
    }
}
