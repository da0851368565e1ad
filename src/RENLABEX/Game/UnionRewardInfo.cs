/*
 * Two plain data holders: an item id with a value, and a role's name, id, value and rank, which
 * are set together through the constructor.
 */
using System;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class UnionRewardInfo
    {
        public int m_itemID;
        public int m_value;
    }

    public class UnionDungeonFoundInfo
    {
        public int m_value;
        public int m_roleId;
        public int m_Rank;
        public String m_roleName ="";

        public UnionDungeonFoundInfo(String roleName, int value, int roleId, int Rank)
        {
            m_roleName = roleName;
            m_value = value;
            m_roleId = roleId;
            m_Rank = Rank;
        }
    }
}
