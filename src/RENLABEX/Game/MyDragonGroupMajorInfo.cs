/*
 * Keeps the local player's dragon team state, filled from server messages. SetUp loads everything
 * at login, and Update changes one field per modify message. UpdateDragonTeamExp refreshes exp and
 * level, and UpdateDragonTeamMemberManage creates or refreshes the member manager. The nested
 * CTouchGoldSmallTeamGloryInfo holds the glory score and the fight count needed for unlocking. No
 * method here sends anything; each one copies what a message reports.
 */
using message;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 我的龙队信息
    /// </summary>
    public class MyDragonGroupMajorInfo
    {
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 龙队Id
        /// </summary>
        public string groupId;

        /// <summary>
        /// 龙队名
        /// </summary>
        public string groupName;

        /// <summary>
        /// 图标Id
        /// </summary>
        public int iconId;

        /// <summary>
        /// 图标背景Id
        /// </summary>
        public int iconBackGround;

        /// <summary>
        /// 经验
        /// </summary>
        public int exp;

        /// <summary>
        /// 宣言
        /// </summary>
        public string content;

        /// <summary>
        /// 等级
        /// </summary>
        public int grouplevel;

        /// <summary>
        /// 是否在平台公告
        /// </summary>
        public bool bShowTeam;

        /// <summary>
        /// 任务等级,为0时不加载任务界面
        /// </summary>
        public int nTaskLevel;

        /// <summary>
        /// 排名
        /// </summary>
        public int rankId;

        /// <summary>
        /// 龙队任务
        /// </summary>
        public DragonTeamTaskModel aTeamTaskModel;

        /// <summary>
        /// 龙队成员
        /// </summary>
        public MyDragonTeamMemberManage aTeamMeberManage;

        /// <summary>
        /// 龙队荣誉
        /// </summary>
        public CTouchGoldSmallTeamGloryInfo aGloryInfo;

        /// <summary>
        /// 获得我的龙队信息
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public MyDragonGroupMajorInfo(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 登录时更新我的龙队基本信息
        /// </summary>
        public void SetUp(message.MyDragonGroupMajorInfo msg)
        {
            groupId = msg.groupId;
            groupName = msg.groupName;
            iconId = msg.iconId;
            iconBackGround = msg.iconBackGround;
            exp = msg.exp;
            content = msg.content;
            grouplevel = msg.grouplevel;
            bShowTeam = msg.showInPlatForm;
            rankId = msg.currRank;
            nTaskLevel = msg.taskLevel;
            // Every SetUp builds a new task model from the message's task id, state and level,
            // replacing any earlier one.
            aTeamTaskModel = new DragonTeamTaskModel(msg.groupTaskId, msg.taskState, msg.taskLevel);
            // When the message carries no glory info, a glory object from an earlier SetUp is kept
            // rather than cleared.
            if (msg.info != null)
            {
                aGloryInfo = new CTouchGoldSmallTeamGloryInfo(msg.info);
            }
        }

        /// <summary>
        /// 修改龙队信息时更新我的龙队
        /// </summary>
        public void Update(SModifyDragonGroupInfoResult794 msg)
        {
            // The integer modify type is cast without a range check, and any value outside the
            // four handled cases changes nothing. Only the fields for the chosen type are read
            // from the message.
            EUpdateDragonTeamInfoType aType = (EUpdateDragonTeamInfoType)msg.modifyType;
            switch (aType)
            {
                case EUpdateDragonTeamInfoType.TeamName:
                    {
                        groupName = msg.newGroupName;
                        break;
                    }
                case EUpdateDragonTeamInfoType.TeamManifesto:
                    {
                        content = msg.newContent;
                        break;
                    }
                case EUpdateDragonTeamInfoType.TeamIcon:
                    {
                        iconId = msg.newIcon;
                        iconBackGround = msg.newIconBackGround;
                        break;
                    }
                case EUpdateDragonTeamInfoType.ShowTeam:
                    {
                        bShowTeam = msg.showInPlatform;
                        break;
                    }
                default:
                    return;
            }
        }
        /// <summary>
        /// 更新龙队经验
        /// </summary>
        public void UpdateDragonTeamExp(SUpdateDragonGroupExpMsg1540 msg)
        {
            // Both values are copied as sent, with no check that the level matches the exp.
            exp = msg.exp;
            grouplevel = msg.level;
        }
        /// <summary>
        /// 更新龙队成员管理
        /// </summary>
        public void UpdateDragonTeamMemberManage(SDragonGroupSortInfo827 msg)
        {
            // The manager is created on the first member message and refreshed through SetUp after
            // that.
            if (aTeamMeberManage == null)
            {
                aTeamMeberManage = new MyDragonTeamMemberManage(msg.memberInfo);
            }
            else
            {
                aTeamMeberManage.SetUp(msg.memberInfo);
            }
        }

        /// <summary>
        /// 获取龙队成员数量
        /// </summary>
        /// <returns></returns>
        public int GetDragonTeamMemberNum()
        {
            // Returns 0 until the first member message has arrived.
            if (aTeamMeberManage != null)
            {
                return aTeamMeberManage.nRoleNum;
            }
            return 0;
        }

        /// <summary>
        /// 招财龙队的荣誉信息
        /// </summary>
        public class CTouchGoldSmallTeamGloryInfo
        {
            /// <summary>
            ///荣誉分数
            /// </summary>
            public int nGloryScore;
            /// <summary>
            /// 解锁开启龙队副本的字数
            /// </summary>
            public int nUnlockGloryFuncNeedFightCount;
            /// <summary>
            /// 更新招财龙队的荣誉信息
            /// </summary>
            /// <param name="msg"></param>
            public CTouchGoldSmallTeamGloryInfo(DragonGroupLanderGloryInfo msg)
            {
                // A null message leaves the score and the fight count at 0.
                if (msg == null)
                    return;
                nGloryScore = msg.gloryPoint;
                nUnlockGloryFuncNeedFightCount = msg.needFightNum;
            }
        }
    }
}
