/*
 * Drives the fashion purchase window. AskOpen installs OpenWindow as a callback on the activity
 * logic and asks that logic to request the data; when the callback runs, the response is copied
 * into FashionBuyData and the window opens with its three prefabs. While open, the window listens
 * for role level changes and asks again when the level changes. Close removes the listener, drops
 * the data and clears the callback.
 */
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiFashionBuyLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_0YuanPurchaseWindow_New/ui_0YuanPurchaseWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_0YuanPurchaseWindow_New/Toggle_Model.prefab";
        public const string const_strCommonSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public CMoudlePlay MoudlePlay { get; private set; }

        public UiFashionBuyLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }
        public SResponseFashionBuyMsg2460 FashionBuyData { get; private set; }

        public void AskOpen()
        {
            // The callback is set before the request so it is in place whenever the activity logic
            // invokes it; Close clears it again.
            MoudlePlay.LogicOperateActivity.OpenFashionBuyWindowNofity = OpenWindow;
            MoudlePlay.LogicOperateActivity.RequestFashionBuy();
        }

        private void OpenWindow()
        {
            FashionBuyData = MoudlePlay.LogicOperateActivity.FashionBuyData;
            Open();
        }
        public override void Open()
        {
            // Reopening while shown first runs Close, which removes the level listener, so the
            // subscription below is never added twice.
            if (IsShowing)
            {
                Close();
            }
            // 资源
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCommonSmallItem, TUiResourceType.EPanel, false);

            base.Open();
            // 事件注册
            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnLevelUpdate;
        }

        public override void Close()
        {
            MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnLevelUpdate;
            FashionBuyData = null;
            MoudlePlay.LogicOperateActivity.OpenFashionBuyWindowNofity = null;

            base.Close();
        }
        private void OnLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Only a real level change refreshes and exp-only updates are ignored; AskOpen then
            // reopens the window with fresh data through OpenWindow.
            if (nNewLevel!=nOldLevel)
            {
                AskOpen();
            }
        }
    }
}
