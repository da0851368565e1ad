/*
 * Holds client-side state for several overseas activities, each filled from one server message
 * through its SetUp method: a questionnaire, a parkour ranking, a general activity and a
 * confession wall. CQuestionnaireInfo parses its reward strings and creates one CQuestionInfo per
 * question entry. Each CQuestionInfo builds its COptionInfo list from up to six fixed answer
 * fields plus a number of custom slots, then replays the answers the server already stored by
 * selecting options or filling custom text. After that the UI changes selections or narrative
 * text, calls CanCommit to check the question's limits, and records a submission through
 * SetCommit. The template-backed classes look up static data by activity id on first access and
 * keep it until the id changes.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using UnityEngine;
using RENLABEX.Ui;
using LiteNet;
using ICSharpCode.SharpZipLib.Zip;

namespace RENLABEX.Game
{
    /// <summary>
    /// 活动运营
    /// </summary>
    public partial class CLogicOperateActivity : CLogicBase
    {
        #region 海外数据结构

        /// <summary>
        /// 问卷调查活动数据
        /// </summary>
        public class CQuestionnaireInfo
        {
            /// <summary>
            /// SetUp replaces the reward lists with new ones instead of clearing them, so a
            /// reference taken before SetUp keeps the previous rewards.
            /// </summary>
            private List<ItemNeed> m_ltItemNormalReward;
            private List<ItemNeed> m_ltItemRareReward;
            /// <summary>
            /// Cleared and refilled in message order on every SetUp.
            /// </summary>
            private List<CQuestionInfo> m_ltQuestion;

            #region Public Properties
            /// <summary>
            /// 开始答题
            /// </summary>
            public bool BStartAnswer { get; private set; }
            /// <summary>
            /// 问题数量
            /// </summary>
            public int QuestionCount { get; private set; }
            /// <summary>
            /// 问卷Id
            /// </summary>
            public int QuestionnaireId { get; private set; }
            /// <summary>
            /// 普通奖励物品
            /// </summary>
            public List<ItemNeed> LtItemNormalReward
            {
                get
                {
                    // Created on first access, so the property never returns null, even before
                    // SetUp.
                    if (m_ltItemNormalReward == null)
                    {
                        m_ltItemNormalReward = new List<ItemNeed>();
                    }
                    return m_ltItemNormalReward;
                }
            }
            /// <summary>
            /// 特殊奖励物品
            /// </summary>
            public List<ItemNeed> LtItemRareReward
            {
                get
                {
                    if (m_ltItemRareReward == null)
                    {
                        m_ltItemRareReward = new List<ItemNeed>();
                    }
                    return m_ltItemRareReward;
                }
            }
            /// <summary>
            /// 答题列表
            /// </summary>
            public List<CQuestionInfo> LtQuestion
            {
                get
                {
                    if (m_ltQuestion == null)
                    {
                        m_ltQuestion = new List<CQuestionInfo>();
                    }
                    return m_ltQuestion;
                }
            }
            #endregion

            #region Public Methods
            public void SetUp(message.SActivityQuestionResultMsg20100 msg)
            {
                // BStartAnswer is worked out again on each SetUp: it stays false unless some
                // question arrives already committed, so a questionnaire with stored submissions
                // resumes in the answering state.
                BStartAnswer = false;
                m_ltItemNormalReward = ParseData(msg.reward);
                m_ltItemRareReward = ParseData(msg.extrareward);
                QuestionnaireId = msg.qId;
                LtQuestion.Clear();
                // Each entry of msg.infos becomes one CQuestionInfo in the same order, and that
                // object parses its own type, limits, options and stored answers.
                for(int i=0;i<msg.infos.Count;i++)
                {
                    CQuestionInfo nQuestionInfo = new CQuestionInfo();
                    nQuestionInfo.SetUp(msg.infos[i]);
                    LtQuestion.Add(nQuestionInfo);
                }
                // Stops at the first committed question, because one is enough to treat the
                // questionnaire as started.
                for(int i=0;i<LtQuestion.Count;i++)
                {
                    if(LtQuestion[i].IsCommit)
                    {
                        BStartAnswer = true;
                        break;
                    }
                }
            }
            /// <summary>
            /// Marks every question whose Id matches, not only the first. An id that matches no
            /// question changes nothing.
            /// </summary>
            public void SetCommit(int id)
            {
                for (int i = 0; i < LtQuestion.Count; i++)
                {
                    if(LtQuestion[i].Id == id)
                    {
                        LtQuestion[i].SetCommit();
                    }
                }
            }
            #endregion

            #region Private Methods
            /// <summary>
            /// Parses a list of the form id:count,id:count into ItemNeed entries. For example,
            /// 1001:5,1002:1 yields item 1001 with number 5 and item 1002 with number 1. Empty
            /// parts between commas are dropped. An entry with fewer than two colon-separated parts
            /// is logged and skipped, and parts after the second are ignored. A part that is not an
            /// integer makes int.Parse throw, which aborts the calling SetUp.
            /// </summary>
            private List<ItemNeed> ParseData(string data)
            {
                string[] items = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<ItemNeed> nLt = new List<ItemNeed>();
                for (int i = 0; i < items.Length; i++)
                {
                    string[] info = items[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (info.Length < 2)
                    {
                        BLog.E("数据解析失败 " + data + this);
                        continue;
                    }
                    nLt.Add(new ItemNeed()
                    {
                        nItemDataID = int.Parse(info[0]),
                        nNumber = int.Parse(info[1])
                    });

                }
                return nLt;
            }
            /// <summary>
            /// Apart from a committed question in SetUp, this is the only place that sets
            /// BStartAnswer to true. Only the next SetUp can set it back to false.
            /// </summary>
            public void StartAnswerQuestion()
            {
                BStartAnswer = true;
            }
            #endregion
        }

        /// <summary>
        /// 问卷调查问题
        /// </summary>
        public class CQuestionInfo
        {

            private List<COptionInfo> m_ltOption;

            /// <summary>
            /// Decides which limit fields SetUp parses and which rule CanCommit applies. Reset
            /// leaves it at None.
            /// </summary>
            public E_QuestionType e_QuestionType = E_QuestionType.None;

            #region Public Properties
            /// <summary>
            /// Id
            /// </summary>
            public int Id { get; private set; }
            /// <summary>
            /// 自定义选项数
            /// </summary>
            public int CustomNum { get; private set; }
            /// <summary>
            /// 已提交
            /// </summary>
            public bool IsCommit { get; private set; }
            /// <summary>
            /// 问题描述
            /// </summary>
            public string QuestionDes { get; private set; }
            /// <summary>
            /// 叙述类型答案
            /// </summary>
            public string NarrateAnswer { get; private set; }
            /// <summary>
            /// 限制选择数量
            /// </summary>
            public int LimitMin { get; private set; }
            /// <summary>
            /// Both stay at -1 from Reset when the limit string has fewer than two comma-separated
            /// parts. For multiple choice they bound the number of selected options, and for
            /// narrative answers the text length. CanCommit compares only LimitMin.
            /// </summary>
            public int LimitMax { get; private set; }
            /// <summary>
            /// 限制自定义选项个数
            /// </summary>
            public int LimitCustomMin { get; private set; }
            /// <summary>
            /// Parsed from answerslimit only for single and multiple choice questions.
            /// </summary>
            public int LimitCustomMax { get; private set; }

            /// <summary>
            /// 答案列表
            /// </summary>
            public List<COptionInfo> LtOption
            {
                get
                {
                    if (m_ltOption == null)
                    {
                        m_ltOption = new List<COptionInfo>();
                    }
                    return m_ltOption;
                }
            }
            #endregion
            #region Public Methods
            public void SetUp(message.ActivityQuestionInfo msg)
            {
                // Reset comes first so that a reused instance drops the options and answers of the
                // previous message before the new ones are added.
                Reset();
                Id = msg.id;
                e_QuestionType = (E_QuestionType)msg.type;
                QuestionDes = msg.question;
                CustomNum = msg.extra_answer;
                // The same message field means different things per type. For choice questions
                // answerslimit holds the custom option limits, but for narrative questions it
                // holds the text-length limits. answerscount holds the selection limits for
                // multiple choice. Any other type parses no limits.
                switch (e_QuestionType)
                {
                    case E_QuestionType.SingleChoice:
                        ParseCustomLimitData(msg.answerslimit);
                        break;
                    case E_QuestionType.MutipleChoice:
                        ParseLitmitData(msg.answerscount);
                        ParseCustomLimitData(msg.answerslimit);
                        break;
                    case E_QuestionType.Narrate:
                        ParseLitmitData(msg.answerslimit);
                        break;
                }
                // Fixed options take Ids 1 to 6 from their field position. A field equal to 0 is
                // skipped, so Ids can have gaps, for example 1, 2 and 4 when answer3 is 0.
                ParseOptionData(1, msg.answer1);
                ParseOptionData(2, msg.answer2);
                ParseOptionData(3, msg.answer3);
                ParseOptionData(4, msg.answer4);
                ParseOptionData(5, msg.answer5);
                ParseOptionData(6, msg.answer6);
                // Custom option slots are added after the fixed ones, with Ids continuing from the
                // highest option Id. For example, with options 1, 2 and 3 and CustomNum 2, the custom
                // slots get Ids 4 and 5.
                SetCustomOptionData(CustomNum);
                // A question counts as committed when the server sent at least one stored answer.
                IsCommit = msg.answers != null && msg.answers.Count != 0;
                if (e_QuestionType == E_QuestionType.Narrate)
                {
                    // For narrative questions only the first stored answer is kept, as the text.
                    if (msg.answers.Count > 0)
                    {
                        NarrateAnswer = msg.answers[0];
                    }
                }
                else
                {
                    // Replays the stored answers onto the options. An answer that starts with
                    // CUSTOMOPTIONMARK fills the first custom slot that has no text yet, with
                    // every occurrence of the mark removed, and selects that slot. Any other
                    // answer is parsed as an option Id and selects that option. For example, the
                    // answers 2 and a marked entry select option 2 and fill the first empty custom
                    // slot. An answer with no matching option or free slot changes nothing, and an
                    // unmarked answer that is not numeric makes int.Parse throw.
                    for (int i = 0; i < msg.answers.Count; i++)
                    {
                        for (int j = 0; j < LtOption.Count; j++)
                        {
                            if (msg.answers[i].StartsWith(CUSTOMOPTIONMARK))
                            {
                                if (LtOption[j].Custom && string.IsNullOrEmpty(LtOption[j].OptionDes))
                                {
                                    LtOption[j].SetUp(msg.answers[i].Replace(CUSTOMOPTIONMARK, ""));
                                    break;
                                }
                            }
                            else if (LtOption[j].Id == int.Parse(msg.answers[i]))
                            {
                                LtOption[j].Select();
                                break;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Only sets the flag on this object. Options and text stay as they are.
            /// </summary>
            public void SetCommit()
            {
                IsCommit = true;
            }
            /// <summary>
            /// SingleChoice needs exactly one selected option. MutipleChoice needs at least
            /// LimitMin, so when LimitMin is left at -1 any count passes. Narrate needs the text to
            /// be at least LimitMin characters long. None and any other type return false.
            /// </summary>
            public bool CanCommit()
            {
                bool bCanCommit = false;
                switch (e_QuestionType)
                {
                    case E_QuestionType.SingleChoice:
                        if (GetSelectOptionCount() == 1)
                        {
                            bCanCommit = true;
                        }
                        break;
                    case E_QuestionType.MutipleChoice:
                        if (GetSelectOptionCount() >= LimitMin)
                        {
                            bCanCommit = true;
                        }
                        break;
                    case E_QuestionType.Narrate:
                        if (NarrateAnswer.Length >= LimitMin)
                        {
                            return true;
                        }
                        break;
                }
                return bCanCommit;
            }
            /// <summary>
            /// Ignored for questions that are not narrative, so choice questions keep the empty
            /// NarrateAnswer set by Reset.
            /// </summary>
            public void SetNarrateInfo(string value)
            {
                if (e_QuestionType == E_QuestionType.Narrate)
                {
                    NarrateAnswer = value;
                }
            }
            #endregion

            #region Private Methods
            /// <summary>
            /// Counts fixed and custom options alike, since both are stored in LtOption.
            /// </summary>
            private int GetSelectOptionCount()
            {
                int nSum = 0;
                for (int i = 0; i < LtOption.Count; i++)
                {
                    if (LtOption[i].Choice)
                    {
                        nSum++;
                    }
                }
                return nSum;
            }
            /// <summary>
            /// The index becomes the option's Id, which stored answers later refer to.
            /// </summary>
            private void ParseOptionData(int index, string content)
            {
                if (content == "0")
                {
                    return;
                }
                COptionInfo nOption = new COptionInfo();
                nOption.SetUp(index, content);
                LtOption.Add(nOption);
            }
            /// <summary>
            /// Custom Ids start above the highest existing Id rather than above the option count,
            /// so gaps in the fixed Ids cannot cause two options to share an Id. With no fixed
            /// options the custom Ids start at 1. A customNum of zero or less adds no slots.
            /// </summary>
            private void SetCustomOptionData(int customNum)
            {
                int nMaxId = 0;
                for (int i = 0; i < LtOption.Count; i++)
                {
                    if (LtOption[i].Id > nMaxId)
                    {
                        nMaxId = LtOption[i].Id;
                    }
                }
                for (int i = 0; i < customNum; i++)
                {
                    COptionInfo nCustomOption = new COptionInfo();
                    nCustomOption.SetUpCustomOption(nMaxId + i + 1);
                    LtOption.Add(nCustomOption);
                }
            }
            /// <summary>
            /// Reads the first two comma-separated integers as min and max. With fewer parts both
            /// fields keep their previous values.
            /// </summary>
            private void ParseLitmitData(string data)
            {
                string[] items = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2)
                {
                    LimitMin = int.Parse(items[0]);
                    LimitMax = int.Parse(items[1]);
                }
            }
            private void ParseCustomLimitData(string data)
            {
                string[] items = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2)
                {
                    LimitCustomMin = int.Parse(items[0]);
                    LimitCustomMax = int.Parse(items[1]);
                }
            }
            /// <summary>
            /// Public, so a caller can also empty a question. It clears the option list in place,
            /// and only if the list already exists.
            /// </summary>
            public void Reset()
            {
                Id = -1;
                LimitMin = -1;
                LimitMax = -1;
                QuestionDes = "";
                NarrateAnswer = "";
                IsCommit = false;
                e_QuestionType = E_QuestionType.None;
                if (m_ltOption != null)
                {
                    m_ltOption.Clear();
                }
            }
            #endregion
        }
        /// <summary>
        /// One answer choice of a question. A fixed option gets its text at setup. A custom option
        /// starts with an Id and no text until a stored answer or the player fills it.
        /// </summary>
        public class COptionInfo
        {
            #region Public Properties
            public int Id { get; private set; }
            /// <summary>
            /// 选中
            /// </summary>
            public bool Choice { get; private set; }
            public string OptionDes { get; private set; }
            /// <summary>
            /// 自定义选项
            /// </summary>
            public bool Custom { get; private set; }
            #endregion
            #region Public Methods
            public COptionInfo()
            {
                Choice = false;
                Custom = false;
            }
            public void SetUp(int index, string content)
            {
                Id = index;
                OptionDes = content;
            }
            /// <summary>
            /// Sets the text and, by default, selects the option. Null or empty content leaves both
            /// the text and the selection unchanged, so the option still counts as a free custom
            /// slot in CQuestionInfo.SetUp.
            /// </summary>
            public void SetUp(string content, bool bSelect = true)
            {
                if (!string.IsNullOrEmpty(content))
                {
                    OptionDes = content;
                    if (bSelect)
                    {
                        Select();
                    }
                }
            }
            public void SetUpCustomOption(int id)
            {
                Id = id;
                Custom = true;
            }
            public void Select()
            {
                Choice = true;
            }
            public void CancelSelect()
            {
                Choice = false;
            }
            #endregion
        }
        /// <summary>
        /// 跑酷排行信息
        /// </summary>
        public class CParkourInfo
        {
            /// <summary>
            /// Static run data for the activity, looked up by ActivityId in SetUp.
            /// </summary>
            private RENLABEX.Data.ActivityRunData m_runData;
            private List<ParkourRankInfo> m_ltRankInfo;
            private ParkourRankInfo m_ownParkourRankInfo;

            #region Public Properties
            public int ActivityId { get; private set; }
            public int RemainTimes { get; private set; }
            public RENLABEX.Data.ActivityRunData RunData
            {
                get
                {
                    return m_runData;
                }
            }
            public List<ParkourRankInfo> LtRankInfo
            {
                get
                {
                    if(m_ltRankInfo == null)
                    {
                        m_ltRankInfo = new List<ParkourRankInfo>();
                    }
                    return m_ltRankInfo;
                }
            }
            public ParkourRankInfo OwnParkourRankInfo
            {
                get
                {
                    return m_ownParkourRankInfo;
                }
            }
            #endregion
            #region Public Methods
            public void SetUp(message.SParkourInfoMsg20106 msg)
            {
                ActivityId = msg.activityId;
                RemainTimes = msg.remainTimes;
                // On a miss, TryGetValue leaves m_runData at its default value, so RunData gives
                // nothing usable for an unknown id. The error is logged and setup goes on.
                if(!AData<RENLABEX.Data.ActivityRunData>.Dict.TryGetValue(ActivityId,out m_runData))
                {
                    LiteCommon.BLog.E("没有找到跑酷活动 id:" + msg.activityId);
                }
                // Ranking rows are rebuilt in the order the server sent them. This code does not
                // sort them by Ranking or FinishSecond.
                LtRankInfo.Clear();
                for (int i = 0; i < msg.rankInfos.Count; i++)
                {
                    LtRankInfo.Add(new ParkourRankInfo(msg.rankInfos[i]));
                }
                // The player's own row is replaced by a new object built from ownRankInfo, kept
                // apart from the list.
                m_ownParkourRankInfo = new ParkourRankInfo(msg.ownRankInfo);
            }
            #endregion
        }
        public class ParkourRankInfo
        {
            public string PlayerName { get; private set; }
            public int FinishSecond { get; private set; }
            public int Ranking { get; private set; }
            public ParkourRankInfo(message.ParkourRankInfo msg)
            {
                PlayerName = msg.name;
                FinishSecond = msg.sec;
                Ranking = msg.ranking;
            }
        }
        /// <summary>
        /// 通用活动
        /// </summary>
        public class CGeneralActivityInfo
        {
            private RENLABEX.Data.GeneralActivityData m_TemplateData;
            public int GeneralActivityId { get; private set; }
            public RENLABEX.Data.GeneralActivityData TemplateData
            {
                get
                {
                    // Reads the template again when none is cached or the cached one belongs to
                    // another id, so a SetUp with a new id takes effect on the next access. An id
                    // that is not in the table yields null.
                    if (m_TemplateData == null || m_TemplateData.iId != GeneralActivityId)
                    {
                        AData<RENLABEX.Data.GeneralActivityData>.Dict.TryGetValue(GeneralActivityId, out m_TemplateData);
                    }
                    return m_TemplateData;
                }
            }
            public void SetUp(message.SGeneralActivityInfoMsg20111 msg)
            {
                GeneralActivityId = msg.activityId;
            }
            /// <summary>
            /// Returns false when there is no template, otherwise whatever the template's own
            /// SetFunctionOpenState returns.
            /// </summary>
            public bool SetFunctionOpenState(int functionId,bool bOpen)
            {
                if(TemplateData == null)
                {
                    return false;
                }
                return TemplateData.SetFunctionOpenState(functionId, bOpen);
            }
        }
        /// <summary>
        /// 表白墙活动
        /// </summary>
        public partial class CConfessionWallInfo
        {
            private RENLABEX.Data.ConfessionWallData m_TemplateData;
            private E_ConfessionWallTagType m_ConfessionWallTagType;
            public int ConfessionWallActivityId { get; private set; }
            public List<CConfessionTagInfo> LtConfessionTagInfo { get; private set; }
            public RENLABEX.Data.ConfessionWallData TemplateData
            {
                get
                {
                    // Same cached lookup as the general activity template, keyed by
                    // ConfessionWallActivityId.
                    if (m_TemplateData == null || m_TemplateData.iId != ConfessionWallActivityId)
                    {
                        AData<RENLABEX.Data.ConfessionWallData>.Dict.TryGetValue(ConfessionWallActivityId, out m_TemplateData);
                    }
                    return m_TemplateData;
                }
            }
            public E_ConfessionWallTagType ConfessionWallTagType
            {
                get
                {
                    return m_ConfessionWallTagType;
                }
            }
            public void SetUp(message.SLoveWallOpenMsg20123 msg)
            {
                // Only the id is stored here. The template follows on the next read of
                // TemplateData.
                ConfessionWallActivityId = msg.id;
            }
        }
        #endregion
    }
}
