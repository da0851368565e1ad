// Stand-in of the game's servers: the horn. A horn line uses a horn from the bag (gameconfig's horn: "item:cooldown")
// and reaches every role played now, as a line of its sender.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The text that shows its one parameter as it is ("{0}").</summary>
        const int PlainTxt = 90993340;

        void OnHorn(CUseTrumpetMsg702 msg)
        {
            int horn = int.Parse(Tables.Rows("gameconfig")[0]["horn"].Split(':')[0]);
            if (Role == null || Role.Count(horn) <= 0 || string.IsNullOrEmpty(msg.content))
            {
                return;
            }
            TakeItem(horn, 1);
            var line = new BUseTrumpetToWorldMsg703();
            line.content = new TxtDataMsg { txtId = PlainTxt };
            line.content.paraIds.Add(new TxtParaDataMsg { type = 0, context = msg.content });
            line.url = msg.url;
            line.second = msg.second;
            line.sendTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            line.fromRoleId = Role.Info.roleId;
            line.fromName = Role.Info.roleName;
            line.fromSex = Role.Info.sex;
            line.fromCareer = Role.Info.careerId;
            line.fromCampId = Role.Info.camp;
            line.level = Role.Info.level;
            foreach (RoleState role in m_server.Online())
            {
                SendToRole(role, 703, line);
            }
        }
    }
}
