/*
 * Holds one team member's data copied from a server TeamMemberInfo message, plus a live sprite
 * that CTeamInfo binds while the member is in the world. RefreshHp reads health from that sprite;
 * without a sprite, the HP values from the message are kept.
 */
using RENLABEX.Engine;
using message;

namespace RENLABEX.Game
{
    public class CTeamMemberInfo
    {
        public int nSpriteID;
        public string strRoleName = "";
        public int nJobId;
        public E_Sex eSex;
        public int nLevel;
        public int nGsValue;
        public bool bIsOnline;
        public bool bIsLeader;
        public CAvatar aAvatar;
        public int nCurHp;
        public int nMaxHp;
        public int nWorldId;
        public bool bPlayer;
        public int nHonorLevel;
        public int nMemberId;
        public bool bspeak;
        public int nUnionId;
        public string strDragonGroupId;
        public int nUnionRankLevel;
        public E_Camp CampId;
        public string UnionName = string.Empty;
        public int PeakLevel;
        public int nPetModelId;
        public int nVipLv;
        /// <summary>
        /// Set and cleared by CTeamInfo; null while the member's sprite is not bound.
        /// </summary>
        public CSprite aSprite;

        public CTeamMemberInfo(message.TeamMemberInfo aMsgMemberInfo)
        {
            nSpriteID = aMsgMemberInfo.spriteId;
            strRoleName = aMsgMemberInfo.roleName;
            nJobId = aMsgMemberInfo.careerId;
            eSex = (E_Sex)aMsgMemberInfo.sex;
            nLevel = aMsgMemberInfo.level;
            nGsValue = aMsgMemberInfo.battlePower;
            bIsOnline = aMsgMemberInfo.isOnLine;
            bIsLeader = aMsgMemberInfo.isLeader;
            aAvatar = new CAvatar();
            // Each member gets its own new CAvatar filled from the message.
            aAvatar.GetAvatarListByMessage(aMsgMemberInfo.avatar);
            nCurHp = aMsgMemberInfo.currHp;
            nMaxHp = aMsgMemberInfo.maxHp;
            nWorldId = aMsgMemberInfo.currWorldId;
            CampId = (E_Camp)aMsgMemberInfo.camp;
            UnionName = aMsgMemberInfo.unionNmae;
            PeakLevel = aMsgMemberInfo.peakLevel;
            bPlayer = aMsgMemberInfo.isRole;
            nHonorLevel = aMsgMemberInfo.powerRankLevel;
            // Some fields read differently named message fields: nMemberId comes from channelId,
            // nPetModelId from gpModelId, and nUnionId from union.
            nMemberId = aMsgMemberInfo.channelId;
            nPetModelId = aMsgMemberInfo.gpModelId;
            nUnionId = aMsgMemberInfo.union;
            strDragonGroupId = aMsgMemberInfo.dragongroup;
            nUnionRankLevel = aMsgMemberInfo.unionRankLevel;
            nVipLv = aMsgMemberInfo.vipLevel;
        }

        /// <summary>
        /// Copies current and max health from the bound sprite, truncating the floats to int. A
        /// positive E_DeathSneak value makes current HP read as 0, while max HP is still copied.
        /// Example: a current health of 1234.9 gives nCurHp 1234.
        /// </summary>
        public void RefreshHp()
        {
            if (aSprite != null)
            {
                if (aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_DeathSneak] <= 0f)
                {
                    nCurHp = (int)aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CurrHealth];
                }
                else
                {
                    nCurHp = 0;
                }
                nMaxHp = (int)aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Health];
            }
        }
    }
}
