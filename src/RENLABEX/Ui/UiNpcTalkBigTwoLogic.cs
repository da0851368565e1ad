/*
 * Drives the large-panel story dialogue window. It builds a list of dialogue lines, either from a
 * task template chosen by talk type or from an array passed in directly. It stores that list in
 * m_aTalkGroupData together with a completion action, then opens the window. Open() queues the
 * window prefab and the inherited option-button panel before handing over to the base class. The
 * task overload first closes any showing instance and cancels timers bound to this object. When
 * the task id is unknown, it runs the completion action at once instead of opening.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用于剧情的对话界面
/// </summary>
namespace RENLABEX.Ui
{
    //大单对话
    public class UiNpcTalkBigTwoLogic : UiNpcTalkLogic
    {
        /// <summary>
        /// Window prefab for this dialogue; Open registers it as the EUi resource, while the
        /// option-button panel path comes from the base class.
        /// </summary>
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskStoryDialogue/ui_TaskStoryDialogue_Window.prefab";

        /// <summary>
        /// Only stores the module; the talk data is supplied later by BossOpen or by Open(int,
        /// ...).
        /// </summary>
        public UiNpcTalkBigTwoLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Both resources are queued ahead of base.Open, so the window and its option-button
            // panel are requested together.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strOpBtnPath, TUiResourceType.EPanel);
            base.Open();
        }
        /// <summary>
        /// Plays an arbitrary array of lines, wrapped in a fresh TalkGroupData, with no task
        /// lookup; a dialogue that is already showing is logged and closed first. It does not touch
        /// EventTalkEnd, the task id or pending timers, so those keep whatever an earlier call
        /// left.
        /// </summary>
        public void BossOpen(TalkData[] nTalkData, Action aAction)
        {
            if (IsShowing)
            {
                Debug.LogError("对话还未关闭，强制关闭。");
                Close();
            }
            m_aTalkGroupData = new TalkGroupData();
            m_aTalkGroupData.dialogList = nTalkData;
            m_Action = aAction;
            Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public void Open(int nTaskId, E_TalkType eType, Action aAction = null, DelegateTalkEnd dlTalkEnd = null)
        {
            if (IsShowing)
            {
                Close();
            }
            // Cancels time callbacks registered for this instance, so a timer started by the
            // previous dialogue does not fire into the new one.
            TimeCallBack.StopAllSelf(this);
            m_eBigSmallType = E_BigSmallPanel.BigPanel;
            m_nTaskId = nTaskId;
            m_Action = aAction;
            aTaskData = null;
            // A miss leaves aTaskData null, which routes to the else branch below.
            AData<TaskTemplate>.Dict.TryGetValue(nTaskId, out aTaskData);
            if (aTaskData != null)
            {
                m_eTalkType = eType;

                // Each case takes the lines from a different part of the template. Accept and
                // Submit use a prepared group and require the trigger or success type to be
                // NPC_RECEIVE; the event cases wrap a raw content array. Any missing link returns
                // without opening and without running m_Action, which stays stored. A talk type
                // not listed keeps the previous m_aTalkGroupData and still opens.
                switch (eType)
                {
                    case E_TalkType.Accept:
                        if (aTaskData.triggerCondData == null)
                            return;
                        if (aTaskData.triggerCondData.triggerTypeData == null)
                            return;
                        if (aTaskData.triggerCondData.triggerTypeData.eTaskTriggerType != Data.E_TaskTriggerType.NPC_RECEIVE)
                            return;
                        m_aTalkGroupData = aTaskData.triggerCondData.triggerTypeData.talkData;
                        if (m_aTalkGroupData == null)
                            return;
                        break;
                    case E_TalkType.Submit:
                        if (aTaskData.successCondData == null)
                            return;
                        if (aTaskData.successCondData.successType == null)
                            return;
                        if (aTaskData.successCondData.successType.eSuccessType != RENLABEX.Data.E_TaskSuccessType.NPC_RECEIVE)
                            return;
                        m_aTalkGroupData = aTaskData.successCondData.successType.talkData;
                        if (m_aTalkGroupData == null)
                            return;
                        break;
                    case E_TalkType.EventTrigger:
                        if (aTaskData.triggerEventData.storyContentList == null)
                            return;
                        m_aTalkGroupData = new TalkGroupData();
                        m_aTalkGroupData.dialogList = aTaskData.triggerEventData.storyContentList;
                        break;
                    case E_TalkType.EventSuccess:
                        if (aTaskData.successEventData.talkContentList == null)
                            return;
                        m_aTalkGroupData = new TalkGroupData();
                        m_aTalkGroupData.dialogList = aTaskData.successEventData.talkContentList;
                        break;
                    case E_TalkType.EventFail:
                        if (aTaskData.failEventData.talkContentList == null)
                            return;
                        m_aTalkGroupData = new TalkGroupData();
                        m_aTalkGroupData.dialogList = aTaskData.failEventData.talkContentList;
                        break;
                }
                // Set only after a group is chosen, so an early return above leaves the previous
                // handler in place.
                EventTalkEnd = dlTalkEnd;
                Open();
            }
            else
            {
                // With no template there is nothing to show, so the completion action runs at once
                // to let the caller's flow continue.
                if (m_Action != null)
                {
                    m_Action();
                }
                Debug.LogError("aTaskData=null,nTaskId:" + nTaskId);
            }
        }



        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            // Shown on the pop-up window layer.
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override int GetUIGroup()
        {
            // Adds the NotCross flag to whatever groups the base class reports.
            return (int)E_UIGroup.NotCross | base.GetUIGroup();
        }
    }
}
