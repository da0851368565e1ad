/*
 * Window logic for a server-level hint: each read of SealLevel or HintText goes back to the play
 * module's ServerLevelInfo, and Open queues a single UI prefab before the base class opens the
 * window.
 */
namespace RENLABEX.Ui
{
    public class UiCurrentServerLevelLogic
        : BomberUiLogicBase
    {
        public string HintText
        {
            // The seal level is fed into the localized string as its format argument, and nothing
            // is cached, so every read reflects the current level.
            get { return CTools.GetTextByStrID(90160861, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUi.ServerLevelInfo.SealLevel); }
        }

        public int SealLevel
        {
            get { return RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUi.ServerLevelInfo.SealLevel; }
        }

        #region Methods

        /// <summary>
        /// 打开界面。
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 关闭界面。
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        #endregion

        #region Consts

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopGradeWindow/ui_TopGrade_KownWindow.prefab";

        #endregion
    }
}
