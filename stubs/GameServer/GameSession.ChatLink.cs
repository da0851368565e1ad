// Stand-in of the game's servers: a chat line's link to a role's equipment, which the role that clicks it asks to see.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnEquipDetail(CGetEquipDetailInfo316 msg)
        {
            // The equipment of that uid, in the bag or worn, as the role named has it now (nothing once it is gone).
            RoleState owner = m_server.FindRole(msg.viewRoleId);
            EquipItemInfo equip = owner != null ? owner.FindEquip(msg.equipId) : null;
            if (equip != null)
            {
                Send(317, new SGetEquipDetailInfo317 { info = equip, roleId = msg.viewRoleId });
            }
        }
    }
}
