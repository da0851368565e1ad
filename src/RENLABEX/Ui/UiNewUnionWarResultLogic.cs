/*
 * Window logic for the union war battle result screen. It opens only when not already showing and,
 * rather than storing a result itself, reads it from the wind-up logic's end-of-battle info on
 * each access.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战战斗结算逻辑
    /// </summary>
    public class UiNewUnionWarResultLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主窗口路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefield_ClearingWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// 当前战斗结果
        /// </summary>
        private E_Result result = E_Result.None;
        public E_Result Result
        {
            get
            {
                // Reading through the wind-up logic's property creates an empty end-battle info
                // there if none has been set, so this never sees a null info object.
                return MoudlePlay.LogicNewUnionWar.UiNewUnionWarWindUpLogic.NewUnionWarEndBattleInfo.Result;
            }
        }

        public UiNewUnionWarResultLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            // A second Open while the window is up is ignored instead of reloading it.
            if (IsShowing)
            {
                return;
            }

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
