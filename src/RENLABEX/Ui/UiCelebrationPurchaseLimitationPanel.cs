/*
 * Shows the limited-purchase offer: the item bought, its original and current price, and either a
 * buy or an already-bought button. SetUp reads CelebrationPurchaseLimitationInfo from the shared
 * logic, fills the item and the prices once, and subscribes RefreshInfo to EventCele3InfoRefresh.
 * A refresh re-reads the data but updates only the buttons. Buying is handed to the logic's
 * PurchaseLimitationFirework with the offer's RechargeId.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiCelebrationPurchaseLimitationPanel : UiCelebrationSubPanelBase
    {
        [SerializeField, Header("限购获得道具")]
        public UiCommonSmallItemPanel m_fireworkItem;

        [SerializeField, Header("原价根结点")]
        private GameObject m_uiOrgionPriceRoot;

        [SerializeField, Header("原价label")]
        private UILabel m_uiOrgionPriceLabel;

        [SerializeField, Header("原价ICON")]
        private RenlabexUISprite m_uiOrgionPriceIcon;

        [SerializeField, Header("现价label")]
        private UILabel m_uiCurPriceLabel;

        [SerializeField, Header("现价ICON")]
        private RenlabexUISprite m_uiCurPriceIcon;

        [SerializeField, Header("购买按钮")]
        private GameObject m_uiBuyBtn;

        [SerializeField, Header("已购买按钮")]
        private GameObject m_uiAlreadyByBtn;

        /// <summary>
        /// Replaced on each refresh; the item and prices drawn in SetUp are not redrawn from the
        /// new object.
        /// </summary>
        private CLogicOperateActivity.CCelebrationPurchaseLimitationInfo theCurInfo;
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }
            // Subscribed before the null check, so the handler stays registered even when SetUp
            // returns early; Release removes it either way.
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele3InfoRefresh += RefreshInfo;
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationPurchaseLimitationInfo;
            if (theCurInfo == null)
            {
                BLog.E("限购数据为空!!!");
                return;
            }
            if (m_fireworkItem != null)
            {
                m_fireworkItem.gameObject.SetActive(true);
                m_fireworkItem.UiLogic = m_aUiLogic;
                m_fireworkItem.Init();
                m_fireworkItem.SetupData(theCurInfo.PurchaseLimitProp);
                m_fireworkItem.AddClickEvent(m_aUiLogic.m_iMoudlePlay, m_aUiLogic);
            }
            // SetButtonState reads theCurInfo, so it must come after the assignment above.
            SetButtonState();
            if (m_uiOrgionPriceLabel != null)
            {
                m_uiOrgionPriceLabel.text = theCurInfo.OriginalPrice.ToString();
            }

            if (m_uiCurPriceLabel != null)
            {
                m_uiCurPriceLabel.text = theCurInfo.Price.ToString();
            }

            ToolsForUI.AddClickEvent(m_uiBuyBtn, OnGetBtnClick);
        }

        /// <summary>
        /// State 0 shows buy and 1 shows already-bought; other values hide both.
        /// </summary>
        private void SetButtonState()
        {
            //清除按钮状态
            CommonDesigner.SetObjectVisable(m_uiBuyBtn, false);
            CommonDesigner.SetObjectVisable(m_uiAlreadyByBtn, false);
            switch (theCurInfo.State)
            {
                case 0:
                    CommonDesigner.SetObjectVisable(m_uiBuyBtn, true);
                    break;
                case 1:
                    CommonDesigner.SetObjectVisable(m_uiAlreadyByBtn, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the RechargeId of the data current at click time, since refreshes replace
        /// theCurInfo.
        /// </summary>
        private void OnGetBtnClick(GameObject go)
        {

            if (m_aUiLogic != null)
            {
                m_aUiLogic.PurchaseLimitationFirework(theCurInfo.RechargeId);
            }
        }

        /// <summary>
        /// Only the state-driven buttons change on refresh.
        /// </summary>
        protected override void RefreshInfo()
        {
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationPurchaseLimitationInfo;
            SetButtonState();
        }

        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele3InfoRefresh -= RefreshInfo;
            }
            base.Release();
        }
    }
}
