/*
 * Runs the quiz window. On show it fills the score, progress and reward labels from
 * AnswerLogic.ServerAnswerData. It then either lists the current question's answer options or,
 * once the step count reaches the question count, shows the result view with its threshold-based
 * rewards and evaluation text. Answer outcomes arrive through the AnserResult event, which Init
 * subscribes and Release removes. UpdateAnswerResult shows the gains, and Update waits three
 * seconds before calling InitUI again, which redraws from the server data.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;

namespace Assets.Scripts.UI.UIAnswerDesigner
{
    using UnityEngine;
    using RENLABEX.Ui;

    [BomberUiPanelEditor]
    public class UIAnswerDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("答案列表挂点")]
        private UITable m_AnswerListTable;

        [SerializeField]
        [Header("得分")]
        private UILabel m_ScoreLabel;

        [SerializeField]
        [Header("正确的个数")]
        private UILabel m_CorrectNumLabel;

        [SerializeField]
        [Header("经验值")]
        private UILabel m_ExpLabel;

        [SerializeField]
        [Header("银币")]
        private UILabel m_CoinLabel;

        [SerializeField]
        [Header("增加的经验值")]
        private UILabel m_AddExpLabel;

        [SerializeField]
        [Header("增加的银币")]
        private UILabel m_AddCoinLabel;

        [SerializeField]
        [Header("问题描述")]
        private UILabel m_QuestionLabel;

        [SerializeField]
        [Header("最终得分")]
        private UILabel m_EndScoreLabel;

        [SerializeField]
        [Header("最终显示的文本")]
        private UILabel m_EndDesLabel;

        [SerializeField]
        [Header("最终经验值")]
        private UILabel m_EndExpLabel;

        [SerializeField]
        [Header("最终银币")]
        private UILabel m_EndCoinLabel;

        [SerializeField]
        [Header("结果Obj")]
        private GameObject m_ResultObj;

        [SerializeField]
        [Header("答题Obj")]
        private GameObject m_QuestionObj;

        [SerializeField]
        [Header("问题数量显示")]
        private UILabel m_QuestionNumLabel;

        [SerializeField]
        [Header("特效挂点")]
        private GameObject m_uiEffect;

        //问答的逻辑
        private UIAnswerLogic AnswerLogic;
        //选择答案的Item列表
        private List<UIAnswerItemPanel> AnswerItemList = new List<UIAnswerItemPanel>();
        //显示答题结果时间
        private float AnswerCd;
        /// <summary>
        /// While true, Update adds frame time to AnswerCd. It is set by UpdateAnswerResult and
        /// cleared once AnswerCd reaches 3 seconds.
        /// </summary>
        private bool BTiming = false;

        /// <summary>
        /// Looked up once in Init from the role's nWeight. Its standard_exp and standard_coin
        /// multiply every exp and coin figure this panel shows.
        /// </summary>
        private WeightToLevelData WeightTemplateData;

        public override void Init()
        {
            
            // The cast assumes UiLogic is a UIAnswerLogic. Any other type leaves AnswerLogic null,
            // and the next line throws.
            AnswerLogic = UiLogic as UIAnswerLogic;
            AnswerLogic.AnserResult += UpdateAnswerResult;
            WeightTemplateData = AnswerLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Weight,
                        AnswerLogic.MoudlePlay.RoleInfo.nWeight);
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            
            InitUI();
     

        }

        public override void Release()
        {
            // Pairs with the subscription in Init, so the logic no longer calls UpdateAnswerResult
            // on a released panel.
            AnswerLogic.AnserResult -= UpdateAnswerResult;
            base.Release();
        }

        private void InitUI()
        {
            // Without server data nothing is drawn, and BAnswering is left unchanged.
            if (AnswerLogic.ServerAnswerData == null)
            {
                return;
            }
            AnswerLogic.BAnswering = true;
            m_ScoreLabel.text = AnswerLogic.ServerAnswerData.TotalScore.ToString();
            m_CorrectNumLabel.text = (AnswerLogic.ServerAnswerData.CorrectNum).ToString() + "/" +
                AnswerLogic.ServerAnswerData.DailyQuestion.QuestionNum;
            m_ExpLabel.text = (CalculateExp()*WeightTemplateData.standard_exp).ToString();
            // Coins come from per-answer coin × correct answers × weight factor. For example, 20 ×
            // 3 × 2 shows 120.
            m_CoinLabel.text = (AnswerLogic.ServerAnswerData.DailyQuestion.CorrectAwardCoin * AnswerLogic.ServerAnswerData.CorrectNum*WeightTemplateData.standard_coin).ToString();
            // QuestionStep is zero-based, so step 3 of 10 shows "4/10".
            m_QuestionNumLabel.text = (AnswerLogic.ServerAnswerData.QuestionStep + 1).ToString() + "/" +
                AnswerLogic.ServerAnswerData.DailyQuestion.QuestionNum.ToString();
            // A step equal to the question count means every question is done. With 10 questions,
            // step 10 switches to the result view.
            if (AnswerLogic.ServerAnswerData.QuestionStep == AnswerLogic.ServerAnswerData.DailyQuestion.QuestionNum)
            {
                CommonDesigner.SetObjectVisable(m_ResultObj, true);
                CommonDesigner.SetObjectVisable(m_QuestionObj, false);
                m_EndScoreLabel.text=AnswerLogic.ServerAnswerData.TotalScore.ToString();
                int nScore = 0;
                // Keeps the largest EndAwardExp threshold not above TotalScore and stops at the
                // first one above it, so the list must be in ascending nID order. With thresholds
                // 60, 80 and 100 and a score of 85, nScore ends at 80.
                for (int i = 0; i < AnswerLogic.ServerAnswerData.DailyQuestion.EndAwardExp.Count; i++)
                {
                    if (AnswerLogic.ServerAnswerData.TotalScore >= AnswerLogic.ServerAnswerData.DailyQuestion.EndAwardExp[i].nID)
                    {
                        nScore = AnswerLogic.ServerAnswerData.DailyQuestion.EndAwardExp[i].nID;

                    }
                    else
                    {
                        break;
                    }
                }
                // If no threshold is reached, nScore stays 0. The lookup then succeeds only if an
                // entry has nID 0; otherwise both end labels read 0.
                IdAndIntValue Findid = AnswerLogic.ServerAnswerData.DailyQuestion.EndAwardExp.Find(P => P.nID == nScore);
                if (Findid != null)
                {
                    m_EndExpLabel.text = (Findid.nValue * WeightTemplateData.standard_exp).ToString();
                    m_EndCoinLabel.text = (Findid.nValue * WeightTemplateData.standard_coin).ToString();
                }
                else
                {
                    m_EndExpLabel.text = "0";
                    m_EndCoinLabel.text = "0";
                }
                // The same ascending walk runs over EndEvaluate. Here the chosen entry's nValue is
                // used as a key into TxtData.Dict.
                for (int i = 0; i < AnswerLogic.ServerAnswerData.DailyQuestion.EndEvaluate.Count; i++)
                {
                    if (AnswerLogic.ServerAnswerData.TotalScore >=
                        AnswerLogic.ServerAnswerData.DailyQuestion.EndEvaluate[i].nID)
                    {
                        nScore = AnswerLogic.ServerAnswerData.DailyQuestion.EndEvaluate[i].nID;
                    }
                    else
                    {
                        break;
                    }

                }
                 Findid = AnswerLogic.ServerAnswerData.DailyQuestion.EndEvaluate.Find(P => P.nID == nScore);
                if (Findid != null)
                {
                    TxtData tdata=null;
                    // If the key has no TxtData entry, m_EndDesLabel keeps whatever text it
                    // already had.
                    if (TxtData.Dict.TryGetValue(Findid.nValue, out tdata))
                    {
                        m_EndDesLabel.text = tdata.Txt;
                    }
                }
            }
            else
            {
                m_QuestionLabel.text = AnswerLogic.ServerAnswerData.CurrentQuestionData.QuestionDes;
                InitAnswers();
                CommonDesigner.SetObjectVisable(m_ResultObj, false);
                CommonDesigner.SetObjectVisable(m_QuestionObj, true);
            }

            // The gain labels are hidden on every redraw, including the one Update makes three
            // seconds after an answer.
            CommonDesigner.SetObjectVisable(m_AddExpLabel.gameObject, false);
            CommonDesigner.SetObjectVisable(m_AddCoinLabel.gameObject, false);
        }

        private void UpdateAnswerResult(bool bResult)
        {
            // Starts the three-second delay that Update counts before calling InitUI.
            BTiming = true;
            if (bResult)
            {
                // A correct answer shows both gains, each scaled by the weight factors. For
                // example, AwardExp 5 with standard_exp 2 shows "+10".
                m_AddExpLabel.text = ("+" + AnswerLogic.ServerAnswerData.DailyQuestion.AwardExp*WeightTemplateData.standard_exp).ToString();
                m_AddCoinLabel.text = ("+" + AnswerLogic.ServerAnswerData.DailyQuestion.CorrectAwardCoin * WeightTemplateData.standard_coin).ToString();
                CommonDesigner.SetObjectVisable(m_AddExpLabel.gameObject, true);
                CommonDesigner.SetObjectVisable(m_AddCoinLabel.gameObject, true);
            }
            else
            {
                m_AddExpLabel.text = ("+" + AnswerLogic.ServerAnswerData.DailyQuestion.WrongAwardExp * WeightTemplateData.standard_exp).ToString();
                CommonDesigner.SetObjectVisable(m_AddExpLabel.gameObject, true);
            }
            // After a wrong answer, every option panel is asked to reveal the correct answer
            // during the three-second pause.
            if (!bResult)
            {
                for (int i = 0; i < AnswerItemList.Count; i++)
                {
                    AnswerItemList[i].ShowCorrectAnswer();
                }
            }
        }

        private void InitAnswers()
        {
            // Builds at least five option panels. Three answers give 5 panels, and the last two
            // get InitData(null); seven answers give 7 panels.
            int nListCount = AnswerLogic.ServerAnswerData.CurrAnswers.Count < 5 ? 5 : AnswerLogic.ServerAnswerData.CurrAnswers.Count;
            if (m_AnswerListTable != null && nListCount > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UIAnswerItemPanel> aPanelAwardDelegate = delegate(UIAnswerItemPanel vPanel, int nIndex)
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();

                        AnswerData aData = null;
                        if (nIndex < AnswerLogic.ServerAnswerData.CurrAnswers.Count)
                        {
                            aData = AnswerLogic.ServerAnswerData.CurrAnswers[nIndex];
                        }

                        vPanel.InitData(aData);
                    }
                };
                // Hands the list, count, prefab and parent to AddPanelList, with the delegate
                // setting up each panel by its index. Reposition then lays the panels out in the
                // table.
                ToolsForUI.AddPanelList(ref AnswerItemList, UiLogic, nListCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_AnswerWindow/EventAnswer_OptionsModel.prefab", m_AnswerListTable.transform, aPanelAwardDelegate);
                m_AnswerListTable.Reposition();
            }
        }
        private int CalculateExp()
        {
            return AnswerLogic.ServerAnswerData.TotalExp;
        }

        private void Update()
        {
            if (BTiming)
            {
                // When AnswerCd reaches 3 seconds, the timer resets and InitUI redraws from
                // whatever ServerAnswerData then holds.
                AnswerCd += Time.deltaTime;
                if (AnswerCd >= 3f)
                {
                    BTiming = false;
                    AnswerCd = 0;
                    InitUI();
                }
            }
        }
    }
}
