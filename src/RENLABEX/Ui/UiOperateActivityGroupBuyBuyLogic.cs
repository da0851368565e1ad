/*
 * Opens the group-buy purchase window and holds the group entry being bought in the public field
 * mBuyInfo, which Close sets back to null.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiOperateActivityGroupBuyBuyLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_GrouoShop_BuyWindow.prefab";
        /// <summary>
        /// Callers set this field from outside, and it stays set only until Close.
        /// </summary>
        public CLogicOperateActivity.CSingleGroupInfo mBuyInfo = null;

        public override void Close()
        {
            // The null check only skips a needless assignment, and the field is null after Close
            // in both cases.
            if (mBuyInfo != null)
                mBuyInfo = null;

            base.Close();
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            base.Open();
        }
    }
}
