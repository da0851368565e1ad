/*
 * Window logic for union technology donations. Open queues the donate window prefab, subscribes to
 * the tech-study contribute event and shows the window; each event is passed on through
 * ContributeSuccessRefresh, and Close unsubscribes. OnClickContribute checks the type range, study
 * count and currency before forwarding the donation. For types 4 and above, the price comes from
 * the war_donation_price table through GetDragonVeinClickPrice.
 */
using message;
using RENLABEX.Data;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    public class UiUnionTechnologyLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_DonateWindow.prefab";
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Receives the type value raised by the tech-study event; while it is null, events are
        /// dropped.
        /// </summary>
        public Action<int> ContributeSuccessRefresh;

        public UiUnionTechnologyLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            this.SetTheMessage(false);
            base.Close();
        }

        /// <summary>
        /// Walks war_donation_price in order, keeping the last entry whose nID - 1 is not above the
        /// click count and stopping at the first entry where it is. With nIDs 1, 5, 10 and 6
        /// clicks, entries 1 and 5 pass (0 and 4 are not above 6) and entry 10 stops the walk (9 is
        /// above 6), so entry 5's nValue is returned. An empty table, or a first entry already
        /// above the count, gives 0.
        /// </summary>
        public int GetDragonVeinClickPrice()
        {
            int dragonVeinClickCount = this.MoudlePlay.LogicUnion.UnionTechStudy.DragonVeinClickCount;
            int count = UnionConfigData.GetData().war_donation_price.Count;
            IdAndIntValue value2 = null;
            for (int i = 0; i < count; i++)
            {
                int nID = UnionConfigData.GetData().war_donation_price[i].nID;
                if (dragonVeinClickCount < (nID - 1))
                {
                    break;
                }
                value2 = UnionConfigData.GetData().war_donation_price[i];
            }
            if (value2 != null)
            {
                return value2.nValue;
            }
            return 0;
        }

        private void HandleContributeSuccessRefresh(int type)
        {
            if (this.ContributeSuccessRefresh != null)
            {
                this.ContributeSuccessRefresh(type);
            }
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_DonateWindow.prefab", TUiResourceType.EUi, false);
            this.SetTheMessage(true);
            base.Open();
        }

        public void OnClickContribute(int _type)
        {
            // Types 1 up to the length of technical_study index the table at _type - 1. A type of
            // 0 or one above the length does nothing.
            if ((_type != 0) && (_type <= UnionConfigData.GetData().technical_study.Length))
            {
                UnionConfigData.TheTecCostInfo theTecCostInfo = UnionConfigData.GetData().technical_study[_type - 1];
                int costItemID = theTecCostInfo.costItemID;
                int costNum = 0;
                // Types 1 to 3 use the configured cost and need study counts left; notice 90161085
                // is shown when none remain.
                if (_type < 4)
                {
                    costNum = theTecCostInfo.costNum;
                    if (this.MoudlePlay.LogicUnion.UnionTechStudy.TheLeftStudyCounts <= 0)
                    {
                        this.MoudlePlay.ShowNotice(90161085, 0);
                        return;
                    }
                }
                else
                {
                    costNum = this.GetDragonVeinClickPrice();
                }
                E_CoinType currencyType = CTools.GetCurrencyType(costItemID);
                // When the player holds too little of the cost currency, a silver or gold notice
                // is shown for those two currencies and the exchange or recharge flow opens for
                // the missing amount. No donation is sent.
                if (this.MoudlePlay.RoleInfo.GetCurrencyNum(currencyType, true) < costNum)
                {
                    if (currencyType == E_CoinType.Silver)
                    {
                        this.MoudlePlay.ShowNotice(90090215, 0);
                    }
                    else if (currencyType == E_CoinType.Gold)
                    {
                        this.MoudlePlay.ShowNotice(90090214, 0);
                    }
                    this.MoudlePlay.OpenExchangeOrRecharge(currencyType, costNum, false);
                }
                else
                {
                    this.MoudlePlay.LogicUnion.UnionTechStudy.OnClickContribute(_type);
                }
            }
        }

        private void SetTheMessage(bool IsListen)
        {
            if (IsListen)
            {
                this.MoudlePlay.LogicUnion.UnionTechStudy.UnionContributeRefresh += new Action<int>(this.HandleContributeSuccessRefresh);
            }
            else
            {
                this.MoudlePlay.LogicUnion.UnionTechStudy.UnionContributeRefresh -= new Action<int>(this.HandleContributeSuccessRefresh);
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_aMoudlePlay;
            }
        }
    }
}
