// Stand-in of the game's servers: a role's card (the role details window): its name, level and career, the equipment
// it wears, its fight properties and its looks, each asked for in turn.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's card; an unknown role's id is -1, which the client takes as a failed look-up.</summary>
        void OnRoleCard(CGetRoleVisitingCardInfoMsg225 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            var ret = new SRoleVisitingCardInfoMsg226();
            ret.id = role != null ? role.Info.roleId : -1;
            if (role != null)
            {
                ret.name = role.Info.roleName;
                ret.careerId = role.Info.careerId;
                ret.level = role.Info.level;
                ret.sex = role.Info.sex;
                ret.gsValue = role.Info.battlePower;
                ret.powerRankLevel = role.HonorRank;
                ret.titleId = role.WornTitle;
                ret.unionName = role.Union != null ? role.Union.Name : "";
                // The card's fight powers by type, which the client reads as a message of their own.
                ret.msg148 = new SSendCombatPowerInfoUpdate148();
            }
            Send(226, ret);
        }

        /// <summary>The equipment the role wears (a place on the body, not the bag's 0).</summary>
        void OnRoleCardEquips(CGetRoleEquipsInfoMsg227 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            var ret = new SRoleEquipsInfoMsg228();
            ret.roleId = msg.roleId;
            if (role != null)
            {
                ret.equips.AddRange(role.Equips.FindAll(e => e.postion != 0));
            }
            Send(228, ret);
        }

        void OnRoleCardProps(CGetRolePropsInfoMsg229 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            var ret = new SRolePropsInfoMsg230();
            if (role != null)
            {
                ret.props.AddRange(role.FightProps());
            }
            Send(230, ret);
        }

        void OnRoleCardAvatar(CGetRoleAvatarMsg252 msg)
        {
            RoleState role = m_server.FindRole(msg.spriteId);
            var ret = new SRoleAvatorMsg253();
            ret.avatar = role != null && role.Info.avatar != null ? role.Info.avatar : new Avatar();
            Send(253, ret);
        }
    }
}
