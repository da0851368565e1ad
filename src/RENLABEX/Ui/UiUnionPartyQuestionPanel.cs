/*
 * Shows a timed party quiz question with a countdown. Setup handles a union party question, and
 * SetupGMParty a GM party question, which also sets the host name and head icon from the GM party
 * info. Both record the server end time and return false for a null or already expired question.
 * Otherwise they fill the question text and map answer codes to a type label and a hint label,
 * then enable the countdown. Update, called by Unity each frame, recomputes the remaining seconds
 * against CurServerTime and redraws only when that number changes. It stops once the count reaches
 * zero.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionPartyQuestionPanel : NGUIPanelBase
    {

        [SerializeField]
        UISprite m_uiSpriteHead;

        [SerializeField]
        UILabel m_uiLabelName;

        [SerializeField]
        UILabel m_uiLabelQuesetion;

        [SerializeField]
        UILabel m_uiLabelQuesetionType;

        [SerializeField]
        UILabel m_uiLabelQuesetionHint;

        [SerializeField]
        UIProgressBar m_uiProgress;

        [SerializeField]
        UILabel m_uiLabelLeftTime;

        /// <summary>
        /// m_bUpdate gates Update, and m_nEndTime is the server-time second at which the question
        /// closes.
        /// </summary>
        bool m_bUpdate;
        int m_nEndTime;

        /// <summary>
        /// Holds the last remaining-seconds value drawn, so the labels are touched only when the
        /// second changes.
        /// </summary>
        int nCurTime;



        public override void Init()
        {
            base.Init();


        }
        public override void Release()
        {
            base.Release();
        }


        public bool Setup(CUnionPartyBuildInfo.CUnionPartyQuestion aQuesetionInfo)
        {
            // The countdown is stopped first, so any early false return also leaves the panel
            // static.
            m_bUpdate = false;
            if (aQuesetionInfo == null)
            {
                return false;
            }


            m_nEndTime = aQuesetionInfo.EndTimeSv;
            // Example: EndTimeSv 1000 and server time 970 leave 30 seconds. At server time 1000 or
            // later, Setup returns false before any label changes.
            int nLeft = aQuesetionInfo.EndTimeSv - (int)CGameMaster.Instance.CurServerTime;
            if (nLeft <= 0)
            {
                return false;
            }


            QuestionData aData = aQuesetionInfo.GetQuestionData();
            // A missing QuestionData still returns true and starts the countdown; only the texts
            // stay unchanged.
            if (aData != null)
            {
                if (m_uiLabelQuesetion != null)
                {
                    m_uiLabelQuesetion.text = aData.QuestionDes;
                }

                if (m_uiLabelQuesetionType != null)
                {
                    String sText = string.Empty;
                    // AnswerType values other than 1, 2 or 4 set the type label to an empty
                    // string.
                    if (aData.AnswerType == 1)
                    {
                        sText = CTools.GetTextByStrID(90095340);
                    }
                    else if (aData.AnswerType == 2)
                    {
                        sText = CTools.GetTextByStrID(90095340);
                    }
                    else if (aData.AnswerType == 4)
                    {
                        sText = CTools.GetTextByStrID(90095341);
                    }

                    m_uiLabelQuesetionType.text = sText;
                }

                if (m_uiLabelQuesetionHint != null)
                {
                    String sText = string.Empty;
                    // AnswerCome 1, 2 and 3 each pick a hint string; any other value leaves the
                    // hint empty.
                    if (aData.AnswerCome == 1)
                    {
                        sText = CTools.GetTextByStrID(90095343);
                    }
                    else if (aData.AnswerCome == 2)
                    {
                        sText = CTools.GetTextByStrID(90095342);
                    }
                    else if (aData.AnswerCome == 3)
                    {
                        sText = CTools.GetTextByStrID(90095344);
                    }

                    m_uiLabelQuesetionHint.text = sText;
                }
            }



            m_bUpdate = true;
            return true;
        }

        public bool SetupGMParty(CGMPartyQuestionInfo aQuesetionInfo)
        {
            m_bUpdate = false;
            if (aQuesetionInfo == null)
            {
                return false;
            }


            m_nEndTime = aQuesetionInfo.EndTimeSv;
            int nLeft = aQuesetionInfo.EndTimeSv - (int)CGameMaster.Instance.CurServerTime;
            if (nLeft <= 0)
            {
                return false;
            }




            GMPartyQuestionConfig aData = null;
            // The config comes from the GMPartyQuestionConfig table by QuestionID. A missing entry
            // skips every label, the host name and icon included, yet the countdown still starts.
            AData<GMPartyQuestionConfig>.Dict.TryGetValue(aQuesetionInfo.QuestionID, out aData);



            if (aData != null)
            {
                if (m_uiLabelName != null)
                {
                    m_uiLabelName.text = CTools.GetTextByStrID(CGameMaster.Instance.MoudlePlay.LogicGMParty.GMPartyInfo.NameID);
                }

                if (m_uiSpriteHead != null)
                {
                    base.SetIcon(m_uiSpriteHead, CGameMaster.Instance.MoudlePlay.LogicGMParty.GMPartyInfo.GMSpriteID);
                }

                if (m_uiLabelQuesetion != null)
                {
                    m_uiLabelQuesetion.text = aData.questionTitle;
                }

                if (m_uiLabelQuesetionType != null)
                {
                    String sText = string.Empty;
                    // question_type and answer_type map to the same strings as AnswerType and
                    // AnswerCome in Setup.
                    if (aData.question_type == 1)
                    {
                        sText = CTools.GetTextByStrID(90095340);
                    }
                    else if (aData.question_type == 2)
                    {
                        sText = CTools.GetTextByStrID(90095340);
                    }
                    else if (aData.question_type == 4)
                    {
                        sText = CTools.GetTextByStrID(90095341);
                    }

                    m_uiLabelQuesetionType.text = sText;
                }

                if (m_uiLabelQuesetionHint != null)
                {
                    String sText = string.Empty;
                    if (aData.answer_type == 1)
                    {
                        sText = CTools.GetTextByStrID(90095343);
                    }
                    else if (aData.answer_type == 2)
                    {
                        sText = CTools.GetTextByStrID(90095342);
                    }
                    else if (aData.answer_type == 3)
                    {
                        sText = CTools.GetTextByStrID(90095344);
                    }

                    m_uiLabelQuesetionHint.text = sText;
                }
            }



            m_bUpdate = true;
            return true;
        }









        void Update()
        {
            // Does nothing until a Setup call succeeds, and stops again after the count reaches
            // zero.
            if (!m_bUpdate)
            {
                return;
            }


            int nLeft = m_nEndTime - (int)CGameMaster.Instance.CurServerTime;
            // Most frames compute the same whole-second value and skip all label work.
            if (nLeft != this.nCurTime)
            {
                this.nCurTime = nLeft;
                if (m_uiLabelLeftTime != null)
                {
                    m_uiLabelLeftTime.text = this.nCurTime.ToString() + "s";
                }


                if (m_uiProgress != null)
                {
                    // The bar assumes a 60-second window: 45 seconds left gives 0.75, and the
                    // value is not clamped here.
                    m_uiProgress.value = this.nCurTime / 60f;
                }
            }


            // The countdown stops after drawing the value at or below zero, and that last text
            // stays on the label.
            if (nLeft <= 0)
            {
                m_bUpdate = false;
            }
        }




    }
}
