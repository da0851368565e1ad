/*
 * Turns server union data into one row object for union lists. A UnionInfo message maps straight
 * into CUnionListInfo. An InviteUnionInfo message first becomes a CUnionInvitationInfo, whose
 * public fields then feed CUnionListInfo's second constructor. That constructor sets the apply
 * state, daily activity and preserved money to -1. After construction only UnionApplyState can
 * change, and every other property just returns its private field.
 */
using System;
using message;

namespace RENLABEX.Game
{/// <summary>
 /// 提供公会列表需要的所有列表数据，因为服务器传过来的数据结构不能直接满足需求
 /// </summary>
    public class CUnionListInfo
    {
        private int m_nUnionId;
        private String m_nUnionName;
        private int m_nUnionLvl;
        private E_Camp m_nUnionCamp;
        private int m_nUnionMemberNum;
        private int m_nUnionMemberMax;
        private int m_bUnionApplyState;
        private int m_nWeekActiveNum;
        private int m_nLimitLevelJoin;
        private bool m_bIsAutoJoin;
        private int m_nActiveNum;
        private int m_nDayActiveNum;
        private int m_nPreserveMoney;
        private String m_strUninoNotice;
        private String m_strPresidentName;
        private int m_strPresidentId;
        private int m_strPresidentPower;
        private int m_nUnionPosition;
        private int m_nUnionProsperity;
        private CUnionIconInfo m_aHeadInfo;
        private int m_nUnionTicket;
        private RENLABEX.Data.UnionPositionData m_nUnionPositionData;
        private int m_nHonorLevel;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info"></param>
        public CUnionListInfo(UnionInfo info)
        {
            m_nUnionId = info.unionId;
            // Casting an int to E_Camp never fails. A camp id with no matching member is kept as
            // its raw number.
            m_nUnionCamp = (E_Camp)info.campId;
            m_nUnionName = info.name;
            m_nUnionLvl = info.level;
            m_nUnionMemberNum = info.currentNum;
            m_nUnionMemberMax = info.maxNum;
            // The message's applyType is stored unchanged, while the invitation constructor stores
            // -1 here instead.
            m_bUnionApplyState = info.applyType;
            m_nWeekActiveNum = info.weekActiveNum;
            m_nLimitLevelJoin = info.limitLevelJoin;
            m_nActiveNum = info.activeNum;

            m_nDayActiveNum = info.dayActiveNum;
            m_nPreserveMoney = info.preserveMoney;

            m_strUninoNotice = info.uninoNotice;
            m_strPresidentName = info.chairmanName;
            m_strPresidentId = info.chairmanId;
            m_strPresidentPower = info.chairmanBattlePower;
            m_bIsAutoJoin = info.isAutoJoin;
            m_nHonorLevel = info.powerRankLevel;
      
        }

        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="info"></param>
        public CUnionListInfo(CUnionInvitationInfo info)
        {
            m_nUnionId = info.nUnionId;
            // Same unchecked int-to-E_Camp cast as in the first constructor.
            m_nUnionCamp = (E_Camp)info.nUnionCamp;
            m_nUnionName = info.strUnionName;
            m_nUnionLvl = info.nUnionLevel;
            m_nUnionMemberNum = info.nUnionMemberNum;
            m_nUnionMemberMax = info.nUnionMemberMax;
            // An invitation carries no apply type, so the field holds -1 until UnionApplyState is
            // set.
            m_bUnionApplyState = -1;
            m_nWeekActiveNum = info.nWeekActiveNum;
            m_nLimitLevelJoin = info.nLimitLevelJoin;
            m_nActiveNum = info.nActiveNum;

            // 主界面邀请，服务器没有返回这2个字段，访问不到
            m_nDayActiveNum = -1;
            m_nPreserveMoney = -1;

            m_strUninoNotice = info.strUninoNotice;
            m_strPresidentName = info.strUnionBoss;
            m_strPresidentId = info.strPresidentId;
            m_strPresidentPower = info.strPresidentPower; 
        }

        /// <summary>
        /// 公会Id
        /// </summary>
        public int UnionId
        {
            get { return m_nUnionId; }
        }

        /// <summary>
        /// 公会名称
        /// </summary>
        public String UnionName
        {
            get { return m_nUnionName; }
        }

        /// <summary>
        /// 公会等级
        /// </summary>
        public int UnionLvl
        {
            get { return m_nUnionLvl; }
        }

        /// <summary>
        /// 公会所属阵营
        /// </summary>
        public E_Camp UnionCamp
        {
            get { return m_nUnionCamp; }
        }

        /// <summary>
        /// 公会人数
        /// </summary>
        public int UnionMemberNum
        {
            // Read together with UnionMemberMax. For example, a union with 18 of 30 places filled
            // gives 18 here and 30 there.
            get { return m_nUnionMemberNum; }
        }

        /// <summary>
        ///  公会总数
        /// </summary>
        public int UnionMemberMax
        {
            get { return m_nUnionMemberMax; }
        }

        /// <summary>
        /// 公会申请状态
        /// </summary>
        public int UnionApplyState
        {
            get { return m_bUnionApplyState; }
            // This is the only setter in the class, so the apply status can be changed on an
            // existing row without building a new one from a message.
            set { m_bUnionApplyState = value; }
        }

        /// <summary>
        /// 公会周活跃度
        /// </summary>
        public int UnionWeekActiveNum
        {
            get { return m_nWeekActiveNum; }
        }

        /// <summary>
        /// 公会加入条件(角色等级)
        /// </summary>
        public int UnionLimitLevelJoin
        {
            get { return m_nLimitLevelJoin; }
        }

        /// <summary>
        /// 公会活跃度
        /// </summary>
        public int UnionActiveNum
        {
            // The total activity as given by the message. The weekly figure is kept separately in
            // UnionWeekActiveNum, and both constructors copy the two values directly.
            get { return m_nActiveNum; }
        }

        /// <summary>
        /// 公会日增长活跃度
        /// </summary>
        public int UnionDayActiveNum
        {
            // Reads -1 for rows built from an invitation.
            get { return m_nDayActiveNum; }
        }

        /// <summary>
        /// 公会保有总资金
        /// </summary>
        public int UnionPreserveMoney
        {
            // Reads -1 for rows built from an invitation.
            get { return m_nPreserveMoney; }
        }

        /// <summary>
        /// 公会公告
        /// </summary>
        public String UnionNotice
        {
            get { return m_strUninoNotice; }
        }
        /// <summary>
        /// 公会会长
        /// </summary>
        public String UnionPresidentName
        {
            get { return m_strPresidentName; }
        }
        /// <summary>
        /// 是否自动加入帮会
        /// </summary>
        public bool UnionIsAutoJoin
        {
            get { return m_bIsAutoJoin; }
        }
        /// <summary>
        /// 公会会长Id
        /// </summary>
        public int UnionPresidentId
        {
            get { return m_strPresidentId;  }
        }
           /// <summary>
        /// 公会会长战力
        /// </summary>
        public int UnionPresidentPower
        {
            get { return m_strPresidentPower; }
        }

           /// <summary>
           /// 公会成员职位
           /// </summary>
        public int UnionPosition
        {
            get { return m_nUnionPosition; }
        }

           /// <summary>
           /// 繁荣度
           /// </summary>
        public int UnionProsperity
        {
            get { return m_nUnionProsperity; }
        }
        /// <summary>
        /// 公会图标
        /// </summary>
        public CUnionIconInfo UnionHeadInfo
        {
            get { return m_aHeadInfo; }
        }

        /// <summary>
        /// 公会贡献
        /// </summary>
        public int UnionTicket
        {
            get { return m_nUnionTicket; }
        }

        public RENLABEX.Data.UnionPositionData GetUnionPositionData
        {
            get { return m_nUnionPositionData;  }
        }

        /// <summary>
        /// 公会排行等级
        /// </summary>
        public int HonorLevel
        {
            // Comes from powerRankLevel in the UnionInfo message.
            get { return m_nHonorLevel; }
        }

    }

    /// <summary>
    /// Plain carrier for the union data inside an InviteUnionInfo message. CUnionListInfo's second
    /// constructor reads its public fields directly.
    /// </summary>
    public class CUnionInvitationInfo
    {
        public int nUnionId;
        public int nUnionCamp;
        public String strUnionName;
        public String strUnionBoss;
        public int nUnionLevel;
        public int nUnionMemberNum;
        public int nUnionMemberMax;
        public int nWeekActiveNum;
        public int nLimitLevelJoin;
        public int nActiveNum;
        public String strUninoNotice;
        public int strPresidentId;
        public int strPresidentPower;
        public int nUnionProsperous; // 公会繁荣度
        public CUnionIconInfo cUnionIconInfo;

        /// <summary>
        /// Copies the message fields into the public fields and renames some on the way. For
        /// example, unionLv becomes nUnionLevel and chairmanName becomes strUnionBoss.
        /// </summary>
        public CUnionInvitationInfo(InviteUnionInfo msg)
        {
            nUnionId = msg.unionId;
            strUnionName = msg.unionName;
            nUnionLevel = msg.unionLv;
            nUnionCamp = msg.unionCamp;
            strUnionBoss = msg.chairmanName;
            nUnionMemberNum = msg.currentNum;
            nUnionMemberMax = msg.maxNum;
            nWeekActiveNum = msg.weekActiveNum;
            nLimitLevelJoin = msg.limitLevelJoin;
            nActiveNum = msg.activeNum;
            strUninoNotice = msg.uninoNotice;
            strPresidentId = msg.chairmanId;
            strPresidentPower = msg.chairmanBattlePower;
        }
    }
}
