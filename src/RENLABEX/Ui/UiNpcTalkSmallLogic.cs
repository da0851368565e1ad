/*
 * Shows the small real-time NPC dialogue window, filled from a raw TalkData array or from a task
 * template's dialogue picked by task id and talk type. The task path follows the large window's
 * rules, but this class never touches the talk blocker. It also clears EventTalkEnd before
 * choosing the dialogue, so an early return leaves no end delegate set. Both entry points mark the
 * panel as SmallPanel before Open adds this window's prefab and the shared button resource.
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

	public class UiNpcTalkSmallLogic:UiNpcTalkLogic
	{
		private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue_RealTimeWindow/ui_TaskDialogue_RealTimeWindow.prefab";
		public override void Open()
		{
			AddNeedResources(const_strDesignerPath,TUiResourceType.EUi,false);
			AddNeedResources(const_strOpBtnPath,TUiResourceType.EPanel,false);
			base.Open ();
		}
		
		public void BossOpen(TalkData[] nTalkData,Action aAction)
		{
			// An already showing dialogue is logged as an error and closed before the new talk
			// data replaces it.
			if(IsShowing)
			{
				Debug.LogError("对话还未关闭，强制关闭。");
				Close();
			}
			m_eBigSmallType = E_BigSmallPanel.SmallPanel;
			m_aTalkGroupData = new TalkGroupData();
			m_aTalkGroupData.dialogList = nTalkData;
			m_Action = aAction;
			Open ();
		}

		public void Open(int nTaskId,E_TalkType eType,Action aAction = null, DelegateTalkEnd dlTalkEnd = null)
		{
			if(IsShowing)
			{
				Close();
			}
			TimeCallBack.StopAllSelf(this);
			m_eBigSmallType = E_BigSmallPanel.SmallPanel;
			m_nTaskId = nTaskId;
			m_Action = aAction;
			
			TaskTemplate aTaskData = null;
			AData<TaskTemplate>.Dict.TryGetValue(nTaskId,out aTaskData);
			if(null != aTaskData)
			{	
				// Cleared first so that any early return below leaves no delegate from an earlier
				// dialogue.
				EventTalkEnd = null;
				m_eTalkType = eType;
				switch(eType)
				{
				// Each return in this switch leaves the window closed, even though m_Action,
				// m_nTaskId and m_eTalkType are already set.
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
				// For an unknown task the callback runs at once and nothing opens.
				if(null != m_Action)
				{
					m_Action();
				}
				Debug.LogError("aTaskData=null,nTaskId:"+nTaskId);
			}
			
		}

		public override E_UIWindow_Level UIWindowLevel ()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI ;
		}
		public UiNpcTalkSmallLogic (CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		
		public override int GetUIGroup()
		{
			// Bitwise OR adds bit 4 to the base group: a base of 1 gives 5, and a base that
			// already holds 4 is unchanged.
			return 4|base.GetUIGroup();
		}
	}

}
