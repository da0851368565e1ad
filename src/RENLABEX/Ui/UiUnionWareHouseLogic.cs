/*
 * Controller for the union warehouse window. Open registers the window prefab and the item
 * template before the base class opens it. The two data methods forward to the warehouse object
 * reached through the module's union logic: one reads the current warehouse info, and the other
 * passes an item id on for purchase.
 */
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    /// <summary>  
    /// 工会仓库
    /// </summary>
    public class UiUnionWareHouseLogic : UiFrameViewLogic
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/ui_AuctionWarehouseWindow.prefab";
        public const string const_strWareHouseItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/AuctionWarehouseWindow_itemSelectModel.prefab";

        private CMoudlePlay m_MoudlePlay;
        /// <summary>
        /// Read-only access to the module given to the constructor.
        /// </summary>
        public CMoudlePlay m_iMoudlePlay { get {return m_MoudlePlay;} }
        public UiUnionWareHouseLogic(CMoudlePlay aMoudlePlay)
        {
            m_MoudlePlay = aMoudlePlay;

        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_UnionWareHouse;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strWareHouseItem, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 获取工会仓库数据
        /// </summary>
        /// <returns></returns>
        public CUnionHouseInfo GetUnionWareHouseInfo()
        {
            return m_MoudlePlay.LogicUnion.UnionWareHouse.WareHouseInfo;
        }

        /// <summary>
        /// 兑换道具
        /// </summary>
        /// <param name="_id"></param>
        public void BuyItem(string _id)
        {
            // The id string is passed on unchanged, and no checks happen here.
            m_MoudlePlay.LogicUnion.UnionWareHouse.OnClickBuyItemForHonor(_id);
        }
    }
}
