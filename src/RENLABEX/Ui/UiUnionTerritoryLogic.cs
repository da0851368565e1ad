/*
 * Logic for the union territory view, which sits inside a parent union frame. Open hooks the union
 * module's territory and ticket events, requests the union base data, and relays each reply to the
 * view through this class's own events. From here the player can set the entry ticket in the
 * shared pricing window or change the union address in a new address window. They can also travel
 * to the territory, either by teleporting for an item cost or by walking to the transfer NPC.
 * Either way of travelling closes the whole union page.
 */
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionTerritoryLogic : UiFrameViewLogic
    {
        public const string strPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_UnionTerritoryWindow.prefab";
        public const string strBuildingPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/UnionMap_ConstructionModel.prefab";

        public const string const_strCommonItemPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiUnionTerritoryLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strBuildingPath, TUiResourceType.EPanel);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);

            // Territory and ticket replies are relayed only while these handlers are hooked. Close
            // removes both.
            m_iMoudlePlay.LogicUnion.EventRefreshTerritoryInfo += DelegateRefreshTerritoryInfo;
            m_iMoudlePlay.LogicUnion.EventRefreshUnionTicketMsg += DelegateRefreshUnionTicket;
            m_iMoudlePlay.LogicUnion.SendRequestUnionBaseMsg(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId);

            base.Open();
        }

        public void CloseUnionPage()
        {
            // Closes the parent frame that holds this view, not just this view.
            ParentLogic.Close();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventRefreshTerritoryInfo -= DelegateRefreshTerritoryInfo;
            m_iMoudlePlay.LogicUnion.EventRefreshUnionTicketMsg -= DelegateRefreshUnionTicket;
            base.Close();
        }

        public delegate void DelegateRefreshTerritoryInfoChange(CUnionHomeLandInfo territoryinfo);
        public DelegateRefreshTerritoryInfoChange EventRefreshUnionTerritoryInfo;
        void DelegateRefreshTerritoryInfo(CUnionHomeLandInfo territoryinfo)
        {
            if (EventRefreshUnionTerritoryInfo != null)
            {
                EventRefreshUnionTerritoryInfo(territoryinfo);
            }
        }

        /// <summary >
        /// 获取Ticket具体数据
        /// </summary >
        public void SetUnionTicket()
        {
            UnionLevelData levelData = null;
            // Nothing opens when the union level has no UnionLevelData. The pricing window starts
            // at the homeland ticket and is limited to the level's ticket_range, from Least to
            // Max. Its submit goes to SendFixUnionTicket.
            if (LiteExtra.AData<UnionLevelData>.Dict.TryGetValue(MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl, out levelData))
            {
                MoudlePlay.CommonTipPricingWindowLogic.Open(m_iMoudlePlay.LogicUnion.UnionHomeLandInfo.UnionTicket, TipPriceType.UnionTicket);
                MoudlePlay.CommonTipPricingWindowLogic.SetWithoutEdge(levelData.ticket_range.Least, levelData.ticket_range.Max);//准入入场价格范围
                MoudlePlay.CommonTipPricingWindowLogic.EventSubmitChangeMoney = SendFixUnionTicket;
            }
        }

        /// <summary >
        ///拉取最新地址选择
        /// </summary >
        public void SetUnionPosition()
        {
            // A new address window is created on each call. A successful change reaches
            // EventRefreshUnionPositionMsg through OnChangeUnionPositionSuccess.
            UiUnionChangeAddressLogic logic_ChangeAddress = new UiUnionChangeAddressLogic(MoudlePlay);
            logic_ChangeAddress.EventRefreshUnionPositionMsg += OnChangeUnionPositionSuccess;//添加最新位置
            logic_ChangeAddress.Open();
        }

        private void OnChangeUnionPositionSuccess(UnionPositionData _positiondata)
        {
            if (EventRefreshUnionPositionMsg != null)
            {
                EventRefreshUnionPositionMsg(_positiondata);
            }
        }

        public delegate void DelegateRefreshUnionPositionMsg(UnionPositionData _positionData);
        public DelegateRefreshUnionPositionMsg EventRefreshUnionPositionMsg;

        public void SendFixUnionTicket( int ticket)
        {
            // An unchanged price, compared with playerUnionInfo.UnionTicket, only shows a notice
            // and sends nothing.
            if (ticket == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionTicket)
            {
                m_iMoudlePlay.ShowNotice(90094029);
                return;
            }
            m_iMoudlePlay.LogicUnion.SendFixUnionTicketMsg(ticket);
        }
        public delegate void DelegateRefreshUnionTicketMsg(int ticket);
        public DelegateRefreshUnionTicketMsg EventRefreshUnionTicketMsg;
        void DelegateRefreshUnionTicket(int ticket)
        {
            // The server's ticket reply closes the pricing window before the new value is relayed.
            MoudlePlay.CommonTipPricingWindowLogic.Close();
            if (EventRefreshUnionTicketMsg != null)
            {
                EventRefreshUnionTicketMsg(ticket);
            }
        }

        public void GotoTerritory()
        {
            ///在公会领地，提示已在公会领地
            if (m_iMoudlePlay.CurWorldId == m_iMoudlePlay.LogicUnion.VisitWorldId)
            {
                m_iMoudlePlay.ShowNotice(90092123);
                return;
            }
            //否则传送到指定地点
            int itemId = UnionConfigData.GetData().transfer_cost.ItemId;
            // The box lists the transfer cost item with the count needed from config and the count
            // owned at the moment the box opens.
            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> itemlst = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
            UiMessageBoxWithItemLogic.ItemDisplayInfo iteminfo = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
            iteminfo.aItem = LiteExtra.AData<ItemBaseData>.Dict[itemId];
            iteminfo.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn;
            iteminfo.nNeed = UnionConfigData.GetData().transfer_cost.ItemNum;
            iteminfo.nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
            itemlst.Add(iteminfo);

            UiMessageBoxWithItemLogic.BtnDesc cancelbtn = new UiMessageBoxWithItemLogic.BtnDesc();
            cancelbtn.strBtnText = CTools.GetTextByStrID(90092226);//取消
            // The button held in cancelbtn runs the teleport. It counts the item again on click.
            // Below 1, it shows text 90091077 with the item name, if that text exists, and does
            // not teleport.
            UiMessageBoxWithItemLogic.DelegateBtnCallback cancelCallBack = () =>
            {
                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true) < 1)//不够道具
                {
                    if (LiteExtra.AData<TxtData>.Dict.ContainsKey(90091077))
                    {
                        m_iMoudlePlay.ShowNotice(string.Format(LiteExtra.AData<TxtData>.Dict[90091077].Txt, iteminfo.aItem.name), 0, true, false);
                        return;
                    }
                }
                else
                {
                    // Movement stops before the teleport request. The box and the union page close
                    // only when TransToLeader returns true.
                    m_iMoudlePlay.World.Self.Stop();//先停止移动
                    if (TransToLeader())
                    {
                        if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
                        { m_iMoudlePlay.MessageBoxWithItemLogic.Close(); }
                        CloseUnionPage();
                    }
                }
            };
            cancelbtn.EventCallback += cancelCallBack;
            UiMessageBoxWithItemLogic.BtnDesc findUnionWayBtn = new UiMessageBoxWithItemLogic.BtnDesc();
            findUnionWayBtn.strBtnText = CTools.GetTextByStrID(90092225);//去公会
            // The other button walks instead. FindWay starts pathing, then the box and the union
            // page close straight away.
            UiMessageBoxWithItemLogic.DelegateBtnCallback findUnionWayCallBack = () =>
            {
                FindWay();
                if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
                {
                    m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                }
                CloseUnionPage();
            };
            findUnionWayBtn.EventCallback += findUnionWayCallBack;

            m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn(90091219, 90091227, 90090087, itemlst.ToArray(), findUnionWayBtn, cancelbtn, E_UIWindow_Level.E_UIWindow_Level_PopUI, -1f, true);
        }

        public bool TransToLeader()
        {
            // Returns the SendToServer result as it is.
            message.CTransmitToUnionBaseMsg579 req = new message.CTransmitToUnionBaseMsg579();
            req.unionId = m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId;
            return RENLABEX.Net.ATPackage.Instance.SendToServer(req, m_iMoudlePlay.Master.NetGame);
        }

        public void FindWay()
        {
            // The target is the transfer NPC on the map stored for the homeland's UnionPosition.
            // Pathing runs at user level through the player's controller.
            UnionPositionData data = m_iMoudlePlay.LogicUnion.GetUnionPositionDataById(m_iMoudlePlay.LogicUnion.UnionHomeLandInfo.UnionPosition);
            CNpcFindPath iPath = new CNpcFindPath(data.mapid, E_FindPathLevel.User, data.transfer_npc);
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, iPath);
        }
        /// <summary>
        /// 当前ui界面类型
        /// </summary>
        /// <returns></returns>
        public override E_UIForType UIType() { return E_UIForType.UI_UnionTerritory; }
    }
}
