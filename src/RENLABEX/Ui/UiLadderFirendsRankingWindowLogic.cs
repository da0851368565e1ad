/*
 * Defines ranking row models and the logic for the friends ranking window. LadderRankInfoModel
 * copies the shared fields from either a LadderRankInfo or a CampRankInfo; the team subclass adds
 * stars and the camp subclass adds weekly points. Open(LadderType) stores the mode, subscribes to
 * rank responses, requests page 0 of the friends ranking, and loads the main prefab plus a camp or
 * team row prefab. Each response replaces the list for its rank type in a dictionary, and Close
 * unsubscribes and drops the dictionary.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using message;


namespace RENLABEX.Ui
{
    public class LadderRankInfoModel
    {
        /// <summary>
        ///排名
        /// </summary>
        public int nRank;
        /// <summary>
        ///等级
        /// </summary>
        public int nLevel;
        /// <summary>
        ///巅峰等级
        /// </summary>
        public int nPeakLevel;
        /// <summary>
        ///职业
        /// </summary>
        public int nCarrer;
        /// <summary>
        ///名字
        /// </summary>
        public string strName;
        /// <summary>
        ///性别
        /// </summary>
        public int nSex;
        /// <summary>
        ///模式评分，战斗力
        /// </summary>
        public int nLadderGrade;
        /// <summary>
        /// 战斗力段位
        /// </summary>
        public int powerRankLevel;
        /// <summary>
        ///阵营
        /// </summary>
        public E_Camp eCamp;
        /// <summary>
        ///技能id
        /// </summary>
        public List<int> ltSkillId;
        /// <summary>
        /// The role id that LookRoleParam passes on to open personal info.
        /// </summary>
        public int nRoleId;

        public LadderRankInfoModel(LadderRankInfo msg)
        {
            nRank = msg.rank;
            nLevel = msg.level;
            nPeakLevel = msg.peakLevel;
            nCarrer = msg.carrer;
            strName = msg.name;
            nSex = msg.sex;
            nLadderGrade = msg.ladderGrade;
            ltSkillId = msg.skillIds;
            nRoleId = msg.roleId;
            powerRankLevel = msg.powerRankLevel;
            // The camp integer is cast to E_Camp without a range check.
            eCamp = (E_Camp)msg.camp;
        }
        public LadderRankInfoModel(CampRankInfo msg)
        {
            nRank = msg.rank;
            nLevel = msg.level;
            nPeakLevel = msg.peakLevel;
            nCarrer = msg.carrer;
            strName = msg.name;
            nSex = msg.sex;
            nLadderGrade = msg.ladderGrade;
            ltSkillId = msg.skillIds;
            nRoleId = msg.roleId;
            powerRankLevel = msg.powerRankLevel;
            eCamp = (E_Camp)msg.camp;
        }
        /// <summary>
        /// Leaves every field at its default, so strName and ltSkillId are null.
        /// </summary>
        public LadderRankInfoModel()
        {
        }
    }

    public class LadderRankInfoTeamModel : LadderRankInfoModel
    {
        /// <summary>
        ///阵别竟技场星数
        /// </summary>
        public int nLadderStar;

        public LadderRankInfoTeamModel(LadderRankInfo msg)
            : base(msg)
        {
            nLadderStar = msg.ladderStar;
        }
    }

    public class LadderRankInfoCampModel : LadderRankInfoModel
    {
        /// <summary>
        /// 阵别竟技场周积分
        /// </summary>
        public int nLadderWeekPoint;
        public LadderRankInfoCampModel(CampRankInfo msg)
            : base(msg)
        {
            // Weekly points are read from the message's source field.
            nLadderWeekPoint = msg.source;
        }
    }
    /// <summary>
    /// 竞技场好友排行逻辑
    /// </summary>
    public class UiLadderFriendsRankingWindowLogic : BomberUiLogicBase
    {

        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_FriendsRankingWindow/ui_Rank_FriendsRankingWindow.prefab";

        public const string strTeamRankingPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_FriendsRankingWindow/FriendsRankingWindow_FriendsRankingModel.prefab";
        public const string strCampRankingPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_FriendsRankingWindow/FriendsRankingWindow_CampRankingModel.prefab";

        /// <summary>
        /// Set by Open(LadderType). It chooses which row prefab Open loads and which mode later
        /// page requests carry.
        /// </summary>
        public ELadderType m_LadderType;

        /// <summary>
        /// One list per rank type. It is null until the first response and again after Close.
        /// </summary>
        Dictionary<E_RankType, List<LadderRankInfoModel>> m_dicLadderRank;

        public delegate void DeleteUpData(E_RankType RankType);
        public DeleteUpData EventUpData;

        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="MoudlePlay"></param>
        public UiLadderFriendsRankingWindowLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }
        public CMoudlePlay iMoudlePlay { get { return m_iMoudlePlay; } }
        public override void Open()
        {
            AddNeedResources(strMainUi,  TUiResourceType.EUi, false);
            // The 10v10 mode gets camp rows; every other mode gets team rows.
            if (m_LadderType == ELadderType.Ladder_10v10)
            {
                AddNeedResources(strCampRankingPanel,  TUiResourceType.EPanel, false);
            }
            else
            {
                AddNeedResources(strTeamRankingPanel, TUiResourceType.EPanel, false);
            }

            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicLadder.EventUpdateLadderRanks -= HandleLadderRanks;
            m_dicLadderRank = null;
            base.Close();
        }
        public void Open(ELadderType LadderType)
        {
            m_LadderType = LadderType;
            // Subscribed here and removed in Close.
            m_iMoudlePlay.LogicLadder.EventUpdateLadderRanks += HandleLadderRanks;

            // The request is sent before the window opens, and the rows arrive later through
            // HandleLadderRanks.
            m_iMoudlePlay.LogicLadder.SendRequestLadderRanks(E_RankType.Friends, LadderType, 0);
            Open();
        }

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="nRoleId"></param>
        public void LookRoleParam(int nRoleId)
        {
            m_iMoudlePlay.PersonalInfoLogic.Open(nRoleId);
        }
        /// <summary>
        /// 得到阵营arena好友排名数据
        /// </summary>
        /// <param name="eRankType"></param>
        /// <returns></returns>
        public List<LadderRankInfoModel> GetLadderRanks(E_RankType eRankType = E_RankType.Friends)
        {
            // Returns null both before any response and when this rank type has not been received.
            if (m_dicLadderRank == null || !m_dicLadderRank.ContainsKey(eRankType))
            {
                return null;
            }
            return m_dicLadderRank[eRankType];
        }

        //判断排行榜是否已经拿到数据
        public bool IsOpenLadderRanks(E_RankType eRankType)
        {
            // Missing data sends a request for page 0 and returns false. The method returns true
            // once any response for the type is stored.
            if (m_dicLadderRank == null || m_dicLadderRank.ContainsKey(eRankType) == false)
            {
                SendRequestLadderRanks(eRankType,0);
                return false;
            }
            return true;
        }

        #region 网络

        void HandleLadderRanks(SResponseLadderRanksMsg612 msg)
        {
            E_RankType eType = (E_RankType)msg.rankType;
            // The dictionary is created on the first response after an Open.
            if (m_dicLadderRank == null)
            {
                m_dicLadderRank = new Dictionary<E_RankType, List<LadderRankInfoModel>>();
            }
            if (m_dicLadderRank.ContainsKey(eType) == false)
            {
                m_dicLadderRank.Add(eType, new List<LadderRankInfoModel>());
            }
            else
            {
                // The existing list is cleared and refilled, so a newer response replaces the old
                // rows and the list object stays the same.
                m_dicLadderRank[eType].Clear();
            }
            // A message ladderType of 3 builds camp rows; any other value builds team rows.
            if (msg.ladderType != 3)
            {
                // A null row list still leaves an empty list stored, so IsOpenLadderRanks treats
                // the type as received.
                if (msg.ladderRank != null)
                {
                    for (int i = 0; i < msg.ladderRank.Count; i++)
                    {
                        m_dicLadderRank[eType].Add(new LadderRankInfoTeamModel(msg.ladderRank[i]));
                    }
                }
            }
            else
            {
                if (msg.campRank != null)
                {
                    for (int i = 0; i < msg.campRank.Count; i++)
                    {

                        m_dicLadderRank[eType].Add(new LadderRankInfoCampModel(msg.campRank[i]));
                    }
                }
            }

            if (EventUpData != null)
            {
                EventUpData(eType);
            }
        }

        /// <summary>
        /// Uses the mode stored by Open(LadderType).
        /// </summary>
        void SendRequestLadderRanks(E_RankType RankType, int requestIndex)
        {
            m_iMoudlePlay.LogicLadder.SendRequestLadderRanks(RankType, m_LadderType, requestIndex);
        }



        #endregion
    }
}
