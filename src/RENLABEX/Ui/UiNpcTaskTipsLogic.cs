/*
 * Opens the accept-task tips window for a task and keeps that task readable through TaskInfo while
 * the window loads and shows.
 */
using RENLABEX.Game;
using message;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui 
{
    public class UiNpcTaskTipsLogic : BomberUiLogicBase
    {
        private const string const_StrAcceptNpcTaskTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_AcceptTipsWindow/ui_Task_AcceptTips.prefab";


        private CTaskInfo m_aTaskInfo;
        public CTaskInfo TaskInfo
        {
            get { return m_aTaskInfo; }
        }

        public override void Open()
        {
            AddNeedResources(const_StrAcceptNpcTaskTipsPath, TUiResourceType.EUi);
            base.Open();
        }

        public void Open(CTaskInfo aTaskInfo)
        {
            // A null argument keeps the previously stored task, so the window opens with the last
            // task given, or with none on first use.
            if (aTaskInfo != null)
            {
                m_aTaskInfo = aTaskInfo;
            }
            this.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
