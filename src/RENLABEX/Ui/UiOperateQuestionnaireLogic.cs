/*
 * Steps a player through a questionnaire held by the operate-activity logic, one question at a
 * time. Open picks the first uncommitted question, or the last one when all are committed.
 * NextQuestion checks that the answer can be committed, sends it, and only in the commit-success
 * callback advances the index, then fires EventRefreshQuestion or, past the last question,
 * EventFinishUI. Close first fires EventSaveNarrate, then resets the index and question and clears
 * the refresh and finish callbacks.
 */
using System;
using System.Linq;
using LiteCommon;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;
using static RENLABEX.Game.CLogicOperateActivity;


namespace RENLABEX.Ui
{
    public class UiOperateQuestionnaireLogic : BomberUiLogicBase
    {
        public const string strUiPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_QuestionnaireWindow/ui_QuestionnaireWindow.prefab";
        public const string const_strOptionItemPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_QuestionnaireWindow/Choice_itemSelectModel.prefab";
        
        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// 调查问卷数据
        /// </summary>
        public CQuestionnaireInfo QuestionnaireInfo
        {
            get
            {
                return MoudlePlay.LogicOperateActivity.QuestionnaireInfo;
            }
        }

        private CQuestionInfo m_curQuestionInfo = null;
        /// <summary>
        /// 当前问题数据 
        /// </summary>
        public CQuestionInfo CurQuestionInfo
        {
            get
            {
                return m_curQuestionInfo;
            }
        }

        /// <summary>
        /// -1 means no question is selected; Close sets it back to -1.
        /// </summary>
        private int m_curQuestionIndex = -1;
        /// <summary>
        /// 当前问题的索引
        /// </summary>
        public int CurQuestionIndex
        {
            get
            {
                return m_curQuestionIndex;
            }
        }

        /// <summary>
        /// 刷新当前问题界面回调
        /// </summary>
        public Action EventRefreshQuestion;

        /// <summary>
        /// Fired instead of a refresh when a commit succeeds on the last question.
        /// </summary>
        public Action EventFinishUI;

        /// <summary>
        /// Invoked at the start of Close; unlike the other two callbacks it is not cleared there.
        /// </summary>
        public Action EventSaveNarrate;

        public UiOperateQuestionnaireLogic(CMoudlePlay aMoudlePlay)
            : base()
        {
            MoudlePlay = aMoudlePlay;
        }
        
        public override void Open()
        {
            // Reopening while shown closes first, which fires the save callback and resets the
            // current question.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strOptionItemPanel, TUiResourceType.EPanel, false);
            // Chosen before base.Open is called, so CurQuestionInfo is already set when the window
            // starts opening.
            GetCurQuestion();
            base.Open();
        }

        public override void Close()
        {
            if (EventSaveNarrate != null)
            {
                EventSaveNarrate();
            }
            m_curQuestionIndex = -1;
            m_curQuestionInfo = null;
            EventRefreshQuestion = null;
            EventFinishUI = null;
            base.Close();
        }

        /// <summary>
        /// With three questions where only the first is committed, index 1 is chosen; if all three
        /// are committed, the default index 2 stays.
        /// </summary>
        private void GetCurQuestion()
        {
            //默认为最后一题
            m_curQuestionIndex = QuestionnaireInfo.LtQuestion.Count - 1;
            for (int i = 0; i < QuestionnaireInfo.LtQuestion.Count; i++)
            {
                if (!QuestionnaireInfo.LtQuestion[i].IsCommit)
                {
                    m_curQuestionIndex = i;
                    break;
                }
            }

            m_curQuestionInfo = QuestionnaireInfo.LtQuestion[m_curQuestionIndex];
            if (m_curQuestionInfo == null)
            {
                BLog.E("找不到未提交的问题数据");
            }
    
        }

        public void NextQuestion()
        {

            // Each question type has its own notice text ID when CanCommit fails, and then nothing
            // is sent; other types go straight to the commit.
            switch(CurQuestionInfo.e_QuestionType)
            {
                case E_QuestionType.SingleChoice:
                    if(!CurQuestionInfo.CanCommit())
                    {
                        MoudlePlay.ShowNotice(90176233);
                        return;
                    }
                    break;
                case E_QuestionType.MutipleChoice:
                     if(!CurQuestionInfo.CanCommit())
                     {
                         MoudlePlay.ShowNotice(90176235);
                         return;
                     }
                    break;
                case E_QuestionType.Narrate:
                     if(!CurQuestionInfo.CanCommit())
                     {
                         MoudlePlay.ShowNotice(90176236);
                         return;
                     }
                    break;
                default:
                    break;
            }

            // Removing before adding keeps a single subscription, so a second click before the
            // server answers does not register the handler twice.
            MoudlePlay.LogicOperateActivity.EventCommitSuccess -= NextQuestionCallBack;
            MoudlePlay.LogicOperateActivity.EventCommitSuccess += NextQuestionCallBack;
            MoudlePlay.LogicOperateActivity.CommitAnswer(m_curQuestionInfo);

        }

        private void NextQuestionCallBack()
        {
            // Unsubscribing first means only the success that follows a NextQuestion call moves
            // the index.
            MoudlePlay.LogicOperateActivity.EventCommitSuccess -= NextQuestionCallBack;
            m_curQuestionIndex++;
            // Past the last question the current question stays as it was and no refresh is fired.
            if (m_curQuestionIndex < QuestionnaireInfo.LtQuestion.Count)
            {
                m_curQuestionInfo = QuestionnaireInfo.LtQuestion[m_curQuestionIndex];
            }
            else
            {
                //最后一题
                if (EventFinishUI != null)
                {
                    EventFinishUI();
                }
                return;
            }

            if (EventRefreshQuestion != null)
            {
                EventRefreshQuestion();
            }

        }

        /// <summary>
        /// Moves back one question without committing anything, then refreshes the view.
        /// </summary>
        public void PreviousQuestion()
        {
            m_curQuestionIndex--;
            if (m_curQuestionIndex < QuestionnaireInfo.LtQuestion.Count)
            {
                m_curQuestionInfo = QuestionnaireInfo.LtQuestion[m_curQuestionIndex];
            }

            if (EventRefreshQuestion != null)
            {
                EventRefreshQuestion();
            }
        }

        public bool IsChoiceQuestion()
        {
            bool bRet = false;
            if (m_curQuestionInfo == null)
            {
                return bRet;
            }

            bRet = (m_curQuestionInfo.e_QuestionType == E_QuestionType.SingleChoice || m_curQuestionInfo.e_QuestionType == E_QuestionType.MutipleChoice);

            return bRet;
        }

        /// <summary>
        /// Counts chosen options against LimitMax; with LimitMax 2, two chosen options return true
        /// and one returns false. With no current question it returns false.
        /// </summary>
        public bool IsMaxAnswer()
        {
		    if (CurQuestionInfo == null)
		    {
			    return false;
		    }
		    int nSelect = 0;
		    for (int i = 0; i < CurQuestionInfo.LtOption.Count; i++)
		    {
			    if (CurQuestionInfo.LtOption[i].Choice)
			    {
				    nSelect++;
			    }
		    }
		    if (nSelect >= CurQuestionInfo.LimitMax)
		    {
			    return true;
		    }
		    return false;
        }
    }
}
