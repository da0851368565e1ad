/*
 * Drives a gift-box selection window. Open(itemId) records the box item id, registers a handler
 * for reply 2258, sends request 2257 with that box id, then loads the window prefab and a small
 * currency-icon panel. When a matching reply arrives, the handler rebuilds the box's item list
 * from its key/value pairs and raises EventUiRefresh so the view can redraw. Confirming sends a
 * use-item request for the box with the chosen item id. Close unregisters the handler and clears
 * the id, the list and the refresh event, so the view must subscribe again after each open.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 操作宝箱选择界面
    /// </summary>
    public class UiOperateSelectBoxLogic : BomberUiLogicBase
    {
        #region Constructor
        public UiOperateSelectBoxLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        #endregion

        #region MoudlePlay
        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion
       
        /// <summary>
        /// 打开宝箱相应Id
        /// </summary>
        public int SelectBoxItemId { get; private set; }

        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_GiftSelectWindow.prefab";
        public const string strSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        CMoudlePlay m_iMoudlePlay;
        
        /// <summary>
        /// 宝箱中的物品
        /// </summary>
        List<ItemNeed> m_ltSelectBoxItems;
        /// <summary>
        /// Null until the first accepted reply and again after Close, so the view must handle a
        /// missing list while the request is pending.
        /// </summary>
        public List<ItemNeed> LtSelectBoxItems
        {
            get
            {
                return m_ltSelectBoxItems;
            }
        }

        /// <summary>
        /// 界面刷新事件
        /// </summary>
        public Action EventUiRefresh;

        /// <summary>
        /// 打开操作界面
        /// </summary>
        public void Open(int nItemId)
        {
            if (IsShowing)
            {
                Close();
            }

            SelectBoxItemId = nItemId;

            // The handler is registered before the request goes out, so the reply has a receiver
            // when it comes back; Close removes the same handler.
            ATPackage.Instance.RegistResponseCallback<message.SBSelectBoxResultMsg2258>(2258, HandleSBSelectBoxResultMsg2258);

            SendSelectBoxMsg2257();
            Open();
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // Unlike Open(itemId), this neither closes a showing window nor registers or requests
            // anything, so calling it directly shows the window without box contents.
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strSmallItem, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            EventUiRefresh = null;
            SelectBoxItemId = 0;
            m_ltSelectBoxItems = null;

            ATPackage.Instance.UnregistResponseCallBack<message.SBSelectBoxResultMsg2258>(2258, HandleSBSelectBoxResultMsg2258);
            base.Close();
        }
        
        /// <summary>
        /// 处理选择箱子回调
        /// </summary>
        private void HandleSBSelectBoxResultMsg2258(message.SBSelectBoxResultMsg2258 msg)
        {
            // A result of 0, or a reply for another box, is logged and ignored. For example, a
            // reply with boxid 5 arriving after the window was reopened for box 7 leaves the list
            // and view untouched.
            if (msg.result == 0 || msg.boxid != SelectBoxItemId)
            {
                BLog.E("宝箱物品获取失败！" + msg.result + msg.boxid);
                return;
            }
            // The list is reused and cleared, so a repeated reply replaces the items instead of
            // appending to them.
            if (m_ltSelectBoxItems == null)
            {
                m_ltSelectBoxItems = new List<ItemNeed>();
            }
            else
            {
                m_ltSelectBoxItems.Clear();
            }
            if (msg.items != null)
            {
                // Each key/value pair becomes one ItemNeed in reply order; a null item list leaves
                // the list empty but still raises the refresh.
                for (int i = msg.items.Count, j = 0; j < i; j++)
                {
                    ItemNeed item = new ItemNeed(msg.items[j].key, msg.items[j].value);
                    m_ltSelectBoxItems.Add(item);
                }
            }
            if (EventUiRefresh != null)
            {
                EventUiRefresh();
            }
        }

        /// <summary>
        /// 发送选择箱子信息
        /// </summary>
        private void SendSelectBoxMsg2257()
        {
            message.CBSelectBoxMsg2257 msg = new message.CBSelectBoxMsg2257();
            msg.boxid = SelectBoxItemId;
            // The request goes through the global game master's module play rather than the one
            // passed to the constructor.
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 是否确认使用箱子
        /// </summary>
        public void OnClickConfirmBtn(int nSelectItemId)
        {
            // Zero means nothing was picked, so no request is sent.
            if (nSelectItemId == 0)
            {
                return;
            }

            ItemBaseData itemBaseData = null;
            // The box id is looked up in the item table; if it is missing, nothing is sent.
            // Otherwise one box is used, with the picked item id passed as the single entry of the
            // extra id array.
            if (AData<ItemBaseData>.Dict.TryGetValue(SelectBoxItemId, out itemBaseData))
            {
                MoudlePlay.ItemLogic.SendUseItemToServer(itemBaseData, 1, -1, new int[] { nSelectItemId });
                return;
            }
            return;
        }
    }
}
