/*
 * Displays the celebration gift: one item panel for each entry of the gift list, plus one of three
 * buttons chosen by the gift's state. SetUp reads CelebrationGiftInfo from the shared
 * UiFireworkCelebrationLogic, subscribes RefreshInfo to EventCele1InfoRefresh and wires the claim
 * and recharge buttons. Each refresh clears the previous item panels through
 * ToolsForUI.ClearObjList and rebuilds them from the current data. The claim button only sends
 * RequestGetCele1Award and changes nothing locally, so the display updates only through
 * RefreshInfo. Release unsubscribes and clears the panels, pairing with SetUp.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiCelebrationGiftPanel : UiCelebrationSubPanelBase
    {
        [SerializeField, Header("礼包道具列表tabel")]
        public UITable m_awardListTabel;

        [SerializeField, Header("领取按钮")]
        public GameObject m_uiGetBtn;

        [SerializeField, Header("立即充值按钮")]
        public GameObject m_uiRechargeBtn;

        [SerializeField, Header("已领取按钮")]
        public GameObject m_uiAlreadyGetBtn;

        /// <summary>
        /// Re-read from the logic on every RefreshInfo. Each LtGift entry is a key/value pair that
        /// goes to SetData as item key and count, and State selects the visible button.
        /// </summary>
        private CLogicOperateActivity.CCelebrationGiftInfo theCurInfo;
        /// <summary>
        /// Item panel objects created by the last refresh, kept so that the next refresh and
        /// Release can clear them.
        /// </summary>
        private List<GameObject> m_ltAwardPanel;

        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            // Either early return leaves the event unsubscribed and the buttons unwired, so
            // missing logic or missing gift data gives a panel that does nothing.
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationGiftInfo;
            if (theCurInfo == null)
            {
                BLog.E("庆典礼包数据为空!!!");
                return;
            }

            // Subscribed before the first RefreshInfo call; Release removes the same handler.
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele1InfoRefresh += RefreshInfo;
            RefreshInfo();

            ToolsForUI.AddClickEvent(m_uiGetBtn, OnGetBtnClick);
            ToolsForUI.AddClickEvent(m_uiRechargeBtn, OnGotoRechargeBtnClick);
        }


        private void OnGetBtnClick(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.RequestGetCele1Award();
            }
        }

        private void OnGotoRechargeBtnClick(GameObject go)
        {
            m_aUiLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.UiProductShop_InitProductShopType);
        }

        protected override void RefreshInfo()
        {
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationGiftInfo;
            //物品
            if (m_awardListTabel != null)
            {
                GameObject target = null;
                UiCommonSmallItemPanel thePanel = null;
                // The old panels are passed to ClearObjList before a new list is allocated, so
                // each refresh shows only the current gifts.
                ToolsForUI.ClearObjList(ref m_ltAwardPanel, m_aUiLogic);

                m_ltAwardPanel = new List<GameObject>();
                // One prefab instance is created per gift in list order. For example, three LtGift
                // pairs give three panels, and the table repositions them below.
                for (int i = 0; i < theCurInfo.LtGift.Count; i++)
                {
                    target = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_GiftBagPageModel.prefab", m_awardListTabel.transform);
                    if (target != null)
                    {
                        thePanel = target.GetComponent<UiCommonSmallItemPanel>();
                        if (thePanel != null)
                        {
                            thePanel.gameObject.SetActive(true);
                            thePanel.UiLogic = m_aUiLogic;
                            thePanel.Init();
                            thePanel.SetData(theCurInfo.LtGift[i].key, theCurInfo.LtGift[i].value);
                            thePanel.AddClickEvent(m_aUiLogic.m_iMoudlePlay, m_aUiLogic);
                        }
                        // The object is added even when it has no UiCommonSmallItemPanel, so a
                        // later clear still reaches it.
                        m_ltAwardPanel.Add(target);
                    }
                }
            }
            m_awardListTabel.Reposition();

            SetButtonState();
        }

        /// <summary>
        /// Hides all three buttons first. Then State 0 shows recharge, 1 shows claim and 2 shows
        /// already-claimed; any other value leaves none visible.
        /// </summary>
        private void SetButtonState()
        {
            //清除按钮状态
            CommonDesigner.SetObjectVisable(m_uiGetBtn, false);
            CommonDesigner.SetObjectVisable(m_uiRechargeBtn, false);
            CommonDesigner.SetObjectVisable(m_uiAlreadyGetBtn, false);

            switch (theCurInfo.State)
            {
                case 0:
                    CommonDesigner.SetObjectVisable(m_uiRechargeBtn, true);
                    break;
                case 1:
                    CommonDesigner.SetObjectVisable(m_uiGetBtn, true);
                    break;
                case 2:
                    CommonDesigner.SetObjectVisable(m_uiAlreadyGetBtn, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The data and the handler are dropped only when m_aUiLogic exists, since the event lives
        /// on its module.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                theCurInfo = null;
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele1InfoRefresh -= RefreshInfo;
                ToolsForUI.ClearObjList(ref m_ltAwardPanel, m_aUiLogic);
            }
            base.Release();
        }
    }
}
