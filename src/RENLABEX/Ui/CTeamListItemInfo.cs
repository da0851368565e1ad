/*
 * Wraps one team entry from a server team-list message in a client-side record that the team list
 * window can sort and filter. The constructor copies the message fields one by one, casts the
 * numeric type to E_TeamTargetSmall and copies the member career list into a new array. It then
 * sets Addon when the team is tied to the local player. The first test is whether any union id in
 * the message equals the player's own union id. Only if that fails does it test whether any dragon
 * group id equals the player's dragon group id.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class CTeamListItemInfo
	{
        public string strTeamName = "";
        public int nTeamID;
        public int CaptainCampId { get; set; }
        public int nLeaderID;
		public string strLeaderName = "";
		public int nMemberCount;
        /// <summary>
        /// Set from the message's numeric type by a plain cast, so no range check is made on it.
        /// </summary>
        public E_TeamTargetSmall eTarget = E_TeamTargetSmall.None;
        /// <summary>
        /// The constructor does not assign this, so it keeps NoType unless a caller sets it.
        /// </summary>
        public TeamScreeningType tScreeningType = TeamScreeningType.NoType;
		public int nWeight;
        public int CaptainCareerId { get; set; }//职业
        public int CaptainLevel { get; set; }
        public int CaptainPeakLevel { get; set; }

        public string UnionName;

        public int[] MemCareerId;
        public int nInstanceId;
        public int CaptainSex { get; set; }

        public int nHonorLevel;
		public string TeamContent { get; set; }

        public int CarModelId { get; set; }

        /// <summary>
        /// Stays false when the message lists are null, when the player has no union or dragon
        /// group data, or when no id matches. UiTeamListLogic sorts Addon teams ahead of the rest.
        /// </summary>
        public bool Addon { get; set; }

		public CTeamListItemInfo( message.TeamListItemInfo aInfo )
		{
			nTeamID				= aInfo.nTeamId;
			strTeamName 		= aInfo.teamName;
			nLeaderID 			= aInfo.leaderId;		
			strLeaderName		= aInfo.leaderName;
			nMemberCount		= aInfo.teamNums;
			nWeight				= aInfo.weight;

            eTarget = (E_TeamTargetSmall)aInfo.type;
            CaptainCampId = aInfo.leadercamp;
            CaptainCareerId = aInfo.leadercareer;
            CaptainLevel = aInfo.leaderlevel;
            CaptainPeakLevel = aInfo.leaderpeaklevel;
            CaptainSex = aInfo.sex;
            UnionName = aInfo.leaderUnionName;
            // ToArray builds a new array, so later changes to the message list do not reach this
            // record.
            MemCareerId = aInfo.membersCareer.ToArray();

            nInstanceId = aInfo.difficultyId;
            nHonorLevel = aInfo.powerRankLevel;
            this.TeamContent = aInfo.teamContent;

            this.CarModelId = aInfo.carModelId;

            if ( aInfo.union != null )
            {
                CUnionInfo info = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                if ( info != null )
                {
                    int nUnionID = info.UnionId;
                    // Stops at the first matching union id, since one match is enough to mark the
                    // team.
                    for ( int i = 0; i < aInfo.union.Count; i++ )
                    {
                        if ( aInfo.union[i] == nUnionID )
                        {
                            Addon = true;
                            break;
                        }
                    }
                }
            }

            // The dragon group test runs only when the union test did not already set Addon.
            if ( Addon == false && RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo != null )
            {
                MyDragonGroupMajorInfo dragonInfo = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.DragonGroupMajorInfo;
                if ( dragonInfo != null )
                {
                    if ( aInfo.dragongroup != null )
                    {
                        for ( int i = 0; i < aInfo.dragongroup.Count; i++ )
                        {
                            if ( aInfo.dragongroup[i] == dragonInfo.groupId )
                            {
                                Addon = true;
                                break;
                            }
                        }
                    }
                }
            }
		}
	}
}
