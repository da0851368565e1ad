/*
 * Logic behind the union list window, which shows an Apply or a Visit list, chosen by the type
 * passed to OpenUnionList. Open subscribes to four union-logic events. Their handlers append
 * incoming batches to _currentUnionListInfo, replace single entries, or close the window on a
 * union info change. Close unsubscribes them and resets the list, selections, paging indexes and
 * list type. The view reads the accumulated list and selections through properties and reacts to
 * EventRefreshUnionList and EventRefreshUnionListOneItem. Paying a visit ticket goes through a
 * two-button message box that sends the visit message to the server.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using Game;
    using RENLABEX.Data;
    using LiteExtra;
    using UnityEngine;

    public class UiUnionListLogic : BomberUiLogicBase
    {
        private const string m_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionListWindow/ui_Union_ListWindow.prefab";
        public const string m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionListWindow/UnionList_ListModel.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        /// <summary>
        /// Which list the window was opened for; OpenUnionList sets it after its own Close call,
        /// and Close resets it to None.
        /// </summary>
        private new E_UnionListType _showListType;
        private E_UnionListStateType m_eUnionListState;
        /// <summary>
        /// Normal or invite mode; OnClcikTheChat uses this together with m_eUnionListState to pick
        /// which stored selection to use.
        /// </summary>
        private E_UnionListToggle m_eUnionToggleState = E_UnionListToggle.NormalState;
        public event DelegateRefreshUnionList EventRefreshUnionList;
        /// <summary>
        /// A plain public delegate field rather than an event, so outside code can assign or invoke
        /// it directly.
        /// </summary>
        public DelegateRefreshUnionListOneItem EventRefreshUnionListOneItem;
        /// <summary>
        /// Accumulated entries; null until the first batch arrives. Every batch is appended rather
        /// than swapped in, until Close sets the field back to null.
        /// </summary>
        private List<CUnionListInfo> _currentUnionListInfo;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// One remembered selection for each case (list state, search state and invite mode), each
        /// cleared on Close.
        /// </summary>
        private CUnionListInfo _memberListStateSelectUnion;
        private CUnionListInfo _searchStateSelectUnion;
        private CUnionListInfo _inviteSelectUnion;
        private bool m_unionFirstOpenVisitPage = true;
        /// <summary>
        /// Position value handed in by the last SetupUnionVisitList call; Close sets it back to
        /// zero.
        /// </summary>
        private int m_nUnionPosition;

        public UiUnionListLogic(CMoudlePlay _iMoudle)
        {
            this.m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Undoes what Open set up. It unsubscribes the four handlers, which works with fresh
        /// delegate instances because delegates compare by target and method. It also resets both
        /// paging indexes and clears the list type, list, selections and position.
        /// </summary>
        public override void Close()
        {
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange -= new CLogicUnion.DelegateRefreshUnionInfoChange(this.RefreshUnionInfoChange);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionVisitListInfo -= new CLogicUnion.DelegateRefreshUnionVisitListInfo(this.RefreshUnionList);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionListOneItem -= new CLogicUnion.DelegateRefreshUnionListOneItem(this.RefreshUnionOneItem);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionList -= new CLogicUnion.DelegateRefreshUnionList(this.RefreshUnionList);
            this.m_iMoudlePlay.LogicUnion.ResetUnionListStartIndex();
            this.m_iMoudlePlay.LogicUnion.ResetUnionListVisitStartIndex();
            this._showListType = E_UnionListType.None;
            this.m_unionFirstOpenVisitPage = false;
            _currentUnionListInfo = null;
            _memberListStateSelectUnion=null;
           _searchStateSelectUnion=null;
            _inviteSelectUnion =null;
            m_nUnionPosition = 0;
            base.Close();
        }

        public List<CUnionListInfo> CurrentUnionListInfo
        {
            get { return this._currentUnionListInfo; }
        }

        public CUnionListInfo MemberListStateSelectUnion
        {
            get { return _memberListStateSelectUnion; }
            set { _memberListStateSelectUnion = value; }
        }

        public CUnionListInfo SearchStateSelectUnion
        {
            get { return _searchStateSelectUnion; }
            set { _searchStateSelectUnion = value; }
        }

        public CUnionListInfo InviteSelectUnion
        {
            get { return _inviteSelectUnion; }
            set { _inviteSelectUnion = value; }
        }

        public int UnionPosition
        {
            get { return m_nUnionPosition; }
        }
        /// <summary>
        /// Appends the non-null entries of UnionInfo to the current list, creating the list if
        /// needed. It then passes the full array length, null slots included, to the union logic as
        /// the visit start index. Example: an array of 10 with 2 nulls adds 8 entries and passes
        /// 10.
        /// </summary>
        public void SetupUnionVisitList(message.UnionInfo[] UnionInfo, int pos)
        {
            if (this._currentUnionListInfo == null)
            {
                this._currentUnionListInfo = new List<CUnionListInfo>();
            }
            for (int i = 0; i < UnionInfo.Length; i++)
            {
                var cur = UnionInfo[i];
                if (cur != null)
                {
                    this._currentUnionListInfo.Add(new CUnionListInfo(cur));
                }
            }

            m_iMoudlePlay.LogicUnion.SetUnionListVisitStartIndex(UnionInfo.Length);
            m_nUnionPosition = pos;
        }        
        
        /// <summary>
        /// Handles both the visit-list and the normal-list events. The incoming batch is appended,
        /// and subscribers then receive the whole accumulated list rather than only the batch.
        /// Example: batches of 20 and then 15 leave 35 entries, and the second notification carries
        /// all 35.
        /// </summary>
        private void RefreshUnionList(List<CUnionListInfo> unionlist, E_UnionListType listtype)
        {
            if (this._currentUnionListInfo == null)
            {
                this._currentUnionListInfo = new List<CUnionListInfo>();
            }
            this._currentUnionListInfo.AddRange(unionlist);
            if (this.EventRefreshUnionList != null)
            {
                this.EventRefreshUnionList(this._currentUnionListInfo, listtype);
            }
        }

        /// <summary>
        /// Swaps in the first entry whose UnionId matches and stops searching. When no entry
        /// matches, the list is unchanged but the view is still notified. While the list is null
        /// nothing happens at all, not even the notification.
        /// </summary>
        private void RefreshUnionOneItem(CUnionListInfo unionlistinfo, E_UnionListType listtype)
        {
            if (this._currentUnionListInfo == null)
            {
                return;
            }
            var nCount = this._currentUnionListInfo.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (this._currentUnionListInfo[i].UnionId == unionlistinfo.UnionId)
                {
                    this._currentUnionListInfo[i] = unionlistinfo;
                    break;
                }
            }
            if (this.EventRefreshUnionListOneItem != null)
            {
                this.EventRefreshUnionListOneItem();
            }
        }

        /// <summary>
        /// Apply and Visit each send the list request; with any other type, including None after
        /// Close, nothing is sent.
        /// </summary>
        public void RequestUnionListMsg()
        {
            if (this._showListType == E_UnionListType.Apply)
            {
                this.MoudlePlay.LogicUnion.SendRequestUnionListMsg();
            }
            else if (this._showListType == E_UnionListType.Visit)
            {
                this.MoudlePlay.LogicUnion.SendRequestUnionListMsg();
            }
        }

        /// <summary>
        /// Unlike RefreshUnionOneItem, this does not stop at the first hit, so every entry with
        /// that id is updated; a null list is ignored.
        /// </summary>
        public void SetupListItemApplyState(int unionId)
        {
            if (this._currentUnionListInfo != null)
            {
                var nCount = this._currentUnionListInfo.Count;
                for (int i = 0; i < nCount; i++)
                {
                    if (this._currentUnionListInfo[i].UnionId == unionId)
                    {
                        this._currentUnionListInfo[i].UnionApplyState = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the cost items from the resource ids in the union's position data. It then shows
        /// a message box whose cancel button closes it and whose confirm button tries to send the
        /// visit.
        /// </summary>
        public void EnterPayTicket(CUnionListInfo _unionInfo)
        {
            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> items = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();

            for (int i = 0; i < _unionInfo.GetUnionPositionData.resource.Length; i++)
            {
                UiMessageBoxWithItemLogic.ItemDisplayInfo item = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
                item.aItem = AData<ItemBaseData>.Dict[_unionInfo.GetUnionPositionData.resource[i]];
                item.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None;
                items.Add(item);
            }
            UiMessageBoxWithItemLogic.BtnDesc CancleApplyBtn = new UiMessageBoxWithItemLogic.BtnDesc();
            CancleApplyBtn.strBtnText = CTools.GetTextByStrID(90092223);
            UiMessageBoxWithItemLogic.DelegateBtnCallback cancleApplyCallback = () =>
            {
                this.m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            };
            CancleApplyBtn.EventCallback += cancleApplyCallback;
            UiMessageBoxWithItemLogic.BtnDesc CreatBtn = new UiMessageBoxWithItemLogic.BtnDesc();
            CreatBtn.strBtnText = CTools.GetTextByStrID(90090046);
            UiMessageBoxWithItemLogic.DelegateBtnCallback creatUnionCallback = () =>
            {
                // When the count check for item 50000001 comes back below one, the box stays open.
                // A notice is shown only if text 90091077 exists. Otherwise the self object is
                // stopped and the visit message is sent.
                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001,true )<1)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90091077))
                    {
                        m_iMoudlePlay.ShowNotice(string.Format(AData<TxtData>.Dict[90091077].Txt, CTools.GetTextByStrID(90021502)), 0, true);
                    }
                }
                else
                {
                    m_iMoudlePlay.World.Self.Stop();
                    // The box closes only when the send reports success, so a failed send leaves
                    // it open.
                    if (this.TransToLeader(_unionInfo.UnionId,_unionInfo.UnionTicket))
                    {
                        this.m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                    }
                }
            };
            CreatBtn.EventCallback += creatUnionCallback;
            // A box that is already showing is closed first, so the new content and buttons
            // replace it.
            if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
            {
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            }
            m_iMoudlePlay.MessageBoxWithItemLogic.SetupData(CTools.GetTextByStrID(90091219),
                CTools.GetTextByStrID(90091228, _unionInfo.UnionTicket),
                CTools.GetTextByStrID(90092235), items.ToArray(), CancleApplyBtn, CreatBtn, true);
            m_iMoudlePlay.MessageBoxWithItemLogic.Open();

        }

        /// <summary>
        /// Returns the result of SendToServer, which EnterPayTicket uses to decide whether to close
        /// the box; no reply is awaited here.
        /// </summary>
        public bool TransToLeader(int unionid,int ticket)
        {
            var sendMsg = new message.CVisitUnionBaseMsg585();
            sendMsg.unionId = unionid;
            sendMsg.ticket = ticket;
            return Net.ATPackage.Instance.SendToServer(sendMsg, m_iMoudlePlay.Master.NetGame,null);
        }

        public void OpenCreateUnionUI()
        {
            this.m_iMoudlePlay.UiUnionCreateLogic.Open();
        }

        /// <summary>
        /// Any union info change event closes this window, which runs all of Close's cleanup,
        /// including unsubscribing this handler.
        /// </summary>
        private void RefreshUnionInfoChange(CUnionInfo unioninfo)
        {
            Close();
        }

        public void SearchUnionInfo(string unionKey)
        {
            this.m_iMoudlePlay.LogicUnion.SendSearchUnionMsg(unionKey);
        }

        public void OpenOtherUnionWnd(int unionId, E_UnionListType type,bool isapply)
        {
            this.m_iMoudlePlay.UiUnionMainFrameLogic.Open(unionId,type,isapply);
        }


        /// <summary>
        /// Picks the selection for the current mode. Normal mode uses the list or search selection
        /// depending on the list state, and invite mode uses the invite selection. With no matching
        /// state or a null selection it returns without opening anything. Otherwise it opens the
        /// social menu for the selected union's president id through the CGameMaster instance.
        /// </summary>
        public void OnClcikTheChat()
        {
            CUnionListInfo unionListInfo = null;

            if (m_eUnionToggleState == E_UnionListToggle.NormalState)
            {
                if (UnionMemberListState == E_UnionListStateType.List_State)
                {
                    unionListInfo = _memberListStateSelectUnion;

                }
                else if (UnionMemberListState == E_UnionListStateType.Search_State)
                {
                    unionListInfo = _searchStateSelectUnion;
                }
            }
            else if (m_eUnionToggleState == E_UnionListToggle.InviteState)
            {
                unionListInfo = InviteSelectUnion;
            }
            if (unionListInfo == null)
            {
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.OpenMenuList(unionListInfo.UnionPresidentId, true);
        }

        public new E_UnionListType ShowListType
        {
            get
            {
                return this._showListType;
            }
        }

        public E_UnionListStateType UnionMemberListState
        {
            get
            {
                return this.m_eUnionListState;
            }
            set
            {
                this.m_eUnionListState = value;
            }
        }

        public E_UnionListToggle UnionListToggleState
        {
            get
            {
                return this.m_eUnionToggleState;
            }
            set
            {
                this.m_eUnionToggleState = value;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_UnionList;
        }

        public delegate void DelegateRefreshUnionList(List<CUnionListInfo> unionList, E_UnionListType listtype);

        public delegate void DelegateRefreshUnionListOneItem();



        /// <summary>
        /// Close runs before the type is stored because Close resets _showListType to None; the
        /// reverse order would leave RequestUnionListMsg seeing None and sending nothing. The
        /// request is sent after Open, so the handlers are already subscribed. Afterwards the union
        /// invite notice is removed from the main notice UI.
        /// </summary>
        public void OpenUnionList(E_UnionListType type, E_UnionListToggle toggleState = E_UnionListToggle.NormalState)
        {
            if (this.IsShowing)
            {
                this.Close();
            }
            this._showListType = type;
            this.m_eUnionToggleState = toggleState;

            Open();

            this.RequestUnionListMsg();
            this.m_iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_Invite);
        }

        /// <summary>
        /// Closing first when already showing keeps the handlers below from being added twice, but
        /// it also resets the list type and selections.
        /// </summary>
        public override void Open()
        {
            if (this.IsShowing)
            {
                this.Close();
            }

            this.AddNeedResources(m_strPath, TUiResourceType.EUi);
            this.AddNeedResources(m_strPanelPath, TUiResourceType.EPanel);
            this.AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);

            // The visit-list and normal-list events both feed RefreshUnionList, so either kind of
            // batch is appended to the same list.
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionVisitListInfo += new CLogicUnion.DelegateRefreshUnionVisitListInfo(this.RefreshUnionList);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionListOneItem += new CLogicUnion.DelegateRefreshUnionListOneItem(this.RefreshUnionOneItem);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange += new CLogicUnion.DelegateRefreshUnionInfoChange(this.RefreshUnionInfoChange);
            this.m_iMoudlePlay.LogicUnion.EventRefreshUnionList += new CLogicUnion.DelegateRefreshUnionList(this.RefreshUnionList);
            m_unionFirstOpenVisitPage = true;
            // Only the normal list start index is reset here; the visit index was reset by the
            // last Close.
            this.m_iMoudlePlay.LogicUnion.ResetUnionListStartIndex();

            base.Open();
        }

        public string strPanelPath
        {
            get{ return m_strPanelPath; }
        }
    }
}
