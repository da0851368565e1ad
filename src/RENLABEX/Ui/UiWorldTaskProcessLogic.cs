/*
 * Drives the world task progress window shown on the main UI layer. OpenWithTask stores the task
 * and opens the prefab. Close drops the task and fires a one-shot close callback. LeaveArea only
 * passes its event on to listeners.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWorldTaskProcessLogic : BomberUiLogicBase
    { 
        #region 属性

        // 关闭，回调函数。
        public delegate void DelegateClose();
        public DelegateClose EventClose;

        // 离开城寨区域，回调函数。
        public delegate void DelegateLeaveArea();
        public DelegateLeaveArea EventLeaveArea;

        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldMissionWindow/ui_WorldMissionWindow.prefab";

        #endregion

        #region 主流程

        private CTaskInfo m_aCurTaskInfo;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// The close callback is taken and cleared before base.Close and invoked after it. Each
        /// registered handler therefore fires once, and a handler attached during the callback
        /// stays for the next close.
        /// </summary>
        public override void Close()
        {
            m_aCurTaskInfo = null;
            DelegateClose aEventClose = EventClose;
            EventClose = null;
            base.Close();
            if (aEventClose != null)
            {
                aEventClose();
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public CTaskInfo CurTaskInfo
        {
            get
            {
                return m_aCurTaskInfo;
            }
        }
        #endregion

        #region 逻辑操作

        /// <summary>
        /// The task is stored before Open, so it is already set when the window loads.
        /// </summary>
        public void OpenWithTask(CTaskInfo aTaskInfo)
        {
            m_aCurTaskInfo = aTaskInfo;
            Open();
        }

        // 离开城寨区域。
        public void LeaveArea()
        {
            if (EventLeaveArea != null)
            {
                EventLeaveArea();
            }
        }
        #endregion
    }
}
