/*
 * Window logic for the union war rule/multiplier screen: Open registers its single prefab with the
 * base class before the base opens it, and Close simply defers to the base. The play module passed
 * to the constructor is kept only so the view can reach it through MoudlePlay.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战玩法图一倍率窗口
    /// </summary>
    public class UiNewUnionWarPlayFaceFigureLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldWarRuleWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get{return m_aMoudlePlay;}}

        public UiNewUnionWarPlayFaceFigureLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            // Resources must be registered before base.Open, which loads what has been added.
            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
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
