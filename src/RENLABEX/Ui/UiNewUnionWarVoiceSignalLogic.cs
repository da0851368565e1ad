/*
 * Window logic for the union war voice signal prompt. Open registers the main window prefab and a
 * list item panel prefab before the base opens it, and Close defers entirely to the base class.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 语音提示窗口
    /// </summary>
    public class UiNewUnionWarVoiceSignalLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionGuildBattle_DorectWindow.prefab";

        /// <summary>
        /// item显示路径
        /// </summary>
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionGuildBattle_Dorec_ListModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiNewUnionWarVoiceSignalLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            // The item prefab is loaded as a panel resource, presumably for the list entries.
            AddNeedResources(strItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
    }
}
