/*
 * Shows the Ylylcd activity's result window by registering its main prefab and result-row panel
 * before the base open. YlylcdInfo reads the activity's shared data through MoudlePlay on every
 * access.
 */
namespace RENLABEX.Ui {
    using UnityEngine;

    public class UiYlylcdResultLogic : BomberUiLogicBase {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/ui_WinningResultsWindow.prefab";
        public const string const_strYlylcdResultItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/WinningResultsWindow_Model.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay { get; private set; }
        public RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo YlylcdInfo { 
            get {
                return m_iMoudlePlay.LogicOperateActivity.YlylcdInfo;
            }
        }

        public UiYlylcdResultLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay) {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Opening while already showing is ignored, so resources are not registered twice.
        /// </summary>
        public override void Open() {
            if (IsShowing)
                return;
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strYlylcdResultItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Close adds nothing of its own, so only the base close's cleanup happens here.
        /// </summary>
        public override void Close() {
            base.Close();
        }
    }
}
