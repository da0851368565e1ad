/*
 * Plain data holder for one member of the union voice list; SetInfo copies a VoiceUnionMember
 * message into it and stores roleId as spriteId.
 */
using message;

namespace RENLABEX.Game
{
    public class VoiceUnionMemberInfo
    {
        public int spriteId;
        public int sex;
        public int career;
        public int level;
        public int peakLevel;
        public int vipLevel;
        public string name;

        public int job;
        public int battlePower;
        /// <summary>
        /// SetInfo does not set this field.
        /// </summary>
        public int powerRankLevel;

        public void SetInfo(VoiceUnionMember msg)
        {
            spriteId = msg.roleId;
            sex = msg.sex;
            career = msg.career;
            level = msg.level;
            peakLevel = msg.peakLevel;
            vipLevel = msg.vipLevel;
            name = msg.name;
            job = msg.job;
            battlePower = msg.battlePower;
        }
    }
}
