/*
 * Shows the details of one growth month card and starts its purchase. The card comes from the
 * popup logic's CurrentCardVO and is read when the show animation finishes. The bought flag picks
 * between the buy area, which shows total days, and the sold-out area, which shows remaining days.
 * The daily rewards are rebuilt as item panels. The buy button sends a charge request and closes
 * the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 购买增长月卡弹窗
    /// </summary>
    public class UIWelfareGrowthMonthCard_BuyPopupDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("关闭按钮")]
        private UIButton m_closeBtn;
        [SerializeField]
        [Tooltip("面板标题")]
        private UILabel m_titleLabel;
        [SerializeField]
        [Tooltip("条目容器")]
        private UITable m_itemTable;
        [SerializeField]
        [Tooltip("购买限制标签")]
        private UILabel m_buyLimitLabel;
        [SerializeField]
        [Tooltip("购买状态对像")]
        private GameObject m_buyStateGo;
        [SerializeField]
        [Tooltip("购买按钮")]
        private UIButton m_buyBtn;
        [SerializeField]
        [Tooltip("购买按钮标签")]
        private UILabel m_buyBtnLabel;
        
        [SerializeField]
        [Tooltip("购买提示标签")]
        private UILabel m_tipsLabel;

        [SerializeField]
        [Tooltip("售罄状态对像")]
        private GameObject m_selloutStateGo;
        [SerializeField]
        [Tooltip("剩余天数标签")]
        private UILabel m_remainLabel;

        private UIWelfareGrowthMonthCard_BuyPopupLogic m_UILogic;
        private List<UiCommonSmallItemPanel> m_itemList;

        public override void Init()
        {
            // The cast gives null if the owning logic is another type, and later calls would then
            // fail.
            m_UILogic = UiLogic as UIWelfareGrowthMonthCard_BuyPopupLogic;

            base.Init();
        }

        public override void ShowFinished()
        {
            // The card data is read only here, so the popup shows the card chosen before it
            // opened.
            UpdateData();

            base.ShowFinished();
        }

        private void UpdateData()
        {
            var cardVO = m_UILogic.CurrentCardVO;
            if (m_titleLabel != null)
            {
                // The title is the only label checked for null; the other bound controls must be
                // set in the prefab.
                m_titleLabel.text = cardVO.name;
            }

            // Fills text 90172093 with the card price for the buy button.
            m_buyBtnLabel.text = CTools.GetTextByStrID(90172093, cardVO.price);

            // The two state objects are toggled in opposite ways, so only one of the buy and
            // sold-out areas shows.
            m_buyStateGo.SetActive(!cardVO.hasBought);
            m_selloutStateGo.SetActive(cardVO.hasBought);

            // Only one of the two day labels is written each time. A bought card shows its
            // remaining days and an unbought one shows its total length.
            if (cardVO.hasBought == true)
            {
                m_remainLabel.text = CTools.GetTextByStrID(90172068, cardVO.remain_days);
            }
            else
            {
                m_tipsLabel.text = CTools.GetTextByStrID(90172069, cardVO.total_days);
            }

            UpdateList(cardVO.GetDailyRewards());

            // Handlers are added on every UpdateData call, which runs each time the show finishes.
            ToolsForUI.AddClickEvent(m_buyBtn, OnBtnClick);
            ToolsForUI.AddClickEvent(m_closeBtn, OnCloseClick);
        }

		private void OnCloseClick(GameObject go)
		{
			m_UILogic.Close();
		}

        private void OnBtnClick(GameObject go)
        {
            if (m_UILogic.CurrentCardVO != null)
            {
                // The charge uses the card's recharge ID together with its own ID as a normal
                // recharge. The popup closes afterwards whatever the result.
                m_UILogic.MoudlePlay.ChargePay(m_UILogic.CurrentCardVO.rechargetID, m_UILogic.CurrentCardVO.id, E_RechargeType.Normal);
            }

            // The popup closes even when there is no current card.
            m_UILogic.Close();
        }

        /// <summary>
        /// 更新列表数据.
        /// </summary>
        private void UpdateList(List<CommonItemDataVO> dataArr)
        {
            UITable ggg = m_itemTable;
            // The old reward panels are released before new ones are built, so reopening does not
            // stack rows.
            ToolsForUI.ClearPanelList(ref m_itemList, UiLogic);

            m_itemList = new List<UiCommonSmallItemPanel>();
            GameObject go = null;
            UiCommonSmallItemPanel panel = null;
            // dataArr is not checked for null, so the card must always return a list, even an
            // empty one.
            for (int i = 0; i < dataArr.Count; i++)
            {
                // Each daily reward gets its own instance of this prefab, parented to the reward
                // table.
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_RebateCardModel.prefab", ggg.transform);
                if (go == null)
                {
                    return;
                }

                panel = go.GetComponent<UiCommonSmallItemPanel>();
                if (panel == null)
                {
                    UiLogic.RemovePanel(go);
                    return;
                }

                panel.UiLogic = UiLogic;
                panel.Init();
                // Looks up the item's base data by reward ID from the shared data table and passes
                // it with the reward count.
                panel.SetData(AData<ItemBaseData>.Dict[dataArr[i].id], dataArr[i].count);

                panel.transform.localPosition = Vector3.zero;
                m_itemList.Add(panel);
            }

            // Lays out the rewards once, after every panel has been added.
            ggg.Reposition();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_itemList, UiLogic);

            base.Release();
        }
    }
}
