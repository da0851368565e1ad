/*
 * Shows the demon tower result popup for a settlement message. Open(msg) stores the message in
 * data. The plain Open queues the main prefab, the ranking row prefab and a reward item prefab
 * taken from the Samsara window package.
 */
using message;

namespace RENLABEX.Ui
{
    public class UiDemonTowerResultLogic : BomberUiLogicBase
    {
        private const string STR_MAIN_PATH = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTower_ActivityOverWindow/ui_DemonTower_ActivityOverWindow.prefab";

        public const string STR_RANK_ITEM_PATH = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTower_ActivityOverWindow/ActivityOver_RankingDetails.prefab";

        public const string STR_REWARD_ITEM_PATH = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_MainWindow_SmallItemModel.prefab";

        /// <summary>
        /// Nothing here clears this on close, so it keeps the last settlement until the next
        /// Open(msg).
        /// </summary>
        public SDemonTowerSettlement1147 data;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            AddNeedResources(STR_MAIN_PATH, TUiResourceType.EUi, false);
            AddNeedResources(STR_RANK_ITEM_PATH, TUiResourceType.EPanel, false);
            AddNeedResources(STR_REWARD_ITEM_PATH, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void Open(SDemonTowerSettlement1147 _Msg)
        {
            data = _Msg;
            Open();
        }
    }
}
