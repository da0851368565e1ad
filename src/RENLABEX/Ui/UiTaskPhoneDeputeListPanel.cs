/*
 * Shows one task as a clickable row with the task's name and the name of the NPC taken from its
 * trigger data. A click passes the row itself to EventOnClickTaskPhoneChange, so the listener can
 * read TaskInfo. Init and Release pick the same click target: the toggle's object when one is set,
 * otherwise the panel's own object. Setup fills the labels, and SetToggleClick sets the collider
 * and the toggle state together. Release clears the click handler, the event and the stored task.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 任务电话的联系人：发布任务的NPC和任务名字，点击后通知
    /// </summary>
    public class UiTaskPhoneDeputeListPanel : NGUIPanelBase
    {
        public delegate void DelegateOnClickTaskPhoneChange(UiTaskPhoneDeputeListPanel panel);
        public DelegateOnClickTaskPhoneChange EventOnClickTaskPhoneChange;

        [SerializeField, Tooltip("点击")]
        private UIToggle m_uiToggle = null;
        [SerializeField, Tooltip("NPC名字")]
        private UILabel m_uiLabelNpcName = null;
        [SerializeField, Tooltip("任务名字")]
        private UILabel m_uiLabelTaskName = null;
        [SerializeField, Tooltip("内容排列")]
        private UITable m_uiTable = null;

        private CTaskInfo m_aTaskInfo;
        public CTaskInfo TaskInfo { get { return m_aTaskInfo; } }

        public override void Init()
        {
            base.Init();
            GameObject objClick = m_uiToggle != null ? m_uiToggle.gameObject : gameObject;
            // Assigning onClick replaces any handler already on that object rather than adding
            // another one.
            UIEventListener.Get(objClick).onClick = OnClickPanel;
        }

        public override void Release()
        {
            GameObject objClick = m_uiToggle != null ? m_uiToggle.gameObject : gameObject;
            UIEventListener.Get(objClick).onClick = null;
            EventOnClickTaskPhoneChange = null;
            m_aTaskInfo = null;
            base.Release();
        }

        public void Setup(CTaskInfo aTaskInfo)
        {
            // The task is stored before the checks, so TaskInfo holds the latest argument even
            // when a null task or template leaves the labels unchanged.
            m_aTaskInfo = aTaskInfo;
            if (aTaskInfo == null || aTaskInfo.aTaskData == null)
            {
                return;
            }
            if (m_uiLabelTaskName != null && aTaskInfo.aTaskData.propData != null)
            {
                m_uiLabelTaskName.text = aTaskInfo.aTaskData.propData.namei18nTxt;
            }
            if (m_uiLabelNpcName != null)
            {
                NpcData aNpcData = null;
                // The NPC name is set to empty when the trigger data is missing or its npc id has
                // no entry in NpcData.Dict, so a reused row keeps no stale name.
                if (aTaskInfo.aTaskData.triggerCondData != null && aTaskInfo.aTaskData.triggerCondData.triggerTypeData != null
                    && NpcData.Dict.TryGetValue(aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcId, out aNpcData) && aNpcData != null)
                {
                    m_uiLabelNpcName.text = aNpcData.name;
                }
                else
                {
                    m_uiLabelNpcName.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 能否点击
        /// </summary>
        public void SetToggleClick(bool bCanClick)
        {
            GameObject objClick = m_uiToggle != null ? m_uiToggle.gameObject : gameObject;
            Collider aCollider = objClick.GetComponent<Collider>();
            if (aCollider != null)
            {
                aCollider.enabled = bCanClick;
            }
            if (m_uiToggle != null)
            {
                // The toggle is on exactly when the row cannot be clicked. For example,
                // SetToggleClick(false) disables the collider and shows the toggle as checked.
                m_uiToggle.value = !bCanClick;
            }
        }

        /// <summary>
        /// 重新排列内容
        /// </summary>
        public void TableTaskPhoneList()
        {
            if (m_uiTable != null)
            {
                m_uiTable.Reposition();
            }
        }

        private void OnClickPanel(GameObject go)
        {
            if (EventOnClickTaskPhoneChange != null)
            {
                EventOnClickTaskPhoneChange(this);
            }
        }
    }
}
