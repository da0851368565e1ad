/*
 * Shows the QTE button window at the roll-message level. It keeps the play module and, when opened
 * with ids, the task and music ids in public fields set before the window opens.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiQTEbuttonWindowLogic : BomberUiLogicBase
    {
        //资源地址
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QTEbuttonWindow/ui_QTEbuttonWindow.prefab";
        public UiQTEbuttonWindowLogic(CMoudlePlay aMoudlePlay)
        {
            //游戏模块播放接口
            m_aMoudlePlay = aMoudlePlay;
        }
        //窗口打开时回调
        public override void Open()
        {
            //添加资源列表
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi,false);         
            base.Open();
        }
        /// <summary>
        /// Both ids are stored before Open runs, while calling Open() alone keeps the ids from the
        /// previous call.
        /// </summary>
        public void Open(int TaskID, int MusicID)
        {
            m_nTaskID = TaskID;
            m_nMusicID = MusicID;
            Open();
        }
        //窗口关闭时回调
        public override void Close()
        {
            base.Close();
        }
        //获取层级
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;//显示在最上层
        }
        public override int GetUIGroup()
        {
            // ORs 20 into the base group value instead of replacing it.
            return base.GetUIGroup() | 20;
        }
        public CMoudlePlay m_aMoudlePlay;           //游戏模块播放接口
        public int m_nTaskID;   //当前任务ID
        public int m_nMusicID;   //当前音乐ID
    }
}
