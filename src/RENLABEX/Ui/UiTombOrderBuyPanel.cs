/*
 * Shows the purchase offers and reward previews of the tomb order, backed by the tomb order state
 * held in the welfare logic. Init binds the close button and subscribes to the charge-success
 * event, which Release removes again, so the two calls must pair up. When showing finishes, ShowUi
 * sets up one buy item per available upgrade recharge entry and rebuilds two reward tables, one
 * from LtOrderReward and one from LtOrderRewardCanGet. A successful master purchase, or the close
 * button, closes the panel through the logic.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTombOrderBuyPanel : NGUIDesignerBase
    {
        /// <summary>
        /// 购买大师按钮
        /// </summary>
        [SerializeField]
        [Tooltip("购买大师按钮")]
        private UiTombOrderBuyMasterItem[] payMasterItems;
        /// <summary>
        /// 关闭购买大师
        /// </summary>
        [SerializeField]
        [Tooltip("关闭购买大师")]
        private GameObject closeBuyMaster;
        /// <summary>
        /// 大师预览奖励1
        /// </summary>
        [SerializeField]
        [Tooltip("大师预览奖励1")]
        private UITable m_uiReward1;
        /// <summary>
        /// 大师预览奖励2
        /// </summary>
        [SerializeField]
        [Tooltip("大师预览奖励2")]
        private UITable m_uiReward2;

        [SerializeField]
        [Tooltip("预览奖励1ScrollView")]
        private UIScrollView m_uiScrollView1;

        [SerializeField]
        [Tooltip("预览奖励2ScrollView")]
        private UIScrollView m_uiScrollView2;
        
        //墓碑数据
        public TombOrderInfo TombOrderInfo
        {
            // Read through the logic on every access, so it reflects the current welfare state
            // rather than a value cached at Init.
            get { return m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mTombOrderInfo; }
        }
        //墓碑逻辑
        private UiTombOrderBuyLogic m_iLogic;

        
        /// <summary>
        /// Small item panels created in the first and second reward tables, kept so they can be
        /// cleared before each refill and on Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> ltShowReward1Panels = new List<UiCommonSmallItemPanel>();
        private List<UiCommonSmallItemPanel> ltShowReward2Panels = new List<UiCommonSmallItemPanel>();

        public override void Init()
        {
            m_iLogic = UiLogic as UiTombOrderBuyLogic;
            // With no tomb order data there is nothing to show, so the panel asks the logic to
            // close.
            if (TombOrderInfo == null && m_iLogic != null)
            {
                m_iLogic.Close();
            }

            ltShowReward1Panels = new List<UiCommonSmallItemPanel>();
            ltShowReward2Panels = new List<UiCommonSmallItemPanel>();

            ToolsForUI.AddClickEvent(closeBuyMaster, OnClickCloseBuyMasterBtn);
            // Undone in Release; without that the welfare logic would keep calling into a released
            // panel.
            m_iLogic.MoudlePlay.LogicWelfare.EventChargeSuccess += OnChargeSuccess;
            base.Init();
        }

        public override void ShowFinished()
        {
            // Content is built once showing has finished rather than during Init.
            ShowUi();
            base.ShowFinished();
        }

        public override void Release()
        {
            if (ltShowReward1Panels != null)
            {
                // Both lists are cleared before the event is removed and the base release runs.
                ToolsForUI.ClearPanelList(ref ltShowReward1Panels, UiLogic);
            }

            if (ltShowReward2Panels != null)
            {
                ToolsForUI.ClearPanelList(ref ltShowReward2Panels, UiLogic);
            }
            m_iLogic.MoudlePlay.LogicWelfare.EventChargeSuccess -= OnChargeSuccess;
            base.Release();
        }

        private void ShowUi()
        {
            if (TombOrderInfo != null)
            {
                if (payMasterItems != null)
                {
                    // Items pair with upgradeRechargeInfos by index: with 3 items and 2 infos,
                    // items 0 and 1 are set up and item 2 is left as it was. The recharge type 3
                    // passed here is what the item later hands to ChargePay.
                    for (int i = 0; i < payMasterItems.Length; i++)
                    {
                        if (TombOrderInfo.upgradeRechargeInfos != null && TombOrderInfo.upgradeRechargeInfos.Count > i)
                        {
                            payMasterItems[i].UiLogic = m_iLogic;
                            payMasterItems[i].Init(TombOrderInfo.upgradeRechargeInfos[i], 3);
                        }
                    }
                }
            }

            if (m_uiReward1 != null)
            {
                // Clearing first keeps a repeated call from stacking a second set of items into
                // the table.
                ToolsForUI.ClearPanelList(ref ltShowReward1Panels, UiLogic);
                if (m_iLogic.MoudlePlay.LogicWelfare.LtOrderReward != null &&
                    m_iLogic.MoudlePlay.LogicWelfare.LtOrderReward.Count > 0)
                {
                    int count = m_iLogic.MoudlePlay.LogicWelfare.LtOrderReward.Count;
                    // The callback runs once per created item with its index, which maps straight
                    // into LtOrderReward, so item idx shows that entry's nID and nValue.
                    ToolsForUI.AddPanelList(ref ltShowReward1Panels, UiLogic, count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                        m_uiReward1.transform,
                        (item, idx) =>
                        {
                            item.UiLogic = UiLogic;
                            item.Init();
                            int shopID = m_iLogic.MoudlePlay.LogicWelfare.LtOrderReward[idx].nID;
                            int shopCount = m_iLogic.MoudlePlay.LogicWelfare.LtOrderReward[idx].nValue;
                            item.SetData(shopID, shopCount);
                        }
                        );
                }
                // Runs even when the list is empty, so the table still lays out after its children
                // were cleared.
                m_uiReward1.Reposition();
            }


            if (m_uiReward2 != null)
            {
                ToolsForUI.ClearPanelList(ref ltShowReward2Panels, UiLogic);
                if (m_iLogic.MoudlePlay.LogicWelfare.LtOrderRewardCanGet != null &&
                    m_iLogic.MoudlePlay.LogicWelfare.LtOrderRewardCanGet.Count > 0)
                {
                    int count = m_iLogic.MoudlePlay.LogicWelfare.LtOrderRewardCanGet.Count;
                    // Same fill as the first table, but sourced from LtOrderRewardCanGet.
                    ToolsForUI.AddPanelList(ref ltShowReward2Panels, UiLogic, count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                        m_uiReward2.transform,
                        (item, idx) =>
                        {
                            item.UiLogic = UiLogic;
                            item.Init();
                            int shopID = m_iLogic.MoudlePlay.LogicWelfare.LtOrderRewardCanGet[idx].nID;
                            int shopCount = m_iLogic.MoudlePlay.LogicWelfare.LtOrderRewardCanGet[idx].nValue;
                            item.SetData(shopID, shopCount);
                        }
                        );
                }

                m_uiReward2.Reposition();
            }
            // Reset after both tables are repositioned so each view returns to its start position
            // for the new layout.
            if (m_uiScrollView1 != null)
            {
                m_uiScrollView1.ResetPosition();
            }
            if (m_uiScrollView2 != null)
            {
                m_uiScrollView2.ResetPosition();
            }
        }

        private void OnClickCloseBuyMasterBtn(GameObject go)
        {
            m_iLogic.Close();
        }

        private void OnChargeSuccess(bool isBuyMaster)
        {
            // Only a master purchase closes the panel; other charge successes leave it open.
            if (isBuyMaster)
            {
                m_iLogic.Close();
            }
        }
    }
}
