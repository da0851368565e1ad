/*
 * Holds the client-side state of a union party: open flag and end time, the derived start time,
 * three bonfire cooldowns, the current quiz question, current and last activity rankings, and the
 * party area used for range checks. Question timing is computed on demand from config. The first
 * question starts party_question_first/1000 after PartyStartTime. Cycles of (party_question_length
 * + party_question_interval)/1000 then repeat, and each cycle opens with a question window of
 * party_question_length/1000. OpenEndTime must be set before the timing methods are used, because
 * PartyStartTime is derived from it.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using RENLABEX.Map;
    using LiteExtra;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CUnionPartyBuildInfo
    {
        private CVitalityInfo m_aLastVitalityInfo;
        private CVitalityInfo m_aCurVitalityInfo;
        private bool m_bOpen;
        private int m_nOpenEndTime;
        private int m_nPartyStartTime;
        private CUnionPartyQuestion m_aCurQuestion;
        /// <summary>
        /// Always holds three entries, all created in the constructor, so ResetData indexes them
        /// without null checks.
        /// </summary>
        private CBonfire[] m_ltBonfire;
        private Vector3 m_v3PartyArea;
        /// <summary>
        /// Client-space copy of m_v3PartyArea, filled on the first InRange call; m_bClientSet
        /// records that this has happened.
        /// </summary>
        private Vector3 m_v3PartyAreaClient;
        private int m_nPartyAreaRange;
        private bool m_bClientSet;

        public CUnionPartyBuildInfo(UnionConfigData aConfig)
        {
            this.m_v3PartyArea = aConfig.v3PartyPos;
            this.m_nPartyAreaRange = aConfig.sPartyAreaRange;
            this.m_ltBonfire = new CBonfire[3];
            for (int i = 0; i < this.m_ltBonfire.Length; i++)
            {
                this.m_ltBonfire[i] = new CBonfire();
            }
        }

        /// <summary>
        /// Returns the end of the current cycle's question window: cycle start plus question
        /// length. Example: PartyStartTime 1000, first 60000, length 30000, interval 90000 give a
        /// first question at 1060 and a cycle of 120. At 1250 the elapsed time is 190 and the
        /// offset is 70, so the result is 1250 - 70 + 30 = 1210, already past once the window has
        /// closed. The result is 0 before the first question or for a zero cycle.
        /// </summary>
        public int GetCurQuestingTime()
        {
            UnionConfigData data = UnionConfigData.GetData();
            int num = ((int) CGameMaster.Instance.CurServerTime) - (this.PartyStartTime + (data.party_question_first / 0x3e8));
            if (num < 0)
            {
                return 0;
            }
            // The sum is divided after adding, so a length plus interval below 1000 gives 0, and
            // the method returns before the modulo.
            int num2 = (data.party_question_length + data.party_question_interval) / 0x3e8;
            if (num2 == 0)
            {
                return 0;
            }
            int num3 = num % num2;
            return (((int) CGameMaster.Instance.CurServerTime) - num3) + (data.party_question_length / 0x3e8);
        }

        /// <summary>
        /// Smallest cooldown end among the bonfires; a null bonfire counts as 0.
        /// </summary>
        public int GetMinBonfiresTime()
        {
            if ((this.m_ltBonfire == null) || (this.m_ltBonfire.Length == 0))
            {
                return 0;
            }
            int nMinTime = 0x7fffffff;
            for (int i = 0; i < this.m_ltBonfire.Length; i++)
            {
                int cDEndTime = 0;
                if (this.m_ltBonfire[i] != null)
                {
                    cDEndTime = this.m_ltBonfire[i].CDEndTime;
                }
                if (cDEndTime < nMinTime)
                {
                    nMinTime = cDEndTime;
                }
            }
            return nMinTime;
        }

        /// <summary>
        /// Returns the start of the next cycle, or the first question time while that is still
        /// ahead. In the example above, at 1250 it gives 1250 - 70 + 120 = 1300. The result is 0
        /// for a zero cycle.
        /// </summary>
        public int GetNextQuestingTime()
        {
            UnionConfigData data = UnionConfigData.GetData();
            int num = this.PartyStartTime + (data.party_question_first / 0x3e8);
            int num2 = ((int) CGameMaster.Instance.CurServerTime) - num;
            if (num2 < 0)
            {
                return num;
            }
            int num3 = (data.party_question_length + data.party_question_interval) / 0x3e8;
            if (num3 == 0)
            {
                return 0;
            }
            int num4 = num2 % num3;
            return ((((int) CGameMaster.Instance.CurServerTime) - num4) + num3);
        }

        /// <summary>
        /// True when the next cycle starts before the party ends. A zero cycle yields 0, so it
        /// counts as true while OpenEndTime is positive.
        /// </summary>
        public bool HaveNextQuestion()
        {
            return (this.GetNextQuestingTime() < this.OpenEndTime);
        }

        /// <summary>
        /// The server position is converted to client space once and cached. ResetData does not
        /// clear m_bClientSet, so the cached value survives resets.
        /// </summary>
        public bool InRange(Vector3 v3)
        {
            if (!this.m_bClientSet)
            {
                MapConfig.Instance.ToClient(this.m_v3PartyArea, ref this.m_v3PartyAreaClient);
                this.m_bClientSet = true;
            }
            return CTools.IsNearVector(this.m_v3PartyAreaClient, v3, this.m_nPartyAreaRange, true);
        }

        /// <summary>
        /// True before the first question, for a zero cycle, or when the offset within the cycle is
        /// at least the question length. In the example, offset 70 &gt;= 30 means waiting.
        /// </summary>
        public bool InWaitQuesetion()
        {
            UnionConfigData data = UnionConfigData.GetData();
            int num = this.PartyStartTime + (data.party_question_first / 0x3e8);
            int num2 = ((int) CGameMaster.Instance.CurServerTime) - num;
            if (num2 < 0)
            {
                return true;
            }
            int num3 = (data.party_question_length + data.party_question_interval) / 0x3e8;
            if (num3 == 0)
            {
                return true;
            }
            return ((num2 % num3) >= (data.party_question_length / 0x3e8));
        }

        /// <summary>
        /// True as soon as any one bonfire is null or has a cooldown end at or before server time,
        /// not only when all of them have.
        /// </summary>
        public bool IsBonfireTimeout()
        {
            if ((this.m_ltBonfire == null) || (this.m_ltBonfire.Length == 0))
            {
                return true;
            }
            for (int i = 0; i < this.m_ltBonfire.Length; i++)
            {
                if (this.m_ltBonfire[i] == null)
                {
                    return true;
                }
                if (this.m_ltBonfire[i].CDEndTime <= CGameMaster.Instance.CurServerTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With a current question, this is false until its EndTimeSv; after that it is true only
        /// if another question is due before OpenEndTime. Without a question, it is true whenever
        /// the schedule is inside a question window.
        /// </summary>
        public bool QuesetionTimeout()
        {
            if (this.m_aCurQuestion != null)
            {
                if (CGameMaster.Instance.CurServerTime < this.m_aCurQuestion.EndTimeSv)
                {
                    return false;
                }
                if (this.HaveNextQuestion())
                {
                    return true;
                }
                return false;
            }
            return !this.InWaitQuesetion();
        }

        /// <summary>
        /// Clears party, question, ranking and bonfire cooldown state. The party area, its cached
        /// client copy and UnionActivityInfo are kept.
        /// </summary>
        public void ResetData()
        {
            this.m_aLastVitalityInfo = null;
            this.m_aCurVitalityInfo = null;
            this.m_aCurQuestion = null;
            this.m_bOpen = false;
            for (int i = 0; i < this.m_ltBonfire.Length; i++)
            {
                this.m_ltBonfire[i].CDEndTime = 0;
            }
            this.m_nOpenEndTime = 0;
            this.m_nPartyStartTime = 0;
        }

        public void SetCurQuesetion(CUnionPartyQuestion aQuesetion)
        {
            this.m_aCurQuestion = aQuesetion;
        }

        public CUnionActivityInfo UnionActivityInfo { get; set; }

        public CVitalityInfo CurVitalityInfo
        {
            get
            {
                return this.m_aCurVitalityInfo;
            }
            set
            {
                this.m_aCurVitalityInfo = value;
            }
        }

        public CUnionPartyQuestion CurQuestion
        {
            get
            {
                return this.m_aCurQuestion;
            }
        }

        public CBonfire[] Bonfires
        {
            get
            {
                return this.m_ltBonfire;
            }
        }

        public CVitalityInfo LastVitalityInfo
        {
            get
            {
                return this.m_aLastVitalityInfo;
            }
            set
            {
                this.m_aLastVitalityInfo = value;
            }
        }

        public bool Open
        {
            get
            {
                return this.m_bOpen;
            }
            set
            {
                this.m_bOpen = value;
            }
        }

        public int OpenEndTime
        {
            get
            {
                return this.m_nOpenEndTime;
            }
            set
            {
                this.m_nOpenEndTime = value;
                // OpenEndTime 5000 with party_time 3600000 gives PartyStartTime 5000 - 3600 =
                // 1400.
                this.m_nPartyStartTime = this.m_nOpenEndTime - (UnionConfigData.GetData().party_time / 0x3e8);
            }
        }

        public int PartyStartTime
        {
            get
            {
                return this.m_nPartyStartTime;
            }
        }

        public class CBonfire
        {
            public int CDEndTime { get; set; }
        }

        public class CUnionPartyQuestion
        {
            private int m_nQuestionId;
            private int m_nEndTimeSv;

            public CUnionPartyQuestion(int nQuestionId, int nEndTimeSV)
            {
                this.m_nQuestionId = nQuestionId;
                this.m_nEndTimeSv = nEndTimeSV;
            }

            public QuestionData GetQuestionData()
            {
                QuestionData data = null;
                AData<QuestionData>.Dict.TryGetValue(this.m_nQuestionId, out data);
                return data;
            }

            public int EndTimeSv
            {
                get
                {
                    return this.m_nEndTimeSv;
                }
            }
        }

        /// <summary>
        /// One ranking list, built from either message type in the message's order.
        /// </summary>
        public class CVitalityInfo
        {
            private CUnionPartyBuildInfo.CVitalityOneRoleInfo[] m_arrAll;

            public CVitalityInfo(IList<message.UnionPartyActiveInfo> msg)
            {
                this.m_arrAll = new CUnionPartyBuildInfo.CVitalityOneRoleInfo[msg.Count];
                for (int i = 0; i < this.m_arrAll.Length; i++)
                {
                    this.m_arrAll[i] = new CUnionPartyBuildInfo.CVitalityOneRoleInfo(msg[i]);
                }
            }

            public CVitalityInfo(IList<message.LastPartyActiveRankInfo> msg)
            {
                this.m_arrAll = new CUnionPartyBuildInfo.CVitalityOneRoleInfo[msg.Count];
                for (int i = 0; i < this.m_arrAll.Length; i++)
                {
                    this.m_arrAll[i] = new CUnionPartyBuildInfo.CVitalityOneRoleInfo(msg[i]);
                }
            }

            /// <summary>
            /// Linear search for the local role id; returns null if that role is not listed.
            /// </summary>
            public CUnionPartyBuildInfo.CVitalityOneRoleInfo GetSelfVitality()
            {
                int roleId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
                for (int i = 0; i < this.m_arrAll.Length; i++)
                {
                    if (this.m_arrAll[i].nRoleId == roleId)
                    {
                        return this.m_arrAll[i];
                    }
                }
                return null;
            }

            public bool IsSelfVitality(CUnionPartyBuildInfo.CVitalityOneRoleInfo aInfo)
            {
                return (aInfo.nRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId);
            }

            public CUnionPartyBuildInfo.CVitalityOneRoleInfo[] All
            {
                get
                {
                    return this.m_arrAll;
                }
            }
        }

        public class CVitalityOneRoleInfo
        {
            public int nRoleId;
            public string strName;
            public int nScore;
            public int nFire;
            public int nQuesetion;

            public CVitalityOneRoleInfo(message.UnionPartyActiveInfo msg)
            {
                this.nRoleId = msg.roleId;
                this.strName = msg.roleName;
                this.nScore = msg.activeNum;
                this.nFire = msg.fireNum;
                this.nQuesetion = msg.questionNum;
            }

            /// <summary>
            /// Only name and score are copied; nRoleId, nFire and nQuesetion stay 0.
            /// </summary>
            public CVitalityOneRoleInfo(message.LastPartyActiveRankInfo msg)
            {
                this.strName = msg.roleName;
                this.nScore = msg.activeNum;
            }
        }
    }
}
