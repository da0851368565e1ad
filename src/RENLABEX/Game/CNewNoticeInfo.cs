/*
 * CNewNoticeInfo carries one notice about a newly opened function, interest or skill change. It
 * holds its type, a function id, an interest id and two skill objects. All five values are fixed
 * by the constructor and exposed only through getters, so a notice cannot change after it is
 * built.
 */
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 新功能、兴趣、社团通知
    /// </summary>
    public class CNewNoticeInfo
    {
        /// <summary>
        /// 通知类型
        /// </summary>
        private E_NewNoticeType m_eNewNoticeType;
        /// <summary>
        /// 解锁的功能Id
        /// </summary>
        private int m_nNewFuncId;
        /// <summary>
        /// 解锁的 兴趣Id
        /// </summary>
        private int m_nNewInterestId;

        /// <summary>
        /// 技能升级信息
        /// </summary>
        private SkillUpdateInfo m_skillUpdateInfo;

        /// <summary>
        /// 技能位置信息
        /// </summary>
        private SkillPositionInfo m_skillPositionInfo;

        /// <summary>
        /// Stores the arguments exactly as passed, with no checks, so zero ids or null skill
        /// objects come back unchanged from the getters.
        /// </summary>
        public CNewNoticeInfo(E_NewNoticeType type, int funcId, int interestId, SkillUpdateInfo skillInfo, SkillPositionInfo skillPositionInfo)
        {
            m_eNewNoticeType = type;
            m_nNewFuncId = funcId;
            m_nNewInterestId = interestId;
            m_skillUpdateInfo = skillInfo;
            m_skillPositionInfo = skillPositionInfo;
        }

        public E_NewNoticeType NewNoticeType
        {
            get
            {
                return m_eNewNoticeType;
            }
        }

        public int NewFuncId
        {
            get
            {
                return m_nNewFuncId;
            }
        }

        public int NewInterestId
        {
            get
            {
                return m_nNewInterestId;
            }
        }

        public SkillUpdateInfo NewSkillUpdateInfo
        {
            get
            {
                return m_skillUpdateInfo;
            }
        }

        public SkillPositionInfo NewSkillPositionInfo
        {
            get
            {
                return m_skillPositionInfo;
            }
        }

    }
}
