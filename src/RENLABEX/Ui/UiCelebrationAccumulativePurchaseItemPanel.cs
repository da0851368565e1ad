/*
 * Fills one row of the celebration cumulative-recharge list from a message.CeleRechargeInfo. It
 * sets the description text and moves m_jadeRoot to the label's right edge. It hides every reward
 * slot, then shows and fills one slot per reward, and shows one of three buttons according to
 * canGet. The recharge and get buttons call back through two public events that the owning list
 * panel assigns before SetUp. The get event carries the entry's operationLib. The owner calls
 * SetUp again on the same row with the server's reply to refresh it after a reward is claimed.
 */
using RENLABEX.Game;
using LiteCommon;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///  庆典界面累冲板子
    /// </summary>
    public class UiCelebrationAccumulativePurchaseItemPanel : NGUIPanelBase {

        #region serializefiled
        [SerializeField, Header("第一排文字显示")]
        private UILabel m_thedesLabel;

        [SerializeField, Header("钻石和即可购买文字父节点")]
        private Transform m_jadeRoot;

        [SerializeField, Header("充值按钮")]
        private GameObject m_uiRechargeBtn;

        [SerializeField, Header("领取按钮")]
        private GameObject m_uiGetBtn;

        [SerializeField, Header("已领取按钮")]
        private GameObject m_uiAlreadyGetBtn;
        #endregion 

        /// <summary>
        /// Last data passed to SetUp; SetButtonState, OnGetBtnClick and GetAccumRechargeId all read
        /// it, so it must be assigned before any of them run.
        /// </summary>
        message.CeleRechargeInfo theCurInfo;

        #region Data Members
        [SerializeField,Header("奖励物品")]
        UiCommonSmallItemPanel[] m_allTheRewardInfo = new UiCommonSmallItemPanel[5];

        /// <summary>
        /// Both events are assigned by the owning list panel before SetUp, and each handler checks
        /// for null, so a row without an owner ignores clicks.
        /// </summary>
        public System.Action EventGotoRecharge;
        public System.Action<int> EventGetAccumulativePurchaseReward;
        #endregion

        public void SetUp(message.CeleRechargeInfo info)
        {
            theCurInfo = info;
            // On null data the row keeps whatever it showed before, but theCurInfo is now null, so
            // GetAccumRechargeId returns 0 and the row no longer matches any reward reply.
            if (theCurInfo == null)
            {
                BLog.E("当前累冲条目数据为空!!");
                return;
            }

            if (m_thedesLabel != null)
            {
                m_thedesLabel.text = info.context;
            }

            if (m_jadeRoot != null)
            {
                // The x position is the label's local x plus its width, with y and z unchanged;
                // for example, a label at x = -100 with width 240 puts the root at x = 140.
                m_jadeRoot.localPosition = new Vector3(this.m_thedesLabel.transform.localPosition.x + this.m_thedesLabel.width, m_jadeRoot.localPosition.y, m_jadeRoot.localPosition.z);
            }
    

            // Every slot is hidden first so a row that is set up again with fewer rewards does not
            // keep stale items visible.
            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {
                if (m_allTheRewardInfo[i] != null)
                {
                    m_allTheRewardInfo[i].gameObject.SetActive(false);
                }
            }

            if (info.rewards != null)
            {
                for (int i = 0; i < info.rewards.Count; i++)
                {
                    if (this.m_allTheRewardInfo[i] == null)
                        continue;
                    m_allTheRewardInfo[i].SetActive(true);

                    m_allTheRewardInfo[i].UiLogic = this.UiLogic;
                    m_allTheRewardInfo[i].Init();
                    int itemID = theCurInfo.rewards[i].key;
                    int itemNum = theCurInfo.rewards[i].value;
                    RENLABEX.Data.ItemBaseData itembasedata =  RENLABEX.Data.ItemBaseData.Dict[itemID];
                    // Item counts are shown in weight mode using the current role's nWeight.
                    m_allTheRewardInfo[i].SetNomalItemNums(RENLABEX.Data.E_WeightOrLevel.Weight, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itembasedata, itemNum);
                    m_allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, this.UiLogic, null);
                }
            }

            // Runs after theCurInfo is assigned, because the button choice reads canGet from it.
            SetButtonState();

            ToolsForUI.AddClickEvent(m_uiRechargeBtn, OnGotoRechargeBtnClick);
            ToolsForUI.AddClickEvent(m_uiGetBtn, OnGetBtnClick);
        }

        private void SetButtonState()
        {
            if (theCurInfo == null)
            {
                BLog.E("当前累冲条目数据为空!!");
                return;
            }
           
            CommonDesigner.SetObjectVisable(this.m_uiGetBtn, false);
            CommonDesigner.SetObjectVisable(this.m_uiRechargeBtn, false);
            CommonDesigner.SetObjectVisable(this.m_uiAlreadyGetBtn, false);

            // canGet 0 shows recharge, 1 shows get and 2 shows already-claimed; any other value
            // leaves all three buttons hidden because they were all hidden just above.
            switch (theCurInfo.canGet)
            {
                case 0:
                    CommonDesigner.SetObjectVisable(this.m_uiRechargeBtn, true);
                    break;
                case 1:
                    CommonDesigner.SetObjectVisable(this.m_uiGetBtn, true);
                    break;
                case 2:
                    CommonDesigner.SetObjectVisable(this.m_uiAlreadyGetBtn, true);
                    break;
            }
        }


        private void OnGotoRechargeBtnClick(GameObject go)
        {
            if(EventGotoRecharge != null)
            {
                EventGotoRecharge();
            }
        }

        private void OnGetBtnClick(GameObject go)
        {
            if (EventGetAccumulativePurchaseReward != null)
            {
                // The operationLib id tells the owner which entry to request a reward for.
                EventGetAccumulativePurchaseReward(theCurInfo.operationLib);
            }

        }


        /// <summary>
        /// Returns 0 when there is no data, so the owner's id match on a reward reply skips this
        /// row.
        /// </summary>
        public int GetAccumRechargeId()
        {
            if(theCurInfo != null)
            {
                return theCurInfo.operationLib;
            }
            return 0;
        }


        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }
}
