// Stand-in of the game's servers: a role's card as another role (or the role itself, in the role details window) looks
// at it: the card, the worn equipment, the fight properties and the looks, asked for one after another (225, 227, 229,
// 252), from the role's state.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The card of the role asked for, with its pet in its battle team while it plays; id -1 when the server has
        /// no such role.</summary>
        void OnVisitingCard(CGetRoleVisitingCardInfoMsg225 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            var ret = new SRoleVisitingCardInfoMsg226();
            if (role == null)
            {
                ret.id = -1;
                Send(226, ret);
                return;
            }
            ret.id = role.Info.roleId;
            ret.name = role.Info.roleName;
            ret.careerId = role.Info.careerId;
            ret.level = role.Info.level;
            ret.sex = role.Info.sex;
            ret.campId = role.Info.camp;
            ret.peakLevel = role.Info.peakLevel;
            ret.gsValue = role.Info.battlePower;
            ret.powerRankLevel = role.HonorRank;
            ret.titleId = role.WornTitle;
            ret.unionName = role.Union != null ? role.Union.Name : "";
            ret.dragonGroupName = "";
            ret.mateName = "";
            ret.roleServerId = StandInServer.ServerId;
            ret.msg148 = new SSendCombatPowerInfoUpdate148();
            if (role.PetPosition > 0 && role.Session != null)
            {
                GhostPetSimpleInfo pet = role.Session.PetSimple(role.PetId);
                ret.inBattlePetInfo.Add(new GhostPetVisitCardInfo { petId = pet.id, modelId = pet.modelId, level = pet.level, reBornNum = pet.rebornNum, isLeader = role.PetPosition == 1 });
            }
            Send(226, ret);
        }

        /// <summary>The role's worn equipment and the strengthening levels of its slots (the equipment table gives no properties).</summary>
        void OnRoleEquips(CGetRoleEquipsInfoMsg227 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            if (role == null)
            {
                return;
            }
            var ret = new SRoleEquipsInfoMsg228();
            ret.roleId = role.Info.roleId;
            ret.equips.AddRange(role.Equips.FindAll(e => e.postion > 0));
            for (int i = 0; i < role.StrengthenLevels.Length; i++)
            {
                ret.posLevels.Add(new PosLevel { pos = i + 1, level = role.StrengthenLevels[i] });
            }
            Send(228, ret);
        }

        /// <summary>The role's fight properties.</summary>
        void OnRoleProps(CGetRolePropsInfoMsg229 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            if (role == null)
            {
                return;
            }
            var ret = new SRolePropsInfoMsg230();
            ret.props.AddRange(role.FightProps());
            Send(230, ret);
        }

        /// <summary>The role's looks.</summary>
        void OnRoleAvatar(CGetRoleAvatarMsg252 msg)
        {
            RoleState role = m_server.FindRole(msg.spriteId);
            if (role == null)
            {
                return;
            }
            var ret = new SRoleAvatorMsg253();
            ret.avatar = role.Info.avatar ?? new Avatar();
            Send(253, ret);
        }
    }
}
