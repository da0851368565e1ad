/*
 * Holds union-war data that the client builds from server messages. UnionWarVSInfo turns one
 * battle entry into read-only fields and maps the numeric result to E_Result. UnionBattleHistory
 * keeps the win, loss and point totals and rebuilds its list of UnionWarVSInfo from each history
 * message. CUnionBattlePointRank copies one rank-board row, BattleMapMarkInfo pairs a role id with
 * a mark index, and SpriteEffectInfo stores a sprite's position, birth type and the tick at which
 * it ends.
 */
using System.Collections.Generic;
using UnityEngine;

using RENLABEX;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    // 战斗地图标记信息
    public class BattleMapMarkInfo
    {
        // id
        private int m_nRoleId;
        private int m_eMarkIndex;

        /// <summary>
        /// Overwrites role and mark together, so one object can be reused for another role.
        /// </summary>
        public void SetBattleMapMarkInfo(int roleId, int mark)
        {
            m_nRoleId = roleId;
            m_eMarkIndex = mark;
        }


        public int RoleId
        {
            get { return m_nRoleId; }
        }

        public int MarkIndex
        {
            get { return m_eMarkIndex; }
        }
    }

    /// <summary>
    /// 联盟战VS战报
    /// </summary>
    public class UnionWarVSInfo
    {
        //左队联盟id
        private int m_nLeftUnionId = 0;   
        //左队联盟名称
        private string m_strLeftUnionName = "";
        //右队联盟id
        private int m_nRightUnionId = 0;
        //右队联盟名称
        private string m_strRightUnionName = "";
        //对战结果
        private E_Result m_bBattleResult = E_Result.Deuce;
        //战报时间
        private int m_nBattleTime = 0;

        /// <summary>
        /// Copies the message fields once; the class has only getters, so a changed report needs a
        /// new instance.
        /// </summary>
        public UnionWarVSInfo(message.UnionBattleCreateInfo info)
        {
            m_nLeftUnionId = info.leftUnionId;
            m_strLeftUnionName = info.leftUnionName;
            m_nRightUnionId = info.rightUnionId;
            m_strRightUnionName = info.rightUnionName;
            m_nBattleTime = info.battleTime;
            // Maps -1 to Deuce, 0 to Faild and 1 to Success; any other value falls to default and
            // keeps the field's initial Deuce.
            switch (info.battleResult)
            {
                case -1:
                    m_bBattleResult = E_Result.Deuce;
                    break;
                case 0:
                    m_bBattleResult = E_Result.Faild;
                    break;
                case 1:
                    m_bBattleResult = E_Result.Success;
                    break;
                default:
                    break;
            }
        }

        public int LeftUnionId
        {
            get { return m_nLeftUnionId; }
        }

        public string LeftUnionName
        {
            get { return m_strLeftUnionName; }
        }

        public int RightUnionId
        {
            get { return m_nRightUnionId; }
        }

        public string RightUnionName
        {
            get { return m_strRightUnionName; }
        }

        public E_Result BattleResult
        {
            get { return m_bBattleResult; }
        }

        public int BattleTime
        {
            get { return m_nBattleTime; }
        }
    }

	//联盟战战况信息
    public class UnionBattleHistory
    {
		//胜利次数
        private int m_nWinNum = 0;
		//失败次数
        private int m_nFailNum = 0;
		//总积分
        private int m_nAllPoint = 0;
		//历史战报
		private List<UnionWarVSInfo> m_ltBattleList;
        public int WinNum
        {
            get { return m_nWinNum; }
        }

        public int FailNum
        {
            get { return m_nFailNum; }
        }

        public int AllPoint
        {
            get { return m_nAllPoint; }
        }

        /// <summary>
        /// Null until SetUnionBattleHistory has run once; after that the same list object is
        /// reused.
        /// </summary>
        public List<UnionWarVSInfo> BattleList
        {
            get { return m_ltBattleList; }
        }

		// 设置联盟对战战况信息
        public void SetUnionBattleHistory(message.SResponseUnionBattleHistoryMsg1369 msg)
        {
            m_nWinNum = msg.winNum;
            m_nFailNum = msg.failNum;
            m_nAllPoint = msg.allPoint;

            // Created on first use and then reused, so callers holding BattleList see the new
            // contents.
            if (m_ltBattleList == null)
            {
                m_ltBattleList = new List<UnionWarVSInfo>();
            }

            // Cleared first so each message replaces the history rather than appending to it; an
            // empty battleList leaves an empty list.
            m_ltBattleList.Clear();

            for (int i = 0; i < msg.battleList.Count; ++i)
            {
                UnionWarVSInfo vsInfo = new UnionWarVSInfo(msg.battleList[i]);
                m_ltBattleList.Add(vsInfo);
            }
        }
    }


    //联盟对抗赛排行榜联盟信息
    public class CUnionBattlePointRank
    {
        //联盟Id
        public int m_nUnionId = 0;
        //联盟名称
        public string m_strUnionName = "";
        //联盟战积分
        public int m_nBattlePoint = 0;
        //联盟等级
        public int m_nUnionLevel = 0;
        //排行榜名次
        public int m_nRank = 0;
        //天梯段位
        public int m_nLadderLevel = 0;
        //服务器名称
        public string m_strServerName = "";

        /// <summary>
        /// Copies every field of the rank row at construction; later changes need a new object.
        /// </summary>
        public CUnionBattlePointRank(message.UnionBattlePointRank rankInfo)
        {
            m_nUnionId = rankInfo.unionId;
            m_strUnionName = rankInfo.unionName;
            m_nBattlePoint = rankInfo.battlePoint;
            m_nUnionLevel = rankInfo.unionLevel;
            m_nRank = rankInfo.rank;
            m_nLadderLevel = rankInfo.ladderLevel;
            m_strServerName = rankInfo.serverName;
        }
    }

	//精灵buff效果信息
    public class SpriteEffectInfo
    {
        public SpriteEffectInfo(int spriteID, E_UnionWarSpriteBornType type, Vector2 pos, int persistTime)
        {
            m_bSpriteId = spriteID;
            m_vPos = pos;
            m_eBornType = type;
            // EndTime is persistTime × 1000 added to the current CTools.TickCount(); for example,
            // persistTime 5 at tick 20000 gives 25000. The sum uses int arithmetic, so a large
            // persistTime wraps around.
            m_nEndTime = persistTime * 1000 + CTools.TickCount();
        }
        //播放时结束播放时间
        private int m_nEndTime = 0;
        //精灵id
        private int m_bSpriteId = 0;
        //坐标
        private Vector2 m_vPos = Vector2.zero;
        //精灵出生类型
        private E_UnionWarSpriteBornType m_eBornType;

        public int EndTime
        {
            get { return m_nEndTime; }
        }

        public int SpriteId
        {
            get { return m_bSpriteId; }
        }

        public Vector2 Pos
        {
            get { return m_vPos; }
        }

        public E_UnionWarSpriteBornType BornType
        {
            get { return m_eBornType; }
        }
    }
}
