/*
 * Runs the task dialogue with an NPC: it accepts or submits the current task and tears the
 * dialogue down when it ends. Accept checks the talk type. A Submit dialogue submits at once. An
 * Accept dialogue that requires items opens a UiTaskSubmitLogic window and waits for
 * OnSubmitResult, and m_bSubmiting blocks further Accept calls in the meantime. Close stops the
 * NPC service, resets that guard, calls EventTalkEnd and m_Action one time each and then clears
 * them, and restores the team display for the small panel. The view listens to the dialog and
 * popup/suspend delegates and calls StartPopup, StartSuspend and EndSuspend to trigger them.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Dialogue logic for one NPC task, identified by m_nTaskId, m_eTalkType and m_eBigSmallPanel.
	/// </summary>
	public class UiNpcTalkLogic : BomberUiLogicBase 
	{
		public const string const_strOpBtnPath         = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OpListModel.prefab";
		public const string const_strConfirmInterface  = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDetailWindow_copy.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public delegate void DelegateTalkEnd();
        /// <summary>
        /// Set back to null after it is invoked in Close, so each subscription is called at most
        /// once.
        /// </summary>
        protected DelegateTalkEnd EventTalkEnd;

        public delegate void DelegateShowDialog(bool bShow);
        public DelegateShowDialog EventShowDialog;

        public delegate void DelegateSuspend();
        public DelegateSuspend EventStartPopup;
        public DelegateSuspend EventStartSuspend;
        public DelegateSuspend EventEndSuspend;

        /// <summary>
        /// Accept() acts only on Submit and Accept; the other values pass through it without
        /// effect.
        /// </summary>
        public enum E_TalkType
        {
            None = 0,
            Accept,             //接受型
            Submit,             //提交型
            EventTrigger,       //事件前
            EventSuccess,       //事件成功
            EventFail,          //事件失败
            Normal = 6,
            ValidTask = 7,
            SubmitValidTask = 8,
        }
        /// <summary>
        /// BigPanel, SmallPanel and BigPanelTwo take the values 0 to 2, followed by the explicit
        /// values Big = 3 and Small = 4. Close checks only for SmallPanel.
        /// </summary>
        public enum E_BigSmallPanel
        {
            BigPanel = 0,   //大容器
            SmallPanel,     //小容器
            BigPanelTwo,    //第二个大窗口
            Big = 3,
            Small = 4,
        }
		
		protected int m_nTaskId;
        public TaskTemplate aTaskData;
		protected TalkGroupData m_aTalkGroupData;
		protected System.Action m_Action;
		protected CMoudlePlay m_aMoudlePlay;
        protected E_TalkType m_eTalkType; //操作类型
        protected E_BigSmallPanel m_eBigSmallType;  //面板类型

        public override bool FullScene()
        {
            return true;
        }
        public int TaskId
        { 
          get 
          {
              return m_nTaskId; 
          } 
        }
		public TalkGroupData TalkGroupData
		{ 
		  get 
          {
              return m_aTalkGroupData;
		  } 
        }
		public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

		public void StartPopup()
		{
			if(EventStartPopup != null)
				EventStartPopup();
		}
		public void StartSuspend()
		{
			if(EventStartSuspend != null)
				EventStartSuspend();
		}
		public void EndSuspend()
		{
			if(EventEndSuspend != null)
				EventEndSuspend();
		}
		public override void Open()
		{
			AddNeedResources(const_strConfirmInterface, TUiResourceType.EPanel);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel);

            base.Open();
        }
		public override void Close()
		{
            // The NPC service is stopped before base.Close, and only when both the module and
            // LogicNpc exist.
            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicNpc != null)
            {
                m_aMoudlePlay.LogicNpc.StopNpcService();
            }
			base.Close();
            // Resetting the guard here means that closing while an item-submit window is pending
            // doesn't block Accept in a later dialogue.
            m_bSubmiting = false;
			m_aTalkGroupData = null;
			if(EventTalkEnd != null)
			{
				EventTalkEnd();
                EventTalkEnd = null;
			}

            if (MoudlePlay != null)
            {
                if (MoudlePlay.UIMainWnd != null)
                {
                    // Only the small panel calls NpcTalkHideTheTeam(true) on the main window when
                    // the dialogue closes.
                    if (BigSmallType == E_BigSmallPanel.SmallPanel)
                    {
                        MoudlePlay.UIMainWnd.NpcTalkHideTheTeam(true);
                    }
                }
            }
			// The stored action runs last, after base.Close and EventTalkEnd, and is cleared so a
			// later Close doesn't run it again.
			if(m_Action != null)
			{
				m_Action();
                m_Action = null;
			}
		}
        /// <summary>
        /// The back key doesn't just close this dialogue; it calls
        /// CGameMaster.Instance.BackToExitGame().
        /// </summary>
        public override void DoBackLogic()
        {
            CGameMaster.Instance.BackToExitGame();
        }
        /// <summary>
        /// 判断是否是职业
        /// </summary>
        public bool IsCareerTask()
        {
            // Returns true only for the eleven task ids listed.
            if(m_nTaskId == 5005 || m_nTaskId == 5007 || m_nTaskId == 5008 
                || m_nTaskId == 5009 || m_nTaskId == 5010 || m_nTaskId == 5011 
                || m_nTaskId == 5012 || m_nTaskId == 5013 || m_nTaskId == 5018
                || m_nTaskId == 5020 || m_nTaskId == 5022)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否是军团的任务，做Ui刷新使用
        /// </summary>
        public bool IsUnionTask()
        {
            // Returns true only for the four task ids listed.
            if (m_nTaskId == 2101 || m_nTaskId == 2102 || m_nTaskId == 2103 || m_nTaskId == 2111 )
            {
                return true;
            }
            return false;
        }
        public E_TalkType TalkType
        {
            get { return m_eTalkType; }
        }
        public E_BigSmallPanel BigSmallType
        {
            get { return m_eBigSmallType; }
        }

        private bool m_bSubmiting = false;
        private UiTaskDetialLogic m_aTaskDetial;

		/// <summary>
		/// Ignored while an item-submit window is pending, and also when m_nTaskId has no
		/// TaskTemplate. A Submit dialogue submits with item 0 and the given answer. An Accept
		/// dialogue whose trigger needs items hides this dialog, opens the submit window with
		/// OnSubmitResult as its callback and sets the guard. Otherwise the task is accepted
		/// directly.
		/// </summary>
		public void Accept(int aAnswer = -1)
		{
            if (m_bSubmiting)
            {
                return;
            }
            TaskTemplate aData = null;
            AData<TaskTemplate>.Dict.TryGetValue(m_nTaskId, out aData);
            if (aData != null)
            {
                if (m_eTalkType == E_TalkType.Submit)
                {
                    SubmitTask(0,aAnswer);
                }
                else if (m_eTalkType == E_TalkType.Accept)
                {
                    if (aData.triggerCondData.HaveItemSubmit())
                    {
                        ShowDialog(false);
                        UiTaskSubmitLogic aSubItem = new UiTaskSubmitLogic(m_aMoudlePlay);
                        aSubItem.Open(aData.triggerCondData.itemCheckBean, OnSubmitResult);
                        m_bSubmiting = true;
                    }
                    else
                    {
                        AcceptTask();
                    }
                }
            }
		} 

        /// <summary>
        /// For Submit, the chosen item is submitted, or the task is accepted for any other talk
        /// type. Cancel shows the dialog again so the player can retry. Any other result closes the
        /// window, and SubmitTask and AcceptTask also call Close. The guard is cleared in every
        /// case.
        /// </summary>
        private void OnSubmitResult(UiTaskSubmitLogic.E_SubmitType eSubmit, int nSubmitItem)
        {
            if(eSubmit == UiTaskSubmitLogic.E_SubmitType.Submit)
            {
                if(m_eTalkType == E_TalkType.Submit)
                {
                    SubmitTask(nSubmitItem);
                }
                else
                {
                    AcceptTask();
                }
            }
            if (eSubmit == UiTaskSubmitLogic.E_SubmitType.Cancel)
            {
                ShowDialog(true);
            }
            else
            {
                Close();
            }
            m_bSubmiting = false;
        }
		
		/// <summary>
		/// Close runs even when the module or LogicTask is missing and nothing is sent.
		/// </summary>
		public void SubmitTask(int nSubmitItem, int nAnswer = -1)
		{
			if(m_aMoudlePlay != null && m_aMoudlePlay.LogicTask != null)
			{
				m_aMoudlePlay.LogicTask.SubmitTask(m_nTaskId, nSubmitItem, nAnswer);
			}
			
			Close();
		}
		
		/// <summary>
		/// Unlike SubmitTask, this method dereferences m_aMoudlePlay.LogicTask without a null
		/// check.
		/// </summary>
		public void AcceptTask()
		{
			m_aMoudlePlay.LogicTask.AcceptTask(m_nTaskId);
			
			Close();
		}

		public void Cancle()
		{
			Close();
		}
		
		void ShowDialog(bool bShow)
		{
			if(EventShowDialog != null)
			{
				EventShowDialog(bShow);
			}
		}
		
        /// <summary>
        /// Replaces the "#playername" placeholder with the player's role name when role info is
        /// available. Any other name, or the placeholder when role info is missing, is returned
        /// unchanged.
        /// </summary>
        public string GetSpeakerName(string strName)
        {
            if (strName == "#playername" && m_aMoudlePlay != null && m_aMoudlePlay.RoleInfo != null)
			{
                return m_aMoudlePlay.RoleInfo.RoleName;
            }
            return strName;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// A static field, so every instance of this class shares the same audio helper.
        /// </summary>
        public static CAudioHelper m_aAudioHelper;
    }
}
