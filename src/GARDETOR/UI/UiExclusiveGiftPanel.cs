/*
 * Fills the exclusive gift panel shown to returning players. It shows two reward items from
 * GameConfigData.return_recharge_item, a price taken from the ThePayData entry for
 * BackflowReturnInfo.ExclusiveGiftRechargeId, the server's world level, and a purchase button.
 * Init caches the UiPlayerReturnLogic and subscribes RefreshUI to EventRefreshReturnUI. From then
 * on, the purchase and already-purchased buttons are swapped only by that event. A purchase click
 * just sends RequestPurchaseReturnGift, and Release unsubscribes and releases both item
 * sub-panels.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

namespace GARDETOR.UI
{
    public class UiExclusiveGiftPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("奖励物品1")]
        UiCommonSmallItemPanel m_uiExclusiveItem1;

        [SerializeField]
        [Header("奖励物品2")]
        UiCommonSmallItemPanel m_uiExclusiveItem2;

        [SerializeField]
        [Header("价格")]
        UILabel m_uiPrice;

        [SerializeField]
        [Header("购买按钮")]
        GameObject m_uiBtnPurchase;

        [SerializeField]
        [Header("已购买按钮")]
        GameObject m_uiBtnAlreadyPurchase;

        [SerializeField]
        [Header("世界等级")]
        UILabel m_uiTodayServerLevel;

        /// <summary>
        /// Set in Init. The cast leaves it null only when UiLogic is null; any other non-matching
        /// type makes the cast throw instead.
        /// </summary>
        UiPlayerReturnLogic m_uiLogic;

        public override void Init()
        {
            m_uiLogic = (UiPlayerReturnLogic)UiLogic;

            // With no logic, Init returns before subscribing or wiring anything, and base.Init is
            // skipped as well.
            if (m_uiLogic == null) return;

            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI -= RefreshUI;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI += RefreshUI;

            // Exactly one of the two buttons is visible: purchase while BCanBuy is true,
            // already-purchased otherwise.
            CTools.SetActive(m_uiBtnPurchase, m_uiLogic.BackflowReturnInfo.BCanBuy);
            CTools.SetActive(m_uiBtnAlreadyPurchase, !m_uiLogic.BackflowReturnInfo.BCanBuy);

            ToolsForUI.AddClickEvent(m_uiBtnPurchase, OnPurchaseBtnClick);

            // At least two configured items are needed. With zero or one, neither item panel
            // receives data, and only the first two entries are ever used.
            if(GameConfigData.Get().return_recharge_item.Length > 1)
            {
                if(m_uiExclusiveItem1 != null)
                {
                    // Each item panel is given this panel's logic before SetupData runs.
                    m_uiExclusiveItem1.UiLogic = m_uiLogic;
                    m_uiExclusiveItem1.SetupData(GameConfigData.Get().return_recharge_item[0]);
                }

                if (m_uiExclusiveItem2 != null)
                {
                    m_uiExclusiveItem2.UiLogic = m_uiLogic;
                    m_uiExclusiveItem2.SetupData(GameConfigData.Get().return_recharge_item[1]);
                }
            }

            if(m_uiPrice != null)
            {
                ThePayData payConfig = null;
                // If the recharge ID has no pay config entry, the price label keeps whatever text
                // it already had.
                if(ThePayData.Dict.TryGetValue(m_uiLogic.BackflowReturnInfo.ExclusiveGiftRechargeId, out payConfig))
                {
                    m_uiPrice.text = CTools.GetTextByStrID(90175707, payConfig.rmb_show_counts);
                }
            }

            if(m_uiTodayServerLevel != null)
            {
                // Looks up the level config for the current server level. A null result leaves the
                // world-level label unchanged.
                WeightToLevelData levelConfig = m_uiLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Level, m_uiLogic.MoudlePlay.TopGradeLogic.serverLevel);
                if(levelConfig != null)
                {
                    // A DisplayPeakLevel of zero means DisplayLevel is shown directly; for
                    // example, DisplayLevel 50 is passed as "50". A non-zero peak level is first
                    // run through a second text lookup, and that result is passed in instead.
                    if (levelConfig.DisplayPeakLevel == 0)
                    {
                        m_uiTodayServerLevel.text = CTools.GetTextByStrID(90175708, levelConfig.DisplayLevel.ToString());
                    }
                    else
                    {
                        m_uiTodayServerLevel.text = CTools.GetTextByStrID(90175708, CTools.GetTextByStrID(90098169, levelConfig.DisplayPeakLevel));
                    }
                }
            }

            base.Init();
        }

        /// <summary>
        /// Applies the same BCanBuy rule as Init. It runs each time EventRefreshReturnUI fires.
        /// </summary>
        void RefreshUI()
        {
            CTools.SetActive(m_uiBtnPurchase, m_uiLogic.BackflowReturnInfo.BCanBuy);
            CTools.SetActive(m_uiBtnAlreadyPurchase, !m_uiLogic.BackflowReturnInfo.BCanBuy);
        }

        /// <summary>
        /// The buttons are not changed here. Their state changes only through RefreshUI.
        /// </summary>
        void OnPurchaseBtnClick(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicOperateActivity.RequestPurchaseReturnGift();
        }

        /// <summary>
        /// The item panels are released only inside the logic check, so after an early return from
        /// Init they are not released here.
        /// </summary>
        public override void Release()
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshReturnUI -= RefreshUI;

                if (m_uiExclusiveItem1 != null)
                {
                    m_uiExclusiveItem1.Release();
                }

                if (m_uiExclusiveItem2 != null)
                {
                    m_uiExclusiveItem2.Release();
                }
            }
            base.Release();
        }
    }
}
