/*
 * Holds a union building's id and level, copied either from a BuildInfo network message or from
 * two plain values; it does no lookups of its own.
 */
using message;

namespace RENLABEX.Game
{
    public class CUnionBuildingInfo
    {
        /// <summary>
        /// buildingId
        /// </summary>
        public int m_nBuildingId;
        /// <summary>
        /// 建筑物等级
        /// </summary>
        public int m_nBuildingLvl;

        public CUnionBuildingInfo(BuildInfo buildInfo)
        {
            m_nBuildingId = buildInfo.buildId;
            m_nBuildingLvl = buildInfo.level;
        }

        public CUnionBuildingInfo(int buildingId, int buildingLvl)
        {
            this.m_nBuildingId = buildingId;
            this.m_nBuildingLvl = buildingLvl;
        }
    }
}
