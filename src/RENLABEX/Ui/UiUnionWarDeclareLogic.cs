/*
 * Backs the territory auction tips popup by holding the territory and activity stage given to
 * Open. It forwards bid and bid-list requests to the union dragon vein logic. Open with arguments
 * closes any showing copy, then stores both values before loading the prefab. Close does not clear
 * them, so they persist until the next Open with arguments.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarDeclareLogic : BomberUiLogicBase
    {
        public const string strPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionTerritoryWindow/ui_Union_AuctionTipsWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay 
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionWarDeclareLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        private E_DragonVeinActivityStage m_currentActivityState;
        public E_DragonVeinActivityStage CurrentActivityState
        {
            get
            {
                return m_currentActivityState;
            }
        }

        private CUnionTerritoyInfo m_aTerritoryInfo;
        public CUnionTerritoyInfo CurrentTerritoryInfo
        {
            get
            {
                return m_aTerritoryInfo;
            }
        }

        /// <summary>
        /// The parameterless Open reuses whatever territory and stage were stored last.
        /// </summary>
        public void Open(CUnionTerritoyInfo TerritoyInfo,E_DragonVeinActivityStage i_currentActivityState)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aTerritoryInfo = TerritoyInfo;
            m_currentActivityState = i_currentActivityState;
            Open();
        }
        
        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 向服务器发送请求竞拍的消息
        /// </summary>
        /// <param name="auctionPrice">竞拍价格</param>
        public void SendAutionPriceMsgToServer(int auctionPrice,int type)
        {
            // Reads captureId from the stored territory, so an Open with a territory must come
            // first; with none stored this throws. The price and type pass through unchanged.
            MoudlePlay.LogicUnionDragonVein.SendAuctionDragonCaptureMsg(CurrentTerritoryInfo.captureId, auctionPrice,type);
        }

        /// <summary>
        /// 向服务器请求更新出价
        /// </summary>
        /// <param name="territoryId"></param>
        public void SendRequestDragonWarAuctionListMsgToServer(int territoryId)
        {
            // Takes the territory id from the caller rather than from the stored territory.
            MoudlePlay.LogicUnionDragonVein.SendRequestDragonWarAuctionListMsg(territoryId);
        }



    }
}
