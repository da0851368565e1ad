/*
 * Shows the direct-purchase shop page of the operations activity window, with one item panel per
 * entry in the activity logic's direct-purchase list and a daily-reward button. Init stores the
 * window logic, hooks three logic callbacks and asks for the sell info. Replies to that request
 * rebuild the item list through RefreshUI or OnUpdateDirectPurchasing, which fill each panel in
 * SetupItem. The daily-reward button sends a claim request and listens on GetRewardNotice until a
 * matching success arrives. RestThePanel and Release undo these hooks.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using UnityEngine;
    using RENLABEX.Game;

    /// <summary>
    /// 直购商店的显示界面
    /// </summary>
    public class UiOperateActivityDirectPurchasingPanel : UiOperaActivityPanelBase
    {
        #region Designer UI Follows

        /// <summary>
        /// 每日登陆显示
        /// </summary>
        [SerializeField, Header("每日奖励显示")]
        private GameObject theGetReward_Notice;

        /// <summary>
        /// 每日登陆已领取显示
        /// </summary>
        [SerializeField, Header("每日奖励显示——已领取")]
        private GameObject theGetReward_Notice_haveGet;
        /// <summary>
        /// Its panel depth is kept one above the window depth so the item list draws on top of the
        /// page.
        /// </summary>
        [SerializeField,Header("UIScrollView")]
        private UIScrollView m_iScrollView;
        /// <summary>
        /// DirectPurchasingWindow_Model挂载点
        /// </summary>
        [SerializeField,Header("Tabel挂点")]
        private UITable m_iTable;

        #endregion

        #region Variable Defines

        /// <summary>
        /// Window logic passed to Init; it owns the item panels that are created and cleared.
        /// </summary>
        private UiOperateActivityLogic mLogic;
        /// <summary>
        /// Item panels currently shown, one per entry in ltDirectPurchasingData, in the same order.
        /// </summary>
        private List<UiOperateActivityDirectPurchasingItemPanel> m_ltDirectPurchasingItem;

        /// <summary>
        /// 数据逻辑
        /// </summary>
        private RENLABEX.Game.CLogicOperateActivity LogicOpreateActivity
        {
            get { return RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
        }

        #endregion

        #region Variable ReadOnly

        /// <summary>
        /// Prefab instanced once per direct-purchase entry under m_iTable.
        /// </summary>
        private const string DirectPurchasingItemPrefabPath = "Assets/Source_UI/UISource/Source_Prefab/" + 
                                                              "package_ui_OperateWindow/DirectPurchasingWindow_Model.prefab";

        #endregion

        #region Built-in

        public override void RestThePanel()
        {
            // Clears the callbacks so later list or result replies no longer reach this panel once
            // it is reset.
            ToolsForUI.ClearPanelList(ref m_ltDirectPurchasingItem, mLogic);
            LogicOpreateActivity.EventRecieveDirectPurchasingListNotify = null;
            LogicOpreateActivity.EventRecieveDirectPurchasingResultNotify = null;
            LogicOpreateActivity.EventRecieveUpdateDirectPurchasing = null;
        }

        public override void Release()
        {
            // Drops the daily-reward listener in case a claim reply never came back.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            base.Release();
        }

        /// <summary>
        ///						设置窗口层级
        /// </summary>
        /// <param name="nDepth"></param>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (m_iScrollView != null)
            {
                // For example, a window depth of 10 puts the scroll view at 11.
                m_iScrollView.panel.depth = nDepth + 1;
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="iLogic"></param>
        public override void Init(UiOperateActivityLogic iLogic, int _TheIndex)
        {
            base.Init(iLogic, _TheIndex);

            mLogic = iLogic;
            // 绑定点击回调
            ToolsForUI.AddClickEvent(theGetReward_Notice, OnClickTheGetDayReward);

            // Callbacks are set before the request below, so the reply already has a handler when
            // it arrives.
            LogicOpreateActivity.EventRecieveDirectPurchasingListNotify = RefreshUI;
            LogicOpreateActivity.EventRecieveDirectPurchasingResultNotify = OnDirectPurchasingResult;
            LogicOpreateActivity.EventRecieveUpdateDirectPurchasing = OnUpdateDirectPurchasing;

            LogicOpreateActivity.SendGetDirectSellInfo();

            if (theInfo != null)
            {
                // Exactly one of the two reward markers is visible: the claim button until the
                // daily reward is taken, then the claimed marker.
                CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
            }
        }

        private void RefreshUI()
        {
            // Clears and rebuilds the whole list, so a list of 5 entries gives 5 fresh panels
            // built by SetupItem in order.
            ToolsForUI.ClearPanelList(ref m_ltDirectPurchasingItem, mLogic);
            if (m_iTable != null)
            {
                ToolsForUI.AddPanelList(ref m_ltDirectPurchasingItem, mLogic, LogicOpreateActivity.ltDirectPurchasingData.Count, DirectPurchasingItemPrefabPath, m_iTable.transform, SetupItem);
            }
            if (m_iScrollView != null)
            {
                // Depth is set again because the rebuilt scroll view may not carry the depth set
                // in SetWindowDepth.
                m_iScrollView.panel.depth = mLogic.WindowDepth + 1;
            }
            if (m_iTable != null)
            {
                // The table is repositioned first so ResetPosition measures the laid-out items.
                m_iTable.Reposition();
            }
            if (m_iScrollView != null)
            {
                m_iScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Same rebuild as RefreshUI, but the scroll position is reset only when bDelete is true; a
        /// plain update leaves the list where the player scrolled.
        /// </summary>
        private void OnUpdateDirectPurchasing(bool bDelete)
        {
            ToolsForUI.ClearPanelList(ref m_ltDirectPurchasingItem, mLogic);
            if (m_iTable != null)
            {
                ToolsForUI.AddPanelList(ref m_ltDirectPurchasingItem, mLogic, LogicOpreateActivity.ltDirectPurchasingData.Count, DirectPurchasingItemPrefabPath, m_iTable.transform, SetupItem);
            }
            if (m_iScrollView != null)
            {
                m_iScrollView.panel.depth = mLogic.WindowDepth + 1;
            }
            if (m_iTable != null)
            {
                m_iTable.Reposition();
            }
            if (bDelete && m_iScrollView != null)
            {
                m_iScrollView.ResetPosition();
            }
        }

        private void SetupItem(UiOperateActivityDirectPurchasingItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = mLogic;
                _panel.Init();
                // An index beyond the data count leaves the panel initialised but without data.
                if (_index < LogicOpreateActivity.ltDirectPurchasingData.Count)
                {
                    _panel.SetData(LogicOpreateActivity.ltDirectPurchasingData[_index]);
                }
            }
        }

        /// <summary>
        /// 获得直购信息结果
        /// </summary>
        /// <param name="bResult"></param>
        /// <param name="nRechargeId"></param>
        private void OnDirectPurchasingResult(bool bResult, int nRechargeId)
        {
            // Hands the purchase result back to the logic for handling.
            LogicOpreateActivity.OnDirectPurchasingResult(bResult, nRechargeId);
        }

        /// <summary>
        /// 点击领取每日奖励回调
        /// </summary>
        /// <param name="go"></param>
        private void OnClickTheGetDayReward(GameObject go)
        {
            // 请求领取每日刷新请求，这个地方如果不为空，那么就表示第一次请求还没有收到回复及其相关处理的话就会导致相关预判是正确的，不会响应
            // 所以默认第一个响应收到的时候再移出监听
            if (theInfo != null)
            {
                // Removing before adding keeps only one subscription even after repeated clicks,
                // so one reply refreshes the markers once.
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;
                // Type 0 is the same value OnRefreshTheItem checks for before it accepts a reply.
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theInfo.ActivityDataID, 0, 0);
            }
        }

        /// <summary>
        /// 接收到领取回复的时候刷新显示状态
        /// </summary>
        /// <param name="isSuc"></param>
        /// <param name="theBigID"></param>
        private void OnRefreshTheItem(bool isSuc, int theBigID, int theType, int theSmallID)
        {
            // 数据不为空并且ID匹配并且相应表示成功的时候才更新显示状态,然后将自己移出监听队列
            if (theInfo != null && theInfo.ActivityDataID == theBigID && (theType == 0) && isSuc)
            {
                // The markers follow theInfo.isGetTheDaliyReward as it stands when the reply
                // arrives.
                CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
                // 成功之后移出监听
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            }
        }

        /// <summary>
        /// 更新直购信息
        /// </summary>
        private void Update()
        {
            // Forwards Update to every non-null item panel so each can refresh its own display.
            if (m_ltDirectPurchasingItem != null && m_ltDirectPurchasingItem.Count > 0)
            {
                foreach (UiOperateActivityDirectPurchasingItemPanel iDirectPurchasingItemPanel in m_ltDirectPurchasingItem)
                {
                    if (iDirectPurchasingItemPanel != null)
                    {
                        iDirectPurchasingItemPanel.Update();
                    }
                }
            }
        }

        #endregion
    }
}
