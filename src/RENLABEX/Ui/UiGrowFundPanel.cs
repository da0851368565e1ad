/*
 * Shows the growth fund board: a daily reward button with claimed and unclaimed backgrounds, and a
 * recycling list whose rows are UiGrowFundItemPanel instances built from the shared grow fund
 * state. Init sorts the fund list before building the list, so row indexes follow the sorted
 * order. It then subscribes to the award-refresh event, which Release removes again. Refresh
 * events of type 0 redraw only the daily state; other types ask the list to refresh its rows.
 */
using System;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成长基金UI
    /// </summary>
    public class UiGrowFundPanel : UiWelfareBoardBase
    {

        //每日领取按钮
        [SerializeField, Tooltip("每日领取按钮")]
        private GameObject obj_GetBtn;

        //每日领取背景（未领取）
        [SerializeField, Tooltip("未领取背景")]
        private GameObject obj_Not;

        //每日领取背景（已领取）
        [SerializeField, Tooltip("已领取背景")]
        private GameObject obj_Done;

        [Header("无限列表")]
        [SerializeField]
        private RENLABEXListControl controlList;

        [Header("滚动条")]
        [SerializeField]
        private UIScrollView scrollview;

        private UiWelfareLogic mLogic;
        /// <summary>
        /// Read through the welfare state on every access, so it reflects the current fund data and
        /// needs mLogic to be set by Init.
        /// </summary>
        public CGrowFundInfo mFund
        {
            get
            {
                return mLogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund;
            }
        }

        public override void Release()
        {
            mLogic.MoudlePlay.LogicWelfare.EventRefreshAwardState -= OnRefreshAwardState;
            controlList.Release(OnReleaseItemPanel);
        }

        /// <summary>
        /// Keeps the scroll view's panel 10 above the given depth so the list draws over the board;
        /// nothing happens without a scroll view.
        /// </summary>
        public void SetControlListPanelDepth(int _depth)
        {
            if (scrollview != null)
            {
                UIPanel script = scrollview.GetComponent<UIPanel>();
                script.depth = _depth + 10;
            }
        }
        
        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);
            mLogic = iLogic;
            UIEventListener.Get(obj_GetBtn).onClick = ClickDayAward;
            mLogic.MoudlePlay.LogicWelfare.SortFundList();
            ChangeDayItem();
            UpdateList();
            // Subscribed last and removed in Release; Release must run once for each Init, or
            // handlers pile up on the shared event.
            mLogic.MoudlePlay.LogicWelfare.EventRefreshAwardState += OnRefreshAwardState;
        }

        //领取每日奖励
        private void ClickDayAward(GameObject go)
        {
            // Type 0 marks the daily reward; the id is left at its default, unlike the row claims,
            // which send their entry id.
            CTakeFundAwardMsg1233 msg1 = new CTakeFundAwardMsg1233();
            msg1.type = 0;
            ATPackage.Instance.SendToServer(msg1, m_iLogic.MoudlePlay.Master.NetGame);
        }

        //每日的领取状态
        private void ChangeDayItem()
        {
            if (mFund != null)
            {
                CTools.SetActive(obj_Not, !mFund.bDayRewardState);
                CTools.SetActive(obj_Done, mFund.bDayRewardState);
            }
        }

        //加载成长等级节点
        private void UpdateList()
        {
            if(controlList == null)
            {
                return;
            }
            // The setup callback is set before RefreshCellCount so the list can build each cell
            // through OnAddItem. With an empty fund list no refresh is requested and existing
            // cells stay.
            controlList.EventSetupObj = this.OnAddItem;
            if(mFund.lt_funddata.Count > 0)
            {
                controlList.RefreshCellCount(mFund.lt_funddata.Count, true, true);
            }
        }

        /// <summary>
        /// Reuses a queued free cell when there is one, or else loads the row prefab under the
        /// list. A row lacking UiGrowFundItemPanel, or an index past the end of the fund list, is
        /// removed and null is returned.
        /// </summary>
        private GameObject OnAddItem(int _nIndex)
        {
            GameObject itemObj = null;
            //先从缓存里面检查，有没有空闲的Item实体
            if (controlList.CellQueue.Count > 0)
            {
                itemObj = controlList.CellQueue.Dequeue();
            }
            if (itemObj == null)
            {
                itemObj = base.UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_GrowthFundlistModel.prefab", controlList.transform);
            }
            if (itemObj != null)
            {
                // Reset because a recycled cell keeps whatever transform it had before.
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                UiGrowFundItemPanel script = itemObj.GetComponent<UiGrowFundItemPanel>();
                if (script == null)
                {
                    base.UiLogic.RemovePanel(itemObj);
                    return null;
                }

                if(mFund.lt_funddata.Count > _nIndex)
                {
                    script.Init(m_iLogic, mFund.lt_funddata[_nIndex]);
                }
                else
                {
                    base.UiLogic.RemovePanel(itemObj);
                    return null;
                }
            }
            return itemObj;
        }

        //释放物体
        private void OnReleaseItemPanel(GameObject aObj)
        {
            UiGrowFundItemPanel script = aObj.GetComponent<UiGrowFundItemPanel>();
            if (script != null)
            {
                script.Release();
            }
            base.UiLogic.RemovePanel(aObj);
        }

        //刷新领取数据
        private void OnRefreshAwardState(int _type, int _id)
        {
            // _type 0 means the daily reward changed; any other value refreshes the list rows
            // instead.
            if (_type == 0)
            {
                //刷新每日的按钮
                ChangeDayItem();
            }
            else
            {
                //刷新滚动列表
                controlList.Refresh(false);
            }
        }

        /// <summary>
        /// Only the daily state is redrawn here; list rows update through the award-refresh event.
        /// </summary>
        public override void Refresh()
        {
            ChangeDayItem();
        }

        /// <summary>
        /// 刷新 面板深度
        /// </summary>
        public override void RefreshPanelDepth(int nDepth)
        {
            SetControlListPanelDepth(nDepth);
            base.RefreshPanelDepth(nDepth);
        }     
    }
}
