/*
 * Drives one answer option of a quiz. InitData fills it from an AnswerData, hides the correct,
 * wrong and selected markers, hooks the button and replays the entry tween. A click goes through
 * the UIAnswerLogic only while its BAnswering flag is set: the panel subscribes to AnserResult,
 * sends the question id and answer id, marks itself selected and clears the flag. When the logic
 * raises AnserResult, the panel shows its correct or wrong marker and unsubscribes.
 * ShowCorrectAnswer lets the caller reveal the right option separately.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UIAnswerItemPanel : NGUIPanelBase
    {
        [HeaderAttribute("回答问题的按钮")]
        [SerializeField]
        GameObject m_AnswerQuestionBtn;
        [HeaderAttribute("答案的描述")]
        [SerializeField]
        UILabel m_AnswerDescription;
        [HeaderAttribute("正确答案")]
        [SerializeField]
        GameObject m_CorrectAnswerObj;
        [HeaderAttribute("错误答案")]
        [SerializeField]
        GameObject m_WrongAnswerObj;
        [HeaderAttribute("选中")]
        [SerializeField]
        GameObject m_SelectObj;
        [HeaderAttribute("详细信息")]
        [SerializeField]
        GameObject m_DetailObj;
        [HeaderAttribute("动画")]
        [SerializeField]
        UITweener m_uiTween;

        public AnswerData AnswerData;
        UIAnswerLogic AnswerLogic;

        public override void Init()
        {
            // The cast yields null if UiLogic is of another type, and OnClickAnswer dereferences
            // AnswerLogic, so this panel has to be hosted by a UIAnswerLogic.
            AnswerLogic = UiLogic as UIAnswerLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }

        public void InitData(AnswerData vAnswer)
        {
            // A null answer, or a description of exactly "0", hides the detail node and returns
            // before AnswerData is assigned, so the previously stored answer, text and click
            // handler stay as they were.
            if (vAnswer == null)
            {
                if (m_DetailObj != null) 
                {
                    CommonDesigner.SetObjectVisable(m_DetailObj, false);
                }

                return;
            }
            if (vAnswer.Description == "0")
            {
                CommonDesigner.SetObjectVisable(m_DetailObj, false);

                return;
            }
            else
            {
                if (m_DetailObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_DetailObj, true);
                }
            }

            AnswerData = vAnswer;

            m_AnswerDescription.text = AnswerData.Description;

            CommonDesigner.SetObjectVisable(m_CorrectAnswerObj, false);
            CommonDesigner.SetObjectVisable(m_WrongAnswerObj, false);
            CommonDesigner.SetObjectVisable(m_SelectObj, false);

            ToolsForUI.AddClickEvent(m_AnswerQuestionBtn, OnClickAnswer);

            //选项播放动画
            if (m_uiTween != null)
            {
                // Rewinding first makes the tween replay from its start each time the option is
                // filled, instead of staying at its end state.
                m_uiTween.ResetToBeginning();
                m_uiTween.PlayForward();
            }
        }

        public void ShowCorrectAnswer()
        {
            if (AnswerData == null)
            {
                return;
            }

            // Only a correct option shows a marker here; wrong options stay unmarked.
            if (AnswerData.BCorrect)
            {
                CommonDesigner.SetObjectVisable(m_CorrectAnswerObj, true);
            }
        }


        void UpdateAnswerResult(bool bResult)
        {
            // The marker follows this option's own BCorrect; the bResult argument is not read.
            if (AnswerData.BCorrect)
            {
                CommonDesigner.SetObjectVisable(m_CorrectAnswerObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_WrongAnswerObj, true);
            }

            // Unsubscribing makes the handler one-shot, pairing with the subscription made in
            // OnClickAnswer for a single answer.
            AnswerLogic.AnserResult -= UpdateAnswerResult;
        }
        void OnClickAnswer(GameObject go)
        {
            if (!AnswerLogic.BAnswering)
            {
                return;
            }

            // Subscribing before the answer is sent puts the handler in place before any result
            // for it can be raised.
            AnswerLogic.AnserResult += UpdateAnswerResult;

            AnswerLogic.AnswerUpMsg(AnswerLogic.ServerAnswerData.CurrentQuestionData.iId, AnswerData.AnswerId);

            CommonDesigner.SetObjectVisable(m_SelectObj, true);

            // Clearing the flag makes later clicks return at the check above until the logic sets
            // BAnswering again, so one answer goes up per question.
            AnswerLogic.BAnswering = false;
        }
    }
}
