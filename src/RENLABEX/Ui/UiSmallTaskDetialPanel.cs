/*
 * Shows one task as a compact entry in the left-hand task list. It builds a colored title with the
 * task's status and a progress counter, picks a title label with or without a type icon, and
 * previews a reward. It then fills target rows and sizes the background, click collider and lower
 * effect to the computed height. Setup subscribes to the task's update event, so later changes
 * rerun the layout and are forwarded through EventUpdateTask; Release undoes that, clears the rows
 * and stops the timer. InitLogic must run before Setup or a click, because layout and clicks read
 * the stored main window logic.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;
using LiteNet;
using RENLABEX.Net;
using message;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	/// <summary>
	/// One task entry. Its layout height is derived from its children each time SetupDetial runs,
	/// so the background widget, the collider and the effects all follow the same number.
	/// </summary>
	public class UiSmallTaskDetialPanel :UiSmallTaskPanelParent
    {
        /// <summary>
        /// Click target for the entry; SetupDetial resizes its BoxCollider to cover the computed
        /// height.
        /// </summary>
        public GameObject m_objCollider;

        public UILabel m_uiLabelTag;

        public UILabel m_uiLabelName;

        [Tooltip("没有背景图时显示的名字")]
        public UILabel m_uiLabelNameNoTittleSprite;

        /// <summary>
        /// Parent of the target rows; Refresh repositions it, and it is flagged to reposition after
        /// the rows are rebuilt.
        /// </summary>
        public UITable m_uiTableTargets;
        /// <summary>
        /// Reward preview. SetupDetial hides it on every pass and shows it again only when a
        /// preview reward is found.
        /// </summary>
        public UiCommonSmallItemPanel m_aItemPanel;

        /// <summary>
        /// Hidden in Init and shown by ShowFX, which ChechFX calls for tasks the player does not
        /// have yet.
        /// </summary>
        public GameObject m_objFX;
        /// <summary>
        /// These two effects are shown only while the entry is selected; SetupDetial moves the
        /// lower one to the bottom edge.
        /// </summary>
        public GameObject m_objTaskDoingUpFX;
        public GameObject m_objTaskDoingDownFX;

        public Transform m_trsEndkAnchor;
        public UIWidget m_aWidget;

        [Tooltip("任务类型标记")]
        public RenlabexUISprite m_uiSpriteTaskTag;
        [Tooltip("任务类型root")]
        public Transform m_traTaskTag;

        [Tooltip("背景默认增加高度")]
        public int m_DefaultBgHeight = 30;
        [SerializeField]
        [Tooltip("十六卦和职业任务自动标志")]
        GameObject m_objAutoTaskTag;

        public delegate void DelegateUpdateTaskFinishCount(UiSmallTaskDetialPanel panel);

        /// <summary>
        /// Timer used by ChechFX for its delayed callback; Release stops every callback started on
        /// it.
        /// </summary>
        TimeCallBack.Timer m_uiTaskTimer = new TimeCallBack.Timer();

        CTaskInfo m_aTaskInfo = null;
        /// <summary>
        /// Pooled target rows, filled through ToolsForUI.AddPanelList and emptied by
        /// ClearAllTargets.
        /// </summary>
        List<UiTaskTargetPanel> m_ltTargets = null;

        UiMainWndLeftLogic m_uiMainWndLogic = null;

        public CTaskInfo TaskInfo
        {
            get { return m_aTaskInfo; }
        }

        public bool m_bRefreshWight = false;

        /// <summary>
        /// Raised after each relayout caused by the task's own update event, not after the first
        /// Setup.
        /// </summary>
        public System.Action<CTaskInfo> EventUpdateTask;
        public DelegateUpdateTaskFinishCount EventUpdateTaskFinishCount = null;

        /// <summary>
        /// Created on the first commit click and reused by later ones.
        /// </summary>
        UiTaskDetialLogic m_aTaskDetial = null;

        /// <summary>
        /// True once the idle prompt has been raised; while it is true, idle time stops
        /// accumulating.
        /// </summary>
        bool m_bPromptKey = false;
        /// <summary>
        /// Seconds of idle time counted in Update for speed-counter tasks; reset to 0 by any input
        /// or movement.
        /// </summary>
        float m_fInputfloat = 0;

        /// <summary>
        /// Static, so every entry shares this builder; SetupDetial sets Length to 0 before building
        /// each title, so no text carries over from another entry.
        /// </summary>
        static System.Text.StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Stores the main window logic before Init registers the click handler. It also points
        /// m_uiBgSize at m_aWidget, so the base GetSmallTaskBgSize reports this widget's size.
        /// </summary>
        public void InitLogic(UiMainWndLeftLogic uiMainWndLogic)
        {
            m_uiMainWndLogic = uiMainWndLogic;
            Init();
            m_uiBgSize = m_aWidget;
        }

        public void Refresh()
        {
            if (m_uiTableTargets != null)
            {
                m_uiTableTargets.Reposition();
            }
        }

        /// <summary>
        /// Registers the click handler and hides the effect before the base initialization runs.
        /// </summary>
        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_objCollider, OnClickTask);
            if (m_objFX != null)
            {
                m_objFX.SetActive(false);
            }
            base.Init();
        }

        public void ShowFX()
        {
            if (m_objFX != null)
            {
                m_objFX.SetActive(true);
            }
        }

        /// <summary>
        /// Selecting an entry toggles the auto tag and both doing effects together.
        /// </summary>
        public void SetSelectTaskPanel(bool bSelect)
        {
            SetAutoTaskTag(bSelect);
            CommonDesigner.SetObjectVisable(m_objTaskDoingUpFX, bSelect);
            CommonDesigner.SetObjectVisable(m_objTaskDoingDownFX, bSelect);
        }

        /// <summary>
        /// On select, shows the tag only for Hexagrams or Essential marks and registers a Hexagrams
        /// task id with the team logic. On deselect, releases that id and always hides the tag. If
        /// the task data is missing on select, the tag's visibility is left unchanged.
        /// </summary>
        public void SetAutoTaskTag(bool bSelect)
        {
            if (bSelect)
            {
                if (m_aTaskInfo != null && m_aTaskInfo.aTaskData != null && m_aTaskInfo.aTaskData.propData != null)
                {
                    bool hide = false;
                    E_SpecialTaskType taskMark = (E_SpecialTaskType)m_aTaskInfo.aTaskData.propData.taskMark;
                    if (taskMark == E_SpecialTaskType.Hexagrams || taskMark == E_SpecialTaskType.Essential)
                    {
                        hide = true;
                    }
                    CommonDesigner.SetObjectVisable(m_objAutoTaskTag, hide);
                    // 生成完成十六卦和职业任务ID
                    if (taskMark == E_SpecialTaskType.Hexagrams)
                    {
                        CGameMaster.Instance.MoudlePlay.TeamLogic.SetHexagramsID(m_aTaskInfo.aTaskData.id);
                    }
                    if (hide && m_objAutoTaskTag != null)
                    {
                        RenlabexUISprite spr = m_objAutoTaskTag.GetComponent<RenlabexUISprite>();
                        if (spr != null)
                        {
                            // The sprite may have just been activated, so its anchors are
                            // recomputed for it to take its place.
                            spr.UpdateAnchors();
                        }
                    }
                }
            }
            else
            {
                if (m_aTaskInfo != null && m_aTaskInfo.aTaskData != null && m_aTaskInfo.aTaskData.propData != null)
                {
                    E_SpecialTaskType taskMark = (E_SpecialTaskType)m_aTaskInfo.aTaskData.propData.taskMark;
                    // 删除完成十六卦和职业任务缓存任务ID
                    if (taskMark == E_SpecialTaskType.Hexagrams)
                    {
                        CGameMaster.Instance.MoudlePlay.TeamLogic.ReSetHexagramsID(m_aTaskInfo.aTaskData.id);
                    }
                }
                CommonDesigner.SetObjectVisable(m_objAutoTaskTag, bSelect);
            }
        }

        /// <summary>
        /// Expects Setup to have given a task; the checks run in order, and the first one that
        /// matches ends the click.
        /// </summary>
        void OnClickTask(GameObject go)
        {
            // A finished message-type task with commit interface 1 opens a commit confirmation
            // instead of pathing.
            if (m_aTaskInfo.eStatus == E_TaskStatus.Done && m_aTaskInfo.aTaskData.successCondData.successType.eSuccessType == E_TaskSuccessType.Message
                && m_aTaskInfo.aTaskData.successCondData.taskCommitInterface == 1)
            {
                CCommitTask(m_aTaskInfo.nTaskId);
                return;
            }

            // 判定是否搜索成功在进入任务流程
            if (m_aTaskInfo.eTaskType == E_TaskType.InteractWithNpc)
            {
                // For NPC interaction tasks whose path check failed, a notice is shown and no path
                // is sought.
                if (false == m_aTaskInfo.aTaskData.successCondData.findPathCheckBean.bFindPath)
                {
                    m_uiMainWndLogic.MoudlePlay.ShowNotice(90097586);
                    return;
                }
            }

            if (m_uiMainWndLogic != null)
            {
                m_uiMainWndLogic.FindPath(m_aTaskInfo);
            }
        }

        /// <summary>
        /// The commit message is sent only from the EventSure callback, so nothing reaches the
        /// server unless the dialog is confirmed; taskId is captured by the closure.
        /// </summary>
        void CCommitTask(int taskId)
        {
            if (m_aTaskDetial == null)
            {
                m_aTaskDetial = new UiTaskDetialLogic(m_uiMainWndLogic.MoudlePlay);
            }

            UiTaskDetialLogic.DelegateSure func = () =>
                {
                    CCommitTaskMsg327 tmpMsg = new CCommitTaskMsg327();
                    tmpMsg.taskId = taskId;
                    ATPackage.Instance.SendToServer(tmpMsg, CGameMaster.Instance.NetGame);
                };

            if (m_aTaskDetial != null)
            {
                // EventSure is replaced on every call, so confirming sends the id from the latest
                // click.
                m_aTaskDetial.EventSure = func;
                m_aTaskDetial.Open(taskId);
            }
        }

        /// <summary>
        /// A null task is ignored and the current one kept. The previous task's handler is removed
        /// first, so an update to the old task cannot relayout this entry. Calling Setup again with
        /// the same task removes the handler and adds it once more, which leaves a single
        /// subscription.
        /// </summary>
        public void Setup(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo == null)
            {
                return;
            }
            if (m_aTaskInfo != null)
            {
                m_aTaskInfo.EventUpdate -= OnUpdate;
            }
            m_aTaskInfo = aTaskInfo;
            m_aTaskInfo.EventUpdate += OnUpdate;
            SetupDetial();
        }

        /// <summary>
        /// Relayouts before raising EventUpdateTask, so listeners see the new size.
        /// </summary>
        void OnUpdate()
        {
            SetupDetial();
            if (EventUpdateTask != null)
            {
                EventUpdateTask(m_aTaskInfo);
            }
        }

        /// <summary>
        /// Drops the subscription and the task reference before clearing the rows and timers, so no
        /// later update reaches this entry.
        /// </summary>
        public override void Release()
        {
            if (m_aTaskInfo != null)
            {
                m_aTaskInfo.EventUpdate -= OnUpdate;
                m_aTaskInfo = null;
            }

            ClearAllTargets();
            TimeCallBack.StopAllSelf(m_uiTaskTimer);

            base.Release();
        }

        /// <summary>
        /// Builds the title, picks the labels, previews the reward and rebuilds the targets. It
        /// then derives one height and applies it to the widget, the collider and the lower effect.
        /// It returns early, leaving everything unchanged, if the task or its property data is
        /// missing.
        /// </summary>
        void SetupDetial()
        {
            if (m_aTaskInfo == null || m_aTaskInfo.aTaskData == null || m_aTaskInfo.aTaskData.propData == null)
            {
                return;
            }

            int height = 0;
            int nameHeight = 0;
            int m_nContentHeight = 0;
            int itemPanelHeight = 0;

            sb.Length = 0;
            // The quality is passed with an offset of one; an empty color string adds no prefix.
            string colorStr = ToolsForUI.GetColorByQuality(m_aTaskInfo.nQuality + 1);
            if (!string.IsNullOrEmpty(colorStr))
            {
                sb.Append(colorStr);
            }

            sb.Append(m_aTaskInfo.aTaskData.propData.namei18nTxt);
            sb.Append(UiTaskTools.GetTaskStatusStr(m_aTaskInfo.eStatus));
            // For CustomizeEx the counter is one-based over the first max-times value: step 2 with
            // max 5 gives "3/5". With an empty array only "3/" is written.
            if (m_aTaskInfo.aTaskData.propData.ETitleShowType == TitleShowType.CustomizeEx)
            {

                sb.Append("    ");
                sb.Append(m_aTaskInfo.nProcessStep + 1);
                sb.Append("/");
                if (m_aTaskInfo.aTaskData.propData.maxTimesArr != null && m_aTaskInfo.aTaskData.propData.maxTimesArr.Length > 0)
                {
                    int num = m_aTaskInfo.aTaskData.propData.maxTimesArr[0];
                    sb.Append(num);
                }
                sb.Append("[-]");
            }
            else if (m_aTaskInfo.IsParentTask)
            {
                sb.Append("    ");
                sb.Append(m_aTaskInfo.nProcessStep);
                sb.Append("/");
                sb.Append(m_aTaskInfo.aTaskData.propData.subRandomTimes);
                sb.Append("[-]");
            }
            else
            {
                // Every branch ends with "[-]", which closes an NGUI color span.
                sb.Append("[-]");
            }

            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = sb.ToString();
            }

            if (m_uiLabelNameNoTittleSprite != null)
            {
                m_uiLabelNameNoTittleSprite.text = sb.ToString();
            }

            // When m_uiSpriteTaskTag is null, no label visibility changes and nameHeight stays 0.
            if (m_uiSpriteTaskTag != null)
            {
                if (m_aTaskInfo.aTaskData.propData.ETitleShowType == TitleShowType.CustomizeEx)
                {
                    m_uiSpriteTaskTag.gameObject.SetActive(false);
                    if (m_uiLabelName != null)
                    {
                        m_uiLabelName.gameObject.SetActive(false);
                    }
                    if (m_uiLabelNameNoTittleSprite != null)
                    {
                        m_uiLabelNameNoTittleSprite.gameObject.SetActive(true);
                        nameHeight = m_uiLabelNameNoTittleSprite.height;
                    }
                }
                else
                {
                    SourceData sdata = null;

                    sdata = ToolsForUI.GetSourceIdByTaskType(m_aTaskInfo.aTaskData.propData.eType);

                    if (m_uiLabelNameNoTittleSprite != null)
                    {
                        m_uiLabelNameNoTittleSprite.gameObject.SetActive(false);
                    }
                    if (m_uiLabelName != null && m_uiSpriteTaskTag != null)
                    {
                        m_uiLabelName.gameObject.SetActive(true);
                        // The name height is the larger of the label and the icon, for example 24
                        // and 30 give 30.
                        nameHeight = Mathf.Max(m_uiLabelName.height, m_uiSpriteTaskTag.height);
                    }

                    // A task type without source data falls back to the title-only label and its
                    // height.
                    if (sdata != null)
                    {
                        m_uiSpriteTaskTag.gameObject.SetActive(true);
                        SetIcon(m_uiSpriteTaskTag, sdata.SourcePath);
                    }
                    else
                    {
                        if (m_uiSpriteTaskTag != null)
                        {
                            m_uiSpriteTaskTag.gameObject.SetActive(false);
                        }
                        if (m_uiLabelName != null)
                        {
                            m_uiLabelName.gameObject.SetActive(false);
                        }
                        if (m_uiLabelNameNoTittleSprite != null)
                        {
                            m_uiLabelNameNoTittleSprite.gameObject.SetActive(true);
                            nameHeight = m_uiLabelNameNoTittleSprite.height;
                        }
                    }
                }
            }
            if (m_aItemPanel != null)
            {
                m_aItemPanel.gameObject.SetActive(false);
                // The reward depends on the player's career, so without a player the panel stays
                // hidden and itemPanelHeight stays 0.
                if (m_uiMainWndLogic.MoudlePlay.World.Self != null)
                {
                    TaskReward tr = m_aTaskInfo.aTaskData.propData.GetPreviewReward((E_Carrer)m_uiMainWndLogic.MoudlePlay.World.Self.DataRoleBase.career);
                    if (tr != null)
                    {
                        UiItemConfig uiconfig = new UiItemConfig();
                        // TryGetValue leaves aItemData null when the item id is not in the table.
                        LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(tr.itemId, out uiconfig.aItemData);
                        uiconfig.nUseNum = tr.num;
                        uiconfig.eShowType = EItemShowType.E_ShowType_OnlyUseNum;
                        uiconfig.bCanSelect = false;
                        m_aItemPanel.UiLogic = UiLogic;
                        m_aItemPanel.SetData(uiconfig, m_uiMainWndLogic.MoudlePlay, m_aTaskInfo.nLevel, E_WeightOrLevel.TARGET_PLAYERLEVEL, true);
                        m_aItemPanel.gameObject.SetActive(true);
                        if (m_aItemPanel.m_aSpriteQuality != null)
                        {
                            itemPanelHeight = m_aItemPanel.m_aSpriteQuality.height;
                        }
                    }
                }
            }

            if (m_uiTableTargets != null)
            {
                ClearAllTargets();
                List<CTaskInfo> arrTasks = null;
                // Parent tasks list their child tasks as targets; any other task is its own single
                // target.
                if (m_aTaskInfo.IsParentTask)
                {
                    arrTasks = m_aTaskInfo.GetChildTasks();
                }
                else
                {
                    arrTasks = new List<CTaskInfo>() { m_aTaskInfo };
                }
                if (arrTasks != null && arrTasks.Count > 0)
                {
                    // Each filled row adds its label height to m_nContentHeight; the height below
                    // uses whatever the closure has added by then.
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiTaskTargetPanel> func = (UiTaskTargetPanel aPanel, int nIndex) =>
                    {
                        if (aPanel != null)
                        {
                            aPanel.Setup(arrTasks[nIndex]);
                            m_nContentHeight += aPanel.GetTaskLabelHeight();
                        }
                    };
                    ToolsForUI.AddPanelList<UiTaskTargetPanel>(ref m_ltTargets, m_uiMainWndLogic, arrTasks.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_target.prefab", m_uiTableTargets.transform, func);
                    m_uiTableTargets.repositionNow = true;
                }

                if (m_aWidget != null)
                {
                    // Padding plus name height plus the larger of content and reward: 30 + 30 +
                    // max(60, 80) = 140. Without the table or widget, height stays 0.
                    height = m_DefaultBgHeight + nameHeight + (m_nContentHeight > itemPanelHeight ? m_nContentHeight : itemPanelHeight);

                    m_aWidget.height = height;
                }
            }

            if (m_objCollider != null)
            {
                BoxCollider aBC = m_objCollider.GetComponent<BoxCollider>();

                if (aBC != null)
                {
                    // The background is anchored at top-center and grows downward, so the collider
                    // is centered at minus half the height. Integer division makes 140 give -70
                    // and 141 give -70 as well.
                    aBC.center = new Vector3(aBC.center.x, (-height / 2));

                    aBC.size = new Vector3(aBC.size.x, height);

                }
            }

            if (m_objTaskDoingDownFX != null)
            {
                // Places the lower effect at the bottom edge, scaled by the widget's y scale:
                // height 140 at scale 0.5 gives -70.
                m_objTaskDoingDownFX.transform.localPosition = new Vector3(
                    m_objTaskDoingDownFX.transform.localPosition.x,
                    -height * m_aWidget.transform.localScale.y
                );

            }
        }

        void ClearAllTargets()
        {
            ToolsForUI.ClearPanelList<UiTaskTargetPanel>(ref m_ltTargets, m_uiMainWndLogic);
        }

        /// <summary>
        /// Returns bHave for the current task, and true when there is no task. When the task is not
        /// yet held, it shows the effect and runs the callback 0.5 seconds later on this entry's
        /// timer.
        /// </summary>
        public bool ChechFX(TimeCallBack.DelegateNormalCallBack callback)
        {
            if (m_aTaskInfo != null)
            {
                if (!m_aTaskInfo.bHave)
                {
                    ShowFX();
                    TimeCallBack.BeginForNormalCallBack(m_uiTaskTimer, 0.5f, callback);
                }
                return m_aTaskInfo.bHave;
            }
            return true;
        }

        /// <summary>
        /// Maps three task types to fixed source ids; any other type gives 0.
        /// </summary>
        public int GetSourceIdByType(E_TaskType type)
        {
            int sourceId = 0;
            switch (type)
            {
                case E_TaskType.Teaching:
                    sourceId = 91202378;
                    break;
                case E_TaskType.SpeedCounter:
                    sourceId = 91202377;
                    break;
                case E_TaskType.TreasureBox:
                    sourceId = 91202375;
                    break;
            }
            return sourceId;
        }


        /// <summary>
        /// Runs only while the player and its move component exist, and only does work for
        /// speed-counter tasks with a trace time of 0 or more.
        /// </summary>
        void Update()
        {
            if (m_uiMainWndLogic == null ||
                m_uiMainWndLogic.MoudlePlay == null ||
                m_uiMainWndLogic.MoudlePlay.World == null ||
                m_uiMainWndLogic.MoudlePlay.World.Self == null ||
                m_uiMainWndLogic.MoudlePlay.World.Self.MoveComponent == null)
            {
                return;
            }

            if (m_aTaskInfo != null &&
                m_aTaskInfo.eTaskType == E_TaskType.SpeedCounter &&
                m_aTaskInfo.aTaskData.successCondData.traceTime >= 0
                )
            {
                // Holding the left mouse button, moving or an open guide resets the idle count. If
                // the prompt was up, the event is raised with null to withdraw it.
                if (Input.GetKey(KeyCode.Mouse0) ||
                    m_uiMainWndLogic.MoudlePlay.World.Self.MoveComponent.Moving ||
                    m_uiMainWndLogic.MoudlePlay.UIGuideLogic.IsShowing)
                {
                    m_fInputfloat = 0;
                    if (m_bPromptKey)
                    {
                        m_uiMainWndLogic.MoudlePlay.LogicTask.EventDoNotMoveTheEffect(null);
                        m_bPromptKey = false;
                    }
                }

                // With a trace time of 3, the event is raised with this task after 3 idle seconds.
                // Counting then stops until input resets it; a trace time of 0 raises it on the
                // first idle frame.
                if (!m_bPromptKey)
                {
                    m_fInputfloat += Time.deltaTime;

                    if (m_fInputfloat >= m_aTaskInfo.aTaskData.successCondData.traceTime)
                    {
                        m_uiMainWndLogic.MoudlePlay.LogicTask.EventDoNotMoveTheEffect(m_aTaskInfo);
                        m_bPromptKey = true;
                    }
                }
            }
        }

        public override SmallTaskType GetSmallTaskType()
        {
            return SmallTaskType.Default;
        }
    }



    /// <summary>
    /// Base for task list entries; it reports the entry's background size and locates the child
    /// that positions it.
    /// </summary>
    public class UiSmallTaskPanelParent : NGUIPanelBase
    {
        [SerializeField]
        [Header("背景板默认是预设体下的唯一子物体（所有内容再背景板下面）")]
        [Header("使用该脚本的背景模版必须是上中做为锚点")]
        public UIWidget m_uiBgSize;

        Transform m_uiSetPosTran;

        public Transform SetPosTran
        {
            get
            {
                if (m_uiSetPosTran == null)
                {
                    // Cached on first access; the header says the background is the prefab's only
                    // child.
                    m_uiSetPosTran = gameObject.transform.GetChild(0);
                }
                return m_uiSetPosTran;
            }
        }

        /// <summary>
        /// Uses the background widget's own size when one is set, otherwise the bounds of all
        /// widgets under this transform.
        /// </summary>
        public Vector2 GetSmallTaskBgSize()
        {
            if (m_uiBgSize != null)
            {
                return new Vector2(m_uiBgSize.width, m_uiBgSize.height);
            }

            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
            return new Vector2(bounds.size.x, bounds.size.y);
        }

        /// <summary>
        /// Entries that do not override this report Default.
        /// </summary>
        public virtual SmallTaskType GetSmallTaskType()
        {
            return SmallTaskType.Default;
        }
    }
}
