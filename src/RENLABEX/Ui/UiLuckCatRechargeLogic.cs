/*
 * Opens the lucky cat award tips window, loading its main prefab and its item prefab after closing
 * any shown instance. Close adds nothing beyond the base close. Instances are created by the lucky
 * cat window logic through its RechargeLogic property.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLuckCatRechargeLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/ui_FourtuneCatAwardTipsWindow.prefab";
        public const string const_strRecordItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FourtuneCatWindow/FourtuneCatTipsWinow_ItemModel.prefab";

        public CMoudlePlay m_iMoudlePlay { get; private set; }
        public UiLuckCatRechargeLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            // 资源
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strRecordItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
