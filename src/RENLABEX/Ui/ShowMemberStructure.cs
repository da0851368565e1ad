/*
 * Turns four kinds of server player record (friend, union member, nearby role and dragon group
 * invite entry) into one display record for the invite lists. Each constructor fills the same set
 * of fields from its source, so one list can hold records from any source. Sources that carry no
 * team data get fixed defaults instead.
 */
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class ShowMemberStructure
    {
        public int MemberSpriteId
        {
            get; set;
        }
        public string MemberName
        {
            get;
            set;
        }
        public int FightingCapacity
        {
            get;
            set;
        }
        public int MemberLevel
        {
            get;
            set;
        }
        public int ProfessionId
        {
            get;
            set;
        }

        public int MemberSex
        {
            get;
            set;
        }

        public int PeakLevel
        {
            get;
            set;
        }
        public bool IsOnLine
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the properties around it, this is a public field. Friend and union sources supply
        /// it as a camp value, while nearby and dragon sources hold the camp as an integer that is
        /// cast.
        /// </summary>
        public E_Camp CampType;
        public int TeamTarget
        {
            get;
            set;
        }
        public int TeamId
        {
            get;
            set;
        }

        public InviteTeamState TeamState
        {
            get;
            set;
        }
        public string UnionName;

        public ShowMemberStructure(FriendInfo vFriend)
        {
            MemberSpriteId = vFriend.RoleId;
            MemberName = vFriend.Name;
            FightingCapacity = vFriend.Power;
            MemberLevel = vFriend.Level;
            ProfessionId = vFriend.Career;
            MemberSex = vFriend.Sex;
            PeakLevel = vFriend.Peaklevel;
            CampType = vFriend.CampType;
            IsOnLine = vFriend.IsOnline;
            TeamId = vFriend.TeamId;
            UnionName = vFriend.HomeName;
            TeamTarget = vFriend.teamTargetId;
            // The integer team state is cast straight to the enum. C# allows values with no named
            // member, such as 4, and such a value then matches none of the names.
            TeamState = (InviteTeamState)vFriend.teamState;
        }

        public ShowMemberStructure(CUnionMemberInfo vUnion, string _UnionName)
        {
            MemberSpriteId = vUnion.RoleId;
            MemberName = vUnion.RoleName;
            FightingCapacity = vUnion.RolePower;
            MemberLevel = vUnion.RoleLvl;
            ProfessionId = vUnion.RoleCareer;
            MemberSex = vUnion.RoleSex;
            PeakLevel = vUnion.RolePeakLvl;
            CampType = vUnion.CampType;
            UnionName = _UnionName;
            TeamId = vUnion.RoleTeamId;
            TeamTarget = vUnion.TeamTargetId;
            TeamState = (InviteTeamState)vUnion.TeamState;
            IsOnLine = vUnion.RoleIsOnLine;
        }

        /// <summary>
        /// Nearby roles carry no team data, so team id and target are zero, the state is NoTeam and
        /// the role is marked online.
        /// </summary>
        public ShowMemberStructure(NearRoleInfo vNearby)
        {
            MemberSpriteId = vNearby.spriteId;
            MemberName = vNearby.roleName;
            FightingCapacity = vNearby.battlePower;
            MemberLevel = vNearby.level;
            ProfessionId = vNearby.careerId;
            MemberSex = vNearby.sex;
            PeakLevel = vNearby.peakLevel;
            CampType = (E_Camp)vNearby.camp;
            UnionName = vNearby.unionName;
            TeamId = 0;
            TeamTarget = 0;
            TeamState = InviteTeamState.NoTeam;
            IsOnLine = true;
        }

		public ShowMemberStructure(InviteDragonGroupMemberJoinTeamInfo info)
		{
			MemberSpriteId = info.info.spriteId;
			MemberName = info.info.roleName;
			FightingCapacity = info.info.battlePower;
			MemberLevel = info.info.level;
			ProfessionId = info.info.careerId;
			MemberSex = info.info.sex;
			PeakLevel = info.info.peakLevel;
			CampType = (E_Camp)info.info.camp;
			UnionName = info.info.unionName;
			// Team id is always zero here, but the join state, team target and online flag come
			// from the invite entry rather than fixed defaults.
			TeamId = 0;
			TeamState = (InviteTeamState)info.joinTeamState;
			TeamTarget = info.teamTargetId;
			IsOnLine = info.online;
		}

        /// <summary>
        /// idle shares the value 0 with NoTeam, so the two compare equal. No member has the value
        /// 4, because the numbering jumps from 3 to 5.
        /// </summary>
        public enum InviteTeamState
        {
            NoTeam,
            Teaming, //组队中
            Ranking, //排名中
            Instance, //副本中
            idle = NoTeam,
            HasTeam = 5,
            InTeam = 6,
            Invited = 7,
        }
    }
}
