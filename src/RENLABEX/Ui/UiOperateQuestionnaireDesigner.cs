/*
 * Drives a questionnaire window in two phases: a start screen that lists reward items, then a view
 * that shows one question at a time. Init subscribes to three events on the
 * UiOperateQuestionnaireLogic, so the logic can ask for a question redraw, the finish view or a
 * save of the typed answer. RefreshUI picks the phase from QuestionnaireInfo.BStartAnswer.
 * SetQuestionUI redraws the rewards, navigation buttons and header for CurQuestionIndex, then
 * builds either pooled choice panels or the text input. Each choice panel reports clicks back
 * through SelectOptionCallBack, which enforces single-choice exclusivity and the multi-choice
 * limit.
 */
namespace RENLABEX.Ui
{
    using System;
    using System.Collections.Generic;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiOperateQuestionnaireDesigner : NGUIDesignerBase
    {
        #region Field

        [SerializeField]
        [Header("问卷主界面根结点")]
        private GameObject m_uiRootMain = null;

        [SerializeField]
        [Header("主界面的普通奖励列表")]
        private UiCommonSmallItemPanel[] m_arrMainUiReward = null;

        [SerializeField]
        [Header("主界面的稀有奖励列表")]
        private UiCommonSmallItemPanel[] m_arrMainUiRareReward = null;

        [SerializeField]
        [Header("主界面奖励列表刷新table")]
        private UITable m_uiMainRewardTable = null;

        [SerializeField]
        [Header("开始答题按钮")]
        private GameObject m_uiBtnStartAnswer = null;

        [SerializeField]
        [Header("答题界面根节点")]
        private GameObject m_uiQuestionnaireRoot = null;

        [SerializeField]
        [Header("普通奖励列表")]
        private UiCommonSmallItemPanel[] m_arrNormalReward = null;

        [SerializeField]
        [Header("稀有奖励列表")]
        private UiCommonSmallItemPanel[] m_arrRareReward = null;

        [SerializeField]
        [Header("答题界面普通奖励列表刷新table")]
        private UITable m_uiNormalRewardTable = null;

        [SerializeField]
        [Header("答题界面稀有奖励列表刷新table")]
        private UITable m_uiRareRewardTable = null;

        [SerializeField]
        [Header("顶部问题描述部分根结点（完成答题后隐藏）")]
        private GameObject m_uiAnswerHeadRoot = null;

        [SerializeField]
        [Header("题目标题 （第n题）")]
        private UILabel m_uiQuestionTitleL = null;

        [SerializeField]
        [Header("题目类型 （单选题 多选题..）")]
        private UILabel m_uiQuestionTypeL = null;

        [SerializeField]
        [Header("题目描述")]
        private UILabel m_uiQuestionDesL = null;

        [SerializeField]
        [Header("选择题界面根节点")]
        private GameObject m_uiSelectQuestionRoot = null;

        [SerializeField]
        [Header("选择题选项scrollview")]
        private UIScrollView m_uiScrollSelectQuestion = null;

        [SerializeField]
        [Header("选择题选项的table")]
        private UITable m_uiSelectQuestionTable = null;

        [SerializeField]
        [Header("叙述题界面根结点")]
        private GameObject m_uiNarrateQuestionRoot = null;

        [SerializeField]
        [Header("叙述题Input")]
        private UIInput m_uiInputNarrateQuestion = null;

        [SerializeField]
        [Header("下一题按钮")]
        private GameObject m_uiBtnNextQuestion = null;

        [SerializeField]
        [Header("上一题按钮")]
        private GameObject m_uiBtnPreviousQuestion = null;

        [SerializeField]
        [Header("确认提交按钮")]
        private GameObject m_uiBtnCertain = null;

        [SerializeField]
        [Header("完成答题界面根结点")]
        private GameObject m_uiRootFinish = null;

        [SerializeField]
        [Header("确认完成答题")]
        private GameObject m_uiBtnCertainFinish = null;

        /// <summary>
        /// Set in Init by casting UiLogic, and every method below uses it after that.
        /// </summary>
        private UiOperateQuestionnaireLogic m_uiLogic = null;
        // 选项界面的实例
        private List<UiQuestionnaireChoiceItemPanel> m_ltChoiceItemPanel = null;

        #endregion Field

        #region MonoBehaviour

        #endregion MonoBehaviour

        #region BomberUiPanel

        public override void Init()
        {
            this.m_uiLogic = this.UiLogic as UiOperateQuestionnaireLogic;

            // Removing each handler before adding it keeps a repeated Init from attaching it
            // twice, which would redraw twice per event.
            this.m_uiLogic.EventRefreshQuestion -= SetQuestionUI;
            this.m_uiLogic.EventRefreshQuestion += SetQuestionUI;

            this.m_uiLogic.EventFinishUI -= SetFinishUI;
            this.m_uiLogic.EventFinishUI += SetFinishUI;

            this.m_uiLogic.EventSaveNarrate -= SaveCurNarrateAnswer;
            this.m_uiLogic.EventSaveNarrate += SaveCurNarrateAnswer;

            ToolsForUI.AddClickEvent(this.m_uiBtnNextQuestion, this.OnNextQuestionBtnClick);
            ToolsForUI.AddClickEvent(this.m_uiBtnPreviousQuestion, this.OnPreviousQuestionBtnClick);
            ToolsForUI.AddClickEvent(this.m_uiBtnCertain, this.OnCommitBtnClick);
            // Builds the first view from the current questionnaire state.
            RefreshUI();

            base.Init();
        }

        private void RefreshUI()
        {
            // Exactly one of the two roots is active, depending on whether answering has started.
            CTools.SetActive(this.m_uiRootMain, !this.m_uiLogic.QuestionnaireInfo.BStartAnswer);
            CTools.SetActive(this.m_uiQuestionnaireRoot, this.m_uiLogic.QuestionnaireInfo.BStartAnswer);

            if (this.m_uiLogic.QuestionnaireInfo.BStartAnswer)
            {
                this.SetQuestionUI();
            }
            else
            {
                this.SetReward(this.m_arrMainUiReward, this.m_uiLogic.QuestionnaireInfo.LtItemNormalReward);
                this.SetReward(this.m_arrMainUiRareReward, this.m_uiLogic.QuestionnaireInfo.LtItemRareReward);
                if (this.m_uiMainRewardTable != null)
                {
                    this.m_uiMainRewardTable.Reposition();
                }

                // The start button is wired only while the start screen is showing.
                ToolsForUI.AddClickEvent(this.m_uiBtnStartAnswer, this.OnStartAnswerBtnClick);
            }
        }

        /// <summary>
        /// Runs from RefreshUI and whenever the logic raises EventRefreshQuestion, for example
        /// after moving to the next or previous question.
        /// </summary>
        private void SetQuestionUI()
        {
            this.SetReward(this.m_arrNormalReward, this.m_uiLogic.QuestionnaireInfo.LtItemNormalReward);
            this.SetReward(this.m_arrRareReward, this.m_uiLogic.QuestionnaireInfo.LtItemRareReward, true);

            if (this.m_uiNormalRewardTable != null)
            {
                this.m_uiNormalRewardTable.Reposition();
            }
            if (this.m_uiRareRewardTable != null)
            {
                this.m_uiRareRewardTable.Reposition();
            }

            // For 5 questions, index 0 shows only Next, index 2 shows Next and Previous, and index
            // 4 shows Previous and the commit button. With a single question, index 0 shows only
            // commit.
            CTools.SetActive(this.m_uiBtnNextQuestion, this.m_uiLogic.CurQuestionIndex < this.m_uiLogic.QuestionnaireInfo.LtQuestion.Count - 1);
            CTools.SetActive(this.m_uiBtnPreviousQuestion, this.m_uiLogic.CurQuestionIndex > 0);
            CTools.SetActive(this.m_uiBtnCertain, this.m_uiLogic.CurQuestionIndex == this.m_uiLogic.QuestionnaireInfo.LtQuestion.Count - 1);

            // Shown again here because SetFinishUI hides it.
            CTools.SetActive(this.m_uiAnswerHeadRoot, true);
            CTools.SetActive(this.m_uiSelectQuestionRoot, this.m_uiLogic.IsChoiceQuestion());
            CTools.SetActive(this.m_uiNarrateQuestionRoot, !this.m_uiLogic.IsChoiceQuestion());

            if (this.m_uiQuestionTitleL != null)
            {
                // The question number is one-based, so index 2 of 5 passes 3 and 5 to the text
                // lookup.
                this.m_uiQuestionTitleL.text = CTools.GetTextByStrID(90176227, this.m_uiLogic.CurQuestionIndex + 1, this.m_uiLogic.QuestionnaireInfo.LtQuestion.Count);
            }
            if (this.m_uiQuestionTypeL != null)
            {
                this.m_uiQuestionTypeL.text = this.GetTextByQuestionType(this.m_uiLogic.CurQuestionInfo.e_QuestionType);
            }
            if (this.m_uiQuestionDesL != null)
            {
                this.m_uiQuestionDesL.text = this.m_uiLogic.CurQuestionInfo.QuestionDes;
            }

            if (this.m_uiLogic.IsChoiceQuestion())
            {
                this.SetChoiceQuestionUI();
            }
            else
            {
                this.SetNarrateQuectionUI();
            }
        }

        /// <summary>
        /// Pools option panels across questions. Every pooled panel is first released and hidden.
        /// The first LtOption.Count panels are then shown again and rebound. New panels come from
        /// the prefab only when the question has more options than the pool holds. With a pool of
        /// 4, a 3-option question reuses panels 0 to 2 and leaves panel 3 hidden, while a 6-option
        /// question reuses all 4 and adds 2.
        /// </summary>
        private void SetChoiceQuestionUI()
        {
            // Without the table there is nowhere to parent the rows, so no options are built.
            if (this.m_uiSelectQuestionTable != null)
            {
                if (this.m_ltChoiceItemPanel == null)
                {
                    this.m_ltChoiceItemPanel = new List<UiQuestionnaireChoiceItemPanel>();
                }
                for (int i = 0; i < this.m_ltChoiceItemPanel.Count; i++)
                {
                    this.m_ltChoiceItemPanel[i].Release();
                    CTools.SetActive(this.m_ltChoiceItemPanel[i].gameObject, false);
                }

                for (int i = 0; i < this.m_uiLogic.CurQuestionInfo.LtOption.Count; i++)
                {
                    UiQuestionnaireChoiceItemPanel uiItemPanel = null;
                    if (i < this.m_ltChoiceItemPanel.Count)
                    {
                        uiItemPanel = this.m_ltChoiceItemPanel[i];
                        CTools.SetActive(this.m_ltChoiceItemPanel[i].gameObject, true);
                    }
                    if (uiItemPanel == null)
                    {
                        var go = this.m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_QuestionnaireWindow/Choice_itemSelectModel.prefab", this.m_uiSelectQuestionTable.transform);
                        // A failed load stops the loop, so the remaining options are not built and
                        // the table is not repositioned.
                        if (go == null)
                        {
                            return;
                        }
                        uiItemPanel = go.GetComponent<UiQuestionnaireChoiceItemPanel>();
                        if (uiItemPanel == null)
                        {
                            // An instance without the panel component is removed right away rather
                            // than left under the table outside the pool.
                            this.UiLogic.RemovePanel(go);
                            return;
                        }
                        this.m_ltChoiceItemPanel.Add(uiItemPanel);
                    }
                    // Every panel, new or reused, gets the logic, the selection callback and its
                    // option data before it is used.
                    uiItemPanel.UiLogic = this.m_uiLogic;
                    uiItemPanel.EventSelectOption = this.SelectOptionCallBack;
                    uiItemPanel.SetUp(this.m_uiLogic.CurQuestionInfo.LtOption[i]);
                }

                // The table is laid out again after the set of active rows changes, and the scroll
                // view resets so a new question starts at its first option.
                this.m_uiSelectQuestionTable.Reposition();

                if (this.m_uiScrollSelectQuestion != null)
                {
                    this.m_uiScrollSelectQuestion.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Restores the saved NarrateAnswer into the input, so text typed earlier shows again when
        /// the player returns to this question.
        /// </summary>
        private void SetNarrateQuectionUI()
        {
            if (this.m_uiLogic.CurQuestionInfo == null)
            {
                return;
            }
            if (this.m_uiInputNarrateQuestion != null)
            {
                // For this question type, LimitMax caps the number of characters.
                // SelectOptionCallBack uses the same field to cap how many options a multi-choice
                // question may have selected.
                this.m_uiInputNarrateQuestion.characterLimit = this.m_uiLogic.CurQuestionInfo.LimitMax;
                this.m_uiInputNarrateQuestion.defaultText = CTools.GetTextByStrID(90176232);
                this.m_uiInputNarrateQuestion.validation = UIInput.Validation.None;
                this.m_uiInputNarrateQuestion.value = this.m_uiLogic.CurQuestionInfo.NarrateAnswer;
                this.m_uiInputNarrateQuestion.selectAllTextOnFocus = false;
            }
        }

        /// <summary>
        /// Raised by the logic through EventFinishUI. It hides the question parts and every
        /// navigation button and shows the finish root, while the questionnaire root stays active.
        /// </summary>
        private void SetFinishUI()
        {
            CTools.SetActive(this.m_uiRootFinish, true);

            CTools.SetActive(this.m_uiAnswerHeadRoot, false);
            CTools.SetActive(this.m_uiSelectQuestionRoot, false);
            CTools.SetActive(this.m_uiNarrateQuestionRoot, false);

            CTools.SetActive(this.m_uiBtnNextQuestion, false);
            CTools.SetActive(this.m_uiBtnPreviousQuestion, false);
            CTools.SetActive(this.m_uiBtnCertain, false);

            ToolsForUI.AddClickEvent(this.m_uiBtnCertainFinish, this.OnCertainFinishBtnClick);
        }

        /// <summary>
        /// 初始化奖励道具
        /// </summary>
        /// <param name="arrRewardItem"></param>
        /// <param name="ltItemData"></param>
        private void SetReward(UiCommonSmallItemPanel[] arrRewardItem, List<Data.ItemNeed> ltItemData, bool bRare = false)
        {
            // Hides every slot first, then fills the first min(slot count, item count) slots. With
            // 4 slots and 6 items, items 5 and 6 are not shown. With 4 slots and 2 items, slots 3
            // and 4 stay hidden.
            for (int i = 0; i < arrRewardItem.Length; i++)
            {
                CTools.SetActive(arrRewardItem[i].gameObject, false);
            }
            for (int i = 0; i < ltItemData.Count; i++)
            {
                if (i < arrRewardItem.Length)
                {
                    CTools.SetActive(arrRewardItem[i].gameObject, true);
                    arrRewardItem[i].UiLogic = this.m_uiLogic;
                    arrRewardItem[i].SetData(ltItemData[i].nItemDataID, ltItemData[i].nNumber);
                }
            }
        }

        /// <summary>
        /// 选中选项回调
        /// </summary>
        /// <param name="optionId"></param>
        /// <param name="previousSelect"></param>
        private void SelectOptionCallBack(int optionId, bool previousSelect)
        {
            // previousSelect is the option's Choice flag before the click. For single choice, the
            // clicked option is selected and every other panel is cancelled, so clicking the
            // selected option again keeps it selected. Hidden pooled panels were released in
            // SetChoiceQuestionUI, so CompareOptionId is false for them and CancelSelect only
            // hides their mark.
            if (this.m_uiLogic.CurQuestionInfo.e_QuestionType == CLogicOperateActivity.E_QuestionType.Single)
            {
                for (int i = 0; i < this.m_ltChoiceItemPanel.Count; i++)
                {
                    if (this.m_ltChoiceItemPanel[i].CompareOptionId(optionId))
                    {
                        this.m_ltChoiceItemPanel[i].SelectOption();
                    }
                    else
                    {
                        this.m_ltChoiceItemPanel[i].CancelSelect();
                    }
                }
            }
            else if (this.m_uiLogic.CurQuestionInfo.e_QuestionType == CLogicOperateActivity.E_QuestionType.Multi)
            {
                // The count comes from the option data rather than the panels, so it includes
                // options selected before this question was redrawn.
                int totalSelectedTime = 0;
                for (int i = 0; i < this.m_uiLogic.CurQuestionInfo.LtOption.Count; i++)
                {
                    if (this.m_uiLogic.CurQuestionInfo.LtOption[i].Choice)
                    {
                        totalSelectedTime++;
                    }
                }

                for (int i = 0; i < this.m_ltChoiceItemPanel.Count; i++)
                {
                    if (this.m_ltChoiceItemPanel[i].CompareOptionId(optionId))
                    {
                        // A selected option is always allowed to be deselected, whatever the
                        // limit.
                        if (previousSelect)
                        {
                            this.m_ltChoiceItemPanel[i].CancelSelect();
                        }
                        else
                        {
                            // 选项最大值
                            if (totalSelectedTime >= this.m_uiLogic.CurQuestionInfo.LimitMax)
                            {
                                this.m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176231));
                            }
                            else
                            {
                                this.m_ltChoiceItemPanel[i].SelectOption();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every pooled panel through UiLogic. The list object itself is dropped afterwards
        /// in Release.
        /// </summary>
        private void ReleaseOptionItem()
        {
            if (this.m_ltChoiceItemPanel == null)
            {
                return;
            }
            for (int i = 0; i < this.m_ltChoiceItemPanel.Count; i++)
            {
                this.m_ltChoiceItemPanel[i].Release();
                this.UiLogic.RemovePanel(this.m_ltChoiceItemPanel[i].gameObject);
            }
        }

        /// <summary>
        /// Raised by the logic through EventSaveNarrate. It copies the input text into the current
        /// question only when that question is of the narrate type.
        /// </summary>
        private void SaveCurNarrateAnswer()
        {
            if (this.m_uiLogic.CurQuestionInfo.e_QuestionType != CLogicOperateActivity.E_QuestionType.Narrate)
            {
                return;
            }
            this.m_uiLogic.CurQuestionInfo.SetNarrateInfo(this.m_uiInputNarrateQuestion.value);
        }

        #region Callback

        private void OnStartAnswerBtnClick(GameObject go)
        {
            if (this.m_uiLogic != null)
            {
                // RefreshUI reads BStartAnswer, so StartAnswerQuestion has to run first for the
                // view to switch to answering.
                this.m_uiLogic.QuestionnaireInfo.StartAnswerQuestion();
                this.RefreshUI();
            }
        }

        private void OnCertainFinishBtnClick(GameObject go)
        {
            if (this.m_uiLogic != null)
            {
                this.m_uiLogic.MoudlePlay.LogicOperateActivity.AnswerFinish();
            }
        }

        private void OnNextQuestionBtnClick(GameObject go)
        {
            // Saves the typed text before NextQuestion moves the index, otherwise it would be
            // stored on the wrong question or lost.
            if (this.m_uiLogic.CurQuestionInfo.e_QuestionType == CLogicOperateActivity.E_QuestionType.Narrate)
            {
                this.m_uiLogic.CurQuestionInfo.SetNarrateInfo(this.m_uiInputNarrateQuestion.value);
            }

            if (this.m_uiLogic != null)
            {
                this.m_uiLogic.NextQuestion();
            }
        }

        private void OnPreviousQuestionBtnClick(GameObject go)
        {
            if (this.m_uiLogic != null)
            {
                this.m_uiLogic.PreviousQuestion();
            }
        }

        private void OnCommitBtnClick(GameObject go)
        {
            // After the player confirms the ask box, this goes through the same path as Next: it
            // saves narrative text and calls NextQuestion from the last question.
            this.m_uiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90176314, () => 
            { 
                this.OnNextQuestionBtnClick(null); 
            });
        }
        #endregion Callback

        #endregion BomberUiPanel

        #region Method

        /// <summary>
        /// 获取题目类型描述
        /// </summary>
        /// <param name="questionType"></param>
        /// <returns></returns>
        public string GetTextByQuestionType(CLogicOperateActivity.E_QuestionType questionType)
        {
            // Each of the three question types maps to its own text ID, and any other value yields
            // an empty string.
            string strResult = string.Empty;
            switch (questionType)
            {
                case CLogicOperateActivity.E_QuestionType.Single:
                    strResult = CTools.GetTextByStrID(90176228);
                    break;
                case CLogicOperateActivity.E_QuestionType.Multi:
                    strResult = CTools.GetTextByStrID(90176229);
                    break;
                case CLogicOperateActivity.E_QuestionType.Narrate:
                    strResult = CTools.GetTextByStrID(90176230);
                    break;
            }

            return strResult;
        }

        #endregion Method

        #region Release

        public override void Release()
        {
            // Unsubscribes and destroys the option panels only if Init managed to resolve the
            // logic.
            if (this.m_uiLogic != null)
            {
                this.m_uiLogic.EventRefreshQuestion -= SetQuestionUI;
                this.m_uiLogic.EventFinishUI -= SetFinishUI;
                this.m_uiLogic.EventSaveNarrate -= SaveCurNarrateAnswer;
                this.ReleaseOptionItem();
                // Cleared so that a later SetChoiceQuestionUI starts a fresh pool instead of
                // reusing removed panels.
                this.m_ltChoiceItemPanel = null;
            }

            base.Release();
        }

        #endregion Release
    }
}
