/*
 * Holds the experience bonuses shown to the player: the team bonus, fixed and percent item
 * bonuses, and the bonus from other full-level players. HaveExpPlus is true when any of these is
 * positive; for the full-level part it checks the player count rather than the bonus value.
 */
using LiteNet;
using message;

namespace RENLABEX.Game
{
    public class CExpPlus
    {
        /// <summary>
        /// 组队经验加成
        /// </summary>
        public int nTeamExpPlus;

        /// <summary>
        /// 道具加成值（固定值）
        /// </summary>
        public int nPropInt;

        /// <summary>
        /// 道具加成值（百分比）
        /// </summary>
        public int nPropPercent;

        /// <summary>
        /// 全满级玩家可提升的经验加成
        /// </summary>
        public CFullLevelExpPlus aFullLevelExpPlus = new CFullLevelExpPlus();

        public class CFullLevelExpPlus
        {
            /// <summary>
            /// 除自己外的满级玩家数
            /// </summary>
            public int nFullLevelCount;

            /// <summary>
            /// 全满级玩家的经验加成
            /// </summary>
            public int nFullLevelExpPlus;
        }

        public bool HaveExpPlus()
        {
            if ((nTeamExpPlus > 0) || (aFullLevelExpPlus != null && aFullLevelExpPlus.nFullLevelCount > 0) || (nPropInt > 0) || (nPropPercent > 0))
            {
                return true;
            }

            return false;
        }
    }
}
