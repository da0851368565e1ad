/*
 * A row in the NPC service panel with two modes. Setup shows a task with its quality, status icon
 * and name. InitNpcService shows a service by its template name and hides the status area.
 * m_IsMakeFriend records the mode, and clicks go to UiNpcServiceLogic as OpenService or
 * SetTaskInfo. Init wires the collider click, disables drag scrolling until DragScrollViewState
 * runs and clears the toggle.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTaskPanel : NGUIPanelBase
    {
        public GameObject m_objCollider;                        //点击区域
        public UISprite m_uiSpriteQuality;                      //品级背景
        public UISprite m_uiSpriteStatus;                       //完成状态
        public UILabel m_uiLabelTag;                            //状态标记(悬赏，修炼加成等)
        public UILabel m_uiLabelName;                           //任务名

        public UIDragScrollView m_uiTaskDragScrollView;

        public GameObject m_objSpriteStatusRoot;    //状态那块需要隐藏

		[SerializeField][Tooltip("toggle")]
		private UIToggle m_uiTaskSelectToggle;			//点击toggle


        CTaskInfo m_aTaskInfo;
        /// <summary>
        /// True after InitNpcService and false after Setup; it decides what a click does.
        /// </summary>
        bool m_IsMakeFriend;

        CNpcServiceBase m_NpcService = null;
        public CNpcServiceBase NpcService { get { return m_NpcService; } }

        public void Setup(CTaskInfo aTaskInfo)
        {
            // Task mode and aTaskInfo are stored before validation, so an invalid task still
            // switches modes; a null one makes clicks do nothing.
            m_IsMakeFriend = false;
            m_aTaskInfo = aTaskInfo; 
            // The early return leaves the row's previous visuals in place.
            if (aTaskInfo == null || aTaskInfo.aTaskData == null || aTaskInfo.aTaskData.propData == null) { return; }
            if (m_uiSpriteQuality != null)
            {
                SetTaskQualityIcon(m_uiSpriteQuality, aTaskInfo.nQuality);
            }
            if (m_objSpriteStatusRoot != null)
            {
                // Shows the status area again in case an earlier InitNpcService hid it on a reused
                // row.
                m_objSpriteStatusRoot.SetActive(true);
            }
            if (m_uiSpriteStatus != null)
            {
                // Accepted and Finished each have their own icon; every other status uses the
                // third.
                if (aTaskInfo.eStatus == E_TaskStatus.Accepted)
                {
                    SetIcon(m_uiSpriteStatus, 91201199, null, false);
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Finished)
                {
                    SetIcon(m_uiSpriteStatus, 91201201, null, false);
                }
                else
                {
                    SetIcon(m_uiSpriteStatus,91201200, null, false);
                }               
            }
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = UiTaskTools.GetName(aTaskInfo.aTaskData,true);
            }
        }

        public void InitNpcService(CNpcServiceBase npcService)
        {
            // m_aTaskInfo is kept, but the mode flag makes clicks ignore it.
            m_IsMakeFriend = true;
            m_NpcService = npcService;
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = npcService.TemplateData.nName;
            }
            if (m_objSpriteStatusRoot != null)
            {
                m_objSpriteStatusRoot.SetActive(false);
            }
        }

        public void DragScrollViewState()
        {
            if (m_uiTaskDragScrollView != null)
            {
                m_uiTaskDragScrollView.enabled = true;
            }
        }

        public override void Release()
        {
            m_aTaskInfo = null;
            base.Release();
        }

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objCollider, OnClickTask);
            if (m_uiTaskDragScrollView != null)
            {
                // Drag scrolling stays off until DragScrollViewState enables it.
                m_uiTaskDragScrollView.enabled = false;
            }
            if (m_uiTaskSelectToggle != null)
            {
                // optionCanBeNone allows the toggle to end up unchecked, and Set(false) then
                // clears it.
                m_uiTaskSelectToggle.optionCanBeNone = true;
                m_uiTaskSelectToggle.Set(false);        //state改为false
            }
        }

        void OnClickTask(GameObject go)
        {
            // UiLogic must be a UiNpcServiceLogic here, or the cast yields null and the call
            // throws.
            if (m_IsMakeFriend)
            {
                (UiLogic as UiNpcServiceLogic).OpenService(m_NpcService);
                return;
            }
            if (m_aTaskInfo == null) { return; }
            (UiLogic as UiNpcServiceLogic).SetTaskInfo(m_aTaskInfo);
        }

        /// <summary>
        /// Lets code trigger the click; the handler ignores its GameObject, so null is passed.
        /// </summary>
        public void OnClickTask()
        {
            OnClickTask(null);
        }
    }
}
