/*
 * Shows one row of the cumulative-recharge list. SetData fills the title, the reward item and the
 * state buttons from a CTotalDaysRechageInfo and keeps that info for the click handler. Init must
 * run first so that m_aUiLogic is set for the item panel and the claim request. A click either
 * shows a notice or sends a claim with the row's index.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiCommercializeDailyChargePanel : NGUIPanelBase
    {
        [SerializeField, Header("Tittle")]
        UILabel m_uiTittleLabel;
        [SerializeField, Header("道具")]
        UiCommonSmallItemPanel m_aSmallItemPanel;
        [SerializeField, Header("可以领取按钮")]
        UIButton m_uiGetBtn;
        [SerializeField, Header("已经领取按钮")]
        GameObject m_uiHasBtn;
        [SerializeField, Header("不能领取按钮")]
        UIButton m_uiCantGetBtn;
        [SerializeField, Header("红点")]
        GameObject m_uiRedPointObj;

        CLogicCommercialize.CTotalDaysRechageInfo m_aInfo;
        UiCommercializeDailyCharge m_aUiLogic;

        public override void Init()
        {
            m_aUiLogic = (UiCommercializeDailyCharge)UiLogic;
            base.Init();
        }

        public void SetData(CLogicCommercialize.CTotalDaysRechageInfo aInfo)
        {
            m_aInfo = aInfo;
            int nStrID = 90100632;
            // Text 90100632 receives, in order: nMaxDays, satisfied days, nMaxDays again, and the
            // required jade.
            string strShow = CTools.GetTextByStrID(nStrID, aInfo.nMaxDays, aInfo.nCurrSatisfyDays, aInfo.nMaxDays, aInfo.nNeedRechageJadeNum);
            if (m_uiTittleLabel != null)
            {
                m_uiTittleLabel.text = strShow;
            }

            if(m_aSmallItemPanel != null)
            {
                m_aSmallItemPanel.UiLogic = m_aUiLogic;
                m_aSmallItemPanel.Init();
                m_aSmallItemPanel.SetData(aInfo.aItem.nItemID, aInfo.aItem.nItemNum);
            }

            if(m_uiGetBtn != null)
            {
                // The claim and can't-claim buttons, and the red dot, are updated only when
                // m_uiGetBtn is assigned. Both buttons route to OnClickGet, which decides what to
                // do from the stored state. The red dot follows CanReceive.
                ToolsForUI.FastSetActive(m_uiGetBtn, aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.CanReceive);
                ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickGet);
                ToolsForUI.FastSetActive(m_uiRedPointObj, aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.CanReceive);

                ToolsForUI.FastSetActive(m_uiCantGetBtn, aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.Undone);
                ToolsForUI.AddClickEvent(m_uiCantGetBtn, OnClickGet);
            }

            if(m_uiHasBtn != null)
            {
                ToolsForUI.FastSetActive(m_uiHasBtn, aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.HasReceived);
            }
        }

        /// <summary>
        /// Reads the state stored by the last SetData. Undone shows notice 90190102, CanReceive
        /// sends an Accumutate claim for nIndex, and HasReceived does nothing.
        /// </summary>
        private void OnClickGet(GameObject aSender)
        {
            if(m_aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.Undone)
            {
                m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190102), 0, true, false);
            }
            else if(m_aInfo.eState == CLogicCommercialize.CTotalDaysRechageInfo.E_DaysRechargeState.CanReceive
                && m_aUiLogic != null)
            {
                m_aUiLogic.SendCAccumulativeRechageRewardMsg1651(CLogicCommercialize.E_DailyChargeFuncType.Accumutate, m_aInfo.nIndex);
            }
        }
    }
}
