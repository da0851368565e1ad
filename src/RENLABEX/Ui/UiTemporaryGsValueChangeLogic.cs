/*
 * Window logic for the combat power change prompt. Open(old, now) stores both values and closes
 * any visible instance first so the new numbers are shown from a fresh opening. The window is
 * placed at the roll-message UI level.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 雪人谷战力提示
    /// </summary>
    public class UiTemporaryGsValueChangeLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主路径
        /// </summary>
        private const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/ui_MainWindow_FightPointChangeWindow2.prefab";

        /// <summary>
        /// 玩法图逻辑对象
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        public int OldBattleValue { get; set; }
        public int CurBattleValue { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        public UiTemporaryGsValueChangeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public void Open(int nOldValue, int nNowGsValue)
        {
            // Closing first means the base Open runs again, so a rapid second change replaces the
            // prompt instead of being dropped.
            if (IsShowing)
            {
                Close();
            }

            // The values are set before opening so the view reads the new pair as it opens.
            OldBattleValue = nOldValue;
            CurBattleValue = nNowGsValue;
            Open();
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strMainPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// Places this prompt at the roll-message window level instead of the default one.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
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
