/*
 * Opens the parkour ranking window by queuing its window prefab and its item panel prefab. It
 * exposes the run data from the parkour info held by the activity logic. Open closes a window that
 * is already showing first, so a second call reloads it.
 */
using Game = RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiParkourRewardDetailLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/ui_Parkour_RankingWindow.prefab";
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/RankingWindow_Model .prefab";
        public Game.CMoudlePlay MoudlePlay { get; private set; }

        public ActivityRunData RunData
        {
            get
            {
                // Read through on each access, so it follows the activity logic's current parkour
                // info.
                return MoudlePlay.LogicOperateActivity.ParkourInfo.RunData;
            }
        }

        public UiParkourRewardDetailLogic(Game.CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
