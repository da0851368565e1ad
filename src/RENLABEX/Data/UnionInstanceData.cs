/*
 * Holds one point of the "unioncopy_point" table: copy name, star rating, monster id, boss size,
 * description, reward tips and a raw HP string. The kill award list and the box award list are
 * both parsed by ConvertUnionCopyAwardData. CopyMasterData fetches the MonsterData row lazily, and
 * m_nMonsterHp parses the HP string on demand.
 */
namespace RENLABEX.Data
{
    using LiteExtra;
    using System.Collections.Generic;

    [CSVData("unioncopy_point")]
    public class UnionInstanceData : AData<UnionInstanceData>
    {
        [ADataAttribute.ParamProperty("copy_name")]
        public int m_nCopyName;
        [ADataAttribute.ParamProperty("copy_star")]
        public int m_nCopyStar;
        [ADataAttribute.ParamProperty("copy_monster")]
        public int m_nCopyMonsterId;
        private MonsterData m_MonsterData;
        [ADataAttribute.ParamProperty("boss_size")]
        public int boss_size;
        [ADataAttribute.ParamProperty("monster_desc")]
        public int m_nDesc;
        [ADataAttribute.ParamProperty("monster_kill"), ConvertUnionCopyAwardData]
        public List<UnionCopyKillMasterAward> m_ltKillMasterAward;
        [ADataAttribute.ParamProperty("monster_speed"), ConvertUnionCopyAwardData]
        public List<UnionCopyKillMasterAward> m_ltBoxAward;
        [ADataAttribute.ParamProperty("reward_tips")]
        public int m_nRewardHelp;
        [ADataAttribute.ParamProperty("monster_hp")]
        public string m_nmonsterHp;

        public MonsterData CopyMasterData
        {
            get
            {
                // A missing monster id leaves the field null, so the lookup runs again on each
                // access.
                if (this.m_MonsterData == null)
                {
                    AData<MonsterData>.Dict.TryGetValue(this.m_nCopyMonsterId, out this.m_MonsterData);
                }
                return this.m_MonsterData;
            }
        }

        /// <summary>
        /// The string is parsed again on each read with long.Parse, so HP values beyond the int
        /// range fit. For example, "3000000000" gives 3000000000. A null or non-numeric string
        /// throws.
        /// </summary>
        public long m_nMonsterHp =>
            long.Parse(this.m_nmonsterHp);
    }
}
