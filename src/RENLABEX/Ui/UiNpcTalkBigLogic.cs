/*
 * Shows the large NPC dialogue window. Its dialogue comes either from a raw TalkData array or from
 * the dialogue stored on a task template, chosen by task id and talk type. Open and Close work
 * together with the play module's talk blocker window: opening hides the blocker if it is showing,
 * and closing shows it again. When the task's data does not fit the requested talk type, Open(int,
 * ...) returns early and the window stays closed. When the task id is unknown, the callback runs
 * at once.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;
using RENLABEX.Data;
namespace RENLABEX.Ui
{

	public class UiNpcTalkBigLogic:UiNpcTalkLogic
	{
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDialogue_BelowWindow.prefab";
		public override void Open()
		{
			// The blocker is hidden here because Close below reopens it, so a forced Close in
			// BossOpen or Open(int, ...) shows the blocker briefly before this hides it again.
			if(m_aMoudlePlay.NpcTalkBlockerLogic.IsShowing)
			{
				m_aMoudlePlay.NpcTalkBlockerLogic.Close();
			}
			AddNeedResources(const_strDesignerPath,TUiResourceType.EUi,false);
			AddNeedResources(const_strOpBtnPath,TUiResourceType.EPanel,false);
			base.Open ();
		}

		public void BossOpen(TalkData[] nTalkData,Action aAction = null)
		{
			if(IsShowing)
			{
				Debug.LogError("对话还未关闭，强制关闭。");
				Close();
			}
			// Unlike the small window and Open(int, ...), this path leaves m_eBigSmallType and
			// m_nTaskId at their earlier values.
			m_aTalkGroupData = new TalkGroupData();
			m_aTalkGroupData.dialogList = nTalkData;
			m_Action = aAction;
			Open ();
		}
			
		public override void DesignerLoadFinish ()
		{
			base.DesignerLoadFinish ();
		}


		public void Open(int nTaskId,E_TalkType eType,Action aAction = null, DelegateTalkEnd dlTalkEnd = null)
		{
			if(IsShowing)
			{
				Close();
			}
			TimeCallBack.StopAllSelf(this);
			m_eBigSmallType = E_BigSmallPanel.BigPanel;
			m_nTaskId = nTaskId;
			m_Action = aAction;
			
			TaskTemplate aTaskData = null;
			// TryGetValue leaves aTaskData null for an unknown id, which selects the else branch
			// below.
			AData<TaskTemplate>.Dict.TryGetValue(nTaskId,out aTaskData);
			if(null != aTaskData)
			{	
				// The talk type is set only when the task exists, the end delegate only when the
				// dialogue opens.
				m_eTalkType = eType;
				// Accept and Submit use the stored TalkGroupData only when the trigger or success
				// type is NPC_RECEIVE. Any return in this switch leaves the window closed, with
				// EventTalkEnd still holding its earlier delegate.
				switch(eType)
				{
				case E_TalkType.Accept:
					if(null == aTaskData.triggerCondData)
						return;
					if(null == aTaskData.triggerCondData.triggerTypeData)
						return;
					if(aTaskData.triggerCondData.triggerTypeData.eTaskTriggerType!=E_TaskTriggerType.NPC_RECEIVE)
						return;
					m_aTalkGroupData = aTaskData.triggerCondData.triggerTypeData.talkData;
					if(null == m_aTalkGroupData)
						return;
					break;

				case E_TalkType.Submit:
					if(null == aTaskData.successCondData)
						return;
					if(null == aTaskData.successCondData.successType)
						return;
					if(aTaskData.successCondData.successType.eSuccessType!=E_TaskSuccessType.NPC_RECEIVE)
						return;
					m_aTalkGroupData = aTaskData.successCondData.successType.talkData;
					if(null == m_aTalkGroupData)
						return;
					break;
				// The event cases wrap the task's dialogue array in a fresh TalkGroupData instead
				// of using a stored group.
				case E_TalkType.EventTrigger:
					if(null == aTaskData.triggerEventData.storyContentList)
						return;
					m_aTalkGroupData = new TalkGroupData();
					m_aTalkGroupData.dialogList = aTaskData.triggerEventData.storyContentList;
					break;
				case E_TalkType.EventSuccess:
					if(null == aTaskData.successEventData.talkContentList)
						return;
					m_aTalkGroupData = new TalkGroupData();
					m_aTalkGroupData.dialogList = aTaskData.successEventData.talkContentList;
					break;
				case E_TalkType.EventFail:
					if(null == aTaskData.failEventData.talkContentList)
						return;
					m_aTalkGroupData = new TalkGroupData();
					m_aTalkGroupData.dialogList = aTaskData.failEventData.talkContentList;
					break;
				}
				EventTalkEnd = dlTalkEnd;
				Open();
			}
			else
			{
				// For an unknown task the callback runs right away instead of after a dialogue,
				// and nothing opens.
				if(null != m_Action)
				{
					m_Action();
				}
				Debug.LogError("aTaskData=null,nTaskId:"+nTaskId);
			}

		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI ;
		}
		public UiNpcTalkBigLogic (CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		
		public override int GetUIGroup()
		{
			// Bitwise OR adds bits 4 and 16 to the base group; for example, a base of 1 gives 21.
			return 20|base.GetUIGroup();
		}

		public override void Close ()
		{
			m_aMoudlePlay.NpcTalkBlockerLogic.Open();
			base.Close ();
		}
	}

}
