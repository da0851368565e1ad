/*
 * Drives an NPC talk panel that shows dialogue lines one at a time and branches on each line's
 * function type. Init takes the talk group from its logic object, picks the auto-advance interval
 * and wires the click, suspend and show-dialog callbacks; ShowFinished then displays the first
 * dialog line. Each tap, or Update once the interval runs out while not suspended, goes through
 * OnTap. OnTap walks the dialog list, or the story list after a Show option, and closes the panel,
 * accepts the task, opens option or answer buttons, or opens a submit confirmation panel. Release
 * undoes subscriptions, destroys the model and buttons, and resets the talk state.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiNpcTalkDesigner : NGUIDesignerBase
	{
		#region NGUI
		public Melratra3dTo2dModelCullInfo m_info3dTo2dInfo;

		public GameObject m_objNameRoot;
		public UILabel m_uiLabelName;
		public UILabel m_uiLabelContent;
		public UILabel m_uiLabelNext;
		
		public GameObject m_objCollider;

		public GameObject m_objBtnDialogRoot;
		public UITable m_uiTbaleBtnDialog;
		public UIProgressBar m_uiProgressBarBtnGroup;
		public Transform m_trsPlayerHook;

		public GameObject m_objDialogueUI;
		public Transform m_traAnchor;

		public Transform m_traTalkScrollViewParent;
		public UIScrollView m_uiScrollView;
		[SerializeField]
		[Tooltip("bg")]
		RenlabexUISprite m_uisSpriteBg;
		
		[SerializeField]
		[Tooltip("全屏背景")]
		UITexture m_uiQuanBg;
		
		[SerializeField]
		[Tooltip("对话总挂点")]
		GameObject m_uiDownGuaDian;
		
		[SerializeField]
		[Header("确认界面挂点")]
		GameObject m_uiConfirmInterface;
		
		[SerializeField]
		[Tooltip("职业任务和公会任务倒计时")]
		UILabel m_uiLabelTaskCountDown;
		
		[SerializeField]
		[Tooltip("职业任务和公会任务root")]
		Transform m_traTaskCountDownRoot;
		#endregion

		#region logic
		 
		/// <summary>
		/// Position in the current talk list: values below 1000 index dialogList, and 1000 and
		/// above index storyContentList at m_nTalkPos - 1000, so 1002 means storyContentList[2].
		/// </summary>
		int m_nTalkPos = 0;
		UiNpcTalkLogic m_aUiLogic;
		/// <summary>
		/// Index of the chosen answer within the answer list; it stays at -1 until an answer is
		/// tapped, and OnTap only auto-accepts when it differs from -1.
		/// </summary>
		int m_nAnswerTaskIndex;
		const int const_nDefaultAnswerTaskIndex = -1;//默认的答案任务序列
		const int const_nAnswerFailTaskId = -1;//答案错误的任务ID
		const int const_nAnswerReselectTaskId = 0;//重新选择答案的任务ID
		/// <summary>
		/// Starts at -2, which matches neither the fail id (-1) nor the reselect id (0), so before
		/// any answer the next-label text is not blanked.
		/// </summary>
		int m_nCurrentAnswerTaskId = -2;
		// Sprite Model
		CSpriteModel m_aSpriteModel;

		// Confirm Interface
		GameObject m_ConfirmInterface;
		CNpcSprite m_aCNpcSprite;
		

		// 上次角色 id
		string m_strLastModel = string.Empty;
		// 下一个对话间隔
		int m_NextTime = 8000;
		int nMaxHeight = 360;

		/// <summary>
		/// Gate for OpenOprateDialog; OnShowDialog(false) clears it and Release sets it back to
		/// true.
		/// </summary>
		bool m_bDialogShow = true;
		
		//是否显示倒计时
		bool IsShowCountDowm;
		#endregion

		/// <summary>
		/// The tick count is captured here, so Update measures the first line's interval from Init.
		/// </summary>
		public override void Init()
		{
			m_nAnswerTaskIndex = const_nDefaultAnswerTaskIndex;
			m_nCurrentAnswerTaskId = -2;
			m_nTickCount = CTools.TickCount();
			base.Init();

			m_aUiLogic = UiLogic as UiNpcTalkLogic;
			m_aUiLogic.EventStartPopup = StartPopup;
			m_aUiLogic.EventStartSuspend = StartSuspend;
			m_aUiLogic.EventEndSuspend = EndSuspend;
			IsShowCountDowm = false;
			
			if(m_objBtnDialogRoot!=null)
			{
				m_objBtnDialogRoot.SetActive(false);
			}

			if(m_aUiLogic!=null)
			{
				m_aUiLogic.EventShowDialog+=OnShowDialog;
			}
			// Interval choice for the first line: playTime 3 gives 3000 ms with no countdown;
			// otherwise career or union tasks get 5000 ms and others 10000 ms, both with the
			// countdown shown.
			if (m_aUiLogic.TalkGroupData != null && m_aUiLogic.TalkGroupData.dialogList != null && m_aUiLogic.TalkGroupData.dialogList.Length > 0)
			{
				if (m_aUiLogic.TalkGroupData.dialogList[0].playTime > 0)
				{
					m_NextTime = m_aUiLogic.TalkGroupData.dialogList[0].playTime*1000;
				} else if(m_aUiLogic.IsCareerTask()||m_aUiLogic.IsUnionTask())
				{
					IsShowCountDowm = true;
					m_NextTime = 5000;
				}
				else
				{
					IsShowCountDowm = true;
					m_NextTime = 10000;
				}

				if(m_objDialogueUI != null)
				{
					m_objDialogueUI.SetActive(true);
				}
			}

			if(m_uiLabelTaskCountDown != null)
			{
				m_uiLabelTaskCountDown.gameObject.SetActive(IsShowCountDowm);
			}
			
			if(m_traTaskCountDownRoot != null)
			{
				m_traTaskCountDownRoot.gameObject.SetActive(IsShowCountDowm);
			}
			if(m_objCollider != null)
			{
				AddClickEvent(m_objCollider, OnTap);
				m_objCollider.SetActive(true);
			}
			if(m_uiDownGuaDian!=null)
			{
				m_uiDownGuaDian.SetActive(true);
			}

			// The small panel overrides the interval to 8000 ms but keeps the countdown flag
			// chosen above. It also registers OnVisibleChanged so the model follows the panel's
			// visibility.
			if (m_aUiLogic.BigSmallType == UiNpcTalkLogic.E_BigSmallPanel.Small)
			{
				m_NextTime = 8000;
				m_aUiLogic.MoudlePlay.UIMainWnd.NpcTalkHideTheTeam(false);
				OnVisibleChangedNotify = OnVisibleChanged;
				if (m_uiQuanBg != null)
				{
					m_uiQuanBg.gameObject.SetActive(false);
				}
			}

			// Drops any confirmation panel still held before this talk starts.
			if(m_ConfirmInterface!=null)
			{
				m_aUiLogic.RemovePanel(m_ConfirmInterface);
				m_ConfirmInterface = null;
			}
			TaskTemplate aDbTaskTemplate = null;
			// Looks up the NPC named by the task's success condition; an id of 0 skips the lookup.
			// The sprite is later used by SubmitTask to check SelfService and to listen for
			// EventStopService.
			if(AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aDbTaskTemplate))
			{
				int nNpcId = aDbTaskTemplate.successCondData.successType.npcId;
				if(nNpcId != 0)
				{
					m_aCNpcSprite = m_aUiLogic.MoudlePlay.World.GetNpcSpriteByModelId(nNpcId);
				}
			}
		}


		/// <summary>
		/// Re-activates the dialog root, which SubmitTask hides.
		/// </summary>
		void NpcRandomTrue(object iTarget, float fFactor)
		{
			if(m_uiDownGuaDian!=null)
			{
				m_uiDownGuaDian.gameObject.SetActive(true);
			}
		}
		

		/// <summary>
		/// Remaining time is the interval minus the elapsed ticks; for example 10000 - 3500 gives
		/// 6500 ms, formatted for the countdown label. Update only calls this while the interval
		/// has not expired.
		/// </summary>
		void SetTaskCountDown()
		{
			if (m_uiLabelTaskCountDown != null&&IsShowCountDowm)
			{
				int time = m_NextTime - (CTools.TickCount() - m_nTickCount);
				string strTime = CTools.Get00_00TimeFormat(time);
				m_uiLabelTaskCountDown.text = strTime;

			}
			
		}

		public override void ShowFinished()
		{
			base.ShowFinished();

			Setup();
		}

		/// <summary>
		/// Renders one talk line: speaker name, content, next-step hint, voice and speaker model.
		/// </summary>
		void SetupTalkData(TalkData aTalkData)
		{
			if(aTalkData == null)
			{
				return;
			}

			if(m_uiLabelName != null)
			{
				// An empty speaker name hides the whole name root instead of showing a blank
				// label.
				string speakTip = m_aUiLogic.GetSpeakerName(aTalkData.speakerTxt);
				if(string.IsNullOrEmpty(speakTip))
				{
					if(m_objNameRoot != null)
					{
						m_objNameRoot.SetActive(false);
					}
				}
				else
				{
					if(m_objNameRoot != null)
					{
						m_objNameRoot.SetActive(true);
					}
					m_uiLabelName.text = CTools.GetTextByTxtData(speakTip);
				}
			}

			if(m_uiLabelContent != null)
			{
				m_uiLabelContent.text = aTalkData.contentTxt;
			}

			if(m_uiLabelNext != null)
			{
				// The hint text depends on the line's function. Next and SubmitTask lines share
				// one text, blanked after a failed answer. Show and AnswerOption share another.
				// Any other function falls back to TalkType, and Accept also checks whether the
				// task requires item submission.
				if(aTalkData == null || aTalkData.eFuncType == E_TalkFunc.Next || aTalkData.eFuncType == E_TalkFunc.SubmitTask)
				{
					if(m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
					{
						m_uiLabelNext.text = string.Empty;
					}
					else
					{
						m_uiLabelNext.text = CTools.GetTextByStrID(90090519);
					}
				}
				else if(aTalkData.eFuncType == E_TalkFunc.Show || aTalkData.eFuncType == E_TalkFunc.AnswerOption)
				{
					m_uiLabelNext.text = CTools.GetTextByStrID(90000100);
				}
				else if(m_aUiLogic.TalkType == UiNpcTalkLogic.E_TalkType.Normal)
				{
					m_uiLabelNext.text = CTools.GetTextByStrID(90090520);
				}
				else if(m_aUiLogic.TalkType == UiNpcTalkLogic.E_TalkType.Accept)
				{
					TaskTemplate aDbTaskTemplate = null;
					AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aDbTaskTemplate);
					if(aDbTaskTemplate == null)
					{
						// A missing task template returns here, so voice and model are skipped for
						// this line.
						BLog.E("任务ID"+m_aUiLogic.TaskId+" 有问题  " + this);
						return;
					}
					if(aDbTaskTemplate != null)
					{
						if(aDbTaskTemplate.successCondData.HaveItemSubmit())
						{
							m_uiLabelNext.text = CTools.GetTextByStrID(90000099);
						}
						else{
							m_uiLabelNext.text = CTools.GetTextByStrID(90090519);
						}
					}
				}
				else
				{
					m_uiLabelNext.text = CTools.GetTextByStrID(90090521);
				}
			}

			// The voice string is parsed as a numeric id, and int.Parse throws on any other text.
			// StopVoice runs first, so the static helper only ever holds the latest clip.
			if (aTalkData != null && !string.IsNullOrEmpty(aTalkData.voice))
			{
				StopVoice();
				UiNpcTalkLogic.m_aAudioHelper = m_aUiLogic.MoudlePlay.Master.AudioPlay.Play(int.Parse(aTalkData.voice), CLogicAudioPlay.AudioType.UI, null);
			}
			
			// The big panel attaches the model to a hook transform; the small panel renders it
			// through the 3D-to-2D camera.
			switch (m_aUiLogic.BigSmallType)
			{
				case UiNpcTalkLogic.E_BigSmallPanel.Big:
					SetupSpriteModel(aTalkData.modelId.ToString());
					break;
				case UiNpcTalkLogic.E_BigSmallPanel.Small:
					SetSmallModel(aTalkData.modelId.ToString());
					break;
			}
		}
		

		/// <summary>
		/// Picks a random voice from the task NPC's voice list. Random.Range with ints excludes the
		/// max, so the index is 0..Length-1. A voice id of 0, or an empty list, plays nothing.
		/// </summary>
		void AddNpcVoice()
		{
			TaskTemplate aDbTaskTemplate = null;
			if (AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aDbTaskTemplate))
			{
				int nNpcId = aDbTaskTemplate.successCondData.successType.npcId;
				if (nNpcId != 0)
				{
					NpcData aDbNpc = null;
					if (AData<NpcData>.Dict.TryGetValue(nNpcId, out aDbNpc))
					{
						int nVoiceId = 0;
						if (aDbNpc.arr_voice.Length > 0)
						{
							nVoiceId = aDbNpc.arr_voice[UnityEngine.Random.Range(0, aDbNpc.arr_voice.Length)];
						}
						if(nVoiceId!=0)
						{
							StopVoice();
							
							UiNpcTalkLogic.m_aAudioHelper = m_aUiLogic.MoudlePlay.Master.AudioPlay.Play(nVoiceId, CLogicAudioPlay.AudioType.UI, null);
						}
					}
				}
			}

		}

		/// <summary>
		/// The audio helper is a static on UiNpcTalkLogic, so stopping here also stops a voice
		/// started by any other panel instance.
		/// </summary>
		void StopVoice()
		{
			if (UiNpcTalkLogic.m_aAudioHelper != null)
			{
				UiNpcTalkLogic.m_aAudioHelper.Destory();
				UiNpcTalkLogic.m_aAudioHelper = null;
			}
		}

		/// <summary>
		/// Unlike SetupSpriteModel, this has no last-model check, so every call destroys and
		/// reloads the model. "-1" loads the player's own avatar.
		/// </summary>
		void SetSmallModel(string strModPath)
		{
			if (m_info3dTo2dInfo!=null)
			{
				if (m_aSpriteModel != null)
				{
					m_aSpriteModel.Destroy();
				}

				if (strModPath == "-1")
				{
					CPlayerSelfSprite aSelf = m_aUiLogic.MoudlePlay.World.Self;
					if (aSelf != null)
					{
						m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common,
																	aSelf.ModelComponent.Avatar, null);
						m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Permanent;
						m_aSpriteModel.ChangeLayer(12);
						Melratra3dTo2dModelCullCamera.Instance.Show3dTo2dModel(m_info3dTo2dInfo.f2dModelPosY,m_info3dTo2dInfo.f2dModelScale,m_aSpriteModel.ObjRoot, m_info3dTo2dInfo.transform.position);
						if(aSelf.Sex == E_Sex.E_Sex_Boy)
						{
							// Boy avatars are scaled to 0.95 of their size.
							m_aSpriteModel.TransRoot.localScale*=0.95f;
						}
					}
				}
				else if (!string.IsNullOrEmpty(strModPath))
				{
					NpcData aNpc = null;
					string strNpcModPath = string.Empty;
					var nMod = 0;
					// TryParse leaves nMod at 0 on failure, so a non-numeric string falls through
					// to being used as a path unless an NpcData keyed 0 exists.
					int.TryParse(strModPath, out nMod);
					if (AData<NpcData>.Dict.TryGetValue(nMod, out aNpc))
					{
						
						strNpcModPath = aNpc.mod_talk;
					}
					else
					{
						strNpcModPath = strModPath;
					}
					if (strNpcModPath != null)
					{
						m_aSpriteModel = new CSpriteModel();
						m_aSpriteModel.EventOnModelFinish += OnModelFinish;
						m_aSpriteModel.Create("6666", strNpcModPath, true);
						if (m_aSpriteModel != null)
						{
							m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Permanent;
							m_aSpriteModel.ChangeLayer(12);
							Melratra3dTo2dModelCullCamera.Instance.Show3dTo2dModel(m_info3dTo2dInfo.f2dModelPosY,m_info3dTo2dInfo.f2dModelScale,m_aSpriteModel.ObjRoot, m_info3dTo2dInfo.transform.position);
						}
					}
				}
			}
			else
			{
				BLog.E("cant find m_info3dTo2dInfo!!!");
			}
		}

		/// <summary>
		/// Used by the big panel. Returning early when the model string equals the last one avoids
		/// reloading the same speaker on consecutive lines; Release clears m_strLastModel.
		/// </summary>
		void SetupSpriteModel(string strModel)
		{
			if(m_trsPlayerHook!=null)
			{
				if(strModel == m_strLastModel)
				{
					return;
				}

				m_strLastModel = strModel;

				if(m_aSpriteModel != null)
				{
					m_aSpriteModel.Destroy();
				}
				if(strModel == "-1")
				{
					CPlayerSelfSprite aSelf = m_aUiLogic.MoudlePlay.World.Self;
					if(aSelf != null)
					{
						m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, aSelf.
						                                            	ModelComponent.Avatar, null);
						if (m_aSpriteModel != null)
						{
							m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Permanent;
						}


						BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsPlayerHook, true);
						if(aSelf.Sex == E_Sex.E_Sex_Boy)
						{
							m_aSpriteModel.TransRoot.localScale*=0.95f;
						}
					}
				}
				else if(!string.IsNullOrEmpty(strModel))
				{
					NpcData aNpc = null;
					SourceData aSource = null;
					string strNpcModPath = null;
					var nMod = 0;
					int.TryParse(strModel, out nMod);
					// Lookup order is the NpcData talk model, then the SourceData path, then the
					// raw string as a path.
					if(AData<NpcData>.Dict.TryGetValue(nMod, out aNpc))
					{
						strNpcModPath = aNpc.mod_talk;
					}
					else if(AData<SourceData>.Dict.TryGetValue(nMod, out aSource))
					{
						strNpcModPath = aSource.SourcePath;
					}
					else
					{
						strNpcModPath =strModel;
					}
					if(!string.IsNullOrEmpty(strNpcModPath))
					{
						m_aSpriteModel = new CSpriteModel();
						m_aSpriteModel.EventOnModelFinish += OnModelFinish;
						m_aSpriteModel.Create("Npc",strNpcModPath, true);
						if (m_aSpriteModel != null)
						{
							m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Permanent;
						}
						if (m_aSpriteModel != null)
						{
							BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsPlayerHook, true);
						}
					}
					else
					{
						BLog.E("加载模型失败  ID = " + strModel + this);
					}
				}
			}
		}

		/// <summary>
		/// Runs after the async model load completes, when the animator is available for the stand
		/// animation.
		/// </summary>
		void OnModelFinish()
		{
			if(m_aSpriteModel!=null)
			{
				m_aSpriteModel.AnimatorPlay("stand02", 1f);
			}
		}

		/// <summary>
		/// Shows dialogList[0] while m_nTalkPos is still 0, so the first OnTap then acts on that
		/// same entry's function type.
		/// </summary>
		public void Setup()
		{
			if (m_aUiLogic.TalkGroupData == null)
			{
				return;
			}

			if(m_aUiLogic.TalkGroupData.dialogList != null && m_aUiLogic.TalkGroupData.dialogList.Length >= 1)
			{
				SetupTalkData(m_aUiLogic.TalkGroupData.dialogList[0]);
			}
		}

		/// <summary>
		/// Reparents the dialog root back under this panel and re-activates it, undoing
		/// SubmitTask's hiding, before the rest of the state is cleared.
		/// </summary>
		public override void Release()
		{
			if(m_uiDownGuaDian!=null)
			{
				m_uiDownGuaDian.transform.parent = this.transform;
				CEngineTools.ChangeLayer(m_uiDownGuaDian.transform, 5);
				m_uiDownGuaDian.gameObject.SetActive(true);
			}

			if(m_ConfirmInterface != null)
			{
				m_aUiLogic.RemovePanel(m_ConfirmInterface);
				m_ConfirmInterface = null;
			}

			if(m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}

			if(m_aCNpcSprite != null)
			{
				m_aCNpcSprite.EventStopService -= StopService;
			}
			
			m_strLastModel = string.Empty;
			m_bDialogShow = true;
			m_nTalkPos = 0;
			// Releases every button panel through OnReleaseOne and empties the list.
			ToolsForUI.ClearPanelList(ref m_ltBtns, UiLogic, OnReleaseOne);

			if(m_aUiLogic != null)
			{
				// Unsubscribing before dropping the logic reference keeps later show-dialog events
				// from reaching a released designer.
				m_aUiLogic.EventShowDialog-=OnShowDialog;
				m_aUiLogic = null;
			}

			if(OnVisibleChangedNotify!=null)
			{
				OnVisibleChangedNotify=null;
			}

			base.Release();
		}


		List<UiNpcBtnDialogPanel> m_ltBtns;
		/// <summary>
		/// Buttons are rebuilt only when the root is inactive, so repeated calls while the buttons
		/// are visible just resize the background.
		/// </summary>
		void OpenOprateDialog()
		{
			if(!m_bDialogShow)
			{
				return;
			}
			if(m_aUiLogic.TalkGroupData.arrDialogGroup == null || m_aUiLogic.TalkGroupData.arrDialogGroup.Length <= 0)
			{
				return;
			}
			if(m_objBtnDialogRoot != null && m_uiScrollView != null)
			{
				if(!m_objBtnDialogRoot.activeSelf)
				{
					m_objBtnDialogRoot.SetActive(true);
					ToolsForUI.ClearPanelList(ref m_ltBtns, UiLogic, OnReleaseOne);
					ToolsForUI.AddPanelList(ref m_ltBtns, UiLogic, m_aUiLogic.TalkGroupData.arrDialogGroup.Length, @"Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OpListModel.prefab", m_uiTbaleBtnDialog.transform, OnSetupOne);
					m_uiTbaleBtnDialog.Reposition();
					m_uiScrollView.ResetPosition();
				}

				SetScrollViewPanelSize();
			}
		}

		void SetScrollViewPanelSize()
		{
			if (m_ltBtns!=null && m_ltBtns.Count > 0 && m_uisSpriteBg != null)
			{
				// Each button adds 75 units of background height, so 4 buttons give 300.
				m_uisSpriteBg.height = Mathf.FloorToInt(75 * m_ltBtns.Count);
			}

			if (m_uiTbaleBtnDialog != null)
			{
				m_uiTbaleBtnDialog.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// nIndex maps directly into arrDialogGroup because AddPanelList was given that array's
		/// length.
		/// </summary>
		void OnSetupOne(UiNpcBtnDialogPanel aPanel, int nIndex)
		{
			if(aPanel!=null)
			{
				aPanel.UiLogic = UiLogic;
				aPanel.Init();
				aPanel.Setup(m_aUiLogic.TalkGroupData.arrDialogGroup[nIndex]);
				aPanel.EventTap+=OnTapOprate;
			}
		}

		/// <summary>
		/// Same build pattern as OpenOprateDialog, but it fills the answer option list and has no
		/// m_bDialogShow gate.
		/// </summary>
		void OpenAnswerOptionDialog()
		{
			if(!m_objBtnDialogRoot.activeSelf)
			{
				m_objBtnDialogRoot.SetActive(true);
				ToolsForUI.ClearPanelList(ref m_ltBtns, UiLogic, OnReleaseOne);
				ToolsForUI.AddPanelList(ref m_ltBtns, UiLogic, m_aUiLogic.TalkGroupData.anwerOptionList.Length, @"Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OpListModel.prefab", m_uiTbaleBtnDialog.transform, OnAnswerOptionSetupItem);
				m_uiTbaleBtnDialog.Reposition();
				m_uiScrollView.ResetPosition();
			}
			SetScrollViewPanelSize();
		}

		void OnAnswerOptionSetupItem(UiNpcBtnDialogPanel aPanel, int nIndex)
		{
			if(aPanel!=null)
			{
				aPanel.UiLogic = UiLogic;
				aPanel.Init();
				aPanel.Setup(m_aUiLogic.TalkGroupData.anwerOptionList[nIndex]);
				// Assigned rather than added, so a panel reused through Init holds only this
				// handler.
				aPanel.EventTapAnswerOption = OnTapAnswerOption;
			}
		}

		/// <summary>
		/// Show enters story mode: m_nTalkPos jumps to 1000 and storyContentList[0] is displayed.
		/// If the story list is empty, the next OnTap finds nothing at position 0 and returns.
		/// </summary>
		void OnTapOprate(DialogBtnConfig aConfig)
		{
			if(aConfig != null)
			{
				if(aConfig.eType == E_DialogBtnType.Show)
				{
					m_nTalkPos = 1000;
					if(m_aUiLogic.TalkGroupData.storyContentList!=null && m_aUiLogic.TalkGroupData.storyContentList.Length > 0)
					{
						if(m_objBtnDialogRoot != null)
						{
							m_objBtnDialogRoot.SetActive(false);
						}
						SetupTalkData(m_aUiLogic.TalkGroupData.storyContentList[0]);
					}
				}
				if(aConfig.eType == E_DialogBtnType.AcceptTask)
				{
					m_aUiLogic.Accept(const_nDefaultAnswerTaskIndex);
				}
				if(aConfig.eType == E_DialogBtnType.Answer)
				{
					m_aUiLogic.Cancle();
				}
			}
		}

		/// <summary>
		/// Answer task id 0 means reselect, -1 means fail and any other value accepts. Both
		/// reselect and fail show the response as an AnswerOption line, and OnTap then acts on the
		/// list entry at m_nTalkPos, not on this synthesized line.
		/// </summary>
		void OnTapAnswerOption(DialogAnswerOption aAnswer)
		{
			if(aAnswer != null)
			{
				m_nCurrentAnswerTaskId = aAnswer.taskId;
				m_nAnswerTaskIndex = m_aUiLogic.TalkGroupData.AnswerIndex(aAnswer);
				if(m_nCurrentAnswerTaskId == const_nAnswerReselectTaskId)
				{
					if(m_objBtnDialogRoot != null)
					{
						m_objBtnDialogRoot.SetActive(false);
					}
					TalkData aTalkData = new TalkData();
					aTalkData.modelId = aAnswer.modelId;
					aTalkData.speakerTxt = aAnswer.speakerTxt;
					aTalkData.contentTxt = aAnswer.speakContentTxt;
					aTalkData.eFuncType = E_TalkFunc.AnswerOption;
					SetupTalkData(aTalkData);
				}
				else if(m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
				{
					if(m_objBtnDialogRoot != null)
					{
						m_objBtnDialogRoot.SetActive(false);
					}
					TalkData aTalkData = new TalkData();
					aTalkData.modelId = aAnswer.modelId;
					aTalkData.speakerTxt = aAnswer.speakerTxt;
					aTalkData.contentTxt = aAnswer.speakContentTxt;
					aTalkData.eFuncType = E_TalkFunc.AnswerOption;
					SetupTalkData(aTalkData);
				}
				else
				{
					// Restarts the interval so the accepted answer's response stays up for a full
					// period. After that, the next OnTap sees a set index and calls Accept with
					// it.
					m_nTickCount = CTools.TickCount();
					if(m_objBtnDialogRoot != null)
					{
						m_objBtnDialogRoot.SetActive(false);
					}
					TalkData aTalkData = new TalkData();
					aTalkData.modelId = aAnswer.modelId;
					aTalkData.speakerTxt = aAnswer.speakerTxt;
					aTalkData.contentTxt = aAnswer.speakContentTxt;
					aTalkData.eFuncType = E_TalkFunc.ACCEPT;
					SetupTalkData(aTalkData);
				}
			}
		}
		void OnReleaseOne(UiNpcBtnDialogPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}
		#region logic
		/// <summary>
		/// Tick count of the last advance; Update compares the elapsed ticks against m_NextTime.
		/// </summary>
		int m_nTickCount;

		/// <summary>
		/// While suspended, the tick count is not reset, so the auto-tap fires on the first frame
		/// after EndSuspend. For example, with a 10000 ms interval started at tick 50000, the tap
		/// fires at tick 60000 or later.
		/// </summary>
		void Update()
		{
			if(UiLogic != null && !UiLogic.IsShowing)
			{
				return;
			}
			if(CTools.TickCount() - m_nTickCount >= m_NextTime)
			{
				if(m_bSuspend)
				{
					return;
				}
				OnTap(this);

			}
			else
			{
				SetTaskCountDown();
			}
		}

		public void StartPopup()
		{

		}

		/// <summary>
		/// Set and cleared by the logic's suspend events, which Init wires to StartSuspend and
		/// EndSuspend.
		/// </summary>
		public bool m_bSuspend;

		public void StartSuspend()
		{
			m_bSuspend = true;
		}

		public void EndSuspend()
		{
			m_bSuspend = false;
		}

		public void OnTap(object iTarget)
		{
			// After a successful answer, any tap or timeout accepts the task with that answer's
			// index instead of advancing the talk.
			if (m_nAnswerTaskIndex != const_nDefaultAnswerTaskIndex)
			{
				if (m_nCurrentAnswerTaskId != const_nAnswerReselectTaskId && m_nCurrentAnswerTaskId != const_nAnswerFailTaskId)
				{
					m_aUiLogic.Accept(m_nAnswerTaskIndex);
					return;
				}
			} 
			// Resetting here makes the auto-advance count from this tap.
			m_nTickCount = CTools.TickCount();
			TalkData[] arrTalkData = null;
			int nPos = 0;
			
			if(m_nTalkPos < 1000)
			{
				arrTalkData = m_aUiLogic.TalkGroupData.dialogList;
				nPos = m_nTalkPos;
			}
			else
			{
				arrTalkData = m_aUiLogic.TalkGroupData.storyContentList;
				nPos = m_nTalkPos - 1000;
			}
			
			if(arrTalkData == null || nPos >= arrTalkData.Length)
			{
				return;
			}
			
			// This is the entry already on screen; its function type decides what this tap does.
			TalkData aCurrentTalk = arrTalkData[nPos];
			if(aCurrentTalk == null)
			{
				return;
			}

			// The interval for the next period comes from the current entry: playTime 4 gives 4000
			// ms, and otherwise the same fallbacks as Init apply.
			if(aCurrentTalk.playTime > 0)
			{
				m_NextTime = aCurrentTalk.playTime*1000;
			} else if (m_aUiLogic.BigSmallType == UiNpcTalkLogic.E_BigSmallPanel.Small)
			{
				m_NextTime = 8000;
			}else if(m_aUiLogic.IsCareerTask()||m_aUiLogic.IsUnionTask())
			{
				m_NextTime = 5000;
			}
			else
			{
				m_NextTime = 10000;
			}

			switch(aCurrentTalk.eFuncType)
			{
				case E_TalkFunc.Next:
					// On the last Next entry, story mode reopens the option buttons and dialog
					// mode closes the panel.
					if(nPos >= (arrTalkData.Length - 1))
					{
						if(m_nTalkPos >= 1000)
						{
							OpenOprateDialog();
						}
						else
						{
							m_aUiLogic.Close();
						}
					}
					else
					{
						++m_nTalkPos;
						SetupTalkData(arrTalkData[nPos+1]);
					}
					break;
				case E_TalkFunc.ACCEPT:
					m_aUiLogic.Accept(const_nDefaultAnswerTaskIndex);
					break;
				case E_TalkFunc.SubmitTask:
					// Opens the confirmation panel only once while one is held. It hides the tap
					// collider, the model and the dialog root so the confirmation stands alone.
					if(m_uiConfirmInterface != null && m_ConfirmInterface == null)
					{
						m_ConfirmInterface = m_aUiLogic.AddPanelWithPath(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDetailWindow_copy.prefab", m_uiConfirmInterface.transform);
						if(m_objCollider != null)
						{
							m_objCollider.SetActive(false);
						}
						if(m_aSpriteModel != null)
						{
							m_aSpriteModel.Destroy();
							m_aSpriteModel = null;
						}
						if(m_uiDownGuaDian!=null)
						{
							m_uiDownGuaDian.SetActive(false);
						}
						if(m_ConfirmInterface != null)
						{
							m_ConfirmInterface.transform.localScale = Vector3.one;
							m_ConfirmInterface.transform.localPosition = Vector3.zero;
							UiTaskDetialTaskPanel aPanel = m_ConfirmInterface.GetComponent<UiTaskDetialTaskPanel>();
							if(aPanel != null)
							{
								aPanel.Init();
								if(m_aCNpcSprite != null)
								{
									// Without a serving NPC the panel shows a notice and closes.
									// Otherwise the -= before += keeps exactly one StopService
									// subscription across repeated opens.
									if(!m_aCNpcSprite.SelfService)
									{
										m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
										m_aUiLogic.Close();
									}
									else
									{
										aPanel.ClickBack = OnClickBack;
										m_aCNpcSprite.EventStopService -= StopService;
										m_aCNpcSprite.EventStopService += StopService;
									}
								}
								else
								{
									m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
									m_aUiLogic.Close();
								}
								UIPanel aNGUIPanel = GetComponent<UIPanel>();
								if (aNGUIPanel != null)
								{
									// Passes this panel's depth so the confirmation panel is
									// layered relative to it.
									aPanel.SetPanelLv(aNGUIPanel.depth);
								}
							}
						}
					}
					break;
				case E_TalkFunc.Show:
					OpenOprateDialog();
					break;
				case E_TalkFunc.AnswerOption:
					// After a failed answer, the tap accepts with that answer's index; otherwise
					// it shows the answer buttons.
					if(m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
					{
						m_aUiLogic.Accept(m_nAnswerTaskIndex);
					}
					else
					{
						OpenAnswerOptionDialog();
					}
					break;
			}
		}

		/// <summary>
		/// Leaving the confirmation panel stops listening for the NPC ending its service.
		/// </summary>
		void OnClickBack()
		{
			if (m_aCNpcSprite != null)
			{
				m_aCNpcSprite.EventStopService -= StopService;	
			}
			
		}

		/// <summary>
		/// Closes the talk with a notice when the NPC stops serving during submission.
		/// </summary>
		void StopService(CNpcSprite aNpcSprite)
		{
			m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
			m_aUiLogic.Close();
		}

		void ShowDialog(bool bShow)
		{
			m_bDialogShow = bShow;
			if(m_objBtnDialogRoot != null)
			{
				m_objBtnDialogRoot.SetActive(bShow);
			}
		}

		/// <summary>
		/// Hiding clears the flag that OpenOprateDialog checks; showing goes through
		/// OpenOprateDialog rather than ShowDialog.
		/// </summary>
		void OnShowDialog(bool bShow)
		{
			if(!bShow)
			{
				ShowDialog(bShow);
			}
			else
			{
				OpenOprateDialog();
			}
		}

		/// <summary>
		/// Registered only for the small panel in Init. It toggles the host model, which is
		/// rendered outside the NGUI hierarchy, together with the panel's visibility.
		/// </summary>
		void OnVisibleChanged(bool _bVisible)
		{
			if(m_aUiLogic.BigSmallType == UiNpcTalkLogic.E_BigSmallPanel.Small)
			{
				if (m_aSpriteModel != null && m_aSpriteModel.HostModel!=null)
				{
					m_aSpriteModel.HostModel.SetActive(_bVisible);
				}
			}
		}

		#endregion
	}
}
