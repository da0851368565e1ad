// Stand-in of the game's servers: a role's new name, and its union's. A name no role holds, with a rename card in the bag,
// becomes the role's name (the card is used up); a name no union holds, with a union rename card, the union's (its chairman
// or a vice-chairman asks; every member hears of it); a name taken gets the alert "That name cannot be used.".
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The rename card of a role's name (the client's UiChangeNameLogic names it).</summary>
        const int RenameCard = 50000079;
        const int UnionRenameCard = 50000202;

        void OnChangeName(CRoleChangeNameMsg1555 msg)
        {
            bool taken = string.IsNullOrEmpty(msg.newName) || m_server.Roles().Exists(r => r.roleName == msg.newName);
            if (taken || Role.Count(RenameCard) <= 0)
            {
                var alert = new SAlertMsg41();
                alert.txtData = new TxtDataMsg();
                alert.txtData.txtId = NameTakenTxt;
                Send(41, alert);
                return;
            }
            TakeItem(RenameCard, 1);
            Role.Info.roleName = msg.newName;
            Send(1556, new SRoleChangeNameResultMsg1556 { newName = msg.newName });
        }

        void OnChangeUnionName(CChangeUnionName1754 msg)
        {
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                bool may = union != null && (UnionJob(union, Role) == UnionChairman || UnionJob(union, Role) == UnionViceChairman);
                bool taken = string.IsNullOrEmpty(msg.name) || m_server.Unions.Exists(u => u.Name == msg.name);
                if (may && !taken && Role.Count(UnionRenameCard) > 0)
                {
                    union.Name = msg.name;
                    members = new List<RoleState>(union.Members);
                }
            }
            if (members == null)
            {
                var alert = new SAlertMsg41();
                alert.txtData = new TxtDataMsg();
                alert.txtData.txtId = NameTakenTxt;
                Send(41, alert);
                return;
            }
            TakeItem(UnionRenameCard, 1);
            SendToEach(members, 1755, new BChangeUnionName1755 { name = msg.name });
        }
    }
}
