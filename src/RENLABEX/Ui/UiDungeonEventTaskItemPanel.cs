/*
 * One row of the dungeon event task list. Setup shows an event's icon, name, difficulty text and
 * difficulty sprite, and SetState shows a status text and keeps the task info that the owning
 * window reads through aTaskInfo. Init wires the toggle's click to EventSelectEvent, passing the
 * row itself, and starts the toggle unselected; SetSelect turns it on without raising the
 * callback.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// UI_地宫剧情任务条目预制体panel.
    /// </summary>
    public class UiDungeonEventTaskItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 事件icon
        /// </summary>
        [SerializeField, Tooltip("事件icon")]
        private global::RenlabexUISprite m_uiSpriteEventIcon;

        /// <summary>
        /// 事件名字
        /// </summary>
        [SerializeField, Tooltip("事件名字")]
        private global::UILabel m_uiLabelEventName;

        /// <summary>
        /// 事件难度
        /// </summary>
        [SerializeField, Tooltip("事件难度")]
        private global::UILabel m_uiLabelEventDifficuly;

        /// <summary>
        /// 事件难度
        /// </summary>
        [SerializeField, Tooltip("事件难度")]
        private global::RenlabexUISprite m_uiSpriteDifficuty;

        /// <summary>
        /// 事件状态
        /// </summary>
        [SerializeField, Tooltip("事件状态")]
        private Transform m_traEventRoot;

        /// <summary>
        /// 事件状态
        /// </summary>
        [SerializeField, Tooltip("事件状态label")]
        private global::UILabel m_uiLabelEventState;

        /// <summary>
        /// 选中
        /// </summary>
        [SerializeField, Tooltip("选中")]
        private global::UIToggle m_uiToggleSelectEvent;


        /// <summary>
        /// Called with this row when the toggle is clicked; the owner assigns it after Init.
        /// </summary>
        public DelegateOnToggleSelectEvent EventSelectEvent;

        #region  字段

        private DungeonEventData m_aDungeonEventData;

        /// <summary>
        /// Stored only by SetState, when the state label exists and a non-null info is given; a
        /// later call with null does not clear it.
        /// </summary>
        private CTaskInfo m_aTaskInfo;
        #endregion
        #region 属性
        public DungeonEventData aDungeonEventData
        {
            get { return m_aDungeonEventData; }
        }

        /// <summary>
        /// Read by the window to choose which action button to show; null means no task info was
        /// stored.
        /// </summary>
        public CTaskInfo aTaskInfo
        {
            get { return m_aTaskInfo; }
        }
        #endregion

        #region 方法
        #region BomberUiPanel接口
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            if (m_uiToggleSelectEvent != null)
            {
                UIEventListener.Get(m_uiToggleSelectEvent.gameObject).onClick = OnClickEvent;
            }

            if (m_uiToggleSelectEvent != null)
            {
                // Rows start unselected, and the window turns one on through SetSelect.
                m_uiToggleSelectEvent.Set(false);
            }

            base.Init();
        }
        #endregion
       
        /// <summary>
        /// 点击剧情
        /// </summary>
        private void OnClickEvent(GameObject go)
        {
            if (EventSelectEvent!=null)
            {
                EventSelectEvent(this);
            }
        }

        /// <summary>
        /// 选中
        /// </summary>
        public void SetSelect()
        {
            if (m_uiToggleSelectEvent != null)
            {
                m_uiToggleSelectEvent.Set(true);
            }
        }

        /// <summary>
        /// 构建
        /// </summary>
        /// <param name="aDungeonEventData">A dungeon event data.</param>
        public void Setup(DungeonEventData aDungeonEventData)
        {
            // A null argument changes nothing, including the stored event data.
            if (aDungeonEventData != null)
            {
                m_aDungeonEventData = aDungeonEventData;
                if (m_uiSpriteEventIcon != null && aDungeonEventData.icon != null)
                {
                    this.SetIcon(m_uiSpriteEventIcon, aDungeonEventData.icon);
                }

                if (m_uiLabelEventName != null && aDungeonEventData.name != null)
                {
                    m_uiLabelEventName.text = aDungeonEventData.name;
                }

                if (m_uiLabelEventDifficuly != null)
                {
                    // Only difficulties 1, 2 and 3 have a text; any other value leaves the label
                    // as it was.
                    if (aDungeonEventData.difficulty == 1)
                    {
                        m_uiLabelEventDifficuly.text = CTools.GetTextByStrID(90094095);
                    }

                    if (aDungeonEventData.difficulty == 2)
                    {
                        m_uiLabelEventDifficuly.text = CTools.GetTextByStrID(90094096);
                    }

                    if (aDungeonEventData.difficulty == 3)
                    {
                        m_uiLabelEventDifficuly.text = CTools.GetTextByStrID(90094097);
                    }
                }

                if (m_uiSpriteDifficuty != null)
                {
                    // The difficulty number itself selects the sprite through SetIcon.
                    this.SetIcon(m_uiSpriteDifficuty, aDungeonEventData.difficulty);
                }

                if (m_traEventRoot != null)
                {
                    m_traEventRoot.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        public void SetState(CTaskInfo aTaskInfo)
        {
            // When the state label is missing, nothing happens, and aTaskInfo is not stored
            // either.
            if (m_uiLabelEventState != null)
            {
                if (aTaskInfo != null)
                {
                    m_aTaskInfo = aTaskInfo;
                    // Statuses other than Can and Accept keep the stored info but leave the text
                    // unchanged.
                    switch (aTaskInfo.eStatus)
                    {
                        case E_TaskStatus.Can:
                            m_uiLabelEventState.text = CTools.GetTextByStrID(90094554);
                            break;
                        case E_TaskStatus.Accept:
                            m_uiLabelEventState.text = CTools.GetTextByStrID(90094553);
                            break;
                    }
                }
                else
                {
                    // A null info gets its own text, while any info stored earlier is kept.
                    m_uiLabelEventState.text = CTools.GetTextByStrID(90094552);
                }
            }
        }
        #endregion
        /// <summary>
        /// Signature of EventSelectEvent; the row passes itself, so the handler can read its event
        /// data and task info.
        /// </summary>
        public delegate void DelegateOnToggleSelectEvent(UiDungeonEventTaskItemPanel panel);
    }
}
