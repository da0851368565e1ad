/*
 * Drives a phone-style task screen: it slides a phone in, lists the pending task contacts or
 * places a call straight to one task's NPC, runs a call timer and a clock, and then shows the
 * task's detail sheet with accept and refuse buttons. Init must run first: it binds the logic
 * object, the button handlers and the talk and detail sub-panels. ShowFinished then builds the
 * view. The talk panel's EventShowPaperPanel leads to the detail sheet. Accepting goes through the
 * logic object, which raises EventAcceptSuccess. The current task is kept in m_aTaskInfo, which
 * most handlers read, and Release undoes the timers, handlers and spawned list entries.
 */
namespace RENLABEX.Ui
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using RENLABEX.Game;
	using RENLABEX.Data;
	using RENLABEX.Engine;
	using LiteExtra;
	public class UiTaskPhoneDesigner:NGUIDesignerBase {
    #region UIReference

        [SerializeField]
        [Tooltip("手机挂点")]
        private Transform m_traPhone       = null;
        
        /// <summary>
        /// Tween that slides the whole phone. ShowPhonePanel plays it forward from
        /// veStartPhonePosition, and the notebook button plays it in reverse before switching
        /// screens.
        /// </summary>
        [SerializeField]
        private TweenPosition m_traOffests = null;

        /// <summary>
        /// Tween replayed each time the phone's inner view changes (opening a call, showing the
        /// sheet, refusing). OpenTalkPanel starts the call only when this is assigned.
        /// </summary>
        [SerializeField]
        private TweenPosition m_uiPhoneAnimTweenPos       = null;
        [SerializeField]
	    private Transform     m_traPaperAnim     = null;
        [SerializeField]
        private Transform     m_traTalkAnim      = null;
        [SerializeField]
        private TweenAlpha       m_traTalkWithNPCTweenAlpha = null;

        [SerializeField]
    	private UiTaskDetialPanel m_uiTaskDetailPanel= null;
    	[SerializeField]
    	private UIButton m_uiNotebookBtn          	 = null;
        [SerializeField]
        private UITable m_uiTableDeputeList        = null ;
        [SerializeField]
        private UIScrollView m_uiScrollViewDeputeList = null ;
        [SerializeField]
        private UILabel m_uiLabelCallintWithNpc       = null;
        [SerializeField]
        private UILabel m_uiLabelCallling = null;
        [SerializeField]
        [Tooltip("拒绝按钮")]
        private UIButton m_uiRefuseAccepteBtn     = null;

        [SerializeField]
        [Tooltip("同意按钮")]
        private UIButton m_uiAgreeAcceptBtn       = null;
    	[SerializeField]
    	private UIButton m_uiCloseTaskPanelBtn  	 = null;
        [SerializeField]
        private UIButton m_uiJumpTalkBtn = null;
        [SerializeField]
        private UIToggle m_uiToggleCloseTalk = null;
        [SerializeField]
        private UILabel m_uiLabelCurTime = null;
        [SerializeField]
        [Tooltip("通话中root")]
        private Transform m_traCallingRoot        = null;
        [SerializeField]
        [Tooltip("通话时间")]
        private UILabel m_uiLabelCallingTime      = null;
        [SerializeField]
        [Tooltip("npc名称")]
        private UILabel m_uiLabelNpcName           = null;
        [SerializeField]
        private UiTaskTalkPanel m_uiTalkWithNpcPanel = null;
        #endregion
        /// <summary>
        /// Local position the phone is moved to before every slide-in, so each show starts from the
        /// same place whatever the last tween left.
        /// </summary>
        [SerializeField]
        private Vector3 veStartPhonePosition = Vector3.zero;
		/// <summary>
		/// Cast of UiLogic kept by Init. Almost every handler calls through it, so it must be set
		/// before ShowFinished runs.
		/// </summary>
		private UiTaskPhoneLogic m_uiTaskPhoneLogic = null;

		#region Constructor and Override methods
		public UiTaskPhoneDesigner () {
		}
        public override void Init()
        {
            base.Init();
            if(UiLogic!=null)
            {
                // A direct cast, so a UiLogic of another type throws here rather than leaving the
                // field null.
                m_uiTaskPhoneLogic = (UiTaskPhoneLogic)UiLogic;
                if(m_uiTaskPhoneLogic!=null)
                {
                    m_uiTaskPhoneLogic.EventAcceptSuccess += OnAcceptSuccess;
                }
            }
            if (m_uiRefuseAccepteBtn != null)
            {
                UIEventListener.Get(m_uiRefuseAccepteBtn.gameObject).onClick = OnClickRefuseBtn;
            }
            if (m_uiAgreeAcceptBtn != null)
            {
                UIEventListener.Get(m_uiAgreeAcceptBtn.gameObject).onClick = OnClickAgreeBtn;
            }
            if(m_uiNotebookBtn!=null)
            {
                UIEventListener.Get(m_uiNotebookBtn.gameObject).onClick = this.OnClickNoteBookBtn;
            }
            if(m_uiCloseTaskPanelBtn!=null)
            {
                // Re-enabled on every Init because IsHasGiveUp disables this button's component
                // when a task that cannot be given up is pending.
                m_uiCloseTaskPanelBtn.enabled = true;
                CommonDesigner.SetObjectVisable(m_uiCloseTaskPanelBtn.gameObject, true);
                UIEventListener.Get(m_uiCloseTaskPanelBtn.gameObject).onClick = this.OnClickCloseTaskBtn;
            }
            if(m_uiJumpTalkBtn!=null)
            {
                UIEventListener.Get(m_uiJumpTalkBtn.gameObject).onClick = this.OnClickJumpTalkBtn;
            }
            if (m_uiToggleCloseTalk != null)
            {
                UIEventListener.Get(m_uiToggleCloseTalk.gameObject).onClick = this.OnSelectCloseTalk;
                
            }
            if(m_traPhone!=null)
            {
                CommonDesigner.SetObjectVisable(m_traPhone.gameObject, true);
            }
            if(m_uiTalkWithNpcPanel!=null)
            {
                // Both sub-panels share this screen's logic object so that their actions reach the
                // same task state.
                m_uiTalkWithNpcPanel.UiLogic = UiLogic;
                m_uiTalkWithNpcPanel.InitLogic(m_uiTaskPhoneLogic);
            }
            if (m_uiTaskDetailPanel != null)
            {
                m_uiTaskDetailPanel.UiLogic = UiLogic;
                m_uiTaskDetailPanel.Init(m_uiTaskPhoneLogic.MoudlePlay);
            }
        }
        /// <summary>
        /// 界面显示结束回调 相机特效等显示结束运行
        /// </summary>
        public override void ShowFinished()
        {
            // Runs after the open effects end. It first hides the call, sheet and talk views and
            // shows the notebook button, so that every show starts from the contact-list state.
            if (m_traCallingRoot != null)
            {
                m_traCallingRoot.gameObject.SetActive(false);
            }
            if (m_uiLabelCallintWithNpc != null)
            {
                m_uiLabelCallintWithNpc.gameObject.SetActive(false);
            }
            if (m_traPaperAnim != null)
            {
                m_traPaperAnim.gameObject.SetActive(false);
            }            
            if (m_traTalkAnim != null)
            {
                m_traTalkAnim.gameObject.SetActive(false);
            }
            if (m_uiNotebookBtn != null)
            {
                m_uiNotebookBtn.gameObject.SetActive(true);
            }
            if (m_uiPhoneAnimTweenPos != null)
            {
                // Puts the inner phone tween back at its origin, since an earlier refuse may have
                // left it reversed.
                m_uiPhoneAnimTweenPos.transform.localPosition = Vector3.zero;
            }
            // A task already chosen by the logic object skips the list and places its call at
            // once. Otherwise the list is built, and only when the task module exists.
            if (m_uiTaskPhoneLogic.aTaskInfo != null)
            {
                 m_aTaskInfo=m_uiTaskPhoneLogic.aTaskInfo;
                if (!m_aTaskInfo.aTaskData.propData.bCanGiveup)
                {
                    SendTaskMsgToServer();
                }
                OpenTalkPanel();
            }
            else if(m_uiTaskPhoneLogic.MoudlePlay.LogicTask!=null)
            {
                SetupTaskDepustList();
                IsHasGiveUp();
                
            }
            if (m_uiTalkWithNpcPanel != null)
            {
                // The talk panel raises this event when its dialogue ends, which moves the screen
                // on to the detail sheet.
                m_uiTalkWithNpcPanel.EventShowPaperPanel += this.ShowTaskPaperPanel;
            }
            if (m_uiLabelCurTime!=null)
            {
                // The clock is set right away and then refreshed every 60 seconds. Stopping the
                // timer first keeps a repeat show from running two of them.
                m_uiLabelCurTime.text = DateTime.Now.ToString("HH:mm");
                TimeCallBack.StopAllSelf(m_uiCurTimer);
                TimeCallBack.BeginForNormalCallBack(m_uiCurTimer, 60f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if(m_traCallingRoot!=null)
            {
                m_traCallingRoot.gameObject.SetActive(false);
            }
            ShowPhonePanel();
        }
        /// <summary>
        /// Replays the slide-in from the start position each time the screen is shown.
        /// </summary>
        private void ShowPhonePanel()
        {

            if (m_traOffests != null && m_traOffests!=null)
            {
                m_traOffests.transform.localPosition = veStartPhonePosition;
                m_traOffests.ResetToBeginning();
                m_traOffests.PlayForward();
            }
        }
        /// <summary>
        /// 刷新界面信息
        /// </summary>
        private void SetupTaskDepustList()
        {
            // Spawns one contact entry per task in ltTaskByType under the table. An empty or null
            // list spawns nothing.
            if (m_uiTaskPhoneLogic.ltTaskByType != null && m_uiTaskPhoneLogic.ltTaskByType.Count > 0)
            {
                UiTaskPhoneDeputeListPanel aUiTaskPhoneDeputeListPanel = null;
                m_uiTableDeputeList.gameObject.SetActive(true);
                for (int i = 0; i < m_uiTaskPhoneLogic.ltTaskByType.Count; i++)
                {
                    // Each entry is set up in a fixed order: logic, Init, the task data, the click
                    // handler, then its own table layout.
                    GameObject aGoPanel = m_uiTaskPhoneLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PhoneWindow/PhoneWindow_ContactsListModel.prefab", m_uiTableDeputeList.transform);
                    if (aGoPanel != null)
                    {
                        aUiTaskPhoneDeputeListPanel = aGoPanel.GetComponent<UiTaskPhoneDeputeListPanel>();
                        if (aUiTaskPhoneDeputeListPanel != null)
                        {
                            aUiTaskPhoneDeputeListPanel.UiLogic = UiLogic;
                            aUiTaskPhoneDeputeListPanel.Init();
                            aUiTaskPhoneDeputeListPanel.Setup(m_uiTaskPhoneLogic.ltTaskByType[i]);
                            aUiTaskPhoneDeputeListPanel.EventOnClickTaskPhoneChange = OnClickDiaBack;
                            aUiTaskPhoneDeputeListPanel.TableTaskPhoneList();
                            // Entries are kept so that ShowTaskPaperPanel can update their toggles
                            // and RemoveDeputeList can destroy them.
                            m_ltTaskDeputeListPanel.Add(aUiTaskPhoneDeputeListPanel);
                        }
                    }
                    
                }
                // The table is laid out once, after all entries exist, and the scroll view is
                // moved back to its start.
                m_uiTableDeputeList.Reposition();
                if (m_uiScrollViewDeputeList != null)
                {
                    m_uiScrollViewDeputeList.ResetPosition();
                }
                
            }
            if (m_uiLabelCallling != null)
            {
                m_uiLabelCallling.text = CTools.GetTextByStrID(90091210);
            }
            // The empty-list label is shown when no entry was added, either because there were no
            // tasks or because every prefab failed to load.
            if (m_ltTaskDeputeListPanel.Count == 0 && m_uiLabelCallintWithNpc!=null)
            {
                m_uiLabelCallintWithNpc.gameObject.SetActive(true);
                m_uiLabelCallintWithNpc.text = CTools.GetTextByStrID(90091211);
            }
        }
        /// <summary>
        /// 检查是否有不能放弃的任务
        /// </summary>
        private void IsHasGiveUp()
        {
            // IsCanGiveUp sends the accept of the task that blocks giving up and returns it, or null
            // when there is none, so it is called once. When there is one, its call opens on its own
            // and the close button is disabled, so the player has to deal with that task.
            CTaskInfo aTaskInfo = m_uiTaskPhoneLogic.IsCanGiveUp();
            if (aTaskInfo == null)
            {
                return;
            }
            m_aTaskInfo = aTaskInfo;
            OpenTalkPanel();
            m_uiCloseTaskPanelBtn.enabled = false;
            
        }
        /// <summary>
        /// 点击回调
        /// </summary>
        /// <param name="panel"></param>
        private void OnClickDiaBack(UiTaskPhoneDeputeListPanel panel)
        {
            // Clicks from entries with no task are ignored. A valid click makes that entry's task
            // current and opens its call.
            if (panel == null || panel.TaskInfo == null)
            {
                return;
            }
            m_aTaskInfo = panel.TaskInfo;
            // As in ShowFinished, a task that cannot be given up is reported as accepted as soon
            // as its call opens.
            if (!m_aTaskInfo.aTaskData.propData.bCanGiveup)
            {
                SendTaskMsgToServer();
            }
            m_uiTaskPhoneDeputeListPanel = panel;
            if (m_traTalkAnim != null)
            {
                m_traTalkAnim.gameObject.SetActive(false);
            }
            if (m_traPaperAnim != null)
            {
                m_traPaperAnim.gameObject.SetActive(false);
            }
            if (m_uiPhoneAnimTweenPos != null)
            {
                m_uiPhoneAnimTweenPos.ResetToBeginning();
                m_uiPhoneAnimTweenPos.PlayForward();
            }
            OpenTalkPanel();
            
        }
        /// <summary>
        /// 打开通话界面
        /// </summary>
        private void OpenTalkPanel()
        {
            // Starts the call only when the inner phone tween is assigned. Without it the talk
            // panel is never set up and no call appears.
            if (m_uiPhoneAnimTweenPos != null)
            {
                m_uiPhoneAnimTweenPos.ResetToBeginning();
                m_uiPhoneAnimTweenPos.PlayForward();
                StartTalkWithNpc();
            }
        }
        /// <summary>
        /// 通话中显示
        /// </summary>
        private void StartTalkWithNpc()
        {
            // Shows the talk view and fades it in. It gives the talk panel the current task's data
            // only when a task is set.
            if (m_traTalkAnim != null)
            {
                m_traTalkAnim.gameObject.SetActive(true);
            }
            if (m_traTalkWithNPCTweenAlpha != null)
            {
                m_traTalkWithNPCTweenAlpha.ResetToBeginning();
                m_traTalkWithNPCTweenAlpha.PlayForward();
            }
            if(m_uiTalkWithNpcPanel!=null&&m_aTaskInfo!=null)
            {
                m_uiTalkWithNpcPanel.Setup(m_aTaskInfo.aTaskData);
            }
            ShowCallingWithNpc();
        }
        /// <summary>
        /// 通话时显示
        /// </summary>
        private void ShowCallingWithNpc()
        {
            // With no current task the call view is not shown. In that case the contact list stays
            // visible.
            if(m_aTaskInfo==null)
            {
                return;
            }
            // The call counter restarts at zero for each call. The immediate ShowPhoneCallTime
            // call below makes the first shown value 1 second, not 0.
            nCount = 0;
            if (m_uiTableDeputeList != null)
            {
                m_uiTableDeputeList.gameObject.SetActive(false);
            }
            if (m_uiLabelCallling != null)
            {
                m_uiLabelCallling.text = CTools.GetTextByStrID(90091209);
            }
            if (m_traCallingRoot != null)
            {
                m_traCallingRoot.gameObject.SetActive(true);
            }
            if (m_uiLabelCallingTime != null)
            {
                // Shows the first second at once, then ticks every second. For example, after 59
                // ticks nCount is 60 and the label gets 60000 ms.
                ShowPhoneCallTime();
                TimeCallBack.BeginForNormalCallBack(m_uiCallTimer, 1f, ShowPhoneCallTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if (m_uiLabelNpcName != null&&m_aTaskInfo!=null&&m_aTaskInfo.aTaskData!=null&&m_aTaskInfo.aTaskData.triggerCondData.triggerTypeData!=null )
            {
                NpcData aNpcData = null;
                // The NPC name comes from the trigger's npcId in the NpcData table. An unknown id
                // leaves the label's text unchanged.
                AData<NpcData>.Dict.TryGetValue(m_aTaskInfo.aTaskData.triggerCondData.triggerTypeData.npcId, out aNpcData);
                if (aNpcData != null)
                {
                    m_uiLabelNpcName.text = aNpcData.name;
                }
               
            }
        }
        /// <summary>
        /// 显示通话计时
        /// </summary>
        /// <param name="iTarget"></param>
        private void ShowPhoneCallTime(object iTarget = null)
        {
            // Counts one tick per second and passes the total in milliseconds (nCount * 1000) to
            // the time formatter.
            nCount++;
            if (m_uiLabelCallingTime != null)
            {
                m_uiLabelCallingTime.text = CTools.Get00_00TimeFormat(nCount * 1000);
            }

        }
        /// <summary>
        /// 显示任务面板
        /// </summary>
        private void ShowTaskPaperPanel()
        {
            // Ending the call stops the call timer, hides the call views and the refuse button,
            // and shows the list again beside the detail sheet.
            TimeCallBack.StopAllSelf(m_uiCallTimer);
            if (m_traCallingRoot != null)
            {
                m_traCallingRoot.gameObject.SetActive(false);
            }
            if (m_uiPhoneAnimTweenPos != null)
            {
                m_uiPhoneAnimTweenPos.ResetToBeginning();
                m_uiPhoneAnimTweenPos.PlayForward();
            }
            if (m_traTalkAnim != null)
            {
                m_traTalkAnim.gameObject.SetActive(false);
            }
            if (m_uiRefuseAccepteBtn != null)
            {
                m_uiRefuseAccepteBtn.gameObject.SetActive(false);
            }
            if (m_uiLabelCallintWithNpc != null)
            {
                m_uiLabelCallintWithNpc.gameObject.SetActive(false);
            }
            if (m_uiTableDeputeList != null)
            {
                m_uiTableDeputeList.gameObject.SetActive(true);
            }
            // The entry toggles and the sheet are handled only once a task is current.
            if (m_ltTaskDeputeListPanel != null&&m_aTaskInfo!=null)
            {
                // When the current task cannot be given up, each entry gets SetToggleClick(false)
                // if it is the current task or a task that can be given up. Only the other tasks
                // that cannot be given up get true. For example, with current id 5: 5 gets false,
                // another such task 7 gets true, and a give-up-able task 9 gets false.
                if (m_aTaskInfo.aTaskData != null && m_aTaskInfo.aTaskData.propData != null&&!m_aTaskInfo.aTaskData.propData.bCanGiveup)
                {
                    for (int i = 0; i < m_ltTaskDeputeListPanel.Count; i++)
                    {
                        if (m_ltTaskDeputeListPanel[i].TaskInfo != null && m_ltTaskDeputeListPanel[i].TaskInfo.aTaskData != null && m_ltTaskDeputeListPanel[i].TaskInfo.aTaskData.propData != null)
                        {
                            if (!m_ltTaskDeputeListPanel[i].TaskInfo.aTaskData.propData.bCanGiveup)
                            {
                                if (m_ltTaskDeputeListPanel[i].TaskInfo.nTaskId == m_aTaskInfo.nTaskId)
                                {
                                    m_ltTaskDeputeListPanel[i].SetToggleClick(false);
                                }
                                else
                                {
                                    m_ltTaskDeputeListPanel[i].SetToggleClick(true);
                                }
                            }
                            else
                            {
                                m_ltTaskDeputeListPanel[i].SetToggleClick(false);
                            }
                        }

                    }
                }
                else
                {
                    // When the current task can be given up, only the current task's entry gets
                    // false and every other entry with a task gets true. With current id 5,
                    // entries 7 and 9 both get true.
                    for (int i = 0; i < m_ltTaskDeputeListPanel.Count; i++)
                    {
                        if (m_ltTaskDeputeListPanel[i].TaskInfo != null)
                        {
                            if (m_ltTaskDeputeListPanel[i].TaskInfo.nTaskId == m_aTaskInfo.nTaskId)
                            {
                                m_ltTaskDeputeListPanel[i].SetToggleClick(false);
                            }
                            else
                            {
                                m_ltTaskDeputeListPanel[i].SetToggleClick(true);
                            }
                        }

                    }
                }
                // The detail sheet is filled with the current task and the prefab path it uses to
                // spawn item icons.
                if (m_traPaperAnim != null && m_uiTaskDetailPanel!=null&&m_aTaskInfo!=null)
                {
                    m_traPaperAnim.gameObject.SetActive(true);
                    m_uiTaskDetailPanel.Setup(m_aTaskInfo,  "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab");
                }
                // Each entry re-runs its own table layout after its toggle changed.
                if (m_ltTaskDeputeListPanel.Count > 0)
                {
                    for (int i = 0; i < m_ltTaskDeputeListPanel.Count; i++)
                    {
                        m_ltTaskDeputeListPanel[i].TableTaskPhoneList();
                    }
                }
            }
        }

        
        /// <summary>
        /// 点击同意按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAgreeBtn(GameObject go)
        {
            // A task that can be given up waits for the server. OnAcceptSuccess then closes the
            // screen. A task that cannot be given up was already sent when its call opened, so here
            // the screen closes at once.
            if (m_aTaskInfo != null && m_aTaskInfo.aTaskData.propData.bCanGiveup)
            {
                SendTaskMsgToServer();
            }
            else
            {
                m_uiTaskPhoneLogic.Close();
                m_uiTaskPhoneLogic.OpenAcceptTaskTips(m_aTaskInfo);
            }
        }
        /// <summary>
        /// Sends the accept for m_aTaskInfo's id, so callers must set the current task first.
        /// </summary>
        private void SendTaskMsgToServer()
        {
            if(m_uiTaskPhoneLogic!=null)
            {
                m_uiTaskPhoneLogic.SendAcceptTaskMsg(m_aTaskInfo.nTaskId);
            }
        }
        /// <summary>
        /// 点击拒绝按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRefuseBtn(GameObject go)
        {
            // Refusing hides the detail sheet and plays the inner phone tween backward. It neither
            // sends anything nor closes the screen.
            if(m_aTaskInfo==null)
            {
                return;
            }
            if (m_traPaperAnim != null)
            {
                m_traPaperAnim.gameObject.SetActive(false);
            }
            if (m_uiPhoneAnimTweenPos != null)
            {
                m_uiPhoneAnimTweenPos.ResetToBeginning();
                m_uiPhoneAnimTweenPos.PlayReverse();
            }
            
        }
        /// <summary>
        /// 接受任务成功回调
        /// </summary>
        private void OnAcceptSuccess()
        {
            // Closes the screen only for tasks that can be given up. Tasks that cannot be given up
            // are sent while their call opens, so closing on that reply would end the call early.
            if (m_aTaskInfo != null && m_aTaskInfo.aTaskData.propData.bCanGiveup)
            {
                m_uiTaskPhoneLogic.Close();
                m_uiTaskPhoneLogic.OpenAcceptTaskTips(m_aTaskInfo);
            }

        }
        /// <summary>
        /// Kept in a field so that ShowNoteInfoTween can remove this exact delegate from the tween
        /// once it has fired.
        /// </summary>
        EventDelegate aEventDlOpenNote;
        /// <summary>
        /// 打开任务记事本
        /// </summary>
        /// <param name="go"></param>
        private void OnClickNoteBookBtn(GameObject go)
        {
            // With no tasks to show, the notebook is not opened and a notice is shown instead.
            if (m_uiTaskPhoneLogic.MoudlePlay.LogicTask.TaskShowCount==0)
            {
                m_uiTaskPhoneLogic.MoudlePlay.ShowNotice(90091230, 0);
                return;
            }
            if (m_traOffests != null)
            {
                // The delegate is attached to the slide tween's finish list, then the phone slides
                // out in reverse. The notebook opens only when that slide ends.
                aEventDlOpenNote = new EventDelegate(ShowNoteInfoTween);
                EventDelegate.Add(m_traOffests.onFinished, aEventDlOpenNote);
                m_traOffests.PlayReverse();
            }
        }
        /// <summary>
        /// Removes its own finish delegate first. Otherwise any later finish of the slide tween,
        /// such as the next slide-in, would close this screen again.
        /// </summary>
        private void ShowNoteInfoTween()
        {
            m_traOffests.RemoveOnFinished(aEventDlOpenNote);
            aEventDlOpenNote = null;
            m_uiTaskPhoneLogic.Close();
            m_uiTaskPhoneLogic.MoudlePlay.LogicTask.UiTaskInfoLogic.Open(true);
        }
        /// <summary>
        /// 关闭任务界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCloseTaskBtn(GameObject go)
        {
            // Closes through the logic object without sending any accept.
            if(m_uiTaskPhoneLogic!=null)
            {
                m_uiTaskPhoneLogic.Close();
            }
        }

        /// <summary>
        /// 跳过对话
        /// </summary>
        /// <param name="go"></param>
        private void OnClickJumpTalkBtn(GameObject go)
        {
            // Skipping hides the talk panel and goes straight to the detail sheet, as if the
            // dialogue had ended.
            if (m_uiTalkWithNpcPanel != null)
            {
                m_uiTalkWithNpcPanel.gameObject.SetActive(false);
            }
            ShowTaskPaperPanel();
        }
        /// <summary>
        /// 是否关闭对话
        /// </summary>
        /// <param name="go"></param>
        private void OnSelectCloseTalk(GameObject go)
        {
            // Stores the toggle per player character under "CloseTalkWithNpc" plus SpriteId: 1
            // when it is on and 2 when it is off.
            if (m_uiToggleCloseTalk.value)
            {
                LocalSettingHelper.SetInt("CloseTalkWithNpc" + m_uiTaskPhoneLogic.MoudlePlay.World.Self.SpriteId, 1);
            }
            else
            {
                LocalSettingHelper.SetInt("CloseTalkWithNpc" + m_uiTaskPhoneLogic.MoudlePlay.World.Self.SpriteId, 2);
            }
        }

        #endregion
        /// <summary>
        /// 删除任务代领列表
        /// </summary>
        private void RemoveDeputeList()
        {
            // Each entry is destroyed through the logic object, then the list is cleared, so a
            // second call finds it empty and does nothing.
            if(m_ltTaskDeputeListPanel!=null&&m_ltTaskDeputeListPanel.Count>0)
            {
                for (int i = 0; i < m_ltTaskDeputeListPanel.Count; i++)
                {
                    m_uiTaskPhoneLogic.RemovePanel(m_ltTaskDeputeListPanel[i].gameObject);
                }
                m_ltTaskDeputeListPanel.Clear();
            }
        }
        /// <summary>
        /// Timer callback that sets the clock label to the current local time in 24-hour hours and
        /// minutes.
        /// </summary>
        private void UpdateTime(object iTarget = null)
        {
            if (m_uiLabelCurTime != null)
            {
                m_uiLabelCurTime.text = System.DateTime.Now.ToString("HH:mm");
            }
        }
		/// <summary>
		/// Removes the spawned entries first, then unhooks events and click handlers, releases the
		/// talk panel and stops both timers, and calls the base release last.
		/// </summary>
		public override void Release () {
		    RemoveDeputeList();
            if (m_uiTalkWithNpcPanel != null)
            {
                m_uiTalkWithNpcPanel.EventShowPaperPanel -= this.ShowTaskPaperPanel;
            }
            if (m_uiTaskPhoneLogic != null)
            {
                m_uiTaskPhoneLogic.EventAcceptSuccess -= OnAcceptSuccess;
            }
            if (m_uiRefuseAccepteBtn != null)
            {
                UIEventListener.Get(m_uiRefuseAccepteBtn.gameObject).onClick = null;
            }
            if (m_uiAgreeAcceptBtn != null)            
            {
                UIEventListener.Get(m_uiAgreeAcceptBtn.gameObject).onClick = null;
            }
            if(m_uiNotebookBtn !=null)
            { 
                UIEventListener.Get(m_uiNotebookBtn.gameObject).onClick = null;
            }
            if(m_uiCloseTaskPanelBtn!=null)
            {
                UIEventListener.Get(m_uiCloseTaskPanelBtn.gameObject).onClick = null;
            }
            if(m_uiJumpTalkBtn !=null)
            {
                UIEventListener.Get(m_uiJumpTalkBtn.gameObject).onClick = null;
            }
            if(m_uiToggleCloseTalk !=null)
            {
                UIEventListener.Get(m_uiToggleCloseTalk.gameObject).onClick = null;
            }
            if(m_uiTalkWithNpcPanel!=null)
            {
                m_uiTalkWithNpcPanel.Release();
            }
            // Stopping both timers keeps their callbacks from writing to labels after the screen
            // is gone.
            TimeCallBack.StopAllSelf(m_uiCallTimer);
            TimeCallBack.StopAllSelf(m_uiCurTimer);
            nCount = 0;
            base.Release();
           
		}
        /// <summary>
        /// Clock timer, restarted every 60 seconds by ShowFinished and stopped in Release.
        /// </summary>
        TimeCallBack.Timer m_uiCurTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Per-second call timer, started for each call and stopped when the sheet shows or the
        /// screen is released.
        /// </summary>
        TimeCallBack.Timer m_uiCallTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Seconds elapsed in the current call, reset when a call starts and in Release.
        /// </summary>
        private int nCount = 0;
        /// <summary>
        /// The task the screen is working on. ShowFinished, IsHasGiveUp and contact clicks set it,
        /// and the call, sheet, accept and refuse steps read it.
        /// </summary>
        private CTaskInfo m_aTaskInfo;
        /// <summary>
        /// Contact entries spawned by SetupTaskDepustList. They stay in this list until
        /// RemoveDeputeList destroys them.
        /// </summary>
        private List<UiTaskPhoneDeputeListPanel> m_ltTaskDeputeListPanel = new List<UiTaskPhoneDeputeListPanel>();
        private UiTaskPhoneDeputeListPanel m_uiTaskPhoneDeputeListPanel;
	}
}
