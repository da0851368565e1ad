/*
 * Runs the lucky-cat recharge-reward window, which lists the recharge reward tiers, shows the
 * total recharged jade and counts down to the end of the activity. ShowFinished binds the buttons
 * and two logic callbacks. A full list refresh rebuilds every tier item from rewardItem, while a
 * single-reward notice only flips the matching item to its claimed look. Release cancels the
 * countdown, clears the items and unbinds both callbacks.
 */
using System.Collections.Generic;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLuckCatRechargeDesigner : NGUIDesignerBase
    {

        [SerializeField, Header("关闭按钮")]
        private GameObject closeBtn = null;
        [SerializeField, Header("活动时间")] 
        private UILabel dayTime = null;
        [SerializeField, Header("累计充值")]
        private UILabel totalMoney = null;
        [SerializeField, Header("前往按钮")]
        private GameObject goCharge = null;
        [SerializeField, Header("table列表")]
        private UITable itemTable = null;
        [SerializeField, Header("scrollview")]
        private UIScrollView itemScrollView = null;


        private UiLuckCatRechargeLogic mLogic = null;

        private List<UiLuckCatRechargeItem> itemList = null;
        message.SResponsePlutusCatMsg2432 luckData
        {
            get
            {
                if (mLogic == null)
                {
                    return null;
                }

                return mLogic.m_iMoudlePlay.LogicLuckCat.LuckCatData;
            }
        }

        /// <summary>
        /// Cancels the countdown before clearing the list and callbacks, so no timer or server
        /// notice touches the released items.
        /// </summary>
        public override void Release()
        {
            CancelInvoke("SetActivityTime");
            ToolsForUI.ClearPanelList(ref itemList, UiLogic);
            ToolsForUI.AddClickEvent(closeBtn, null);
            ToolsForUI.AddClickEvent(goCharge, null);
            mLogic.m_iMoudlePlay.LogicLuckCat.OnRefreshRechargeAwarNotify = null;
            mLogic.m_iMoudlePlay.LogicLuckCat.OnRefreshSingleRechargeNotify = null;
            base.Release();
        }

        /// <summary>
        /// Returns without binding anything when there is no activity data; otherwise it binds the
        /// handlers, starts the one-second countdown and builds the list.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            mLogic = UiLogic as UiLuckCatRechargeLogic;

            if (luckData == null)
            {
                return;
            }

            ToolsForUI.AddClickEvent(closeBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(goCharge, OnClickGoChargeBtn);
            // The logic calls RefreshItem to rebuild the whole list, and OnRefreshGet with a
            // reward id when a single reward has been claimed.
            mLogic.m_iMoudlePlay.LogicLuckCat.OnRefreshRechargeAwarNotify = RefreshItem;
            mLogic.m_iMoudlePlay.LogicLuckCat.OnRefreshSingleRechargeNotify = OnRefreshGet;
            InvokeRepeating("SetActivityTime", 0f, 1);
            RefreshItem();
            RefreshTotalMoney();
        }
        private void OnClickLeftBtn(GameObject go)
        {
            if (itemScrollView != null)
            {
                itemScrollView.ChangePageByNowPage(-1);
            }
        }

        private void OnClickRightBtn(GameObject go)
        {
            if (itemScrollView != null)
            {
                itemScrollView.ChangePageByNowPage(1);
            }
        }

        private void OnClickGoChargeBtn(GameObject go)
        {
            mLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.E_PANNEL_SHOP_NEW);
        }

        /// <summary>
        /// Puts the total recharged jade into a localized text template.
        /// </summary>
        private void RefreshTotalMoney()
        {
            this.SetLabelText(totalMoney, CTools.GetTextByStrID(90175342, luckData.totalRechargeJade));
        }

        /// <summary>
        /// Stops ticking once the end time has passed; otherwise it converts the remaining seconds
        /// to milliseconds (60 seconds becomes 60000) for the formatter.
        /// </summary>
        private void SetActivityTime()
        {
            if (luckData.acEndTime < (int)mLogic.m_iMoudlePlay.Master.CurServerTime)
            {
                CancelInvoke("SetActivityTime");
                return;
            }
            int time = (int)(luckData.acEndTime - mLogic.m_iMoudlePlay.Master.CurServerTime);
            this.SetLabelText(dayTime, CTools.GetTextByStrID(90098574, CTools.GetTimeFormatForItemLimitedtime(time * 1000L)));
        }

        private void OnClickCloseBtn(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// Also refreshes the total, then destroys and recreates one item per rewardItem entry and
        /// resets the table layout and scroll position.
        /// </summary>
        private void RefreshItem()
        {
            RefreshTotalMoney();

            ToolsForUI.ClearPanelList(ref itemList, UiLogic);
            ToolsForUI.AddPanelList(ref itemList, UiLogic, luckData.rewardItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/FourtuneCatTipsWinow_ItemModel.prefab"
                , itemTable.transform, SetItem);
            itemTable.Reposition();
            itemScrollView.ResetPosition();
        }

        /// <summary>
        /// Item order follows the order of rewardItem.
        /// </summary>
        void SetItem(UiLuckCatRechargeItem panel, int index)
        {
            if (panel == null)
            {
                return;
            }
            panel.SetData(luckData.rewardItem[index]);
        }

        /// <summary>
        /// Updates only the first item whose rewardId matches; the item's stored rewardState stays
        /// unchanged.
        /// </summary>
        void OnRefreshGet(int id)
        {
            if (itemList == null)
            {
                return;
            }
            foreach (var modIndex in itemList)
            {
                if (modIndex.itemInfo.rewardId == id)
                {
                    modIndex.RefreshState();
                    break;
                }
            }
        }

    }

}
