/*
 * Holds the data and actions of the union instance result window. OpenWithParams stores the
 * InstanceGameOver values and then opens the window, and Close drops them again. Exit sends the
 * quit message, closes the union instance main window and finally closes this window.
 */
namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会副本结算界面逻辑
    /// </summary>
    public class UiUnionInstanceGameOverLogic : BomberUiLogicBase
    {

        #region 成员变量
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/ui_UnionCopy_ClearingWindow.prefab";

        public InstanceGameOver GameEndInfo = null; 

        #endregion

        #region Logic 变量
        private Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// 模块
        /// </summary>
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region 逻辑方法

        public UiUnionInstanceGameOverLogic(Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public void OpenWithParams(InstanceGameOver info)
        {
            if (IsShowing)
                Close();
            // Assigned after the Close above because Close sets GameEndInfo to null; the IsShowing
            // check in Open then finds the window already closed.
            GameEndInfo = info;
            Open();
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
                Close();

            //ui.
            AddNeedResources(strPath, TUiResourceType.EUi, false);

            base.Open();
        }

        /// <summary>
        /// The quit request is sent before either window closes.
        /// </summary>
        public void Exit()
        {
            MoudlePlay.InstanceLogic.SendQuitInstanceMsg();

            m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.UnionInstance);
            this.Close();
        }

        #region   重写函数

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            GameEndInfo = null; 
            base.Close();

        }

        /// <summary>
        /// 结构 层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            //300
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion

        #endregion
    }


    /// <summary>
    /// Value holder handed to OpenWithParams; the constructor stores damage, damage share and boss
    /// HP as given.
    /// </summary>
    public class InstanceGameOver
    {
        public long Hurt;

        public float HurtPersent;

        public float BossHp;
        public InstanceGameOver(long hurt , float hurtPersent , float bosshp)
        {
            Hurt = hurt;
            HurtPersent = hurtPersent;
            BossHp = bosshp;
        }
    }
}
