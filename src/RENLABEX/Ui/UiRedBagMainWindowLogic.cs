/*
 * Backs the main red bag pop-up, which shows either the warehouse list or the received list.
 * SetWareHouse and SetPacket each replace one list, switch m_aWarehouseType to the matching mode
 * and raise EventUpData so an open view can redraw. The other list is kept as it was. Open loads
 * the window and both row prefabs.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiRedBagMainWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateUpData();
        public DelegateUpData EventUpData;

        public delegate void DelegateFinishedReceive();
        public DelegateFinishedReceive EventFinishedReceive;

        private const string strRedBagWorldPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/ui_RedBag_MainWindow.prefab";
        public const string strStorageModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Main_StorageModel.prefab";
        public const string strListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Main_ListModel.prefab";
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Tells the view which list to show; only SetWareHouse and SetPacket set it.
        /// </summary>
        public E_WarehouseType m_aWarehouseType;

        /// <summary>
        /// Both lists start empty, and the setters replace them with the list objects the caller
        /// passes.
        /// </summary>
        public List<CRedBag> m_arrRedBag = new List<CRedBag>();
        public List<WarehouseRedBag> m_arrWarehouseRedBag = new List<WarehouseRedBag>();

        public UiRedBagMainWindowLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void SetWareHouse(List<WarehouseRedBag> arrWarehouseRedBag)
        {
            m_aWarehouseType = E_WarehouseType.E_Warehouse;
            m_arrWarehouseRedBag = arrWarehouseRedBag;

            if (EventUpData != null)
                EventUpData();
        }

        public void SetPacket(List<CRedBag> arrRedBag)
        {
            m_aWarehouseType = E_WarehouseType.E_Receive;
            m_arrRedBag = arrRedBag;

            if (EventUpData != null)
                EventUpData();
        }

        public override void Open()
        {
            AddNeedResources(strRedBagWorldPath, BomberUiLogicBase.TUiResourceType.EUi);//添加资源加载
            AddNeedResources(strStorageModelPath, BomberUiLogicBase.TUiResourceType.EPanel);
            AddNeedResources(strListModelPath, BomberUiLogicBase.TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// True when any bag in m_arrRedBag is a guild bag in the HasBeenReceived state; an empty
        /// list gives false. The check reads m_arrRedBag whatever the current mode is.
        /// </summary>
        public bool HasUnGetGuildRedPacket()
        {
            bool result = false;

            if (m_arrRedBag.Count > 0)
            {
                result = m_arrRedBag.Find(p => p.RedBagOutInfo.eRedBagState == RedBagState.HasBeenReceived && p.RedBagOutInfo.Type == RedBagType.Guild) != null;
                return result;
            }

            return result;

        }
    }


}
