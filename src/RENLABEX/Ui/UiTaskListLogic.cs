/*
 * Controls the task list window. Open refuses to show it when the task logic reports no tasks;
 * otherwise it queues the window prefab and three panel prefabs. The selected task id lives in
 * m_nLastTaskSelect, which is set through LastTaskSelect or AnalyseParas. Giveup, Goto and
 * CanFindPath each resolve that id through LogicTask before acting.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTaskListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 界面设计器路径
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/ui_TaskWindow.prefab";

        /// <summary>
        /// 类型界面Panel
        /// </summary>
        public const string const_strTypePanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskWindow_TaskClassModle.prefab";

        /// <summary>
        /// 列表Panel
        /// </summary>
        public const string const_strListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskWindow/TaskWindow_TaskListModle.prefab";

        /// <summary>
        /// 任务物品介绍界面
        /// </summary>
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        //Mod
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 最近Select的TaskType
        /// </summary>
        int m_nLastTaskSelect;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public int LastTaskSelect
        {
            get { return m_nLastTaskSelect; }
            set { m_nLastTaskSelect = value; }
        }

        public UiTaskListLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // With no tasks a notice is shown instead. No resources are queued and base.Open never
            // runs, so the window stays closed.
            if (!m_aMoudlePlay.LogicTask.HaveTask())
            {
                m_aMoudlePlay.ShowNotice(0, 0);
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strTypePanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strListPanel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public void Giveup()
        {
            // An id the task logic cannot resolve yields null, and the method returns without
            // sending anything.
            CTaskInfo aInfo = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);

            if (aInfo == null)
            {
                return;
            }

            // Tasks whose config forbids giving up are only logged, and no give-up request reaches
            // LogicTask.
            if (!aInfo.aTaskData.propData.bCanGiveup)
            {
                BLog.E("此任务不能放弃!");
                return;
            }
            m_aMoudlePlay.LogicTask.GiveUpTask(m_nLastTaskSelect);
        }

        public void Goto()
        {
            CTaskInfo aInfo = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);           
            // The resolved info goes to LogicTask as is, and the list closes right after the task
            // action is started.
            m_aMoudlePlay.LogicTask.DoTask(aInfo);
            Close();

        }

        public bool CanFindPath()
        {
            CTaskInfo aInfo = m_aMoudlePlay.LogicTask.GetTaskInfoById(m_nLastTaskSelect);
            // Answers for the currently selected task only; changing LastTaskSelect changes what
            // this reports.
            return m_aMoudlePlay.LogicTask.CanFindPath(aInfo);
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // A zero first parameter keeps the previous selection, so reopening without an id
            // brings back the last chosen task. For example, nPara1 = 0 leaves the old id, while
            // nPara1 = 12 makes task 12 the selection.
            if (nPara1 != 0)
            {
                m_nLastTaskSelect = nPara1;
            }
        }
    }
}
