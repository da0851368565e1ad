/*
 * Drives the dragon-vein auction notice window, which lists territories with auction notices held
 * by the dragon-vein module. Open queues the window and list-item prefabs and then opens. A
 * territory click asks the server for that territory's auction list. Clearing removes the
 * main-screen notice, empties the shared notice list and raises EventRefreshList so the view can
 * redraw.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using message;
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
    public class UiDragonVeinAuctionNoticeLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_TerritoryInfoWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryInfoWindow_listmodel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public System.Action EventRefreshList;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiDragonVeinAuctionNoticeLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public List<int> LtAuctionNotice
        {
            // Returns the module's own list rather than a copy of it, so OnClickClear empties it
            // for every reader.
            get { return MoudlePlay.LogicUnionDragonVein.LtAuctionNotice; }
        }

        public override void Open()
        {
            // Opening while already showing closes first, so resources are re-added to a clean
            // state.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OnClickTerritoryItem(int nTerritoryId)
        {
            MoudlePlay.LogicUnionDragonVein.SendRequestDragonWarAuctionListMsg(nTerritoryId);
        }

        public void OnClickClear()
        {
            MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.DragonVeinNotify);
            // The main-screen notice is removed before the list is emptied. The view is told
            // afterwards, so it redraws from the empty list.
            LtAuctionNotice.Clear();
            if (EventRefreshList != null)
            {
                EventRefreshList.Invoke();
            }
        }
    }
}
