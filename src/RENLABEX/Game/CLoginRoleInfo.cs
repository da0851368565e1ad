/*
 * Holds a client copy of one role's login summary, filled in two steps. The constructor copies the
 * fields of a message.LoginRoleInfo. AddRoleInfo later adds the experience, title, frame,
 * chat-bubble and VIP fields from a message.SRoleInitInfoMsg1533.
 */
namespace RENLABEX.Game
{
    using System.Collections.Generic;

    /// <summary>
    /// 登录角色信息
    /// </summary>
    public class CLoginRoleInfo
    {
        public int roleId;
        public string roleName;
        public int careerId;
        public int sex;
        public int level;
        public int battlePower;
        public message.Avatar avatar;
        public int peakLevel;
        public int camp;
        public int roleState;
        public int dateDue;
        public int roleCTime;
        public int roleLevelMTime;
        public int weaponFasionId;
        public int suitFasionId;
        public int expState;
        /// <summary>
        /// Fields from expState through vipExp keep their default 0 or null until AddRoleInfo runs.
        /// </summary>
        public int currDoubleExpLimit;
        public int titleId;
        public int nHeadFrameId;
        public int nChatPopId;
        /// <summary>
        /// Assigned from the message by reference, so later changes to that list are visible here.
        /// </summary>
        public List<string> titleName;
        public int vipLevel;
        public int vipExp;
        public int roleCoinNum;
        public string unionName;
        public int turnJobGrade;

        /// <summary>
        /// _info must be non-null; a null message throws on the first field read.
        /// </summary>
        public CLoginRoleInfo(message.LoginRoleInfo _info)
        {
            roleId = _info.roleId;
            roleName = _info.roleName;
            careerId = _info.careerId;
            sex = _info.sex;
            level = _info.level;
            battlePower = _info.battlePower;
            avatar = _info.avatar;
            peakLevel = _info.peakLevel;
            camp = _info.camp;
            roleState = _info.roleState;
            dateDue = _info.dateDue;
            roleCTime = _info.roleCTime;
            roleLevelMTime = _info.roleLevelMTime;
            weaponFasionId = _info.weaponFasionId;
            suitFasionId = _info.suitFasionId;
            turnJobGrade = _info.turnJobGrade;
        }

        /// <summary>
        /// 补充角色初始化信息
        /// </summary>
        public void AddRoleInfo(message.SRoleInitInfoMsg1533 _info)
        {
            // Overwrites only these eight init fields and leaves the login fields untouched, so a
            // repeat call just refreshes them.
            expState = _info.expState;
            currDoubleExpLimit = _info.currDoubleExpLimit;
            titleId = _info.titleId;
            nHeadFrameId = _info.headFrameId;
            nChatPopId = _info.chatPopId;
            titleName = _info.titleName;
            vipLevel = _info.vipLevel;
            vipExp = _info.vipExp;
        }
    }
}
