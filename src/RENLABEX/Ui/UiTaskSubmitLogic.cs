/*
 * Drives an item-submit popup with two data sources: achievement submission with a
 * TaskSubmitConfig array, and task-condition submission with an ItemCheckBean. Callers use one of
 * the two Open overloads. Each records the source in m_eDataFromType, stores its data and a
 * DelegateSubmit callback, then runs the parameterless Open that queues the prefabs. Each user
 * action (blank-area close, cancel, submit) reports its E_SubmitType to the callback and then
 * closes. Close clears the callback, so a later opening never reaches an earlier caller.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTaskSubmitLogic : BomberUiLogicBase
    {
        public enum E_SubmitType 
        {
            None,
            Submit,
            Cancel,
            Close
        }

        public enum E_DataFromType 
        {
            E_DataFromType_SuccessCon,//成就提交
            E_DataFromType_Trigger,//任务条件
            /// <summary>
            /// SUBMIT_CONFIG is an alias with the same value as E_DataFromType_SuccessCon (0), so
            /// one switch cannot list both as separate cases.
            /// </summary>
            SUBMIT_CONFIG = E_DataFromType_SuccessCon,
        }

        /// <summary>
        /// 界面设计器路径
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskItemPutWindow/ui_ItemPutWindow.prefab";

        /// <summary>
        /// 物品Panel
        /// </summary>
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        //Mod
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Only the two Open overloads set this. Neither clears the other source's data field, so
        /// this value, not a null check, tells which field belongs to the current opening.
        /// </summary>
        private E_DataFromType m_eDataFromType;
        /// <summary>
        /// 成就提交数据
        /// </summary>
        TaskSubmitConfig[] m_arrSubmitConfig = null;

        /// <summary>
        /// 任务条件提交数据
        /// </summary>
        ItemCheckBean m_aTaskItemCheckBean;

        public ItemCheckBean TaskItemCheckBean
        {
            get { return m_aTaskItemCheckBean; }
        }

        public E_DataFromType EDataFromType
        {
            get { return m_eDataFromType; }
        }

        public TaskSubmitConfig[] SubmitConfig
        {
            get { return m_arrSubmitConfig; }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public UiTaskSubmitLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Called directly, this keeps the source and data from the last overload call but has
            // no callback, because Close has reset it to null.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);

            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // Clearing the callback here means the popup, once closed, can no longer report to the
            // caller that opened it.
            EventSubmit = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public delegate void DelegateSubmit(E_SubmitType eSubmit, int nSubmitItem);
        /// <summary>
        /// The callback is private and null until an Open overload assigns it. Every action method
        /// checks it before calling.
        /// </summary>
        DelegateSubmit EventSubmit = null;

        /// <summary>
        /// 成就提交
        /// </summary>
        public void Open(TaskSubmitConfig[] arrConfig, DelegateSubmit eventSubmit)
        {
            m_eDataFromType = E_DataFromType.E_DataFromType_SuccessCon;

            EventSubmit = eventSubmit;
            m_arrSubmitConfig = arrConfig;
            Open();
        }

        /// <summary>
        /// 任务条件提交
        /// </summary>
        public void Open(ItemCheckBean aTaskItemCheckBean, DelegateSubmit eventSubmit)
        {
            m_eDataFromType = E_DataFromType.E_DataFromType_Trigger;

            EventSubmit = eventSubmit;
            m_aTaskItemCheckBean = aTaskItemCheckBean;
            Open();
        }

        //点屏幕空白置处关闭界面 
        public void OnClose()
        {
            if (EventSubmit != null)
            {
                // Close and Cancel both pass 0 as the item value; only OnSubmit forwards a real
                // item choice.
                EventSubmit(E_SubmitType.Close, 0);
            }

            Close();
        }

        //取消
        public void OnCancel()
        {
            if (EventSubmit != null)
            {
                EventSubmit(E_SubmitType.Cancel, 0);
            }

            Close();
        }

        //提交
        public void OnSubmit(int nSubmitItem)
        {
            if (EventSubmit != null)
            {
                // The callback runs before Close, while the popup still counts as showing. If the
                // callback reopens this popup through an overload, the Close that follows shuts it
                // again and clears the new callback.
                EventSubmit(E_SubmitType.Submit, nSubmitItem);
            }

            Close();
        }
    }
}
