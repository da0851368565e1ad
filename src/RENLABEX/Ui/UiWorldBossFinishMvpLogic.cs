/*
 * Shows the world boss MVP window for a settlement result; it is opened as a child of the
 * settlement window. Open(WorldBossFinishInfo) stores the result, closing first if already
 * visible, and then queues the prefab and opens. The back action never dismisses the window.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiWorldBossFinishMvpLogic : BomberUiLogicBase
    {

        #region 资源路径

        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/ui_WorldBoss_MVPWindow.prefab";

        #endregion

        #region 属性

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        #endregion

        #region 构造

        public UiWorldBossFinishMvpLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 成员变量

        WorldBossFinishInfo aRewardInfo;

        public WorldBossFinishInfo RewardInfo { get { return aRewardInfo; } }

        #endregion

        #region 逻辑操作

        // 打开这个界面。
        public void Open(WorldBossFinishInfo aInfo)
        {
            // A visible window is closed first, so it reopens and reloads with the newly stored
            // result.
            if (IsShowing)
            {
                Close();
            }

            aRewardInfo = aInfo; 

            Open();
        }

        public override void Open()
        {
            // Unlike the settlement window, this one opens even when no result is stored.
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);

            base.Open();
        }
        #endregion

        // 关闭。
        public override void Close()
        {
            base.Close();
        }

        public override bool BackCanCloseUI()
        {
            return false;
        }
    }
}
