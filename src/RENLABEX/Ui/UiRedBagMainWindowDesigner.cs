/*
 * Runs the red-packet main window with two tabs, one listing packets to claim and one listing
 * stored packets, each backed by its own list control. The mode lives in the window logic's
 * m_aWarehouseType. Tab, refresh and one-key buttons only send requests through LogicRedBag, and
 * SetUpData, registered as the logic's EventUpData, rebuilds the window from the logic's lists.
 * Each list control calls a builder that reuses a queued cell or loads a prefab, then binds it to
 * the logic and its data by index. ShowFinished wires everything and runs the first SetUpData, and
 * Release and the close button undo it.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using System.Linq;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiRedBagMainWindowDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("红包领取")]
        private UIToggle m_uiGetRedBag = null;
        [SerializeField]
        [Header("红包仓库")]
        private UIToggle m_uiRedBagWarehouse = null;
        [SerializeField]
        [Header("领取没有红包挂点")]
        private GameObject m_uiNullRedBag = null;
        [SerializeField]
        [Header("仓库没有红包挂点")]
        private GameObject m_uiWarehouseNullRedBag = null;
        [SerializeField]
        [Header("红包仓库挂点")]
        private RENLABEXListControl m_uiRedBagTable = null;
        [SerializeField]
        [Header("红包领取挂点")]
        private RENLABEXListControl m_uiRedBagReceiveTable = null;
        [SerializeField]
        [Header("领取隐藏挂点挂点")]
        private GameObject m_uiReceiveHide = null;
        [SerializeField]
        [Header("仓库隐藏挂点挂点")]
        private GameObject m_uiWarehouseHide = null;
        [SerializeField]
        [Header("红包刷新按钮")]
        private GameObject m_uiRefreshRedBag = null;
        [SerializeField]
        [Header("红包历史记录按钮")]
        private GameObject m_uiHistoryRedBag = null;
        [SerializeField]
        [Header("发红包按钮")]
        private GameObject m_uiRedEnvelopesButton = null;
        [SerializeField]
        [Header("发红包按钮隐藏挂点")]
        private GameObject m_uiRedEnvelopesHideButton = null;
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiClose = null;
        [SerializeField]
        [Header("一键领取红包")]
        private GameObject m_uiOneKeyRecieveRedPacketObj = null;
        [SerializeField]
        [Header("一键发送红包")]
        private GameObject m_uiOneKeySysPacketObj = null;

        /// <summary>
        /// Red point widgets found on the two tab toggles in ShowFinished; when a toggle lacks the
        /// component this stays null and its red point updates are skipped.
        /// </summary>
        private UiCommonRedPointPanel m_aGetRedBagRedPoint = null;
        private UiCommonRedPointPanel m_aWarehouseRedBagRedPoint = null;

        private UiRedBagMainWindowLogic m_iLogic = null;

        /// <summary>
        /// One-shot notice armed by the refresh button and fired, then cleared, by the next
        /// SetUpData.
        /// </summary>
        private Action m_RefreshTips;

        //是否已经刷新完成了当前列表模式
        private bool isRefilishReceive = true;

        //判断当前列表模式
        private E_WarehouseType aWarehouseType;

        public UiRedBagMainWindowDesigner()
            :base()
        {
        }

        /// <summary>
        /// Both hide objects start active, and SetUpData later turns off the one that belongs to
        /// the current mode.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iLogic = (UiRedBagMainWindowLogic)UiLogic;
            if (m_uiReceiveHide != null)
            {
                m_uiReceiveHide.SetActive(true);
            }
            if (m_uiWarehouseHide != null)
            {
                m_uiWarehouseHide.SetActive(true);
            }
        }

        /// <summary>
        /// Clearing the logic's callbacks stops it from reaching SetUpData or FinishedReceive on
        /// this designer after release; m_iLogic must already have been set by Init.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (m_RefreshTips != null)
            {
                m_RefreshTips = null;
            }
            m_iLogic.EventFinishedReceive = null;
            m_iLogic.EventUpData = null;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Without logic nothing is wired and no data is shown.
            if (m_iLogic == null)
            { return; }

            //红包领取
            if (m_uiGetRedBag != null)
            {
                UIEventListener.Get(m_uiGetRedBag.gameObject).onClick = GoGetRedBag;
                m_aGetRedBagRedPoint = m_uiGetRedBag.gameObject.GetComponent<UiCommonRedPointPanel>();
                if (m_aGetRedBagRedPoint != null)
                {
                    // Red points start off and get their real state from the SetUpData call at the
                    // end of this method.
                    m_aGetRedBagRedPoint.RedPointStateChange(false);
                }
            }
            //红包仓库
            if (m_uiRedBagWarehouse != null)
            {
                UIEventListener.Get(m_uiRedBagWarehouse.gameObject).onClick = GoRedBagWarehouse;
                m_aWarehouseRedBagRedPoint = m_uiRedBagWarehouse.gameObject.GetComponent<UiCommonRedPointPanel>();
                if (m_aWarehouseRedBagRedPoint != null)
                {
                    m_aWarehouseRedBagRedPoint.RedPointStateChange(false);
                }
            }
            //关闭按钮
            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = uiClose;
            }
            //创建红包领取挂点
            if (m_uiRedBagReceiveTable != null)
            {
                // The list controls call these builders with a cell index whenever they need a
                // cell.
                m_uiRedBagReceiveTable.EventSetupObj = RedBagReceive;
            }
            //创建红包仓库挂点
            if (m_uiRedBagTable != null)
            {
                m_uiRedBagTable.EventSetupObj = RedBagWarehouse;
            }
            //红包刷新按钮
            if (m_uiRefreshRedBag != null)
            {
                UIEventListener.Get(m_uiRefreshRedBag).onClick = RefreshRedBag;
            }
            //查看红包历史记录按钮
            if (m_uiHistoryRedBag != null)
            {
                UIEventListener.Get(m_uiHistoryRedBag).onClick = HistoryRedBag;
            }
            //发红包按钮
            if (m_uiRedEnvelopesButton != null)
            {
                UIEventListener.Get(m_uiRedEnvelopesButton).onClick = RedEnvelopesButton;
            }
            //数据刷新函数
            m_iLogic.EventUpData = SetUpData;

            //发红包
            ToolsForUI.AddClickEvent(m_uiOneKeyRecieveRedPacketObj, OnClickKeyRecieveRedPacket);
            ToolsForUI.AddClickEvent(m_uiOneKeySysPacketObj, OnClickKeySendRedPacket);

            //设置数据
            SetUpData();
        }
        //发红包按钮
        private void RedEnvelopesButton(GameObject go)
        {
            //发送红包
            m_iLogic.MoudlePlay.LogicRedBag.IssueRedBag(RedBagType.Guild);
        }
        //查看红包历史记录按钮
        private void HistoryRedBag(GameObject go)
        {
            m_iLogic.MoudlePlay.LogicRedBag.RedPacketRecordInfo();
        }

        private void RefreshTips()
        {
            m_iLogic.MoudlePlay.ShowNotice(90097085);
        }

        //刷新红包
        private void RefreshRedBag(GameObject go)
        {
            // The tip is armed even when the mode matches no case and no request is sent, so it
            // appears on whatever SetUpData runs next.
            m_RefreshTips = RefreshTips;
            switch (m_iLogic.m_aWarehouseType)
            {
                case E_WarehouseType.ReceiveRedBag:
                    m_iLogic.MoudlePlay.LogicRedBag.ReceiveRedPacket();
                    break;
                case E_WarehouseType.StorageRedBag:
                    m_iLogic.MoudlePlay.LogicRedBag.RedPacketWareHouse();
                    break;
                default: break;
            }
        }
        
        //红包仓库列表
        private GameObject RedBagWarehouse(int nIndex)
        {
            GameObject aObj = null;
            // Cells are taken from the storage table's queue; the claim list builder uses its own
            // table's queue.
            if (m_uiRedBagTable != null && m_uiRedBagTable.CellQueue.Count > 0)
            { aObj = m_uiRedBagTable.CellQueue.Dequeue(); }

            // A new cell is loaded from the storage prefab and parented under the storage table
            // only when the queue gave nothing.
            if (aObj == null)
            { aObj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Main_StorageModel.prefab", m_uiRedBagTable.transform); }

            if (aObj != null)
            {
                // UiLogic is assigned before Init because Init reads it; nIndex indexes
                // m_arrWarehouseRedBag, whose cell count WarehouseListRefilish caps.
                UiRedBagStorageModelPanel aPanel = aObj.GetComponent<UiRedBagStorageModelPanel>();
                aPanel.UiLogic = m_iLogic;
                aPanel.Init();
                aPanel.SetData(m_iLogic.m_arrWarehouseRedBag[nIndex]);
            }
            return aObj;
        }

        //红包领取列表
        private GameObject RedBagReceive(int nIndex)
        {
            GameObject aObj = null;
            // This builder for the claim table dequeues from the claim table's queue, and new
            // cells are parented under the claim table.
            if (m_uiRedBagReceiveTable != null && m_uiRedBagReceiveTable.CellQueue.Count > 0)
            { aObj = m_uiRedBagReceiveTable.CellQueue.Dequeue(); }

            if (aObj == null)
            { aObj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Main_ListModel.prefab", m_uiRedBagReceiveTable.transform); }

            if (aObj != null)
            {
                // Same binding as the storage builder, but the index goes into m_arrRedBag, whose
                // full count SetUpData passes to RefreshCellCount.
                UiRedBagMainListModelPanel aPanel = aObj.GetComponent<UiRedBagMainListModelPanel>();
                aPanel.UiLogic = m_iLogic;
                aPanel.Init();
                aPanel.SetData(m_iLogic.m_arrRedBag[nIndex]);
            }
            return aObj;
        }

        /// <summary>
        /// Each released cell has its panel released first, when it has one, and is then handed to
        /// RemovePanel.
        /// </summary>
        private void RedBagWarehouseRelease(GameObject aObj)
        {
            UiRedBagStorageModelPanel aPanel = aObj.GetComponent<UiRedBagStorageModelPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_iLogic.RemovePanel(aObj);
        }

        private void RedBagReceiveRelease(GameObject aObj)
        {
            UiRedBagMainListModelPanel aPanel = aObj.GetComponent<UiRedBagMainListModelPanel>();
            if (aPanel != null)
            {
                aPanel.Release();
            }
            m_iLogic.RemovePanel(aObj);
        }

        private void uiClose(GameObject go)
        {
            // Both lists are released through their release callbacks before the logic closes the
            // window.
            if (m_uiRedBagReceiveTable != null)
            {
                m_uiRedBagReceiveTable.Release(RedBagReceiveRelease);
            }
            if (m_uiRedBagTable != null)
            {
                m_uiRedBagTable.Release(RedBagWarehouseRelease);
            }
            m_iLogic.Close();
        }

        //设置数据，初始化操作
        public void SetUpData()
        {
            // A pending refresh notice is shown once here and cleared, so one refresh click yields
            // one notice on the next rebuild.
            if (m_RefreshTips != null)
            {
                m_RefreshTips();
                m_RefreshTips = null;
            }

            if (m_aGetRedBagRedPoint != null)
            {
                // The claim tab red point is forced off when no unclaimed guild packet exists;
                // otherwise the logic's result flag decides it. For example, a flag of true with
                // nothing unclaimed still gives off.
                if (m_iLogic.HasUnGetGuildRedPacket() == false) {
                    m_aGetRedBagRedPoint.RedPointStateChange(false);
                }
                else
                {
                    m_aGetRedBagRedPoint.RedPointStateChange(m_iLogic.MoudlePlay.LogicRedBag.m_bRedPacketResultRedPoint);
                }
            }
            if (m_aWarehouseRedBagRedPoint != null)
            {
                m_aWarehouseRedBagRedPoint.RedPointStateChange(m_iLogic.MoudlePlay.LogicRedBag.m_bRedPacketWareHouseRedPoint);
            }

            // Both tables are released on every call, whatever the mode, and only the current
            // mode's table is filled again below.
            if (m_uiRedBagReceiveTable != null)
            {
                m_uiRedBagReceiveTable.Release(RedBagReceiveRelease);
            }
            if (m_uiRedBagTable != null)
            {
                m_uiRedBagTable.Release(RedBagWarehouseRelease);
            }
            // FinishedReceive stays hooked only while the claim tab is current, because only the
            // ReceiveRedBag case sets it again.
            m_iLogic.EventFinishedReceive = null;

            aWarehouseType = m_iLogic.m_aWarehouseType;

            switch (m_iLogic.m_aWarehouseType)
            {
                case E_WarehouseType.ReceiveRedBag:
                    if (m_uiReceiveHide != null)
                    {
                        // The two hide objects are toggled oppositely: in claim mode the claim one
                        // is off and the storage one on, and the reverse holds in storage mode.
                        m_uiReceiveHide.SetActive(false);
                    }
                    if (m_uiWarehouseHide != null)
                    {
                        m_uiWarehouseHide.SetActive(true);
                    }
                    if (m_uiGetRedBag != null)
                    {
                        // Setting the toggle from code keeps the tab highlight in step with the
                        // mode even when no tab was clicked.
                        m_uiGetRedBag.Set(true);
                    }
                    if (m_uiRedBagReceiveTable != null)
                    {
                        m_uiRedBagReceiveTable.RefreshCellCount(m_iLogic.m_arrRedBag.Count, true, true);
                    }
                    //激活红包回调
                    m_iLogic.EventFinishedReceive = FinishedReceive;
                    //发红包按钮隐藏
                    if (m_uiRedEnvelopesHideButton != null)
                    {
                        // The send-button hide object is on in claim mode and off in storage mode.
                        m_uiRedEnvelopesHideButton.SetActive(true);
                    }
                    //判断当前领取列表红包数量
                    if (m_uiNullRedBag != null)
                    {
                        // The empty placeholder shows only when m_arrRedBag is empty; the storage
                        // case does the same with its own placeholder.
                        if (m_iLogic.m_arrRedBag.Count > 0)
                        {
                            m_uiNullRedBag.SetActive(false);
                        }
                        else
                        {
                            m_uiNullRedBag.SetActive(true);
                        }
                    }
                    break;
                case E_WarehouseType.StorageRedBag:
                    if (m_uiReceiveHide != null)
                    {
                        m_uiReceiveHide.SetActive(true);
                    }
                    if (m_uiWarehouseHide != null)
                    {
                        m_uiWarehouseHide.SetActive(false);
                    }
                    if (m_uiRedBagWarehouse != null)
                    {
                        m_uiRedBagWarehouse.Set(true);
                    }
                    // The storage table is filled one frame later through WarehouseListRefilish,
                    // after this method has returned, rather than here as the claim table is.
                    TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, WarehouseListRefilish);
                    //发红包按钮隐藏
                    if (m_uiRedEnvelopesHideButton != null)
                    {
                        m_uiRedEnvelopesHideButton.SetActive(false);
                    }
                    //判断当前红包仓库是否有红包
                    if (m_uiWarehouseNullRedBag != null)
                    {
                        if (m_iLogic.m_arrWarehouseRedBag.Count > 0)
                        {
                            m_uiWarehouseNullRedBag.SetActive(false);
                        }
                        else
                        {
                            m_uiWarehouseNullRedBag.SetActive(true);
                        }
                    }
                    break;
                default: break;
            }
        }

        //刷新红包仓库列表
        private void WarehouseListRefilish(object iTarget)
        {
            if (m_uiRedBagTable != null)
            {
                // The storage list shows at most the configured limit: entry 99100018 of
                // RedConfigureData is parsed as an int, and 20 is used when the entry is missing.
                // For example, 35 stored packets with a value of 30 give 30 cells, while 12
                // packets give 12; a value that is not an integer makes int.Parse throw.
                int nCount = m_iLogic.m_arrWarehouseRedBag.Count;
                RedConfigureData aData = null;
                int nRedBagCount = 20;
                if (RedConfigureData.Dict.TryGetValue(99100018, out aData))
                {
                    nRedBagCount = int.Parse(aData.value);
                }
                if (nCount > nRedBagCount)
                {
                    nCount = nRedBagCount;
                }
                m_uiRedBagTable.RefreshCellCount(nCount, true, true);
                m_uiRedBagTable.Refresh(true);
            }
        }

        //激活红包刷新列表
        private void FinishedReceive()
        {
            // Reached through the logic's EventFinishedReceive, which SetUpData sets only in claim
            // mode. It updates both red points and refreshes the claim table with Refresh(false),
            // without releasing its cells as SetUpData does.
            if (m_aGetRedBagRedPoint != null)
            {
                m_aGetRedBagRedPoint.RedPointStateChange(m_iLogic.MoudlePlay.LogicRedBag.m_bRedPacketResultRedPoint);
            }
            if (m_aWarehouseRedBagRedPoint != null)
            {
                m_aWarehouseRedBagRedPoint.RedPointStateChange(m_iLogic.MoudlePlay.LogicRedBag.m_bRedPacketWareHouseRedPoint);
            }
            if (m_uiRedBagReceiveTable != null)
            {
                m_uiRedBagReceiveTable.Refresh(false);
            }
        }
        //点击红包仓库
        private void GoRedBagWarehouse(GameObject go)
        {
            // Only a click made while the claim tab is current sends a storage request; clicking
            // the storage tab while it is already current does nothing, and the mode itself is not
            // changed here.
            if (m_iLogic.m_aWarehouseType == E_WarehouseType.ReceiveRedBag) {
                m_iLogic.MoudlePlay.LogicRedBag.RedPacketWareHouse();
            }
        }
        //点击红包领取
        private void GoGetRedBag(GameObject go)
        {
            // Mirrors GoRedBagWarehouse: a claim request goes out only when the storage tab is
            // current.
            if (m_iLogic.m_aWarehouseType == E_WarehouseType.StorageRedBag)
            {
                m_iLogic.MoudlePlay.LogicRedBag.ReceiveRedPacket();
            }
        }

        private void OnClickKeySendRedPacket(GameObject go)
        {
            int nCount = m_iLogic.m_arrWarehouseRedBag.Count;
            // An empty storage list gives a notice instead of the one-key send request.
            if (nCount == 0)
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171879));
                return;
            }

            m_iLogic.MoudlePlay.LogicRedBag.OneKeySysRedPacket();
        }

        private void OnClickKeyRecieveRedPacket(GameObject go)
        {
            // Without an unclaimed guild packet, a notice is shown instead of the one-key claim
            // request.
            if (!m_iLogic.HasUnGetGuildRedPacket())
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171878));
                return;
            }

            m_iLogic.MoudlePlay.LogicRedBag.OnekeyReciveRedPacket();
        }

    }
}
