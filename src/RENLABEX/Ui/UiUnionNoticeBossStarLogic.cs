/*
 * Popup that announces a union boss summon and offers a goto action. It registers the window and
 * star-table prefabs and opens at the popup level with AutoPop on. OnClickTheGoto starts path
 * finding for the player toward the boss position taken from UnionConfigData.
 */
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiUnionNoticeBossStarLogic :UiFrameViewLogic
    {
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/ui_GuildBoss_SummonTipWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab";

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        //是否需要自动退出界面
        public override bool AutoPop()
        {
            return true;
        }

        public void OnClickTheGoto()
        {
            // The path is marked with BSvPos and aimed at the_boss_pos from config; the popup
            // stays open after this call.
            CUnionFindPath find = new CUnionFindPath(E_FindPathLevel.User, 0);
            find.BSvPos = true;
            find.V3Set = RENLABEX.Data.UnionConfigData.GetData().the_boss_pos;
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, find);
        }
    }
}
