// Stand-in of the game's servers: the demon tower. The window asks for the floors (CDemonTowerList1113 ->
// SDemonTowerList1114: each floor of the demontower table with its war flag, 1 once the role has been on it); a floor is
// entered as a transfer to its world (CTransmitToWorldMsg447, the world part), which marks it.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnDemonTowerList(CDemonTowerList1113 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDemonTowerList1114();
            foreach (Dictionary<string, string> row in Tables.Rows("demontower"))
            {
                var floor = new DemonTowerListItem();
                floor.demonTowerId = Tables.Int(row, "id");
                floor.curMaxWarFlag = Role.DemonTowerFloors.Contains(floor.demonTowerId) ? 1 : 0;
                ret.items.Add(floor);
            }
            Send(1114, ret);
        }

        /// <summary>The floor of the tower whose world the role is in, marked as one it has been on.</summary>
        void OnDemonTowerFloor()
        {
            Dictionary<string, string> floor = Tables.Rows("demontower").Find(r => Tables.Int(r, "world_id") == Role.MapId || Tables.Int(r, "world_id_peace") == Role.MapId);
            if (floor != null)
            {
                Role.DemonTowerFloors.Add(Tables.Int(floor, "id"));
            }
        }
    }
}
