/*
 * Keeps the player's own cross-server team state: the trailer flag, the stage, the preparation and
 * matching info, and the player's post in the team. SetUp fills it from a team info message. It
 * also creates or updates DragonGroupMajorInfo on the supplied CMoudlePlay's RoleInfo, so it
 * writes shared role state as well as its own fields. CreateDragonTeam switches to the preparation
 * stage locally, without a server message.
 */
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 自己的跨服小队信息
    /// </summary>
    public class DragonGroupInfoModel
    {
        /// <summary>
        /// 是否播放动画
        /// </summary>
        public bool bPlayTrailer = false;

        /// <summary>
        /// 跨服小队阶段类型（目前只有备战阶段和匹配阶段）
        /// </summary>
        public E_DragonGroupStateType eDragonGroupStateType;

        /// <summary>
        /// 备战阶段信息
        /// </summary>
        public DragonGroupPreparationInfo preparationInfo;

        /// <summary>
        /// 匹配阶段信息
        /// </summary>
        public DragonGroupPlatformInfo platformInfo=null;

        /// <summary>
        /// 自己在跨服小队中的职位
        /// </summary>
        public DragonTeamPost eTeamHead;

        /// <summary>
        /// 设置跨服小队信息
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        /// <param name="msg"></param>
        public void SetUp(CMoudlePlay aMoudlePlay,SDragonGroupInfo744 msg)
        {
            // The trailer flag is set only when playTrailer is exactly 1; the stage and the post
            // below are plain casts of the message integers.
            bPlayTrailer = (msg.playTrailer == 1);
            eDragonGroupStateType = (E_DragonGroupStateType)msg.dragonGroupState;
            preparationInfo = msg.preparationInfo;
            platformInfo = msg.platformInfo;

            // When the message carries no major info, the existing RoleInfo.DragonGroupMajorInfo
            // is left as it is rather than cleared.
            if (msg.myGroupMajorInfo != null)
            {
                if (aMoudlePlay.RoleInfo.DragonGroupMajorInfo == null)
                {
                    aMoudlePlay.RoleInfo.DragonGroupMajorInfo = new MyDragonGroupMajorInfo(aMoudlePlay);
                }
                aMoudlePlay.RoleInfo.DragonGroupMajorInfo.SetUp(msg.myGroupMajorInfo);
            }
            eTeamHead = (DragonTeamPost) msg.position;
        }

        /// <summary>
        /// 是否有邀请信息
        /// </summary>
        /// <returns></returns>
        public bool BHasInviteRole()
        {
            if (platformInfo != null)
            {
                // True when either invite list in the matching info is non-empty; false when there
                // is no matching info.
                if (platformInfo.inviteFriendList.Count > 0 || platformInfo.inviteUnionList.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否是小队队长
        /// </summary>
        public bool BIsDragonLeader
        {
            get { return eTeamHead == DragonTeamPost.TeamHead; }
        }

        public void CreateDragonTeam(DragonGroupPreparationInfo aModel)
        {
            preparationInfo = aModel;
            bPlayTrailer = true;
            eDragonGroupStateType = E_DragonGroupStateType.Prepareing;
        }
    }
}
