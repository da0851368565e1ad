/*
 * Holds one battle skill's id, use count and cooldown, copied from a network message by SetUp,
 * which the constructor calls and which can be called again to refresh.
 */
using message;
namespace RENLABEX.Game
{
    public class BattleSkillInfo
    {
        private int m_nBattleSkillId;
        private int m_nUseCount;
        private int m_nUseCd;//使用技能对应的cd时间戳

        public int BattleSkillId
        {
            get { return m_nBattleSkillId; }
        }
        public int UseCount
        {
            get { return m_nUseCount; }
        }
        public int UseCd
        {
            get { return m_nUseCd; }
        }
        public BattleSkillInfo(message.BattleSkillInfo info)
        {
            SetUp(info);
        }

        public void SetUp(message.BattleSkillInfo info)
        {
            if (info == null)
                return;

            m_nBattleSkillId = info.battleSkillId;
            m_nUseCount = info.useCount;
            // A nonzero cooldown is shifted by the current CTools.TickCount() into a deadline, so
            // useCd 5 at tick 1000 stores 1005; zero stays zero.
            m_nUseCd = (info.useCd == 0) ? 0 : info.useCd + CTools.TickCount();
        }
    }
}
