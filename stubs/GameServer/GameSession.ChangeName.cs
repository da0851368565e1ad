// Stand-in of the game's servers: a role's new name. A name no role holds, with a rename card in the bag, becomes the
// role's name (the card is used up); a name taken gets the alert "That name cannot be used.".
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The rename card of a role's name (the client's UiChangeNameLogic names it).</summary>
        const int RenameCard = 50000079;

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
    }
}
