/*
 * Drives the union store exchange window. It requests the tab list and page lists from the server,
 * keeps them in ltItemType and ltItem, and tells the view through ShowItemTypeNotify and
 * RefreshItemNotify. Response handlers are bound in InitLogic and unbound in Close, which also
 * drops the cached lists, the selection and the throttle timestamps. A tab change or refresh sends
 * a page request. The page response rebuilds the item list and keeps the selected hash id when it
 * is still present. An exchange result either reloads the page or updates the remaining count in
 * place.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One store entry as shown in the list. sHashId is the server's entry id, used both for
    /// selection and for exchange requests.
    /// </summary>
    public class CUnionStoreItemInfo
    {
        public string sHashId;
        public int nID;
        public int nPrice;
        public int nCount;
        public long createMS;
        public long disapearMS;
        public bool bSelfOwner;
        public bool isSystemPut;

        //递交界面使用
        public int nSingleExpectEarnings;
        public string sItemSourceText;
    }
    public class CUnionStoreTypeInfo
    {
        public int nType;
        public string sName;
    }
    public class UiUnionStoreExchangeLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/ui_Union_TakeOut Window.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/TakeOutWindow_ItomListModel.prefab";
        public const string const_strTypePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/UnionTreasurytWindow_categoryList_model.prefab";

        public UiUnionStoreExchangeLogic(CMoudlePlay _playmodle)
        {
            PlayMoudle = _playmodle;
        }

        public Action ShowItemTypeNotify;
        public Action<int> RefreshItemNotify;

        public CMoudlePlay PlayMoudle { get; private set; }
        public int MaxPage { get; private set; }
        public List<CUnionStoreTypeInfo> ltItemType { get; private set; }
        public List<CUnionStoreItemInfo> ltItem { get; private set; }
        public int CurPage { get; private set; }
        public int CurType { get; private set; }

        /// <summary>
        /// Timestamps from CTools.TickCount used for throttling. They are zero until the first
        /// request and are reset to zero by Close.
        /// </summary>
        private int LastTypeRequestTime = 0;
        private int LastRefreshTime = 0;
        private readonly int MiniPageNum = 1;
        /// <summary>
        /// Minimum gap, in CTools.TickCount units, between repeated requests for the same tab
        /// (RequestFluse) and between manual refreshes (RefreshFluse).
        /// </summary>
        private readonly int RequestFluse = 1000;
        private readonly int RefreshFluse = 2000;
        /// <summary>
        /// Hash id of the selected entry. An empty string means nothing is selected.
        /// </summary>
        private string CurSelectItemHashID = "";
        UiUnionStoreOperateLogic OperateLogic;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strTypePath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // These are unbound in Close with the same message ids and handlers.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SPullUnionTreasury1930>(1930, HandleUpdateItem);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.STreasuryTabType1942>(1942, HandleTypeMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SExchange1934>(1934, HandleExchangeResult);
        }

        public override void Close()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SPullUnionTreasury1930>(1930, HandleUpdateItem);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.STreasuryTabType1942>(1942, HandleTypeMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SExchange1934>(1934, HandleExchangeResult);
            // Dropping the delegates and lists returns the logic to its first-open state. The
            // handlers recreate the lists when they are needed.
            ShowItemTypeNotify = null;
            RefreshItemNotify = null;
            if (ltItemType != null)
            {
                ltItemType.Clear();
                ltItemType = null;
            }
            if (ltItem != null)
            {
                ltItem.Clear();
                ltItem = null;
            }
            CurSelectItemHashID = "";
            if (OperateLogic != null)
            {
                OperateLogic.Close();
                OperateLogic = null;
            }
            LastTypeRequestTime = 0;
            LastRefreshTime = 0;
            base.Close();
        }

        #region Control
        /// <summary>
        /// Switching to another tab always resets to page 1 and requests at once. Choosing the
        /// current tab again only re-requests once RequestFluse has passed. Example: with the last
        /// request at tick 5000, the same tab at 5600 is ignored, while at 6000 it is sent.
        /// </summary>
        public void ChangeItemType(int _type)
        {
            if (CurType != _type)
            {
                LastTypeRequestTime = CTools.TickCount();
                CurType = _type;
                CurPage = MiniPageNum;
                RequestItemList();
            }
            else
            {
                if (CTools.TickCount() - LastTypeRequestTime >= RequestFluse)
                {
                    LastTypeRequestTime = CTools.TickCount();
                    CurType = _type;
                    CurPage = MiniPageNum;
                    RequestItemList();
                }
            }
        }

        /// <summary>
        /// Pages run from MiniPageNum (1) to MaxPage. Moving past either end does nothing and sends
        /// no request.
        /// </summary>
        public void PageUp()
        {
            if (CurPage > MiniPageNum)
            {
                CurPage--;
                PageChanged();
            }
        }

        public void PageDown()
        {
            if (CurPage < MaxPage)
            {
                CurPage++;
                PageChanged();
            }
        }

        void PageChanged()
        {
            RequestItemList();
        }

        /// <summary>
        /// Manual refresh of the current tab and page. A call made within RefreshFluse of the
        /// previous refresh is ignored.
        /// </summary>
        public void RefreshList()
        {
            if (CTools.TickCount() - LastRefreshTime >= RefreshFluse)
            {
                LastRefreshTime = CTools.TickCount();
                RequestItemList();
            }
        }

        public void OnSelectItem(string _hashid)
        {
            CurSelectItemHashID = _hashid;
        }
        #endregion
        #region 面板 分类 刷新

        /// <summary>
        /// The reply to this request goes to HandleTypeMsg.
        /// </summary>
        public void RequestItemType()
        {
            var itemtypereq = new message.CTreasuryTabType1941();
            RENLABEX.Net.ATPackage.Instance.SendToServer(itemtypereq, PlayMoudle.Master.NetGame);
        }

        private void HandleTypeMsg(message.STreasuryTabType1942 _msg)
        {
            if (ltItemType == null)
                ltItemType = new List<CUnionStoreTypeInfo>();
            else
                ltItemType.Clear();
            // A new tab list resets the page and the selection, and sets CurType to -1. Since -1
            // matches no tab, the next ChangeItemType with any other value requests immediately.
            CurPage = MiniPageNum;
            CurSelectItemHashID = "";
            CurType = -1;
            if (_msg.types != null)
            {
                for (int i = 0; i < _msg.types.Count; i++)
                {
                    CUnionStoreTypeInfo info = new CUnionStoreTypeInfo();
                    info.nType = _msg.types[i].index;
                    info.sName = _msg.types[i].tabName;
                    ltItemType.Add(info);
                }
            }
            if (ShowItemTypeNotify != null)
            {
                ShowItemTypeNotify();
            }
        }

        /// <summary>
        /// Requests page CurPage of tab CurType. The reply arrives in HandleUpdateItem.
        /// </summary>
        private void RequestItemList()
        {
            var req = new message.CPullUnionTreasury1929();
            req.tabType = CurType;
            req.index = CurPage;
            RENLABEX.Net.ATPackage.Instance.SendToServer(req, PlayMoudle.Master.NetGame);
        }

        private void HandleUpdateItem(message.SPullUnionTreasury1930 _msg)
        {
            // Page numbers come from the server. A total below 1 is raised to 1, so PageDown stays
            // in range even for an empty tab.
            CurPage = _msg.currPage;
            MaxPage = _msg.totalPage < MiniPageNum ? MiniPageNum : _msg.totalPage;
            // When the message carries no entry list, the previous ltItem is kept unchanged.
            if (_msg.parameter != null)
            {
                if (ltItem == null)
                    ltItem = new List<CUnionStoreItemInfo>();
                else
                    ltItem.Clear();
                for (int i = 0; i < _msg.parameter.Count; i++)
                {
                    message.GoodsParameterMsg onemsg = _msg.parameter[i];
                    CUnionStoreItemInfo info = new CUnionStoreItemInfo();
                    info.nID = onemsg.itemId;
                    info.sHashId = onemsg.serverId;
                    info.nCount = onemsg.count;
                    info.nPrice = onemsg.price;
                    info.createMS = onemsg.createtime;
                    info.disapearMS = onemsg.expiration;
                    info.bSelfOwner = onemsg.myself;
                    info.sItemSourceText = onemsg.source;
                    info.isSystemPut = onemsg.isSystemPut;
                    ltItem.Add(info);
                }
            }
            int CurIndex = 0;
            // The selection is kept if the same hash id is still on the new page. Otherwise it is
            // cleared and index 0 is reported.
            int SelectIndex = ltItem != null ? ltItem.FindIndex(p => p.sHashId == CurSelectItemHashID) : -1;
            if (SelectIndex == -1)
            {
                CurSelectItemHashID = "";
            }
            else
            {
                CurIndex = SelectIndex;
            }
            if (RefreshItemNotify != null)
            {
                RefreshItemNotify(CurIndex);
            }
        }

        public void OpenExchangeItemWindow()
        {
            if (ltItem != null)
            {
                // Only the entry matching the current selection is used. With no selection,
                // nothing opens.
                var info = ltItem.Find(p => p.sHashId == CurSelectItemHashID);
                if (info != null)
                {
                    // The player's own entries are not exchanged. Notice 90171243 is shown
                    // instead.
                    if (info.bSelfOwner)
                    {
                        PlayMoudle.ShowNotice(90171243);
                    }
                    else
                    {
                        // The operate logic is kept and reused. An existing one has its confirm
                        // box closed before it is opened again with the new entry.
                        if (OperateLogic != null)
                            OperateLogic.Close();
                        else
                            OperateLogic = new UiUnionStoreOperateLogic();
                        OperateLogic.OpenWithInfo(UiUnionStoreOperateLogic.EOperateType.Exchange, PlayMoudle, info);
                    }
                }
            }
        }

        private void HandleExchangeResult(message.SExchange1934 _msg)
        {
            // A remaining count of 0 is handled by clearing the selection and fetching the page
            // again.
            if (_msg.count == 0)
            {
                CurSelectItemHashID = "";
                RequestItemList();
            }
            else
            {
                // Otherwise the entry's count is updated in place without a new request, and the
                // view is told which row to show. Example: the selected entry had 5 and the server
                // reports 2, so that row now holds 2.
                int CurIndex = 0;
                int SelectIndex = ltItem.FindIndex(p => p.sHashId == _msg.serverId);
                if (SelectIndex == -1)
                {
                    CurSelectItemHashID = "";
                }
                else
                {
                    CurSelectItemHashID = _msg.serverId;
                    ltItem[SelectIndex].nCount = _msg.count;
                    CurIndex = SelectIndex;
                }
                if (RefreshItemNotify != null)
                {
                    RefreshItemNotify(CurIndex);
                }
            }
        }
        #endregion
    }
}
