// Stand-in of the game's servers: drops. A monster killed drops the items its monster row shows (show_drops) on the map,
// flying from where it stood to its killer's place, each the killer's own (BDropSpriteEnterMsg138: E_Sprite_BelongOrUseType
// Personal, active, protected for its item's dropitem protect_time); the killer's client picks up a drop that the role
// walks onto (CPickItemMsg133): it goes where the role keeps its kind and leaves the map (BPickResultMsg134, BSpriteLeaveMsg26);
// one the bag has no room for stays on the map (BPickResultMsg134 failed, which the client's pick-up result ignores).
using System;
using System.Collections.Generic;
using System.Threading;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static int s_drops = 950000;
        /// <summary>E_Sprite_BelongOrUseType.Personal.</summary>
        const int PersonalDrop = 5;

        /// <summary>The items that the killed monster (its sprite, its monster row) shows, dropped at its killer's place.</summary>
        void DropOnMap(int monster, int row)
        {
            var from = new Vector2Msg { x = Role.X, y = Role.Y };
            for (int i = 0; i < s_monsters.GetLength(0); i++)
            {
                if (s_monsters[i, 0] == monster)
                {
                    from = new Vector2Msg { x = s_monsters[i, 2], y = s_monsters[i, 3] };
                }
            }
            var place = new Vector2Msg { x = Role.X, y = Role.Y };
            foreach (string id in Cell(Tables.Row("monster", row), "show_drops").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int item = int.Parse(id);
                int sprite = Interlocked.Increment(ref s_drops);
                lock (Role.Drops)
                {
                    Role.Drops[sprite] = new[] { item, (int)place.x, (int)place.y };
                }
                Dictionary<string, string> drop = Tables.Row("dropitem", Tables.Int(Tables.Row("itembase", item), "drop_model_id"));
                Send(138, new BDropSpriteEnterMsg138
                {
                    id = sprite, modelId = item, count = 1, curPos = place, bornEffectStartPos = from, currState = 3, ownerId = Role.Info.roleId,
                    protectTime = drop != null ? Tables.Int(drop, "protect_time") : 0, belongType = PersonalDrop, belongValue = Role.Info.roleId, equipId = "",
                });
            }
        }

        void OnPickItem(CPickItemMsg133 msg)
        {
            if (Role == null)
            {
                return;
            }
            foreach (int sprite in msg.spriteIds)
            {
                int[] drop;
                bool room;
                lock (Role.Drops)
                {
                    if (!Role.Drops.TryGetValue(sprite, out drop))
                    {
                        continue;
                    }
                    // A kind the role lacks needs a free cell in the bag of its kind; else the drop stays on the map.
                    room = BagRoomFor(new List<int> { drop[0] }) && Role.Drops.Remove(sprite);
                }
                if (room)
                {
                    Give(drop[0], 1);
                }
                Send(134, new BPickResultMsg134 { roleId = Role.Info.roleId, spriteId = sprite, success = room, itemModelId = drop[0], num = 1, uuid = "", pos = new Vector2Msg { x = drop[1], y = drop[2] } });
                if (room)
                {
                    Send(26, new BSpriteLeaveMsg26 { spriteId = sprite });
                }
            }
        }
    }
}
