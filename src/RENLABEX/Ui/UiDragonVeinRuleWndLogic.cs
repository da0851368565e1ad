/*
 * Shows the union territory rule popup and supplies the view with the game_desc array from the
 * dragon vein config.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
namespace RENLABEX.Ui
{
    // 帮会玩法规则描述界面
    public class UiDragonVeinRuleWndLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryRuleWindow.prefab";
       
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiDragonVeinRuleWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening while shown closes first, so the prefab is queued again.
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi, false);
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
        public int[] GetDesIdsInts()
        {
            // Returns the config's game_desc array as stored, with no null check on the config.
            return MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.game_desc;  
        }
    }
}
