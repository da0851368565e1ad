/*
 * Two holders filled from expedition network messages. CExpeditionLevelResultInfo records whether
 * a level was won and which level it was, taking both values from either a normal end message or a
 * quick result message. CExpeditionRolenfo copies one role's display data from a RoleShowInfo and
 * builds an avatar only when the message carries one. Both keep their default values until their
 * setup methods run, and they change only through those methods. CExpeditionRolenfo's public
 * statueLine field is the one exception, since code can write it directly.
 */
using message;

namespace RENLABEX.Game
{
    public class CExpeditionLevelResultInfo
    {
        private bool m_bIsLevelWin = false;
        public bool IsLevelWin { get { return m_bIsLevelWin; } }

        private int m_nLevelIndex = 0;
        public int LevelIndex { get { return m_nLevelIndex; } }

        /// <summary>
        /// Both setup methods overwrite the same two fields, so whichever message arrived last
        /// decides the result. For example, a quick result for index 3 that arrives after a normal
        /// end for index 2 leaves LevelIndex at 3.
        /// </summary>
        public void SetUp(SExpeditionInstanceEndMsg1462 info)
        {
            m_bIsLevelWin = info.result;
            m_nLevelIndex = info.IndexNo;
        }

        public void QuickSetUp(SExpeditionQuickResultMsg2809 info)
        {
            m_bIsLevelWin = info.result;
            m_nLevelIndex = info.IndexNo;
        }
    }

    /// <summary>
    /// Every value stays at its default until SetUp runs: 0 for numbers, an empty string for names,
    /// false for IsOnLine and null for Avatar.
    /// </summary>
    public class CExpeditionRolenfo
    {
        private int m_nSpriteId = 0;
        public int SpriteId { get { return m_nSpriteId; } }

        private string m_strRoleName = "";
        public string RoleName { get { return m_strRoleName; } }

        private int m_nCareerId = 0;
        public int CareerId { get { return m_nCareerId; } }

        private int m_nSex = 0;
        public int Sex { get { return m_nSex; } }

        private int m_nLevel = 0;
        public int Level { get { return m_nLevel; } }

        private int m_nBattlePower = 0;
        public int BattlePower { get { return m_nBattlePower; } }

        private bool M_bIsOnLine = false;
        public bool IsOnLine { get { return M_bIsOnLine; } }

        private CAvatar m_avatar = null;
        public CAvatar Avatar { get { return m_avatar; } }

        private int m_nPeakLevel = 0;
        public int PeakLevel { get { return m_nPeakLevel; } }

        private string m_strUnionName = "";
        public string UnionName { get { return m_strUnionName; } }
        /// <summary>
        /// 权限等级
        /// </summary>
        private int m_nPowerRankLevel = 0;
        public int PowerRankLevel { get { return m_nPowerRankLevel; } }
        //龙魂化身id
        private int m_nGpModelId = 0;
        public int GpModelId { get { return m_nGpModelId; } }
        //所属龙族
        private string m_strDragongroup = "";
        public string Dragongroup { get { return m_strDragongroup; } }
        //坐骑
        private int m_nMountId = 0;
        public int MountId { get { return m_nMountId; } }
        /// <summary>
        /// 公会关系
        /// </summary>
        private int m_nUnionRelationship = 0;
        public int UnionRelationship { get { return m_nUnionRelationship; } }
        /// <summary>
        /// 双修好友度
        /// </summary>
        private int m_nFavor = 0;
        public int Favor { get { return m_nFavor; } }

        /// <summary>
        /// SetUp never writes this field, so it stays 0 unless other code sets it directly.
        /// </summary>
        public int statueLine = 0;//雕像服装编号

        public void SetUp(RoleShowInfo info)
        {
            m_nSpriteId = info.spriteId;

            m_strRoleName = info.roleName;

            m_nCareerId = info.careerId;

            m_nSex = info.sex;

            m_nLevel = info.level;

            m_nBattlePower = info.battlePower;

            M_bIsOnLine = info.isOnLine;

            // When the message has no avatar, m_avatar keeps whatever an earlier SetUp left. On a
            // new instance that means it stays null.
            if (info.avatar != null)
            {
                m_avatar = new CAvatar();
                m_avatar.GetAvatarListByMessage(info.avatar);
                m_avatar.aWing = null;//对战模型没有翅膀（如果翅膀颜色是为显示的）
            }

            m_nPeakLevel = info.peakLevel;

            m_strUnionName = info.unionNmae;

            m_nPowerRankLevel = info.powerRankLevel;

            m_nGpModelId = info.gpModelId;

            m_strDragongroup = info.dragongroup;

            m_nMountId = info.mountId;

            // Every value except the avatar is copied on each call, so reusing an instance
            // replaces all of those fields.
            m_nUnionRelationship = info.unionRelationship;

            m_nFavor = info.favor;

        }
    }
}
