/*
 * Client-side models for ladder and arena modes. Reward entries and pattern objects look up config
 * rows in AData dictionaries on first use and cache them. LadderPvPingData is fed by the 607 and
 * 608 messages, turns score milestones into notices and one-shot effect flags, and rebuilds
 * per-player rows. LadderPatternBase and LadderTeamModel store season, rank and reward-count state
 * from the 596, 597 and 614 responses, keep stale flags that say whether those requests are still
 * wanted, run the matchmaking checks and push red-point state to LogicRedPoint.
 */
using UnityEngine;
using message;
using System.Collections.Generic;
using RENLABEX.Data;
using System;
using LiteExtra;

namespace RENLABEX.Game
{
	//勇士战场 或者 阵营战场
	public class LanderCampRewardInfo
	{
		/// <summary>
		/// Stores only the id and state; the config row is looked up later through TempData.
		/// </summary>
		public LanderCampRewardInfo(int _rewardId, int _rewardState)
		{
			nRewardId = _rewardId;
			nRewardState = _rewardState;
		}
		public int nRewardId;//奖励ID
		public int nRewardState;// 1.可以领取    2.已经领取

		private LadderRewardsData m_date;
		/// <summary>
		/// Looks up the LadderRewardsData row keyed by nRewardId on first read and keeps it; if the
		/// id is missing, TryGetValue leaves the field null and the lookup runs again on the next
		/// read.
		/// </summary>
		public LadderRewardsData TempData
		{
			get
			{
				if(m_date == null)
				{
					AData<LadderRewardsData>.Dict.TryGetValue(nRewardId, out m_date);
				}
				return m_date; 
			}
		}


		/// <summary>
		/// True only when the state is exactly 2. RefreshRedPoint in LadderTeamModel shows the red
		/// point whenever any entry reports true here.
		/// </summary>
		public bool IsGetAward()
		{
			return nRewardState == 2;
		}

	}


	//比武场 组队模式
	public class LanderTeamRewardInfo
	{
		public LanderTeamRewardInfo(int _rewardId, int _rewardState)
		{
			nRewardId = _rewardId;
			nRewardState = _rewardState;
		}
		public int nRewardId;//奖励ID
		public int nRewardState;// 1.可以领取    2.已经领取

		private LadderSmallLevelData m_date;
		/// <summary>
		/// Same lazy lookup as the camp reward, but against LadderSmallLevelData, so the reward id
		/// doubles as a small-level id.
		/// </summary>
		public LadderSmallLevelData TempData
		{
			get
			{
				if(m_date == null)
				{
					AData<LadderSmallLevelData>.Dict.TryGetValue(nRewardId, out m_date);
				}
				return m_date;
			}
		}


		/// <summary>
		/// True only for state 2; UpdateTeamAward sets claimed entries to 1, which makes this
		/// return false.
		/// </summary>
		public bool IsGetAward()
		{
			return nRewardState == 2;
		}

	}


	//天梯数据 内部发生逻辑改变 就需要刷新的数据
	public class LadderPvPingData
	{
		//竞赛的类别
		public ELadderType m_eLadderType;
		//竞赛的玩法
		public E_LadderPlayType m_ePlayType;
		//赛程的倒计时
		public long m_fCountdownTime;
		//玩家的队伍左边的阵营名称
		public string m_sLeftTitle = "";
		//玩家的队伍右边的阵营名称
		public string m_sRightTitle = "";
		//队伍左边的分值
		public int m_nLeftScore;
		//队伍右边的分值
		public int m_nRightScore;
		//判断自己是否在左边
		public bool m_bSelfIsLeft;
		//倒计时
		public int m_endTime;


		//需要显示的阵营点位积分
		#region 

		public List<LanderBattlePointList> m_campPoints;

        /// <summary>
        /// Pending flags set by the 608 SetUp when a milestone notice fires; each is handed out
        /// once through LeftEffect or RightEffect.
        /// </summary>
        private bool bLeftEffect = false;
        private bool bRightEffect = false;

        /// <summary>
        /// Read-and-clear: the first read after a left-side milestone returns true and resets the
        /// flag, so a UI polling every frame triggers the effect once.
        /// </summary>
        public bool LeftEffect
        {
            get 
            {
                if (bLeftEffect)
                {
                    bLeftEffect = false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same read-and-clear behaviour as LeftEffect, for the right side.
        /// </summary>
        public bool RightEffect
        {
            get
            {
                if (bRightEffect)
                {
                    bRightEffect = false;
                    return true;
                }
                return false;
            }
        }
		
		/// <summary>
		/// Casts the raw integers in message 607 straight to the enums, so values unknown to the
		/// enums are stored as they are.
		/// </summary>
		public void SetUp(SLanderBattleUpdateStateMsg607 msg)
		{
			m_eLadderType = (ELadderType)msg.landerType;
			m_ePlayType = (E_LadderPlayType)msg.battleState;
			m_fCountdownTime = msg.countDownTime;
		}


		//第六百零八条信息
		public void SetUp(SLanderBattleProgressMsg608 msg, LadderConfigData LadderConfigTemplate)
		{

            // The milestone check runs before the new scores are stored, so m_nLeftScore and
            // m_nRightScore still hold the previous update's values here.
            if (LadderConfigTemplate != null && LadderConfigTemplate.arrLadderpvp_node_message != null)
			{
                // The leading side is the one with the strictly higher score; on a tie bLeft is
                // false and the right score is used.
                bool bLeft = msg.leftPoint > msg.rightPoint;
                int ncore = bLeft ? msg.leftPoint : msg.rightPoint;
				// Walks the milestone array from the end and stops at the first entry whose
				// nNeedPoint the leading score reaches. Example: thresholds 100, 200, 300,
				// previous leading score 150, new 220. Index 2 needs 300 and is skipped. Index 1
				// needs 200, which 220 reaches and 150 did not, so the notice for 200 fires.
				for(int i = LadderConfigTemplate.arrLadderpvp_node_message.Length - 1; i >= 0; --i)
				{
					if(LadderConfigTemplate.arrLadderpvp_node_message[i] != null  
					   && LadderConfigTemplate.arrLadderpvp_node_message[i].nNeedPoint <= ncore)
					{
						//小于 不触发
						//等于等于一定要等于最开始的值
						int n =  bLeft ? m_nLeftScore : m_nRightScore;
						// No notice when this side had already reached the threshold before, or
						// when its stored score is 0. This means the first update after
						// construction or DeleteData never announces milestones.
						if(n >= LadderConfigTemplate.arrLadderpvp_node_message[i].nNeedPoint || n == 0)
						{
							break;
						}
						// m_bSelfIsLeft is reassigned only further down, so this uses the side
						// flag from the previous 608 message.
						bool bSelfWili = m_bSelfIsLeft ? bLeft : !bLeft;
						CGameMaster.Instance.MoudlePlay.ShowNotice(
							bSelfWili ? LadderConfigTemplate.arrLadderpvp_node_message[i].nOwnTips : LadderConfigTemplate.arrLadderpvp_node_message[i].nEnemyTips,
							0);
                        // Exactly one of the two effect flags is raised, for the side that crossed
                        // the milestone.
                        bLeftEffect = bLeft;
                        bRightEffect = !bLeft;
						break;
					}
				}
			}
			
			// Stores the new state only after the milestone comparison, which needs the old
			// scores.
			m_nLeftScore = msg.leftPoint;
			m_nRightScore = msg.rightPoint;
			InitCampPoints(msg.campPoints);
			m_bSelfIsLeft = msg.isInleft;
			m_endTime = msg.endTime;
			// The side holding the local player gets string 90094610 and the other side gets
			// 90094609, so titles follow the player rather than fixed left and right.
			m_sLeftTitle = m_bSelfIsLeft ? CTools.GetTextByStrID(90094610) : CTools.GetTextByStrID(90094609);
			m_sRightTitle = !m_bSelfIsLeft ? CTools.GetTextByStrID(90094610) : CTools.GetTextByStrID(90094609);
		}

		/// <summary>
		/// 采用目前算法 队友之间排序不变 
		/// </summary>
		/// <param name="campPoints">Camp points.</param>
		void InitCampPoints(List<message.LanderBattlePointList> campPoints)
		{

			// Rebuilds the rows in server order, so teammates keep the order they arrived in. The
			// list object is reused when present and recreated after DeleteData sets it to null.
			if (m_campPoints == null)
			{

				m_campPoints = new List<LanderBattlePointList>();
			}
			m_campPoints.Clear();


			LanderBattlePointList MyCampInfo = null;

			LanderBattlePointList currData = null;

			// The local role id picks out the player's own row; if several rows match, the first
			// one wins.
			int selfId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
			for (int i = 0; i < campPoints.Count; ++i)
			{
				// Each message row is copied into a new client row, so UpdateOwnSide below always
				// starts from the raw server side flag.
				currData = new LanderBattlePointList(campPoints[i]);
				//谁是自己

				//判断是不是自己
				if(MyCampInfo == null && currData.spriteId == selfId)
				{
						//获取自己所在的阵营
						MyCampInfo = currData;
				}
				m_campPoints.Add(currData);
			}
			//确定好自己了 设置好谁是这个阵营
			//如果出现不可思异的情况 也不会导致崩溃
			if (MyCampInfo != null)
			{
				// Turns each row's left or right flag into a same-side-as-self flag. Example: self
				// isInleft false; ally row false becomes true, enemy row true becomes false, and
				// self becomes true. If no row matches self, the raw flags remain.
				bool bSelfOwnSide = MyCampInfo.BOwnSide();
				for (int i = 0; i < m_campPoints.Count; ++i)
				{
					m_campPoints[i].UpdateOwnSide(bSelfOwnSide);
				}
			}
		}


		/// <summary>
		/// Zeroes both scores, which also suppresses milestone notices on the next 608 update;
		/// nulling m_campPoints makes InitCampPoints allocate a new list.
		/// </summary>
		public void DeleteData()
		{
			m_eLadderType = ELadderType.None;
			m_ePlayType = E_LadderPlayType.None;
			m_sLeftTitle = "";
			m_sRightTitle = "";
			m_nLeftScore = 0;
			m_nRightScore = 0;
			m_campPoints = null;
		}
		#endregion 
		
	}

	public class LadderHistoryInfoModel 
	{
		/// <summary>
		/// A null info leaves every field at its default (0, null, false); isWin and isMvp count as
		/// true only when they equal 1.
		/// </summary>
		public LadderHistoryInfoModel(LadderHistoryInfo info)
		{
			if(info == null)
			{
				return; 
			}
			nBattleTime = info.battleTime; 
			nUseSkills = info.useSkills; 
			bIsWin = info.isWin == 1;
			nBattlePoint = info.battlePoint; 
			bIsMvp = info.isMvp == 1; 
		}
		public int nBattleTime; 
		public List<int> nUseSkills; 
		public bool bIsWin; 
		public int nBattlePoint; 
		public bool bIsMvp; 
	}

	/// <summary>
	/// One scoreboard row built from a message row; team display logic reads its side through
	/// BOwnSide.
	/// </summary>
	public class LanderBattlePointList
	{
		public ELadderType eLadderType; // 天梯比赛类型
		public int nRank; // 排位
		public int nCampID; // 阵营ID
		public string strName; // 玩家名称
		public int nCareer; // 职业
		public int nLevel; // 玩家等级
		public int nPeakLevel;//巅峰等级
		public int nKillNum; // 杀人数量
		public int nBeKillNum; // 被杀数量
		public int nPoint; // 阵营积分
		public List<int> ltCommendId; // 玩家称号
		public List<int> ltSkillid; // 使用技能
		public int nHurtValue; // 对玩家伤害值
		public int nHurtPercent; // 对玩家伤害百分比
		public int nBeHurtValue; // 被玩家伤害值
		public int nBeHurtPercent; // 被玩家伤害百分比
		public bool bIsMvp; // 是否MVP
		public int nLadderBigGrade;
		public bool bIsWin;
		public int spriteId;
		public E_Sex eSex;
        public bool bPlayerRobot;
        public int HonorLevel;

		/// <summary>
		/// Holds the raw is-in-left flag from the server until UpdateOwnSide runs, and the own-side
		/// flag afterwards.
		/// </summary>
		private bool bInleft;
        public LanderBattlePointList(message.LanderBattlePointList info)
        {   
            eLadderType = (ELadderType)info.ladderType;
            nRank = info.rank;
            nCampID = info.campId;
            strName = info.name;
            nCareer = info.career;
            nLevel = info.level;
            nPeakLevel = info.peakLevel;
            nKillNum = info.killNum;
            nBeKillNum = info.beKillNum;
            nPoint = info.point;
            ltCommendId = info.commendIds;
            ltSkillid = info.useSkillIds;
            nHurtValue = info.hurtValue;
            nHurtPercent = info.hurtPercent;
            nBeHurtValue = info.beHurtValue;
            nBeHurtPercent = info.beHurtPercent;
            bIsMvp = info.isMvp;
            nLadderBigGrade = info.ladderBigGrade;
            bIsWin = info.isWin;
            spriteId = info.roleId;
            // roleSex 0 maps to boy; any other value maps to girl.
            eSex = info.roleSex == 0 ? E_Sex.E_Sex_Boy : E_Sex.E_Sex_Girl;
            bPlayerRobot = info.isRobot;
            HonorLevel = info.powerRankLevel;
            bInleft = info.isInleft;
        }
		public bool BOwnSide()
		{
			return bInleft;
		}

		/// <summary>
		/// Sets the flag to whether this row's side equals the argument. It is not idempotent,
		/// since a second call with false flips the result back, so it must run once on freshly
		/// built rows, as InitCampPoints does.
		/// </summary>
		public void UpdateOwnSide(bool bSelfInLeft)
		{
			bInleft = bSelfInLeft == bInleft;
		}

        public bool BIsPlayerRobot()
        {

			return bPlayerRobot;
        }

		public string GetPlayerName()
		{
	            // Wraps the name in colour tags, one colour for the player's own side and another
	            // for the opposing side, closed by [-].
	            return (BOwnSide() ? "[99C9F4FF]" : "[E66456FF]") + strName + "[-]";
		}
	}

    public class LadderPatternBase
    {
        /// <summary>
        /// The integer id and the enum are treated as the same value, and that value is also the
        /// LadderTypeData key used by TemplatePattern.
        /// </summary>
        public LadderPatternBase(int id)
        {
            this.m_nLadderId = id;
            this.m_eLadderType = (ELadderType)id;
			}
			
        public LadderPatternBase(ELadderType type)
        {
            this.m_eLadderType = type;
            this.m_nLadderId = (int)m_eLadderType;
        }
        //当前这论当的天梯赛季
        public int m_nLadderSeason { get; protected set; }
        /// <summary>
        /// Set only by the team subclass from message 596.
        /// </summary>
        protected int m_nActiveBaseId;

        protected int m_nLadderId;
        //天梯的类型
        protected ELadderType m_eLadderType;

		/// <summary>
		/// Clamped at zero. Example: max 10 plus VIP 2 gives 12; with 13 rewards already counted
		/// the result is 0 rather than -1.
		/// </summary>
		public int nResidueBattleRewardCount 
		{
			get 
			{
				int reward =  nMaxBattleRewardCount - nBattleRewardCount;
				if (reward <= 0) 
				{
					return 0;
				}
				return reward;
			}
		}

		/// <summary>
		/// Base limit nPvp_Limit plus a VIP bonus; Ladder_10v10 uses thefort_double and every other
		/// type uses peakrank_double. Returns 0 when the type row is missing.
		/// </summary>
		public int nMaxBattleRewardCount 
		{
			get 
			{
				if(TemplatePattern != null)
				{
					//查看vip 再次奖励
					VipPrivilegeData vipPrivilegeData = CTools.GetVipPrivilege();
					
					int vipReward = 0;
					if(vipPrivilegeData != null)
					{
						vipReward = m_eLadderType != ELadderType.Ladder_10v10 ?
							vipPrivilegeData.peakrank_double :
							vipPrivilegeData.thefort_double;
					}
					return TemplatePattern.nPvp_Limit + vipReward ;
				}
				return 0;
			}
		}
		//赛季数据
		protected LadderSeasonData m_seasonData;
		//比勇武擂台场的累计次数;
        protected int nBattleRewardCount = 0;
        public bool BFirstEnter { get { return m_bisFirstEnter; } }
        protected bool m_bHasGameParam = false;
        public bool HasGameParam { get { return m_bHasGameParam; } }

        public int LadderId{ get { return m_nLadderId; } }

        public int ActiveBaseId { get { return m_nActiveBaseId; } }
		
        //赛季信息
        public LadderSeasonData SeasonData 
        {
            get 
            {
                if(m_seasonData == null) 
                {
                    // Keyed by m_nLadderSeason, which is 0 until a subclass stores the season;
                    // once a row is found it stays cached.
                    AData<LadderSeasonData>.Dict.TryGetValue(this.m_nLadderSeason,out m_seasonData);
                }
                return m_seasonData;
				}
			}
        //服务器响应消息
        protected bool m_bisFirstEnter = false;
        // 是否发包更新赛季信息
        private bool m_bUpdateParam597 = true;
        /// <summary>
        /// Marks both the season parameters and the 614 history as stale, so the next
        /// IsWantUpdateSeasonParam and IsWantUpdataSeasonHistoryResult calls both return true.
        /// </summary>
        public void SetUpdateParam()
        {
            m_bUpdateParam597 = true;
            m_bUpdateProfiles614 = true;
        }
        //基本玩法数据
        private LadderTypeData m_data;
        public LadderTypeData TemplatePattern 
        { 
            get 
            {
                if (m_data == null)
                {
                    // m_nLadderId is fixed at construction, so once a row is found it never needs
                    // replacing.
                    AData<LadderTypeData>.Dict.TryGetValue(m_nLadderId, out m_data);
                }
                return m_data; 
            }
        }
        public ELadderType LadderType { get { return m_eLadderType; } }
		
		//当前对应活动的数据
		protected CActivityInfo m_aActiveModel;
        // 是否发包更新个人赛季历史记录
        private bool m_bUpdateProfiles614 = true;
        /// <summary>
        /// Either match response, 597 or 596, clears the season-parameter flag; it becomes true
        /// again only through SetUpdateParam or ReSetUpdateParam.
        /// </summary>
        public virtual void SetUp(SLanderCampMatchResponseMsg597 msg)
        {
            m_bUpdateParam597 = false;
            m_bisFirstEnter = msg.isFirstEnter;
            nBattleRewardCount = msg.battleRewardCount;
        }

        public virtual void SetUp(SLanderTeamMatchResponseMsg596 msg)
        {
            m_bUpdateParam597 = false;
            m_bisFirstEnter = msg.isFirstEnter;
            nBattleRewardCount = msg.battleRewardCount;
        }

        /// <summary>
        /// Clears the history flag; the team override calls this first and then parses its own
        /// section of the message.
        /// </summary>
        public virtual void ResponseLadderHistory(SResponseLadderHistoryMsg614 msg)
        {
            m_bUpdateProfiles614 = false;
        }


        /// <summary>
        /// Base fallback returns 0 and null; LadderTeamModel overrides both when season data is
        /// available.
        /// </summary>
        public virtual int GetLadderRewardDetails()
		{
        	return 0;
        }
        public virtual List<LadderRewardsData.LadderCampReward> GetLadderRewardAward()
		{
        	return null;
			}
        /// <summary>
        /// 是否想更新赛季参数
        /// </summary>
        /// <returns>是否想更新赛季参数.</returns>
        public virtual bool IsWantUpdateSeasonParam()
        {
            return m_bUpdateParam597;
        }
        
        /// <summary>
        /// Unlike SetUpdateParam, marks only the season parameters stale and leaves the history
        /// flag alone.
        /// </summary>
        public void ReSetUpdateParam()
        {
            m_bUpdateParam597 = true;
        }

        /// <summary>
        /// 是否想更新赛季历史记录
        /// </summary>
        /// <returns>是否想更新赛季历史记录.</returns>
        public virtual bool IsWantUpdataSeasonHistoryResult()
        {
            return m_bUpdateProfiles614;
        }

		/// <summary>
		///这个可以做活动界面的检查
		///是否打开了 天梯
		/// </summary>
		public virtual bool IsOpenLadder(CMoudlePlay moudlyPlay, int _ActivityId)
		{
			// A first-enter flag from 596 or 597 bypasses the activity check entirely.
			if(m_bisFirstEnter)
			{
				//第一次进入就是开启的
				return true;
			}
			
	        if (moudlyPlay == null || moudlyPlay.LogicActivity == null)
	        {
	            return false;
	        }
			
			// A missing activity returns false silently; an existing one that cannot be entered
			// shows notice 90094676 before returning false.
			CActivityInfo cModel = moudlyPlay.LogicActivity.GetActivityInfo(_ActivityId);
			
	        if (cModel != null)
	        {
				if(!cModel.ActCanEnter)
				{
					moudlyPlay.ShowNotice(CTools.GetTextByStrID(90094676), 0, true);
				}
				
				return cModel.ActCanEnter;
			}
			return false;
		}
        
        /// <summary>
        /// 进行匹配这个方法;
        /// </summary>
        /// <param name="_activityId"></param>
        /// <returns></returns>
        public virtual bool IsCanMatching(CMoudlePlay moudlyPlay, int _activityId)
        {
            // Checks run in order and the first failure shows its notice and returns false.
            // Without a world or self it returns false with no notice.
            if (moudlyPlay != null && moudlyPlay.World != null && moudlyPlay.World.Self != null)
            {
                if (moudlyPlay.LogicLadder.IsInLadder)
                {
                    moudlyPlay.ShowNotice(90094684, 0);
                    return false;
                }
                if (moudlyPlay.TrialLogic.IsTrialing())
                {
                    moudlyPlay.ShowNotice(90094684, 0);
                    return false;
                }
                // The player's own level must reach nOpenLevel from the type row.
                if (moudlyPlay.World.Self.Level < TemplatePattern.nOpenLevel)
                {
                    moudlyPlay.ShowNotice(90094410, 0);
                    return false;
                }
                // IsOpenLadder may show its own notice when it fails.
                if(IsOpenLadder(moudlyPlay, _activityId) == false)
				{
					return false;
				}
                //判断队伍里面的玩家等级是否符合匹配
                if(moudlyPlay.TeamLogic != null && moudlyPlay.TeamLogic.HaveTeam)
                {
                    if(moudlyPlay.TeamLogic.SelfIsLeader() == false)
                    {
                        //自己不是队长谈一个屁的匹配
                        moudlyPlay.ShowNotice(90092219, 0);
                        return false;
                    }

                    // More members than nOpenRoleNum is rejected, while an equal count is allowed.
                    // Example: limit 3 with 4 members shows 90092221.
                    if(moudlyPlay.TeamLogic.MyTeamInfo != null && 
                        moudlyPlay.TeamLogic.MyTeamInfo.ltMemberList != null &&
                        moudlyPlay.TeamLogic.MyTeamInfo.ltMemberList.Count > TemplatePattern.nOpenRoleNum)
                    {
                        moudlyPlay.ShowNotice(90092221, 0);
                        return false;
                    }
                    if(moudlyPlay.TeamLogic.MyTeamInfo != null && moudlyPlay.TeamLogic.MyTeamInfo.ltMemberList != null)
                    {
                        List<CTeamMemberInfo>   teamList = moudlyPlay.TeamLogic.MyTeamInfo.ltMemberList;
                        bool bReturn = false;
                        // Does not stop at the first failure: every under-level member gets a
                        // named notice before the method returns false.
                        for(int i = 0; i < teamList.Count; i++)
                        {   
                            if(teamList[i] != null)
                            {    
                                if( teamList[i].nLevel < TemplatePattern.nOpenLevel)
                                {
                                    bReturn = true;
                                    moudlyPlay.ShowNotice(CTools.GetTextByStrID(90090934, new object[]{teamList[i].strRoleName}), 
										0, true);
                                }
                            }
                        }
                        if(bReturn)
                        {
                            return false; 
                        }
                    }
                    // The offline-teammate check runs last, after size and level.
                    if (moudlyPlay.TeamLogic.HasUnOnlineTeammate())
                    {
                        moudlyPlay.ShowNotice(90097475, 0);
                        return false;
                    }
                }
                return true;
            }
			return false;
        }

        
    }

    public class LadderTeamModel : LadderPatternBase
    {
        public LadderTeamModel(int id) : base(id)
        {

        }

        public LadderTeamModel(ELadderType type) : base(type)
        {

        }

        /// <summary>
        /// Small-level id, used as the key into LadderSmallLevelData; changing it through
        /// LadderLevel or 596 clears the cached row.
        /// </summary>
        private int m_nLadderLevel;
        private int m_nLadderStarNum;
        private int m_nLadderRankNum;
        private bool m_bMatch;
        private int m_nMatchWinNum;
        private int m_nMatchLose;
        private int m_dayMultReward;
		private int m_nCanReceiveReward;
        private LadderBigLevelData m_ladderBigData;
		private List<LanderTeamRewardInfo> m_ltSeasonReward;
        public List<LanderTeamRewardInfo> ArrSeasonReward
        {
            get { return m_ltSeasonReward; }

        }

        /// <summary>
        /// 是否晋级 需要当前比赛胜利才会产生这个是
        /// </summary>
        /// <returns></returns>
        public bool IsPromoted()
        {
            // Promotion means the star count equals the current small level's nStarNum.
            if (m_nLadderStarNum == LadderSammllLevelTempLate.nStarNum)
            {

                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否降级
        /// </summary>
        /// <returns></returns>
        public bool IsDemotion()
        {
            if (m_nLadderStarNum == 0)
            {
                // Demotion needs zero stars and rank points below nRankScore_down. Example: 30
                // points with threshold 50 gives -20, so true; 50 points gives 0, so false.
                int param = m_nLadderRankNum - LadderSammllLevelTempLate.nRankScore_down;
                if (param < 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断自己是否降段
        /// </summary>
        /// <returns><c>true</c> if this instance is demotion grading; otherwise, <c>false</c>.</returns>
        public bool IsDemotionGrading()
        {
            // Reloads the big-level row whenever its id differs from the current small level's
            // big-level id; a missing row returns false.
            if (m_ladderBigData == null || m_ladderBigData.iId != LadderSammllLevelTempLate.nLadderBigLevelId)
            {
                m_ladderBigData = null;
                if (!AData<LadderBigLevelData>.Dict.TryGetValue(LadderSammllLevelTempLate.nLadderBigLevelId, out m_ladderBigData))
                {
                    return false;
                }
            }
            // A tier drop is a demotion from the first small level listed in the big level.
            return IsDemotion() &&  
                m_ladderBigData.ltSmallLevel != null &&
                m_ladderBigData.ltSmallLevel.Length > 0 &&
                LadderSammllLevelTempLate.iId == m_ladderBigData.ltSmallLevel[0];
        }

        /// <summary>
        /// 判断是否进段位
        /// </summary>
        /// <returns><c>true</c>, if jin duan was ised, <c>false</c> otherwise.</returns>
        public bool IsJinDuan()
        {
            if (m_ladderBigData == null || m_ladderBigData.iId != LadderSammllLevelTempLate.nLadderBigLevelId)
            {
                m_ladderBigData = null;
                if (!AData<LadderBigLevelData>.Dict.TryGetValue(LadderSammllLevelTempLate.nLadderBigLevelId, out m_ladderBigData))
                {
                    return false;
                }
            }

            // A tier promotion is a promotion from the last small level listed in the big level.
            return IsPromoted() &&
                m_ladderBigData.ltSmallLevel != null &&
                m_ladderBigData.ltSmallLevel.Length > 0 &&
                LadderSammllLevelTempLate.iId == m_ladderBigData.ltSmallLevel[m_ladderBigData.ltSmallLevel.Length - 1];
        }

        public ItemNeed[] GetItemNeeds()
        {
            // Also replaces the big-level row shared with IsDemotionGrading and IsJinDuan.
            if (AData<LadderBigLevelData>.Dict.TryGetValue(LadderSammllLevelTempLate.nLadderBigLevelId, out m_ladderBigData))
            {
                return m_ladderBigData.RewardItemNeed;
            }
            return null;
        }

        public LadderSeasonTeamInfo LadderInfo { get { return m_aLadderInfo; } }
        private LadderSeasonTeamInfo m_aLadderInfo;


        public LadderSmallLevelData LadderSammllLevelTempLate
        {
            get
            {
                // Cached after the first successful lookup; a missing row returns null and is
                // looked up again on the next read.
                if (this.m_aLadderSammllLevel == null)
                {
                    if (!AData<LadderSmallLevelData>.Dict.TryGetValue(this.m_nLadderLevel,out m_aLadderSammllLevel))
                    {
                        return null;
                    }
                }
                return m_aLadderSammllLevel;
            }
        }

        /// <summary>
        /// Gets the ladder level.
        /// </summary>
        /// <value>The ladder level.</value>
        public int LadderLevel 
        {
            get 
            {
                return m_nLadderLevel;
            }
            set
            {
                // Clears the cached row only when the level really changes.
                if (m_nLadderLevel != value)
                {
                    this.m_aLadderSammllLevel = null;
                }
                this.m_nLadderLevel = value;
            }
        }

        public int LadderStarNum { get { return m_nLadderStarNum; } }

        public int LadderRankNum { get { return m_nLadderRankNum; } }

        public bool BMatch { get { return m_bMatch; } }

        public int DayMultReward { get { return m_dayMultReward; } }

        public int MatchLose { get { return m_nMatchLose; } }

        public int MatchWinnum { get { return m_nMatchWinNum; } }

		public int CanReceiveReward { get { return m_nCanReceiveReward; } }
		
        private LadderSmallLevelData m_aLadderSammllLevel;

		//请求 596 返回数据
        public override void SetUp(SLanderTeamMatchResponseMsg596 msg)
        {
            base.SetUp(msg);

            // Clears the cached small-level row before the new grade is stored, so the next read
            // uses the new key.
            if (m_nLadderLevel != msg.landerGrade)
            {
                m_aLadderSammllLevel = null;
            }
            m_nLadderSeason = msg.currSeasonId;
            m_nLadderLevel = msg.landerGrade;
            m_nLadderStarNum = msg.landerStar;
            m_nLadderRankNum = msg.landerPoint;
            m_bMatch = msg.isLevelMatch;
            m_nMatchWinNum = msg.levelMatchWinNum;
            m_nMatchLose = msg.levelMatchFailNum;
            m_dayMultReward = msg.dayMultReward;
            m_nActiveBaseId = msg.activeBaseId;
			m_nCanReceiveReward = msg.canReceiveReward;
			// The reward list is rebuilt only when the message carries one; otherwise the previous
			// list and red point remain. Entries are sorted ascending by reward id regardless of
			// server order.
			if(msg.ladderReward != null)
			{
			    if (m_ltSeasonReward == null)
                {
                    m_ltSeasonReward = new List<LanderTeamRewardInfo>();
                }
				m_ltSeasonReward.Clear();
				for(int i = 0; i < msg.ladderReward.Count; ++i)
				{
					m_ltSeasonReward.Add(new LanderTeamRewardInfo(msg.ladderReward[i].smallLadderId, msg.ladderReward[i].rewardState));
				}
				m_ltSeasonReward.Sort((x, y) =>
				                              {
				    return x.nRewardId.CompareTo(y.nRewardId);
				});

				RefreshRedPoint();
			}

			// A value of 1 forces the red point on; any other value leaves the state
			// RefreshRedPoint just set.
			if(msg.canReceiveReward == 1)
			{
				Show5v5RedPoint();
			}
		}

        public void RefreshRedPoint() 
        {
            bool bShow = false;
            // Shows the red point if any entry reports state 2. Show5v5RedPoint writes the same
            // red-point type, so the later of the two calls decides its state. A null list leaves
            // the red point unchanged.
            if (m_ltSeasonReward != null)
            {
                for (int i = 0; i < m_ltSeasonReward.Count; ++i)
                {
                    if (m_ltSeasonReward[i].IsGetAward())
                    {
                        bShow = true;
                        break;
                    }
                }
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(
                    RedPointFunctionType.LadderTeamLevelAward, bShow);
            }
        }
		//领取了奖励
		public void GetRewardChangeCurState()
		{
			// State 2 makes Show5v5RedPoint switch the red point off.
			m_nCanReceiveReward = 2;
			Show5v5RedPoint();
		}
		//显示
		public void Show5v5RedPoint()
		{
			CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderTeamLevelAward, m_nCanReceiveReward == 1);
		}
        //领取段位奖励成功
		public void UpdateTeamAward(SLadderTeamRewardResultMsg1080 msg)
		{
			// Sets every entry with the claimed id to state 1 and then recomputes the red point;
			// does nothing before the first 596 reward list.
			if(m_ltSeasonReward != null)
			{
				for(int i = 0; i < m_ltSeasonReward.Count; ++i)
				{
					if(m_ltSeasonReward[i].nRewardId == msg.smallLadderId)
					{
						m_ltSeasonReward[i].nRewardState = 1;
					}
				}
                RefreshRedPoint();
			}
		}

        public override void ResponseLadderHistory(SResponseLadderHistoryMsg614 msg)
        {
            base.ResponseLadderHistory(msg);

            // Only 3v3 and 5v5 read their section of the message; other types keep m_aLadderInfo
            // unchanged. The first response allocates the object and later ones update it in
            // place.
            switch (m_eLadderType)
            {
                case ELadderType.Ladder_3v3:
                    if (m_aLadderInfo == null)
                    {
                        m_aLadderInfo = new LadderSeasonTeamInfo(msg.ladder3v3Info);
                    }
                    else
                    {
                        m_aLadderInfo.SetUp(msg.ladder3v3Info);
                    }
                    break;
                case ELadderType.Ladder_5v5:
                    if (m_aLadderInfo == null)
                    {
                        m_aLadderInfo = new LadderSeasonTeamInfo(msg.ladder5v5Info);
                    }
                    else
                    {
                        m_aLadderInfo.SetUp(msg.ladder5v5Info);
                    }
                    break;
            }

            if (m_aLadderInfo != null)
            {
                // aHistoryRecords is never null after UpdateInfo, so this is true exactly when at
                // least one record exists.
                m_bHasGameParam = m_aLadderInfo.aHistoryRecords.Count > 0;
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>The data.</returns>
        public override int GetLadderRewardDetails()
        {
            if (SeasonData != null)
            {
                // Uses the season row and the big-level id of the current small level; without a
                // season row it falls back to the base result.
                return SeasonData.GetRewardDetails(m_eLadderType, this.LadderSammllLevelTempLate.nLadderBigLevelId);
            }
            return base.GetLadderRewardDetails();
        }

        public override List<LadderRewardsData.LadderCampReward> GetLadderRewardAward()
        {
            if (SeasonData != null)
            {
                return SeasonData.GetRewardAward(m_eLadderType, this.LadderSammllLevelTempLate.nLadderBigLevelId);
            }
            return base.GetLadderRewardAward();
        }

        /// <summary>
        /// Season summary for one team ladder, filled from message 614 through UpdateInfo.
        /// </summary>
        public class LadderSeasonTeamInfo
         {
            public int nWinCount; // 胜利数量
            public float nSeasonPoint; // 赛季积分
            public int nWinMvpCount; // 胜利MVP数量
            public int nFailMvpCount; // 失败MVP数量
            public int nTripleKillCount; // 3杀数量
            public int nBePraiseCount; // 被赞次数
            public int nBestLadderGrade; // 最高段位
            public int nDoubleKillCount; // 2杀数量
            public int nFiveKillCount; // 5杀数量
            public int nContinueWinCount; // 连胜次数
            public List<AchievementModel> nNewAchievementIds; // 新增成就
            public List<LadderHistoryInfoModel> aHistoryRecords; // 历史记录

            public LadderSeasonTeamInfo(message.LadderSeasonTeamInfo info)
            {
                UpdateInfo(info);
            }

            public void SetUp(message.LadderSeasonTeamInfo info)
            {
                UpdateInfo(info);
            }

            private void UpdateInfo(message.LadderSeasonTeamInfo info)
            {
                nWinCount = info.winCount;
                // The server value is divided by 100; for example 12345 becomes 123.45.
                nSeasonPoint = info.seasonPoint / 100f;
                nWinMvpCount = info.winMvpCount;
                nFailMvpCount = info.failMvpCount;
                nTripleKillCount = info.tripleKillCount;
                nBePraiseCount = info.bePraiseCount;
                nDoubleKillCount = info.doubleKillCount;
                nFiveKillCount = info.fiveKillCount;
                nBePraiseCount = info.bePraiseCount;
                nBestLadderGrade = info.bestLadderGrade;
                // Achievements are replaced only when the message includes them; otherwise the
                // earlier list is kept.
                if (info.achievements != null)
                {
                    if (nNewAchievementIds == null)
                    {
                        nNewAchievementIds = new List<AchievementModel>();
                    }
                    nNewAchievementIds.Clear();
                    for (int i = 0; i < info.achievements.Count; ++i)
                    {
                        nNewAchievementIds.Add(new AchievementModel(info.achievements[i]));
                    }
                }
                // The history list is always allocated, but its contents are replaced only when
                // the message carries records.
                if (aHistoryRecords == null)
                {
                    aHistoryRecords = new List<LadderHistoryInfoModel>();
                }
                if (info.historyRecords != null)
                {
                    aHistoryRecords.Clear();
                    for (int i = 0; i < info.historyRecords.Count; ++i)
                    {
                        aHistoryRecords.Add(new LadderHistoryInfoModel(info.historyRecords[i]));
                    }
                }
            }
        }
    }
}
