/*
 * Holds one matched member's role id, career, sex, name and acceptance, copied from a
 * MatchResultMemberInfo or filled with defaults.
 */
using message;

namespace RENLABEX.Game
{
    public class CMatchResultMemberInfo
    {
        /// <summary>
        /// 角色Id
        /// </summary>
        public int roleId;

        public int career;
        /// <summary>
        /// 性别
        /// </summary>
        public E_Sex sex;
        /// <summary>
        /// 角色名字
        /// </summary>
        public string name;
        /// <summary>
        /// 是否接受
        /// </summary>
        public bool accepted;

        public CMatchResultMemberInfo(MatchResultMemberInfo info)
        {
            roleId = info.roleId;
            career = info.careerId;
            sex = (E_Sex)info.sex;
            name = info.name;
            // Acceptance is never taken from the message; both constructors start it false.
            accepted = false;
        }

        public CMatchResultMemberInfo()
        {
            // Defaults are id 0, career 0, E_Sex_Boy and an empty name.
            roleId = 0;
            career = 0;
            sex = E_Sex.E_Sex_Boy;
            name = "";
            accepted = false;
        }

    }
}
