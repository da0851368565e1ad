/*
 * Holds the state behind a career-task tips window: a task type, a list of reward entries, and the
 * current task with its finish count. CTaskRewardsInfo wraps one reward as an item id and count,
 * and looks up its item data on demand. Open(type, list) stores the data and then calls Open(),
 * which copies the list so the data survives the Close it may run.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class CTaskRewardsInfo
    {
        public int nItemId;
        public int nItemCount;

        /// <summary>
        /// Looks the item id up in the ItemBaseData table on every read, and returns null when the
        /// id is not in the table.
        /// </summary>
        public ItemBaseData aItemData
        {
            get
            {
                ItemBaseData aItemData = null;
                if (AData<ItemBaseData>.Dict.ContainsKey(nItemId))
                {
                    aItemData = AData<ItemBaseData>.Dict[nItemId];
                }
                return aItemData;
            }
        }

        /// <summary>
        /// Copies propId and propVal from a server reward pair, so propId 7 with propVal 3 becomes
        /// item 7 with count 3.
        /// </summary>
        public CTaskRewardsInfo(PropPairMsg aTaskAwards)
        {
            nItemId = aTaskAwards.propId;
            nItemCount = aTaskAwards.propVal;
        }

        public CTaskRewardsInfo(int _nItemId, int _nItemCount)
        {
            nItemId = _nItemId;
            nItemCount = _nItemCount;
        }
    }

    public class UiCareerTaskLogic : BomberUiLogicBase
    {
        private const string const_StrCareerTaskPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/ui_task_ShiLiuGuaTips.prefab";

        public delegate void DelegateCurTaskState(CTaskInfo aTaskInfo);
        public delegate void DelegateRefreshCurTaskInfo();

        /// <summary>
        /// Starts at -1 and is set only by SetTaskInfo; Close does not reset it.
        /// </summary>
        int m_nFinishCount = -1;

        E_SpecialTaskType m_eSpecialTaskType;
        List<CTaskRewardsInfo> m_ltCareerTaskInfo;

        private CMoudlePlay m_iMoudlePlay;

        private CTaskInfo m_aTaskInfo;
        public DelegateCurTaskState EventCurTaskState;
        public DelegateRefreshCurTaskInfo EventRefreshCurTaskInfo;

        public E_SpecialTaskType eSpecialTaskType { get { return m_eSpecialTaskType; } }
        public List<CTaskRewardsInfo> ltCareerTaskInfo { get { return m_ltCareerTaskInfo; } }

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiCareerTaskLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public CTaskInfo aTaskInfo
        {
            get
            {
                return m_aTaskInfo;
            }
        }

        public int nFinishCount { get { return m_nFinishCount; } }

        public override void Open()
        {
            E_SpecialTaskType eSpecialTaskType = m_eSpecialTaskType;
            // Close clears and nulls m_ltCareerTaskInfo, so the type and a copy of the list are
            // taken first and restored afterwards. Because of the copy, a later Close clears this
            // class's own list and not the one the caller passed in.
            List<CTaskRewardsInfo> ltCareerTaskInfo = m_ltCareerTaskInfo != null ? new List<CTaskRewardsInfo>(m_ltCareerTaskInfo) : null;
            if (IsShowing)
            {
                Close();
            }
            m_eSpecialTaskType = eSpecialTaskType;
            m_ltCareerTaskInfo = ltCareerTaskInfo;
            AddNeedResources(const_StrCareerTaskPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// Close sets m_aTaskInfo to null, and Open closes a showing window first, so call this
        /// after Open whenever the window may already be showing.
        /// </summary>
        public void SetTaskInfo(int nTaskId, int nFinishCount)
        {
            m_aTaskInfo = m_iMoudlePlay.LogicTask.GetTaskInfoById(nTaskId);
            m_nFinishCount = nFinishCount;
        }

        /// <summary>
        /// Closing first lets a new type and reward list replace a showing window. The inner Open
        /// then copies the list, and since the window is no longer showing it skips its own Close.
        /// </summary>
        public void Open(E_SpecialTaskType nTaskType, List<CTaskRewardsInfo> ltCareerTaskInfo)
        {
            if (IsShowing)
            {
                Close();
            }
            m_eSpecialTaskType = nTaskType;
            m_ltCareerTaskInfo = ltCareerTaskInfo;
            Open();
        }

        public override void Close()
        {
            if (m_ltCareerTaskInfo != null)
            {
                m_ltCareerTaskInfo.Clear();
                m_ltCareerTaskInfo = null;
            }
            m_aTaskInfo = null;
            m_eSpecialTaskType = E_SpecialTaskType.None;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
