/*
 * Opens the group-buy tip window together with a small currency icon panel, and holds the group
 * entry in mBuyInfo until Close clears it.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiOperateActivityGroupBuyShopTipLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_GrouoShop_TipsWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        /// <summary>
        /// The field is public and is set by other code, and Close resets it to null.
        /// </summary>
        public CLogicOperateActivity.CSingleGroupInfo mBuyInfo = null;

        public override void Close()
        {
            if (mBuyInfo != null)
                mBuyInfo = null;

            base.Close();
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            // The currency icon is queued as a panel, next to the main window prefab.
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            base.Open();
        }
    }
}
