/*
 * Runs the questionnaire window in two stages. While questions remain, mTrsQues shows the current
 * question, the cumulative rewards and the option rows. Once InitQuestion reports none left,
 * mTrsQun is shown with a UiQuestionnaireFinishPanel loaded under it. InitView makes that choice
 * and is rerun on Init and on messages 225 and 226. Option rows are filled by OnSetupQuestion from
 * CurrAnswers and report toggle changes back through ChangeAnswerState, which keeps a single
 * choice exclusive and caps multiple choice at the question's AnswersCount.
 */
using UnityEngine;
using RENLABEX.Engine;
using LiteExtra;
using RENLABEX.Data;
using System;

namespace RENLABEX.Ui
{
    public class UiQuestionnaireDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("标题[第X/X题]")] private UILabel mTitle;
        [SerializeField][Header("题目内容")] private UILabel mContent;
        [SerializeField][Header("题目类型")] private UILabel mType;
        [SerializeField][Header("题目选项列表")] private UITable mQuesList;
        [SerializeField][Header("累计奖励1 ICON")] private UISprite mReward1Sp;
        [SerializeField][Header("累计奖励2 ICON")] private UISprite mReward2Sp;
        [SerializeField][Header("累计奖励1")] private UILabel mReward1;
        [SerializeField][Header("累计奖励2")] private UILabel mReward2;
        [SerializeField][Header("下一题")] private UIButton mNextQues;

        [SerializeField][Header("问卷阶段总节点")] private Transform mTrsQues;
        [SerializeField][Header("加群阶段总结点")] private Transform mTrsQun;

        /// <summary>
        /// Set from UiLogic in Init and cleared in Release; InitView, OnSetupQuestion and
        /// ChangeAnswerState read ServerAnswerData through it.
        /// </summary>
        private UiQuestionnaireLogic _logic;
        /// <summary>
        /// Option row panels indexed like CurrAnswers; ChangeAnswerState resets their toggles by
        /// that same index.
        /// </summary>
        private System.Collections.Generic.List<UiQuestionnaireItemPanel> _answers;

        /// <summary>
        /// The loaded finish panel, or null while the question stage is shown.
        /// </summary>
        private UiQuestionnaireFinishPanel _finish;

        public override void Init()
        {
            base.Init();

            if (mNextQues != null)
            {
                AddClickEvent(mNextQues.gameObject, OnClickNext);
            }

            // Both messages rebuild the view, so new server data redraws either the question stage
            // or the finish stage.
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(
                225, OnRecv);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(
                226, OnInitQues);


            _logic = UiLogic as UiQuestionnaireLogic;

            // Without a UiQuestionnaireLogic the view is not built, since InitView reads
            // ServerAnswerData through _logic.
            if (_logic != null)
            {
                InitView();
            }
        }



        public override void Release()
        {
            // Callbacks are removed before the finish panel and _logic are cleared, so no later
            // message calls InitView once _logic is gone.
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(225, OnRecv);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(226, OnInitQues);

            ClearQunGo();

            _logic = null;

            base.Release();
        }

        private void ClearQunGo()
        {
            // Detaching UiLogic, releasing the panel and removing its GameObject through the logic
            // that added it leaves no finish panel behind; when _finish is already null the call
            // does nothing.
            if (_finish != null)
            {
                _finish.UiLogic = null;
                _finish.Release();

                UiLogic.RemovePanel(_finish.gameObject);

                _finish = null;
            }
        }

        private void AppendQunGo()
        {
            // The prefab is added under mTrsQun so that it appears inside the finish stage node.
            var go = UiLogic.AddPanelWithPath(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_QuestionnaireWindow/Questionnaire_ResultModel.prefab", 
                mTrsQun);
            if (go != null)
            {
                var trans = go.transform;
                // Resetting the transform places the instance at its parent's origin with unit
                // scale.
                trans.localPosition = Vector3.zero;
                trans.localScale = Vector3.one;

                _finish = go.GetComponent<UiQuestionnaireFinishPanel>();
                // UiLogic is assigned before Init because the panel's Init casts it into its own
                // _logic, and Setup returns early while that is null, so Setup has to follow Init.
                _finish.UiLogic = UiLogic;
                _finish.Init();
                _finish.Setup();
            }
        }

        private void InitView()
        {
            // Any earlier finish panel is removed first, so repeated rebuilds never stack two of
            // them under mTrsQun.
            ClearQunGo();

            // True keeps the question stage; false switches to the finish stage and loads the
            // finish panel.
            if (InitQuestion())
            {
                if (mTrsQues != null)
                {
                    mTrsQues.gameObject.SetActive(true);
                }

                if (mTrsQun != null)
                {
                    mTrsQun.gameObject.SetActive(false);
                }
            }
            else
            {
                if (mTrsQues != null)
                {
                    mTrsQues.gameObject.SetActive(false);
                }
                if (mTrsQun != null)
                {
                    mTrsQun.gameObject.SetActive(true);
                }

                AppendQunGo();
            }
        }

        /// <summary>
        /// Fill callback for each option row slot. Slots past the end of CurrAnswers get null data,
        /// which makes the row hide itself; for example, with 3 answers and 8 slots, indices 3 to 7
        /// are hidden.
        /// </summary>
        void OnSetupQuestion(UiQuestionnaireItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                AnswerData data = null;
                if (nIndex < _logic.ServerAnswerData.CurrAnswers.Count)
                {
                    data = _logic.ServerAnswerData.CurrAnswers[nIndex];
                }

                // AnswersCount above 1 marks a multiple-choice question, and the row then shows
                // its multi-select image.
                bool mult = _logic.ServerAnswerData.CurrentQuestionData.AnswersCount > 1;

                aPanel.Setup(this, data, mult);
            }
        }

        /// <summary>
        /// 整理问卷的信息到界面
        /// </summary>
        private bool InitQuestion()
        {
            // Returns false when QuestionStep is past the last question id or CurrentQuestionData
            // is null. With no server data or no id list it fills nothing but still returns true.
            // Example: with 5 ids and QuestionStep 5, 5 > 4, so the finish stage opens.
            AnswerServerData aServerAnswerData = _logic.ServerAnswerData;
            if (aServerAnswerData != null && aServerAnswerData.QuestionIdsList != null)
            {
                if (aServerAnswerData.QuestionStep > aServerAnswerData.QuestionIdsList.Count - 1)
                {
                    return false;
                }

                QuestionData aQuesData = aServerAnswerData.CurrentQuestionData;
                if (aQuesData != null)
                {
                    if (mReward1 != null)
                    {
                        // Reward slots 0 and 1 show totals and icons; an icon is set only when
                        // GetRewardByIdx returns a reward.
                        mReward1.text = aServerAnswerData.RewardTotalByIdx(0).ToString();
                    }
                    if (mReward2 != null)
                    {
                        mReward2.text = aServerAnswerData.RewardTotalByIdx(1).ToString();
                    }
                    if (mReward1Sp != null)
                    {
                        IdAndIntValue aReward = aServerAnswerData.GetRewardByIdx(0);
                        if (aReward != null)
                        {
                            SetIcon(mReward1Sp, aReward.nID);
                        }
                    }
                    if (mReward2Sp != null)
                    {
                        IdAndIntValue aReward = aServerAnswerData.GetRewardByIdx(1);
                        if (aReward != null)
                        {
                            SetIcon(mReward2Sp, aReward.nID);
                        }
                    }

                    if (mType != null)
                    {
                        // The type label is chosen by the same AnswersCount > 1 rule that the rows
                        // and ChangeAnswerState use.
                        if (aQuesData.AnswersCount > 1)
                        {
                            mType.text = CTools.GetTextByStrID(90098177);
                        }
                        else
                        {
                            mType.text = CTools.GetTextByStrID(90098176);
                        }
                    }

                    if (mTitle != null && aServerAnswerData.QuestionIdsList != null && aServerAnswerData.QuestionIdsList.Count > 0)
                    {
                        string stuff = CTools.GetTextByStrID(90098164);
                        if (!string.IsNullOrEmpty(stuff))
                        {
                            // QuestionStep is zero-based, so step 2 of 5 is passed to the title
                            // format as 3 and 5.
                            mTitle.text = string.Format(stuff, aServerAnswerData.QuestionStep + 1, aServerAnswerData.QuestionIdsList.Count);
                        }
                    }

                    if (mContent != null)
                    {
                        mContent.text = aQuesData.QuestionDes;
                    }

                    // Each call passes the row count 8 and OnSetupQuestion, which fills the row at
                    // each index from CurrAnswers.
                    for (int i = 0; i < 8; i++)
                    {
                        ToolsForUI.AddPanelList(ref _answers, UiLogic, 8, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_QuestionnaireWindow/Questionnaire_OptionsModel.prefab", 
                            mQuesList.transform, OnSetupQuestion);
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private void OnInitQues(Delegram delegram)
        {
            if (_logic != null)
            {
                InitView();
            }
        } 

        private void OnRecv(Delegram delegram)
        {
            InitView();
        }
    
        private void OnClickNext(GameObject go)
        {
            _logic.GoNext();
        }

        /// <summary>
        /// 修改内容
        /// </summary>
        public bool ChangeAnswerState(bool select, int id)
        {
            // Called by option rows when their toggle changes; returning false tells the row to
            // switch its toggle back off.
            bool mult = _logic.ServerAnswerData.CurrentQuestionData.AnswersCount > 1;
            var answers = _logic.ServerAnswerData.CurrAnswers;
            if (mult)
            {
                // pAns becomes the entry with the given id, and count is how many entries were
                // selected before this change.
                AnswerData pAns = null;
                int count = 0;
                if (answers != null)
                {
                    for (int i = 0; i < answers.Count; i++)
                    {
                        if (answers[i] != null)
                        {
                            if (answers[i].AnswerId == id)
                            {
                                pAns = answers[i];
                            }

                            if (answers[i].BSelected)
                            {
                                ++count;
                            }
                        }
                    }
                }

                // Only new selections are capped; deselecting goes through. Example: with
                // AnswersCount 3 and three selected, a fourth select is rejected, but unselecting
                // any of the three is accepted.
                if (select && count >= _logic.ServerAnswerData.CurrentQuestionData.AnswersCount)
                {
                    return false;
                }

                pAns.BSelected = select;

                return true;
            }


            // Single choice walks rows and answers by index and stops at the first missing answer.
            // It selects the matching id and clears every other selected entry, both in the data
            // and in that row's toggle.
            for (int i = 0; i < _answers.Count; i++)
            {
                if (i > answers.Count - 1 || answers[i] == null)
                {
                    break;
                }

                if (answers[i] != null)
                {
                    if (answers[i].AnswerId == id)
                    {
                        answers[i].BSelected = select;
                    }
                    else
                    {
                        if (answers[i].BSelected)
                        {
                            // The data flag is cleared before the toggle is reset, so any toggle
                            // change that calls back into this method finds the entry already
                            // unselected.
                            answers[i].BSelected = false;
                            _answers[i].SetToggleValue(false);
                        }
                    }
                }
            }

            return true;
        }
    }
}
